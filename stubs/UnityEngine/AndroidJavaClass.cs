// Stand-in for the phone's ad and billing plugins that the game reaches through Unity's
// AndroidJavaClass. They are not rebuilt: each call is written to the log; showKds shows no ad,
// getBlack answers 0 (no video ad, so a retry is immediate), and pay answers unpaid: it never calls
// back, so no purchase completes. Every other call answers the type's default.
using System;

namespace UnityEngine
{
    public class AndroidJavaClass : IDisposable
    {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }

        public void CallStatic(string methodName, params object[] args)
        {
            Debug.Log("[Plugin] " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
        public T CallStatic<T>(string methodName, params object[] args)
        {
            CallStatic(methodName, args);
            return default(T);
        }
        public void Dispose() { }
    }
}
