/*
 * Fills an in-app purchase store entry from the store product's localized metadata after the base
 * setup, so price, title and description come from the product and not from game data.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

using TMPro;

using ObleDor.Core.UI;

public class StoreIAPPurchaseDisplay : BaseStoreItemDisplay {
	
	[SerializeField] private TextMeshProUGUI costField;

	public override void Setup(StoreMenu storeMenu, StorePurchaseData purchaseData){
		base.Setup(storeMenu, purchaseData);

		PurchaseData pd = purchaseData.purchaseData;
		Product product = pd.ProductData;

		costField.text = product.metadata.localizedPriceString;
		// The title drops one fixed parenthesised suffix if present, while
		// StorePurchaseData.GetTitle still returns the unstripped title.
		titleField.text = product.metadata.localizedTitle.Replace("(Going Nuts 2)", string.Empty);
		descriptionField.text = product.metadata.localizedDescription;
	}
}
