/*
 * Writes the string found for localizationKey into the sibling Text component at start and on each
 * later UpdateLocale call.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BraraRel.Localization
{
    [RequireComponent(typeof(Text))]
    public class Localize : LocalizeBase
    {
        public override void UpdateLocale()
        {
            // A call that comes before Start finds no cached Text and fetches it here.
            if (!this.text)
            {
                this.text = base.GetComponent<Text>();
                if (!this.text)
                {
                    throw new MissingComponentException("Localize needs a Text component to work");
                }
            }
            this.text.text = LocalizeBase.GetLocalizedString(this.localizationKey);
        }

        protected override void Start()
        {
            // Cached before base.Start, which ends by calling UpdateLocale.
            this.text = base.GetComponent<Text>();
            if (!this.text)
            {
                throw new MissingComponentException("Localize needs a Text component to work");
            }
            base.Start();
        }

        private Text text;
    }
}
