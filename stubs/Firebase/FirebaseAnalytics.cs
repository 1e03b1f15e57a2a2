// Stand-in for Firebase Analytics (Firebase.Analytics): nothing is sent; each event is written to
// the log with its parameters.
namespace Firebase.Analytics
{
    /// <summary>
    /// This stub only accepts a string value, unlike the real Firebase Parameter, which also takes
    /// long and double values.
    /// </summary>
    public class Parameter
    {
        internal string text;
        public Parameter(string name, string value) { text = name + "=" + value; }
    }

    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) { Write(name, ""); }
        public static void LogEvent(string name, string parameterName, string parameterValue) { Write(name, " " + parameterName + "=" + parameterValue); }
        public static void LogEvent(string name, string parameterName, long parameterValue) { Write(name, " " + parameterName + "=" + parameterValue); }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            string s = "";
            foreach (Parameter p in parameters) s += " " + p.text;
            Write(name, s);
        }

        static void Write(string name, string parameters) { UnityEngine.Debug.Log("Firebase stand-in: event " + name + parameters); }
    }
}
