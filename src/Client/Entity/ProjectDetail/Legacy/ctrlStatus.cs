/*
 * A DevExpress user control for editing a project's status, priority, start date, due date and
 * percent complete. LoadStatus fills the two combo lists from the project's property dictionary
 * and sets every editor while m_isLoading is true. GetStatus later copies the edited values back
 * into a Project. Outside loading, each editor change raises Modified, and date or percent changes
 * recompute two warning labels. EditValueChanging handlers reject a start date after the due date,
 * or a due date before the start date. The value in m_dateMinValue stands for "no date"
 * throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using DevExpress.Utils.Win;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
using log4net;
using PELDEBEX.ServerCluster.Client;
using PELDEBEX.ServerCluster.Entity;
using PELDEBEX.ServerCluster.Common;

namespace PELDEBEX.Client.Entity.ProjectDetail
{
    public partial class ctrlStatus : XtraUserControl
    {
        /// <summary>
        /// Receives the exceptions that the popup and EditValueChanging handlers catch and swallow.
        /// </summary>
        private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Marks a date as unset. InitControls assigns it as both editors' NullDate, every handler
        /// compares against it, and GetStatus returns it for a cleared date.
        /// </summary>
        private readonly DateTime m_dateMinValue = Constants.SqlMinimumDateTime;
        /// <summary>
        /// True only inside LoadStatus, so the values it sets programmatically do not raise
        /// Modified.
        /// </summary>
        private bool m_isLoading;

        /// <summary>
        /// Raised with null EventArgs for a change in any editor, so subscribers cannot tell which
        /// field changed.
        /// </summary>
        public event EventHandler Modified;

        /// <summary>
        /// Lets ChangeUILanguage be posted to the UI thread through BeginInvoke.
        /// </summary>
        private delegate void ChangeUILanguageDlg();

        /// <summary>
        /// InitializeComponent must run first because InitControls and InitEvents use the controls
        /// it creates. Handlers are wired last, so setup values reach no handler.
        /// </summary>
        public ctrlStatus()
        {
            InitializeComponent();
            InitControls();
            InitEvents();
        }

        private void InitEvents()
        {
            m_cboProjectStatus.SelectedIndexChanged += new EventHandler(m_cboProjectStatus_SelectedIndexChanged);
            m_cboPriority.SelectedIndexChanged += new EventHandler(m_cboPriority_SelectedIndexChanged);
            m_dtDueDate.DateTimeChanged += new EventHandler(m_dtDueDate_DateTimeChanged);
            m_sdStartDate.DateTimeChanged += new EventHandler(m_sdStartDate_DateTimeChanged);
            m_spnPercentComplete.EditValueChanged += new EventHandler(m_spnPercentComplete_EditValueChanged);
            m_dtDueDate.EditValueChanging += new ChangingEventHandler(m_dtDueDate_EditValueChanging);
            m_sdStartDate.EditValueChanging += new ChangingEventHandler(m_sdStartDate_EditValueChanging);
            m_dtDueDate.Properties.Popup += new EventHandler(m_dtDueDateProperties_Popup);
            m_sdStartDate.Properties.Popup += new EventHandler(m_sdStartDateProperties_Popup);

            // This subscribes to a static event. The Dispose override removes the handler, because
            // otherwise the service would keep a reference to this control.
            Client.Language.LanguageService.OnLanguageChanged += new Client.Language.LanguageChangedDlg(LanguageService_OnLanguageChanged);
        }

        /// <summary>
        /// With no start date set, the calendar would open at the sentinel date. This handler moves
        /// the calendar to today instead, without changing the editor's value.
        /// </summary>
        private void m_sdStartDateProperties_Popup(object sender, EventArgs e)
        {
            try
            {
                if (m_sdStartDate.DateTime == m_dateMinValue)
                {
                    // The as-casts yield null if the popup is not a date form; the resulting
                    // exception is caught and logged below.
                    DateEditCalendarBase calendar = (((sender as IPopupControl).PopupWindow as PopupDateEditForm)).Calendar as DateEditCalendarBase;
                    calendar.DateTime = DateTime.Today;
                }
            }
            catch (Exception ex)
            {
                m_logger.Error(ex);
            }
        }

        /// <summary>
        /// Because NullDate equals the sentinel, an editor holding the sentinel shows its NullText
        /// instead of that date.
        /// </summary>
        private void InitControls()
        {
            this.m_sdStartDate.Properties.NullDate = m_dateMinValue;
            this.m_dtDueDate.Properties.NullDate = m_dateMinValue;
            // This allows whole numbers only; the designer caps the value at 100.
            this.m_spnPercentComplete.Properties.IsFloatValue = false;

            ChangeUILanguage();
        }
        /// <summary>
        /// Same behaviour as the start date popup, applied to the due date calendar.
        /// </summary>
        private void m_dtDueDateProperties_Popup(object sender, EventArgs e)
        {
            try
            {
                if (m_dtDueDate.DateTime == m_dateMinValue)
                {
                    DateEditCalendarBase calendar = (((sender as IPopupControl).PopupWindow as PopupDateEditForm)).Calendar as DateEditCalendarBase;
                    calendar.DateTime = DateTime.Today;
                }
            }
            catch (Exception ex)
            {
                m_logger.Error(ex);
            }
        }

        /// <summary>
        /// Skipped when the due date is unset or the new value is the sentinel, so a start date can
        /// always be cleared. Example: with a due date of 10 March, a start date of 12 March is
        /// cancelled, while 10 March passes because the test is strict.
        /// </summary>
        private void m_sdStartDate_EditValueChanging(object sender, ChangingEventArgs e)
        {
            try
            {
                if (m_dtDueDate.DateTime == m_dateMinValue)
                    return;

                // A null NewValue throws here; the catch only logs it, so that change is not
                // cancelled.
                DateTime valueChanged = Convert.ToDateTime(e.NewValue.ToString());
                if (valueChanged == m_dateMinValue)
                    return;

                if (valueChanged.Date > m_dtDueDate.DateTime)
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                m_logger.Error(ex);
            }

        }

        /// <summary>
        /// Mirrors the start date check. A due date earlier than the start date is cancelled,
        /// unless either date is the sentinel.
        /// </summary>
        private void m_dtDueDate_EditValueChanging(object sender, ChangingEventArgs e)
        {
            try
            {
                if (m_sdStartDate.DateTime == m_dateMinValue)
                    return;

                DateTime valueChanged = Convert.ToDateTime(e.NewValue.ToString());
                if (valueChanged == m_dateMinValue)
                    return;

                if (valueChanged.Date < m_sdStartDate.DateTime)
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                m_logger.Error(ex);
            }

        }

        /// <summary>
        /// The start warning shows only when the start date is set and already past and no progress
        /// is recorded. The due warning shows only when the due date is set and before today and
        /// the project is not at 100. Example: start yesterday at 0 shows the first warning; due
        /// yesterday at 60 shows the second.
        /// </summary>
        private void m_spnPercentComplete_EditValueChanged(object sender, EventArgs e)
        {
            if (!m_isLoading && Modified != null)
                Modified(this, null);

            // Check the percentage complete
            if ((m_sdStartDate.DateTime == m_dateMinValue ||
                DateTime.Today.Date <= m_sdStartDate.DateTime.Date) ||
                Convert.ToDouble(m_spnPercentComplete.EditValue) != 0)
            {
                m_lblWarningStart.Visible = false;
            }
            else
            {
                m_lblWarningStart.Visible = true;
            }

            if ((m_dtDueDate.DateTime == m_dateMinValue ||
                m_dtDueDate.DateTime >= DateTime.Today.Date) ||
                Convert.ToDouble(m_spnPercentComplete.EditValue) == 100)
            {
                m_lblWarningDueDate.Visible = false;
            }
            else
            {
                m_lblWarningDueDate.Visible = true;
            }
        }

        /// <summary>
        /// Repeats the warning rules of the percent handler. A rule change must be made in all
        /// three handlers and in LoadStatus.
        /// </summary>
        private void m_sdStartDate_DateTimeChanged(object sender, EventArgs e)
        {
            if (!m_isLoading && Modified != null)
                Modified(this, null);

            // Check the percentage complete
            if ((m_sdStartDate.DateTime == m_dateMinValue ||
                DateTime.Today.Date <= m_sdStartDate.DateTime.Date) ||
                Convert.ToDouble(m_spnPercentComplete.EditValue) != 0)
            {
                m_lblWarningStart.Visible = false;
            }
            else
            {
                m_lblWarningStart.Visible = true;
            }

            if ((m_dtDueDate.DateTime == m_dateMinValue ||
                m_dtDueDate.DateTime >= DateTime.Today.Date) ||
                Convert.ToDouble(m_spnPercentComplete.EditValue) == 100)
            {
                m_lblWarningDueDate.Visible = false;
            }
            else
            {
                m_lblWarningDueDate.Visible = true;
            }
        }

        /// <summary>
        /// The same Modified notice and warning rules, triggered by a due date change.
        /// </summary>
        private void m_dtDueDate_DateTimeChanged(object sender, EventArgs e)
        {
            if (!m_isLoading && Modified != null)
                Modified(this, null);

            // Check the percentage complete
            if ((m_sdStartDate.DateTime == m_dateMinValue ||
                DateTime.Today.Date <= m_sdStartDate.DateTime.Date) ||
                Convert.ToDouble(m_spnPercentComplete.EditValue) != 0)
            {
                m_lblWarningStart.Visible = false;
            }
            else
            {
                m_lblWarningStart.Visible = true;
            }

            if ((m_dtDueDate.DateTime == m_dateMinValue ||
                m_dtDueDate.DateTime >= DateTime.Today.Date) ||
                Convert.ToDouble(m_spnPercentComplete.EditValue) == 100)
            {
                m_lblWarningDueDate.Visible = false;
            }
            else
            {
                m_lblWarningDueDate.Visible = true;
            }
        }

        /// <summary>
        /// Priority does not affect the warnings, so this handler only reports the change.
        /// </summary>
        private void m_cboPriority_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_isLoading && Modified != null)
                Modified(this, null);
        }

        private void m_cboProjectStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_isLoading && Modified != null)
                Modified(this, null);
        }

        /// <summary>
        /// LoadStatus rebuilds the lists before selecting the stored status and priority, so the
        /// list items exist when they are selected. It then sets the dates, the percent and the
        /// warnings.
        /// </summary>
        public void LoadStatus(ProjectLong projectLong, bool enabled)
        {
            m_isLoading = true;

            InitProperties(projectLong.Properties);
            SetProperties(projectLong.Project);

            // The EditValueChanging checks are detached during loading. Otherwise a stored start
            // date could be cancelled against the due date still shown from the previous project.
            m_sdStartDate.EditValueChanging -= new ChangingEventHandler(m_sdStartDate_EditValueChanging);
            m_dtDueDate.EditValueChanging -= new ChangingEventHandler(m_dtDueDate_EditValueChanging);

            if (projectLong.Project.StartDate != m_dateMinValue)
                m_sdStartDate.DateTime = projectLong.Project.StartDate.Date;
            else
            {
                m_sdStartDate.EditValue = m_sdStartDate.Properties.NullDate;
            }

            if (projectLong.Project.DueDate != m_dateMinValue)
                m_dtDueDate.DateTime = projectLong.Project.DueDate.Date;
            else
                m_dtDueDate.EditValue = m_dtDueDate.Properties.NullDate;

            m_sdStartDate.EditValueChanging += new ChangingEventHandler(m_sdStartDate_EditValueChanging);
            m_dtDueDate.EditValueChanging += new ChangingEventHandler(m_dtDueDate_EditValueChanging);

            // Set after both dates, so the warnings its handler computes already use the new
            // dates.
            m_spnPercentComplete.EditValue = projectLong.Project.PercentComplete;

            // Check the percentage complete
            if ((projectLong.Project.StartDate == m_dateMinValue ||
                DateTime.Today.Date <= projectLong.Project.StartDate.Date) || 
                projectLong.Project.PercentComplete != 0)
            {
                m_lblWarningStart.Visible = false;
            }
            else
            {
                m_lblWarningStart.Visible = true;
            }

            if ((projectLong.Project.DueDate == m_dateMinValue ||
                projectLong.Project.DueDate.Date >= DateTime.Today.Date) ||
                projectLong.Project.PercentComplete == 100)
            {
                m_lblWarningDueDate.Visible = false;
            }
            else
            {
                m_lblWarningDueDate.Visible = true;
            }

            // Disabling the control makes every editor read-only for this project.
            this.Enabled = enabled;

            // Cleared only after all assignments, so later user edits raise Modified again.
            m_isLoading = false;
        }

        /// <summary>
        /// Does not check that the start date precedes the due date. That order is kept only by the
        /// EditValueChanging checks while editing.
        /// </summary>
        public void GetStatus(ref Project project)
        {
            // A null selection maps to Guid.Empty; any other value is cast to Guid, as every
            // item's value is a Guid.
            project.Status = m_cboProjectStatus.EditValue == null ? Guid.Empty : (Guid)m_cboProjectStatus.EditValue;
            project.Priority = m_cboPriority.EditValue == null ? Guid.Empty : (Guid)m_cboPriority.EditValue;
            project.PercentComplete = (float)Convert.ToDouble(m_spnPercentComplete.EditValue);
            project.StartDate = m_sdStartDate.DateTime;
            project.DueDate = m_dtDueDate.DateTime;
        }

        /// <summary>
        /// Each list starts with a "none" item of value Guid.Empty and no image, followed by the
        /// matching properties. Only a non-negative IconIndex is mapped through the icon list; -1
        /// means the item has no image.
        /// </summary>
        private void InitProperties(IDictionary<Guid, ProjectProperty> projectProperties)
        {
            // init status list
            this.m_cboProjectStatus.Properties.Items.Clear();
            m_cboProjectStatus.Properties.SmallImages = Icon.ControlIconList.ImageList;
            int lastIndex = Icon.ControlIconList.ProjectCategoryIconCount;
            ImageComboBoxItem item = new ImageComboBoxItem(Language.LanguageService.GetString("Entity.ProjectDetail.NoneCategoryName"), Guid.Empty, -1);
            m_cboProjectStatus.Properties.Items.Add(item);
            // Two orderby clauses apply OrderBy twice, and OrderBy is stable. So items end up
            // sorted by IconIndex, with Name deciding only ties. For example, two items with icon
            // 0 list "Closed" before "Open".
            var tstatus = from t in projectProperties.Values where t.PropertyType == ProjectPropertyType.Status orderby t.Name orderby t.IconIndex select t;
            foreach (ProjectProperty property in tstatus)
            {
                if (property.PropertyType == ProjectPropertyType.Status)
                {
                    int iconIndex = -1;
                    if (property.IconIndex >= 0)
                        iconIndex = Icon.ControlIconList.GetStatusIconIndex( property.IconIndex );

                    item = new ImageComboBoxItem(property.Name, property.Id, iconIndex);
                    m_cboProjectStatus.Properties.Items.Add(item);
                }
            }
            // Selects the "none" item until SetProperties applies the project's own status.
            m_cboProjectStatus.EditValue = Guid.Empty;

            // init priority list
            this.m_cboPriority.Properties.Items.Clear();
            m_cboPriority.Properties.SmallImages = Icon.ControlIconList.ImageList;
            item = new ImageComboBoxItem(Language.LanguageService.GetString("Entity.ProjectDetail.NoneCategoryName"), Guid.Empty, -1);
            m_cboPriority.Properties.Items.Add(item);
            // The same ordering as the status query, applied to the priority properties.
            var tpriorities = from t in projectProperties.Values where t.PropertyType == ProjectPropertyType.Priority orderby t.Name orderby t.IconIndex select t;
            foreach (ProjectProperty property in tpriorities)
            {
                if (property.PropertyType == ProjectPropertyType.Priority)
                {
                    int iconIndex = -1;
                    if (property.IconIndex >= 0)
                        iconIndex = Icon.ControlIconList.GetPriorityIconIndex( property.IconIndex );

                    item = new ImageComboBoxItem(property.Name, property.Id, iconIndex);
                    m_cboPriority.Properties.Items.Add(item);
                }
            }
            // The default selection for priority, which SetProperties replaces with the project's
            // priority.
            m_cboPriority.EditValue = Guid.Empty;
        }

        /// <summary>
        /// Selects the stored Guids in the lists that InitProperties just built.
        /// </summary>
        private void SetProperties(Project project)
        {
            m_cboProjectStatus.EditValue = project.Status;
            m_cboPriority.EditValue = project.Priority;
        }

        /// <summary>
        /// The event may arrive on another thread. In that case the label update is posted to the
        /// UI thread instead of running inline.
        /// </summary>
        private void LanguageService_OnLanguageChanged(object sender, string newLanguage)
        {
            if (this.InvokeRequired)
                this.BeginInvoke(new ChangeUILanguageDlg(ChangeUILanguage));
            else
                ChangeUILanguage();
        }

        /// <summary>
        /// When the service is disabled, the labels keep the English texts set in the designer.
        /// </summary>
        private void ChangeUILanguage()
        {
            if (!Client.Language.LanguageService.Enabled)
                return;

            m_lblProjectStatus.Text = Client.Language.LanguageService.GetString("Common.Label.Status");
            m_lblPriority.Text = Client.Language.LanguageService.GetString("Entity.ProjectDetail.ctrlStatus.m_lblPriority");
            m_lblStartDate.Text = Client.Language.LanguageService.GetString("Entity.ProjectDetail.ctrlStatus.m_lblStartDate");
            m_lblDueDate.Text = Client.Language.LanguageService.GetString("Entity.ProjectDetail.ctrlStatus.m_lblDueDate");
            m_lblPercentComplete.Text = Client.Language.LanguageService.GetString("Entity.ProjectDetail.ctrlStatus.m_lblPercentComplete");
            m_lblWarningStart.Text = Client.Language.LanguageService.GetString("Entity.ProjectDetail.ctrlStatus.m_lblWarningStart");
            m_lblWarningDueDate.Text = Client.Language.LanguageService.GetString("Entity.ProjectDetail.ctrlStatus.m_lblWarningDueDate");
        }
    }
}
