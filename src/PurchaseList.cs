/*
 * An asset, created from the editor's create menu, that holds the catalogue of purchase items and
 * looks them up by product id.
 */
using System.Collections.Generic;
using UnityEngine;
using ObleDor.Core.Data;
[CreateAssetMenu(fileName = "purchaseList", menuName = "Libary/Purchase List")]
public class PurchaseList : Library<PurchaseList>
{
    [SerializeField] private PurchaseData[] items;

    public PurchaseData[] Items { get { return items; } }

    /// <summary>
    /// Scans the items in order and returns the first whose id matches exactly, using a
    /// case-sensitive ordinal comparison. If nothing matches, purchaseData is null and the result
    /// is false.
    /// </summary>
    public bool GetPurchaseData(string productId, out PurchaseData purchaseData)
    {
        for (int i = 0; i < items.Length; i++)
        {
            PurchaseData item = items[i];
            if (item.ProductId.Equals(productId))
            {
                purchaseData = item;
                return true;
            }
        }

        purchaseData = null;
        return false;
    }
}
