/*
 * On confirm, copies the chosen boosters from SelectedBoosterManager into
 * PlayerDataManager.tempSelectedBoosters and charges their total. This is where coins are actually
 * deducted and saved; the selection screen only tracks a preview balance.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectedBoosterConfirm : MonoBehaviour
{
	public SelectedBoosterManager boosterSelectionManager;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClick()
	{
		// Reuses the existing dictionary after clearing it, so earlier selections never carry
		// over.
		if(PlayerDataManager.Instance.tempSelectedBoosters == null)
		{
			PlayerDataManager.Instance.tempSelectedBoosters = new Dictionary<ShopItemType, bool>();
		}
		else
		{
			PlayerDataManager.Instance.tempSelectedBoosters.Clear();
		}

		var currentSelection = this.boosterSelectionManager.getCurrentSelection();
		for(int i=0; i<currentSelection.Length; i++)
		{
			// Empty slots hold Null and are skipped, and ContainsKey keeps a repeated type from
			// making Add throw.
			if(currentSelection[i] != ShopItemType.Null && !PlayerDataManager.Instance.tempSelectedBoosters.ContainsKey(currentSelection[i]))
			{
				PlayerDataManager.Instance.tempSelectedBoosters.Add(currentSelection[i], true);
			}
		}

		// Deduct volts from player
		PlayerDataManager.Instance.playerData.coins -= this.boosterSelectionManager.getCurrentTotalCosts();
		PlayerDataManager.Instance.savePlayerData();
	}
}
