using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using PELDEBEX.Client;
using PELDEBEX.Client.Access.Cache.Shared;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Framework.Entity.EntityDetail.EventArgs;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.Client.Entity.ProjectDetail;
using PELDEBEX.ServerCluster.Client;
using Xunit;
using Timer = System.Windows.Forms.Timer;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PELDEBEX.Tests
{
    /// <summary>Starts the client as Program does, on a fresh copy of the seed data, and reaches into its windows.</summary>
    public static class App
    {
        public static readonly Guid Alice = Guid.Parse("10000000-0000-0000-0000-000000000001");
        public static readonly Guid AliceContact = Guid.Parse("20000000-0000-0000-0000-000000000001");
        public static readonly Guid Carol = Guid.Parse("20000000-0000-0000-0000-000000000003");
        public static readonly Guid Acme = Guid.Parse("30000000-0000-0000-0000-000000000001");
        public static readonly Guid OurCompany = Guid.Parse("30000000-0000-0000-0000-000000000003");
        public static readonly Guid Clients = Guid.Parse("40000000-0000-0000-0000-000000000002");
        public static readonly Guid KeyAccounts = Guid.Parse("40000000-0000-0000-0000-000000000003");
        public static readonly Guid Internal = Guid.Parse("40000000-0000-0000-0000-000000000004");
        public static readonly Guid Development = Guid.Parse("50000000-0000-0000-0000-000000000001");
        public static readonly Guid Research = Guid.Parse("50000000-0000-0000-0000-000000000002");
        public static readonly Guid InProgress = Guid.Parse("60000000-0000-0000-0000-000000000002");
        public static readonly Guid Completed = Guid.Parse("60000000-0000-0000-0000-000000000004");
        public static readonly Guid High = Guid.Parse("70000000-0000-0000-0000-000000000003");
        public static readonly Guid WebsiteRelaunch = Guid.Parse("80000000-0000-0000-0000-000000000001");
        public static readonly Guid BudgetReview = Guid.Parse("80000000-0000-0000-0000-000000000002");

        /// <summary>Runs the test's body on a UI thread of its own.</summary>
        public static void Run(Action body)
        {
            // An exception left unhandled on a worker thread would end the whole test process, so
            // the body's exception is caught here and handed back to the calling thread.
            Exception error = null;
            var thread = new Thread(() =>
            {
                try { body(); }
                catch (Exception e) { error = e; }
            });
            // Windows Forms needs a single-threaded apartment for its controls and dialogs; the
            // apartment has to be set before Start.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            // ExceptionDispatchInfo rethrows with the original stack trace, so xUnit reports the
            // failing line inside the body rather than this one.
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        public static FrmProject Start(params string[] args)
        {
            // File.Delete does nothing when the file is absent. Once the file is gone,
            // FileServer's constructor copies the seed file into its place, so every start begins
            // on the same data.
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["ServerDataFile"]));
            var form = (FrmProject)Program.Start(args);
            form.Show();
            // Pumps the queued messages so the form's load and layout handlers have run before the
            // test reads any control.
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Passes the arguments "load" and the project id, as a command line would.
        /// </summary>
        public static FrmProject Load(Guid projectId) => Start("load", projectId.ToString());

        /// <summary>Opens another window of the project on the running client, as the start does.</summary>
        public static FrmProject Open(Guid projectId)
        {
            // Builds the window through the module registry and sends it the same load action the
            // start uses. Nothing in the running client is reset, so a second window shares the
            // first one's server and caches.
            var form = (FrmProject)ModuleInfoCollection.InstanceOf()["Entity.ProjectDetail"].CreateModule(null, false);
            form.PerformAction("Load.Entity.ProjectLong", null, new LoadFormArgs { Entity = new EntityItem(EntityType.Project, projectId, null) });
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static IClientImpl Server => ServerProvider.Server;

        /// <summary>
        /// Looks only at the runtime type's own private instance fields; a private field declared
        /// on a base class is not found. A name not found makes GetField return null, so the call
        /// throws a NullReferenceException.
        /// </summary>
        public static T Get<T>(object target, string field) =>
            (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);

        /// <summary>A control of the Project tab.</summary>
        public static T Detail<T>(FrmProject form, string field) => Get<T>(Get<CtrlProjectDetails>(form, "projectDetailsCtrl"), field);

        public static T Sharing<T>(FrmProject form, string field) => Get<T>(Get<CtrlSharing>(form, "sharingCtrl"), field);

        /// <summary>
        /// Single throws when no custom-field editor or more than one has this name.
        /// </summary>
        public static TextEdit CustomField(FrmProject form, string name) =>
            Get<CtrlCustomFields>(form, "customFieldsCtrl").Controls.OfType<TextEdit>().Single(e => e.Name == name);

        public static IEnumerable<string> CustomFieldNames(FrmProject form) =>
            Get<CtrlCustomFields>(form, "customFieldsCtrl").Controls.OfType<TextEdit>().Select(e => e.Name);

        public static TextBox Comment(FrmProject form) => Get<TextBox>(Get<CtrlComment>(form, "commentCtrl"), "txtComment");

        public static void Click(object owner, string button) => Get<SimpleButton>(owner, button).PerformClick();

        /// <summary>
        /// The name must match exactly one stored project; Read then returns the full record, with
        /// its relations and custom fields.
        /// </summary>
        public static ProjectLong Stored(string name) =>
            Server.ProjectDB.Read(Server.ProjectDB.LoadAll().Single(p => p.Name == name).Id);
    }

    /// <summary>Answers the modal dialogs that the code under test opens, from a timer on the UI thread.</summary>
    public sealed class Dialogs : IDisposable
    {
        /// <summary>
        /// A Windows Forms timer ticks through the message loop of the UI thread, so it keeps
        /// firing inside the nested loop of a modal dialog.
        /// </summary>
        private readonly Timer _timer = new Timer { Interval = 50 };
        /// <summary>
        /// A dialog keeps appearing in OpenForms until it has finished closing. This set stops a
        /// later tick from answering the same dialog a second time.
        /// </summary>
        private readonly HashSet<Form> _answered = new HashSet<Form>();

        /// <summary>answer works the dialog and says how it closes; None leaves it for a later tick.</summary>
        public Dialogs(Func<Form, DialogResult> answer)
        {
            _timer.Tick += (sender, e) =>
            {
                // ToList takes a snapshot, because answering a dialog can change OpenForms while
                // the loop runs.
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !_answered.Contains(f)).ToList())
                {
                    var result = answer(form);
                    if (result == DialogResult.None)
                        continue;
                    _answered.Add(form);
                    // Setting DialogResult on a modal form closes it and returns this value from
                    // ShowDialog.
                    form.DialogResult = result;
                }
            };
            _timer.Start();
        }

        /// <summary>The texts of the message boxes answered.</summary>
        public List<string> Messages { get; } = new List<string>();

        /// <summary>Answers the message boxes in turn, the last answer again for any further box.</summary>
        public static Dialogs MessageBoxes(params DialogResult[] answers)
        {
            var queue = new Queue<DialogResult>(answers);
            // Declared first and then assigned, so the lambda can reach the instance's Messages
            // list.
            Dialogs dialogs = null;
            dialogs = new Dialogs(form =>
            {
                // Reads the message from the dialog's private field msgbox_text when it has one,
                // and otherwise from the window caption.
                dialogs.Messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) ?? form.Text);
                // With answers (Yes, No), the first box gets Yes and every later box gets No. An
                // empty list makes Peek throw on the first box.
                return queue.Count > 1 ? queue.Dequeue() : queue.Peek();
            });
            return dialogs;
        }

        public void Dispose() => _timer.Dispose();
    }
}
