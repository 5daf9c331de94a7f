namespace Google2u
{
    using System.Collections.Generic;

    /// <summary>
    /// Rows of Resources/Tables/Crystal_Db.tsv, built on the first lookup so that readers in any Awake
    /// find them. Each instance holds its own row objects; an unknown id answers null.
    /// </summary>
    public class Crystal_Db : Google2uComponentBase
    {
        [System.NonSerialized]
        private Dictionary<string, Crystal_DbRow> _RowDic;

        public Crystal_DbRow GetRow(string rowString)
        {
            if (_RowDic == null)
            {
                _RowDic = Google2uData.Load("Crystal_Db", c => new Crystal_DbRow(c[0], c[1], c[2], c[3]));
            }
            return Google2uData.Find(_RowDic, rowString);
        }
    }
}
