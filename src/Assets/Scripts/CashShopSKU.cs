/*
 * Maps shop item types to store product identifiers.
 */
using UnityEngine;

public class CashShopSKU {

	public enum CashShopItemType {
		VoltBundle1, VoltBundle2, VoltBundle3, VoltBooster1, DailyVoltsDispatcher
	};

	public static string[] CashShopSKUIdentifier = {
		"3000_coin_bundle",
		"10000_coin_bundle",
		"40000_coin_bundle",
		"triple_coin_booster",
		"daily_coin_bonus"
	};

	public static string getIdentifier(CashShopItemType item) {
		// The array order must match the enum: VoltBooster1 is 3, which gives the fourth entry.
		return CashShopSKUIdentifier[(int)item];
	}
}
