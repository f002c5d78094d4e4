/*
 * Shows a project's author, name, ticket ID, category and description in one panel, and writes the
 * edited values back into a Project. The owner calls LoadName to fill the fields, or
 * InitProjectCategories to fill only the category list, and later calls GetName to copy the edits
 * out. The m_isLoading flag is shared by the change handlers, so the writes made inside LoadName
 * do not raise Modified, while user edits to the name, category and description do. Label captions
 * follow the language service, which is subscribed in the constructor and unsubscribed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PELDEBEX.ServerCluster.Entity;
using PELDEBEX.ServerCluster.Common;
using PELDEBEX.Client.Language;
using PELDEBEX.Client.Icon;
using PELDEBEX.ServerCluster.Client;
using PELDEBEX.Client.Entity;
using System.ComponentModel;

namespace PELDEBEX.Client.Entity.ProjectDetail
{
    /// <summary>
    /// Filename: ctrlName
    /// Description: project's detail UI component
    /// </summary>
    public class ctrlName : DevExpress.XtraEditors.XtraUserControl
    {
        #region Components

        /// <summary>
        /// Child controls, created and laid out by InitializeComponent.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl m_lblProjectName;
        private DevExpress.XtraEditors.TextEdit m_txtProjectName;
        private DevExpress.XtraEditors.LabelControl m_lblProjectAuthor;
        private DevExpress.XtraEditors.TextEdit m_txtProjectAuthorValue;
        private DevExpress.XtraEditors.CheckEdit m_chkShareItems;
        private DevExpress.XtraEditors.LabelControl m_lblCategory;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_cboCategory;
        private DevExpress.XtraEditors.TextEdit m_txtTicketId;
        private DevExpress.XtraEditors.LabelControl m_lblTicketId;
        private DevExpress.XtraEditors.LabelControl m_lblDescription;
        private DevExpress.XtraEditors.MemoEdit m_txtComment;
        private DevExpress.XtraEditors.SimpleButton m_cmdTicketId;

        /// <summary>
        /// Raised with null event arguments, so handlers must not read e.
        /// </summary>
        public event EventHandler Modified;
        #endregion

        private System.ComponentModel.Container components = null;
        /// <summary>
        /// True only while LoadName is filling the controls; the change handlers check it so that
        /// loading does not look like a user edit.
        /// </summary>
        private bool m_isLoading = false;
      
        /// <summary>
        /// Constructor
        /// </summary>
        public ctrlName()
        {
            // Controls must exist before InitControls sets their text. Events are wired last, so
            // clearing the name in InitControls does not raise Modified.
            InitializeComponent();
            InitControls();
            InitEvents();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Detaching from the language service stops it from holding this control and calling
            // ChangeUILanguage after disposal.
            if (disposing)
            {
                //remove event handler
                LanguageService.OnLanguageChanged -= new LanguageChangedDlg(LanguageService_OnLanguageChanged);

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// init child control state
        /// </summary>
        private void InitControls()
        {
            m_txtProjectName.Text = "";
            ChangeUILanguage();
        }

        /// <summary>
        /// initialize events
        /// </summary>
        private void InitEvents()
        {
            m_txtProjectName.TextChanged += new EventHandler(name_TextChanged);
            m_cboCategory.EditValueChanged += new EventHandler(m_cboCategory_EditValueChanged);
            m_txtComment.TextChanged += new EventHandler(m_txtComment_TextChanged);
            m_cmdTicketId.Click += new EventHandler(m_cmdTicketId_Click);
            //new language support
            LanguageService.OnLanguageChanged += new LanguageChangedDlg(LanguageService_OnLanguageChanged);
        }

        void m_cmdTicketId_Click(object sender, EventArgs e)
        {
            // The dialog is disposed on exit. The ticket text changes only on OK, and because the
            // box is read-only, this dialog is the only way the user can edit it. No handler is
            // attached to that box, so a change here does not raise Modified.
            using (FrmTicketId frm = new FrmTicketId())
            {
                frm.SetTicketId(m_txtTicketId.Text);

                if (frm.ShowDialog(this.ParentForm) == DialogResult.OK)
                {
                    m_txtTicketId.Text = frm.GetTicketId();
                }
            }
        }

        void m_cboCategory_EditValueChanged(object sender, EventArgs e)
        {
            if (m_isLoading)
                return;
            if (Modified != null)
                Modified(this, null);

        }

        public void InitProjectCategories(IList<ProjectCategory> projectCategories)
        {
            m_cboCategory.Properties.Items.Clear();
            // Item image indexes are resolved against this shared icon list.
            m_cboCategory.Properties.SmallImages = ShellIconList.InstanceOf().ImageList;

            //add none category item
            DevExpress.XtraEditors.Controls.ImageComboBoxItem ditem = new DevExpress.XtraEditors.Controls.ImageComboBoxItem(LanguageService.GetString("Entity.ProjectDetail.NoneCategoryName"), Guid.Empty, ShellIconList.ProjectDefaultCategory);
            // The first entry has value Guid.Empty, so a project without a category still matches
            // an item.
            m_cboCategory.Properties.Items.Add(ditem);

            //add other category item
            foreach (ProjectCategory pc in projectCategories)
            {
                // Converts the category's stored icon index into a position in the shared icon
                // list.
                int iconIndex = ShellIconList.InstanceOf().GetFolderIconIndex(pc.IconIndex);
                DevExpress.XtraEditors.Controls.ImageComboBoxItem item = new DevExpress.XtraEditors.Controls.ImageComboBoxItem(pc.CategoryName, pc.Id, iconIndex);
                m_cboCategory.Properties.Items.Add(item);
            }

            // Selecting the empty entry raises EditValueChanged, and so raises Modified unless the
            // call comes from inside LoadName.
            m_cboCategory.EditValue = Guid.Empty;
        }

        /// <summary>
        /// Load detail information of the project
        /// </summary>
        /// <param name="projectLong">the project with its categories</param>
        /// <param name="author">the author of the project</param>
        /// <param name="enabled">whether the control can be edited</param>
        public void LoadName(ProjectLong projectLong, string author, bool enabled)
        {
            Project project = projectLong.Project;

            m_isLoading = true;
            m_txtProjectAuthorValue.Text = author;
            m_txtProjectName.Text = project.Name;
            m_txtProjectName.Enabled = true;

            // A project that already has a ticket ID keeps it. For example, an empty TicketId
            // enables the button, and then GetName writes back whatever the dialog returned.
            m_cmdTicketId.Enabled = String.IsNullOrEmpty(project.TicketId);

            // OrderBy is a stable sort, so the second sort wins: categories are ordered by
            // IconIndex, and ties are ordered by CategoryName.
            InitProjectCategories(projectLong.Categories.OrderBy(t => t.CategoryName).OrderBy(t=>t.IconIndex).ToList());

            // This is set after the list is rebuilt, because the value must match an item that
            // already exists.
            m_cboCategory.EditValue = project.CategoryId;
            m_txtTicketId.Text = project.TicketId;
            m_txtComment.Text = project.Comment;
            this.Enabled = enabled;
            m_isLoading = false;
        }

        /// <summary>
        /// Set detail information
        /// </summary>
        /// <param name="project">project instance</param>
        public void GetName(Project project)
        {
            // Surrounding spaces are removed, so "  Alpha " is stored as "Alpha". The description
            // is stored as typed.
            project.Name = m_txtProjectName.Text.Trim();
            // A null selection becomes Guid.Empty. Any other value is cast to Guid, as the items
            // built in InitProjectCategories hold Guid values.
            project.CategoryId = m_cboCategory.EditValue == null ? Guid.Empty : (Guid)m_cboCategory.EditValue;
            project.Comment = m_txtComment.Text;
            // This mirrors LoadName: the ticket ID is copied back only when the project had none
            // at load time.
            if (m_cmdTicketId.Enabled)
                project.TicketId = m_txtTicketId.Text;
        }

        /// <summary>
        /// focus for typing name
        /// </summary>
        public void FocusInput()
        {
            m_txtProjectName.Focus();
            // Focus is given without leaving the whole name selected.
            m_txtProjectName.SelectionLength = 0;
        }

        #region Private Methods

        #region Designer generated code

        private void InitializeComponent()
        {
            this.m_lblProjectName = new DevExpress.XtraEditors.LabelControl();
            this.m_txtProjectName = new DevExpress.XtraEditors.TextEdit();
            this.m_lblProjectAuthor = new DevExpress.XtraEditors.LabelControl();
            this.m_txtProjectAuthorValue = new DevExpress.XtraEditors.TextEdit();
            this.m_chkShareItems = new DevExpress.XtraEditors.CheckEdit();
            this.m_lblCategory = new DevExpress.XtraEditors.LabelControl();
            this.m_cboCategory = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.m_txtTicketId = new DevExpress.XtraEditors.TextEdit();
            this.m_lblTicketId = new DevExpress.XtraEditors.LabelControl();
            this.m_lblDescription = new DevExpress.XtraEditors.LabelControl();
            this.m_txtComment = new DevExpress.XtraEditors.MemoEdit();
            this.m_cmdTicketId = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtProjectName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtProjectAuthorValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkShareItems.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cboCategory.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtTicketId.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtComment.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lblProjectName
            // 
            this.m_lblProjectName.Location = new System.Drawing.Point(24, 64);
            this.m_lblProjectName.Name = "m_lblProjectName";
            this.m_lblProjectName.Size = new System.Drawing.Size(31, 13);
            this.m_lblProjectName.TabIndex = 0;
            this.m_lblProjectName.Text = "Name:";
            // 
            // m_txtProjectName
            // 
            this.m_txtProjectName.EditValue = "";
            this.m_txtProjectName.Location = new System.Drawing.Point(104, 61);
            this.m_txtProjectName.Name = "m_txtProjectName";
            this.m_txtProjectName.Size = new System.Drawing.Size(509, 20);
            this.m_txtProjectName.TabIndex = 8;
            // 
            // m_lblProjectAuthor
            // 
            this.m_lblProjectAuthor.Location = new System.Drawing.Point(24, 24);
            this.m_lblProjectAuthor.Name = "m_lblProjectAuthor";
            this.m_lblProjectAuthor.Size = new System.Drawing.Size(37, 13);
            this.m_lblProjectAuthor.TabIndex = 41;
            this.m_lblProjectAuthor.Text = "Author:";
            // 
            // m_txtProjectAuthorValue
            // 
            this.m_txtProjectAuthorValue.EditValue = "";
            this.m_txtProjectAuthorValue.Location = new System.Drawing.Point(104, 21);
            this.m_txtProjectAuthorValue.Name = "m_txtProjectAuthorValue";
            this.m_txtProjectAuthorValue.Properties.ReadOnly = true;
            this.m_txtProjectAuthorValue.Size = new System.Drawing.Size(509, 20);
            this.m_txtProjectAuthorValue.TabIndex = 43;
            // 
            // m_chkShareItems
            // 
            this.m_chkShareItems.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_chkShareItems.Location = new System.Drawing.Point(3, 423);
            this.m_chkShareItems.Name = "m_chkShareItems";
            this.m_chkShareItems.Properties.Caption = "Share items";
            this.m_chkShareItems.Size = new System.Drawing.Size(107, 19);
            this.m_chkShareItems.TabIndex = 44;
            this.m_chkShareItems.Visible = false;
            this.m_chkShareItems.CheckedChanged += new System.EventHandler(this.m_cbShareParticipants_CheckedChanged);
            // 
            // m_lblCategory
            // 
            this.m_lblCategory.Location = new System.Drawing.Point(24, 144);
            this.m_lblCategory.Name = "m_lblCategory";
            this.m_lblCategory.Size = new System.Drawing.Size(28, 13);
            this.m_lblCategory.TabIndex = 39;
            this.m_lblCategory.Text = "Type:";
            // 
            // m_cboCategory
            // 
            this.m_cboCategory.Location = new System.Drawing.Point(104, 141);
            this.m_cboCategory.Name = "m_cboCategory";
            this.m_cboCategory.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_cboCategory.Size = new System.Drawing.Size(509, 20);
            this.m_cboCategory.TabIndex = 45;
            this.m_cboCategory.SelectedIndexChanged += new System.EventHandler(this.m_cboCategory_SelectedIndexChanged);
            // 
            // m_txtTicketId
            // 
            this.m_txtTicketId.EditValue = "PROJECT#A......#";
            this.m_txtTicketId.Location = new System.Drawing.Point(104, 101);
            this.m_txtTicketId.Name = "m_txtTicketId";
            this.m_txtTicketId.Properties.ReadOnly = true;
            this.m_txtTicketId.Size = new System.Drawing.Size(428, 20);
            this.m_txtTicketId.TabIndex = 47;
            // 
            // m_lblTicketId
            // 
            this.m_lblTicketId.Location = new System.Drawing.Point(24, 104);
            this.m_lblTicketId.Name = "m_lblTicketId";
            this.m_lblTicketId.Size = new System.Drawing.Size(46, 13);
            this.m_lblTicketId.TabIndex = 46;
            this.m_lblTicketId.Text = "Ticket ID:";
            // 
            // m_lblDescription
            // 
            this.m_lblDescription.Location = new System.Drawing.Point(24, 184);
            this.m_lblDescription.Name = "m_lblDescription";
            this.m_lblDescription.Size = new System.Drawing.Size(57, 13);
            this.m_lblDescription.TabIndex = 48;
            this.m_lblDescription.Text = "Description:";
            // 
            // m_txtComment
            // 
            this.m_txtComment.EditValue = "";
            this.m_txtComment.Location = new System.Drawing.Point(104, 181);
            this.m_txtComment.Name = "m_txtComment";
            this.m_txtComment.Size = new System.Drawing.Size(509, 114);
            this.m_txtComment.TabIndex = 49;
            // 
            // m_cmdTicketId
            // 
            this.m_cmdTicketId.Location = new System.Drawing.Point(538, 98);
            this.m_cmdTicketId.Name = "m_cmdTicketId";
            this.m_cmdTicketId.Size = new System.Drawing.Size(75, 23);
            this.m_cmdTicketId.TabIndex = 50;
            this.m_cmdTicketId.Text = "Modify...";
            // 
            // ctrlName
            // 
            this.Controls.Add(this.m_cmdTicketId);
            this.Controls.Add(this.m_txtComment);
            this.Controls.Add(this.m_lblDescription);
            this.Controls.Add(this.m_txtTicketId);
            this.Controls.Add(this.m_lblTicketId);
            this.Controls.Add(this.m_cboCategory);
            this.Controls.Add(this.m_chkShareItems);
            this.Controls.Add(this.m_txtProjectAuthorValue);
            this.Controls.Add(this.m_lblProjectAuthor);
            this.Controls.Add(this.m_lblCategory);
            this.Controls.Add(this.m_txtProjectName);
            this.Controls.Add(this.m_lblProjectName);
            this.Name = "ctrlName";
            this.Size = new System.Drawing.Size(660, 445);
            ((System.ComponentModel.ISupportInitialize)(this.m_txtProjectName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtProjectAuthorValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkShareItems.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cboCategory.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtTicketId.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtComment.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private void name_TextChanged(object sender, EventArgs e)
        {
            if (m_isLoading)
                return;
            //raise Modified event
            if (Modified != null)
                Modified(this, null);
        }

        public void SetProjectAuthor(string author)
        {
            m_txtProjectAuthorValue.Text = author;
        }

        private void m_cbShareParticipants_CheckedChanged(object sender, EventArgs e)
        {
            // This uses the same guard as the other change handlers, combined into one condition.
            if (!m_isLoading && Modified != null)
                Modified(this, null);
        }

        /// <summary>
        /// raise Modified event
        /// </summary>
        private void m_txtComment_TextChanged(object sender, EventArgs e)
        {
            if (m_isLoading)
                return;
            //raise Modified event
            if (Modified != null)
                Modified(this, null);
        }

        #region Internationalization

        private delegate void ChangeUILanguageDlg();

        private void LanguageService_OnLanguageChanged(object sender, string newLanguage)
        {
            // The language event may be raised off the UI thread, so the caption update is queued
            // to the control's thread.
            if (this.InvokeRequired)
                this.BeginInvoke(new ChangeUILanguageDlg(ChangeUILanguage));
            else
                ChangeUILanguage();
        }

        /// <summary>
        /// change control's language
        /// </summary>
        private void ChangeUILanguage()
        {
            // When the service is disabled, the captions set in InitializeComponent stay in place.
            if (!LanguageService.Enabled)
                return;

            this.m_lblProjectName.Text = LanguageService.GetString("Common.Label.Name");
            this.m_lblProjectAuthor.Text = LanguageService.GetString("Common.Label.Author");
            this.m_lblDescription.Text = LanguageService.GetString("Entity.ProjectDetail.ctrlName.m_lblDescription");
            this.m_lblCategory.Text = LanguageService.GetString("Entity.ProjectDetail.ProjectCategory");
        }

        #endregion

        #endregion

        private void m_cboCategory_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
