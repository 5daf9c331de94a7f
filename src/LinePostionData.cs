using UnityEngine;

namespace MNData
{
    /// <summary>
    /// The two ends of the guide line that MainUIMgr.AutoSetLine follows.
    /// </summary>
    public class LinePostionData
    {
        public Transform _To;
        public Transform _From;
    }
}
