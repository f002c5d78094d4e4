// Stand-in for DevExpress XtraEditors: a small replacement on System.Windows.Forms, written from its callers in this project.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class XtraUserControl : UserControl { }

    public enum LabelAutoSizeMode { None, Default, Horizontal, Vertical }

    public class LabelControl : Label
    {
        private LabelAutoSizeMode _autoSizeMode = LabelAutoSizeMode.Default;

        public LabelControl()
        {
            AutoSize = true;
        }

        /// <summary>Default and Horizontal fit the label to its text; Vertical keeps the width and grows the height to the wrapped text.</summary>
        public LabelAutoSizeMode AutoSizeMode
        {
            get => _autoSizeMode;
            set
            {
                _autoSizeMode = value;
                AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal;
                FitHeight();
            }
        }

        private void FitHeight()
        {
            if (_autoSizeMode != LabelAutoSizeMode.Vertical) return;
            var text = TextRenderer.MeasureText(Text, Font, new Size(Math.Max(1, Width - Padding.Horizontal), int.MaxValue), TextFormatFlags.WordBreak);
            int height = Math.Max(text.Height, Font.Height) + Padding.Vertical;
            if (Height != height) Height = height;
        }

        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); FitHeight(); }
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); FitHeight(); }
        protected override void OnResize(EventArgs e) { base.OnResize(e); FitHeight(); }
    }

    public class SimpleButton : Button
    {
        private BorderStyles _buttonStyle = BorderStyles.Default;

        public SimpleButton()
        {
            Appearance.Changed += (s, e) => ApplyAppearance();
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary>HotFlat is flat until the mouse is over it; the other flat kinds stay flat.</summary>
        public BorderStyles ButtonStyle
        {
            get => _buttonStyle;
            set
            {
                _buttonStyle = value;
                switch (value)
                {
                    case BorderStyles.Default:
                    case BorderStyles.Style3D: FlatStyle = FlatStyle.Standard; break;
                    case BorderStyles.HotFlat: FlatStyle = FlatStyle.Popup; break;
                    default: FlatStyle = FlatStyle.Flat; break;
                }
            }
        }

        private void ApplyAppearance()
        {
            bool use = Appearance.Options.UseBackColor;
            UseVisualStyleBackColor = !use;
            BackColor = use ? Appearance.BackColor : Color.Empty;
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        private BorderStyles _borderStyle = BorderStyles.Default;

        public PanelControl()
        {
            base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        public new BorderStyles BorderStyle
        {
            get => _borderStyle;
            set
            {
                _borderStyle = value;
                base.BorderStyle = BorderStylesMap.ToWinForms(value, System.Windows.Forms.BorderStyle.FixedSingle);
            }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class CheckEdit : CheckBox
    {
        public CheckEdit()
        {
            Properties = new RepositoryItemCheckEdit(this);
        }

        public RepositoryItemCheckEdit Properties { get; }
    }

    public class TextEdit : TextBox
    {
        public TextEdit()
        {
            Properties = new RepositoryItemTextEdit(this);
        }

        public RepositoryItemTextEdit Properties { get; }

        /// <summary>Raised whenever the text changes, by code or by the user.</summary>
        public event EventHandler EditValueChanged;

        /// <summary>The text of the editor.</summary>
        public object EditValue
        {
            // Unlike DevExpress, where EditValue keeps the object assigned (null stays null), this
            // stub stores only text, so EditValue always reads back as a string and null reads
            // back as an empty string.
            get => Text;
            set => Text = Convert.ToString(value, CultureInfo.CurrentCulture) ?? "";
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit()
        {
            DropDownStyle = ComboBoxStyle.DropDown;
            Properties = new RepositoryItemComboBox(this);
        }

        public RepositoryItemComboBox Properties { get; }

        /// <summary>Raised whenever the text changes: a code, a pick or a typed text.</summary>
        public event EventHandler EditValueChanged;

        /// <summary>The selected or typed text.</summary>
        public object EditValue
        {
            // In DevExpress the ComboBoxEdit EditValue keeps the object that was assigned or
            // picked; this stub keeps only the text, so any non-string value comes back as its
            // string form.
            get => Text;
            set => Text = Convert.ToString(value, CultureInfo.CurrentCulture) ?? "";
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>A drop-down list of ImageComboBoxItem: it shows the item's image and description, and its EditValue is the item's Value.</summary>
    public class ImageComboBoxEdit : ComboBox
    {
        private object _editValue;
        private bool _selectingByValue;

        public ImageComboBoxEdit()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            DrawMode = DrawMode.OwnerDrawFixed;
            ItemHeight = Math.Max(16, Font.Height) + 2;
            Properties = new RepositoryItemImageComboBox(this);
        }

        public RepositoryItemImageComboBox Properties { get; }

        /// <summary>Raised when the value changes, by code or by the user.</summary>
        public event EventHandler EditValueChanged;

        /// <summary>The Value of the selected item; setting it selects the item whose Value equals it.</summary>
        public object EditValue
        {
            get => _editValue;
            set
            {
                bool changed = !Equals(_editValue, value);
                _editValue = value;
                int index = -1;
                for (int i = 0; i < Items.Count && index < 0; i++)
                    if (Equals(ValueOf(Items[i]), value)) index = i;
                _selectingByValue = true;
                try { SelectedIndex = index; }
                finally { _selectingByValue = false; }
                if (changed) EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private static object ValueOf(object item) => item is ImageComboBoxItem i ? i.Value : item;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            bool changed = false;
            if (!_selectingByValue && SelectedIndex >= 0)
            {
                object value = ValueOf(Items[SelectedIndex]);
                changed = !Equals(_editValue, value);
                _editValue = value;
            }
            base.OnSelectedIndexChanged(e);
            if (changed) EditValueChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                var item = Items[e.Index];
                var images = Properties.SmallImages;
                var textBounds = e.Bounds;
                if (images != null)
                {
                    int imageIndex = item is ImageComboBoxItem i ? i.ImageIndex : -1;
                    var size = images.ImageSize;
                    if (imageIndex >= 0 && imageIndex < images.Images.Count)
                        images.Draw(e.Graphics, e.Bounds.X + 2, e.Bounds.Y + (e.Bounds.Height - size.Height) / 2, imageIndex);
                    textBounds = new Rectangle(e.Bounds.X + size.Width + 6, e.Bounds.Y, Math.Max(0, e.Bounds.Width - size.Width - 6), e.Bounds.Height);
                }
                TextRenderer.DrawText(e.Graphics, item.ToString(), e.Font, textBounds, e.ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }

    /// <summary>A number editor; EditValue is a decimal kept between 0 and Properties.MaxValue.</summary>
    public class SpinEdit : NumericUpDown
    {
        public SpinEdit()
        {
            Properties = new RepositoryItemSpinEdit(this);
            // Minimum is fixed at 0 here, so negative values are clamped to 0, whereas a
            // DevExpress SpinEdit whose MinValue and MaxValue are both 0 has no limits and accepts
            // negatives.
            Minimum = 0;
            ApplyLimits();
        }

        public RepositoryItemSpinEdit Properties { get; }

        /// <summary>Raised when the value changes, by code or by the user.</summary>
        public event EventHandler EditValueChanged;

        /// <summary>The value as a decimal; any number (int, float, double, decimal) can be set.</summary>
        public object EditValue
        {
            get => Value;
            set => Value = Fit(value == null || value is DBNull ? 0m : Convert.ToDecimal(value, CultureInfo.CurrentCulture));
        }

        internal void ApplyLimits()
        {
            DecimalPlaces = Properties.IsFloatValue ? 2 : 0;
            Maximum = Properties.MaxValue > 0 ? Properties.MaxValue : decimal.MaxValue;
            Value = Fit(Value);
        }

        private decimal Fit(decimal value)
        {
            if (!Properties.IsFloatValue) value = Math.Round(value, MidpointRounding.AwayFromZero);
            return Math.Min(Math.Max(value, Minimum), Maximum);
        }

        protected override void ValidateEditText()
        {
            if (Properties != null && decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out var typed)
                && Fit(typed) != Value)
                Value = Fit(typed);
            base.ValidateEditText();
        }

        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
