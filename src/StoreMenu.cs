/*
 * Runs the store screen. On open it caches player data, shows the wallet, subscribes to purchase
 * events and builds the starting tab. Each tab is rebuilt from scratch by clearing all five
 * content populators and filling one of them. Nut purchases go through a confirmation popup, and
 * the chosen item waits in currentPurchaseItem until the confirm or cancel callback consumes it.
 * In-app purchases are handed to the purchase controller and finish through PurchaseEvent, while
 * the CanPurchase methods repeat the tab filters to report whether anything is affordable.
 */
using UnityEngine;
using TMPro;

using ObleDor.Core.Data;
using ObleDor.Core.UI;
using ObleDor.Audio;

public class StoreMenu : UIState {

	/// <summary>
	/// SetTab(string) parses these names, so renaming a member breaks string callers; Invalid means
	/// no tab is built and is used to force rebuilds.
	/// </summary>
	public enum StoreTab {
		Invalid = 0,
		MoreNuts = 1,
		GearUpgrades = 2,
		Cosmetic = 3,
		Consumerable = 4,
	}

	[SerializeField] private CanvasGroupFade fadeIn;
	[SerializeField] private CanvasGroupFade fadeOut;
	/// <summary>
	/// This tab is built on every open, because UiClosed resets currentTab.
	/// </summary>
	[SerializeField] private StoreTab startTab = StoreTab.MoreNuts;
	/// <summary>
	/// Seconds between starting the close animation and loading the main menu state.
	/// </summary>
	[SerializeField] private float transitionDelay = 0.5f;
	[SerializeField] private TextMeshProUGUI walletAmountText;
	[SerializeField] private UnityEngine.UI.ScrollRect scrollRect;

	[SerializeField] private Animator panelAnimator;

	#region Gear/Upgrades

	/// <summary>
	/// Sets which effects appear on the gear tab and in what order; an effect that is not listed is
	/// neither shown nor counted by CanPurchaseGear.
	/// </summary>
	[SerializeField] private string[] gearUpgradeOrder = new string[]{
		"speedBoost",
		"magnet",
		"crashHelmet",
		"midasNut"
	};

	[Header("Gear/Upgrades")]
	[SerializeField] private ContentPopulator storeItemDisplayPopulator;

	/// <summary>
	/// DoPurchaseReplacements fills in {name} and {cost}.
	/// </summary>
	[SerializeField] private string purchaseConfirmationTitle = "Purchase {name}?";
	[SerializeField] private string purchaseConfirmationDescription = "Are you sure you want to purchase {name} for {cost}?";
	[SerializeField] private string purchaseConfirmationOk = "Yes!";
	[SerializeField] private string purchaseConfirmationCancel = "No";

	[SerializeField] private string purchaseDeniedTitle = "Cannot Purchase";
	[SerializeField] private string purchaseDeniedDescription = "You do not have enough nuts to purchase this item";

	#endregion Gear/Upgrades

	#region Ads

	[Header("Ads")]
	[SerializeField] private ContentPopulator adContentPopulator;

	#endregion Ads

	#region IAP

	[Header("IAP")]
	[SerializeField] private ContentPopulator iapContentPopulator;

	#endregion IAP

	#region Boost

	[Header("Boost")]
	[SerializeField] private ContentPopulator boostContentPopulator;
	/// <summary>
	/// Every entry here is shown on the consumable tab and checked by CanPurchaseBoost.
	/// </summary>
	[SerializeField] private BoostItem[] boosts;

	#endregion Boost

	#region Cosmetic

	[Header("Cosmetic")]
	[SerializeField] private ContentPopulator cosmeticContentPopulator;

	#endregion Cosmetic

	#region Audio

	/// <summary>
	/// FormerlySerializedAs on the field below keeps values saved under its old name,
	/// purchaseConfirmationSfx.
	/// </summary>
	[Header("Audio")]
	[UnityEngine.Serialization.FormerlySerializedAs("purchaseConfirmationSfx")]
	[SerializeField] private AudioAsset confirmPurchaseSfx;
	[SerializeField] private AudioAsset purchaseFinishedSfx;
	[SerializeField] private AudioAsset purchaseDeniedSfx;

	[SerializeField] private AudioAsset premiumPurchaseFinishSfx;

	#endregion

	#region FX

	[Header("FX")]
	[SerializeField] private ParticleSystem mainConfetti;

	#endregion FX

	/// <summary>
	/// Starts as Invalid so the first SetTab always builds.
	/// </summary>
	private StoreTab currentTab = StoreTab.Invalid;

	/// <summary>
	/// Holds the item awaiting the confirmation popup's answer: StartPurchaseNutItem sets it,
	/// DoNutPurchase reads it, and every completion or cancel path clears it.
	/// </summary>
	private StorePurchaseData currentPurchaseItem = null;

	/// <summary>
	/// Cached on open; the CanPurchase methods fetch it themselves when they run before the store
	/// has opened.
	/// </summary>
	private PlayerData playerData = null;

	protected override void UiOpened(){

		GameManager.ObjectiveManager.OpenedStore();

		panelAnimator.SetBool("InStore", true);

		playerData = GameManager.PlayerData;
		
		walletAmountText.text = playerData.Nuts.ToString("N0");

		// UiClosed removes this listener, so in-app purchase completions refresh the store only
		// while it is open.
		global::GameManager.EventManager.AddListener<PurchaseEvent>(OnPurchaseComplete);

		SetTab(startTab);
	}
	
	protected override void UiClosed(){
		// Without this reset, reopening on the same tab would hit SetTab's early return and skip
		// rebuilding the content.
		currentTab = StoreTab.Invalid;
		global::GameManager.EventManager.RemoveListener<PurchaseEvent>(OnPurchaseComplete);
	}

	public void Close(){
		panelAnimator.SetBool("InStore", false);
		// Invoke finds ReturnToMainMenu by its name, so renaming that method silently stops the
		// return.
		Invoke("ReturnToMainMenu", transitionDelay);
	}
	
	private void ReturnToMainMenu(){
		StateController.LoadState("mainMenu");
	}
	
	public void Refresh(){
		walletAmountText.text = playerData.Nuts.ToString("N0");

		StoreTab tab = currentTab;//save a copy
		// Clearing currentTab gets past SetTab's same-tab guard, so the current tab is rebuilt
		// with fresh ownership and prices.
		currentTab = StoreTab.Invalid;
		SetTab(tab);
	}

	public void SetTab(string tabName){
		// Enum.Parse is case-sensitive and throws ArgumentException for an unknown name; a numeric
		// string such as "2" maps to GearUpgrades.
		StoreTab tab = (StoreTab)System.Enum.Parse(typeof(StoreTab), tabName);
		
		SetTab(tab);		
	}
	
	public void SetTab(StoreTab tab){
		if(currentTab == tab){ return; }//we're already on that tab

		// Each rebuild scrolls back to the start.
		scrollRect.horizontalNormalizedPosition = 0f;

		storeItemDisplayPopulator.Clear();
		adContentPopulator.Clear();
		iapContentPopulator.Clear();
		boostContentPopulator.Clear();
		cosmeticContentPopulator.Clear();

		currentTab = tab;
		// Invalid, or any value without a case, leaves every list empty.
		switch(currentTab){
			case StoreTab.GearUpgrades:
				PopulateGearUpgrades();
				break;
			
			case StoreTab.MoreNuts:
				PopulateMoreNuts();
				break;

			case StoreTab.Consumerable:
				PopulateBoosts();
				break;
			
			case StoreTab.Cosmetic:
				PopulateCosmetic();
				break;

		}
	}

	#region Gear/Upgrades

	private StoreItemDisplay GetStoreDisplayItem(){
		return storeItemDisplayPopulator.Get<StoreItemDisplay>();
	}

	/// <summary>
	/// For each effect in gearUpgradeOrder, first lists its unlock entry if one exists and isn't
	/// owned. Then it lists every mod of that effect the player doesn't own, skipping mods whose
	/// RequiredUnlock is set but not yet owned, so owned items never appear.
	/// </summary>
	private void PopulateGearUpgrades(){
		GamePlayEffectModList list = GamePlayEffectModList.Instance;
		StoreItemDisplay itemDisplay;

		GamePlayEffectMod mod = null;
		EffectModUnlock effectUnlock = null;
		GamePlayEffectMod[] effectMods = null;
		int i = 0;

		foreach(string effectName in gearUpgradeOrder){
			//check if our effect mod requires an unlock
			if(list.GetUnlockMod(effectName, out effectUnlock)){
				if(!GameManager.PlayerData.HasUnlock(effectUnlock.Guid)){//player hasn't unlocked it yet, show
					itemDisplay = GetStoreDisplayItem();
					itemDisplay.Setup(this, new StorePurchaseData(effectUnlock));
				}
			}
			
			//populate the list
			effectMods = list.GetMods(effectName);
			if(null != effectMods){
				for(i=0; i<effectMods.Length; i++){
					mod = effectMods[i];

					if(!GameManager.PlayerData.HasUnlock(mod.Guid)){
						//check if this mod requires any unlocks
						if(!string.IsNullOrEmpty(mod.RequiredUnlock) && !GameManager.PlayerData.HasUnlock(mod.RequiredUnlock)){
							//it does, so skip it, since this item hasn't been unlocked
							continue;//skip this one
						}

						itemDisplay = GetStoreDisplayItem();
						itemDisplay.Setup(this, new StorePurchaseData(mod));
					}
				}
			}
		}
	}

	/// <summary>
	/// UsesNuts picks the path: effect mods, boosts and nut-priced skins go through the
	/// confirmation popup, and everything else reaches StartIAPPurchase, which acts only when
	/// purchaseData is set.
	/// </summary>
	public void StartPurchase(StorePurchaseData storePurchaseData){
		if(storePurchaseData.UsesNuts()){
			StartPurchaseNutItem(storePurchaseData);
		} else {
			StartIAPPurchase(storePurchaseData);
		}
	}

	private void StartPurchaseNutItem(StorePurchaseData storePurchaseData){
		// With 900 nuts and a cost of 1,000 the denied popup shows and the method stops; exactly
		// 1,000 passes.
		if(playerData.Nuts < storePurchaseData.GetNutCost()){//player doesn't have enough to purchase
			// The denial popup has no callbacks, so currentPurchaseItem is left untouched.
			MainMenuScene.Instance.ConfirmationPopup.AddMessage(purchaseDeniedTitle, purchaseDeniedDescription, 
						ConfirmationPopup.MessageType.Ok, null, null, 
						"Ok", "Cancel");
			AudioManager.PlayAudio(purchaseDeniedSfx);
			return;
		}

		// Stored before the popup opens because the callbacks take no arguments and read the item
		// from this field.
		currentPurchaseItem = storePurchaseData;
		string title = DoPurchaseReplacements(purchaseConfirmationTitle, storePurchaseData);
		string desc = DoPurchaseReplacements(purchaseConfirmationDescription, storePurchaseData);

		MainMenuScene.Instance.ConfirmationPopup.AddMessage(title, desc, ConfirmationPopup.MessageType.OkCancel,
				DoNutPurchase, CancelPurchase,
				purchaseConfirmationOk, purchaseConfirmationCancel);
		AudioManager.PlayAudio(confirmPurchaseSfx);
	}

	/// <summary>
	/// Grants the confirmed item according to its source, then charges the cost, saves, logs an
	/// analytics event and updates the screen; currentPurchaseItem must still be set when this
	/// runs.
	/// </summary>
	private void DoNutPurchase(){
		bool refreshPage = true;
		if(null != currentPurchaseItem.effectMod){
			// Gear becomes owned by storing its Guid as an unlock, which makes
			// PopulateGearUpgrades and CanPurchaseGear skip it afterwards.
			playerData.AddUnlockString(currentPurchaseItem.GetUnlockKey());
			GameManager.ObjectiveManager.ReportPurchase(ObjectiveType.PurchaseUpgrade, currentPurchaseItem.GetNutCost());
			playerData.AddPurchase(PlayerData.PurchaseType.Gear);
		} else if(null != currentPurchaseItem.boostItem){
			// Boosts go into the GameManager's Boosts collection rather than the unlocks, so
			// GetUnlockKey gives an empty key for them in the analytics event below.
			global::GameManager.Instance.Boosts.Add(currentPurchaseItem.boostItem.EffectName);
			GameManager.ObjectiveManager.ReportPurchase(ObjectiveType.PurchaseBoost, currentPurchaseItem.GetNutCost());
			playerData.AddPurchase(PlayerData.PurchaseType.Consumerable);
		} else if(null != currentPurchaseItem.skin){
			playerData.AddUnlockString(currentPurchaseItem.GetUnlockKey());
			// Skins skip the full rebuild; only the wallet text and this item's own display are
			// updated.
			refreshPage = false;
			GameManager.ObjectiveManager.ReportPurchase(ObjectiveType.PurchaseCosmetic, currentPurchaseItem.GetNutCost());
			playerData.AddPurchase(PlayerData.PurchaseType.Cosmetic);
		} else {
			Debug.Log("Unkown purchase type.");
			currentPurchaseItem = null;
			Refresh();

			global::GameManager.EventManager.SendEvent("StoreTutorial.checkAvailability");

			return;
		}

		// The charge comes only after the item is granted, and uses the same cost the confirmation
		// showed.
		playerData.MadePurchase(currentPurchaseItem.GetNutCost());

		GameManager.SaveData();

		string eventName = "storePurchase";
		var eventData = new System.Collections.Generic.Dictionary<string,object>();
		eventData.Add("key", currentPurchaseItem.GetUnlockKey());
		eventData.Add("nuts", currentPurchaseItem.GetNutCost());
		UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventData);

		if(refreshPage){
			Refresh();
		} else {
			walletAmountText.text = playerData.Nuts.ToString("N0");
			// display is read here, so it must already be set on the skin's purchase data; this
			// has to run before the field is cleared below.
			currentPurchaseItem.display.Refresh(true);//cosmetics get special display
		}
		currentPurchaseItem = null;

		// Sent on every completion path so the store tutorial can re-check itself.
		global::GameManager.EventManager.SendEvent("StoreTutorial.checkAvailability");
		AudioManager.PlayAudio(purchaseFinishedSfx);
	}

	private void CancelPurchase(){
		currentPurchaseItem = null;
	}

	/// <summary>
	/// Does nothing without purchase data or when the product is unavailable; success comes back
	/// later as a PurchaseEvent handled by OnPurchaseComplete.
	/// </summary>
	private void StartIAPPurchase(StorePurchaseData storePurchaseData){
		if(null != storePurchaseData.purchaseData){
			if(storePurchaseData.purchaseData.Available){
				GameManager.PurchaseController.BuyProduct(storePurchaseData.purchaseData);
			}
		}
	}

	/// <summary>
	/// Runs for any PurchaseEvent while the store is open: it clears the pending item, rebuilds the
	/// tab, and plays the premium sound and confetti.
	/// </summary>
	private void OnPurchaseComplete(PurchaseEvent purchaseEvent){
		currentPurchaseItem = null;
		Refresh();

		global::GameManager.EventManager.SendEvent("StoreTutorial.checkAvailability");

		AudioManager.PlayAudio(premiumPurchaseFinishSfx);
		mainConfetti.Play(true);
		
	}

	/// <summary>
	/// With a title of Helmet, "Purchase {name}?" becomes "Purchase Helmet?", and a cost of 2500
	/// fills {cost} as "2,500" under English formatting.
	/// </summary>
	private string DoPurchaseReplacements(string str, StorePurchaseData storePurchaseData){
		str = str.Replace("{name}", storePurchaseData.GetTitle());
		str = str.Replace("{cost}", storePurchaseData.GetNutCost().ToString("N0"));
		return str;
	}

	#endregion Gear/Upugrades

	#region More Nuts

	/// <summary>
	/// The ad entry always comes first and gets null purchase data, followed by one entry per item
	/// in the purchase list, in list order.
	/// </summary>
	private void PopulateMoreNuts(){
		StoreItemAdDisplay storeAdDisplay = GetStoreAdDisplayItem();
		storeAdDisplay.Setup(this, null);
		
		foreach(PurchaseData purchaseData in Library<PurchaseList>.Instance.Items){
			StoreIAPPurchaseDisplay display = GetIAPDisplayItem();
			display.Setup(this, new StorePurchaseData(purchaseData));
		}
	}

	private StoreItemAdDisplay GetStoreAdDisplayItem(){
		return adContentPopulator.Get<StoreItemAdDisplay>();
	}

	private StoreIAPPurchaseDisplay GetIAPDisplayItem(){
		return iapContentPopulator.Get<StoreIAPPurchaseDisplay>();
	}

	#endregion More Nuts

	#region Boost/Consumerable

	/// <summary>
	/// Lists every configured boost, including ones the player already holds.
	/// </summary>
	private void PopulateBoosts(){
		for(int i=0; i<boosts.Length; i++){
			BoostItem item = boosts[i];
			StoreBoostDisplay display = GetBoostDisplay();
			display.Setup(this, new StorePurchaseData(item));
		}
	}

	private StoreBoostDisplay GetBoostDisplay(){
		return boostContentPopulator.Get<StoreBoostDisplay>();
	}

	#endregion Boost/Consumable

	#region Cosmetic

	/// <summary>
	/// Lists every skin of the current character, owned or not.
	/// </summary>
	private void PopulateCosmetic(){
		CharacterInfo info = GameManager.CurrentCharacter;
		for(int i=0; i<info.Skins.Length; i++){
			CharacterSkin skin = info.Skins[i];
			StoreCosmeticDisplay display = GetCosmeticDisplay();
			display.Setup(this, new StorePurchaseData(skin));
		}
	}

	private StoreCosmeticDisplay GetCosmeticDisplay(){
		return cosmeticContentPopulator.Get<StoreCosmeticDisplay>();
	}

	#endregion Cosmetic

	/// <summary>
	/// Applies the same filtering as PopulateGearUpgrades and returns true at the first listed,
	/// unowned entry the wallet covers, or false if there is none.
	/// </summary>
	public bool CanPurchaseGear(){
		if(null == playerData){
			playerData = GameManager.PlayerData;
		}

		GamePlayEffectModList list = GamePlayEffectModList.Instance;

		GamePlayEffectMod mod = null;
		EffectModUnlock effectUnlock = null;
		GamePlayEffectMod[] effectMods = null;
		int i = 0;

		foreach(string effectName in gearUpgradeOrder){
			//check if our effect mod requires an unlock
			if(list.GetUnlockMod(effectName, out effectUnlock)){
				if(!GameManager.PlayerData.HasUnlock(effectUnlock.Guid)){//player hasn't unlocked it yet, show
					if(playerData.Nuts >= effectUnlock.Costs){
						return true;
					}
				}
			}
			
			effectMods = list.GetMods(effectName);
			if(null != effectMods){
				for(i=0; i<effectMods.Length; i++){
					mod = effectMods[i];

					if(!GameManager.PlayerData.HasUnlock(mod.Guid)){
						//check if this mod requires any unlocks
						if(!string.IsNullOrEmpty(mod.RequiredUnlock) && !GameManager.PlayerData.HasUnlock(mod.RequiredUnlock)){
							//it does, so skip it, since this item hasn't been unlocked
							continue;//skip this one
						}
						
						if(playerData.Nuts >= mod.Costs){
							return true;
						}
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// True when some unowned skin of the current character costs no more than the wallet; the
	/// check compares Cost whatever the skin's PurchaseType.
	/// </summary>
	public bool CanPurchaseCosmetic(){
		if(null == playerData){
			playerData = GameManager.PlayerData;
		}

		CharacterInfo info = GameManager.CurrentCharacter;
		for(int i=0; i<info.Skins.Length; i++){
			CharacterSkin skin = info.Skins[i];
			if(playerData.Nuts >= skin.Cost
				&& !GameManager.PlayerData.HasUnlock(skin.SkinId)){
				return true;
			}
		}
		return false;
	}

	public bool CanPurchaseBoost(){
		if(null == playerData){
			playerData = GameManager.PlayerData;
		}

		// Once any nuts have been spent this always reports false, so it can only return true
		// before the first nut purchase.
		if(GameManager.PlayerData.totalNutsSpent > 0){
			return false;
		}

		// Otherwise true for the first affordable boost the player doesn't already hold.
		for(int i=0; i<boosts.Length; i++){
			BoostItem item = boosts[i];
			if(playerData.Nuts >= item.Cost
				&& !GameManager.Boosts.Contains(item.EffectName)){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A boost offer set up in the inspector; its fields are filled only through serialization and
	/// are exposed read-only.
	/// </summary>
	[System.Serializable]
	public class BoostItem {
		[SerializeField] private string effectName;
		[SerializeField] private string title;
		[SerializeField] private string description;
		[SerializeField] private string spritePath;
		[SerializeField] private int cost;

		public string EffectName {
			get { return effectName; }
		}
		public string Title {
			get { return title; }
		}
		public string Description {
			get { return description; }
		}
		public string SpritePath {
			get { return spritePath; }
		}
		public int Cost {
			get { return cost; }
		}
	}
}
