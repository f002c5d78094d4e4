/*
 * Edits the main fields of one project (name, ticket id, type, categories, status, priority, start
 * and due dates, percent complete and creator) in a user control whose rows are shown or hidden by
 * a shared field configuration. A host calls LoadProject to fill the editors from a ProjectLong,
 * listens to Modified and ProjectTypeChanged while the user edits, and calls GetProject to copy
 * the edited values back into a Project. A loading flag set during LoadProject keeps the change
 * handlers from raising events for programmatic updates. SqlDateTime.MinValue serves as the "no
 * date" value throughout, and the two date editors cancel edits that would put the due date before
 * the start date.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Linq;
using System.Windows.Forms;
using PELDEBEX.Client.Access.Cache.Shared;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Config;
using PELDEBEX.Client.Entity.ActionLib;
using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Framework.Business;
using PELDEBEX.Client.Framework.Default.EventArgs;
using PELDEBEX.Client.Framework.Main.BusinessPanel;
using PELDEBEX.Client.Framework.Main.BusinessPanel.EventArgs;
using PELDEBEX.Client.Icon;
using PELDEBEX.Client.Language;
using PELDEBEX.Library.BaseTabControl;
using PELDEBEX.Library.ClientLibrary;
using PELDEBEX.Library.FormLibrary;
using PELDEBEX.Project.Client.Interop.Common;
using PELDEBEX.ServerCluster.Client;
using PELDEBEX.ServerCluster.Entity;
using PELDEBEX.ServerCluster.Module;
using PELDEBEX.Utils.Common;

namespace PELDEBEX.Client.Entity.ProjectDetail
{
    /// <summary>
    /// Single-project detail editor; LoadProject must be called before the user touches the
    /// category, status or date controls, because their handlers read the loaded project.
    /// </summary>
    public class CtrlProjectDetails : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Logger for this type; only the popup and date-validation handlers use it, to record
        /// exceptions they catch instead of letting them reach the UI.
        /// </summary>
        private static readonly ILogger _Logger = AppLogger.CreateLogger(System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType);
        /// <summary>
        /// Required-field marker text, fetched once for the type and inserted into every field
        /// label by SetBaseControlProperties.
        /// </summary>
        private static readonly string _RequireText = PELDEBEX.Project.Client.Interop.RM.Task.Instance().GetString(
            CtrlPanelInfoConstants.REQUIRED_TEXT_KEY);


        /// <summary>
        /// The order of steps matters: _date must be set before it becomes the editors' NullDate,
        /// InitializeComponent creates the controls the later steps touch, and handlers are hooked
        /// last so the texts set during setup raise no events.
        /// </summary>
        public CtrlProjectDetails()
        {
            _date = SqlDateTime.MinValue.Value;

            InitializeComponent();

            SetBaseControlProperties();

            UpdateLanguageTexts();
            HookEvents();
        }

        /// <summary>
        /// Raised with null event args whenever the user changes a field; every handler checks
        /// _isLoadingData first, so a LoadProject call never reports a change.
        /// </summary>
        public event EventHandler Modified;

        /// <summary>
        /// SqlDateTime.MinValue (1 January 1753) as a DateTime, used as the "no date" sentinel: it
        /// is the NullDate of both date editors, the stored value LoadProject treats as unset, and
        /// the value the popup and validation handlers treat as empty.
        /// </summary>
        private readonly DateTime _date;

        private void SetBaseControlProperties()
        {
            this.textEditProjectName.Text = string.Empty;

            this.dateEditStart.Properties.NullDate = this._date;
            this.dateEditDue.Properties.NullDate = this._date;

            // With IsFloatValue false the spin editor holds whole numbers only.
            this.seRatePercentComplete.Properties.IsFloatValue = false;

            // Each label is built from the LabelRequired format with the field's config object and
            // the required marker; each row panel is shown only when that field's IsVisible is
            // true.
            this.lbProjectName.Text = String.Format(LabelControlResourcesLoader.LabelRequired, ProjectFieldsConfig.InstanceOf().NameField, _RequireText); 
            this.m_pnlProjectName.Visible = ProjectFieldsConfig.InstanceOf().NameField.IsVisible;

            this.labelControlTicketId.Text = String.Format(LabelControlResourcesLoader.LabelRequired, ProjectFieldsConfig.InstanceOf().TicketIDField, _RequireText);
            this.m_pnlTicketId.Visible = ProjectFieldsConfig.InstanceOf().TicketIDField.IsVisible;
       
            this.lbType.Text = String.Format(LabelControlResourcesLoader.LabelRequired, ProjectFieldsConfig.InstanceOf().TypeField, _RequireText);
            this.m_pnlType.Visible = ProjectFieldsConfig.InstanceOf().TypeField.IsVisible;

            this.lbCategories.Text = String.Format(LabelControlResourcesLoader.LabelRequired, ProjectFieldsConfig.InstanceOf().CategoriesField, _RequireText);
            this.m_pnlCategories.Visible = ProjectFieldsConfig.InstanceOf().CategoriesField.IsVisible;

            // The categories button text comes from a localized string formatted with the field
            // config, not from the required-label format.
            this.btnSelCategories.Text = LanguageService.GetString(PELDEBEXProjectStringTableCls.SelectOneCategoryLabelString, ProjectFieldsConfig.InstanceOf().CategoriesField);

            this.labelControlStatus.Text = String.Format(LabelControlResourcesLoader.LabelRequired, ProjectFieldsConfig.InstanceOf().StatusField, _RequireText);
            this.m_pnlStatus.Visible = ProjectFieldsConfig.InstanceOf().StatusField.IsVisible;


            this.labelControlPriority.Text = String.Format(LabelControlResourcesLoader.LabelRequired, ProjectFieldsConfig.InstanceOf().PriorityField, _RequireText);
            this.m_pnlPriority.Visible = ProjectFieldsConfig.InstanceOf().PriorityField.IsVisible;


            this.labelControlStartDate.Text = String.Format(LabelControlResourcesLoader.LabelRequired, ProjectFieldsConfig.InstanceOf().StartDateField, _RequireText);
            this.m_pnlStartDate.Visible = ProjectFieldsConfig.InstanceOf().StartDateField.IsVisible;


            this.labelControlEndDate.Text = String.Format(LabelControlResourcesLoader.LabelRequired,
                ProjectFieldsConfig.InstanceOf().EndDateField,
                _RequireText);
            this.m_pnlDueDate.Visible = ProjectFieldsConfig.InstanceOf().EndDateField.IsVisible;

            this.labelControlComplete.Text =  String.Format(LabelControlResourcesLoader.LabelRequired,
                ProjectFieldsConfig.InstanceOf().CompleteField,
                _RequireText);
            this.m_pnlComplete.Visible = ProjectFieldsConfig.InstanceOf().CompleteField.IsVisible;

            // Standardizing controls heights
            int textEditHeight = this.textEditProjectName.Height;                      
            int labelHeight = this.lbProjectName.Height;            
            int buttonHeight = this.btnGetNextId.Height;
            int marginTop = 3;

            // parent height the biggest textedit height plus some margins
            int panelHeight = textEditHeight + marginTop * 2;

            // Each row is made as tall as the name editor plus 3 pixels above and below, and
            // labels, editors and buttons are centered in it. Example: editor 20, label 13, button
            // 23 gives panel 26, label top 6, editor top 3 and button top 1, since integer
            // division drops the half pixel.
            int labelTop = (panelHeight - labelHeight) / 2;
            int textboxTop = (panelHeight - textEditHeight) / 2;
            int buttonTop = (panelHeight - buttonHeight) / 2;

            // Setting the parents
            this.m_pnlProjectName.Height = panelHeight;
            // All ten row panels, the created-by row included, get the same height, replacing the
            // heights set in InitializeComponent.
            this.m_pnlTicketId.Height = panelHeight;
            this.m_pnlType.Height = panelHeight;
            this.m_pnlCategories.Height = panelHeight;
            this.m_pnlStatus.Height = panelHeight;
            this.m_pnlPriority.Height = panelHeight;
            this.m_pnlStartDate.Height = panelHeight;
            this.m_pnlDueDate.Height = panelHeight;
            this.m_pnlComplete.Height = panelHeight;
            this.m_pnlCreatedInfo.Height = panelHeight;

            //Standardizing control sizes
            this.lbProjectName.Top = labelTop; 
            this.textEditProjectName.Top = textboxTop; 
            this.labelControlTicketId.Top = labelTop; 
            this.textEditTicketId.Top = textboxTop; 
            this.btnGetNextId.Top = buttonTop; 
            this.lbType.Top = labelTop; 
            this.comboBoxProjectType.Top = textboxTop; 
            this.lbCategories.Top = labelTop; 
            this.btnSelCategories.Top = buttonTop; 
            this.labelControlStatus.Top = labelTop; 
            this.comboBoxEditStatus.Top = textboxTop; 
            this.labelControlPriority.Top = labelTop; 
            this.comboBoxEditPriority.Top = textboxTop; 
            this.labelControlStartDate.Top = labelTop; 
            this.dateEditStart.Top= textboxTop;
            this.labelControlEndDate.Top = labelTop;
            this.dateEditDue.Top = textboxTop; 
            this.labelControlComplete.Top = labelTop; 
            this.seRatePercentComplete.Top = textboxTop; 
            // The created-by row has no button; its read-only text box is centered like the other
            // editors.
            this.labelControlRL.Top = labelTop; 
            this.txtCreatedBy.Top = textboxTop;
        }

        /// <summary>
        /// Changing events on the date editors act as validators that can cancel an edit, while the
        /// Changed events only report. The LanguageChanged subscription is on a static event and is
        /// removed again in Dispose.
        /// </summary>
        private void HookEvents()
        {           
            //=============
            // Base events
            //=============
            this.textEditProjectName.TextChanged += new EventHandler(OnTextChanged);
            this.comboBoxProjectType.EditValueChanged += new EventHandler(OnProjectTypeEditValueChanged);
            this.btnGetNextId.Click += new EventHandler(OnClickGetNextId);
            this.btnSelCategories.Click += new EventHandler(OnBtnSelCategories);
            this.comboBoxEditStatus.SelectedIndexChanged += new EventHandler(OnComboBoxEditStatusChanged);
            this.comboBoxEditPriority.SelectedIndexChanged += new EventHandler(OnComboBoxEditPriorityChanged);       
            this.dateEditDue.DateTimeChanged += new EventHandler(OnDateEditDueChanged);
            this.dateEditStart.DateTimeChanged += new EventHandler(OnDateEditStartChanged);
            this.seRatePercentComplete.EditValueChanged += new EventHandler(OnSeRatePercentCompleteChanged);
            this.dateEditDue.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(OnDateEditDueChanging);
            this.dateEditStart.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(OnDateEditStartChanging);
            this.dateEditDue.Properties.Popup += new EventHandler(OnDueDatePopup);
            this.dateEditStart.Properties.Popup += new EventHandler(OnStartDatePopup);
            LanguageService.LanguageChanged += new PELDEBEX.Client.Language.LanguageChangedDlg(OnDisplayLanguageChanged);
        }

        //====================================================================
        //  Extended Event
        //====================================================================
        public delegate void ProjectTypeChangedDlg(object sender, Guid typeId);

        /// <summary>
        /// Raised with the newly selected type id, or Guid.Empty when the combo holds null or the
        /// None entry; it fires before Modified and never during a load.
        /// </summary>
        public event ProjectTypeChangedDlg ProjectTypeChanged;

        private void OnProjectTypeEditValueChanged(object sender, EventArgs e)
        {
            if (_isLoadingData)
                return;

            // EditValue is unboxed as a Guid; every combo item added by LoadProjectTypes carries a
            // Guid value.
            ProjectTypeChanged?.Invoke(this, (Guid)(comboBoxProjectType.EditValue ?? Guid.Empty));

            Modified?.Invoke(this, null);
        }

        //====================================================================
        //  Interface
        //====================================================================

        private bool _isLoadingData;
        /// <summary>
        /// Project loaded by LoadProject; its Properties dictionary drives the status-to-percent
        /// lookup, and its BusinessEntities list is read and replaced by the category code, so it
        /// must be set before those handlers run.
        /// </summary>
        private ProjectLong _projectLong;
        
        /// <summary>
        /// Fills every editor from projectLong with _isLoadingData true throughout, so the change
        /// events fired by these assignments raise neither Modified nor ProjectTypeChanged. The
        /// enabled argument sets the whole control's Enabled state at the end.
        /// </summary>
        public void LoadProject(ProjectLong projectLong, string author, bool enabled)
        {
            _isLoadingData = true;

            _projectLong = projectLong;

            txtCreatedBy.Text = author;
            
            var project = projectLong.Project;

            textEditProjectName.Text = project.Name;
            textEditProjectName.Enabled = true;

            // Get ID is available only for an unsaved project (empty Id); GetProject checks this
            // same Enabled state to decide whether to write TicketId back.
            btnGetNextId.Enabled = project.Id == Guid.Empty; 

            // Types are sorted by name, then icon index; rebuilding the list resets the selection
            // to None, so the stored TypeId is applied only afterwards.
            LoadProjectTypes(ProjectGlobal.ProjectTypes.OrderBy(t => t.Name).ThenBy(t => t.IconIndex).ToList());
            comboBoxProjectType.EditValue = project.TypeId;

            textEditTicketId.Text = project.TicketId;

            // Must run after _projectLong is assigned, since it reads the category entities from
            // that field.
            LoadBusinessCategory();

            // LoadProperties rebuilds both lists and resets them to None; LoadLongProperties then
            // selects the stored status and priority, so this order is required.
            LoadProperties(projectLong.Properties);
            LoadLongProperties(projectLong.Project);
            
            // The validators are detached while dates are set; otherwise the new start could be
            // cancelled against the due date still shown from the previous project. Example:
            // previous due 1 January, new start 5 January would be rejected and the old start
            // would stay.
            dateEditDue.EditValueChanging -= OnDateEditDueChanging;
            dateEditStart.EditValueChanging -= OnDateEditStartChanging;
            // A stored value equal to _date means no date and the editor is shown empty through
            // NullDate; otherwise only the date part is kept.
            if (projectLong.Project.StartDate != _date)
            {
                dateEditStart.DateTime = projectLong.Project.StartDate.Date;
            }
            else
            {
                dateEditStart.EditValue = dateEditStart.Properties.NullDate;
            }

            if (projectLong.Project.DueDate != _date)
            {
                dateEditDue.DateTime = projectLong.Project.DueDate.Date;
            }
            else 
            {
                dateEditDue.EditValue = dateEditDue.Properties.NullDate;
            }
            dateEditDue.EditValueChanging += OnDateEditDueChanging;
            dateEditStart.EditValueChanging += OnDateEditStartChanging;
            // Set while the loading flag is still on, so the spin editor's change handler raises
            // nothing.
            seRatePercentComplete.EditValue = projectLong.Project.PercentComplete;
           
            // Has Controll Privilege
            Enabled = enabled;

            _isLoadingData = false;
        }

        /// <summary>
        /// Each list starts with a localized None entry carrying Guid.Empty and no image, followed
        /// by the properties of the matching PropertyType sorted by name, then icon index. A
        /// negative IconIndex keeps image -1; others map through ControlIconList. Both combos end
        /// on Guid.Empty, and an empty dictionary leaves only the None entry.
        /// </summary>
        private void LoadProperties(IDictionary<Guid, ProjectProperty> dic)
        {
            comboBoxEditStatus.Properties.Items.Clear();
            comboBoxEditStatus.Properties.SmallImages = ControlIconList.ImageList;

            DevExpress.XtraEditors.Controls.ImageComboBoxItem itemDefault = new DevExpress.XtraEditors.Controls.ImageComboBoxItem(LanguageService.GetString(PELDEBEXProjectStringTableCls.ComboItemNoneString), Guid.Empty, -1);
            comboBoxEditStatus.Properties.Items.Add(itemDefault);

            var lstStatus = dic.Values.Where(p => p.PropertyType == ProjectPropertyType.ProjectStatus)
                .OrderBy(p => p.Name).ThenBy(p => p.IconIndex);

            foreach (var item in lstStatus)
            {
                int index = -1;
                if (item.IconIndex >= 0)
                {
                    index = ControlIconList.GetStatusIconIndex(item.IconIndex);
                }

                itemDefault = new DevExpress.XtraEditors.Controls.ImageComboBoxItem(item.Name, item.Id, index);
                comboBoxEditStatus.Properties.Items.Add(itemDefault);
            }

            comboBoxEditStatus.EditValue = Guid.Empty;

            //==========================
            comboBoxEditPriority.Properties.Items.Clear();
            comboBoxEditPriority.Properties.SmallImages = ControlIconList.ImageList;

            itemDefault = new DevExpress.XtraEditors.Controls.ImageComboBoxItem(LanguageService.GetString(PELDEBEXProjectStringTableCls.ComboItemNoneString), Guid.Empty, -1);
            comboBoxEditPriority.Properties.Items.Add(itemDefault);

            var lstPriority = dic.Values.Where(p => p.PropertyType == ProjectPropertyType.ProjectPriority)
                .OrderBy(p => p.Name).ThenBy(p => p.IconIndex);

            foreach (var item in lstPriority)
            {
                int index = -1;
                if (item.IconIndex >= 0)
                {
                    index = ControlIconList.GetPriorityIconIndex(item.IconIndex);
                }

                itemDefault = new DevExpress.XtraEditors.Controls.ImageComboBoxItem(item.Name, item.Id, index);
                comboBoxEditPriority.Properties.Items.Add(itemDefault);
            }

            comboBoxEditPriority.EditValue = Guid.Empty;
        }

        /// <summary>
        /// Selects the stored status and priority ids; LoadProperties must have filled the items
        /// first.
        /// </summary>
        private void LoadLongProperties(PELDEBEX.ServerCluster.Entity.Project project)
        {
            this.comboBoxEditStatus.EditValue = project.Status;
            this.comboBoxEditPriority.EditValue = project.Priority;
        }

        /// <summary>
        /// Unlike status and priority, the None type entry shows the default category icon, and
        /// every type's IconIndex is mapped through GetFolderIconIndex without a negative check.
        /// The combo ends on Guid.Empty.
        /// </summary>
        private void LoadProjectTypes(IList<ProjectType> projectTypes)
        {
            this.comboBoxProjectType.Properties.Items.Clear();
            this.comboBoxProjectType.Properties.SmallImages = ShellIconList.InstanceOf().ImageList;

            //Insert default type
            DevExpress.XtraEditors.Controls.ImageComboBoxItem defaultItem = new DevExpress.XtraEditors.Controls.ImageComboBoxItem(LanguageService.GetString(PELDEBEXProjectStringTableCls.ComboItemNoneString), Guid.Empty, ShellIconList.ProjectDefaultCategory);
            this.comboBoxProjectType.Properties.Items.Add(defaultItem);

            foreach (var item in projectTypes)
            {
                int index = ShellIconList.InstanceOf().GetFolderIconIndex(item.IconIndex);

                defaultItem = new DevExpress.XtraEditors.Controls.ImageComboBoxItem(item.Name, item.Id, index);
                this.comboBoxProjectType.Properties.Items.Add(defaultItem);
            }

            this.comboBoxProjectType.EditValue = Guid.Empty;
        }

        /// <summary>
        /// Only BusCategory entities count, each resolved through CategoryDB, and ids that resolve
        /// to null are skipped. The full paths are joined with LabelSeperator, so categories with
        /// paths "A/B" and "C" become "A/B", separator, "C". A null list or no matches gives an
        /// empty label.
        /// </summary>
        private void LoadBusinessCategory()
        {
            var tokens = new List<String>();
           
            if (_projectLong.BusinessEntities != null)
            {
                foreach (var entity in _projectLong.BusinessEntities)
                {
                    if (entity.EntityType == PELDEBEX.ServerCluster.Object.EntityType.BusCategory)
                    {
                        CategoryItem category = CategoryDB.CategoryFromCategoryId(entity.Id);
                        if (category != null)
                        {
                            tokens.Add(category.FullPathWithoutAllCategories);
                        }
                    }
                }
            }
          
            labelControlCategories.Text = (tokens.Count == 0) ? string.Empty
                : string.Join(LabelControlResourcesLoader.LabelSeperator, tokens);
        }

        /// <summary>
        /// Copies the editor values into the caller's project; fields this control does not edit
        /// are left as they were. The name is trimmed and null combo values become Guid.Empty.
        /// </summary>
        public void GetProject(ref PELDEBEX.ServerCluster.Entity.Project project)
        {
            project.Name = textEditProjectName.Text.Trim();
            project.TypeId = (Guid)(comboBoxProjectType.EditValue ?? Guid.Empty);
            // TicketId is written back only while Get ID is enabled, which LoadProject allows only
            // for a project with an empty Id; a saved project keeps its stored ticket id.
            if (btnGetNextId.Enabled)
            {
                project.TicketId = textEditTicketId.Text;
            }

            project.Status = (Guid)(comboBoxEditStatus.EditValue ?? Guid.Empty);
            project.Priority = (Guid)(comboBoxEditPriority.EditValue ?? Guid.Empty);
            // The spin editor's value is converted to double and then narrowed to float.
            project.PercentComplete = (float)Convert.ToDouble(seRatePercentComplete.EditValue);
            // The editors' DateTime values are copied as they are; elsewhere in this class an
            // empty editor is compared with _date.
            project.StartDate = dateEditStart.DateTime;
            project.DueDate = dateEditDue.DateTime;
        }

        /// <summary>
        /// Clears any selection after focusing so typing does not replace the existing name.
        /// </summary>
        public void FocusInput()
        {
            textEditProjectName.Focus();
            textEditProjectName.SelectionLength = 0;
        }

        //==============
        // DateTime Event
        //==============
        private void OnDueDatePopup(object sender, EventArgs e)
        {
            // When the due editor holds the sentinel, the popup calendar is moved to today so it
            // does not open in 1753. A failing cast is logged and the popup opens unchanged.
            try
            {
                if (dateEditDue.DateTime == _date)
                {
                    var pop = (DevExpress.XtraEditors.Popup.PopupDateEditForm)((DevExpress.Utils.Win.IPopupControl)sender).PopupWindow;
                    pop.Calendar.DateTime = DateTime.Today;
                }
            }
            catch (Exception ex)
            {
                _Logger.LogError(ex, CommonResourcesLoader.ExceptionInOnDueDatePopup);
            }
        }

        //==============
        // DateTime Event
        //==============
        private void OnStartDatePopup(object sender, EventArgs e)
        {
            // Same as the due-date popup: an empty start editor opens its calendar on today
            // instead of the sentinel's month.
            try
            {
                if (dateEditStart.DateTime == _date)
                {
                    var pop = (DevExpress.XtraEditors.Popup.PopupDateEditForm)((DevExpress.Utils.Win.IPopupControl)sender).PopupWindow;
                    pop.Calendar.DateTime = DateTime.Today;
                }
            }
            catch (Exception ex)
            {
                _Logger.LogError(ex, CommonResourcesLoader.ExceptionInOnStartDatePopup);
            }
        }

        /// <summary>
        /// Keeps the due date on or after the start date. The check is skipped when the start is
        /// empty or the new value is the sentinel, so clearing is always allowed. Example: start 10
        /// March, due 9 March is cancelled, due 10 March accepted. If converting NewValue throws,
        /// for example when it is null, the error is logged and the edit is not cancelled.
        /// </summary>
        private void OnDateEditDueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            try
            {
                if (dateEditStart.DateTime == _date)
                    return;

                DateTime newDate = Convert.ToDateTime(e.NewValue.ToString());
               
                if (newDate == _date)
                    return;

                if (newDate.Date < dateEditStart.DateTime)
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                _Logger.LogError(ex, CommonResourcesLoader.ExceptionInOnDateEditDueChanging);
            }
        }

        /// <summary>
        /// Mirror of the due-date check: with due 10 March a start of 11 March is cancelled, while
        /// an empty due date or a cleared start skips the check.
        /// </summary>
        private void OnDateEditStartChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            try
            {
                if (dateEditDue.DateTime == _date)
                    return;

                DateTime newDate = Convert.ToDateTime(e.NewValue.ToString());
                
                if (newDate == _date)
                    return;
                if (newDate.Date > dateEditDue.DateTime)
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                _Logger.LogError(ex, CommonResourcesLoader.ExceptionInOnDateEditStartChanging);
            }
        }

        /// <summary>
        /// Change-reporting handlers like this one only raise Modified, and stay silent while a
        /// load is running.
        /// </summary>
        private void OnDateEditDueChanged(object sender, EventArgs e)
        {
            if (!_isLoadingData)
            {
                Modified?.Invoke(this, null);
            }
        }

        private void OnDateEditStartChanged(object sender, EventArgs e)
        {
            if (!_isLoadingData)
            {
                Modified?.Invoke(this, null);
            }
        }

        private void OnComboBoxEditPriorityChanged(object sender, EventArgs e)
        {
            if (!_isLoadingData)
            {
                Modified?.Invoke(this, null);
            }
        }

        /// <summary>
        /// Choosing a status also copies that status's Complete value into the percent editor,
        /// whose own handler then raises a second Modified. The None entry's Guid.Empty finds no
        /// property unless one has that key, so the percentage is left alone.
        /// </summary>
        private void OnComboBoxEditStatusChanged(object sender, EventArgs e)
        {
            if (!_isLoadingData)
            {
                Modified?.Invoke(this, null);

                Guid statusId = (Guid)comboBoxEditStatus.EditValue;
                if (_projectLong.Properties.TryGetValue(statusId, out var property))
                {
                    seRatePercentComplete.EditValue = Convert.ToDouble(property.Complete);
                    return;
                }
            }
        }

        /// <summary>
        /// The dialog is seeded with the current id and its result replaces the text only on OK;
        /// since the ticket id box is read-only, this dialog is the only way the id changes after a
        /// load.
        /// </summary>
        private void OnClickGetNextId(object sender, EventArgs e)
        {
            using (var frmId = new FrmTicketId())
            {
                frmId.SetTicketId(textEditTicketId.Text);

                if (frmId.ShowDialog(ParentForm) == System.Windows.Forms.DialogResult.OK)
                {
                    textEditTicketId.Text = frmId.getSelectedTicketId();
                }
            }
        }

        private void OnBtnSelCategories(object sender, EventArgs e)
        {
            // Only BusCategory entities that CommonDB resolves to an item are passed in as the
            // preselection.
            var projectEntities = new List<IEntityItem>();
            if (_projectLong.BusinessEntities != null)
            {
                foreach (var entity in _projectLong.BusinessEntities)
                {
                    if (entity.EntityType == PELDEBEX.ServerCluster.Object.EntityType.BusCategory)
                    {
                        var item = CommonDB.GetEntityItem(entity);
                        if (item != null)
                        {
                            projectEntities.Add(item);
                        }
                    }
                }
            }

            // Opens the CategoryList module as a multi-select dialog with the project's current
            // categories preselected.
            var loadOption = new LoadOptionsArgs(
                true, false, false, false, false,
                new LoadOptionsArgs.MultiSelectOptions(true, projectEntities),
                null, null, null, null);

            // The module is disposed by the using block on both the cancel and OK paths;
            // cancelling leaves the project and label unchanged.
            using (IModule module = ModuleInfoCollection.InstanceOf()["CategoryList"].CreateModule(loadOption, false))
            {
                PELDEBEX.Library.FormLibrary.Common.CenterFormStartPosition((Form)module, PELDEBEX.Client.Global.Global.FrmMain);
                if (module.ShowUI(true, null, false) != DialogResult.OK)
                {
                    return;
                }

                var projectTags = ((ParameterEventArgs<IList<IEntityItem>>)Actions.PerformAction(module, Actions.ActionTags.CategoryListActionTags.AddProjectTag, this, null)).Value
                    .Select(m => m.Entity).ToList();

                // The whole BusinessEntities list is replaced by the entities of the items
                // returned by the AddProjectTag action, then the label is rebuilt from it.
                _projectLong.BusinessEntities = projectTags;

                LoadBusinessCategory();

                Modified?.Invoke(this, null);
            }
        }

        private void OnTextChanged(object sender, EventArgs e)
        {
            if (!_isLoadingData)
            {
                Modified?.Invoke(this, null);
            }
        }

        private void OnSeRatePercentCompleteChanged(object sender, EventArgs e)
        {
            if (!_isLoadingData)
            {

                Modified?.Invoke(this, null);
            }
        }

        private void OnDisplayLanguageChanged(object sender, string e)
        {

            // LanguageChanged may be raised off the UI thread; BeginInvoke posts the refresh to
            // this control's thread without waiting for it.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(this.UpdateLanguageTexts));
                return;
            }
            UpdateLanguageTexts();
        }

        /// <summary>
        /// Only these two texts are refreshed; the required-field labels and the category button
        /// keep the text set at construction.
        /// </summary>
        private void UpdateLanguageTexts()
        {
            this.labelControlRL.Text = LanguageService.GetString("3065");
            this.btnGetNextId.Text = LanguageService.GetString("2009");
        }

        private void CtrlProjectDetails_flpMain_SizeChanged(object sender, EventArgs e)
        {
            // Only the name panel is sized here; the other row panels are anchored left and right,
            // and a top-down flow panel stretches such controls to the widest control in its
            // column, so they follow. Example: client width 513 gives a name panel 484 wide.
            this.m_pnlProjectName.Width = flpMain.ClientSize.Width - 29;
        }

        /// <summary>
        /// Removing a newly created delegate works because delegates compare by target and method;
        /// without this, the static LanguageChanged event would keep this control alive and call it
        /// after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                LanguageService.LanguageChanged -= new PELDEBEX.Client.Language.LanguageChangedDlg(OnDisplayLanguageChanged);
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.LabelControl labelControlCategories;
        private DevExpress.XtraEditors.SimpleButton btnSelCategories;
        private DevExpress.XtraEditors.LabelControl lbCategories;
        private DevExpress.XtraEditors.SimpleButton btnGetNextId;
        /// <summary>
        /// Set read-only in InitializeComponent, so users change it only through the Get ID dialog.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit textEditTicketId;
        private DevExpress.XtraEditors.LabelControl labelControlTicketId;
        private DevExpress.XtraEditors.ImageComboBoxEdit comboBoxProjectType;
        private DevExpress.XtraEditors.TextEdit txtCreatedBy;
        private DevExpress.XtraEditors.LabelControl labelControlRL;
        private DevExpress.XtraEditors.LabelControl lbType;
        private DevExpress.XtraEditors.TextEdit textEditProjectName;
        private DevExpress.XtraEditors.LabelControl lbProjectName;
        private System.Windows.Forms.FlowLayoutPanel flpMain;
        private DevExpress.XtraEditors.PanelControl m_pnlProjectName;
        private DevExpress.XtraEditors.PanelControl m_pnlTicketId;
        private DevExpress.XtraEditors.PanelControl m_pnlType;
        private DevExpress.XtraEditors.PanelControl m_pnlCreatedInfo;
        private DevExpress.XtraEditors.PanelControl m_pnlCategories;
        private DevExpress.XtraEditors.PanelControl m_pnlStatus;
        private DevExpress.XtraEditors.PanelControl m_pnlPriority;
        private DevExpress.XtraEditors.PanelControl m_pnlStartDate;
        private DevExpress.XtraEditors.PanelControl m_pnlDueDate;
        private DevExpress.XtraEditors.PanelControl m_pnlComplete;
        private DevExpress.XtraEditors.ImageComboBoxEdit comboBoxEditStatus;
        private DevExpress.XtraEditors.LabelControl labelControlStatus;
        private DevExpress.XtraEditors.ImageComboBoxEdit comboBoxEditPriority;
        private DevExpress.XtraEditors.LabelControl labelControlPriority;
        /// <summary>
        /// Both date editors start with DateTime(0), allow null input and use an empty NullText, so
        /// the _date sentinel shows as a blank field.
        /// </summary>
        private DevExpress.XtraEditors.DateEdit dateEditStart;
        private DevExpress.XtraEditors.LabelControl labelControlStartDate;
        private DevExpress.XtraEditors.DateEdit dateEditDue;
        private DevExpress.XtraEditors.LabelControl labelControlEndDate;
        private DevExpress.XtraEditors.LabelControl labelControlComplete;
        private DevExpress.XtraEditors.SpinEdit seRatePercentComplete;

        /// <summary>
        /// Builds ten row panels, each holding a label and its editor or button, and adds them in
        /// order to a top-down flow panel that fills the control. The panel heights set here are
        /// replaced by SetBaseControlProperties; the spin editor is capped at 100 and shows a "%"
        /// glyph button, and the created-by box is read-only with no border.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.labelControlCategories = new DevExpress.XtraEditors.LabelControl();
            this.btnSelCategories = new DevExpress.XtraEditors.SimpleButton();
            this.lbCategories = new DevExpress.XtraEditors.LabelControl();
            this.btnGetNextId = new DevExpress.XtraEditors.SimpleButton();
            this.textEditTicketId = new DevExpress.XtraEditors.TextEdit();
            this.labelControlTicketId = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxProjectType = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.txtCreatedBy = new DevExpress.XtraEditors.TextEdit();
            this.labelControlRL = new DevExpress.XtraEditors.LabelControl();
            this.lbType = new DevExpress.XtraEditors.LabelControl();
            this.textEditProjectName = new DevExpress.XtraEditors.TextEdit();
            this.lbProjectName = new DevExpress.XtraEditors.LabelControl();
            this.flpMain = new System.Windows.Forms.FlowLayoutPanel();
            this.m_pnlProjectName = new DevExpress.XtraEditors.PanelControl();
            this.m_pnlTicketId = new DevExpress.XtraEditors.PanelControl();
            this.m_pnlType = new DevExpress.XtraEditors.PanelControl();
            this.m_pnlCategories = new DevExpress.XtraEditors.PanelControl();
            this.m_pnlStatus = new DevExpress.XtraEditors.PanelControl();
            this.comboBoxEditStatus = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.labelControlStatus = new DevExpress.XtraEditors.LabelControl();
            this.m_pnlPriority = new DevExpress.XtraEditors.PanelControl();
            this.comboBoxEditPriority = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.labelControlPriority = new DevExpress.XtraEditors.LabelControl();
            this.m_pnlStartDate = new DevExpress.XtraEditors.PanelControl();
            this.dateEditStart = new DevExpress.XtraEditors.DateEdit();
            this.labelControlStartDate = new DevExpress.XtraEditors.LabelControl();
            this.m_pnlDueDate = new DevExpress.XtraEditors.PanelControl();
            this.dateEditDue = new DevExpress.XtraEditors.DateEdit();
            this.labelControlEndDate = new DevExpress.XtraEditors.LabelControl();
            this.m_pnlComplete = new DevExpress.XtraEditors.PanelControl();
            this.labelControlComplete = new DevExpress.XtraEditors.LabelControl();
            this.seRatePercentComplete = new DevExpress.XtraEditors.SpinEdit();
            this.m_pnlCreatedInfo = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.textEditTicketId.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxProjectType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCreatedBy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditProjectName.Properties)).BeginInit();
            this.flpMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlProjectName)).BeginInit();
            this.m_pnlProjectName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlTicketId)).BeginInit();
            this.m_pnlTicketId.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlType)).BeginInit();
            this.m_pnlType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlCategories)).BeginInit();
            this.m_pnlCategories.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlStatus)).BeginInit();
            this.m_pnlStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditStatus.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlPriority)).BeginInit();
            this.m_pnlPriority.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditPriority.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlStartDate)).BeginInit();
            this.m_pnlStartDate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditStart.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlDueDate)).BeginInit();
            this.m_pnlDueDate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditDue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditDue.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlComplete)).BeginInit();
            this.m_pnlComplete.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.seRatePercentComplete.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlCreatedInfo)).BeginInit();
            this.m_pnlCreatedInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelControlCategories
            // 
            this.labelControlCategories.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControlCategories.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControlCategories.Location = new System.Drawing.Point(226, 7);
            this.labelControlCategories.Name = "labelControlCategories";
            this.labelControlCategories.Size = new System.Drawing.Size(217, 16);
            this.labelControlCategories.TabIndex = 28;
            // 
            // btnSelCategories
            // 
            this.btnSelCategories.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnSelCategories.Appearance.Options.UseBackColor = true;
            this.btnSelCategories.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.btnSelCategories.Location = new System.Drawing.Point(111, 1);
            this.btnSelCategories.Name = "btnSelCategories";
            this.btnSelCategories.Size = new System.Drawing.Size(109, 23);
            this.btnSelCategories.TabIndex = 1;
            this.btnSelCategories.Text = "Select";
            // 
            // lbCategories
            // 
            this.lbCategories.Location = new System.Drawing.Point(9, 6);
            this.lbCategories.Name = "lbCategories";
            this.lbCategories.Size = new System.Drawing.Size(56, 13);
            this.lbCategories.TabIndex = 0;
            this.lbCategories.Text = "Categories";
            // 
            // btnGetNextId
            // 
            this.btnGetNextId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnGetNextId.Location = new System.Drawing.Point(368, 2);
            this.btnGetNextId.Name = "btnGetNextId";
            this.btnGetNextId.Size = new System.Drawing.Size(75, 23);
            this.btnGetNextId.TabIndex = 2;
            this.btnGetNextId.Text = "Get ID";
            // 
            // textEditTicketId
            // 
            this.textEditTicketId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textEditTicketId.EditValue = "";
            this.textEditTicketId.Location = new System.Drawing.Point(111, 5);
            this.textEditTicketId.Name = "textEditTicketId";
            this.textEditTicketId.Properties.ReadOnly = true;
            this.textEditTicketId.Size = new System.Drawing.Size(251, 20);
            this.textEditTicketId.TabIndex = 1;
            // 
            // labelControlTicketId
            // 
            this.labelControlTicketId.Location = new System.Drawing.Point(9, 6);
            this.labelControlTicketId.Name = "labelControlTicketId";
            this.labelControlTicketId.Size = new System.Drawing.Size(46, 13);
            this.labelControlTicketId.TabIndex = 0;
            this.labelControlTicketId.Text = "Ticket ID";
            // 
            // comboBoxProjectType
            // 
            this.comboBoxProjectType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxProjectType.Location = new System.Drawing.Point(111, 4);
            this.comboBoxProjectType.Name = "comboBoxProjectType";
            this.comboBoxProjectType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxProjectType.Size = new System.Drawing.Size(332, 20);
            this.comboBoxProjectType.TabIndex = 1;
            // 
            // txtCreatedBy
            // 
            this.txtCreatedBy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCreatedBy.EditValue = "";
            this.txtCreatedBy.Location = new System.Drawing.Point(111, 3);
            this.txtCreatedBy.Name = "txtCreatedBy";
            this.txtCreatedBy.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.txtCreatedBy.Properties.ReadOnly = true;
            this.txtCreatedBy.Size = new System.Drawing.Size(332, 18);
            this.txtCreatedBy.TabIndex = 1;
            // 
            // labelControlRL
            // 
            this.labelControlRL.Location = new System.Drawing.Point(9, 6);
            this.labelControlRL.Name = "labelControlRL";
            this.labelControlRL.Size = new System.Drawing.Size(58, 13);
            this.labelControlRL.TabIndex = 0;
            this.labelControlRL.Text = "Created by";
            // 
            // lbType
            // 
            this.lbType.Location = new System.Drawing.Point(9, 6);
            this.lbType.Name = "lbType";
            this.lbType.Size = new System.Drawing.Size(28, 13);
            this.lbType.TabIndex = 0;
            this.lbType.Text = "Type";
            // 
            // textEditProjectName
            // 
            this.textEditProjectName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textEditProjectName.EditValue = "";
            this.textEditProjectName.Location = new System.Drawing.Point(111, 5);
            this.textEditProjectName.Name = "textEditProjectName";
            this.textEditProjectName.Size = new System.Drawing.Size(332, 20);
            this.textEditProjectName.TabIndex = 1;
            // 
            // lbProjectName
            // 
            this.lbProjectName.Location = new System.Drawing.Point(9, 6);
            this.lbProjectName.Name = "lbProjectName";
            this.lbProjectName.Size = new System.Drawing.Size(31, 13);
            this.lbProjectName.TabIndex = 0;
            this.lbProjectName.Text = "Name";
            // 
            // flpMain
            // 
            this.flpMain.Controls.Add(this.m_pnlProjectName);
            this.flpMain.Controls.Add(this.m_pnlTicketId);
            this.flpMain.Controls.Add(this.m_pnlType);
            this.flpMain.Controls.Add(this.m_pnlCategories);
            this.flpMain.Controls.Add(this.m_pnlStatus);
            this.flpMain.Controls.Add(this.m_pnlPriority);
            this.flpMain.Controls.Add(this.m_pnlStartDate);
            this.flpMain.Controls.Add(this.m_pnlDueDate);
            this.flpMain.Controls.Add(this.m_pnlComplete);
            this.flpMain.Controls.Add(this.m_pnlCreatedInfo);
            this.flpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpMain.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpMain.Location = new System.Drawing.Point(0, 0);
            this.flpMain.Name = "flpMain";
            this.flpMain.Padding = new System.Windows.Forms.Padding(20, 20, 0, 0);
            this.flpMain.Size = new System.Drawing.Size(513, 409);
            this.flpMain.TabIndex = 29;
            this.flpMain.SizeChanged += new System.EventHandler(this.CtrlProjectDetails_flpMain_SizeChanged);
            // 
            // m_pnlProjectName
            // 
            this.m_pnlProjectName.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.m_pnlProjectName.Controls.Add(this.lbProjectName);
            this.m_pnlProjectName.Controls.Add(this.textEditProjectName);
            this.m_pnlProjectName.Location = new System.Drawing.Point(21, 21);
            this.m_pnlProjectName.Margin = new System.Windows.Forms.Padding(1);
            this.m_pnlProjectName.Name = "m_pnlProjectName";
            this.m_pnlProjectName.Size = new System.Drawing.Size(455, 28);
            this.m_pnlProjectName.TabIndex = 0;
            // 
            // m_pnlTicketId
            // 
            this.m_pnlTicketId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pnlTicketId.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.m_pnlTicketId.Controls.Add(this.labelControlTicketId);
            this.m_pnlTicketId.Controls.Add(this.textEditTicketId);
            this.m_pnlTicketId.Controls.Add(this.btnGetNextId);
            this.m_pnlTicketId.Location = new System.Drawing.Point(21, 51);
            this.m_pnlTicketId.Margin = new System.Windows.Forms.Padding(1);
            this.m_pnlTicketId.Name = "m_pnlTicketId";
            this.m_pnlTicketId.Size = new System.Drawing.Size(455, 28);
            this.m_pnlTicketId.TabIndex = 1;
            // 
            // m_pnlType
            // 
            this.m_pnlType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pnlType.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.m_pnlType.Controls.Add(this.lbType);
            this.m_pnlType.Controls.Add(this.comboBoxProjectType);
            this.m_pnlType.Location = new System.Drawing.Point(21, 81);
            this.m_pnlType.Margin = new System.Windows.Forms.Padding(1);
            this.m_pnlType.Name = "m_pnlType";
            this.m_pnlType.Size = new System.Drawing.Size(455, 28);
            this.m_pnlType.TabIndex = 2;
            // 
            // m_pnlCategories
            // 
            this.m_pnlCategories.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pnlCategories.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.m_pnlCategories.Controls.Add(this.lbCategories);
            this.m_pnlCategories.Controls.Add(this.labelControlCategories);
            this.m_pnlCategories.Controls.Add(this.btnSelCategories);
            this.m_pnlCategories.Location = new System.Drawing.Point(21, 111);
            this.m_pnlCategories.Margin = new System.Windows.Forms.Padding(1);
            this.m_pnlCategories.Name = "m_pnlCategories";
            this.m_pnlCategories.Size = new System.Drawing.Size(455, 28);
            this.m_pnlCategories.TabIndex = 3;
            // 
            // m_pnlStatus
            // 
            this.m_pnlStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pnlStatus.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.m_pnlStatus.Controls.Add(this.comboBoxEditStatus);
            this.m_pnlStatus.Controls.Add(this.labelControlStatus);
            this.m_pnlStatus.Location = new System.Drawing.Point(21, 141);
            this.m_pnlStatus.Margin = new System.Windows.Forms.Padding(1);
            this.m_pnlStatus.Name = "m_pnlStatus";
            this.m_pnlStatus.Size = new System.Drawing.Size(455, 28);
            this.m_pnlStatus.TabIndex = 4;
            // 
            // comboBoxEditStatus
            // 
            this.comboBoxEditStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxEditStatus.Location = new System.Drawing.Point(111, 3);
            this.comboBoxEditStatus.Name = "comboBoxEditStatus";
            this.comboBoxEditStatus.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEditStatus.Size = new System.Drawing.Size(332, 20);
            this.comboBoxEditStatus.TabIndex = 1;
            // 
            // labelControlStatus
            // 
            this.labelControlStatus.Location = new System.Drawing.Point(9, 6);
            this.labelControlStatus.Name = "labelControlStatus";
            this.labelControlStatus.Size = new System.Drawing.Size(35, 13);
            this.labelControlStatus.TabIndex = 0;
            this.labelControlStatus.Text = "Status";
            // 
            // m_pnlPriority
            // 
            this.m_pnlPriority.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pnlPriority.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.m_pnlPriority.Controls.Add(this.comboBoxEditPriority);
            this.m_pnlPriority.Controls.Add(this.labelControlPriority);
            this.m_pnlPriority.Location = new System.Drawing.Point(21, 171);
            this.m_pnlPriority.Margin = new System.Windows.Forms.Padding(1);
            this.m_pnlPriority.Name = "m_pnlPriority";
            this.m_pnlPriority.Size = new System.Drawing.Size(455, 28);
            this.m_pnlPriority.TabIndex = 5;
            // 
            // comboBoxEditPriority
            // 
            this.comboBoxEditPriority.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxEditPriority.Location = new System.Drawing.Point(111, 3);
            this.comboBoxEditPriority.Name = "comboBoxEditPriority";
            this.comboBoxEditPriority.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEditPriority.Size = new System.Drawing.Size(332, 20);
            this.comboBoxEditPriority.TabIndex = 1;
            // 
            // labelControlPriority
            // 
            this.labelControlPriority.Location = new System.Drawing.Point(9, 6);
            this.labelControlPriority.Name = "labelControlPriority";
            this.labelControlPriority.Size = new System.Drawing.Size(38, 13);
            this.labelControlPriority.TabIndex = 0;
            this.labelControlPriority.Text = "Priority";
            // 
            // m_pnlStartDate
            // 
            this.m_pnlStartDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pnlStartDate.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.m_pnlStartDate.Controls.Add(this.dateEditStart);
            this.m_pnlStartDate.Controls.Add(this.labelControlStartDate);
            this.m_pnlStartDate.Location = new System.Drawing.Point(21, 201);
            this.m_pnlStartDate.Margin = new System.Windows.Forms.Padding(1);
            this.m_pnlStartDate.Name = "m_pnlStartDate";
            this.m_pnlStartDate.Size = new System.Drawing.Size(455, 28);
            this.m_pnlStartDate.TabIndex = 6;
            // 
            // dateEditStart
            // 
            this.dateEditStart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dateEditStart.EditValue = new System.DateTime(((long)(0)));
            this.dateEditStart.Location = new System.Drawing.Point(111, 3);
            this.dateEditStart.Name = "dateEditStart";
            this.dateEditStart.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.dateEditStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEditStart.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEditStart.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Vista;
            this.dateEditStart.Properties.NullText = "";
            this.dateEditStart.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.False;
            this.dateEditStart.Size = new System.Drawing.Size(332, 20);
            this.dateEditStart.TabIndex = 1;
            // 
            // labelControlStartDate
            // 
            this.labelControlStartDate.Location = new System.Drawing.Point(9, 6);
            this.labelControlStartDate.Name = "labelControlStartDate";
            this.labelControlStartDate.Size = new System.Drawing.Size(54, 13);
            this.labelControlStartDate.TabIndex = 0;
            this.labelControlStartDate.Text = "Start date";
            // 
            // m_pnlDueDate
            // 
            this.m_pnlDueDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pnlDueDate.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.m_pnlDueDate.Controls.Add(this.dateEditDue);
            this.m_pnlDueDate.Controls.Add(this.labelControlEndDate);
            this.m_pnlDueDate.Location = new System.Drawing.Point(21, 231);
            this.m_pnlDueDate.Margin = new System.Windows.Forms.Padding(1);
            this.m_pnlDueDate.Name = "m_pnlDueDate";
            this.m_pnlDueDate.Size = new System.Drawing.Size(455, 28);
            this.m_pnlDueDate.TabIndex = 7;
            // 
            // dateEditDue
            // 
            this.dateEditDue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dateEditDue.EditValue = new System.DateTime(((long)(0)));
            this.dateEditDue.Location = new System.Drawing.Point(111, 3);
            this.dateEditDue.Name = "dateEditDue";
            this.dateEditDue.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.dateEditDue.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEditDue.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEditDue.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Vista;
            this.dateEditDue.Properties.NullText = "";
            this.dateEditDue.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.False;
            this.dateEditDue.Size = new System.Drawing.Size(332, 20);
            this.dateEditDue.TabIndex = 1;
            // 
            // labelControlEndDate
            // 
            this.labelControlEndDate.Location = new System.Drawing.Point(9, 6);
            this.labelControlEndDate.Name = "labelControlEndDate";
            this.labelControlEndDate.Size = new System.Drawing.Size(49, 13);
            this.labelControlEndDate.TabIndex = 0;
            this.labelControlEndDate.Text = "Due date";
            // 
            // m_pnlComplete
            // 
            this.m_pnlComplete.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pnlComplete.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.m_pnlComplete.Controls.Add(this.labelControlComplete);
            this.m_pnlComplete.Controls.Add(this.seRatePercentComplete);
            this.m_pnlComplete.Location = new System.Drawing.Point(21, 261);
            this.m_pnlComplete.Margin = new System.Windows.Forms.Padding(1);
            this.m_pnlComplete.Name = "m_pnlComplete";
            this.m_pnlComplete.Size = new System.Drawing.Size(455, 28);
            this.m_pnlComplete.TabIndex = 8;
            // 
            // labelControlComplete
            // 
            this.labelControlComplete.Location = new System.Drawing.Point(9, 6);
            this.labelControlComplete.Name = "labelControlComplete";
            this.labelControlComplete.Size = new System.Drawing.Size(63, 13);
            this.labelControlComplete.TabIndex = 0;
            this.labelControlComplete.Text = "Complete";
            // 
            // seRatePercentComplete
            // 
            this.seRatePercentComplete.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.seRatePercentComplete.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seRatePercentComplete.Location = new System.Drawing.Point(111, 3);
            this.seRatePercentComplete.Name = "seRatePercentComplete";
            editorButtonImageOptions1.EnableTransparency = false;
            this.seRatePercentComplete.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "%", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.seRatePercentComplete.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.seRatePercentComplete.Size = new System.Drawing.Size(332, 20);
            this.seRatePercentComplete.TabIndex = 1;
            // 
            // m_pnlCreatedInfo
            // 
            this.m_pnlCreatedInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pnlCreatedInfo.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.m_pnlCreatedInfo.Controls.Add(this.labelControlRL);
            this.m_pnlCreatedInfo.Controls.Add(this.txtCreatedBy);
            this.m_pnlCreatedInfo.Location = new System.Drawing.Point(21, 291);
            this.m_pnlCreatedInfo.Margin = new System.Windows.Forms.Padding(1);
            this.m_pnlCreatedInfo.Name = "m_pnlCreatedInfo";
            this.m_pnlCreatedInfo.Size = new System.Drawing.Size(455, 31);
            this.m_pnlCreatedInfo.TabIndex = 9;
            // 
            // CtrlProjectDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(488, 396);
            this.Controls.Add(this.flpMain);
            this.Name = "CtrlProjectDetails";
            this.Size = new System.Drawing.Size(513, 409);
            ((System.ComponentModel.ISupportInitialize)(this.textEditTicketId.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxProjectType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCreatedBy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditProjectName.Properties)).EndInit();
            this.flpMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlProjectName)).EndInit();
            this.m_pnlProjectName.ResumeLayout(false);
            this.m_pnlProjectName.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlTicketId)).EndInit();
            this.m_pnlTicketId.ResumeLayout(false);
            this.m_pnlTicketId.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlType)).EndInit();
            this.m_pnlType.ResumeLayout(false);
            this.m_pnlType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlCategories)).EndInit();
            this.m_pnlCategories.ResumeLayout(false);
            this.m_pnlCategories.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlStatus)).EndInit();
            this.m_pnlStatus.ResumeLayout(false);
            this.m_pnlStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditStatus.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlPriority)).EndInit();
            this.m_pnlPriority.ResumeLayout(false);
            this.m_pnlPriority.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditPriority.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlStartDate)).EndInit();
            this.m_pnlStartDate.ResumeLayout(false);
            this.m_pnlStartDate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditStart.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlDueDate)).EndInit();
            this.m_pnlDueDate.ResumeLayout(false);
            this.m_pnlDueDate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditDue.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditDue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlComplete)).EndInit();
            this.m_pnlComplete.ResumeLayout(false);
            this.m_pnlComplete.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.seRatePercentComplete.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlCreatedInfo)).EndInit();
            this.m_pnlCreatedInfo.ResumeLayout(false);
            this.m_pnlCreatedInfo.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
