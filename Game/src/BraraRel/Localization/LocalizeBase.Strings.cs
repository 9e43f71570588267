using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace BraraRel.Localization
{
    /// <summary>
    /// The current language and the strings table, shipped as Localization/strings.txt: key, English, Russian (tab-separated).
    /// </summary>
    public abstract partial class LocalizeBase
    {
        private static SystemLanguage s_currentLanguage = SystemLanguage.English;

        private static Dictionary<string, string[]> s_strings;

        public static void SetCurrentLanguage(SystemLanguage language)
        {
            s_currentLanguage = language;
        }

        public static string GetLocalizedString(string key)
        {
            // The file is read once, on the first lookup. Lines without exactly three
            // tab-separated fields are skipped, and a repeated key keeps its last line.
            if (s_strings == null)
            {
                s_strings = new Dictionary<string, string[]>();
                foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Localization", "strings.txt")))
                {
                    string[] parts = line.Split('\t');
                    if (parts.Length == 3)
                    {
                        s_strings[parts[0]] = parts;
                    }
                }
            }
            string[] found;
            // Russian reads column 2 and every other language reads English in column 1. A key not
            // in the table is returned as it stands.
            return s_strings.TryGetValue(key, out found) ? found[s_currentLanguage == SystemLanguage.Russian ? 2 : 1] : key;
        }
    }
}
