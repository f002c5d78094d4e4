/*
 * A DevExpress WinForms user control that edits how a project is shared: a category tree picks the
 * categories the project is shared with, and check boxes set the share flags and the permitted
 * project tabs. LoadSharing copies a ProjectLong into the controls while m_isLoading is set, so
 * the CheckedChanged handlers still apply their dependencies but do not raise Modified. GetSharing
 * later writes the check boxes back into a ProjectLong and returns the category changes recorded
 * by the tree. Between those calls, user edits raise Modified and keep the participant check boxes
 * consistent with each other, and language changes relabel the controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PELDEBEX.Client.Config;
using PELDEBEX.Client.Entity.ProjectDetail;
using PELDEBEX.Client.Global;
using PELDEBEX.Client.Language;
using DevExpress.XtraEditors;
using PELDEBEX.Client.Access.Cache.Shared;

namespace PELDEBEX.Client.Entity.ProjectDetail
{
	public class ctrlSharing : XtraUserControl
	{
		#region Fields

		/// <summary>
		/// Created in InitControls rather than by the designer. Its NodeChecked raises Modified,
		/// and GetSharing reads the added and removed checked items from its tree list.
		/// </summary>
		private ctrlCategoryTreeListPanel m_ctrlCategoryTreeListPanel = null;
		/// <summary>
		/// Backing delegate for the Modified event; it is null while nobody subscribes, so every
		/// raise checks it first and passes null EventArgs.
		/// </summary>
		private EventHandler m_Modified = null;
		/// <summary>
		/// Set by LoadSharing; the share-participants handler reads its Project.Id to tell a new
		/// project (empty Guid) from an existing one.
		/// </summary>
		private PELDEBEX.ServerCluster.Client.ProjectLong m_projectLong = null;
		/// <summary>
		/// True only while LoadSharing runs, so programmatic Checked assignments do not report a
		/// user modification.
		/// </summary>
		private bool m_isLoading = false;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraEditors.GroupControl m_grpPermissions;
		private DevExpress.XtraEditors.CheckEdit m_chkPercentComplete;
		private DevExpress.XtraEditors.CheckEdit m_chkEditStatus;
		private DevExpress.XtraEditors.CheckEdit m_chkRecordings;
		private DevExpress.XtraEditors.CheckEdit m_chkNotes;
		private DevExpress.XtraEditors.CheckEdit m_chkFiles;
		private DevExpress.XtraEditors.CheckEdit m_chkCalendar;
		private DevExpress.XtraEditors.CheckEdit m_chkEmails;
		private DevExpress.XtraEditors.CheckEdit m_chkShareParticipants;
		private DevExpress.XtraEditors.CheckEdit m_chkAllowManageParticipants;
		private DevExpress.XtraEditors.GroupControl m_grpCategories;
		private DevExpress.XtraEditors.CheckEdit m_chkTasks;
		private DevExpress.XtraEditors.CheckEdit m_chkShareItems;
		private DevExpress.XtraEditors.CheckEdit m_chkSales;
		private DevExpress.XtraEditors.CheckEdit m_chkOpp;
		#endregion Fields 

		#region Constructors

		/// <summary>
		/// Order matters: InitControls adds the tree panel into m_grpCategories, which
		/// InitializeComponent creates, and InitEvents subscribes to the panel that InitControls
		/// creates.
		/// </summary>
		public ctrlSharing()
		{
			InitializeComponent();
			InitControls();
			InitEvents();
		}

		#endregion Constructors 

		#region Events

		/// <summary>
		/// Explicit accessors store subscribers in m_Modified, which the private handlers invoke.
		/// </summary>
		public event EventHandler Modified
		{
			add
			{
				m_Modified += value;
			}
			remove
			{
				m_Modified -= value;
			}
		}

		#endregion Events 

		#region Methods

		private void InitControls()
		{

			this.m_ctrlCategoryTreeListPanel = new ctrlCategoryTreeListPanel();
			this.m_grpCategories.Controls.Add(this.m_ctrlCategoryTreeListPanel);
			// With Dock set to Fill, the group's client area decides the panel's final bounds
			// rather than the Location and Size below.
			this.m_ctrlCategoryTreeListPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_ctrlCategoryTreeListPanel.Location = new System.Drawing.Point(2, 2);
			this.m_ctrlCategoryTreeListPanel.Name = "m_ctrlCategoryTreeListPanel";
			this.m_ctrlCategoryTreeListPanel.Size = new System.Drawing.Size(585, 231);
			this.m_ctrlCategoryTreeListPanel.TabIndex = 0;
			this.m_ctrlCategoryTreeListPanel.Select();

			// Applies localized captions once at construction; later language changes arrive
			// through LanguageService_OnLanguageChanged.
			ChangeUILanguage();
		}

		private void InitEvents()
		{
			// The ten tab check boxes share m_chkCheckedChanged, which only raises Modified; the
			// participant check boxes have their own handlers because they also change other check
			// boxes.
			m_chkShareItems.CheckedChanged += new EventHandler(m_chkShareItems_CheckedChanged);
			m_chkShareParticipants.CheckedChanged += new EventHandler(m_chkShareParticipants_CheckedChanged);
			m_chkEmails.CheckedChanged += new EventHandler(m_chkCheckedChanged);
			m_chkCalendar.CheckedChanged += new EventHandler(m_chkCheckedChanged);
			m_chkFiles.CheckedChanged += new EventHandler(m_chkCheckedChanged);
			m_chkNotes.CheckedChanged += new EventHandler(m_chkCheckedChanged);
			m_chkRecordings.CheckedChanged += new EventHandler(m_chkCheckedChanged);
			m_chkEditStatus.CheckedChanged += new EventHandler(m_chkCheckedChanged);
			m_chkPercentComplete.CheckedChanged += new EventHandler(m_chkCheckedChanged);
            m_chkTasks.CheckedChanged += new EventHandler(m_chkCheckedChanged);
		    m_chkSales.CheckedChanged += new EventHandler(m_chkCheckedChanged);
            m_chkOpp.CheckedChanged += new EventHandler(m_chkCheckedChanged);

            m_chkAllowManageParticipants.CheckedChanged += new EventHandler(m_chkAllowManageParticipants_CheckedChanged);
			m_ctrlCategoryTreeListPanel.NodeChecked += new EventHandler(m_ctrlCategoryTreeListPanel_NodeChecked);
			// The static event keeps a delegate to this instance, so Dispose removes the
			// subscription.
			LanguageService.OnLanguageChanged += new LanguageChangedDlg(LanguageService_OnLanguageChanged);
		}

		private void m_chkShareItems_CheckedChanged(object sender, EventArgs e)
		{
			if (!m_isLoading)
			{
				if (m_Modified != null)
					m_Modified(this, null);
			}
		}

		private void m_ctrlCategoryTreeListPanel_NodeChecked(object sender, EventArgs e)
		{
			if (!m_isLoading)
			{
				if (m_Modified != null)
					m_Modified(this, null);
			}
		}

		/// <summary>
		/// Loads the category tree and every check box from projectLong, then sets enabled state.
		/// Check boxes keep their state from any previous load, so CheckedChanged fires only for
		/// values that actually change.
		/// </summary>
		public void LoadSharing(PELDEBEX.ServerCluster.Client.ProjectLong projectLong, bool enabled)
		{
			// Set before the first Checked assignment, since each assignment can fire a handler
			// that would otherwise raise Modified.
			m_isLoading = true;

			m_projectLong = projectLong;
			// An existing project loads the tree with its own categories; a new project (empty
			// Guid) loads it with none and preselects an account instead.
			if (m_projectLong.Project.Id != Guid.Empty)
				this.m_ctrlCategoryTreeListPanel.LoadItems(CategoryDB.GetCategoryRoot(), ProjectDB.ProjectFromProjectId(m_projectLong.Project.Id));
			else
			{
				this.m_ctrlCategoryTreeListPanel.LoadItems(CategoryDB.GetCategoryRoot(), null);

				// select the account this new project belongs to
				if( m_projectLong.BusinessEntities != null )
				{
					// Stops at the first Account entity, so at most one item is preselected even
					// when several accounts are attached.
					foreach( PELDEBEX.ServerCluster.Common.EntityBase ebase in m_projectLong.BusinessEntities )
					{
						if( ebase.EntityType == PELDEBEX.ServerCluster.Common.EntityType.Account )
						{
							Framework.Business.IEntityItem ieitem = CommonDB.GetEntityItem(ebase);
							this.m_ctrlCategoryTreeListPanel.SelectItems( new Framework.Business.IEntityItem[] {ieitem});
                            break;
						}
					}
				}
			}
			// Makes the first root node selected and focused when the tree has any nodes.
			if (this.m_ctrlCategoryTreeListPanel.CtrlTreeList.Nodes != null && this.m_ctrlCategoryTreeListPanel.CtrlTreeList.Nodes.Count > 0)
			{
                this.m_ctrlCategoryTreeListPanel.CtrlTreeList.SelectedNode = this.m_ctrlCategoryTreeListPanel.CtrlTreeList.Nodes[0];
				this.m_ctrlCategoryTreeListPanel.CtrlTreeList.FocusNode = this.m_ctrlCategoryTreeListPanel.CtrlTreeList.Nodes[0];
			}

			m_chkShareItems.Checked = projectLong.Project.ShareItems;
			m_chkShareParticipants.Checked = projectLong.Project.ShareParticipants;

			// Visibility follows licensed features, but hidden boxes are still loaded and saved by
			// their Checked value. Recordings shows if either the Manual or the Recordings feature
			// is enabled, and Tasks is tied to the Emails feature.
			this.m_chkEmails.Visible	= Global.Global.IsEnabled(ServerCluster.License.ClientFeatureType.Emails);
			this.m_chkCalendar.Visible  = Global.Global.IsEnabled(ServerCluster.License.ClientFeatureType.Calendar);
			this.m_chkFiles.Visible		= Global.Global.IsEnabled(ServerCluster.License.ClientFeatureType.Files);
			this.m_chkNotes.Visible		= Global.Global.IsEnabled(ServerCluster.License.ClientFeatureType.Notes);
			this.m_chkRecordings.Visible= Global.Global.IsEnabled(ServerCluster.License.ClientFeatureType.Manual) || Global.Global.IsEnabled(ServerCluster.License.ClientFeatureType.Recordings);
            this.m_chkTasks.Visible = Global.Global.IsEnabled(ServerCluster.License.ClientFeatureType.Emails);

            // These assignments come after ShareParticipants, so the stored tab values replace any
            // boxes that its handler checked on the way.
            m_chkEmails.Checked     = projectLong.Project.PermittedTabs.IsAllowed(ServerCluster.Entity.TabsEnum.Emails);
            m_chkCalendar.Checked   = projectLong.Project.PermittedTabs.IsAllowed(ServerCluster.Entity.TabsEnum.Calendar);
            m_chkFiles.Checked      = projectLong.Project.PermittedTabs.IsAllowed(ServerCluster.Entity.TabsEnum.Files);
            m_chkNotes.Checked      = projectLong.Project.PermittedTabs.IsAllowed(ServerCluster.Entity.TabsEnum.Notes);
            // The Recordings box is stored as TabsEnum.Manual, matching getPermittedTabs.
            m_chkRecordings.Checked = projectLong.Project.PermittedTabs.IsAllowed(ServerCluster.Entity.TabsEnum.Manual);
			m_chkEditStatus.Checked = projectLong.Project.PermittedTabs.IsAllowed(ServerCluster.Entity.TabsEnum.EditStatus);
			m_chkPercentComplete.Checked = projectLong.Project.PermittedTabs.IsAllowed(ServerCluster.Entity.TabsEnum.EditPercentComplete);
			m_chkTasks.Checked = projectLong.Project.PermittedTabs.IsAllowed(ServerCluster.Entity.TabsEnum.Tasks);
            m_chkOpp.Checked = projectLong.Project.PermittedTabs.IsAllowed(ServerCluster.Entity.TabsEnum.Opportunity);
            m_chkSales.Checked = projectLong.Project.PermittedTabs.IsAllowed(ServerCluster.Entity.TabsEnum.Sales);

			// Set here as well as in the share-participants handler, because that handler does not
			// run when the value is unchanged from the previous load.
			m_chkEmails.Enabled = m_chkShareParticipants.Checked;
			m_chkCalendar.Enabled = m_chkShareParticipants.Checked;
			m_chkFiles.Enabled = m_chkShareParticipants.Checked;
			m_chkNotes.Enabled = m_chkShareParticipants.Checked;
			m_chkRecordings.Enabled = m_chkShareParticipants.Checked;
			m_chkEditStatus.Enabled = m_chkShareParticipants.Checked;
			m_chkPercentComplete.Enabled = m_chkShareParticipants.Checked;
			m_chkTasks.Enabled = m_chkShareParticipants.Checked;
			m_chkOpp.Enabled = m_chkShareParticipants.Checked;
			m_chkSales.Enabled = m_chkShareParticipants.Checked;

			// This runs after the tab values are loaded. For an existing project stored with
			// AllowManageParticipants true and ShareParticipants false, checking this box checks
			// ShareParticipants through its handler. That handler then enables all ten tab boxes
			// and checks every one of them, replacing the stored tab values.
			m_chkAllowManageParticipants.Checked = projectLong.Project.AllowManageParticipants;
			
			// New project defaults. Checking AllowManageParticipants also checks
			// ShareParticipants, but because the Id is empty the tab boxes keep their loaded
			// values.
			if( m_projectLong.Project.Id == Guid.Empty )
			{
				m_chkShareItems.Checked = true;
				m_chkAllowManageParticipants.Checked = true;
			}

			// Disabling the whole control only blocks user input; GetSharing still reads the check
			// boxes as loaded.
			this.Enabled = enabled;

			m_isLoading = false;
		}

		/// <summary>
		/// The returned arrays come straight from the tree list. PermittedTabs is replaced by a new
		/// Tabs built only from the checked boxes, so any tab whose box is unchecked is dropped.
		/// </summary>
		public void GetSharing(PELDEBEX.ServerCluster.Client.ProjectLong projectLong, out Framework.Business.IEntityItem[] addedCategories, out Framework.Business.IEntityItem[] removedCategories)
		{
			addedCategories = this.m_ctrlCategoryTreeListPanel.CtrlTreeList.AddedCheckedItems;
			removedCategories = this.m_ctrlCategoryTreeListPanel.CtrlTreeList.RemovedCheckedItems;

			projectLong.Project.ShareItems = m_chkShareItems.Checked;
			projectLong.Project.AllowManageParticipants = m_chkAllowManageParticipants.Checked;
			projectLong.Project.ShareParticipants = m_chkShareParticipants.Checked;

            ServerCluster.Entity.Tabs projectTabs = new ServerCluster.Entity.Tabs();
            projectTabs.SetAllowed(getPermittedTabs());
            projectLong.Project.PermittedTabs = projectTabs;
		}

        /// <summary>
        /// Checks the boxes in a fixed order; returns an empty array when none is checked.
        /// </summary>
        private ServerCluster.Entity.TabsEnum[] getPermittedTabs()
        {
            List<ServerCluster.Entity.TabsEnum> tabs = new List<ServerCluster.Entity.TabsEnum>();
            if (m_chkEmails.Checked) tabs.Add(ServerCluster.Entity.TabsEnum.Emails);
            if (m_chkCalendar.Checked) tabs.Add(ServerCluster.Entity.TabsEnum.Calendar);
            if (m_chkFiles.Checked) tabs.Add(ServerCluster.Entity.TabsEnum.Files);
            if (m_chkNotes.Checked) tabs.Add(ServerCluster.Entity.TabsEnum.Notes);
            if (m_chkRecordings.Checked) tabs.Add(ServerCluster.Entity.TabsEnum.Manual);
            if (m_chkPercentComplete.Checked) tabs.Add(ServerCluster.Entity.TabsEnum.EditPercentComplete);
            if (m_chkEditStatus.Checked) tabs.Add(ServerCluster.Entity.TabsEnum.EditStatus);
            if (m_chkTasks.Checked) tabs.Add(ServerCluster.Entity.TabsEnum.Tasks);
            if (m_chkOpp.Checked) tabs.Add(ServerCluster.Entity.TabsEnum.Opportunity);
            if (m_chkSales.Checked) tabs.Add(ServerCluster.Entity.TabsEnum.Sales);
            return tabs.ToArray();
        }

		/// <summary>
		/// Managing participants implies sharing participants: checking this box checks
		/// ShareParticipants, whose handler enables the tab boxes. Unchecking it leaves
		/// ShareParticipants as it is.
		/// </summary>
		private void m_chkAllowManageParticipants_CheckedChanged(object sender, EventArgs e)
		{
			if (!m_isLoading)
			{
				if (m_Modified != null)
					m_Modified(this, null);
			}
			if (m_chkAllowManageParticipants.Checked)
			{
				m_chkShareParticipants.Checked = m_chkAllowManageParticipants.Checked;				
			}
		}

		private void m_chkCheckedChanged(object sender, EventArgs e)
		{
			if (!m_isLoading)
			{
				if (m_Modified != null)
					m_Modified(this, null);
			}
		}

		/// <summary>
		/// Mirrors this box onto the tab boxes' Enabled state. Unchecking it clears
		/// AllowManageParticipants; that handler then sees an unchecked box and does not touch this
		/// one, so the two handlers do not loop.
		/// </summary>
		private void m_chkShareParticipants_CheckedChanged(object sender, EventArgs e)
		{
			if (!m_isLoading)
			{
				if (m_Modified != null)
					m_Modified(this, null);
			}
	
			m_chkEmails.Enabled = m_chkShareParticipants.Checked;
			m_chkCalendar.Enabled = m_chkShareParticipants.Checked;
			m_chkFiles.Enabled = m_chkShareParticipants.Checked;
			m_chkNotes.Enabled = m_chkShareParticipants.Checked;
			m_chkRecordings.Enabled = m_chkShareParticipants.Checked;
			m_chkEditStatus.Enabled = m_chkShareParticipants.Checked;
			m_chkPercentComplete.Enabled = m_chkShareParticipants.Checked;
			m_chkTasks.Enabled = m_chkShareParticipants.Checked;
			m_chkOpp.Enabled = m_chkShareParticipants.Checked;
			m_chkSales.Enabled = m_chkShareParticipants.Checked;

			if (m_chkShareParticipants.Checked)
			{
				// Only an existing project gets every tab box checked when sharing is turned on; a
				// new project keeps its current tab choices.
				if (m_projectLong.Project.Id != Guid.Empty)
				{
					m_chkEmails.Checked = true;
					m_chkCalendar.Checked = true;
					m_chkFiles.Checked = true;
					m_chkNotes.Checked = true;
					m_chkRecordings.Checked = true;
					m_chkEditStatus.Checked = true;
					m_chkPercentComplete.Checked = true;
					m_chkTasks.Checked = true;
					m_chkOpp.Checked = true;
					m_chkSales.Checked = true;
				}
			}
			else
			{
				m_chkAllowManageParticipants.Checked = false;
			}
		}

		#region Language

		private delegate void ChangeUILanguageDlg();
		/// <summary>
		/// The language event may arrive on another thread; BeginInvoke queues ChangeUILanguage
		/// onto the control's thread without waiting for it.
		/// </summary>
		private void LanguageService_OnLanguageChanged(object sender, string newLanguage)
		{
			if (this.InvokeRequired)
				this.BeginInvoke(new ChangeUILanguageDlg(ChangeUILanguage));
			else
				ChangeUILanguage();
		}

		private void ChangeUILanguage()
		{
			// When the language service is disabled, the captions set in InitializeComponent stay
			// in place.
			if (!LanguageService.Enabled)
				return;

			m_chkShareParticipants.Text = LanguageService.GetString("Common.Label.ShareParticipants");
			// The format inserts the singular project entity name into the localized text.
			m_chkShareItems.Text = string.Format(LanguageService.GetString("Common.Label.ShareItems"), EntityName.BusinessEntityProjectNameSingle);
			m_chkAllowManageParticipants.Text = string.Format(LanguageService.GetString("Common.Label.AllowManageParticipants"), EntityName.BusinessEntityProjectNameSingle);
			m_grpPermissions.Text = LanguageService.GetString("Entity.ProjectDetail.ctrlName.m_grpPermissions");
			m_chkCalendar.Text = LanguageService.GetString("Entity.Items.Project.Tabs.Calendar");
			m_chkEmails.Text = LanguageService.GetString("Entity.Items.Project.Tabs.Email");
			m_chkFiles.Text = LanguageService.GetString("Entity.Items.Project.Tabs.Depo");
			m_chkNotes.Text = LanguageService.GetString("Entity.Items.Project.Tabs.Notes");
			m_chkRecordings.Text = LanguageService.GetString("Entity.Items.Project.Tabs.Recordings");
            m_chkEditStatus.Text = LanguageService.GetString("Entity.ProjectDetail.ctrlName.EditStatus");
			m_chkPercentComplete.Text = LanguageService.GetString("Entity.ProjectDetail.ctrlName.EditPercentComplete");
			m_chkTasks.Text = LanguageService.GetString("Entity.Items.Project.Tabs.Tasks");
            m_chkOpp.Text = LanguageService.GetString("Entity.Items.Project.Tabs.Opportunity");
            m_chkSales.Text = LanguageService.GetString("Entity.Items.Project.Tabs.Sales");
		}

		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Removal works with a new delegate instance because delegates compare equal by
				// target and method.
				LanguageService.OnLanguageChanged -= new LanguageChangedDlg(LanguageService_OnLanguageChanged);
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_grpPermissions = new DevExpress.XtraEditors.GroupControl();
			this.m_chkShareItems = new DevExpress.XtraEditors.CheckEdit();
			this.m_chkTasks = new DevExpress.XtraEditors.CheckEdit();
			this.m_chkPercentComplete = new DevExpress.XtraEditors.CheckEdit();
			this.m_chkEditStatus = new DevExpress.XtraEditors.CheckEdit();
			this.m_chkRecordings = new DevExpress.XtraEditors.CheckEdit();
			this.m_chkNotes = new DevExpress.XtraEditors.CheckEdit();
			this.m_chkFiles = new DevExpress.XtraEditors.CheckEdit();
			this.m_chkCalendar = new DevExpress.XtraEditors.CheckEdit();
			this.m_chkEmails = new DevExpress.XtraEditors.CheckEdit();
			this.m_chkShareParticipants = new DevExpress.XtraEditors.CheckEdit();
			this.m_chkAllowManageParticipants = new DevExpress.XtraEditors.CheckEdit();
			this.m_grpCategories = new DevExpress.XtraEditors.GroupControl();
			this.m_chkOpp = new DevExpress.XtraEditors.CheckEdit();
			this.m_chkSales = new DevExpress.XtraEditors.CheckEdit();
			((System.ComponentModel.ISupportInitialize)(this.m_grpPermissions)).BeginInit();
			this.m_grpPermissions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_chkShareItems.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkTasks.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkPercentComplete.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkEditStatus.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkRecordings.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkNotes.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkFiles.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkCalendar.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkEmails.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkShareParticipants.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkAllowManageParticipants.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_grpCategories)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkOpp.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkSales.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// m_grpPermissions
			// 
			this.m_grpPermissions.Controls.Add(this.m_chkSales);
			this.m_grpPermissions.Controls.Add(this.m_chkOpp);
			this.m_grpPermissions.Controls.Add(this.m_chkShareItems);
			this.m_grpPermissions.Controls.Add(this.m_chkTasks);
			this.m_grpPermissions.Controls.Add(this.m_chkPercentComplete);
			this.m_grpPermissions.Controls.Add(this.m_chkEditStatus);
			this.m_grpPermissions.Controls.Add(this.m_chkRecordings);
			this.m_grpPermissions.Controls.Add(this.m_chkNotes);
			this.m_grpPermissions.Controls.Add(this.m_chkFiles);
			this.m_grpPermissions.Controls.Add(this.m_chkCalendar);
			this.m_grpPermissions.Controls.Add(this.m_chkEmails);
			this.m_grpPermissions.Controls.Add(this.m_chkShareParticipants);
			this.m_grpPermissions.Controls.Add(this.m_chkAllowManageParticipants);
			this.m_grpPermissions.Location = new System.Drawing.Point(24, 260);
			this.m_grpPermissions.Name = "m_grpPermissions";
			this.m_grpPermissions.Size = new System.Drawing.Size(589, 162);
			this.m_grpPermissions.TabIndex = 51;
			this.m_grpPermissions.Text = "Permissions for Users";
			// 
			// m_chkShareItems
			// 
			this.m_chkShareItems.Location = new System.Drawing.Point(5, 25);
			this.m_chkShareItems.Name = "m_chkShareItems";
			this.m_chkShareItems.Properties.Caption = "Show Emails and Calendar events related to Project members";
			this.m_chkShareItems.Size = new System.Drawing.Size(563, 19);
			this.m_chkShareItems.TabIndex = 53;
			// 
			// m_chkTasks
			// 
			this.m_chkTasks.Location = new System.Drawing.Point(35, 90);
			this.m_chkTasks.Name = "m_chkTasks";
			this.m_chkTasks.Properties.AutoWidth = true;
			this.m_chkTasks.Properties.Caption = "Tasks Tab";
			this.m_chkTasks.Size = new System.Drawing.Size(71, 19);
			this.m_chkTasks.TabIndex = 52;
			// 
			// m_chkPercentComplete
			// 
			this.m_chkPercentComplete.Location = new System.Drawing.Point(371, 90);
			this.m_chkPercentComplete.Name = "m_chkPercentComplete";
			this.m_chkPercentComplete.Properties.AutoWidth = true;
			this.m_chkPercentComplete.Properties.Caption = "Allow to edit Percent Complete";
			this.m_chkPercentComplete.Size = new System.Drawing.Size(170, 19);
			this.m_chkPercentComplete.TabIndex = 51;
			// 
			// m_chkEditStatus
			// 
			this.m_chkEditStatus.Location = new System.Drawing.Point(149, 91);
			this.m_chkEditStatus.Name = "m_chkEditStatus";
			this.m_chkEditStatus.Properties.AutoWidth = true;
			this.m_chkEditStatus.Properties.Caption = "Allow to edit Status";
			this.m_chkEditStatus.Size = new System.Drawing.Size(116, 19);
			this.m_chkEditStatus.TabIndex = 50;
			// 
			// m_chkRecordings
			// 
			this.m_chkRecordings.Location = new System.Drawing.Point(483, 68);
			this.m_chkRecordings.Name = "m_chkRecordings";
			this.m_chkRecordings.Properties.AutoWidth = true;
			this.m_chkRecordings.Properties.Caption = "Recordings Tab";
			this.m_chkRecordings.Size = new System.Drawing.Size(97, 19);
			this.m_chkRecordings.TabIndex = 49;
			// 
			// m_chkNotes
			// 
			this.m_chkNotes.Location = new System.Drawing.Point(371, 68);
			this.m_chkNotes.Name = "m_chkNotes";
			this.m_chkNotes.Properties.AutoWidth = true;
			this.m_chkNotes.Properties.Caption = "Notes Tab";
			this.m_chkNotes.Size = new System.Drawing.Size(72, 19);
			this.m_chkNotes.TabIndex = 48;
			// 
			// m_chkFiles
			// 
			this.m_chkFiles.Location = new System.Drawing.Point(260, 68);
			this.m_chkFiles.Name = "m_chkFiles";
			this.m_chkFiles.Properties.AutoWidth = true;
			this.m_chkFiles.Properties.Caption = "My Files Tab";
			this.m_chkFiles.Size = new System.Drawing.Size(82, 19);
			this.m_chkFiles.TabIndex = 47;
			// 
			// m_chkCalendar
			// 
			this.m_chkCalendar.Location = new System.Drawing.Point(149, 68);
			this.m_chkCalendar.Name = "m_chkCalendar";
			this.m_chkCalendar.Properties.AutoWidth = true;
			this.m_chkCalendar.Properties.Caption = "Calendar Tab";
			this.m_chkCalendar.Size = new System.Drawing.Size(87, 19);
			this.m_chkCalendar.TabIndex = 46;
			// 
			// m_chkEmails
			// 
			this.m_chkEmails.Location = new System.Drawing.Point(35, 68);
			this.m_chkEmails.Name = "m_chkEmails";
			this.m_chkEmails.Properties.AutoWidth = true;
			this.m_chkEmails.Properties.Caption = "Emails Tab";
			this.m_chkEmails.Size = new System.Drawing.Size(73, 19);
			this.m_chkEmails.TabIndex = 45;
			// 
			// m_chkShareParticipants
			// 
			this.m_chkShareParticipants.Location = new System.Drawing.Point(5, 48);
			this.m_chkShareParticipants.Name = "m_chkShareParticipants";
			this.m_chkShareParticipants.Properties.Caption = "Modify Project Content";
			this.m_chkShareParticipants.Size = new System.Drawing.Size(563, 19);
			this.m_chkShareParticipants.TabIndex = 44;
			// 
			// m_chkAllowManageParticipants
			// 
			this.m_chkAllowManageParticipants.Location = new System.Drawing.Point(5, 138);
			this.m_chkAllowManageParticipants.Name = "m_chkAllowManageParticipants";
			this.m_chkAllowManageParticipants.Properties.Caption = "Full Conrol";
			this.m_chkAllowManageParticipants.Size = new System.Drawing.Size(563, 19);
			this.m_chkAllowManageParticipants.TabIndex = 44;
			// 
			// m_grpCategories
			// 
			this.m_grpCategories.Location = new System.Drawing.Point(24, 24);
			this.m_grpCategories.Name = "m_grpCategories";
			this.m_grpCategories.Size = new System.Drawing.Size(589, 230);
			this.m_grpCategories.TabIndex = 52;
			this.m_grpCategories.Text = "Please select categories for sharing the project";
			// 
			// m_chkOpp
			// 
			this.m_chkOpp.Location = new System.Drawing.Point(35, 115);
			this.m_chkOpp.Name = "m_chkOpp";
			this.m_chkOpp.Properties.AutoWidth = true;
			this.m_chkOpp.Properties.Caption = "Opportunities Tab";
			this.m_chkOpp.Size = new System.Drawing.Size(109, 19);
			this.m_chkOpp.TabIndex = 54;
			// 
			// m_chkSales
			// 
			this.m_chkSales.Location = new System.Drawing.Point(149, 115);
			this.m_chkSales.Name = "m_chkSales";
			this.m_chkSales.Properties.AutoWidth = true;
			this.m_chkSales.Properties.Caption = "Sales Tab";
			this.m_chkSales.Size = new System.Drawing.Size(69, 19);
			this.m_chkSales.TabIndex = 55;
			// 
			// ctrlSharing
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_grpCategories);
			this.Controls.Add(this.m_grpPermissions);
			this.Name = "ctrlSharing";
			this.Size = new System.Drawing.Size(660, 445);
			((System.ComponentModel.ISupportInitialize)(this.m_grpPermissions)).EndInit();
			this.m_grpPermissions.ResumeLayout(false);
			this.m_grpPermissions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_chkShareItems.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkTasks.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkPercentComplete.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkEditStatus.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkRecordings.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkNotes.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkFiles.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkCalendar.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkEmails.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkShareParticipants.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkAllowManageParticipants.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_grpCategories)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkOpp.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_chkSales.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#endregion Methods 
	}
}
