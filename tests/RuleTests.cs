/*
 * Exercises the project window's save, load, field, sharing, ticket id, new-project parent and
 * closing rules as xUnit tests, each wrapped in App.Run. A test opens a form with App.Start,
 * App.Load or App.Open, finds controls by name, sets values, clicks buttons, and answers message
 * boxes or dialogs through Dialogs handlers installed before the click that raises them. Results
 * are checked on the form (caption, enabled state, field text) and in App.Server's stores, where
 * several tests expect exactly two projects at the start. Each handler is scoped by a using block,
 * so its answer applies only to the clicks inside it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using PELDEBEX.Client.Entity.ProjectDetail;
using PELDEBEX.ServerCluster.Client;
using PELDEBEX.ServerCluster.Object;
using Xunit;

namespace PELDEBEX.Tests
{
    /// <summary>The rules, branches and error paths that the jobs rest on.</summary>
    public class SaveRuleTests
    {
        /// <summary>
        /// A ticket id made only of a space counts as empty. Apply shows that single message, which
        /// is answered OK, and the project count stays at two, so nothing was stored.
        /// </summary>
        [Fact]
        public void ANewProjectWithoutTicketIdIsRefused() => App.Run(() =>
        {
            using (var form = App.Start())
            using (var boxes = Dialogs.MessageBoxes(DialogResult.OK))
            {
                App.Detail<TextEdit>(form, "textEditProjectName").Text = "No ticket";
                App.Detail<TextEdit>(form, "textEditTicketId").Text = " ";
                App.Click(form, "btnApply");
                Assert.Equal(new[] { "Project id cannot be empty." }, boxes.Messages);
                Assert.Equal(2, App.Server.ProjectDB.LoadAll().Count);
            }
        });

        /// <summary>
        /// Answering No to the duplicate-title question keeps the form open and dirty, shown by the
        /// trailing asterisk in its caption, and stores nothing. A later Apply answered Yes stores
        /// it, taking the count from 2 to 3.
        /// </summary>
        [Fact]
        public void ATitleAnotherProjectHasAsksAndNoKeepsTheWindowOpenUnsaved() => App.Run(() =>
        {
            using (var form = App.Start())
            {
                App.Detail<TextEdit>(form, "textEditProjectName").Text = "budget REVIEW";
                // The No handler is disposed before the second click, so only the Yes handler
                // answers the repeated question.
                using (var boxes = Dialogs.MessageBoxes(DialogResult.No))
                {
                    App.Click(form, "btnOK");
                    Assert.Equal(new[] { "There is already another project with the title 'budget REVIEW'. Do you want to save this Project?" }, boxes.Messages);
                }
                Assert.False(form.IsDisposed);
                Assert.Equal("Project - budget REVIEW *", form.Text);
                Assert.Equal(2, App.Server.ProjectDB.LoadAll().Count);

                using (Dialogs.MessageBoxes(DialogResult.Yes))
                    App.Click(form, "btnApply");
                Assert.Equal(3, App.Server.ProjectDB.LoadAll().Count);
            }
        });

        /// <summary>
        /// The duplicate-title check does not count the project's own stored title. Apply after
        /// changing only the comment shows no box, even though a No handler is in place, and the
        /// comment reaches the store.
        /// </summary>
        [Fact]
        public void ALoadedProjectKeepingItsOwnTitleIsSavedWithoutAsking() => App.Run(() =>
        {
            using (var form = App.Load(App.WebsiteRelaunch))
            using (var boxes = Dialogs.MessageBoxes(DialogResult.No))
            {
                App.Comment(form).Text = "checked";
                App.Click(form, "btnApply");
                Assert.Empty(boxes.Messages);
                Assert.Equal("checked", App.Server.ProjectDB.Read(App.WebsiteRelaunch).Project.Comment);
            }
        });
    }

    public class LoadRuleTests
    {
        /// <summary>
        /// The loaded project has another creator, and its details, custom field and sharing
        /// controls are all disabled.
        /// </summary>
        [Fact]
        public void AnotherUsersProjectIsReadOnlyUnlessItAllowsAdmin() => App.Run(() =>
        {
            using (var form = App.Load(App.BudgetReview))
            {
                Assert.Equal("Bob Baker", App.Detail<TextEdit>(form, "txtCreatedBy").Text);
                Assert.False(App.Get<CtrlProjectDetails>(form, "projectDetailsCtrl").Enabled);
                Assert.False(App.Get<CtrlCustomFields>(form, "customFieldsCtrl").Enabled);
                Assert.False(App.Get<CtrlSharing>(form, "sharingCtrl").Enabled);
            }
            // Setting AllowEditAll on the stored copy and reopening the project enables the
            // details control, the only control checked after the change.
            var budget = App.Server.ProjectDB.Read(App.BudgetReview);
            budget.Project.AllowEditAll = true;
            App.Server.ProjectDB.Update(budget);
            using (var form = App.Open(App.BudgetReview))
                Assert.True(App.Get<CtrlProjectDetails>(form, "projectDetailsCtrl").Enabled);
        });

        /// <summary>
        /// A fresh Guid is not in the store, so loading it raises exactly this one message.
        /// </summary>
        [Fact]
        public void AnIdTheServerDoesNotHaveSaysUnableToLoad() => App.Run(() =>
        {
            using (var boxes = Dialogs.MessageBoxes(DialogResult.OK))
            using (App.Load(Guid.NewGuid()))
                Assert.Equal(new[] { "Unable to Load project" }, boxes.Messages);
        });
    }

    public class ProjectTabRuleTests
    {
        /// <summary>
        /// Start is set to 1 Feb 2027. A due date of 15 Jan comes before the start, so the due date
        /// becomes 1 Jan 1753 instead of being kept. Due is then set to 1 Mar, which is valid. A
        /// start of 1 Apr falls after the due date, so start returns to 1 Feb while due stays at 1
        /// Mar.
        /// </summary>
        [Fact]
        public void TheDueDateCannotComeBeforeTheStartNorTheStartAfterTheDueDate() => App.Run(() =>
        {
            using (var form = App.Start())
            {
                var start = App.Detail<DateEdit>(form, "dateEditStart");
                var due = App.Detail<DateEdit>(form, "dateEditDue");
                start.EditValue = new DateTime(2027, 2, 1);
                due.EditValue = new DateTime(2027, 1, 15);
                Assert.Equal(new DateTime(1753, 1, 1), due.DateTime);
                due.EditValue = new DateTime(2027, 3, 1);
                start.EditValue = new DateTime(2027, 4, 1);
                Assert.Equal(new DateTime(2027, 2, 1), start.DateTime);
                Assert.Equal(new DateTime(2027, 3, 1), due.DateTime);
            }
        });

        /// <summary>
        /// The dialog handler records every offered category and those already checked, then checks
        /// one more and answers OK.
        /// </summary>
        [Fact]
        public void TheCategoryListStartsWithTheProjectsCategoriesCheckedAndAnswersTheChosenOnes() => App.Run(() =>
        {
            var offered = new List<string>();
            var preselected = new List<string>();
            using (var form = App.Load(App.WebsiteRelaunch))
            using (new Dialogs(dialog =>
            {
                var list = App.Get<CheckedListBox>(dialog, "lstCategories");
                offered.AddRange(list.Items.Cast<object>().Select(list.GetItemText));
                preselected.AddRange(list.CheckedItems.Cast<object>().Select(list.GetItemText));
                // The item is found by its text in the recorded list, which follows the list box's
                // item order, so the index matches the control.
                list.SetItemChecked(offered.IndexOf("Clients\\Key accounts"), true);
                return DialogResult.OK;
            }))
            {
                App.Click(App.Get<CtrlProjectDetails>(form, "projectDetailsCtrl"), "btnSelCategories");
                Assert.Equal(new[] { "Clients", "Clients\\Key accounts", "Internal" }, offered);
                Assert.Equal(new[] { "Clients" }, preselected);
                // The label joins the chosen categories with "; ". The caption gains the asterisk
                // because the choice counts as an unsaved change.
                Assert.Equal("Clients; Clients\\Key accounts", App.Detail<LabelControl>(form, "labelControlCategories").Text);
                Assert.Equal("Project - Website relaunch *", form.Text);
            }
        });
    }

    public class SharingRuleTests
    {
        /// <summary>
        /// With Admin unchecked, Status and PercentCompleted can be edited. Checking Admin checks
        /// both of them, including Status, which had just been unchecked, and disables them.
        /// </summary>
        [Fact]
        public void AdminChecksAndLocksTheOtherTwo() => App.Run(() =>
        {
            using (var form = App.Start())
            {
                var admin = App.Sharing<CheckEdit>(form, "chkEditAdmin");
                var status = App.Sharing<CheckEdit>(form, "chkEditStatus");
                var percent = App.Sharing<CheckEdit>(form, "chkEditPercentCompleted");
                admin.Checked = false;
                Assert.True(status.Enabled && percent.Enabled);
                status.Checked = false;
                admin.Checked = true;
                Assert.True(status.Checked && percent.Checked);
                Assert.False(status.Enabled || percent.Enabled);
            }
        });
    }

    public class TicketIdRuleTests
    {
        /// <summary>
        /// In these three cases SetTicketId selects the radio button from the id: "M-" selects
        /// manual, "C-" selects codes, and "PRJ-" selects none. GetTicketId gives each id back
        /// unchanged.
        /// </summary>
        [Fact]
        public void EachFormIsReadBackFromTheId() => App.Run(() =>
        {
            using (var ticket = new CtrlTicketId())
            {
                ticket.SetTicketId("M-A17-");
                Assert.True(App.Get<RadioButton>(ticket, "rdoManual").Checked);
                Assert.Equal("M-A17-", ticket.GetTicketId());
                ticket.SetTicketId("C-BAN-");
                Assert.True(App.Get<RadioButton>(ticket, "rdoCodes").Checked);
                Assert.Equal("C-BAN-", ticket.GetTicketId());
                ticket.SetTicketId("PRJ-");
                Assert.True(App.Get<RadioButton>(ticket, "rdoNone").Checked);
                Assert.Equal("PRJ-", ticket.GetTicketId());
            }
        });

        /// <summary>
        /// The same handler answers every opening of the ticket dialog. The first opening chooses
        /// codes with combo index 2 and answers OK, which gives "C-CHR-". The second opening
        /// records whether the codes button is checked and the combo value, then cancels, and the
        /// id stays as it was.
        /// </summary>
        [Fact]
        public void ReopeningTheDialogShowsTheChoiceAndCancelKeepsTheId() => App.Run(() =>
        {
            var reopened = new List<string>();
            using (var form = App.Start())
            using (new Dialogs(dialog =>
            {
                var ticket = App.Get<CtrlTicketId>(dialog, "ticketIdCtrl");
                var codes = App.Get<ComboBoxEdit>(ticket, "cmbCodes");
                // The Count check limits the setup branch to the first opening. The radio check
                // makes it run only while codes is not already chosen.
                if (reopened.Count == 0 && !App.Get<RadioButton>(ticket, "rdoCodes").Checked)
                {
                    App.Get<RadioButton>(ticket, "rdoCodes").Checked = true;
                    codes.SelectedIndex = 2;
                    reopened.Add("first");
                    return DialogResult.OK;
                }
                // Concatenating the bool produces "True", so the recorded entry reads "True CHR".
                reopened.Add(App.Get<RadioButton>(ticket, "rdoCodes").Checked + " " + codes.EditValue);
                return DialogResult.Cancel;
            }))
            {
                var details = App.Get<CtrlProjectDetails>(form, "projectDetailsCtrl");
                App.Click(details, "btnGetNextId");
                Assert.Equal("C-CHR-", App.Detail<TextEdit>(form, "textEditTicketId").Text);
                App.Click(details, "btnGetNextId");
                Assert.Equal(new[] { "first", "True CHR" }, reopened);
                Assert.Equal("C-CHR-", App.Detail<TextEdit>(form, "textEditTicketId").Text);
            }
        });
    }

    public class NewProjectParentRuleTests
    {
        /// <summary>
        /// Each entity becomes a sorted "Type Id" string, so sets of entities compare equal
        /// regardless of their order.
        /// </summary>
        private static IEnumerable<string> Names(IEnumerable<ServerCluster.Object.Entity> entities) =>
            entities.Select(e => e.EntityType + " " + e.Id).OrderBy(n => n);

        /// <summary>
        /// Starting a new project with Acme as a "Member" parent adds Acme and its contact Carol as
        /// members before any save.
        /// </summary>
        [Fact]
        public void ACompanyMemberBringsItsContactsAndTheSaveLinksTheCategoryAsTheSettingsAllow() => App.Run(() =>
        {
            using (var form = App.Start("new", "Company", App.Acme.ToString(), "Member"))
            {
                // The form's unsaved project is read from its private _oldProject field.
                var project = App.Get<ProjectLong>(form, "_oldProject");
                Assert.Equal(Names(new[] { new ServerCluster.Object.Entity(EntityType.Company, App.Acme), new ServerCluster.Object.Entity(EntityType.Contact, App.Carol) }),
                    Names(project.MemberEntities));
                App.Detail<TextEdit>(form, "textEditProjectName").Text = "Acme rollout";
                App.Click(form, "btnApply");
            }
            // After saving, the stored project keeps both members. The relation store gains a Link
            // from the Internal category to Carol but none to Acme.
            Assert.Equal(2, App.Stored("Acme rollout").MemberEntities.Count);
            var relations = App.Server.EntityRelationDB.LoadAll();
            Assert.Contains(new EntityRelationItem(EntityType.Category, App.Internal, EntityType.Contact, App.Carol, EntityRelationType.Link), relations);
            Assert.DoesNotContain(new EntityRelationItem(EntityType.Category, App.Internal, EntityType.Company, App.Acme, EntityRelationType.Link), relations);
        });

        /// <summary>
        /// The reverse direction: a contact parent brings in its company as a second member.
        /// </summary>
        [Fact]
        public void AContactMemberBringsItsCompanies() => App.Run(() =>
        {
            using (var form = App.Start("new", "Contact", App.Carol.ToString(), "Member"))
                Assert.Equal(Names(new[] { new ServerCluster.Object.Entity(EntityType.Contact, App.Carol), new ServerCluster.Object.Entity(EntityType.Company, App.Acme) }),
                    Names(App.Get<ProjectLong>(form, "_oldProject").MemberEntities));
        });

        /// <summary>
        /// OurCompany as a member parent adds no members at all, not even itself.
        /// </summary>
        [Fact]
        public void ASystemCompanyIsNoMember() => App.Run(() =>
        {
            using (var form = App.Start("new", "Company", App.OurCompany.ToString(), "Member"))
                Assert.Empty(App.Get<ProjectLong>(form, "_oldProject").MemberEntities);
        });

        /// <summary>
        /// A "Link" parent goes into BusinessEntities next to the Internal category and adds no
        /// members.
        /// </summary>
        [Fact]
        public void ALinkedParentStandsBesideTheDefaultCategory() => App.Run(() =>
        {
            using (var form = App.Start("new", "Company", App.Acme.ToString(), "Link"))
            {
                var project = App.Get<ProjectLong>(form, "_oldProject");
                Assert.Equal(Names(new[] { new ServerCluster.Object.Entity(EntityType.Company, App.Acme), new ServerCluster.Object.Entity(EntityType.Category, App.Internal) }),
                    Names(project.BusinessEntities));
                Assert.Empty(project.MemberEntities);
            }
        });
    }

    public class ClosingRuleTests
    {
        /// <summary>
        /// Yes saves "Renamed" and closes the form. No closes it and keeps the stored name. Cancel
        /// leaves the form open and the store unchanged.
        /// </summary>
        [Theory]
        [InlineData(DialogResult.Yes, true, "Renamed")]
        [InlineData(DialogResult.No, true, "Website relaunch")]
        [InlineData(DialogResult.Cancel, false, "Website relaunch")]
        public void ClosingWithUnsavedChangesAsks(DialogResult answer, bool closed, string storedName) => App.Run(() =>
        {
            using (var form = App.Load(App.WebsiteRelaunch))
            {
                App.Detail<TextEdit>(form, "textEditProjectName").Text = "Renamed";
                using (var boxes = Dialogs.MessageBoxes(answer))
                {
                    // Close raises the unsaved-changes question, which the handler above answers
                    // with the case's value.
                    form.Close();
                    Assert.Equal(new[] { "Data has been modified. Do you want to save changes to this Project?" }, boxes.Messages);
                }
                Assert.Equal(closed, form.IsDisposed);
                Assert.Equal(storedName, App.Server.ProjectDB.Read(App.WebsiteRelaunch).Project.Name);
            }
        });
    }
}
