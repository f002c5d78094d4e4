// Stand-in for DevExpress XtraTab: a small replacement on System.Windows.Forms, written from its callers in this project.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage { }

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page)
        {
            PrevPage = prevPage;
            Page = page;
        }

        public XtraTabPage PrevPage { get; }
        public XtraTabPage Page { get; }
    }

    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        private XtraTabPage _current;
        private DefaultBoolean _headerAutoFill = DefaultBoolean.Default;
        private DefaultBoolean _multiLine = DefaultBoolean.Default;

        /// <summary>Raised when another page is selected, by code or by the user.</summary>
        public event TabPageChangedEventHandler SelectedPageChanged;

        /// <summary>The images of the tab headers, by the pages' ImageIndex.</summary>
        public ImageList Images
        {
            get => ImageList;
            set => ImageList = value;
        }

        public XtraTabPage SelectedTabPage
        {
            get => SelectedTab as XtraTabPage;
            set => SelectedTab = value;
        }

        public int SelectedTabPageIndex
        {
            get => SelectedIndex;
            set => SelectedIndex = value;
        }

        /// <summary>True stretches the headers across the control.</summary>
        public DefaultBoolean HeaderAutoFill
        {
            get => _headerAutoFill;
            set
            {
                _headerAutoFill = value;
                SizeMode = value == DefaultBoolean.True ? TabSizeMode.FillToRight : TabSizeMode.Normal;
            }
        }

        /// <summary>True wraps the headers onto more rows when they do not fit.</summary>
        public DefaultBoolean MultiLine
        {
            get => _multiLine;
            set
            {
                _multiLine = value;
                Multiline = value == DefaultBoolean.True;
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            var previous = _current;
            _current = SelectedTabPage;
            if (previous != _current)
                SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(previous, _current));
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
