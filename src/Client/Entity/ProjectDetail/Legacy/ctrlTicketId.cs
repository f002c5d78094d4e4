/*
 * A DevExpress user control for choosing how a project ticket id is built: an auto placeholder, a
 * manual suffix, or a wizard type plus the current UTC time. GetTicketId builds the string from
 * whichever radio button is checked, and SetTicketId parses such a string back into the controls.
 * Any edit to the radios, text box or combo raises Modified, except while loadTicketId runs with
 * m_isLoading set. The constructor must run InitializeComponent before initControls and
 * InitEvents, because both use the designer-created controls. The control also relabels itself
 * whenever the static LanguageService reports a language change.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using PELDEBEX.Client.Config;
using PELDEBEX.Client.Entity;
using PELDEBEX.Client.Global;
using DevExpress.XtraEditors;

using PELDEBEX.ServerCluster.Entity;

namespace PELDEBEX.Client.Entity.ProjectDetail {
    public class ctrlTicketId : DevExpress.XtraEditors.XtraUserControl {
        #region Var define

        DevExpress.XtraEditors.LabelControl label1;
        DevExpress.XtraEditors.LabelControl label2;
        DevExpress.XtraEditors.LabelControl label3;
        DevExpress.XtraEditors.LabelControl label4;
        private DevExpress.XtraEditors.LabelControl label5;
        private DevExpress.XtraEditors.LabelControl m_lblTicketId;
        private DevExpress.XtraEditors.LabelControl m_lblTicketIdValue;
        private System.Windows.Forms.RadioButton m_radioAutoId;
        private System.Windows.Forms.RadioButton m_radioManualId;
        private System.Windows.Forms.RadioButton m_radioWizardId;
        private DevExpress.XtraEditors.TextEdit m_txtManualId;
        private System.Windows.Forms.Panel m_pnlCurrentTicketId;
        private DevExpress.XtraEditors.ComboBoxEdit m_cboWizardType;
        private System.Windows.Forms.Panel m_pnlNewTicketId;
        /// <summary>
        /// Set only during loadTicketId so that ticketId_TextChanged skips raising Modified for
        /// programmatic updates.
        /// </summary>
        private bool m_isLoading = false;
        private System.ComponentModel.Container components = null;

        #endregion Var define

        #region "Events                                                      "

        /// <summary>
        /// Raised with null EventArgs whenever any id-related input changes outside loading.
        /// </summary>
        public event System.EventHandler Modified;

        #endregion

        public ctrlTicketId() {
			
            InitializeComponent();
            initControls();
            InitEvents();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                // The language event is static and holds a reference to this control, so it must
                // be unsubscribed here or the disposed control stays reachable and keeps receiving
                // callbacks.
                Language.LanguageService.OnLanguageChanged -= new Language.LanguageChangedDlg(LanguageService_OnLanguageChanged);
                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region init control

        private void initControls() {
            m_cboWizardType.Properties.Items.Add("Purchase");
            m_cboWizardType.Properties.Items.Add("Print");
            m_cboWizardType.Properties.Items.Add("Warranty");
            m_cboWizardType.Properties.Items.Add("Sales");
            // Runs before InitEvents wires EditValueChanged, so these defaults do not raise
            // Modified during construction.
            m_cboWizardType.SelectedIndex = 0;

            //Focus

            m_radioAutoId.Focus();
            m_radioAutoId.Checked = true;
            ChangeUILanguage();
        }

        private void InitEvents() {
            m_radioAutoId.CheckedChanged +=new EventHandler(ticketId_TextChanged);
            m_radioManualId.CheckedChanged +=new EventHandler(ticketId_TextChanged);
            m_radioWizardId.CheckedChanged +=new EventHandler(ticketId_TextChanged);
            m_txtManualId.EditValueChanged +=new EventHandler(ticketId_TextChanged);
            m_cboWizardType.EditValueChanged +=new EventHandler(ticketId_TextChanged);

            // Focusing an input selects its mode: the GotFocus handlers check the matching radio
            // button, which in turn raises Modified through CheckedChanged.
            m_txtManualId.GotFocus +=new EventHandler(m_txtManualId_GotFocus);
            m_cboWizardType.GotFocus +=new EventHandler(m_cboWizardType_GotFocus);

            Language.LanguageService.OnLanguageChanged +=new PELDEBEX.Client.Language.LanguageChangedDlg(LanguageService_OnLanguageChanged);
        }

        private void m_cboWizardType_GotFocus(object sender, EventArgs e) {
            m_radioWizardId.Checked = true;
        }

        private void m_txtManualId_GotFocus(object sender, EventArgs e) {
            m_radioManualId.Checked = true;
        }
        #endregion init control

        #region Business proccess

        public void loadTicketId(Project project) {
            m_isLoading = true;
            this.m_lblTicketIdValue.Text = project.TicketId;
            // The new-id panel is a docked child of the current-id panel, so hiding it leaves only
            // the read-only label and value visible.
            this.m_pnlNewTicketId.Visible = false;
            this.m_pnlCurrentTicketId.Visible = true;
            m_isLoading = false;
        }

        public string GetTicketId() {
            return GenerateProjectTicketId();
        }

        public void SetTicketId(string ticketId) {
            // Null, empty and PROJECT#A strings all select auto mode; a string with any other
            // prefix leaves the controls unchanged. m_isLoading is not set here, so these
            // assignments raise Modified.
            if (string.IsNullOrEmpty(ticketId) || ticketId.StartsWith("PROJECT#A")) {
                m_radioAutoId.Checked = true;
            }
            else if (ticketId.StartsWith("PROJECT#M")) {
                m_radioManualId.Checked = true;
                // Removes every '#', including any inside the manual part: "PROJECT#MABC#" gives
                // "ABC", the inverse of the manual form built by GenerateProjectTicketId.
                m_txtManualId.Text = ticketId.Replace("PROJECT#M", string.Empty).Replace("#", string.Empty);
            }
            else if (ticketId.StartsWith("PROJECT#W")) {
                m_radioWizardId.Checked = true;
                string wizardId = ticketId.Replace("PROJECT#W", string.Empty).Replace("#", string.Empty);
                // The stripped remainder starts with the wizard type followed by the date text, so
                // a prefix match finds the type. The loop does not stop early, so if several items
                // matched, the last one would win.
                foreach (string wizardType in m_cboWizardType.Properties.Items) {
                    if (wizardId.StartsWith(wizardType)) m_cboWizardType.EditValue = wizardType;
                }
            } 
        }
       
        #endregion Business proccess

        #region Method

        public void focusInput() {
            // The GotFocus handler runs here too, so this also switches the control to manual
            // mode.
            this.m_txtManualId.Focus();
            this.m_txtManualId.SelectionLength = 0;
        }
		#endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_txtManualId = new DevExpress.XtraEditors.TextEdit();
            this.m_radioAutoId = new System.Windows.Forms.RadioButton();
            this.m_radioManualId = new System.Windows.Forms.RadioButton();
            this.m_radioWizardId = new System.Windows.Forms.RadioButton();
            this.label1 = new DevExpress.XtraEditors.LabelControl();
            this.label2 = new DevExpress.XtraEditors.LabelControl();
            this.label3 = new DevExpress.XtraEditors.LabelControl();
            this.label4 = new DevExpress.XtraEditors.LabelControl();
            this.label5 = new DevExpress.XtraEditors.LabelControl();
            this.m_lblTicketIdValue = new DevExpress.XtraEditors.LabelControl();
            this.m_lblTicketId = new DevExpress.XtraEditors.LabelControl();
            this.m_pnlCurrentTicketId = new System.Windows.Forms.Panel();
            this.m_pnlNewTicketId = new System.Windows.Forms.Panel();
            this.m_cboWizardType = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtManualId.Properties)).BeginInit();
            this.m_pnlCurrentTicketId.SuspendLayout();
            this.m_pnlNewTicketId.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_cboWizardType.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_txtManualId
            // 
            this.m_txtManualId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtManualId.Location = new System.Drawing.Point(206, 60);
            this.m_txtManualId.Name = "m_txtManualId";
            this.m_txtManualId.Size = new System.Drawing.Size(228, 20);
            this.m_txtManualId.TabIndex = 4;
            // 
            // m_radioAutoId
            // 
            this.m_radioAutoId.AutoSize = true;
            this.m_radioAutoId.Location = new System.Drawing.Point(24, 24);
            this.m_radioAutoId.Name = "m_radioAutoId";
            this.m_radioAutoId.Size = new System.Drawing.Size(97, 17);
            this.m_radioAutoId.TabIndex = 0;
            this.m_radioAutoId.Text = "Auto Ticket ID:";
            // 
            // m_radioManualId
            // 
            this.m_radioManualId.AutoSize = true;
            this.m_radioManualId.Location = new System.Drawing.Point(24, 61);
            this.m_radioManualId.Name = "m_radioManualId";
            this.m_radioManualId.Size = new System.Drawing.Size(108, 17);
            this.m_radioManualId.TabIndex = 2;
            this.m_radioManualId.Text = "Manual Ticket ID:";
            // 
            // m_radioWizardId
            // 
            this.m_radioWizardId.AutoSize = true;
            this.m_radioWizardId.Location = new System.Drawing.Point(24, 101);
            this.m_radioWizardId.Name = "m_radioWizardId";
            this.m_radioWizardId.Size = new System.Drawing.Size(107, 17);
            this.m_radioWizardId.TabIndex = 6;
            this.m_radioWizardId.Text = "Wizard Ticket ID:";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(165, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "PROJECT#A......#";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(165, 63);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "PROJECT#M";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.Location = new System.Drawing.Point(440, 63);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(8, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "#";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(164, 103);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(37, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "PROJECT#W";
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.Location = new System.Drawing.Point(439, 103);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(31, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "Date#";
            // 
            // m_lblTicketIdValue
            // 
            this.m_lblTicketIdValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblTicketIdValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.m_lblTicketIdValue.Location = new System.Drawing.Point(113, 24);
            this.m_lblTicketIdValue.Name = "m_lblTicketIdValue";
            this.m_lblTicketIdValue.Size = new System.Drawing.Size(399, 13);
            this.m_lblTicketIdValue.TabIndex = 0;
            this.m_lblTicketIdValue.Text = "[Ticket ID]";
            // 
            // m_lblTicketId
            // 
            this.m_lblTicketId.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.m_lblTicketId.Location = new System.Drawing.Point(24, 24);
            this.m_lblTicketId.Name = "m_lblTicketId";
            this.m_lblTicketId.Size = new System.Drawing.Size(70, 13);
            this.m_lblTicketId.TabIndex = 0;
            this.m_lblTicketId.Text = "Ticket ID:";
            // 
            // pnlCurrentTicketId
            // 
            this.m_pnlCurrentTicketId.Controls.Add(this.m_pnlNewTicketId);
            this.m_pnlCurrentTicketId.Controls.Add(this.m_lblTicketIdValue);
            this.m_pnlCurrentTicketId.Controls.Add(this.m_lblTicketId);
            this.m_pnlCurrentTicketId.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnlCurrentTicketId.Location = new System.Drawing.Point(0, 0);
            this.m_pnlCurrentTicketId.Name = "m_pnlCurrentTicketId";
            this.m_pnlCurrentTicketId.Size = new System.Drawing.Size(564, 264);
            this.m_pnlCurrentTicketId.TabIndex = 46;
            // 
            // pnlNewTicketId
            // 
            this.m_pnlNewTicketId.Controls.Add(this.m_cboWizardType);
            this.m_pnlNewTicketId.Controls.Add(this.label3);
            this.m_pnlNewTicketId.Controls.Add(this.label2);
            this.m_pnlNewTicketId.Controls.Add(this.label1);
            this.m_pnlNewTicketId.Controls.Add(this.m_radioWizardId);
            this.m_pnlNewTicketId.Controls.Add(this.m_radioManualId);
            this.m_pnlNewTicketId.Controls.Add(this.m_radioAutoId);
            this.m_pnlNewTicketId.Controls.Add(this.m_txtManualId);
            this.m_pnlNewTicketId.Controls.Add(this.label5);
            this.m_pnlNewTicketId.Controls.Add(this.label4);
            this.m_pnlNewTicketId.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnlNewTicketId.Location = new System.Drawing.Point(0, 0);
            this.m_pnlNewTicketId.Name = "m_pnlNewTicketId";
            this.m_pnlNewTicketId.Size = new System.Drawing.Size(564, 264);
            this.m_pnlNewTicketId.TabIndex = 0;
            // 
            // m_cboWizardType
            // 
            this.m_cboWizardType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cboWizardType.EditValue = "";
            this.m_cboWizardType.Location = new System.Drawing.Point(207, 100);
            this.m_cboWizardType.Name = "m_cboWizardType";
            this.m_cboWizardType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_cboWizardType.Size = new System.Drawing.Size(226, 20);
            this.m_cboWizardType.TabIndex = 10;
            // 
            // ctrlTicketId
            // 
            this.Controls.Add(this.m_pnlCurrentTicketId);
            this.Name = "ctrlTicketId";
            this.Size = new System.Drawing.Size(564, 264);
            ((System.ComponentModel.ISupportInitialize)(this.m_txtManualId.Properties)).EndInit();
            this.m_pnlCurrentTicketId.ResumeLayout(false);
            this.m_pnlNewTicketId.ResumeLayout(false);
            this.m_pnlNewTicketId.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_cboWizardType.Properties)).EndInit();
            this.ResumeLayout(false);

	}
		#endregion

        #region KeyDown && Validated

        private void ticketId_TextChanged(object sender, System.EventArgs e) {
            if (m_isLoading) {
                return;
            }
            if (Modified != null) Modified(this, null);
        }

        #endregion

        #region Business Methods

        private string GenerateProjectTicketId() {
            string strTicketId = "";
            // With no radio checked, the result is the empty string.
            if (m_radioAutoId.Checked) {
                strTicketId = string.Format("PROJECT#A......#");
            }
            else if (m_radioManualId.Checked) {
                // The text is trimmed, so "  42 " becomes "PROJECT#M42#".
                strTicketId = string.Format("PROJECT#M{0}#", m_txtManualId.Text.Trim());
            }
            else if (m_radioWizardId.Checked) {
                // Concatenates the combo value and the formatted UTC time with no separator
                // between them. SetTicketId depends on this order when it matches the type as a
                // prefix.
                strTicketId = string.Format("PROJECT#W{0}{1}#", m_cboWizardType.EditValue, Library.CommonLibrary.Format.formatISODateTime(DateTime.UtcNow));
            }

            return strTicketId;
        }

        #endregion Business Methods

        #region "Language"

        delegate void ChangeUILanguageDlg();
        private void LanguageService_OnLanguageChanged(object sender, string newLanguage) {
            // Language changes may arrive on a non-UI thread; BeginInvoke queues the relabel on
            // the control's thread without blocking the caller.
            if (this.InvokeRequired) {
                this.BeginInvoke(new ChangeUILanguageDlg(ChangeUILanguage));
            }
            else {
                ChangeUILanguage();
            }
        }

        private void ChangeUILanguage() {
            // When the service is disabled, the designer's English texts stay in place.
            if (!Language.LanguageService.Enabled) { return; }
            m_radioAutoId.Text = Language.LanguageService.GetString("Form.Entity.ProjectDetail.ctrlTicketId.m_radioAutoId");
            m_radioManualId.Text = Language.LanguageService.GetString("Form.Entity.ProjectDetail.ctrlTicketId.m_radioManualId");
            m_radioWizardId.Text = Language.LanguageService.GetString("Form.Entity.ProjectDetail.ctrlTicketId.m_radioWizardId");

            // The localized string is a format pattern that receives the singular project entity
            // name.
            m_lblTicketId.Text = string.Format(Language.LanguageService.GetString("Common.Form.Detail.Ticket"), EntityName.BusinessEntityProjectNameSingle);
        }

        #endregion "Language"
    }
}
