// Stand-in for Stan's Assets Google Analytics (SA.Analytics.Google): tracking and event hits are logged.
using UnityEngine;

namespace SA.Analytics.Google
{
    public static class Manager
    {
        static readonly Client _Client = new Client();

        public static Client Client
        {
            get { return _Client; }
        }

        public static void StartTracking()
        {
            Debug.Log("[Analytics] tracking started");
        }
    }

    public class Client
    {
        public void SendEventHit(string category, string action, string label = "", int val = -1, bool trackLevelName = false)
        {
            Debug.Log("[Analytics] event " + category + " / " + action + " / " + label + " / " + val);
        }
    }
}
