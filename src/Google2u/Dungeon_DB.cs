namespace Google2u
{
    using System.Collections.Generic;

    /// <summary>
    /// Rows of Resources/Tables/Dungeon_DB.tsv, built on the first lookup so that readers in any Awake
    /// find them. Each instance holds its own row objects; an unknown id answers null.
    /// </summary>
    public class Dungeon_DB : Google2uComponentBase
    {
        [System.NonSerialized]
        private Dictionary<string, Dungeon_DBRow> _RowDic;

        public Dungeon_DBRow GetRow(string rowString)
        {
            if (_RowDic == null)
            {
                _RowDic = Google2uData.Load("Dungeon_DB", c => new Dungeon_DBRow(c[0], c[1], c[2], c[3], c[4]));
            }
            return Google2uData.Find(_RowDic, rowString);
        }
    }
}
