namespace Google2u
{
    using System.Collections.Generic;

    /// <summary>
    /// Rows of Resources/Tables/Boss_Db.tsv, built on the first lookup so that readers in any Awake
    /// find them. Each instance holds its own row objects; an unknown id answers null.
    /// </summary>
    public class Boss_Db : Google2uComponentBase
    {
        [System.NonSerialized]
        private Dictionary<string, Boss_DbRow> _RowDic;

        public Boss_DbRow GetRow(string rowString)
        {
            if (_RowDic == null)
            {
                _RowDic = Google2uData.Load("Boss_Db", c => new Boss_DbRow(c[0], c[1], c[2], c[3], c[4], c[5]));
            }
            return Google2uData.Find(_RowDic, rowString);
        }
    }
}
