/*
 * Hosts a tabbed editor window for one project, used both to create a new project and to edit an
 * existing one. The framework calls one of two registered actions: the new-entity handler builds a
 * default project from the parent entity and settings, while the load handler reads the project
 * from the server. Both fill the details, custom fields, sharing and comment controls from the
 * shared _oldProject. An edit in any control marks the form dirty; Save pulls the control values
 * back into _oldProject, validates them, inserts or updates through ProjectDB, then links member
 * contacts and companies to the project's categories. Global update, link-removal and language
 * events are marshalled to the UI thread to reload, close or relabel the form.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using PELDEBEX.Client.Access.Cache;
using PELDEBEX.Client.Access.Cache.Shared;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Config;
using PELDEBEX.Client.Entity.ProjectDetail;
using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Framework.Attributes;
using PELDEBEX.Client.Framework.Business;
using PELDEBEX.Client.Framework.Entity.EntityDetail.EventArgs;
using PELDEBEX.Client.Framework.Main.BusinessPanel.EventArgs;
using PELDEBEX.Client.Global;
using PELDEBEX.Client.Icon;
using PELDEBEX.Client.Language;
using PELDEBEX.Library.BaseTabControl;
using PELDEBEX.Library.ClientLibrary;
using PELDEBEX.Library.FormLibrary;
using PELDEBEX.ServerCluster.Client;
using PELDEBEX.ServerCluster.Entity;
using PELDEBEX.ServerCluster.Extension;
using PELDEBEX.ServerCluster.MetaData;
using PELDEBEX.ServerCluster.Module;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.Utils.Common;
using Object = PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.Client.Entity.ProjectDetail
{
    /// <summary>
    /// Several instances may be open at once, so the global event handlers below filter by project
    /// id and by sender.
    /// </summary>
    [Module("Entity.ProjectDetail.Modules.frmProject", AllowMultipleInstances = true)]
    public sealed class FrmProject : BaseForm
    {
        private static readonly ILogger _log = AppLogger.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
        private CheckEdit chkTopMost;
        private SimpleButton btnApply;
        private SimpleButton btnCancel;
        private SimpleButton btnOK;
        private LabelControl lblSaveChanges;
        private ctrlBaseTabControl xtabPanels;
        private GroupBox groupBox1;
        private PictureBox picBackground;
        private XtraTabPage TabProject;
        private XtraTabPage TabCustomFields;
        private XtraTabPage TabSharing;
        private XtraTabPage TabComment;
        private CtrlProjectDetails projectDetailsCtrl;
        private CtrlCustomFields customFieldsCtrl;
        private CtrlSharing sharingCtrl;
        private CtrlComment commentCtrl;
        /// <summary>
        /// Set by any control's Modified event and cleared only after a successful save or before a
        /// forced close; it drives the Apply button, the title suffix and the save prompt on
        /// closing.
        /// </summary>
        private bool _isDirty;
        /// <summary>
        /// The project being edited, not a snapshot: Save writes the controls' values into it
        /// before sending it to the server, and a New-mode insert replaces it with the server's
        /// returned copy.
        /// </summary>
        private ProjectLong _oldProject;
        private NewFormArgs _newFormArgs;
        /// <summary>
        /// New until the first successful insert, then Load; it selects Insert or Update in Save
        /// and gates the update and link-removal handlers.
        /// </summary>
        private Mode _activeMode;
        private readonly IClientImpl _serverProxy;
        /// <summary>
        /// List configuration whose TopMost flag seeds the Top Most check box at startup and is
        /// written back when the form closes.
        /// </summary>
        private readonly EntityListConfig _oldConfig;
        /// <summary>
        /// Delegates cached on first cross-thread callback so Invoke reuses one instance instead of
        /// allocating one per event.
        /// </summary>
        private LinkEventHandler _linkEventHandler;
        private UpdateEntityItemEventHandler _updateEntityItemEventHandler;
        private readonly IContainer components;

        /// <summary>
        /// Order matters: the controls must exist before InitializeEvents subscribes to them, and
        /// RegisterHandlers exposes the load and new actions last, once the form is fully wired.
        /// </summary>
        public FrmProject()
        {
            _serverProxy = ServerProvider.Server;
            _oldConfig = EntityList.Project;
            InitializeComponent();
            InitAfterLoadComponent();
            InitializeEvents();
            RegisterHandlers();
        }

        /// <summary>
        /// The static event subscriptions made in InitializeEvents are removed here; without this
        /// the global events would keep the closed form alive and keep calling into it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                EntityItemEvents.UpdateEntityItem -= UpdateEntityItemCallback;
                EntityRelationEvents.RemoveLink -= RemoveLinkCallback;
                LanguageService.LanguageChanged -= LanguageChangedCallback;
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitAfterLoadComponent()
        {
            // The bitmap is disposed right after its icon handle is taken, so it exists only long
            // enough to produce the window icon.
            using (var bitmap = new Bitmap(ControlIconList.ImageList.Images[ControlIconList.Project]))
                Icon = System.Drawing.Icon.FromHandle(bitmap.GetHicon());
            picBackground.Image =
                Control32IconList.ImageList.Images[Control32IconList.Project];
            xtabPanels.Images = ControlIconList.ImageList;
            projectDetailsCtrl = new CtrlProjectDetails
                                     {
                                         Dock = DockStyle.Fill
                                     };

            TabProject = new XtraTabPage
                             {
                                 Text = @"Project",
                                 ImageIndex = ControlIconList.Project
                             };

            TabProject.Controls.Add(projectDetailsCtrl);
            xtabPanels.TabPages.Add(TabProject);

            // The custom fields control is not given a Modified subscription here; that happens in
            // InitializeEvents, unlike the comment control further down.
            customFieldsCtrl = new CtrlCustomFields 
            {
                Dock = DockStyle.Fill
            };

            TabCustomFields = new XtraTabPage();
            // Sets a fallback tab text only when the server has no value for this setting; a
            // non-empty value is applied later by initializeCustomFieldLabel through LoadTabTitle.
            // A failed lookup is logged and the page is still added.
            try
            {
                var customFieldsLabel = _serverProxy.ServerSettingDB.Get("Entity.ProjectDetail.customFieldsLabel");
                if (customFieldsLabel == null || string.IsNullOrEmpty(customFieldsLabel.Value))
                {
                    TabCustomFields.Text = @"Custom Fields";
                }
            }
            catch (Exception ex)
            {
                _log.LogError(ex, "Error occurred during initializeCustomFieldLabel");
            }

            TabCustomFields.ImageIndex = ControlIconList.CustomFields;
            TabCustomFields.Controls.Add(customFieldsCtrl);
            xtabPanels.TabPages.Add(TabCustomFields);

            sharingCtrl = new CtrlSharing
                              {
                                  Dock = DockStyle.Fill
                              };

            TabSharing = new XtraTabPage
                             {
                                 Text = @"Sharing",
                                 ImageIndex = ControlIconList.Group
                             };
            TabSharing.Controls.Add(sharingCtrl);
            xtabPanels.TabPages.Add(TabSharing);

            commentCtrl = new CtrlComment
                              {
                                  Dock = DockStyle.Fill
                              };
            commentCtrl.Modified += AfterModified;

            TabComment = new XtraTabPage
                             {
                                 Text = @"Comment",
                                 ImageIndex = ControlIconList.Comment
                             };
            TabComment.Controls.Add(commentCtrl);
            xtabPanels.TabPages.Add(TabComment);
            if (xtabPanels.TabPages.Count > 0)
            {
                xtabPanels.SelectedTabPageIndex = 0;
            }
            // Apply stays disabled until a control reports a modification.
            btnApply.Enabled = false;
            chkTopMost.Checked = true;
            // The handler is called directly because its CheckedChanged subscription is only added
            // later in InitializeEvents, so setting Checked here would not update TopMost by
            // itself.
            ChkTopMost_CheckedChanged(this, null);
            LoadTabTitle();
            // The saved per-list preference overrides the temporary true value once the tab titles
            // are loaded.
            chkTopMost.Checked = _oldConfig.TopMost;
            ChkTopMost_CheckedChanged(this, null);
        }

        /// <summary>
        /// Wires form, tab, button and child-control events, plus three static events that Dispose
        /// must remove again.
        /// </summary>
        private void InitializeEvents()
        {
            Activated += FrmProject_Activated;
            Closing += FrmProject_Closing;
            LostFocus += FrmProject_LostFocus;
            xtabPanels.SelectedPageChanged += xtabPanels_SelectedPageChanged;
            chkTopMost.CheckedChanged += ChkTopMost_CheckedChanged;
            btnCancel.Click += Button_Click;
            btnApply.Click += Button_Click;
            btnOK.Click += Button_Click;
            projectDetailsCtrl.Modified += AfterModified;
            customFieldsCtrl.Modified += AfterModified;
            sharingCtrl.Modified += AfterModified;
            projectDetailsCtrl.ProjectTypeChanged += ProjectDetailsCtrl_ProjectTypeChanged;
            EntityItemEvents.UpdateEntityItem += UpdateEntityItemCallback;
            EntityRelationEvents.RemoveLink += RemoveLinkCallback;
            LanguageService.LanguageChanged += LanguageChangedCallback;
        }

        /// <summary>
        /// Maps the framework's action names to the handlers that put the form into Load or New
        /// mode; each receives LoadFormArgs or NewFormArgs respectively through its EventArgs
        /// parameter.
        /// </summary>
        public override void RegisterHandlers()
        {
            base.RegisterHandlers();
            AddSupportedAction("Load.Entity.ProjectLong",
                                      LoadEntityHandler, false);
            AddSupportedAction("New.Entity.ProjectLong",
                                      NewEntityHandler, false);
        }

        /// <summary>
        /// Replaces the custom fields tab text with the server-configured label when one exists;
        /// with a missing or empty setting the text set before this call remains.
        /// </summary>
        private void initializeCustomFieldLabel()
        {
            try
            {
                var customFieldsLabel = _serverProxy.ServerSettingDB.Get("Entity.ProjectDetail.customFieldsLabel");
                if (customFieldsLabel != null && !string.IsNullOrEmpty(customFieldsLabel.Value))
                {
                    TabCustomFields.Text = customFieldsLabel.Value;
                }
            }
            catch (Exception ex)
            {
                _log.LogError(ex, "Error occurred during initializeCustomFieldLabel");
            }
        }

        /// <summary>
        /// Builds a fresh project owned by the logged-in user, with the default project type, full
        /// edit rights and all item panels allowed, then attaches it to the parent entity given in
        /// the NewFormArgs.
        /// </summary>
        private EventArgs NewEntityHandler(string action, object item, EventArgs e)
        {
            _activeMode = Mode.New;
            _newFormArgs = (NewFormArgs)e;
            _oldProject = new ProjectLong
            {
                Project = new ServerCluster.Entity.Project
                {
                    OwnerId = Global.Global.LoginUserId,
                    Status = Guid.Empty,
                    Priority = Guid.Empty,
                    TicketId = Global.Global.PROJECT_AUTONUM_PREFIX
                }
            };
            _oldProject.OwnerEntity = new Object.Entity(EntityType.User, Global.Global.LoginUserId);

            // If no project type is flagged as default, the type id stays Guid.Empty and the
            // custom fields MetaType below resolves to null.
            _oldProject.Project.TypeId = ProjectGlobal.ProjectTypes.FirstOrDefault(m => m.IsDefault)?.Id ?? Guid.Empty;

            _oldProject.Properties = _serverProxy.ProjectPropertyDB.LoadAll();
            _oldProject.Project.AllowEditStatus = true;
            _oldProject.Project.AllowEditPercentComplete = true;
            _oldProject.Project.AllowEditAll = true;

            // Every ItemPanel value other than None is OR-ed into the flags, so a new project
            // starts with all panels enabled.
            foreach (ItemPanel panel in Enum.GetValues(typeof(ItemPanel)))
            {
                if (panel != ItemPanel.None)
                    _oldProject.Project.AllowItemPanels |= panel;
            }

            // A Link relation records the parent as a business entity; a Member relation adds the
            // parent as a member, but only for non-system companies or contacts.
            if (_newFormArgs.RelationType == EntityRelationType.Link)
            {
                _oldProject.BusinessEntities = new List<Object.Entity> {new Object.Entity(
                    _newFormArgs.ParentEntity.EntityType,
                    _newFormArgs.ParentEntity.Id)};
            }
            else if (_newFormArgs.RelationType == EntityRelationType.Member)
            {
                var parentEntity = _newFormArgs.ParentEntity;
                var entityType = parentEntity.EntityType;
                var parentId = parentEntity.Id;
                if (!parentEntity.IfSystem)
                {
                    if (entityType == EntityType.Company || entityType == EntityType.Contact)
                    {
                        _oldProject.MemberEntities.Add(new Object.Entity(entityType, parentId));
                        // The opposite side of the company/contact pair, used to pull in the
                        // parent's linked entities.
                        var otherType = entityType == EntityType.Company ? EntityType.Contact : EntityType.Company;
                        var administrationSettings = Administration.LinkingSettings;
                        var isShowOwnerGroups = administrationSettings[Linking.AllowShareContactsCompaniesProject].IsAllowed;
                        var isShowOtherGroups = administrationSettings[Linking.AllowShareCompanysContactsProject].IsAllowed;
                        // A company parent also brings in its linked contacts when
                        // AllowShareCompanysContactsProject is allowed; a contact parent brings in
                        // its linked companies when AllowShareContactsCompaniesProject is allowed.
                        // Example: a company linked to three contacts yields one company plus
                        // three contact members.
                        if ((entityType == EntityType.Company & isShowOtherGroups) ||
                            (entityType == EntityType.Contact & isShowOwnerGroups))
                        {
                            foreach (var id in EntityRelationDB.ListAllIds(entityType, parentId, otherType, EntityRelationType.Link))
                            {
                                _oldProject.MemberEntities.Add(new Object.Entity(otherType, id));
                            }
                        }
                    }
                }
            }

            var categoryId = ProjectConfig.InstanceOf().DefaultCategoryId;
            // The configured default category is attached unless the parent is itself a category
            // or a category entity is already present; for instance, a Link from a category parent
            // keeps only that category.
            if (categoryId != Guid.Empty && _newFormArgs.ParentEntity.Entity.EntityType != EntityType.Category)
            {
                if (_oldProject.BusinessEntities == null)
                {
                    _oldProject.BusinessEntities = new List<Object.Entity>
                                         {
                                             new Object.Entity(EntityType.Category, categoryId)
                                         };
                }
                else if (_oldProject.BusinessEntities.Count(
                    ee => ee.EntityType == EntityType.Category) == 0)
                {
                    _oldProject.BusinessEntities.Add(
                        new Object.Entity(EntityType.Category, categoryId));
                }
            }

            _oldProject.ProjectMetas = ServerProvider.Server.ProjectMetaDB.LoadAll();
            _oldProject.Extension = new ProjectExtension();
            // Every metadata name gets an empty extension slot, so the custom fields control has
            // one entry per defined field before any value is entered.
            foreach (var metadata in _oldProject.ProjectMetas)
            {
                _oldProject.Extension.Extensions[metadata.Name] = null;
            }

            _oldProject.Extension.IsRemoved = false;
            var metas = _oldProject.ProjectMetas.Cast<IEntityMeta>().ToList();
            customFieldsCtrl.Data = new CustomFieldsData
            {
                Extension = _oldProject.Extension,
                Metadatas = metas,
                MetaType = ProjectGlobal.ProjectTypes.Where(m => m.Id == _oldProject.Project.TypeId).Select(
                    t => new MetaType { Id = t.Id, Name = t.Name }).SingleOrDefault()
            };

            // New projects are always editable, hence the true flags for the details and sharing
            // controls.
            projectDetailsCtrl.LoadProject(_oldProject, UserDB.UserFromUserId(Global.Global.LoginUserId).Name, true);
            customFieldsCtrl.IsEnabled = true;
            sharingCtrl.LoadSharing(_oldProject, true);
            RefreshTitle();
            return null;
        }

        /// <summary>
        /// Reads the project by the id in LoadFormArgs; on failure it logs, shows a message and
        /// returns without loading, and since the assignment is inside the try, _oldProject keeps
        /// its previous value.
        /// </summary>
        private EventArgs LoadEntityHandler(string action, object item, EventArgs e)
        {
            _activeMode = Mode.Load;
            var projectId = ((LoadFormArgs)e).Entity.Id;
            try
            {
                _oldProject = _serverProxy.ProjectDB.Read(projectId);
            }
            catch (Exception ex)
            {
                _log.LogError(ex, "Error occurred while reading project data");
                PELDEBEXMessageBox.Show(
                    LanguageService.GetString("Unable to Load {0}",
                        LanguageService.GetString("Project").ToLower()),
                        LanguageService.GetString("Load"), MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                return EventArgs.Empty;
            }

            LoadProject(_oldProject);

            return EventArgs.Empty;
        }

        /// <summary>
        /// Fills every tab from the given project and enables editing only for the owner or when
        /// AllowEditAll is set; the comment control is not disabled here. Also used to reload after
        /// an insert and after an external update.
        /// </summary>
        private void LoadProject(ProjectLong projectLong)
        {
            _oldProject = projectLong;
            var hasEnableEdit = projectLong.Project.OwnerId == Global.Global.LoginUserId ||
                                projectLong.Project.AllowEditAll;

            var ownerName = UserDB.UserFromUserId(projectLong.Project.OwnerId).Name;

            projectDetailsCtrl.LoadProject(projectLong, ownerName, hasEnableEdit);

            commentCtrl.Data = projectLong.Project.Comment;

            // The custom fields control gets the project's own metadata plus a MetaType matched by
            // the current type id; SingleOrDefault gives null when no type matches.
            var metas = projectLong.ProjectMetas.Cast<IEntityMeta>().ToList();
            customFieldsCtrl.Data = new CustomFieldsData
            {
                Extension = projectLong.Extension,
                Metadatas = metas,
                MetaType = ProjectGlobal.ProjectTypes.Where(m => m.Id == _oldProject.Project.TypeId).Select(
                    t => new MetaType { Id = t.Id, Name = t.Name }).SingleOrDefault()
            };
            customFieldsCtrl.IsEnabled = true;
            sharingCtrl.LoadSharing(projectLong, hasEnableEdit);
            RefreshTitle();

            projectDetailsCtrl.Enabled = hasEnableEdit;
            customFieldsCtrl.Enabled = hasEnableEdit;
            sharingCtrl.Enabled = hasEnableEdit;
        }

        /// <summary>
        /// Returns true when the project was stored. Steps run in a fixed order: copy control
        /// values into _oldProject, validate, write to the server, create category links, then
        /// reset the dirty state and, for a new project, switch to Load mode and open its
        /// dashboard.
        /// </summary>
        private bool Save()
        {
            var currentTopMostMode = TopMost;
            var project = _oldProject.Project; //project to update 
            // GetProject receives the same Project instance held by _oldProject, so the user's
            // edits land directly in the object that is saved.
            projectDetailsCtrl.GetProject(ref project);
            sharingCtrl.GetSharing();

            if (commentCtrl != null && _oldProject != null)
            {
                // A null comment from the control leaves the existing comment unchanged.
                var comment = commentCtrl.Data;
                if (comment != null)
                    _oldProject.Project.Comment = comment;
            }

            _oldProject.Extension = (ProjectExtension)customFieldsCtrl.Data.Extension;

            //Validation
            if (_activeMode == Mode.New && string.IsNullOrWhiteSpace(_oldProject.Project.TicketId))
            {
                PELDEBEXMessageBox.Show(this,
                    string.Format(LanguageService.GetString("{0} id cannot be empty."),
                        Library.ClientLibrary.Entity.GetEntityName(
                            EntityType.Project, true)),
                      @"Project", MessageBoxButtons.OK,
                      MessageBoxIcon.Exclamation);
                return false;
            }

            if (string.IsNullOrWhiteSpace(_oldProject.Project.Name))
            {
                PELDEBEXMessageBox.Show(this,
                    string.Format(LanguageService.GetString("{0} title cannot be empty."),
                        Library.ClientLibrary.Entity.GetEntityName(
                            EntityType.Project, true)),
                    LanguageService.GetString("Validation"), MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                return false;
            }

            // Looks up entities with the same project name to warn about duplicates before saving.
            var currentProjectItems = CommonDB.GetEntityItemsFromName(EntityType.Project, _oldProject.Project.Name, true);

            // A new project (empty id) warns on any match; an existing one warns when the single
            // match is a different entity or when there are two or more matches. Example: editing
            // project A where only A has the name gives one matching item and no prompt; a second
            // project with that name gives two and the prompt.
            if ((_oldProject.Project.Id == Guid.Empty && currentProjectItems.Count > 0) ||
                (_oldProject.Project.Id != Guid.Empty &&
                 ((currentProjectItems.Count == 1 &&
                   (currentProjectItems[0].EntityType != EntityType.Project ||
                        currentProjectItems[0].Id !=
                     _oldProject.Project.Id)) || currentProjectItems.Count > 1)))
            {
                var dr = PELDEBEXMessageBox.Show(this,
                            string.Format(
                                LanguageService.GetString(
                                    "There is already another {0} with the title '{1}'. Do you want to save this {2}?"),
                                Library.ClientLibrary.Entity.GetEntityName(
                                    EntityType.Project, true, true),
                                _oldProject.Project.Name,
                                Library.ClientLibrary.Entity.GetEntityName(
                                    EntityType.Project, true)),
                                LanguageService.GetString("Validation"),
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Exclamation);
                if (dr != DialogResult.Yes)
                    return false;
            }

            try
            {
                // TopMost is raised for the server calls and restored in finally, so the user's
                // own setting survives both the success and the failure path.
                TopMost = true;
                switch (_activeMode)
                {
                    case Mode.New:
                        // Insert returns the stored project, which carries the server-assigned id
                        // used by the duplicate check, the category links and the dashboard lookup
                        // below.
                        _oldProject = ProjectDB.Insert(this, _oldProject);
                        LoadProject(_oldProject);
                        break;
                    case Mode.Load:
                        ProjectDB.Update(this, _oldProject);
                        break;
                }

                // Each category the project belongs to is linked to every member company and
                // contact that the administration settings allow, skipping relations that already
                // exist. Example: two categories and three member companies give up to six new
                // category–company links.
                var categories = _oldProject.BusinessEntities.Where(
                        ee => ee.EntityType == EntityType.Category).Select(
                   ee => ee.Id).ToList();

                var oldContactIds = new List<Guid>();
                var oldCompanyIds = new List<Guid>();
                foreach (var member in _oldProject.MemberEntities)
                {
                    if (member.EntityType == EntityType.Contact)
                        oldContactIds.Add(member.Id);
                    else if (member.EntityType == EntityType.Company)
                        oldCompanyIds.Add(member.Id);
                }

                var administrationSettings = Administration.LinkingSettings;
                var enableContact = administrationSettings[Linking.AllowShareProjectContacts].IsAllowed;
                var enableCompany = administrationSettings[Linking.AllowShareProjectCompanies].IsAllowed;

                foreach (var categoryId in categories)
                {
                    if (enableCompany)
                    {
                        foreach (var companyId in oldCompanyIds)
                        {
                            var er = new EntityRelationItem(EntityType.Category, categoryId,
                                EntityType.Company, companyId, EntityRelationType.Link);

                            if (!EntityRelationDB.Contains(er))
                            {
                                EntityRelationDB.Insert(this, er);
                                EntityRelation.UpdateRelatedEntities(this, er);
                            }
                        }
                    }

                    if (enableContact)
                    {
                        foreach (var contactId in oldContactIds)
                        {
                            var er = new EntityRelationItem(EntityType.Category, categoryId,
                                EntityType.Contact, contactId, EntityRelationType.Link);

                            if (!EntityRelationDB.Contains(er))
                            {
                                EntityRelationDB.Insert(this, er);
                                EntityRelation.UpdateRelatedEntities(this, er);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TopMost = currentTopMostMode;
                _log.LogError(ex, "Error occurred while saving project");
                if (_activeMode == Mode.New)
                {
                    PELDEBEXMessageBox.Show(LanguageService.GetString("Unable to Save {0}",
                        LanguageService.GetString("Project").ToLower()),
                        LanguageService.GetString("Save"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                }
                else if (_activeMode == Mode.Load)
                {
                    PELDEBEXMessageBox.Show(LanguageService.GetString("Unable to Update {0}",
                        LanguageService.GetString("Project").ToLower()),
                        LanguageService.GetString("Update"), MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                }

                return false;
            }
            finally
            {
                Application.DoEvents();
                TopMost = currentTopMostMode;
            }

            // Reached only after a successful write, so Apply and the unsaved marker are cleared
            // only then.
            _isDirty = false;
            btnApply.Enabled = false;
            RefreshTitle();

            // Switching to Load means later Apply or OK clicks update the project created here
            // instead of inserting another one.
            if (_activeMode == Mode.New)
            {
                _activeMode = Mode.Load;

                var newProjectItem = ProjectDB.ProjectFromProjectId(_oldProject.Project.Id);

                if (newProjectItem != null)
                {
                    try
                    {
                        TopMost = true;
                        // Opens the dashboard module with the newly created project selected,
                        // again with TopMost temporarily raised.
                        ModuleInfoCollection.InstanceOf()[
                            "Entity.ProjectDetail"]
                            .PrimaryModule.PerformAction(
                                "Select.Modules.frmProjectDashboard", this,
                                new SelectItemsArgs(EntityType.Project,
                                                    new IEntityItem[] { newProjectItem }));
                    }
                    finally
                    {
                        Application.DoEvents();
                        TopMost = currentTopMostMode;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Builds the window title from a scratch Project filled by the details control, so it
        /// shows the name currently typed rather than the saved one; the unsaved label is appended
        /// while dirty, and an empty name shows the "New" form.
        /// </summary>
        private void RefreshTitle()
        {
            var project = new ServerCluster.Entity.Project();
            projectDetailsCtrl.GetProject(ref project);
            var projectName = project.Name;
            if (string.IsNullOrEmpty(projectName))
            {
                Text = _isDirty
                           ? LanguageService.GetString("New {0}", EntityName.Project) + Global.Global.UnsavedLabel
                           : LanguageService.GetString("New {0}", EntityName.Project);
            }
            else
            {
                Text = _isDirty
                           ? LanguageService.GetString("{0} - {1}", EntityName.Project, projectName) + Global.Global.UnsavedLabel
                           : LanguageService.GetString("{0} - {1}", EntityName.Project, projectName);
            }
        }

        /// <summary>
        /// Only the project and custom fields tabs move input focus; selecting the sharing or
        /// comment tab leaves focus where it is.
        /// </summary>
        private void FocusXtraTabPage()
        {
            if (xtabPanels.SelectedTabPage == TabProject)
            {
                projectDetailsCtrl.FocusInput();
            }
            else if (xtabPanels.SelectedTabPage == TabCustomFields)
            {
                customFieldsCtrl.FocusInput();
            }
        }

        /// <summary>
        /// OK saves only when dirty and closes unless the save failed; Cancel closes directly,
        /// leaving the Closing handler to prompt about unsaved changes; Apply saves when dirty and
        /// keeps the form open whatever the result.
        /// </summary>
        private void Button_Click(object sender, System.EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (sender == btnOK)
                {
                    if (_isDirty && Save() == false)
                        return;
                    Close();
                }
                else if (sender == btnCancel)
                {
                    Close();
                }
                else if (sender == btnApply)
                {
                    if (_isDirty)
                    {
                        Save();
                    }
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void FrmProject_Activated(object sender, System.EventArgs e)
        {
            FocusXtraTabPage();
        }

        private void xtabPanels_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            FocusXtraTabPage();
        }

        /// <summary>
        /// Rebuilds the custom fields data for the newly chosen type while reusing the existing
        /// Extension, so values already entered are kept in the same object.
        /// </summary>
        private void ProjectDetailsCtrl_ProjectTypeChanged(object sender, Guid projectTypeId)
        {
            var meta = _oldProject.ProjectMetas.Cast<IEntityMeta>().ToList();
            customFieldsCtrl.Data = new CustomFieldsData
            {
                Extension = _oldProject.Extension,
                Metadatas = meta,
                MetaType =
                    ProjectGlobal.ProjectTypes.Where(e => e.Id == projectTypeId).Select(
                        e => new MetaType { Id = e.Id, Name = e.Name }).SingleOrDefault()
            };
        }

        /// <summary>
        /// Yes saves and keeps the form open if saving fails; No closes and discards; Cancel keeps
        /// it open. The Top Most preference is persisted only when the close goes ahead.
        /// </summary>
        private void FrmProject_Closing(object sender, CancelEventArgs e)
        {
            if (_isDirty)
            {
                var dr = PELDEBEXMessageBox.Show(this,
                            string.Format(
                                LanguageService.GetString(
                                    "Data has been modified. Do you want to save changes to this {0}?"),
                                Library.ClientLibrary.Entity.GetEntityName(
                                    EntityType.Project, true)),
                            LanguageService.GetString("Validation"),
                            MessageBoxButtons.YesNoCancel,
                            MessageBoxIcon.Exclamation);
                if (dr == DialogResult.Yes)
                {
                    if (!Save())
                    {
                        e.Cancel = true;
                    }
                }
                else if (dr == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
            }
            if (e.Cancel == false)
            {
                _oldConfig.TopMost = TopMost;
                EntityList.InstanceOf().SaveConfig();
            }
        }

        private void ChkTopMost_CheckedChanged(object sender, System.EventArgs e)
        {
            TopMost = chkTopMost.Checked;
        }

        private void AfterModified(object sender, System.EventArgs e)
        {
            _isDirty = true;
            btnApply.Enabled = true;
            RefreshTitle();
        }

        private void FrmProject_LostFocus(object sender, System.EventArgs e)
        {
            FocusXtraTabPage();
        }

        /// <summary>
        /// The update event can arrive on another thread; Invoke runs the handler synchronously on
        /// the UI thread.
        /// </summary>
        private void UpdateEntityItemCallback(object sender, IEntityItem item)
        {
            if (InvokeRequired)
            {
                if (_updateEntityItemEventHandler == null)
                    _updateEntityItemEventHandler = UpdateEntity;
                Invoke(_updateEntityItemEventHandler, sender, item);
            }
            else
            {
                UpdateEntity(sender, item);
            }
        }

        /// <summary>
        /// Reloads only when another sender updated this same project while it is in Load mode; the
        /// form's own saves pass itself as sender and are ignored. The reload replaces the
        /// controls' contents, and this method does not change _isDirty.
        /// </summary>
        private void UpdateEntity(object sender, IEntityItem item)
        {
            if (sender == this)
                return;
            if (item.EntityType != EntityType.Project)
                return;

            if (_activeMode != Mode.Load)
                return;

            if (_oldProject.Project.Id != item.Id)
                return;
            ProjectLong projectLong;
            try
            {
                projectLong = _serverProxy.ProjectDB.Read(item.Id);
            }
            catch (Exception ex)
            {
                _log.LogError(ex, "Error occurred while updating project data");
                PELDEBEXMessageBox.Show(
                    LanguageService.GetString("Unable to Load {0}",
                        LanguageService.GetString("Project").ToLower()),
                        LanguageService.GetString("Load"), MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                return;
            }
            LoadProject(projectLong);
        }

        /// <summary>
        /// Same marshalling as the update callback, using the cached link delegate.
        /// </summary>
        private void RemoveLinkCallback(object sender, LinkEventArgs e)
        {
            if (InvokeRequired)
            {
                if (_linkEventHandler == null)
                    _linkEventHandler = RemoveLink;
                Invoke(_linkEventHandler, sender, e);
            }
            else
            {
                RemoveLink(sender, e);
            }
        }

        /// <summary>
        /// Closes the form when the logged-in user's contact is removed as a member of this
        /// project; clearing _isDirty first keeps the Closing handler from prompting to save.
        /// </summary>
        private void RemoveLink(object sender, LinkEventArgs e)
        {
            if (_activeMode != Mode.Load)
                return;

            if (e.EntityRelation.Type == EntityRelationType.Member &&
                      e.EntityRelation.LeftType == EntityType.Project &&
                      e.EntityRelation.LeftId == _oldProject.Project.Id &&
                      e.EntityRelation.RightType == EntityType.Contact &&
                      e.EntityRelation.RightId == Global.Global.LoginContactId)
            {
                _isDirty = false;
                Close();
            }
        }

        /// <summary>
        /// Uses BeginInvoke, so the relabelling is queued on the UI thread rather than waited for.
        /// </summary>
        private void LanguageChangedCallback(object sender, string language)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(LoadTabTitle));
            }
            else
            {
                LoadTabTitle();
            }
        }

        /// <summary>
        /// Reapplies every translated caption; the custom fields tab first gets the translated
        /// default and then the server label if one is configured, so a language change never hides
        /// that label.
        /// </summary>
        private void LoadTabTitle()
        {
            RefreshTitle();
            lblSaveChanges.Text = LanguageService.GetString(
                "Enter or change data for this {0}.", EntityName.Project.ToLower());

            TabProject.Text = LanguageService.GetString("Project");
            TabCustomFields.Text = LanguageService.GetString("Custom Fields");
            initializeCustomFieldLabel();
            TabSharing.Text = LanguageService.GetString("Sharing");
            TabComment.Text = LanguageService.GetString("Comment");
            btnCancel.Text = LanguageService.GetString("Cancel");
            btnApply.Text = LanguageService.GetString("Apply");
            btnOK.Text = LanguageService.GetString("OK");
            chkTopMost.Properties.Caption = LanguageService.GetString("Top Most");
        }

        /// <summary>
        /// Creates the fixed controls and their layout; the tab pages are added afterwards in
        /// InitAfterLoadComponent, and the captions set here are replaced by LoadTabTitle.
        /// </summary>
        private void InitializeComponent()
        {
            groupBox1 = new GroupBox();
            lblSaveChanges = new LabelControl();
            picBackground = new PictureBox();
            xtabPanels = new ctrlBaseTabControl();
            btnOK = new SimpleButton();
            btnApply = new SimpleButton();
            btnCancel = new SimpleButton();
            chkTopMost = new CheckEdit();
            ((System.ComponentModel.ISupportInitialize)picBackground).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xtabPanels).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkTopMost.Properties).BeginInit();
            SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
            groupBox1.Location = new Point(12, 54);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(677, 4);
            groupBox1.TabIndex = 24;
            groupBox1.TabStop = false;
            // 
            // lblSaveChanges
            // 
            lblSaveChanges.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
            lblSaveChanges.AutoSizeMode = LabelAutoSizeMode.Vertical;
            lblSaveChanges.Location = new Point(63, 19);
            lblSaveChanges.Name = "lblSaveChanges";
            lblSaveChanges.Size = new Size(623, 13);
            lblSaveChanges.TabIndex = 22;
            lblSaveChanges.Text = "Enter or change data for this {0].";
            // 
            // picBackground
            // 
            picBackground.Location = new Point(15, 11);
            picBackground.Name = "picBackground";
            picBackground.Size = new Size(32, 32);
            picBackground.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            picBackground.TabIndex = 23;
            picBackground.TabStop = false;
            // 
            // xtabPanels
            // 
            xtabPanels.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right);
            xtabPanels.HeaderAutoFill = DevExpress.Utils.DefaultBoolean.False;
            xtabPanels.Location = new Point(12, 73);
            xtabPanels.MultiLine = DevExpress.Utils.DefaultBoolean.True;
            xtabPanels.Name = "xtabPanels";
            xtabPanels.Size = new Size(677, 461);
            xtabPanels.TabIndex = 35;
            // 
            // btnOK
            // 
            btnOK.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            btnOK.Location = new Point(449, 540);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 25);
            btnOK.TabIndex = 39;
            btnOK.Text = "OK";
            // 
            // btnApply
            // 
            btnApply.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            btnApply.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnApply.Location = new Point(611, 539);
            btnApply.Name = "btnApply";
            btnApply.Size = new Size(75, 25);
            btnApply.TabIndex = 41;
            btnApply.Text = "Apply";
            // 
            // btnCancel
            // 
            btnCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Location = new Point(530, 539);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 25);
            btnCancel.TabIndex = 40;
            btnCancel.Text = "Cancel";
            // 
            // chkTopMost
            // 
            chkTopMost.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            chkTopMost.Location = new Point(596, 10);
            chkTopMost.Name = "chkTopMost";
            chkTopMost.Properties.Caption = "Top Most";
            chkTopMost.Size = new Size(95, 19);
            chkTopMost.TabIndex = 43;
            // 
            // FrmProject
            // 
            AcceptButton = btnApply;
            AutoScaleBaseSize = new Size(5, 14);
            CancelButton = btnCancel;
            ClientSize = new Size(699, 576);
            Controls.Add(chkTopMost);
            Controls.Add(btnApply);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            Controls.Add(xtabPanels);
            Controls.Add(groupBox1);
            Controls.Add(lblSaveChanges);
            Controls.Add(picBackground);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            MaximizeBox = true;
            MinimizeBox = true;
            Name = "FrmProject";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "";
            ((System.ComponentModel.ISupportInitialize)picBackground).EndInit();
            ((System.ComponentModel.ISupportInitialize)xtabPanels).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkTopMost.Properties).EndInit();
            ResumeLayout(false);
        }
    }
}
