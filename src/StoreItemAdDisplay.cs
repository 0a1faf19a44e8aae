/*
 * Store entry that grants nuts for watching a rewarded ad. Setup works out the reward and shows
 * it, and enables the button only when an ad can be shown, polling once a second while it can't.
 * Clicking hands the reward amount to the ad manager. The finish callback rebuilds the store and
 * plays a sound whatever the outcome.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;
using TMPro;

using ObleDor.Core.Data;
using ObleDor.Core.UI;
using ObleDor.Audio;

public class StoreItemAdDisplay : BaseStoreItemDisplay {

	[SerializeField] private int adRewardAmount = 200;
	[SerializeField] private TextMeshProUGUI rewardField;
	[SerializeField] private GameObject nutDoublerDisplay;

	[SerializeField] private AudioAsset watchAdFinishedSfx;

	private int rewardedNuts;

	public override void Setup(StoreMenu storeMenu, StorePurchaseData purchaseData){
		base.Setup(storeMenu, purchaseData);

		button.interactable = WatchAdUtil.CanWatchRewardAd();

		// The reward is recomputed on each Setup, so owning the nut doubler turns the default 200
		// into 400.
		rewardedNuts = adRewardAmount;

		bool x2 = GameManager.Instance.PlayerData.HasNutDoubler;
		if(x2){
			rewardedNuts *= 2;
		}

		rewardField.text = rewardedNuts.ToString("N0");
		if(null != nutDoublerDisplay){
			nutDoublerDisplay.SetActive(x2);
		}

		if(!button.interactable){
			StartCoroutine(RecheckAd());
		}
	}

	private IEnumerator RecheckAd(){
		// The loop ends once an ad becomes available, or earlier if the coroutine stops because
		// the object is deactivated.
		while(!button.interactable){
			yield return new WaitForSeconds(1f);
			button.interactable = WatchAdUtil.CanWatchRewardAd();
		}
	}

	public override void OnClick(){
		GameManager.Instance.AdManager.WatchAd(AdRewardType.Nuts, rewardedNuts, AdFinished);
	}

	/// <summary>
	/// success is ignored; the store is refreshed in every case so the wallet and entries show any
	/// reward.
	/// </summary>
	private void AdFinished(bool success){
		storeMenu.Refresh();
		AudioManager.PlayAudio(watchAdFinishedSfx);
	}

}
