/*
 * Puts a notification badge icon on a menu element until the player clicks it. The shown state is
 * a per-type flag that is read and written through MenuBadgeManager: a flag of 0 or less shows the
 * badge, and a click removes the icon and stores 1.
 */
using UnityEngine;

public class MenuBadge : MonoBehaviour
{
	public enum BadgeType {
		CashShop,
		Achievements,
		Settings,
		CashShopItemLikeGame,
		CashShopItemRateGame,
		CashShopItemLikeMojo,
		CashShopItemFollowMojo,
		SettingsHelp
	}
	
	public BadgeType badgeType; 
	public Transform parentNode; 
	public Vector2 iconOffset = Vector2.zero;
	
	private GameObject badgeObj;
	
	// Use this for initialization
	void Start ()
	{
		// Without a parent set in the inspector, the icon attaches to this object.
		if(this.parentNode == null)
		{
			this.parentNode = this.gameObject.transform;
		}

		this.show();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void show()
	{
		if(MenuBadgeManager.Instance.getBadgeFlag(badgeType) <= 0)
		{
			this.createBadgeIcon();
		}
	}
	
	private void createBadgeIcon()
	{
		this.badgeObj = GameHelper.Instance.createGameObjectPrefab(
			"Prefabs/Classic/MenuBadge", 
		    this.parentNode
		    );
		     
		this.badgeObj.transform.localScale = Vector3.one;
		// The icon sits at iconOffset relative to parentNode, with z forced to 0 and scale reset
		// to one.
		this.badgeObj.transform.localPosition = new Vector3(
			this.iconOffset.x,
			this.iconOffset.y,
			0
		);
	}
	
	public void removeBadgeIcon()
	{
		Destroy(this.badgeObj);
	}
	
	public void OnClick()
	{
		this.removeBadgeIcon();
		MenuBadgeManager.Instance.setBadgeFlag(this.badgeType, 1);
	}
}
