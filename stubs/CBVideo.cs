// Stand-in for the second ad network's SDK, the one AdMaster's "CB" names stand for: a rewarded
// video is cached for a location, is then ready, and showing it uses it up and reports its
// completion through didComplete, unless a test sets completes to false.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CBAds
{
    public static class CBVideo
    {
        public static event Action<string> didComplete;
        public static bool completes = true;
        static readonly HashSet<string> cached = new HashSet<string>();

        public static void Cache(string location)
        {
            cached.Add(location);
        }

        public static bool IsReady(string location) => cached.Contains(location);

        public static void Show(string location)
        {
            if (cached.Remove(location))
            {
                Debug.Log("CB rewarded video " + location + (completes ? ": completed" : ": closed early"));
                if (completes)
                {
                    didComplete?.Invoke(location);
                }
            }
        }

        internal static void Reset()
        {
            didComplete = null;
            completes = true;
            cached.Clear();
        }
    }
}
