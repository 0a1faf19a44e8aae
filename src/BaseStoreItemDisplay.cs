/*
 * Shared base for store item cells. Setup stores the menu and purchase record, links the record
 * back to this cell, sets the button and the purchased marker from the purchase state, and loads
 * the item sprite through a SpriteHolder that OnDestroy unloads. OnClick passes the record to
 * StoreMenu.StartPurchase, and subclasses override Setup, OnClick and Refresh to add their own
 * fields.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public abstract class BaseStoreItemDisplay : MonoBehaviour
{
	[SerializeField] protected TextMeshProUGUI titleField = null;
	[SerializeField] protected TextMeshProUGUI descriptionField = null;
    [SerializeField] protected Image spriteImage = null;
    [SerializeField] protected Button button = null;
    [SerializeField] protected GameObject purchasedDisplay = null;

    protected StoreMenu storeMenu;
    protected StorePurchaseData purchaseData;
    protected SpriteHolder spriteHolder;
    
    /// <summary>
    /// Releases the sprite loaded in Setup; the holder exists only if Setup ran with a record and a
    /// sprite image.
    /// </summary>
    void OnDestroy()
    {
    	if(null != spriteHolder)
        {
            spriteHolder.Unload();
        }
    }

    public virtual void Setup(StoreMenu storeMenu, StorePurchaseData purchaseData)
    {        
        bool purchasable = true;
        
        this.storeMenu = storeMenu;
        this.purchaseData = purchaseData;

        if(null != purchaseData)
        {
            // The back-reference lets code that holds only the record reach its cell.
            this.purchaseData.display = this;

            // The button is enabled only when the item is not yet purchased and IsAvailable
            // returns true.
            button.interactable = (false == purchaseData.IsPurchased()) && purchasable == purchaseData.IsAvailable();

            if (null != purchasedDisplay)
            {
                purchasedDisplay.SetActive(purchaseData.IsPurchased());
            }

            if(null != spriteImage)
            {
                // The holder is reused across repeated Setup calls, so a new path loads into the
                // same instance.
                if(null == spriteHolder)
                {
                    spriteHolder = new SpriteHolder();                
                }

                spriteHolder.Load(purchaseData.GetSpritePath());
                spriteImage.sprite = spriteHolder.Sprite;
                // Hides the Image when loading gave no sprite.
                spriteImage.enabled = (null != spriteImage.sprite);
            }
        }
    }
    
    public virtual void OnClick()
    {
        storeMenu.StartPurchase(purchaseData);
    }

    public virtual void Refresh(bool purchaseMade)
    {
    }
}
