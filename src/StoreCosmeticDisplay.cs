/*
 * Store cell for a character skin. Setup shows the cost and a nut icon only while the skin is
 * unowned, and marks the cell matching the current skin as worn. Clicking an owned skin wears it,
 * clicking an unowned one starts a purchase, and Refresh after a purchase wears the skin at once.
 * A static field tracks the worn cell, so wearing another skin clears the old indicator.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class StoreCosmeticDisplay : BaseStoreItemDisplay
{
    [SerializeField] private TextMeshProUGUI costField = null;
    [SerializeField] private GameObject wearingIndicator = null;
    [SerializeField] private GameObject nutDisplay = null;

    /// <summary>
    /// Shared by all cosmetic cells, so only one cell shows the wearing indicator at a time.
    /// </summary>
    private static StoreCosmeticDisplay wearingDisplay = null;

    private bool owned = false;
    private bool wearing = false;
    
    public override void Setup(StoreMenu storeMenu, StorePurchaseData purchaseData)
    {
        base.Setup(storeMenu, purchaseData);

        CharacterSkin skin = purchaseData.skin;

        owned = purchaseData.IsPurchased();
        wearing = skin == ObleDor.Core.Data.Singleton<GameManager>.Instance.CurrentCharacterSkin;

        costField.enabled = (false == owned);
        // The nut icon appears only for unowned skins priced in nuts.
        nutDisplay.SetActive((false == owned) && PurchaseType.Nuts == skin.PurchaseType);
        
        costField.text = string.Format ("{0:N0}", skin.Cost);
        titleField.text = skin.SkinName;

        if (wearing)
        {
            wearingDisplay = this;
        }

        if(null != wearingIndicator)
            wearingIndicator.SetActive(wearing);

        // Replaces the base rule and keeps owned skins clickable so they can be worn.
        button.interactable = true;
    }

    public override void OnClick()
    {
        if (owned)
        {
            if (false == wearing)
            {
                Wear();
            }
        }
        else
        {
            storeMenu.StartPurchase (purchaseData);
        }
    }

    public override void Refresh(bool purchaseMade)
    {
        if(purchaseMade)
        {
            owned = true;
            costField.enabled = (false == owned);
            nutDisplay.SetActive((false == owned) && PurchaseType.Nuts == purchaseData.skin.PurchaseType);

            Wear();
        }
    }

    private void Wear()
    {
        // Changes the skin, refreshes the menu's player model and saves before updating the
        // indicators.
        ObleDor.Core.Data.Singleton<GameManager>.Instance.ChangeSkin(purchaseData.skin);
        ObleDor.Core.Data.Singleton<MainMenuScene>.Instance.PlayerManager.Refresh();
        ObleDor.Core.Data.Singleton<GameManager>.Instance.SaveData();

        if (null != wearingDisplay)
        {
            // Clears the previously worn cell, which may be this one; this cell is then set as
            // worn below.
            wearingDisplay.wearing = false;
            if (null !=wearingDisplay.wearingIndicator)
            {
                wearingDisplay.wearingIndicator.SetActive (false);
            }
        }
        wearingDisplay = this;

        wearing = true;

        if(null != wearingIndicator)
            wearingIndicator.SetActive(true);
        
        owned = true;
        costField.enabled = false;
        nutDisplay.SetActive(false);
    }
}
