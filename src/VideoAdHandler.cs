using UnityEngine;

/// <summary>
/// Plays a reward video and, once it is watched, grants what RewardVideoReward names: 1 the skin
/// GameManager.SelectedMaterial, 2 cash, 3 the inventory TempInventoryID.
/// </summary>
public class VideoAdHandler : MonoBehaviour
{
	public static VideoAdHandler instance;

	private void Awake()
	{
		instance = this;
	}

	public void ShowAdvertisement()
	{
		if ((bool)AdsHandler.Instance)
		{
			AdsHandler.Instance.ShowRewardVideo(RewardVideoWatched);
		}
	}

	private void RewardVideoWatched()
	{
		GameManager GM = FindObjectOfType<GameManager>();
		int reward = PlayerPrefs.GetInt("RewardVideoReward");
		if (reward == 1)
		{
			PlayerPrefs.SetInt("VendingMachineSkin_" + GM.SelectedMaterial + "_Unlocked", 1);
			GM.SelectOrUnlockVendingMachineSkin(GM.SelectedMaterial);
		}
		if (reward == 2)
		{
			PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + 100);
			Debug.Log("Cash: " + GM.CentsToString(PlayerPrefs.GetInt("Cash")));
		}
		if (reward == 3)
		{
			int ID = PlayerPrefs.GetInt("TempInventoryID");
			PlayerPrefs.SetInt("Inventory_" + ID + "_Unlocked", 1);
			GM.SelectOrUnlockInventory(ID);
		}
	}
}
