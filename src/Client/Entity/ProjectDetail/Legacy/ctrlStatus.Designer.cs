namespace PELDEBEX.Client.Entity.ProjectDetail
{
    partial class ctrlStatus
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Language.LanguageService.OnLanguageChanged -= new Client.Language.LanguageChangedDlg(LanguageService_OnLanguageChanged);

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrlStatus));
            this.m_lblProjectStatus = new DevExpress.XtraEditors.LabelControl();
            this.m_lblPriority = new DevExpress.XtraEditors.LabelControl();
            this.m_lblStartDate = new DevExpress.XtraEditors.LabelControl();
            this.m_cboProjectStatus = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.m_cboPriority = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.m_sdStartDate = new DevExpress.XtraEditors.DateEdit();
            this.m_dtDueDate = new DevExpress.XtraEditors.DateEdit();
            this.m_lblDueDate = new DevExpress.XtraEditors.LabelControl();
            this.m_spnPercentComplete = new DevExpress.XtraEditors.SpinEdit();
            this.m_lblPercentComplete = new DevExpress.XtraEditors.LabelControl();
            this.m_lblWarningStart = new DevExpress.XtraEditors.LabelControl();
            this.m_lblWarningDueDate = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.m_cboProjectStatus.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cboPriority.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_sdStartDate.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_sdStartDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dtDueDate.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dtDueDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_spnPercentComplete.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lblProjectStatus
            // 
            this.m_lblProjectStatus.Location = new System.Drawing.Point(24, 24);
            this.m_lblProjectStatus.Name = "m_lblProjectStatus";
            this.m_lblProjectStatus.Size = new System.Drawing.Size(35, 13);
            this.m_lblProjectStatus.TabIndex = 41;
            this.m_lblProjectStatus.Text = "Status:";
            // 
            // m_lblPriority
            // 
            this.m_lblPriority.Location = new System.Drawing.Point(24, 77);
            this.m_lblPriority.Name = "m_lblPriority";
            this.m_lblPriority.Size = new System.Drawing.Size(38, 13);
            this.m_lblPriority.TabIndex = 43;
            this.m_lblPriority.Text = "Priority:";
            // 
            // m_lblStartDate
            // 
            this.m_lblStartDate.Location = new System.Drawing.Point(24, 130);
            this.m_lblStartDate.Name = "m_lblStartDate";
            this.m_lblStartDate.Size = new System.Drawing.Size(54, 13);
            this.m_lblStartDate.TabIndex = 45;
            this.m_lblStartDate.Text = "Start Date:";
            // 
            // m_cboProjectStatus
            // 
            this.m_cboProjectStatus.Location = new System.Drawing.Point(104, 21);
            this.m_cboProjectStatus.Name = "m_cboProjectStatus";
            this.m_cboProjectStatus.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_cboProjectStatus.Size = new System.Drawing.Size(289, 20);
            this.m_cboProjectStatus.TabIndex = 46;
            // 
            // m_cboPriority
            // 
            this.m_cboPriority.Location = new System.Drawing.Point(104, 74);
            this.m_cboPriority.Name = "m_cboPriority";
            this.m_cboPriority.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_cboPriority.Size = new System.Drawing.Size(289, 20);
            this.m_cboPriority.TabIndex = 47;
            // 
            // m_sdStartDate
            // 
            this.m_sdStartDate.EditValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.m_sdStartDate.Location = new System.Drawing.Point(104, 127);
            this.m_sdStartDate.Name = "m_sdStartDate";
            this.m_sdStartDate.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.m_sdStartDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_sdStartDate.Properties.NullText = "None";
            this.m_sdStartDate.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
            this.m_sdStartDate.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_sdStartDate.Size = new System.Drawing.Size(121, 20);
            this.m_sdStartDate.TabIndex = 48;
            // 
            // m_dtDueDate
            // 
            this.m_dtDueDate.EditValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.m_dtDueDate.Location = new System.Drawing.Point(104, 180);
            this.m_dtDueDate.Name = "m_dtDueDate";
            this.m_dtDueDate.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.m_dtDueDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_dtDueDate.Properties.NullText = "None";
            this.m_dtDueDate.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
            this.m_dtDueDate.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_dtDueDate.Size = new System.Drawing.Size(121, 20);
            this.m_dtDueDate.TabIndex = 50;
            // 
            // m_lblDueDate
            // 
            this.m_lblDueDate.Location = new System.Drawing.Point(24, 183);
            this.m_lblDueDate.Name = "m_lblDueDate";
            this.m_lblDueDate.Size = new System.Drawing.Size(49, 13);
            this.m_lblDueDate.TabIndex = 49;
            this.m_lblDueDate.Text = "Due Date:";
            // 
            // m_spnPercentComplete
            // 
            this.m_spnPercentComplete.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_spnPercentComplete.Location = new System.Drawing.Point(104, 233);
            this.m_spnPercentComplete.Name = "m_spnPercentComplete";
            this.m_spnPercentComplete.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_spnPercentComplete.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.m_spnPercentComplete.Size = new System.Drawing.Size(121, 20);
            this.m_spnPercentComplete.TabIndex = 51;
            // 
            // m_lblPercentComplete
            // 
            this.m_lblPercentComplete.Location = new System.Drawing.Point(24, 236);
            this.m_lblPercentComplete.Name = "m_lblPercentComplete";
            this.m_lblPercentComplete.Size = new System.Drawing.Size(63, 13);
            this.m_lblPercentComplete.TabIndex = 52;
            this.m_lblPercentComplete.Text = "% Complete:";
            // 
            // m_lblWarningStart
            // 
            this.m_lblWarningStart.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("m_lblWarningStart.Appearance.Image")));
            this.m_lblWarningStart.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.RightCenter;
            this.m_lblWarningStart.Location = new System.Drawing.Point(231, 127);
            this.m_lblWarningStart.Name = "m_lblWarningStart";
            this.m_lblWarningStart.Size = new System.Drawing.Size(186, 20);
            this.m_lblWarningStart.TabIndex = 54;
            this.m_lblWarningStart.Text = "No progress made since start date";
            this.m_lblWarningStart.Visible = false;
            // 
            // m_lblWarningDueDate
            // 
            this.m_lblWarningDueDate.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("m_lblWarningDueDate.Appearance.Image")));
            this.m_lblWarningDueDate.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.RightCenter;
            this.m_lblWarningDueDate.Location = new System.Drawing.Point(231, 180);
            this.m_lblWarningDueDate.Name = "m_lblWarningDueDate";
            this.m_lblWarningDueDate.Size = new System.Drawing.Size(213, 20);
            this.m_lblWarningDueDate.TabIndex = 56;
            this.m_lblWarningDueDate.Text = "Project not completed, due date passed";
            this.m_lblWarningDueDate.Visible = false;
            // 
            // ctrlStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_lblWarningDueDate);
            this.Controls.Add(this.m_lblWarningStart);
            this.Controls.Add(this.m_lblPercentComplete);
            this.Controls.Add(this.m_spnPercentComplete);
            this.Controls.Add(this.m_dtDueDate);
            this.Controls.Add(this.m_lblDueDate);
            this.Controls.Add(this.m_sdStartDate);
            this.Controls.Add(this.m_cboPriority);
            this.Controls.Add(this.m_cboProjectStatus);
            this.Controls.Add(this.m_lblStartDate);
            this.Controls.Add(this.m_lblPriority);
            this.Controls.Add(this.m_lblProjectStatus);
            this.Name = "ctrlStatus";
            this.Size = new System.Drawing.Size(660, 445);
            ((System.ComponentModel.ISupportInitialize)(this.m_cboProjectStatus.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cboPriority.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_sdStartDate.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_sdStartDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dtDueDate.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dtDueDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_spnPercentComplete.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private DevExpress.XtraEditors.LabelControl m_lblProjectStatus;
        private DevExpress.XtraEditors.LabelControl m_lblPriority;
        private DevExpress.XtraEditors.LabelControl m_lblStartDate;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_cboProjectStatus;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_cboPriority;
        private DevExpress.XtraEditors.DateEdit m_sdStartDate;
        private DevExpress.XtraEditors.DateEdit m_dtDueDate;
        private DevExpress.XtraEditors.LabelControl m_lblDueDate;
        private DevExpress.XtraEditors.SpinEdit m_spnPercentComplete;
        private DevExpress.XtraEditors.LabelControl m_lblPercentComplete;
        private DevExpress.XtraEditors.LabelControl m_lblWarningStart;
        private DevExpress.XtraEditors.LabelControl m_lblWarningDueDate;


    }
}
