// Stand-in for I2 Localization's LanguageSource component: the languages of the game's one term table.
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    public class LanguageSource : MonoBehaviour
    {
        public List<string> GetLanguages(bool skipDisabled = true)
        {
            return LocalizationManager.GetAllLanguages(skipDisabled);
        }
    }
}
