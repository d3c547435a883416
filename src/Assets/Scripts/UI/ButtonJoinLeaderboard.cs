using UnityEngine;

// Shown by LeaderboardGlobal instead of the player's own row when the leaderboard on view is not his mage's:
// joins it by selecting that mage, or goes to the mage selection (scene) when that mage is not unlocked.
public class ButtonJoinLeaderboard : ButtonGoToScene {

	public LeaderboardGlobal leaderboard;
	public UILabel label;

	public void setButton()
	{
		GameMage mage = leaderboard.getCurrentMageView();

		if (mage.isCharacterUnlocked())
		{
			label.text = "Join the " + mage.mageName + " Leaderboard";
		}
		else
		{
			label.text = "Unlock " + mage.mageName + " to join";
		}
	}

	public override void OnClick()
	{
		GameMage mage = leaderboard.getCurrentMageView();

		if (!mage.isCharacterUnlocked())
		{
			base.OnClick();
			return;
		}

		PlayerDataManager pdm = PlayerDataManager.Instance;
		pdm.playerData.playerSelectedMage = mage.mageId;
		pdm.tempSelectedMage = mage;
		pdm.savePlayerData();

		GameHelper.Instance.updateBSBScore(mage.mageName, 0);

		leaderboard.refresh();
	}
}
