/*
 * Lets the user choose how a ticket id is formed (none, a typed value, or a value picked from a
 * code list) and converts that choice to and from a prefixed string. SetTicketId reads a stored
 * string's prefix to check a radio button and fill its editor, and GetTicketId rebuilds the string
 * from whichever button is checked. Changing any button, the text box or the combo raises
 * Modified, and focusing an editor checks its button. Combo items and captions are reloaded from
 * LanguageService at setup and on every language change, and the handler is removed on dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using PELDEBEX.Client.Language;
using PELDEBEX.Utils.Common;

namespace PELDEBEX.Client.Entity.ProjectDetail
{
    public class CtrlTicketId : XtraUserControl
    {
        private readonly Container components = null;
        private LabelControl lblNoneRegion;
        private LabelControl lblManualRegion;
        private LabelControl lblManualDelimiter;
        private LabelControl lblCodeRegion;
        private LabelControl lblCode;
        private RadioButton rdoNone;
        private RadioButton rdoManual;
        private RadioButton rdoCodes;
        private TextEdit txtSingleID;
        private ComboBoxEdit cmbCodes;

        public event EventHandler Modified;

        public CtrlTicketId()
        {
            // Must run first, because SetupControl and AttachEvents use the controls it creates.
            InitializeComponent();
            SetupControl();
            // Handlers are attached after SetupControl, so checking rdoNone and selecting the
            // first code during setup do not raise Modified.
            AttachEvents();
        }

        /// <summary>
        /// Dispose Ticket Id界面资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // LanguageService is static, so without this unsubscribe it would keep referencing
                // and calling into the disposed control.
                LanguageService.LanguageChanged -= OnLanguageChanged;
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 初始化Ticket id界面设置
        /// </summary>
        private void SetupControl()
        {
            rdoNone.Focus();
            // None is the default, so GetTicketId returns the none prefix until SetTicketId loads
            // a value.
            rdoNone.Checked = true;

            UpdateLanguage();
        }

        /// <summary>
        /// 绑定Ticket id界面事件
        /// </summary>
        private void AttachEvents()
        {
            rdoNone.CheckedChanged += OnValueChanged;
            rdoManual.CheckedChanged += OnValueChanged;
            rdoCodes.CheckedChanged += OnValueChanged;
            txtSingleID.EditValueChanged += OnValueChanged;
            cmbCodes.EditValueChanged += OnValueChanged;

            // Focusing an editor checks its radio button, so the typed or picked value is the one
            // Value reads.
            txtSingleID.GotFocus += OnManualGotFocus;
            cmbCodes.GotFocus += OnCodesGotFocus;

            LanguageService.LanguageChanged += OnLanguageChanged;
        }

        /// <summary>
        /// 光标聚焦代码下拉框
        /// </summary>
        private void OnCodesGotFocus(object sender, EventArgs e)
        {
            rdoCodes.Checked = true;
        }
        /// <summary>
        /// 光标聚焦手动输入框
        /// </summary>
        private void OnManualGotFocus(object sender, EventArgs e)
        {
            rdoManual.Checked = true;
        }

        #region 方法

        /// <summary>
        /// 获取Ticket id
        /// </summary>
        /// <returns></returns>
        public string GetTicketId()
        {
            return Value;
        }

        /// <summary>
        /// 设置界面Ticket id
        /// </summary>
        /// <param name="ticketId"></param>
        public void SetTicketId(string ticketId)
        {
            // The none prefix is tested before the others, and a null or empty id also selects
            // none.
            if (string.IsNullOrEmpty(ticketId) ||
                ticketId.StartsWith(StaticText.TICKET_NONE_REGION))
            {
                rdoNone.Checked = true;
                return;
            }

            if (ticketId.StartsWith(StaticText.TICKET_MANUAL_REGION))
            {
                rdoManual.Checked = true;
                // Replace removes every occurrence of the prefix and delimiter, not only the
                // leading and trailing ones. For example, manual prefix + "AB" + delimiter yields
                // "AB".
                txtSingleID.Text =
                    ticketId.Replace(StaticText.TICKET_MANUAL_REGION, string.Empty)
                    .Replace(StaticText.TICKET_REGION_DELIMITER, string.Empty);
                return;
            }

            // If no known prefix matches, the buttons and editors keep their current state.
            if (ticketId.StartsWith(StaticText.TICKET_CODE_REGION))
            {
                rdoCodes.Checked = true;
                cmbCodes.EditValue =
                    ticketId.Replace(StaticText.TICKET_CODE_REGION, string.Empty)
                    .Replace(StaticText.TICKET_REGION_DELIMITER, string.Empty);
            }
        }

        /// <summary>
        /// 初始化界面控件布局
        /// </summary>
        private void InitializeComponent()
        {
            txtSingleID = new TextEdit();
            rdoNone = new RadioButton();
            rdoManual = new RadioButton();
            rdoCodes = new RadioButton();
            lblNoneRegion = new LabelControl();
            lblManualRegion = new LabelControl();
            lblManualDelimiter = new LabelControl();
            lblCodeRegion = new LabelControl();
            lblCode = new LabelControl();
            cmbCodes = new ComboBoxEdit();
            ((ISupportInitialize)txtSingleID.Properties).BeginInit();
            ((ISupportInitialize)cmbCodes.Properties).BeginInit();
            SuspendLayout();

            txtSingleID.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtSingleID.Location = new Point(187, 60);
            txtSingleID.Name = "txtSingleID";
            txtSingleID.Size = new Size(202, 20);
            txtSingleID.TabIndex = 4;

            rdoNone.AutoSize = true;
            rdoNone.Location = new Point(24, 24);
            rdoNone.Name = "rdoNone";
            rdoNone.Size = new Size(97, 17);
            rdoNone.TabIndex = 0;

            rdoManual.AutoSize = true;
            rdoManual.Location = new Point(24, 61);
            rdoManual.Name = "rdoManual";
            rdoManual.Size = new Size(108, 17);
            rdoManual.TabIndex = 2;

            rdoCodes.AutoSize = true;
            rdoCodes.Location = new Point(24, 101);
            rdoCodes.Name = "rdoCodes";
            rdoCodes.Size = new Size(107, 17);
            rdoCodes.TabIndex = 6;

            lblNoneRegion.Location = new Point(165, 26);
            lblNoneRegion.Name = "lblNoneRegion";
            lblNoneRegion.Size = new Size(47, 13);
            lblNoneRegion.TabIndex = 1;
            lblNoneRegion.Text = StaticText.TICKET_NONE_REGION;

            lblManualRegion.Location = new Point(165, 63);
            lblManualRegion.Name = "lblManualRegion";
            lblManualRegion.Size = new Size(16, 13);
            lblManualRegion.TabIndex = 3;
            lblManualRegion.Text = StaticText.TICKET_MANUAL_REGION;

            lblManualDelimiter.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblManualDelimiter.Location = new Point(395, 63);
            lblManualDelimiter.Name = "lblManualDelimiter";
            lblManualDelimiter.Size = new Size(8, 13);
            lblManualDelimiter.TabIndex = 5;
            lblManualDelimiter.Text = StaticText.TICKET_REGION_DELIMITER;

            lblCodeRegion.Location = new Point(163, 103);
            lblCodeRegion.Name = "lblCodeRegion";
            lblCodeRegion.Size = new Size(18, 13);
            lblCodeRegion.TabIndex = 7;
            lblCodeRegion.Text = StaticText.TICKET_CODE_REGION;

            lblCode.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblCode.Location = new Point(394, 103);
            lblCode.Name = "lblCode";
            lblCode.Size = new Size(31, 13);
            lblCode.TabIndex = 9;

            cmbCodes.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cmbCodes.EditValue = "";
            cmbCodes.Location = new Point(187, 100);
            cmbCodes.Name = "cmbCodes";
            cmbCodes.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            cmbCodes.Size = new Size(201, 20);
            cmbCodes.TabIndex = 10;

            Controls.Add(cmbCodes);
            Controls.Add(lblManualDelimiter);
            Controls.Add(rdoNone);
            Controls.Add(lblManualRegion);
            Controls.Add(lblCodeRegion);
            Controls.Add(lblNoneRegion);
            Controls.Add(lblCode);
            Controls.Add(rdoCodes);
            Controls.Add(txtSingleID);
            Controls.Add(rdoManual);
            Name = "CtrlTicketId";
            Size = new Size(564, 264);
            ((ISupportInitialize)txtSingleID.Properties).EndInit();
            ((ISupportInitialize)cmbCodes.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// 值发送改变，触发Modified事件
        /// </summary>
        private void OnValueChanged(object sender, EventArgs e)
        {
            // Subscribers receive null instead of EventArgs, so they must not rely on e.
            Modified?.Invoke(this, null);
        }

        /// <summary>
        /// 获取当前界面选择的Ticket Id
        /// </summary>
        private string Value
        {
            get
            {
                string ticketId = "";

                if (rdoNone.Checked)
                {
                    ticketId = StaticText.TICKET_NONE_REGION;
                }
                else if (rdoManual.Checked)
                {
                    // The text is trimmed and wrapped in the same prefix and delimiter that
                    // SetTicketId strips. For example, "  AB " becomes prefix + "AB" + delimiter.
                    ticketId = StaticText.TICKET_MANUAL_REGION +
                        txtSingleID.Text.Trim() +
                        StaticText.TICKET_REGION_DELIMITER;
                }
                else if (rdoCodes.Checked)
                {
                    // The combo's current edit value fills {0}. That value is the item text for
                    // the current language.
                    ticketId = string.Format(
                        StaticText.TICKET_CODE_REGION + "{0}" + StaticText.TICKET_REGION_DELIMITER,
                        cmbCodes.EditValue,
                        Format.FormatISODateTime(DateTime.UtcNow));
                }
                return ticketId;
            }
        }

        /// <summary>
        /// 界面语言发生改变触发
        /// </summary>
        private void OnLanguageChanged(object sender, string lang)
        {
            if (InvokeRequired)
            {
                // LanguageChanged may be raised off the UI thread, so the update is queued onto
                // the control's thread and not run inline.
                BeginInvoke(new Action(UpdateLanguage));
                return;
            }
            UpdateLanguage();
        }

        /// <summary>
        /// 界面语言更新
        /// </summary>
        private void UpdateLanguage()
        {
            // The combo is rebuilt before the captions are set, because its item texts are
            // localized too.
            BindingDataCode();

            rdoNone.Text = LanguageService.GetString("Entity.ProjectDetail.CtrlTicketId.Radio.None");
            rdoManual.Text = LanguageService.GetString("Entity.ProjectDetail.CtrlTicketId.Radio.Manual");
            rdoCodes.Text = LanguageService.GetString("Entity.ProjectDetail.CtrlTicketId.Radio.Code");
            // The label caption ends with the delimiter, the same way it closes the values built
            // in Value.
            lblCode.Text = LanguageService.GetString("Entity.ProjectDetail.CtrlTicketId.Label.Code") + StaticText.TICKET_REGION_DELIMITER;
        }

        /// <summary>
        /// 像Codes绑定数据
        /// </summary>
        private void BindingDataCode()
        {
            // The index is saved before Clear so that a language switch keeps the same code
            // position selected.
            int selectedIndex = cmbCodes.SelectedIndex;
            cmbCodes.Properties.Items.Clear();

            cmbCodes.Properties.Items.Add(LanguageService.GetString("Entity.ProjectDetail.CtrlTicketId.Combox.Code.Apple"));
            cmbCodes.Properties.Items.Add(LanguageService.GetString("Entity.ProjectDetail.CtrlTicketId.Combox.Code.Banana"));
            cmbCodes.Properties.Items.Add(LanguageService.GetString("Entity.ProjectDetail.CtrlTicketId.Combox.Code.Cherry"));
            cmbCodes.Properties.Items.Add(LanguageService.GetString("Entity.ProjectDetail.CtrlTicketId.Combox.Code.Date"));

            // Math.Max turns -1 (no selection, as on the first load) into 0, so the first code is
            // selected.
            cmbCodes.SelectedIndex = Math.Max(selectedIndex, 0);
        }
        #endregion
    }
}
