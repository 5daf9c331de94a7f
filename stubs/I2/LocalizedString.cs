// Stand-in for I2 Localization's LocalizedString: a term that reads as its translation.
using System;

namespace I2.Loc
{
    [Serializable]
    public struct LocalizedString
    {
        public string mTerm;

        public static implicit operator string(LocalizedString s)
        {
            return ScriptLocalization.Get(s.mTerm);
        }

        public static implicit operator LocalizedString(string term)
        {
            LocalizedString s = new LocalizedString();
            s.mTerm = term;
            return s;
        }

        public override string ToString()
        {
            return this;
        }
    }
}
