namespace MNData
{
    /// <summary>
    /// One battle log line, handed to MainUIMgr.StartLog.
    /// </summary>
    public class LogData
    {
        public MyLogType LogType;
        public string Text;
    }
}
