// Stand-in for the Java side of the Android build: the game's activity (ads, Google and T store
// billing, Memoriki sign-in) and Zendevia's AuthManager. It answers as Unity's UnitySendMessage
// does, through GameObject.Find(name).SendMessage(method, arg), on the next frame. Ads do nothing;
// a Google or T store purchase answers unpaid or cancelled, unless a test's own call
// (MarkNextPurchasePaid) says the user paid. Sign-ins answer as a stand-in user of this phone
// (Zendevia's, as the setting ZENDEVIA_SIGNIN says: a user, a guest or an error).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class JavaSide
    {
        internal class Class { public string name; public Class(string n) { name = n; } }
        internal class Activity { }
        internal class AuthManager { }

        static readonly Activity activity = new Activity();
        static readonly Dictionary<string, object> statics = new Dictionary<string, object>();
        static bool nextPaid;

        /// For a test only: the next store purchase answers as paid.
        public static void MarkNextPurchasePaid() { nextPaid = true; }

        /// A stand-in account of this phone, made once and kept with its PlayerPrefs.
        static string Account(string kind)
        {
            string key = "(" + kind + " account)";
            if (!PlayerPrefs.HasKey(key)) PlayerPrefs.SetString(key, SystemInfo.deviceUniqueIdentifier.Substring(0, 10));
            return PlayerPrefs.GetString(key);
        }

        static void Send(string objectName, string method, string arg)
        {
            Engine.Post(() => GameObject.Find(objectName).SendMessage(method, arg));
        }

        internal static object GetStatic(string className, string field)
        {
            if (className == "com/unity3d/player/UnityPlayer" && field == "currentActivity") return activity;
            object v;
            return statics.TryGetValue(className + "." + field, out v) ? v : null;
        }
        internal static void SetStatic(string className, string field, object value) { statics[className + "." + field] = value; }

        internal static object New(string className, object[] args)
        {
            if (className == "kr/co/zendevia/sdk/auth/platforms/unity/AuthManager") return new AuthManager();
            throw new InvalidOperationException("java.lang.ClassNotFoundException: " + className);
        }

        internal static void Call(object target, string method, object[] args)
        {
            if (target is AuthManager && method == "startAuth")
            {
                // What the user does in the SDK's sign-in screen: the setting ZENDEVIA_SIGNIN is
                // "guest" (play as a guest) or "error CODE" (the SDK fails); else the user signs in.
                string choice = Environment.GetEnvironmentVariable("ZENDEVIA_SIGNIN") ?? "";
                if (choice == "guest" || choice.StartsWith("error "))
                {
                    Engine.Print("Zendevia: " + choice);
                    Send((string)args[0], choice == "guest" ? "OnAuthGuest" : "OnError", choice == "guest" ? null : choice.Substring(6));
                    return;
                }
                string json = "{\"SERV_KIND_CD\":\"" + args[1] + "\",\"ACCT_NO\":\"" + Account("zendevia") + "\"}";
                Engine.Print("Zendevia: signed in as account " + Account("zendevia"));
                Send((string)args[0], "OnAuthResult", json);
                return;
            }
            if (!(target is Activity)) return;
            bool paid = nextPaid;
            switch (method)
            {
                case "Buy_INAPP":
                    nextPaid = false;
                    Engine.Print("Google Play: purchase of " + args[0] + (paid ? ": paid" : ": not paid"));
                    if (paid) Send("AndroidManager", "RequestPurchaseResponseSuccess", (string)args[1]);
                    else Send("AndroidManager", "RequestPurchaseResponseFailed", "USER_CANCELED");
                    break;
                case "popPurchaseDlgWrapper":
                    nextPaid = false;
                    Engine.Print("T store: purchase of " + args[0] + (paid ? ": paid" : ": cancelled"));
                    if (paid) Send("AndroidManager", "OnItemPurchaseComplete", null);
                    else Send("AndroidManager", "OnDlgPurchaseCancel", null);
                    break;
                case "MemorikiAuthorize":
                    Engine.Print("Memoriki: signed in as " + Account("memoriki"));
                    Send("AndroidManager", "OnMemorikiAuthorizeComplete", Account("memoriki"));
                    break;
            }
        }
    }
}
