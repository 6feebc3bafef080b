// Stand-in for the app store that Purchaser buys through. No money changes hands here: every
// purchase fails unpaid, unless a test's own call sets pays.
using System;
using UnityEngine;

namespace Store
{
    public static class AppStore
    {
        public static bool pays;

        public static void Buy(string productId, Action<bool> onResult)
        {
            Debug.Log("AppStore " + productId + (pays ? ": paid" : ": failed, unpaid"));
            onResult(pays);
        }
    }
}
