// Stand-in for the analytics SDK (Firebase.Analytics): the screen and each event with its
// parameters are written to Player.log instead of being sent.
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
    public class Parameter
    {
        internal readonly string text;
        public Parameter(string name, string value) { text = name + "=" + value; }
        public Parameter(string name, long value) { text = name + "=" + value; }
    }

    public static class FirebaseAnalytics
    {
        public const string EventSelectContent = "select_content";
        public const string EventEcommercePurchase = "ecommerce_purchase";
        public const string ParameterContentType = "content_type";
        public const string ParameterItemId = "item_id";
        public const string ParameterValue = "value";

        public static void SetCurrentScreen(string screenName, string screenClass) =>
            Debug.Log("analytics screen " + screenName + " (" + screenClass + ")");

        public static void LogEvent(string name, params Parameter[] parameters) =>
            Debug.Log("analytics event " + name + " " + string.Join(", ", parameters.Select(p => p.text)));
    }
}
