// Stand-in for DevExpress XtraEditors.Repository: a small replacement on System.Windows.Forms, written from its callers in this project.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public enum CalendarView { Default, Classic, Vista, TouchUI }

    /// <summary>The settings of an editor (its Properties); each one is applied to the editor that owns it.</summary>
    public abstract class RepositoryItem : ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class RepositoryItemButtonEdit : RepositoryItem
    {
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private readonly TextEdit _owner;
        private BorderStyles _borderStyle;

        internal RepositoryItemTextEdit(TextEdit owner) { _owner = owner; }

        public bool ReadOnly
        {
            get => _owner.ReadOnly;
            set => _owner.ReadOnly = value;
        }

        public BorderStyles BorderStyle
        {
            get => _borderStyle;
            set
            {
                _borderStyle = value;
                _owner.BorderStyle = BorderStylesMap.ToWinForms(value, System.Windows.Forms.BorderStyle.Fixed3D);
            }
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private readonly CheckEdit _owner;

        internal RepositoryItemCheckEdit(CheckEdit owner) { _owner = owner; }

        /// <summary>The text beside the box: the same as the editor's Text.</summary>
        public string Caption
        {
            get => _owner.Text;
            set => _owner.Text = value;
        }

        public bool AutoWidth
        {
            get => _owner.AutoSize;
            set => _owner.AutoSize = value;
        }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        internal RepositoryItemComboBox(ComboBox owner) { Items = owner.Items; }

        public ComboBox.ObjectCollection Items { get; }
    }

    public class RepositoryItemImageComboBox : RepositoryItemButtonEdit
    {
        private readonly ImageComboBoxEdit _owner;
        private ImageList _smallImages;

        internal RepositoryItemImageComboBox(ImageComboBoxEdit owner) { _owner = owner; }

        /// <summary>The ImageComboBoxItem list.</summary>
        public ComboBox.ObjectCollection Items => _owner.Items;

        /// <summary>The images drawn beside the items, by their ImageIndex.</summary>
        public ImageList SmallImages
        {
            get => _smallImages;
            set { _smallImages = value; _owner.Invalidate(); }
        }
    }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit { }

    public class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        private readonly DateEdit _owner;
        private object _nullDate = DateTime.MinValue;
        private string _nullText = "";

        internal RepositoryItemDateEdit(DateEdit owner) { _owner = owner; }

        /// <summary>The date that stands for "no date": shown as NullText.</summary>
        public object NullDate
        {
            get => _nullDate;
            set { _nullDate = value; _owner.RefreshText(); }
        }

        public string NullText
        {
            get => _nullText;
            set { _nullText = value ?? ""; _owner.RefreshText(); }
        }

        /// <summary>Whether clearing the text sets the editor to no date.</summary>
        public DefaultBoolean AllowNullInput { get; set; } = DefaultBoolean.Default;

        public CalendarView CalendarView { get; set; }
        public DefaultBoolean VistaDisplayMode { get; set; } = DefaultBoolean.Default;
        public RepositoryItemTimeEdit CalendarTimeProperties { get; } = new RepositoryItemTimeEdit();

        /// <summary>Raised, with the editor as sender, before the calendar drop-down shows.</summary>
        public event EventHandler Popup;

        internal void RaisePopup(object editor) => Popup?.Invoke(editor, EventArgs.Empty);
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        private readonly SpinEdit _owner;
        private decimal _maxValue;
        private bool _isFloatValue = true;

        internal RepositoryItemSpinEdit(SpinEdit owner) { _owner = owner; }

        /// <summary>The largest value; 0 means no upper limit.</summary>
        public decimal MaxValue
        {
            get => _maxValue;
            set { _maxValue = value; _owner.ApplyLimits(); }
        }

        /// <summary>False keeps the value a whole number.</summary>
        public bool IsFloatValue
        {
            get => _isFloatValue;
            set { _isFloatValue = value; _owner.ApplyLimits(); }
        }
    }
}
