namespace Google2u
{
    using System.Collections.Generic;

    /// <summary>
    /// Rows of Resources/Tables/Achievement_Db.tsv, built on the first lookup so that readers in any Awake
    /// find them. Each instance holds its own row objects; an unknown id answers null.
    /// </summary>
    public class Achievement_Db : Google2uComponentBase
    {
        [System.NonSerialized]
        private Dictionary<string, Achievement_DbRow> _RowDic;
        [System.NonSerialized]
        private List<Achievement_DbRow> _Rows;

        public List<Achievement_DbRow> Rows
        {
            get
            {
                Build();
                return _Rows;
            }
        }

        public Achievement_DbRow GetRow(string rowString)
        {
            Build();
            return Google2uData.Find(_RowDic, rowString);
        }

        private void Build()
        {
            if (_RowDic != null) return;
            _RowDic = new Dictionary<string, Achievement_DbRow>();
            _Rows = new List<Achievement_DbRow>();
            foreach (string[] c in Google2uData.Read("Achievement_Db"))
            {
                Achievement_DbRow row = new Achievement_DbRow(c[0], c[1], c[2], c[3]);
                _Rows.Add(row);
                _RowDic[c[0].Trim()] = row;
            }
        }
    }
}
