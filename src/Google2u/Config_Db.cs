namespace Google2u
{
    using System.Collections.Generic;

    /// <summary>
    /// Rows of Resources/Tables/Config_Db.tsv, built on the first lookup so that readers in any Awake
    /// find them. Each instance holds its own row objects; an unknown id answers null.
    /// </summary>
    public class Config_Db : Google2uComponentBase
    {
        [System.NonSerialized]
        private Dictionary<string, Config_DbRow> _RowDic;

        public Config_DbRow GetRow(string rowString)
        {
            if (_RowDic == null)
            {
                _RowDic = Google2uData.Load("Config_Db", c => new Config_DbRow(c[0], c[1], c[2], c[3], c[4], c[5], c[6], c[7], c[8], c[9], c[10], c[11], c[12], c[13], c[14], c[15], c[16], c[17], c[18], c[19], c[20], c[21], c[22], c[23], c[24], c[25], c[26], c[27], c[28], c[29], c[30], c[31], c[32], c[33], c[34], c[35], c[36], c[37], c[38], c[39], c[40], c[41]));
            }
            return Google2uData.Find(_RowDic, rowString);
        }
    }
}
