/*
 * Holds small shared helpers for forms: entity names, fixed label and message texts, a wrapper
 * over MessageBox.Show, form centring, and a singleton that passes string lookups to
 * LanguageService. Texts that go through GetString follow the current language; the constants here
 * do not.
 */
using System.Windows.Forms;
using DevExpress.XtraTab;
using PELDEBEX.Client.Language;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.Library.BaseTabControl
{
    public class ctrlBaseTabControl : XtraTabControl
    {
    }
}

namespace PELDEBEX.Library.ClientLibrary
{
    public static class Entity
    {
        /// <summary>The entity's name as the texts show it: "Project", "Projects", "project".</summary>
        public static string GetEntityName(EntityType entityType, bool singular, bool lowerCase = false)
        {
            // The plural key is the enum name plus s: Project gives the key Projects, which reads
            // as itself when the table has no entry.
            var name = LanguageService.GetString(singular ? entityType.ToString() : entityType + "s");
            // ToLower uses the current culture.
            return lowerCase ? name.ToLower() : name;
        }
    }

    public static class LabelControlResourcesLoader
    {
        /// <summary>{0}: the field; {1}: the required mark.</summary>
        public const string LabelRequired = "{0}:";
        public const string LabelSeperator = "; ";
    }

    public static class CommonResourcesLoader
    {
        public const string ExceptionInOnDueDatePopup = "Exception in OnDueDatePopup";
        public const string ExceptionInOnStartDatePopup = "Exception in OnStartDatePopup";
        public const string ExceptionInOnDateEditDueChanging = "Exception in OnDateEditDueChanging";
        public const string ExceptionInOnDateEditStartChanging = "Exception in OnDateEditStartChanging";
    }
}

namespace PELDEBEX.Library.FormLibrary
{
    public static class PELDEBEXMessageBox
    {
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) =>
            MessageBox.Show(owner, text, caption, buttons, icon);

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) =>
            MessageBox.Show(text, caption, buttons, icon);
    }

    public static class Common
    {
        /// <summary>Opens the form centred on the parent, or on the screen when there is none.</summary>
        public static void CenterFormStartPosition(Form form, Form parent)
        {
            // A parent that is null or not visible falls back to centring on the screen.
            form.StartPosition = parent == null || !parent.Visible ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
        }
    }
}

namespace PELDEBEX.Project.Client.Interop.Common
{
    public static class PELDEBEXProjectStringTableCls
    {
        public const string ComboItemNoneString = "(None)";
        /// <summary>
        /// A format whose {0} takes the entity name.
        /// </summary>
        public const string SelectOneCategoryLabelString = "Select {0}";
    }
}

namespace PELDEBEX.Project.Client.Interop.RM
{
    /// <summary>The string resources of the task and project modules.</summary>
    public sealed class Task
    {
        /// <summary>
        /// Created with the class and shared by all callers.
        /// </summary>
        private static readonly Task _instance = new Task();

        public static Task Instance() => _instance;

        /// <summary>
        /// Same lookup as LanguageService.GetString, so it follows the current language.
        /// </summary>
        public string GetString(string key) => LanguageService.GetString(key);
    }
}
