// Stand-in for I2 Localization's Localize component: holds the translation being applied, for localization callbacks.
using UnityEngine;

namespace I2.Loc
{
    public class Localize : MonoBehaviour
    {
        public static string MainTranslation;
    }
}
