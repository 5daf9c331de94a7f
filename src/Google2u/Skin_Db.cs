namespace Google2u
{
    using System.Collections.Generic;

    /// <summary>
    /// Rows of Resources/Tables/Skin_Db.tsv, built on the first lookup so that readers in any Awake
    /// find them. Each instance holds its own row objects; an unknown id answers null.
    /// </summary>
    public class Skin_Db : Google2uComponentBase
    {
        [System.NonSerialized]
        private Dictionary<string, Skin_DbRow> _RowDic;

        public Skin_DbRow GetRow(string rowString)
        {
            if (_RowDic == null)
            {
                _RowDic = Google2uData.Load("Skin_Db", c => new Skin_DbRow(c[0], c[1], c[2], c[3], c[4], c[5], c[6], c[7], c[8], c[9], c[10], c[11], c[12], c[13], c[14], c[15], c[16], c[17]));
            }
            return Google2uData.Find(_RowDic, rowString);
        }
    }
}
