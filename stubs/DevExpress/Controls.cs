// Stand-in for DevExpress XtraEditors.Controls: a small replacement on System.Windows.Forms, written from its callers in this project.
using System.Collections.ObjectModel;
using System.ComponentModel;
using DevExpress.Utils;
using WinBorderStyle = System.Windows.Forms.BorderStyle;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D }

    public enum ButtonPredefines { Glyph, Combo, DropDown, Ellipsis, Delete, Close, OK, Plus, Minus, Up, Down, Left, Right, Clear }

    internal static class BorderStylesMap
    {
        /// <summary>The WinForms border nearest to a DevExpress border style.</summary>
        public static WinBorderStyle ToWinForms(BorderStyles style, WinBorderStyle whenDefault)
        {
            switch (style)
            {
                case BorderStyles.Default: return whenDefault;
                case BorderStyles.NoBorder: return WinBorderStyle.None;
                case BorderStyles.Style3D: return WinBorderStyle.Fixed3D;
                default: return WinBorderStyle.FixedSingle;
            }
        }
    }

    public class EditorButtonImageOptions
    {
        public bool EnableTransparency { get; set; } = true;
    }

    /// <summary>A button of an editor, accepted from the designers; the editors here draw their own drop-down and spin buttons.</summary>
    public class EditorButton
    {
        public EditorButton() { }

        public EditorButton(ButtonPredefines kind) { }

        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            EditorButtonImageOptions imageOptions, KeyShortcut shortcut,
            SerializableAppearanceObject appearance, SerializableAppearanceObject appearanceHovered,
            SerializableAppearanceObject appearancePressed, SerializableAppearanceObject appearanceDisabled,
            string toolTip, object tag, object superTip, ToolTipAnchor toolTipAnchor)
        {
        }
    }

    public class EditorButtonCollection : Collection<EditorButton>
    {
        public void AddRange(EditorButton[] buttons)
        {
            foreach (var button in buttons) Add(button);
        }
    }

    /// <summary>An item of an ImageComboBoxEdit: the text shown, the value it stands for and its image.</summary>
    public class ImageComboBoxItem
    {
        public ImageComboBoxItem(string description, object value, int imageIndex)
        {
            Description = description;
            Value = value;
            ImageIndex = imageIndex;
        }

        public string Description { get; }
        public object Value { get; }
        public int ImageIndex { get; }

        public override string ToString() => Description ?? "";
    }

    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; }
        public object NewValue { get; }
    }

    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);
}
