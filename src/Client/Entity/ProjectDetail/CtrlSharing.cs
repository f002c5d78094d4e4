/*
 * Lets a user choose which project rights and item panels are shared: three fixed check boxes map
 * to the project's edit-status, edit-percent-complete and edit-all flags, and the constructor adds
 * one check box per enabled ItemPanel value to the flow panel. LoadSharing copies a project's
 * flags into the boxes and keeps a reference to that project. GetSharing writes the boxes back
 * into the same project, so LoadSharing must run first. User edits raise Modified, but changes
 * made while loading do not, because of the isLoading flag. Captions follow the language service,
 * and the control unsubscribes from it on dispose.
 */
using System;
using System.Text;
using System.Windows.Forms;
using PELDEBEX.Client.Global;
using PELDEBEX.Client.Language;
using PELDEBEX.ServerCluster.Access;
using PELDEBEX.ServerCluster.Client;
using PELDEBEX.ServerCluster.Entity;
using PELDEBEX.ServerCluster.License;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.Utils.Common;

namespace PELDEBEX.Client.Entity.ProjectDetail
{
    public partial class CtrlSharing : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Raised with null event args whenever a check box changes outside of LoadSharing.
        /// </summary>
        public event EventHandler Modified;

        /// <summary>
        /// True only while LoadSharing runs, so its own Checked assignments do not raise Modified.
        /// </summary>
        bool isLoading = false;

        /// <summary>
        /// Set by LoadSharing and written to by GetSharing; null until LoadSharing has been called.
        /// </summary>
        ProjectLong m_projectLong;
        public CtrlSharing()
        {
            InitializeComponent();

            // Must run before InitializeEvents, whose loop hooks only the panel check boxes that
            // already exist.
            InitializeData();

            InitializeEvents();
        }

        void InitializeData()
        {
            // Skips None and RelatedProject, and skips feature-gated values whose client feature
            // is off. The enum value is stored in Tag for the flag math in LoadSharing and
            // GetSharing.
            foreach (ItemPanel itemPanel in Enum.GetValues(typeof(ItemPanel)))
            {
                if (itemPanel != ItemPanel.None
                    && (itemPanel != ItemPanel.ItemDependency || Global.Global.IsEnabled(ClientFeatureType.ItemDependency))
                    && (itemPanel != ItemPanel.Skill || Global.Global.IsEnabled(ClientFeatureType.Skill))
                    && (itemPanel != ItemPanel.Reviewer || Global.Global.IsEnabled(ClientFeatureType.Reviewer))
                    && (itemPanel != ItemPanel.Criteria || Global.Global.IsEnabled(ClientFeatureType.Criteria))
                    && itemPanel != ItemPanel.RelatedProject)
                {
                    var checkEdit = new DevExpress.XtraEditors.CheckEdit
                    {
                        Name = itemPanel.ToString(),
                        Tag = itemPanel
                    };
                    checkEdit.Properties.AutoWidth = true;
                    checkEdit.Properties.Caption = itemPanel.GetDescription();

                    flwItemPanel.Controls.Add(checkEdit);
                }
            }
            // Called here so the newly created panel boxes also get localized text.
            LanguageSwitch();
        }

        void InitializeEvents()
        {
            chkEditPercentCompleted.CheckedChanged += CheckOrTextSelectedChanged;
            chkEditStatus.CheckedChanged += CheckOrTextSelectedChanged;
            // The admin box has its own handler, which forwards to CheckOrTextSelectedChanged
            // after adjusting the other two boxes.
            chkEditAdmin.CheckedChanged += chkEditAdmin_CheckedChanged;

            foreach (DevExpress.XtraEditors.CheckEdit checkEdit in flwItemPanel.Controls)
            {
                checkEdit.CheckedChanged += CheckOrTextSelectedChanged;
            }

            LanguageService.LanguageChanged += LanguageSwitch;
        }

        public void LoadSharing(ProjectLong projectLong, bool enabled)
        {
            isLoading = true;

            m_projectLong = projectLong;

            chkEditStatus.Checked = projectLong.Project.AllowEditStatus;
            chkEditPercentCompleted.Checked = projectLong.Project.AllowEditPercentComplete;
            // Set after the other two because its handler forces them checked and locks them. A
            // project with AllowEditAll therefore shows both as checked even if they were stored
            // as false.
            chkEditAdmin.Checked = projectLong.Project.AllowEditAll;

            foreach (DevExpress.XtraEditors.CheckEdit checkEdit in flwItemPanel.Controls)
            {
                // ItemPanel is treated as bit flags: the box's flag is ANDed with the project
                // mask, and a nonzero result means checked. For example, Tag 4 with mask 6 gives 4
                // (checked), while Tag 4 with mask 2 gives 0 (unchecked).
                checkEdit.Checked = Convert.ToBoolean((ItemPanel)checkEdit.Tag & projectLong.Project.AllowItemPanels);
            }
            // When enabled is false, the whole control is disabled and the user cannot change any
            // box.
            this.Enabled = enabled;
            isLoading = false;
        }

        public void GetSharing()
        {
            m_projectLong.Project.AllowEditStatus = chkEditStatus.Checked;
            m_projectLong.Project.AllowEditPercentComplete = chkEditPercentCompleted.Checked;
            m_projectLong.Project.AllowEditAll = chkEditAdmin.Checked;
            // The mask is rebuilt from scratch: for example, checked boxes with Tags 1 and 4 give
            // 5. Flags that have no box, such as RelatedProject or panels for disabled features,
            // end up cleared.
            m_projectLong.Project.AllowItemPanels = ItemPanel.None;

            foreach (DevExpress.XtraEditors.CheckEdit checkEdit in flwItemPanel.Controls)
            {
                if (checkEdit.Checked)
                {
                    m_projectLong.Project.AllowItemPanels |= (ItemPanel)checkEdit.Tag;
                }
            }
        }

        private void CheckOrTextSelectedChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                Modified?.Invoke(this, null);
            }
        }

        private void chkEditAdmin_CheckedChanged(object sender, EventArgs e)
        {
            // Admin implies both edit rights, so those boxes are forced on and locked. Unchecking
            // admin unlocks them but leaves them checked.
            if (chkEditAdmin.Checked)
            {
                chkEditStatus.Checked = true;
                chkEditStatus.Enabled = false;
                chkEditPercentCompleted.Checked = true;
                chkEditPercentCompleted.Enabled = false;
            }
            else
            {
                chkEditStatus.Enabled = true;
                chkEditPercentCompleted.Enabled = true;
            }
            CheckOrTextSelectedChanged(sender, e);
        }

        private void LanguageSwitch(object sender, string e)
        {
            // Language changes may arrive on another thread, so the update is queued onto the UI
            // thread.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(LanguageSwitch));
                return;
            }
            LanguageSwitch();
        }

        private void LanguageSwitch()
        {
            lblSelectDelegate.Text = LanguageService.GetString($"{LanguageItemType.Message}{LanguageItemType.Item}{LanguageItemType.Delete}{LanguageItemType.The}{LanguageItemType.Allocation}");
            chkEditStatus.Text = LanguageService.GetString($"{LanguageItemType.IsAllow}{LanguageItemType.Edit}{LanguageItemType.Project}{LanguageItemType.Status}");
            chkEditPercentCompleted.Text = LanguageService.GetString($"{LanguageItemType.IsAllow}{LanguageItemType.Edit}{LanguageItemType.Project}{LanguageItemType.Percent}{LanguageItemType.Complete}");
            chkEditAdmin.Text = LanguageService.GetString($"{LanguageItemType.IsAllow}{LanguageItemType.Admin}{LanguageItemType.Project}");
            lblItemPanel.Text = LanguageService.GetString($"{LanguageItemType.These}{LanguageItemType.User}{LanguageItemType.Can}{LanguageItemType.Set}{LanguageItemType.Visible}{LanguageItemType.Item}{LanguageItemType.Panel}");
            foreach (DevExpress.XtraEditors.CheckEdit checkEdit in flwItemPanel.Controls)
            {
                // The lookup key combines Item, Panel and the enum name held in Tag.
                checkEdit.Text = LanguageService.GetString($"{LanguageItemType.Item}{LanguageItemType.Panel}:{checkEdit.Tag}");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unhooks from the static event so the language service stops calling into this
                // disposed control.
                LanguageService.LanguageChanged -= LanguageSwitch;
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
