/*
 * Sends Unity Analytics custom events and purchase transactions; Instance is set in Start, so it
 * is null for callers before then.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;

public class UnityAnalyticsHandler_CaltaVo : MonoBehaviour
{
    public static UnityAnalyticsHandler_CaltaVo Instance;
    void Start()
    {
        Instance = this;
    }

    public void TrackEvent(String page)
    {
        Analytics.CustomEvent(page);
    }

    public void TrackEvent(String page, int levelNo)
    {
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        // The level number is stored under the event's own name as the key.
        eventData.Add(page, levelNo);
        Analytics.CustomEvent(page, eventData);
    }

    public void TrackPurchase(Product product)
    {
        // Reports the product id with its localized price and ISO currency code from store
        // metadata.
        Analytics.Transaction(product.definition.id, product.metadata.localizedPrice, product.metadata.isoCurrencyCode);
	}

}
