// Stand-in for NGUI's EventDelegate: a call to a script's method named by string (with its parameters) or to a callback.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public class Parameter
    {
        public UnityEngine.Object obj;
        public Type expectedType = typeof(void);

        public Parameter() { }

        // obj itself, or its GameObject when a component is passed where a GameObject is expected.
        public object value
        {
            get
            {
                if (obj == null) return null;
                Component comp = obj as Component;
                if (comp != null && expectedType == typeof(GameObject)) return comp.gameObject;
                return obj;
            }
        }
    }

    MonoBehaviour mTarget;
    string mMethodName;
    MethodInfo mMethod;
    Callback mCallback;
    Parameter[] mParameters = new Parameter[0];

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
        // The method is looked up on the runtime type and its bases, public or private, as NGUI does.
        for (Type t = target != null ? target.GetType() : null; t != null && mMethod == null; t = t.BaseType)
        {
            foreach (MethodInfo mi in t.GetMethods(Flags | BindingFlags.DeclaredOnly))
            {
                if (mi.Name == methodName) { mMethod = mi; break; }
            }
        }
        if (mMethod == null) return;
        ParameterInfo[] infos = mMethod.GetParameters();
        mParameters = new Parameter[infos.Length];
        for (int i = 0; i < infos.Length; ++i)
        {
            mParameters[i] = new Parameter();
            mParameters[i].expectedType = infos[i].ParameterType;
        }
    }

    public Parameter[] parameters { get { return mParameters; } }

    public bool Execute()
    {
        if (mCallback != null)
        {
            mCallback();
            return true;
        }
        if (mMethod == null || mTarget == null) return false;
        object[] args = null;
        if (mParameters.Length > 0)
        {
            args = new object[mParameters.Length];
            for (int i = 0; i < args.Length; ++i) args[i] = mParameters[i] != null ? mParameters[i].value : null;
        }
        try
        {
            mMethod.Invoke(mTarget, args);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
        return true;
    }

    bool Same(EventDelegate other)
    {
        if (mCallback != null || other.mCallback != null) return mCallback == other.mCallback;
        return ReferenceEquals(mTarget, other.mTarget) && mMethodName == other.mMethodName;
    }

    /// <summary>
    /// Each delegate stays in the list after it runs. NGUI's EventDelegate can be marked oneShot
    /// and is then removed once executed; nothing here has that flag.
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; ++i)
        {
            EventDelegate del = list[i];
            if (del != null) del.Execute();
        }
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev)
    {
        if (list == null || ev == null) return;
        foreach (EventDelegate del in list) if (del != null && del.Same(ev)) return;
        list.Add(ev);
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        EventDelegate ev = new EventDelegate(callback);
        Add(list, ev);
        return ev;
    }
}
