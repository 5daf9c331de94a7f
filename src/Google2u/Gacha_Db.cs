namespace Google2u
{
    using System.Collections.Generic;

    /// <summary>
    /// Rows of Resources/Tables/Gacha_Db.tsv, built on the first lookup so that readers in any Awake
    /// find them. Each instance holds its own row objects; an unknown id answers null.
    /// </summary>
    public class Gacha_Db : Google2uComponentBase
    {
        [System.NonSerialized]
        private Dictionary<string, Gacha_DbRow> _RowDic;

        public Gacha_DbRow GetRow(string rowString)
        {
            if (_RowDic == null)
            {
                _RowDic = Google2uData.Load("Gacha_Db", c => new Gacha_DbRow(c[0], c[1], c[2]));
            }
            return Google2uData.Find(_RowDic, rowString);
        }
    }
}
