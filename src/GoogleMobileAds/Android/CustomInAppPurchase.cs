/*
 * Wraps a Java purchase object on Android and forwards the product Id read and the resolution
 * report to it as Java method calls by name, holding that object for its whole lifetime.
 */
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Android
{
    internal class CustomInAppPurchase : ICustomInAppPurchase
    {
        private AndroidJavaObject purchase;

        public CustomInAppPurchase(AndroidJavaObject purchase)
        {
            this.purchase = purchase;
        }

        /// Retrieves the purchase product Id.
        public string ProductId
        {
            get
            {
                return purchase.Call<string>("getProductId");
            }
        }

        /// Records the user resolution.
        public void RecordResolution(PurchaseResolutionType resolution)
        {
            // The enum is cast to int so the Java method receives its numeric value rather than a
            // C# enum object.
            purchase.Call("recordResolution", (int) resolution);
        }
    }
}
