namespace Google2u
{
    using System.Collections.Generic;

    /// <summary>
    /// Rows of Resources/Tables/BlackSmith_Db.tsv, built on the first lookup so that readers in any Awake
    /// find them. Each instance holds its own row objects; an unknown id answers null.
    /// </summary>
    public class BlackSmith_Db : Google2uComponentBase
    {
        [System.NonSerialized]
        private Dictionary<string, BlackSmith_DbRow> _RowDic;

        public BlackSmith_DbRow GetRow(string rowString)
        {
            if (_RowDic == null)
            {
                _RowDic = Google2uData.Load("BlackSmith_Db", c => new BlackSmith_DbRow(c[0], c[1], c[2], c[3], c[4], c[5], c[6], c[7], c[8]));
            }
            return Google2uData.Find(_RowDic, rowString);
        }
    }
}
