// Stand-in for the mobile in-app store (billing SDK): every purchase answers unpaid unless a test's own call makes the next one paid.
using System;
using UnityEngine;

namespace Billing
{
    public static class Store
    {
        private static bool nextPurchasePaid;

        static Store()
        {
            Engine.Resetting += () => nextPurchasePaid = false;
        }

        /// <summary>
        /// Makes only the next purchase answer paid.
        /// </summary>
        public static void MakeNextPurchasePaid()
        {
            nextPurchasePaid = true;
        }

        /// <summary>
        /// Answers at once: true when paid, false when unpaid.
        /// </summary>
        public static void Purchase(string productId, Action<bool> callback)
        {
            bool paid = nextPurchasePaid;
            nextPurchasePaid = false;
            if (callback != null)
            {
                callback(paid);
            }
        }
    }
}
