/*
 * Shows a nut-priced gear entry by copying cost, title and description from its effect mod; an
 * entry without an effect mod keeps only the base setup.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

using ObleDor.Core.UI;

public class StoreItemDisplay : BaseStoreItemDisplay {

	[SerializeField] private TextMeshProUGUI costField;

	public override void Setup(StoreMenu storeMenu, StorePurchaseData purchaseData){
		base.Setup(storeMenu, purchaseData);

		if(null != purchaseData.effectMod){
			Display(purchaseData.effectMod);
		}
	}

	private void Display(GamePlayEffectMod effectMod){
		// N0 adds group separators, so 1500 shows as "1,500" under English formatting.
		costField.text = string.Format("{0:N0}", effectMod.Costs);
		titleField.text = effectMod.Title;
		descriptionField.text = effectMod.Description;
	}
}
