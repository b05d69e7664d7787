// Stand-in for the phone side (AndroidJavaClass/AndroidJavaObject): records each call and answers what a test or the
// host set for that class and method, else the type's default.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        static readonly Dictionary<string, object> sAnswers = new Dictionary<string, object>();

        /// <summary>Every call made, as "class.method(arg, …)".</summary>
        public static readonly List<string> Calls = new List<string>();

        protected readonly string mClass;

        public AndroidJavaObject(string className, params object[] args) { mClass = className; }

        /// <summary>Sets what calls of that class and method answer (the host's or a test's setting).</summary>
        public static void SetAnswer(string className, string method, object value) { sAnswers[className + "." + method] = value; }

        public static void ClearAll()
        {
            sAnswers.Clear();
            Calls.Clear();
        }

        protected T Answer<T>(string method, object[] args)
        {
            lock (Calls) Calls.Add(mClass + "." + method + "(" + string.Join(", ", args) + ")");
            return sAnswers.TryGetValue(mClass + "." + method, out object v) ? (T)v : default(T);
        }

        public void Call(string method, params object[] args) { Answer<object>(method, args); }

        public T Call<T>(string method, params object[] args) { return Answer<T>(method, args); }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public void CallStatic(string method, params object[] args) { Answer<object>(method, args); }

        public T CallStatic<T>(string method, params object[] args) { return Answer<T>(method, args); }

        /// <summary>A static field; an object-typed one with no answer set is a fresh object of the class (e.g. currentActivity).</summary>
        public T GetStatic<T>(string field)
        {
            T v = Answer<T>(field, new object[0]);
            if (v == null && typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(mClass + "." + field);
            return v;
        }
    }
}
