/*
 * Describes one playable mage as plain fields: display assets, leaderboard settings, level and
 * unlock state, costs, ability parameters and voice clip names, all filled in by one of the test*
 * setup methods. Costs and ability parameters live in string-keyed dictionaries, so the methods
 * that read them expect keys such as "value", "factor", "requiresMage", "valueBonus" and
 * "amountPerLevel" to have been added by setup. MageManager copies currentLevel and isUnlocked in
 * from the player's saved records, and the cost, reveal and description methods all read
 * currentLevel to scale their results.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * Playable Character
 */
public class GameMage {
	
	/// <summary>
	/// Stays -1 until a setup method assigns the id that MageManager uses as this mage's key in
	/// PlayerDataManager.tempMageLibrary.
	/// </summary>
	public int mageId = -1;
	public string mageName;
	
	/// <summary>
	/// Resource name under Mages/ that MageLoaderGame.loadMage loads the sprite atlas from; the
	/// three sprite names below are looked up inside that atlas.
	/// </summary>
	public string atlas;
	public string spriteNormal;
	public string spriteHappy;
	public string spriteSad;
	
	public MageLeaderboardType leaderboardType = MageLeaderboardType.PRO;
	/// <summary>
	/// Only the PRO setups assign this; the tutorial and amateur setups leave it null.
	/// </summary>
	public string leaderboardIdGPGS = null;
	
	/// <summary>
	/// Setup methods leave this false; MageManager.resyncMageCacheWithCustomData overwrites it from
	/// the saved MageCustomData.
	/// </summary>
	public bool isUnlocked = false;

	/// <summary>
	/// Overwritten from saved data on resync; it scales costToLevelUp, getAbilityDescription and
	/// the reveal check of mages that depend on this one.
	/// </summary>
	public int currentLevel = 1;
	/// <summary>
	/// Upper bound that MageManager.levelUpMage clamps to, and the level at which getNextMageCost
	/// skips this mage.
	/// </summary>
	public int maxLevel = 10;
	
	/// <summary>
	/// Template text whose {VALUE} is replaced with the level-scaled bonus by
	/// getAbilityDescription.
	/// </summary>
	public string abilityDescription;
	
	/// <summary>
	/// Expects "value" and "factor"; costToLevelUp multiplies both by currentLevel.
	/// </summary>
	public Dictionary<string, float> levelCost = new Dictionary<string, float>();
	/// <summary>
	/// Expects "value" (price), "requiresMage" (an id, or -1 for none) and "requiredLevel"; the
	/// values are floats and are cast to int wherever they are read.
	/// </summary>
	public Dictionary<string, float> unlockCost = new Dictionary<string, float>();

	/// <summary>
	/// Maps an ability name to its parameters, all stored as strings; numbers are parsed back with
	/// float.TryParse.
	/// </summary>
	public Dictionary<string, Dictionary<string, string>> ability = new Dictionary<string, Dictionary<string, string>>();
	
	/// <summary>
	/// Clip names that MageLoaderGame.loadAudioClip resolves under Mages/.
	/// </summary>
	public List<string> audioHappy = new List<string>();
	public List<string> audioSad = new List<string>();
	
	/// <summary>
	/// A mage is revealed when it has no prerequisite (requiresMage == -1), or when the required
	/// mage is in the loaded library at requiredLevel or above; for example, id 2 needs mage 1 at
	/// level 3. Returns false while the library is not loaded, and throws KeyNotFoundException if
	/// unlockCost lacks either key.
	/// </summary>
	public virtual bool isRevealCriteriaMet(){
		PlayerDataManager pdm = PlayerDataManager.Instance; 
		if(pdm.tempMageLibrary != null){
			int requiresMage = (int)unlockCost["requiresMage"];
			int requiredLevel = (int)unlockCost["requiredLevel"];
			if(requiresMage == -1){
				return true;
			}else if(pdm.tempMageLibrary.ContainsKey(requiresMage)){
				int checkLevel = pdm.tempMageLibrary[requiresMage].currentLevel;
				if(checkLevel >= requiredLevel){
					return true;
				}else{
					return false;
				}
			}else{
				return false;
			}
		}else{
			return false;
		}
	}
	
	public bool isCharacterUnlocked(){
		return isUnlocked;
	}
	/// <summary>
	/// Throws KeyNotFoundException if setup added no "value"; the float price is truncated to int.
	/// </summary>
	public virtual int costToUnlock(){
		return (int)unlockCost["value"];
	}
	/// <summary>
	/// Price rises linearly with level and is truncated to int; for id 3 at level 3 it is 250 * 2 *
	/// 3 = 1500.
	/// </summary>
	public virtual int costToLevelUp(){
		return (int)(levelCost["value"] * levelCost["factor"] * currentLevel);
	}

	public bool hasAbility(string abilityName){
		if(ability.ContainsKey(abilityName)){
			return true;
		}else{
			return false;
		}
	}

	/// <summary>
	/// Throws KeyNotFoundException for an unknown name, so call hasAbility first.
	/// </summary>
	public Dictionary<string, string> getAbility(string abilityName){
		return ability[abilityName];
	}
	
	
	/**
	 * Create TEMPORARY Translated Ability Description textmesh ready
	 */ 

	public string getAbilityDescription(){
		// When none of the five ability names below is present, the raw template is returned with
		// {VALUE} left in place.
		string desc = abilityDescription;
		Dictionary<string, string> ablDataDict = null;

		// The checks run in order and each match overwrites ablDataDict, so if a mage has several
		// of these abilities the last one listed supplies the numbers. comboAccelerator is not
		// checked, so id 6 is described by its templeAuraBonus data.
		if(ability.ContainsKey("maxEssenceDuration")){
			ablDataDict = ability["maxEssenceDuration"];
		}

		if(ability.ContainsKey("matchScoreBonus")){
			ablDataDict = ability["matchScoreBonus"];
		}
		if(ability.ContainsKey("matchEssenceBonus")){
			ablDataDict = ability["matchEssenceBonus"];
		}
		if(ability.ContainsKey("spawnAutoUpgrade")){
			ablDataDict = ability["spawnAutoUpgrade"];
		}
		if(ability.ContainsKey("templeAuraBonus")){
			ablDataDict = ability["templeAuraBonus"];
		}

		// The chosen data must hold "valueBonus" and "amountPerLevel"; a value that fails to parse
		// counts as 0.
		if(ablDataDict != null){
			float valueBonus = 0;
			float.TryParse(ablDataDict["valueBonus"], out valueBonus);
			float amountPerLevel = 0;
			float.TryParse(ablDataDict["amountPerLevel"], out amountPerLevel);
			// matchEssenceBonus keeps the fraction, so id 4 at level 1 shows about 2.3 (2.0 + 0.3
			// * 1). Every other ability is truncated to an int, so id 1 at level 2 shows 20 (10 +
			// 5 * 2).
			if(ability.ContainsKey("matchEssenceBonus")){
				float resultValue = valueBonus + (amountPerLevel*(float)currentLevel);
				desc = GameHelper.replaceStringVarsWithValues(abilityDescription, "{VALUE}", resultValue.ToString());
			}else{
				int resultValue = (int)(valueBonus + (amountPerLevel*(float)currentLevel));
				desc = GameHelper.replaceStringVarsWithValues(abilityDescription, "{VALUE}", resultValue.ToString());
			}
		}
		
		return desc;
	}

	/**
	 * Default Mages
	 */
	
	public void testRabbit(){
		// Starter mage: id 1, no prerequisite and an unlock price of 0, with id 1 being the mage
		// that MageManager always gives an unlocked record. Setup only adds to the dictionaries
		// and lists, so running a setup method twice on one instance throws on the duplicate keys.
		mageId = 1;
		
		mageName = "Speedo";
		
		atlas = "mage_01";
		spriteNormal = "normal";
		spriteHappy = "happy";
		spriteSad = "sad";
		
		leaderboardType = MageLeaderboardType.TUTORIAL;
		
		abilityDescription = "Essence duration [E5A31E]+{VALUE}%[-]";
		maxLevel = 3;
		
		Dictionary<string, string> ablData = new Dictionary<string, string>();
		// Numbers are stored as strings here and parsed back in getAbilityDescription.
		ablData.Add("valueBonus", 10.ToString());
		ablData.Add("amountPerLevel", 5.ToString());
		ability.Add("maxEssenceDuration", ablData);
		
		levelCost.Add("value", 100);
		levelCost.Add("factor", 1);
		
		unlockCost.Add("value", 0);
		unlockCost.Add("requiresMage", -1);
		unlockCost.Add("requiredLevel", 0);
		
		audioHappy.Add("mage_01_happy1");
		audioHappy.Add("mage_01_happy2");
		audioHappy.Add("mage_01_happy3");
		audioHappy.Add("mage_01_happy4");
		audioHappy.Add("mage_01_happy5");
		
		audioSad.Add("mage_01_sad1");
		audioSad.Add("mage_01_sad2");
	}
	
	public void testTurtle(){
		// Id 2 is revealed once id 1 reaches level 3, and then costs 1000 to unlock.
		mageId = 2;
		
		mageName = "Toffee";
		
		atlas = "mage_02";
		spriteNormal = "normal";
		spriteHappy = "happy";
		spriteSad = "sad";
		
		leaderboardType = MageLeaderboardType.AMATEUR;
		
		abilityDescription = "Essence duration [E5A31E]+{VALUE}%[-]";
		maxLevel = 3;
		
		
		Dictionary<string, string> ablData = new Dictionary<string, string>();
		ablData.Add("valueBonus", 20.ToString());
		ablData.Add("amountPerLevel", 10.ToString());
		ability.Add("maxEssenceDuration", ablData);
		
		levelCost.Add("value", 200);
		levelCost.Add("factor", 1);
		
		unlockCost.Add("value", 1000);
		unlockCost.Add("requiresMage", 1);
		unlockCost.Add("requiredLevel", 3);
		
		audioHappy.Add("mage_02_happy1");
		audioHappy.Add("mage_02_happy2");
		audioHappy.Add("mage_02_happy3");
		audioHappy.Add("mage_02_happy4");
		
		audioSad.Add("mage_02_sad1");
		audioSad.Add("mage_02_sad2");
		audioSad.Add("mage_02_sad3");
	}
	
	/// <summary>
	/// Id 3 requires id 2 at level 3; with a factor of 2, each level-up costs 500 times the current
	/// level.
	/// </summary>
	public void testBat(){
		mageId = 3;
		
		mageName = "Twiggy";
		
		atlas = "mage_03";
		
		spriteNormal = "normal";
		spriteHappy = "happy";
		spriteSad = "sad";
		
		leaderboardType = MageLeaderboardType.PRO;
		leaderboardIdGPGS = "YOUR_LEADERBOARD_ID_MAGE_03";
		
		abilityDescription = "Additional [E5A31E]{VALUE}[-] x combo for every match during Fire Essence";
		maxLevel = 10;
		
		Dictionary<string, string> ablData = new Dictionary<string, string>();
		// Stores the Tile.TileColor tied to this ability by its enum name.
		ablData.Add("colorActive", Tile.TileColor.Red.ToString());
		
		ablData.Add("valueBonus", 0.ToString());
		ablData.Add("amountPerLevel", 5.ToString());
		
		ability.Add("matchScoreBonus", ablData);
		
		levelCost.Add("value", 250);
		levelCost.Add("factor", 2);
		
		unlockCost.Add("value", 5000);
		unlockCost.Add("requiresMage", 2);
		unlockCost.Add("requiredLevel", 3);
		
		audioHappy.Add("mage_03_happy1");
		audioHappy.Add("mage_03_happy2");
		audioHappy.Add("mage_03_happy3");
		
		audioSad.Add("mage_03_sad1");
		audioSad.Add("mage_03_sad2");
		audioSad.Add("mage_03_sad3");
		audioSad.Add("mage_03_sad4");
	}
	
	/// <summary>
	/// Id 4 requires id 3 at its maximum level of 10; its matchEssenceBonus is the one ability
	/// whose description keeps decimals.
	/// </summary>
	public void testPenguin(){
		mageId = 4;
		
		mageName = "Pegu";
		
		atlas = "mage_04";
		spriteNormal = "normal";
		spriteHappy = "happy";
		spriteSad = "sad";
		
		leaderboardType = MageLeaderboardType.PRO;
		leaderboardIdGPGS = "YOUR_LEADERBOARD_ID_MAGE_04";
		
		abilityDescription = "Ice gem matches grants additional [E5A31E]{VALUE}s[-] duration to any active essences";
		maxLevel = 10;
		
		Dictionary<string, string> ablData = new Dictionary<string, string>();
		ablData.Add("colorActive", Tile.TileColor.Blue.ToString());
		
		ablData.Add("valueBonus", (2.0f).ToString());
		ablData.Add("amountPerLevel", (0.3f).ToString());
		ablData.Add("tileMatchColor", Tile.TileColor.Blue.ToString());
		ablData.Add("tileMatchValue", 3.ToString());
		
		ability.Add("matchEssenceBonus", ablData);
		
		levelCost.Add("value", 350);
		levelCost.Add("factor", 2);
		
		unlockCost.Add("value", 10000);
		unlockCost.Add("requiresMage", 3);
		unlockCost.Add("requiredLevel", 10);
		
		audioHappy.Add("mage_04_happy1");
		audioHappy.Add("mage_04_happy2");
		audioHappy.Add("mage_04_happy3");
		audioHappy.Add("mage_04_happy4");
		
		audioSad.Add("mage_04_sad1");
		audioSad.Add("mage_04_sad2");
	}

	/// <summary>
	/// Id 5 has the same prerequisite and costs as id 4.
	/// </summary>
	public void testTaurus(){
		mageId = 5;
		
		mageName = "Jakala";
		
		atlas = "mage_05";
		spriteNormal = "normal";
		spriteHappy = "happy";
		spriteSad = "sad";
		
		leaderboardType = MageLeaderboardType.PRO;
		leaderboardIdGPGS = "YOUR_LEADERBOARD_ID_MAGE_05";
		
		abilityDescription = "[E5A31E]{VALUE}%[-] chance to spawn level 2 gems during Earth Essence";
		maxLevel = 10;
		
		Dictionary<string, string> ablData = new Dictionary<string, string>();
		ablData.Add("colorActive", Tile.TileColor.Green.ToString());
		
		ablData.Add("valueBonus", (50.0f).ToString());
		ablData.Add("amountPerLevel", (5.0f).ToString());
		
		ability.Add("spawnAutoUpgrade", ablData);
		
		levelCost.Add("value", 350);
		levelCost.Add("factor", 2);
		
		unlockCost.Add("value", 10000);
		unlockCost.Add("requiresMage", 3);
		unlockCost.Add("requiredLevel", 10);
		
		audioHappy.Add("mage_05_happy1");
		audioHappy.Add("mage_05_happy2");
		audioHappy.Add("mage_05_happy3");
		audioHappy.Add("mage_05_happy4");
		
		audioSad.Add("mage_05_sad1");
		audioSad.Add("mage_05_sad2");
		audioSad.Add("mage_05_sad3");
	}

	/// <summary>
	/// Id 6 carries two abilities; only templeAuraBonus feeds {VALUE}, and the other number in its
	/// text is fixed.
	/// </summary>
	public void testTiger(){
		mageId = 6;
		
		mageName = "Ashera";
		
		atlas = "mage_06";
		spriteNormal = "normal";
		spriteHappy = "happy";
		spriteSad = "sad";
		
		leaderboardType = MageLeaderboardType.PRO;
		leaderboardIdGPGS = "YOUR_LEADERBOARD_ID_MAGE_06";
		
		abilityDescription = "Every combo increases by [E5A31E]3[-], [E5A31E]+{VALUE}%[-] score during Temple Aura";
		maxLevel = 10;

		Dictionary<string, string> ablData1 = new Dictionary<string, string>();
		ablData1.Add("valueBonus", 2.ToString());
		ablData1.Add("colorActive", Tile.TileColor.All.ToString());

		ability.Add("comboAccelerator", ablData1);

		Dictionary<string, string> ablData2 = new Dictionary<string, string>();
		ablData2.Add("valueBonus", 0.ToString());
		ablData2.Add("amountPerLevel", 20.ToString());

		ability.Add("templeAuraBonus", ablData2);
		
		levelCost.Add("value", 500);
		levelCost.Add("factor", 2);
		
		unlockCost.Add("value", 25000);
		unlockCost.Add("requiresMage", 3);
		unlockCost.Add("requiredLevel", 10);
		
		audioHappy.Add("mage_06_happy1");
		audioHappy.Add("mage_06_happy2");
		audioHappy.Add("mage_06_happy3");
		audioHappy.Add("mage_06_happy4");
		audioHappy.Add("mage_06_happy5");
		
		audioSad.Add("mage_06_sad1");
		audioSad.Add("mage_06_sad2");
		audioSad.Add("mage_06_sad3");
		audioSad.Add("mage_06_sad4");
		audioSad.Add("mage_06_sad5");
	}
}
