// Stand-in for Unity's Android Java bridge (the engine is not rebuilt): calls are recorded for the host and answer defaults.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            if (GetType() == typeof(AndroidJavaObject)) Record("new", args);
        }
        protected void Record(string what, object[] args) =>
            EngineHost.AndroidCalls.Add(className + "." + what + "(" + string.Join(", ", args ?? new object[0]) + ")");
        /// <summary>
        /// Java calls answer this instead of a Java result: a fresh stub object when T is
        /// AndroidJavaObject, else the type's default; Unity returns what the Java side gives.
        /// </summary>
        static T Default<T>(string name) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name, null) : default;
        public void Call(string methodName, params object[] args) => Record(methodName, args);
        public T Call<T>(string methodName, params object[] args) { Record(methodName, args); return Default<T>(className + "." + methodName); }
        public void CallStatic(string methodName, params object[] args) => Record(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) { Record(methodName, args); return Default<T>(className + "." + methodName); }
        public T Get<T>(string fieldName) { Record(fieldName, null); return Default<T>(className + "." + fieldName); }
        public void Set<T>(string fieldName, T val) => Record(fieldName + "=", new object[] { val });
        public T GetStatic<T>(string fieldName) { Record(fieldName, null); return Default<T>(className + "." + fieldName); }
        public void SetStatic<T>(string fieldName, T val) => Record(fieldName + "=", new object[] { val });
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
