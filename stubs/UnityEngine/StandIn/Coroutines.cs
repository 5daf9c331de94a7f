// Stand-in for Unity's coroutine scheduler and Invoke timers (game time in frames, yields as Unity resumes them).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
    internal static class Coroutines
    {
        static readonly List<Coroutine> s_Running = new List<Coroutine>();
        static readonly List<Invocation> s_Invokes = new List<Invocation>();

        sealed class Invocation
        {
            public MonoBehaviour Owner;
            public MethodInfo Method;
            public double Time;
            public int Frame;
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null || Object.IsNull(owner))
                return null;
            if (!owner.m_GameObject.activeInHierarchy)
            {
                Engine.Log("Error: Coroutine '" + (name ?? routine.GetType().Name) + "' couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.m_Owner = owner;
            co.m_Routine = routine;
            co.m_Name = name;
            s_Running.Add(co);
            Step(co);
            return co;
        }

        internal static Coroutine StartByName(MonoBehaviour owner, string name, object value, bool hasValue)
        {
            MethodInfo m = Engine.MethodLoose(owner.GetType(), name, hasValue ? 1 : 0);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Engine.Log("Error: Coroutine '" + name + "' couldn't be started!");
                return null;
            }
            if (hasValue && m.GetParameters().Length == 0)
            {
                Engine.Log("Error: Failed to call function " + name + " of class " + owner.GetType().Name + ": calling function " + name + " with 1 parameter but the function requires 0.");
                return null;
            }
            object r;
            try
            {
                r = m.Invoke(owner, Engine.Args(m, value));
            }
            catch (Exception e)
            {
                Engine.LogException(e);
                return null;
            }
            return Start(owner, (IEnumerator)r, name);
        }

        internal static void Stop(MonoBehaviour owner, string name)
        {
            foreach (Coroutine co in s_Running)
                if (ReferenceEquals(co.m_Owner, owner) && (name == null || co.m_Name == name))
                    co.m_Done = true;
        }

        static void Step(Coroutine co)
        {
            if (co.m_Done)
                return;
            bool more;
            try
            {
                more = co.m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                Engine.LogException(e);
                more = false;
            }
            if (!more || co.m_Done)
            {
                co.m_Done = true;
                return;
            }
            object y = co.m_Routine.Current;
            co.m_Wait = null;
            co.m_ReadyTime = 0;
            co.m_ReadyFrame = Engine.s_Frame + 1;
            co.m_EndOfFrame = false;
            // Any other yielded value, WaitForFixedUpdate included, resumes on the next frame
            // here, unlike Unity, which resumes a WaitForFixedUpdate right after the next fixed
            // physics step.
            if (y is WaitForSeconds)
                co.m_ReadyTime = Engine.s_Time + ((WaitForSeconds)y).m_Seconds - 1e-6;
            else if (y is WaitForEndOfFrame)
            {
                co.m_EndOfFrame = true;
                co.m_ReadyFrame = Engine.s_EndOfFrame ? Engine.s_Frame + 1 : Engine.s_Frame;
            }
            else if (y is IEnumerator)
                co.m_Wait = Start(co.m_Owner, (IEnumerator)y, null);
            else if (y is Coroutine || y is WWW || y is AsyncOperation)
                co.m_Wait = y;
        }

        static bool Ready(Coroutine co)
        {
            if (Engine.s_Frame < co.m_ReadyFrame || Engine.s_Time < co.m_ReadyTime)
                return false;
            object w = co.m_Wait;
            if (w is Coroutine)
                return ((Coroutine)w).m_Done;
            if (w is WWW)
                return ((WWW)w).isDone;
            if (w is AsyncOperation)
                return ((AsyncOperation)w).isDone;
            return true;
        }

        internal static void Tick(bool endOfFrame)
        {
            foreach (Coroutine co in s_Running.ToArray())
            {
                if (co.m_Done || co.m_EndOfFrame != endOfFrame)
                    continue;
                if (Object.IsNull(co.m_Owner) || !co.m_Owner.m_GameObject.activeInHierarchy)
                {
                    co.m_Done = true;
                    continue;
                }
                if (Ready(co))
                    Step(co);
            }
            s_Running.RemoveAll(c => c.m_Done);
        }

        internal static void Invoke(MonoBehaviour owner, string name, float time)
        {
            MethodInfo m = Engine.Method(owner.GetType(), name, 0);
            if (m == null)
            {
                Engine.Log("Error: Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            s_Invokes.Add(new Invocation { Owner = owner, Method = m, Time = Engine.s_Time + time - 1e-6, Frame = Engine.s_Frame });
        }

        internal static void TickInvokes()
        {
            foreach (Invocation inv in s_Invokes.ToArray())
            {
                if (Object.IsNull(inv.Owner))
                {
                    s_Invokes.Remove(inv);
                    continue;
                }
                if (Engine.s_Time < inv.Time || Engine.s_Frame <= inv.Frame)
                    continue;
                s_Invokes.Remove(inv);
                Engine.Call(inv.Owner, inv.Method, null);
            }
        }

        internal static void Clear()
        {
            foreach (Coroutine co in s_Running)
                co.m_Done = true;
            s_Running.Clear();
            s_Invokes.Clear();
        }
    }
}
