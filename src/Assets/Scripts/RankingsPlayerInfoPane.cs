/*
 * Shows the player's own leaderboard row as a large pooled entry, or a filler message when there
 * is none. updateInfo despawns the current row before createEntry spawns a new one.
 * updateFillerTextLabel shows the message and hides the row.
 */
using UnityEngine;

public class RankingsPlayerInfoPane : MonoBehaviour
{
	public GPGScore playerPersonalInfo;
	public GameObject playerInfoPane;
	public UILabel emptyFillerLabel;
	
	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	
	public void updateFillerTextLabel(string strMessage)
	{
		if (emptyFillerLabel != null)
		{
			emptyFillerLabel.text = strMessage;
			emptyFillerLabel.gameObject.SetActive(true);	
		}
		
		if (playerInfoPane != null)
		{
			playerInfoPane.gameObject.SetActive(false);
		}
	}
	
	public void updateInfo(GPGScore playerInfo)
	{
		playerPersonalInfo = playerInfo;
		
		// A null score is stored but leaves the current row and the filler label unchanged.
		if (playerPersonalInfo != null)
		{		
			emptyFillerLabel.gameObject.SetActive(false);
			
			if (playerInfoPane != null)
			{
				PoolManager.Despawn(playerInfoPane);
			}
			
			playerInfoPane = createEntry(playerPersonalInfo);
		}
	}
	
	public GameObject createEntry(GPGScore bPlayer)
	{
		GameObject g = GameHelper.Instance.createGameObjectFromPool("LeaderBoardEntryPictureLarge", gameObject.transform);
		g.transform.localScale = Vector3.one;
		
		LeaderBoardEntryPicture lEntry = g.GetComponent<LeaderBoardEntryPicture>();
		string id = bPlayer.playerId;
		string name = bPlayer.displayName;
		int score = (int)bPlayer.value;
		string avatarUrl = bPlayer.avatarUrl;
		
		string rank = bPlayer.formattedRank;
		
		string medalSprite = null;
		
		switch ((int)bPlayer.rank)
		{
			case 1:
				medalSprite = "rank_medal_1";
				break;
			
			case 2:
				medalSprite = "rank_medal_2";
				break;
				
			case 3:
				medalSprite = "rank_medal_3";
				break;
		}
		
		// The row is always passed as not even. Ranks 1 to 3 get a medal sprite and other ranks
		// get null.
		lEntry.updateInfo(id, name, score, avatarUrl, rank, false, medalSprite);
		
		return g;
	}
}
