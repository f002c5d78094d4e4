/*
 * Starts a fresh client from the seed data for each test on the harness's UI thread. Each test
 * sets controls through their private fields and clicks buttons as a user would. It then checks
 * both what the windows show and what App.Server has stored. The expected values (names, ticket
 * numbers, custom fields, two seed projects) all come from the seed file, so changing that file
 * means changing these tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using PELDEBEX.Client.Access.Cache;
using PELDEBEX.Client.Entity.CategoryList;
using PELDEBEX.Client.Entity.ProjectDetail;
using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Language;
using PELDEBEX.Library.BaseTabControl;
using PELDEBEX.ServerCluster.Entity;
using PELDEBEX.ServerCluster.Object;
using Xunit;

namespace PELDEBEX.Tests
{
    /// <summary>One test per job of the project window, through the start as Program joins it.</summary>
    public class JobTests
    {
        [Fact]
        public void StartOpensANewProjectOfTheSignedInUser() => App.Run(() =>
        {
            using (var form = App.Start())
            {
                // A window with nothing loaded is titled as a new project; the creator field shows
                // the signed-in user's name.
                Assert.Equal("New Project", form.Text);
                Assert.Equal("Alice Archer", App.Detail<TextEdit>(form, "txtCreatedBy").Text);
                Assert.Equal(App.Development, App.Detail<ImageComboBoxEdit>(form, "comboBoxProjectType").EditValue);
                // The ticket field holds only the auto-number prefix. On insert, FileServer sees
                // that the ticket id equals the prefix and replaces it with the next number.
                Assert.Equal("PRJ-", App.Detail<TextEdit>(form, "textEditTicketId").Text);
                Assert.Equal(new[] { "Project", "Custom Fields", "Sharing", "Comment" },
                    App.Get<ctrlBaseTabControl>(form, "xtabPanels").TabPages.Cast<TabPage>().Select(p => p.Text));
            }
        });

        [Fact]
        public void NewProjectIsStoredWithANewIdAndTheNextTicketNumber() => App.Run(() =>
        {
            using (var form = App.Start())
            {
                App.Detail<TextEdit>(form, "textEditProjectName").Text = "Data migration";
                App.Detail<ImageComboBoxEdit>(form, "comboBoxProjectType").EditValue = App.Research;
                App.Detail<ImageComboBoxEdit>(form, "comboBoxEditStatus").EditValue = App.InProgress;
                App.Detail<ImageComboBoxEdit>(form, "comboBoxEditPriority").EditValue = App.High;
                App.Detail<DateEdit>(form, "dateEditStart").EditValue = new DateTime(2027, 1, 4);
                App.Detail<DateEdit>(form, "dateEditDue").EditValue = new DateTime(2027, 3, 31);
                App.Detail<SpinEdit>(form, "seRatePercentComplete").EditValue = 10m;
                App.CustomField(form, "Hypothesis").Text = "It scales";
                App.Sharing<CheckEdit>(form, "chkEditStatus").Checked = false;
                App.Comment(form).Text = "First draft";
                // btnApply saves without closing the window, so the controls can still be checked
                // after the save.
                App.Click(form, "btnApply");

                var stored = App.Stored("Data migration");
                var project = stored.Project;
                Assert.NotEqual(Guid.Empty, project.Id);
                // The numbers after "PRJ-" in the stored tickets are parsed and the highest is
                // taken. With the seed's highest number at 2, the new project gets 2 + 1 = 3.
                Assert.Equal("PRJ-3", project.TicketId);
                Assert.Equal(App.Alice, project.OwnerId);
                Assert.Equal(App.Research, project.TypeId);
                Assert.Equal(App.InProgress, project.Status);
                Assert.Equal(App.High, project.Priority);
                Assert.Equal(new DateTime(2027, 1, 4), project.StartDate);
                Assert.Equal(new DateTime(2027, 3, 31), project.DueDate);
                // The spin editor's decimal 10 is stored as the float 10.
                Assert.Equal(10f, project.PercentComplete);
                Assert.Equal("It scales", stored.Extension.Extensions["Hypothesis"]);
                Assert.False(project.AllowEditStatus);
                Assert.Equal("First draft", project.Comment);
                // Beyond the relations set in the form, the stored business entities must include
                // a link to the Internal category.
                Assert.Contains(stored.BusinessEntities, e => e.EntityType == EntityType.Category && e.Id == App.Internal);
                Assert.Equal("PRJ-3", App.Detail<TextEdit>(form, "textEditTicketId").Text);
                // After a save, the window has nothing unsaved, so Apply is disabled. The Get ID
                // button is disabled once the project has a real ticket number.
                Assert.False(App.Detail<SimpleButton>(form, "btnGetNextId").Enabled);
                Assert.False(App.Get<SimpleButton>(form, "btnApply").Enabled);
            }
        });

        [Fact]
        public void LoadFillsEveryTabAndApplyUpdatesTheServer() => App.Run(() =>
        {
            using (var form = App.Load(App.WebsiteRelaunch))
            {
                var name = App.Detail<TextEdit>(form, "textEditProjectName");
                Assert.Equal("Website relaunch", name.Text);
                Assert.Equal("PRJ-1", App.Detail<TextEdit>(form, "textEditTicketId").Text);
                Assert.Equal(App.InProgress, App.Detail<ImageComboBoxEdit>(form, "comboBoxEditStatus").EditValue);
                Assert.Equal(new DateTime(2026, 11, 2), App.Detail<DateEdit>(form, "dateEditStart").DateTime);
                Assert.Equal("Clients", App.Detail<LabelControl>(form, "labelControlCategories").Text);
                Assert.Equal("git/website", App.CustomField(form, "Repository").Text);
                Assert.True(App.Sharing<CheckEdit>(form, "chkEditAdmin").Checked);
                Assert.Equal("Relaunch of the customer website.", App.Comment(form).Text);
                // The details control is enabled when the loaded project may be edited.
                Assert.True(App.Get<CtrlProjectDetails>(form, "projectDetailsCtrl").Enabled);

                name.Text = "Website relaunch 2027";
                App.Click(form, "btnApply");
                // Reads the project back from the server, which proves the change reached the
                // store and not only the form.
                Assert.Equal("Website relaunch 2027", App.Server.ProjectDB.Read(App.WebsiteRelaunch).Project.Name);
            }
        });

        [Fact]
        public void AnEmptyNameIsRefused() => App.Run(() =>
        {
            using (var form = App.Start())
            using (var boxes = Dialogs.MessageBoxes(DialogResult.OK))
            {
                App.Comment(form).Text = "no name yet";
                App.Click(form, "btnApply");
                // The empty name is checked before anything is stored. The project count stays at
                // the seed's two, and Apply stays enabled so the user's edits are not lost.
                Assert.Equal(new[] { "Project title cannot be empty." }, boxes.Messages);
                Assert.Equal(2, App.Server.ProjectDB.LoadAll().Count);
                Assert.True(App.Get<SimpleButton>(form, "btnApply").Enabled);
            }
        });

        [Fact]
        public void ProjectTabChangesMarkTheWindowUnsavedAndSwitchTheCustomFields() => App.Run(() =>
        {
            using (var form = App.Start())
            {
                // The custom-field editors depend on the project type: Development shows
                // Repository and Release, and choosing Research replaces them with Hypothesis.
                Assert.Equal(new[] { "Repository", "Release" }, App.CustomFieldNames(form));
                App.Detail<ImageComboBoxEdit>(form, "comboBoxProjectType").EditValue = App.Research;
                Assert.Equal(new[] { "Hypothesis" }, App.CustomFieldNames(form));
                // The " *" suffix on the title marks unsaved changes.
                Assert.Equal("New Project *", form.Text);
                Assert.True(App.Get<SimpleButton>(form, "btnApply").Enabled);

                App.Detail<ImageComboBoxEdit>(form, "comboBoxEditStatus").EditValue = App.Completed;
                // Setting the status to Completed also sets the percent complete to 100.
                Assert.Equal(100m, App.Detail<SpinEdit>(form, "seRatePercentComplete").EditValue);
            }
        });

        [Fact]
        public void TicketIdDialogPutsTheBuiltIdIntoTheField() => App.Run(() =>
        {
            var textEdits = 0;
            using (var form = App.Start())
            using (new Dialogs(dialog =>
            {
                var ticket = App.Get<CtrlTicketId>(dialog, "ticketIdCtrl");
                App.Get<RadioButton>(ticket, "rdoManual").Checked = true;
                ticket.Modified += (sender, e) => textEdits++;
                App.Get<TextEdit>(ticket, "txtSingleID").Text = "ABC";
                return DialogResult.OK;
            }))
            {
                App.Click(App.Get<CtrlProjectDetails>(form, "projectDetailsCtrl"), "btnGetNextId");
                // The id built from the manual part "ABC" is "M-ABC-", and it is copied into the
                // ticket field of the details tab.
                Assert.Equal("M-ABC-", App.Detail<TextEdit>(form, "textEditTicketId").Text);
                // A single text change raises Modified exactly once.
                Assert.Equal(1, textEdits);
            }
        });

        [Fact]
        public void CustomFieldsAreSavedAndShownAgain() => App.Run(() =>
        {
            using (var form = App.Load(App.WebsiteRelaunch))
            {
                App.CustomField(form, "Release").Text = "2.1";
                App.Click(form, "btnApply");
            }
            // Open makes a second window on the same running client, which reads the project back
            // from the server rather than from the closed window.
            using (var form = App.Open(App.WebsiteRelaunch))
            {
                Assert.Equal("2.1", App.CustomField(form, "Release").Text);
                Assert.Equal("git/website", App.CustomField(form, "Repository").Text);
            }
        });

        [Fact]
        public void SharingIsSavedAndTheUnlicensedItemPanelsStayHidden() => App.Run(() =>
        {
            using (var form = App.Load(App.WebsiteRelaunch))
            {
                var panels = App.Sharing<FlowLayoutPanel>(form, "flwItemPanel");
                Assert.Equal(new[] { "Notes", "Attachments", "Checklist" }, panels.Controls.Cast<Control>().Select(c => c.Name));
                // Every item-panel checkbox must lie at or below the label's bottom edge. The
                // group's top, the panel's top and the checkbox's top are added together to get
                // the checkbox's position in the label's coordinates.
                Assert.All(panels.Controls.Cast<Control>(), c => Assert.True(App.Sharing<Label>(form, "lblItemPanel").Bottom
                    <= App.Sharing<GroupControl>(form, "m_grpItemPanel").Top + panels.Top + c.Top, c.Name + " lies under the label"));
                App.Sharing<CheckEdit>(form, "chkEditAdmin").Checked = false;
                App.Sharing<CheckEdit>(form, "chkEditPercentCompleted").Checked = false;
                panels.Controls.OfType<CheckEdit>().Single(c => c.Name == "Checklist").Checked = true;
                panels.Controls.OfType<CheckEdit>().Single(c => c.Name == "Notes").Checked = false;
                App.Click(form, "btnApply");
            }
            var project = App.Server.ProjectDB.Read(App.WebsiteRelaunch).Project;
            Assert.False(project.AllowEditAll);
            Assert.False(project.AllowEditPercentComplete);
            Assert.True(project.AllowEditStatus);
            // Notes is cleared, Checklist is checked and Attachments is left as it was. That gives
            // the flags Attachments | Checklist, and AllowEditStatus, which was not touched, stays
            // true.
            Assert.Equal(ItemPanel.Attachments | ItemPanel.Checklist, project.AllowItemPanels);
        });

        [Fact]
        public void TheCommentIsSavedAndShownAgain() => App.Run(() =>
        {
            using (var form = App.Load(App.WebsiteRelaunch))
            {
                App.Comment(form).Text = "Launch moved to March.";
                // btnOK saves and closes the window, so the using block disposes a form that is
                // already disposed.
                App.Click(form, "btnOK");
                Assert.True(form.IsDisposed);
            }
            using (var form = App.Open(App.WebsiteRelaunch))
                Assert.Equal("Launch moved to March.", App.Comment(form).Text);
        });

        [Fact]
        public void TopMostIsKeptForTheNextStart() => App.Run(() =>
        {
            using (var form = App.Start())
            {
                App.Get<CheckEdit>(form, "chkTopMost").Checked = true;
                form.Close();
            }
            // Clears EntityList's private static _instance so the second start builds it anew and
            // must read the TopMost choice from what the first start kept.
            typeof(EntityList).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            using (var form = App.Start())
            {
                Assert.True(App.Get<CheckEdit>(form, "chkTopMost").Checked);
                Assert.True(form.TopMost);
                // Clears the option again so later tests do not start with a top-most window.
                App.Get<CheckEdit>(form, "chkTopMost").Checked = false;
                form.Close();
            }
        });

        [Fact]
        public void TheGlobalModuleLoadsTheProjectTypesInOrder() => App.Run(() =>
        {
            using (App.Start())
            {
                // The global module must keep the project types in this order.
                Assert.Equal(new[] { "Development", "Research", "Support" }, ProjectGlobal.ProjectTypes.Select(t => t.Name));
                // The meta types must hold the same ids in the same order as the project types.
                Assert.Equal(ProjectGlobal.ProjectTypes.Select(t => t.Id), ProjectGlobal.ProjectMetaTypes.Select(t => t.Id));
            }
        });

        [Fact]
        public void ASaveReloadsTheOtherWindowsAndARemovedMembershipClosesThem() => App.Run(() =>
        {
            using (var first = App.Load(App.WebsiteRelaunch))
            using (var second = App.Open(App.WebsiteRelaunch))
            {
                App.Detail<TextEdit>(first, "textEditProjectName").Text = "Website relaunch phase 2";
                App.Click(first, "btnApply");
                // The second window shows the new name without an apply of its own, so a save
                // reloads every other open window of the project.
                Assert.Equal("Website relaunch phase 2", App.Detail<TextEdit>(second, "textEditProjectName").Text);

                // Removes the member relation of the signed-in user's contact. Once that
                // membership is gone, both windows of the project close themselves.
                EntityRelationDB.Delete(null, new EntityRelationItem(EntityType.Project, App.WebsiteRelaunch,
                    EntityType.Contact, App.AliceContact, EntityRelationType.Member));
                Assert.True(first.IsDisposed);
                Assert.True(second.IsDisposed);
            }
        });

        [Fact]
        public void SettingTheLanguageReadsTheTextsAgain() => App.Run(() =>
        {
            using (var form = App.Start())
            using (var ticket = new CtrlTicketId())
            {
                // Every text is first overwritten with "?", so the asserts prove that setting the
                // language wrote them again.
                App.Get<XtraTabPage>(form, "TabSharing").Text = "?";
                App.Detail<SimpleButton>(form, "btnGetNextId").Text = "?";
                App.Sharing<CheckEdit>(form, "chkEditAdmin").Text = "?";
                App.Get<RadioButton>(ticket, "rdoManual").Text = "?";
                // Setting the language also rewrites the texts of a CtrlTicketId that sits in no
                // window.
                LanguageService.Language = "en";
                Assert.Equal("Sharing", App.Get<XtraTabPage>(form, "TabSharing").Text);
                Assert.Equal("Get ID", App.Detail<SimpleButton>(form, "btnGetNextId").Text);
                Assert.Equal("Allow everyone to administer the project (all of it)", App.Sharing<CheckEdit>(form, "chkEditAdmin").Text);
                Assert.Equal("Manual", App.Get<RadioButton>(ticket, "rdoManual").Text);
            }
        });
    }
}
