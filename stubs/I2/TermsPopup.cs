// Stand-in for I2 Localization's TermsPopup attribute: marks a string field as a term (an editor aid).
using UnityEngine;

namespace I2.Loc
{
    public class TermsPopup : PropertyAttribute
    {
        public string Filter;

        public TermsPopup(string filter = null)
        {
            Filter = filter;
        }
    }
}
