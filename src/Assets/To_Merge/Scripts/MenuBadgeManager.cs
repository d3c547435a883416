/*
 * Maps each MenuBadge.BadgeType to its own alert field in PlayerDataManager's playerData, through
 * one getter switch and one setter switch that must stay in step with the enum. The manager is a
 * singleton that survives scene loads: Instance creates a holder object on first use, and Awake
 * removes any later copy. Neither method calls savePlayerData itself.
 */
using UnityEngine;

public class MenuBadgeManager : MonoBehaviour
{
    private static MenuBadgeManager instance = null;
    public static MenuBadgeManager Instance {
        get {
            // AddComponent runs Awake at once, while instance is still null. The new component
            // therefore registers itself instead of destroying its own object.
            if (instance == null) {
                var obj = new GameObject();
                instance = obj.AddComponent<MenuBadgeManager>();
				obj.name = "singleton_menubadgemanager";
                DontDestroyOnLoad(obj);
            }
            return instance;
        }
    }
    
    void Awake()
	{
		 // Unity's object-to-bool test is true while another manager exists and has not been
		 // destroyed; in that case this copy's whole GameObject is removed.
		 if(instance)
         {
            Destroy(this.gameObject);
            return;
         }
        instance = this;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Returns the stored flag, and MenuBadge treats 0 or below as unseen. A type with no case
	/// returns -1, which also counts as unseen.
	/// </summary>
	public int getBadgeFlag(MenuBadge.BadgeType badge)
	{
		switch(badge)
		{
			case MenuBadge.BadgeType.CashShop:
				{
					return PlayerDataManager.Instance.playerData.alertBadgeCashShop;
				}
			case MenuBadge.BadgeType.Achievements:
				{
					return PlayerDataManager.Instance.playerData.alertBadgeAchievements;
				}
			case MenuBadge.BadgeType.Settings:
				{
					return PlayerDataManager.Instance.playerData.alertBadgeSettings;
				}
			case MenuBadge.BadgeType.CashShopItemLikeGame:
				{
					return PlayerDataManager.Instance.playerData.alertBadgeCashShopItemLikeGame;
				}
			case MenuBadge.BadgeType.CashShopItemRateGame:
				{
					return PlayerDataManager.Instance.playerData.alertBadgeCashShopItemRateGame;
				}
			case MenuBadge.BadgeType.CashShopItemLikeMojo:
				{
					return PlayerDataManager.Instance.playerData.alertBadgeCashShopItemLikeMojo;
				}
			case MenuBadge.BadgeType.CashShopItemFollowMojo:
				{
					return PlayerDataManager.Instance.playerData.alertBadgeCashShopItemFollowMojo;
				}
			case MenuBadge.BadgeType.SettingsHelp:
				{
					return PlayerDataManager.Instance.playerData.alertBadgeSettingsHelp;
				}
		}

		return -1;
	}
	
	/// <summary>
	/// A type with no case is ignored without error.
	/// </summary>
	public void setBadgeFlag(MenuBadge.BadgeType badge, int newValue)
	{
		switch(badge)
		{
			case MenuBadge.BadgeType.CashShop:
				{
					PlayerDataManager.Instance.playerData.alertBadgeCashShop = newValue;
				}
				break;
			case MenuBadge.BadgeType.Achievements:
				{
					PlayerDataManager.Instance.playerData.alertBadgeAchievements = newValue;
				}
				break;
			case MenuBadge.BadgeType.Settings:
				{
					PlayerDataManager.Instance.playerData.alertBadgeSettings = newValue;
				}
				break;
			case MenuBadge.BadgeType.CashShopItemLikeGame:
				{
					PlayerDataManager.Instance.playerData.alertBadgeCashShopItemLikeGame = newValue;
				}
				break;
			case MenuBadge.BadgeType.CashShopItemRateGame:
				{
					PlayerDataManager.Instance.playerData.alertBadgeCashShopItemRateGame = newValue;
				}
				break;
			case MenuBadge.BadgeType.CashShopItemLikeMojo:
				{
					PlayerDataManager.Instance.playerData.alertBadgeCashShopItemLikeMojo = newValue;
				}
				break;
			case MenuBadge.BadgeType.CashShopItemFollowMojo:
				{
					PlayerDataManager.Instance.playerData.alertBadgeCashShopItemFollowMojo = newValue;
				}
				break;
			case MenuBadge.BadgeType.SettingsHelp:
				{
					PlayerDataManager.Instance.playerData.alertBadgeSettingsHelp = newValue;
				}
				break;
		}
	}
}
