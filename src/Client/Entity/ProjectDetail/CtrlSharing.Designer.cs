namespace PELDEBEX.Client.Entity.ProjectDetail
{
    partial class CtrlSharing
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.m_grpItemPanel = new DevExpress.XtraEditors.GroupControl();
            this.chkEditPercentCompleted = new DevExpress.XtraEditors.CheckEdit();
            this.chkEditStatus = new DevExpress.XtraEditors.CheckEdit();
            this.chkEditAdmin = new DevExpress.XtraEditors.CheckEdit();
            this.lblSelectDelegate = new System.Windows.Forms.Label();
            this.flwItemPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.lblItemPanel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_grpItemPanel)).BeginInit();
            this.m_grpItemPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkEditPercentCompleted.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEditStatus.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEditAdmin.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_grpItemPanel
            // 
            this.m_grpItemPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grpItemPanel.Controls.Add(this.flwItemPanel);
            this.m_grpItemPanel.Location = new System.Drawing.Point(24, 178);
            this.m_grpItemPanel.Name = "m_grpItemPanel";
            this.m_grpItemPanel.Size = new System.Drawing.Size(561, 168);
            this.m_grpItemPanel.TabIndex = 5;
            // 
            // chkEditPercentCompleted
            // 
            this.chkEditPercentCompleted.Location = new System.Drawing.Point(38, 74);
            this.chkEditPercentCompleted.Name = "chkEditPercentCompleted";
            this.chkEditPercentCompleted.Properties.AutoWidth = true;
            this.chkEditPercentCompleted.Properties.Caption = "";
            this.chkEditPercentCompleted.Size = new System.Drawing.Size(232, 19);
            this.chkEditPercentCompleted.TabIndex = 2;
            // 
            // chkEditStatus
            // 
            this.chkEditStatus.Location = new System.Drawing.Point(38, 49);
            this.chkEditStatus.Name = "chkEditStatus";
            this.chkEditStatus.Properties.AutoWidth = true;
            this.chkEditStatus.Properties.Caption = "";
            this.chkEditStatus.Size = new System.Drawing.Size(179, 19);
            this.chkEditStatus.TabIndex = 1;
            // 
            // chkEditAdmin
            // 
            this.chkEditAdmin.Location = new System.Drawing.Point(38, 99);
            this.chkEditAdmin.Name = "chkEditAdmin";
            this.chkEditAdmin.Properties.Caption = "";
            this.chkEditAdmin.Size = new System.Drawing.Size(547, 19);
            this.chkEditAdmin.TabIndex = 3;
            // 
            // lblSelectDelegate
            // 
            this.lblSelectDelegate.AutoSize = true;
            this.lblSelectDelegate.Location = new System.Drawing.Point(21, 21);
            this.lblSelectDelegate.Name = "lblSelectDelegate";
            this.lblSelectDelegate.Size = new System.Drawing.Size(388, 13);
            this.lblSelectDelegate.TabIndex = 0;
            this.lblSelectDelegate.Text = "";
            // 
            // flwItemPanel
            // 
            this.flwItemPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flwItemPanel.Location = new System.Drawing.Point(2, 21);
            this.flwItemPanel.Name = "flwItemPanel";
            this.flwItemPanel.Size = new System.Drawing.Size(557, 145);
            this.flwItemPanel.TabIndex = 0;
            // 
            // lblItemPanel
            // 
            this.lblItemPanel.AutoSize = true;
            this.lblItemPanel.Location = new System.Drawing.Point(21, 153);
            this.lblItemPanel.Name = "lblItemPanel";
            this.lblItemPanel.Size = new System.Drawing.Size(270, 13);
            this.lblItemPanel.TabIndex = 4;
            this.lblItemPanel.Text = "";
            // 
            // CtrlSharing
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.lblItemPanel);
            this.Controls.Add(this.lblSelectDelegate);
            this.Controls.Add(this.m_grpItemPanel);
            this.Controls.Add(this.chkEditStatus);
            this.Controls.Add(this.chkEditAdmin);
            this.Controls.Add(this.chkEditPercentCompleted);
            this.Name = "CtrlSharing";
            this.Size = new System.Drawing.Size(660, 445);
            ((System.ComponentModel.ISupportInitialize)(this.m_grpItemPanel)).EndInit();
            this.m_grpItemPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkEditPercentCompleted.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEditStatus.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEditAdmin.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.GroupControl m_grpItemPanel;
        private DevExpress.XtraEditors.CheckEdit chkEditPercentCompleted;
        private DevExpress.XtraEditors.CheckEdit chkEditStatus;
        private DevExpress.XtraEditors.CheckEdit chkEditAdmin;
        private System.Windows.Forms.Label lblSelectDelegate;
        private System.Windows.Forms.FlowLayoutPanel flwItemPanel;
        private System.Windows.Forms.Label lblItemPanel;
    }
}
