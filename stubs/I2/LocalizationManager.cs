// Stand-in for I2 Localization's LocalizationManager: terms from Resources/I2Languages.csv, the current language, global parameters.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        public static List<ILocalizationParamsManager> ParamManagers = new List<ILocalizationParamsManager>();

        private static List<string> mLanguages;
        private static Dictionary<string, List<string>> mTerms;
        private static string mCurrentLanguage;

        public static string CurrentLanguage
        {
            get
            {
                if (mCurrentLanguage == null)
                {
                    string system = Application.systemLanguage.ToString();
                    mCurrentLanguage = HasLanguage(system) ? system : "English";
                }
                return mCurrentLanguage;
            }
            set
            {
                if (value == mCurrentLanguage)
                    return;
                // Stores any name as given, even one with no column; I2 Localization first maps
                // the value to a supported language and re-localizes the scene, which this stub
                // does not.
                mCurrentLanguage = value;
            }
        }

        /// <summary>
        /// SkipDisabled is ignored, so every language column in the CSV is returned; I2
        /// Localization can leave disabled languages out.
        /// </summary>
        public static List<string> GetAllLanguages(bool SkipDisabled = true)
        {
            Load();
            return new List<string>(mLanguages);
        }

        public static bool HasLanguage(string Language, bool AllowDiscartingRegion = true, bool Initialize = true, bool SkipDisabled = true)
        {
            Load();
            foreach (string name in mLanguages)
            {
                if (string.Equals(name, Language, StringComparison.OrdinalIgnoreCase))
                    return true;
                if (AllowDiscartingRegion && Language != null && string.Equals(BaseName(name), BaseName(Language), StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        private static string BaseName(string language)
        {
            int cut = language.IndexOfAny(new char[] { '(', '-', '_' });
            return (cut < 0 ? language : language.Substring(0, cut)).Trim();
        }

        // An unknown term gives ""; a term without text in the current language falls back to English.
        public static string GetTermTranslation(string Term, bool FixForRTL = true)
        {
            Load();
            List<string> row;
            // An unknown or null term gives an empty string here; I2 Localization gives null for a
            // term it cannot find.
            if (Term == null || !mTerms.TryGetValue(Term, out row))
                return string.Empty;
            string text = Cell(row, CurrentLanguage);
            if (text == string.Empty)
                text = Cell(row, "English");
            return ApplyParameters(text);
        }

        private static string Cell(List<string> row, string language)
        {
            int index = mLanguages.FindIndex(name => string.Equals(name, language, StringComparison.OrdinalIgnoreCase));
            return index >= 0 && index + 1 < row.Count ? row[index + 1] : string.Empty;
        }

        // Replaces each {[NAME]} with the value the registered parameter managers give for NAME.
        private static string ApplyParameters(string text)
        {
            int start = text.IndexOf("{[");
            while (start >= 0)
            {
                int end = text.IndexOf("]}", start);
                if (end < 0)
                    break;
                string value = null;
                foreach (ILocalizationParamsManager manager in ParamManagers)
                {
                    if (value == null)
                        value = manager.GetParameterValue(text.Substring(start + 2, end - start - 2));
                }
                if (value != null)
                    text = text.Substring(0, start) + value + text.Substring(end + 2);
                start = text.IndexOf("{[", start + (value != null ? value.Length : 2));
            }
            return text;
        }

        private static void Load()
        {
            if (mTerms != null)
                return;
            mLanguages = new List<string>();
            mTerms = new Dictionary<string, List<string>>();
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", "I2Languages.csv");
            if (!File.Exists(path))
            {
                Debug.LogWarning("I2 Localization: no " + path);
                return;
            }
            List<List<string>> rows = ParseCsv(File.ReadAllText(path));
            if (rows.Count == 0)
                return;
            mLanguages.AddRange(rows[0].GetRange(1, rows[0].Count - 1));
            for (int i = 1; i < rows.Count; i++)
            {
                if (rows[i][0] != string.Empty)
                    mTerms[rows[i][0]] = rows[i];
            }
        }

        private static List<List<string>> ParseCsv(string text)
        {
            List<List<string>> rows = new List<List<string>>();
            List<string> row = new List<string>();
            StringBuilder cell = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c != '"')
                        cell.Append(c);
                    else if (i + 1 < text.Length && text[i + 1] == '"')
                        cell.Append(text[++i]);
                    else
                        quoted = false;
                }
                else if (c == '"')
                    quoted = true;
                else if (c == ',' || c == '\n')
                {
                    row.Add(cell.ToString());
                    cell.Clear();
                    if (c == '\n')
                    {
                        rows.Add(row);
                        row = new List<string>();
                    }
                }
                else if (c != '\r')
                    cell.Append(c);
            }
            if (cell.Length > 0 || row.Count > 0)
            {
                row.Add(cell.ToString());
                rows.Add(row);
            }
            return rows;
        }
    }
}
