// Stands in for the Facebook SDK (Facebook.Unity): plain, each call only logs what it was given.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result);

    public interface IAppInviteResult
    {
    }

    public static class FB
    {
        /// <summary>No app is configured here.</summary>
        public static string AppId
        {
            get { return ""; }
        }

        public static void LogPurchase(float logPurchase, string currency, Dictionary<string, object> parameters)
        {
            Debug.Log("FB.LogPurchase " + logPurchase + " " + currency + Describe(parameters));
        }

        public static void LogAppEvent(string logEvent, float? valueToSum, Dictionary<string, object> parameters)
        {
            Debug.Log("FB.LogAppEvent " + logEvent + " " + valueToSum + Describe(parameters));
        }

        internal static string Describe(Dictionary<string, object> parameters)
        {
            if (parameters == null) return "";
            List<string> parts = new List<string>();
            foreach (KeyValuePair<string, object> e in parameters) parts.Add(e.Key + "=" + e.Value);
            return " {" + string.Join(", ", parts) + "}";
        }

        public static class Mobile
        {
            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl, FacebookDelegate<IAppInviteResult> callback)
            {
                // The callback is dropped in this stub, unlike the Facebook SDK, which calls it
                // with the invite's result.
                Debug.Log("FB.Mobile.AppInvite " + appLinkUrl + " " + previewImageUrl);
            }
        }
    }
}
