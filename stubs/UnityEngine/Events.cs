// Stand-in for the game engine's UnityEvent: persistent calls (target, method name, optional
// argument) that a scene adds as the Inspector would; Instantiate re-points them at the copy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public object argument;
    }

    [Serializable]
    public class UnityEvent
    {
        public List<PersistentCall> calls = new List<PersistentCall>();

        public void AddPersistentCall(Object target, string methodName, object argument = null) =>
            calls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });

        public void Invoke()
        {
            foreach (PersistentCall call in calls.ToArray())
            {
                if (call.target == null)
                    continue;
                object[] args = call.argument == null ? new object[0] : new[] { call.argument };
                MethodInfo method = call.target.GetType().GetMethods().First(m => m.Name == call.methodName && m.GetParameters().Length == args.Length);
                Engine.Call(method, call.target, args);
            }
        }
    }
}
