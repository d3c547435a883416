/*
 * Base for shop entries: holds the item type, price and texts, and caches PlayerDataManager with
 * loaded player data in Start. It leaves toggle, OnClick and transactItem as empty overridable
 * hooks, and transactItem returns false.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour
{
	public ShopItemType item;
	public int cost;
	public string title;
	public string description;

	public UILabel headerLabel;
	public UILabel costLabel;
	
	protected PlayerDataManager pdm;
	
	// Use this for initialization
	virtual public void Start ()
	{
		pdm = PlayerDataManager.Instance;
		pdm.getPlayerData();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	virtual public void toggle(bool toggleVal)
	{
	}

	virtual public void OnClick()
	{
	}

	virtual public bool transactItem()
	{
		return false;
	}
}
