/*
 * Tracks the booster selection in progress: six slots, a selected count shown as "count/6", the
 * running cost, and a preview balance that drops and rises as items are picked. ShopItemBooster
 * drives it through updateWithItem, and SelectedBoosterConfirm later reads the slots and the
 * total.
 */
using UnityEngine;

public class SelectedBoosterManager : MonoBehaviour
{
	/// <summary>
	/// Preview balance, which Start copies from the stored coins. Changes here do not touch
	/// playerData.
	/// </summary>
	public int usersCurrentVolt;
	public UILabel header;

	public int currentCount = 0;
	public int currentTotalCosts = 0;

	/// <summary>
	/// Null marks a free slot.
	/// </summary>
	public ShopItemType[] items = new ShopItemType[6] {ShopItemType.Null, ShopItemType.Null, ShopItemType.Null, ShopItemType.Null, ShopItemType.Null, ShopItemType.Null};
	
	// Use this for initialization
	void Start () 
	{
		this.header.text = this.currentCount + "/6";
		this.usersCurrentVolt = PlayerDataManager.Instance.playerData.coins;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}


	public void updateWithItem(bool isAdd, ShopItemType item, int cost)
	{
		this.updateBoosterHeaderText(isAdd);
		this.toggleItem(item);

		if(isAdd)
		{
			this.currentTotalCosts += cost;
			this.usersCurrentVolt -= cost;
		}
		else
		{
			this.currentTotalCosts -= cost;
			this.usersCurrentVolt += cost;
		}

		// Floors the preview balance at 0.
		if(this.usersCurrentVolt < 0)
		{
			this.usersCurrentVolt = 0;
		}
	}

	public void updateBoosterHeaderText(bool isIncrement)
	{
		if(isIncrement)
		{
			this.currentCount ++;
		}
		else
		{
			this.currentCount --;
		}

		if(this.currentCount < 0)
		{
			this.currentCount = 0;
		}

		this.header.text = this.currentCount + "/6";
	}

	/// <summary>
	/// Clears the slot holding itemType, or else fills the first Null slot. Example: for slots
	/// [Time, Null, Combo, Null, Null, Null], adding Headstart fills index 1. With no free slot the
	/// item is not stored, so callers check currentCount first.
	/// </summary>
	public void toggleItem(ShopItemType itemType)
	{
		int existingItemIndex = -1;
		for(int i=0; i<this.items.Length; i++)
		{
			if(this.items[i] == itemType)
			{
				existingItemIndex = i;
				break;
			}
		}

		if(existingItemIndex != -1)
		{
			this.items[existingItemIndex] = ShopItemType.Null;
		}
		else
		{
			for(int i=0; i<this.items.Length; i++)
			{
				if(items[i] == ShopItemType.Null)
				{
					items[i] = itemType;
					break;
				}
			}
		}
	}

	public ShopItemType[] getCurrentSelection()
	{
		// Returns the array itself, not a copy.
		return this.items;
	}

	public int getCurrentTotalCosts()
	{
		return this.currentTotalCosts;
	}
}
