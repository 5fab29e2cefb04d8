// Stand-in for UnityEngine.AndroidJavaClass/AndroidJavaObject: the SDK's Java side. Every call is
// logged. Calls that return a string answer from Args (the launcher's settings), or "". The
// activity's billing and popup calls answer as the SDK's Java side does, through
// UnitySendMessage(UnityObject, UnityMethod, ...) delivered on the next frame: `pay` answers that
// the payment was cancelled (unpaid) unless a test has set AnswerPaid; a shown popup
// (`zennebexShow`, `zennebexPU`) answers that the player closed it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        const string Activity = "com.unity3d.player.UnityPlayer.currentActivity";

        /// <summary>The launcher's settings that the activity's string calls (androidArgs) return.</summary>
        public static readonly Dictionary<string, string> Args = new Dictionary<string, string>();
        /// <summary>The GameObject and method the Java side sends its answers to.</summary>
        public static string UnityObject = "Client", UnityMethod = "AndroidCallBack";
        /// <summary>Only a test sets this: the next payments answer paid instead of cancelled.</summary>
        public static bool AnswerPaid;

        readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Debug.Log("[Java] new " + className + "(" + string.Join(", ", args) + ")");
        }
        internal AndroidJavaObject(string className, bool quiet) { this.className = className; }

        public T GetStatic<T>(string fieldName)
        {
            Debug.Log("[Java] " + className + "." + fieldName);
            return Answer<T>(className + "." + fieldName, fieldName, new object[0]);
        }
        public T CallStatic<T>(string methodName, params object[] args) { return Call<T>(methodName, args); }
        public void Call(string methodName, params object[] args) { Call<object>(methodName, args); }
        public T Call<T>(string methodName, params object[] args)
        {
            Debug.Log("[Java] " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
            if (className == Activity) Reply(methodName, args);
            return Answer<T>(className, methodName, args);
        }

        static T Answer<T>(string objectClass, string name, object[] args)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(objectClass, true);
            if (typeof(T) != typeof(string)) return default(T);
            string value;
            return (T)(object)(args.Length > 0 && Args.TryGetValue(Convert.ToString(args[0]), out value) ? value : "");
        }

        static void Reply(string method, object[] args)
        {
            string answer = null;
            if (method == "pay") answer = "pay|" + args[0] + (AnswerPaid ? "|1|0|test|0" : "|0|0|none|cancel");
            else if (method == "zennebexShow" || method == "zennebexPU") answer = "ui_push|2|" + string.Join("_", args);
            if (answer == null) return;
            EngineHost.Post(() =>
            {
                GameObject target = GameObject.Find(UnityObject);
                if (target != null) target.SendMessage(UnityMethod, answer);
            });
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { Debug.Log("[Java] class " + className); }
    }
}
