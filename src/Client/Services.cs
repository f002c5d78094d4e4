/*
 * Gathers process-wide settings: a default category id from the app settings, the captions and
 * visibility of the project form's fields, the logged-in user and main form, and licence and
 * linking checks that ask the server on each call. The singletons are created on the first
 * InstanceOf and live for the process.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Language;
using PELDEBEX.ServerCluster.License;
using PELDEBEX.Utils.Common;

namespace PELDEBEX.Client.Config
{
    public sealed class ProjectConfig
    {
        private static ProjectConfig _instance;

        public static ProjectConfig InstanceOf() => _instance ?? (_instance = new ProjectConfig());

        /// <summary>The category a new project is put in (setting DefaultCategoryId).</summary>
        public Guid DefaultCategoryId { get; } =
            Guid.TryParse(ConfigurationManager.AppSettings["DefaultCategoryId"], out var id) ? id : Guid.Empty;
    }

    public class FieldConfig
    {
        private readonly string _captionKey;

        public FieldConfig(string captionKey)
        {
            _captionKey = captionKey;
        }

        /// <summary>
        /// Every field starts visible.
        /// </summary>
        public bool IsVisible { get; set; } = true;

        /// <summary>
        /// The caption is looked up each time, so it follows a change of language.
        /// </summary>
        public override string ToString() => LanguageService.GetString(_captionKey);
    }

    public sealed class ProjectFieldsConfig
    {
        private static ProjectFieldsConfig _instance;

        public static ProjectFieldsConfig InstanceOf() => _instance ?? (_instance = new ProjectFieldsConfig());

        public FieldConfig NameField { get; } = new FieldConfig("Name");
        public FieldConfig TicketIDField { get; } = new FieldConfig("Ticket ID");
        public FieldConfig TypeField { get; } = new FieldConfig("Type");
        public FieldConfig CategoriesField { get; } = new FieldConfig("Categories");
        public FieldConfig StatusField { get; } = new FieldConfig("Status");
        public FieldConfig PriorityField { get; } = new FieldConfig("Priority");
        public FieldConfig StartDateField { get; } = new FieldConfig("Start date");
        public FieldConfig EndDateField { get; } = new FieldConfig("Due date");
        public FieldConfig CompleteField { get; } = new FieldConfig("% Complete");
    }
}

namespace PELDEBEX.Client.Global
{
    public static class Global
    {
        public const string PROJECT_AUTONUM_PREFIX = StaticText.TICKET_NONE_REGION;
        public const string UnsavedLabel = " *";

        public static Guid LoginUserId { get; set; }
        public static Guid LoginContactId { get; set; }
        public static Form FrmMain { get; set; }

        /// <summary>Whether the server's licence covers the feature.</summary>
        public static bool IsEnabled(ClientFeatureType feature) => ServerProvider.Server.IsLicensed(feature);
    }

    public enum Linking
    {
        AllowShareContactsCompaniesProject,
        AllowShareCompanysContactsProject,
        AllowShareProjectContacts,
        AllowShareProjectCompanies
    }

    public class LinkingSetting
    {
        public bool IsAllowed { get; set; }
    }

    public static class Administration
    {
        /// <summary>The linking settings, read from the server settings "Linking.&lt;name&gt;".</summary>
        public static IDictionary<Linking, LinkingSetting> LinkingSettings =>
            Enum.GetValues(typeof(Linking)).Cast<Linking>().ToDictionary(l => l, l => new LinkingSetting
            {
                IsAllowed = bool.TryParse(ServerProvider.Server.ServerSettingDB.Get("Linking." + l)?.Value, out var allowed) && allowed
            });
    }

    public static class EntityName
    {
        /// <summary>
        /// Looked up on each read, so it follows the current language.
        /// </summary>
        public static string Project => LanguageService.GetString("Project");
    }
}
