// Stand-in for DevExpress Utils: a small replacement on System.Windows.Forms, written from its callers in this project.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }

    public enum ToolTipAnchor { Default, Object, Cursor }

    public class KeyShortcut
    {
        public KeyShortcut(Keys key) { }
    }

    public class AppearanceOptions
    {
        private bool _useBackColor;
        internal event EventHandler Changed;

        public bool UseBackColor
        {
            get => _useBackColor;
            set { _useBackColor = value; Changed?.Invoke(this, EventArgs.Empty); }
        }
    }

    /// <summary>Look settings of a control; a change is applied to the control that owns it.</summary>
    public class AppearanceObject
    {
        private Color _backColor = Color.Empty;
        internal event EventHandler Changed;

        public AppearanceObject()
        {
            Options.Changed += (s, e) => Changed?.Invoke(this, e);
        }

        public AppearanceOptions Options { get; } = new AppearanceOptions();

        public Color BackColor
        {
            get => _backColor;
            set { _backColor = value; Changed?.Invoke(this, EventArgs.Empty); }
        }
    }

    public class SerializableAppearanceObject : AppearanceObject { }
}

namespace DevExpress.Utils.Win
{
    /// <summary>An editor with a drop-down window.</summary>
    public interface IPopupControl
    {
        Form PopupWindow { get; }
    }
}
