// Stand-in for Unity's yield instructions: YieldInstruction, WaitForSeconds, WaitForEndOfFrame, Coroutine and AsyncOperation.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_Name;
        internal bool m_Done;
        internal object m_Wait;
        internal int m_ReadyFrame;
        internal double m_ReadyTime;
        internal bool m_EndOfFrame;

        internal Coroutine() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        bool m_Done;

        internal AsyncOperation() { }

        public bool isDone { get { return m_Done; } }
        /// <summary>
        /// Reports 0.9 until done, with no gradual rise from zero as in Unity.
        /// </summary>
        public float progress { get { return m_Done ? 1f : 0.9f; } }

        internal void Complete() { m_Done = true; }
    }
}
