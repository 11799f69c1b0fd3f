/*
 * Implements Unity IAP's IStoreController and IInAppStore as a StaticBehaviour reporting
 * StaticType.InAppStore. It exposes a product collection and the controller's purchase,
 * confirmation and fetch entry points, none of which keeps state between calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityEngine.Analytics;

namespace CyreLor.Purchasing
{
    public class InAppStore : StaticBehaviour, IStoreController, IInAppStore
    {
        /// <summary>
        /// Starts as null, so callers reading products must handle a null collection.
        /// </summary>
        private ProductCollection productsCollection = null;

        public ProductCollection products
        {
            get
            {
                return productsCollection;
            }
        }
        /// <summary>
        /// Constant value, so every instance reports the same static type.
        /// </summary>
        public override StaticType StaticType
        {
            get
            {
                return StaticType.InAppStore;
            }
        }
        public void ConfirmPendingPurchase(Product product)
        {
        }

        public void FetchAdditionalProducts(HashSet<ProductDefinition> products, Action successCallback, Action<InitializationFailureReason> failCallback)
        {
        }

        public void InitiatePurchase(string productId)
        {
        }

        public void InitiatePurchase(Product product)
        {
        }

        public void InitiatePurchase(string productId, string payload)
        {
        }

        public void InitiatePurchase(Product product, string payload)
        {
        }
    }
}
