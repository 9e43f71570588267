/*
 * Picks the current language once a component starts, then has the subclass refresh its own text
 * for it.
 */
using UnityEngine;

namespace BraraRel.Localization
{
    public abstract partial class LocalizeBase : MonoBehaviour
    {
        public abstract void UpdateLocale();

        protected virtual void Start()
        {
            SystemLanguage language = Application.systemLanguage;
            // Russian, Belarusian and Ukrainian system languages map to Russian; every other
            // language maps to English.
            if (language != SystemLanguage.Russian && language != SystemLanguage.Belarusian && language != SystemLanguage.Ukrainian)
            {
                LocalizeBase.SetCurrentLanguage(SystemLanguage.English);
            }
            else
            {
                LocalizeBase.SetCurrentLanguage(SystemLanguage.Russian);
            }
            this.UpdateLocale();
        }

        public string localizationKey;
    }
}
