/*
 * Store cell for a boost: after the base setup it fills the title, description and cost from the
 * record's boost item, formatting the cost with group separators and no decimals.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class StoreBoostDisplay : BaseStoreItemDisplay
{
    [SerializeField] private TextMeshProUGUI costField = null;

    public override void Setup(StoreMenu storeMenu, StorePurchaseData purchaseData)
    {
        base.Setup(storeMenu, purchaseData);
        Display(purchaseData.boostItem);
    }

    private void Display (StoreMenu.BoostItem boost)
    {
        titleField.text = boost.Title;
        costField.text = string.Format ("{0:N0}", boost.Cost);
        descriptionField.text = boost.Description;
    }
}
