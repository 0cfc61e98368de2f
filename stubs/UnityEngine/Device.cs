// Stand-in for the device side: Android's Java bridge (each call is printed and answers a
// default; a runnable passed in is run at once) and the engine's analytics (events printed).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        protected readonly string _name;
        internal AndroidJavaObject(string name, bool quiet) { _name = name; }
        public AndroidJavaObject(string className, params object[] args) : this(className, true) => Print("new " + className, args);

        static string Describe(object a) => a is AndroidJavaObject j ? j._name : a is AndroidJavaRunnable ? "<runnable>" : a is string s ? "\"" + s + "\"" : Convert.ToString(a);

        void Print(string call, object[] args)
        {
            EngineHost.Print("[Android] " + call + "(" + string.Join(", ", (args ?? new object[0]).Select(Describe)) + ")");
            foreach (var r in (args ?? new object[0]).OfType<AndroidJavaRunnable>()) r();
        }

        T Answer<T>(string member)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(_name + "." + member, true);
            // A string answer is the member name itself, so Call<string>("getPackageName") gives
            // "getPackageName", and answers of other types are their default, where Unity returns
            // the Java value.
            if (typeof(T) == typeof(string)) return (T)(object)member;
            return default(T);
        }

        public void Call(string methodName, params object[] args) => Print(_name + "." + methodName, args);
        public T Call<T>(string methodName, params object[] args) { Print(_name + "." + methodName, args); return Answer<T>(methodName); }
        public T CallStatic<T>(string methodName, params object[] args) { Print(_name + "." + methodName, args); return Answer<T>(methodName); }
        public T GetStatic<T>(string fieldName) => Answer<T>(fieldName);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData = null)
        {
            var data = eventData == null ? "" : string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value));
            EngineHost.Print("[Analytics] " + customEventName + " {" + data + "}");
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult Transaction(string productId, decimal amount, string currency)
        {
            EngineHost.Print("[Analytics] Transaction " + productId + " " + amount + " " + currency);
            return AnalyticsResult.Ok;
        }
    }
}
