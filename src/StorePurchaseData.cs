/*
 * Wraps one store offer whose source is an effect mod, an IAP product, a boost or a skin. Each
 * constructor sets exactly one of the four source fields and leaves the rest null. Every query
 * method branches on which one is non-null to return the cost, title, unlock key, ownership,
 * availability or icon path. The display field is not set by any constructor.
 */
using UnityEngine;
using UnityEngine.Purchasing;

using ObleDor.Core.Data;

public class StorePurchaseData {

	public GamePlayEffectMod effectMod;
	public PurchaseData purchaseData;
	public StoreMenu.BoostItem boostItem;
	public CharacterSkin skin;

	/// <summary>
	/// The display showing this offer; DoNutPurchase refreshes it after a skin purchase.
	/// </summary>
	public BaseStoreItemDisplay display;

	public StorePurchaseData(GamePlayEffectMod effectMod){
		this.effectMod = effectMod;
		this.purchaseData = null;
		this.boostItem = null;
		this.skin = null;
	}

	public StorePurchaseData(PurchaseData purchaseData){
		this.effectMod = null;
		this.purchaseData = purchaseData;
		this.boostItem = null;
		this.skin = null;
	}

	public StorePurchaseData(StoreMenu.BoostItem boostItem){
		this.effectMod = null;
		this.purchaseData = null;
		this.boostItem = boostItem;
		this.skin = null;
	}

	public StorePurchaseData(CharacterSkin skin){
		this.effectMod = null;
		this.purchaseData = null;
		this.boostItem = null;
		this.skin = skin;
	}

	/// <summary>
	/// IAP products never use nuts, and skins use them only when their PurchaseType is Nuts; effect
	/// mods, boosts and an instance with no source report true.
	/// </summary>
	public bool UsesNuts(){
		if(null != purchaseData){ return false; }
		if(null != skin){
			return PurchaseType.Nuts == skin.PurchaseType;
		}
		return true;
	}

	/// <summary>
	/// Returns -1 when there is no nut price: IAP products, non-nut skins, or no source at all.
	/// </summary>
	public int GetNutCost(){
		if(null != effectMod){
			return effectMod.Costs;
		}
		if(null != boostItem){
			return boostItem.Cost;
		}
		if(null != skin && skin.PurchaseType == PurchaseType.Nuts){
			return skin.Cost;
		}
		return -1;
	}

	public string GetTitle(){
		if(null != effectMod){
			return effectMod.Title;
		}
		if(null != purchaseData){
			return purchaseData.ProductData.metadata.localizedTitle;
		}
		if(null != boostItem){
			return boostItem.Title;
		}
		if(null != skin){ return skin.SkinName; }
		return string.Empty;
	}

	/// <summary>
	/// Empty for IAP products and boosts, which are not recorded as unlocks.
	/// </summary>
	public string GetUnlockKey(){
		if(null != effectMod){
			return effectMod.Guid;
		}
		if(null != skin){
			return skin.SkinId;
		}
		return string.Empty;
	}

	/// <summary>
	/// Effect mods always report false. IAP products count as purchased only for a non-consumable
	/// nut doubler the player owns, boosts count when held, and skins count once unlocked.
	/// </summary>
	public bool IsPurchased(){
		bool purchased = false;
		if(null != purchaseData){
			if(purchaseData.ProductType == ProductType.NonConsumable){
				if(purchaseData.Type == PurchaseDataType.NutDoubler){
					purchased = GameManager.Instance.PlayerData.HasNutDoubler;
				}
			}
		}

		if(null != boostItem){
			purchased = GameManager.Instance.Boosts.Contains(boostItem.EffectName);
		}

		if(null != skin){
			purchased = GameManager.Instance.PlayerData.HasUnlock(skin.SkinId);
		}

		return purchased;
	}

	/// <summary>
	/// Only IAP products and skins can be unavailable, and a skin becomes unavailable once it is
	/// unlocked.
	/// </summary>
	public bool IsAvailable(){
		bool available = true;
		if(null != purchaseData){
			available = purchaseData.Available;
		}

		if(null != skin){
			available = !GameManager.Instance.PlayerData.HasUnlock(skin.SkinId);
		}

		return available;
	}

	public string GetSpritePath(){
		if(null != effectMod){
			return effectMod.SpritePath;
		}
		if(null != purchaseData){
			return purchaseData.SpritePath;
		}
		if(null != boostItem){
			return boostItem.SpritePath;
		}
		if(null != skin){
			return skin.IconPath;
		}
		return string.Empty;
	}

}
