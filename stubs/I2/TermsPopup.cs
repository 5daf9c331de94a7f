// Stand-in for I2 Localization's TermsPopup attribute: marks a string field as a term (an editor aid).
using UnityEngine;

namespace I2.Loc
{
    public class TermsPopup : PropertyAttribute
    {
    }
}
