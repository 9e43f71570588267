using UnityEngine;

namespace BraraRel.Localization
{
    public abstract partial class LocalizeBase
    {
        private static SystemLanguage s_currentLanguage = SystemLanguage.English;

        public static void SetCurrentLanguage(SystemLanguage language)
        {
            s_currentLanguage = language;
        }

        public static string GetLocalizedString(string key)
        {
            return key;
        }
    }
}
