/*
 * Looks up client texts by key in a tab-separated file chosen by the current language. The table
 * loads on the first lookup and is dropped whenever the language changes, so the next lookup
 * reloads it. Setting Language raises LanguageChanged, letting listeners redraw their texts.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;

namespace PELDEBEX.Client.Language
{
    public delegate void LanguageChangedDlg(object sender, string language);

    /// <summary>The texts of the client, from the string table Language/Strings.&lt;language&gt;.txt (key TAB text).</summary>
    public static class LanguageService
    {
        private static Dictionary<string, string> _strings;
        private static string _language;

        public static event LanguageChangedDlg LanguageChanged;

        public static string Language
        {
            // An explicitly set language wins, then the Language app setting, then en.
            get => _language ?? ConfigurationManager.AppSettings["Language"] ?? "en";
            set
            {
                _language = value;
                // Clearing the table defers loading to the next GetString, so setting the language
                // reads no file itself.
                _strings = null;
                LanguageChanged?.Invoke(null, value);
            }
        }

        /// <summary>The text of the key; a key without an entry reads as itself.</summary>
        public static string GetString(string key)
        {
            if (_strings == null)
                _strings = LoadTable(Language);
            // A key without an entry returns itself, and a null key returns null.
            return key != null && _strings.TryGetValue(key, out var text) ? text : key;
        }

        /// <summary>
        /// The translated text is the format, so braces in a table entry must be valid placeholders
        /// or string.Format throws FormatException.
        /// </summary>
        public static string GetString(string format, params object[] args) => string.Format(GetString(format), args);

        private static Dictionary<string, string> LoadTable(string language)
        {
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language", $"Strings.{language}.txt");
            // A missing file yields an empty table, so every key reads as itself. Lines without
            // exactly one tab are skipped, and a literal backslash-n in the text becomes a
            // newline. A key that appears twice makes ToDictionary throw ArgumentException.
            return !File.Exists(file)
                ? new Dictionary<string, string>()
                : File.ReadAllLines(file).Select(l => l.Split('\t')).Where(p => p.Length == 2)
                    .ToDictionary(p => p[0], p => p[1].Replace("\\n", "\n"));
        }
    }

    /// <summary>The words that are joined into the keys of some texts.</summary>
    public enum LanguageItemType
    {
        Admin, Allocation, Can, Complete, Delete, Edit, IsAllow, Item, Message, Panel, Percent, Project, Set, Status, The, These, User, Visible
    }
}
