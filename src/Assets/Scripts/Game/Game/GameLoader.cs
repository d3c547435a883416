/*
 * Fills a loading screen with a tip and its infographic and fades out the background music. After
 * a two-second wait it loads the scene named in the scene field.
 */
using UnityEngine;
using System.Collections;

public class GameLoader : MonoBehaviour
{
	public string scene;
	
	public UILabel tipsLabel;
	public UISprite tipsInfographic;
	
	// Use this for initialization
	void Start ()
	{
		setTips();
		AudioManager.Instance.fadeOutBGM(0f, 1f);
		StartCoroutine(loadGame());
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	private void setTips()
	{
		PlayerDataManager playerData = PlayerDataManager.Instance;
		GameHelper.Log("Games played: "+playerData.playerData.achievementLifetimeGames);
		
		int tipsNum = Random.Range(0, AppConfig.LoadingTips.Length);
		
		//For newbs
		if(playerData.playerData.achievementLifetimeGames >= 0 && playerData.playerData.achievementLifetimeGames < AppConfig.LoadingTips.Length)
		{
			tipsNum = playerData.playerData.achievementLifetimeGames;
		}
		
		string tipsContent = AppConfig.LoadingTips[tipsNum];
		tipsLabel.text = tipsContent;
		
		// Infographic
		tipsInfographic.spriteName = AppConfig.LoadingTipsInfographic[tipsNum];
	}
	
	private IEnumerator loadGame()
	{
        yield return new WaitForSeconds(2.0f);
        Application.LoadLevel(scene);
	}
}
