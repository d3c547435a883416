/*
 * A player profile dialog. updateInfo fills in the name, current and best scores, the medal counts
 * and the profile picture, and Update forces the parent panel to redraw about once a second.
 */
using UnityEngine;

public class DialogBoxPlayerProfile : MonoBehaviour {
	
	public NetworkImage profileImage;
	
	public UILabel labelName;
	public UILabel scoreCurrent;
	public UILabel scoreBest;

	public UILabel medalsPlatinum;
	public UILabel medalsGold;
	public UILabel medalsSilver;
	public UILabel medalsBronze;

	public UIPanel parentPanel; // panel to refresh

	private float refreshCounter = 0;
	private float timeToRefresh = 1.0f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Frame time is added each frame. Once it reaches 1.0 s the panel is refreshed and the
		// counter resets to zero, discarding the overshoot: 1.02 s becomes 0, not 0.02.
		refreshCounter += Time.deltaTime;
		if (refreshCounter >= timeToRefresh) {
			GameHelper.Instance.refreshPanel(parentPanel);
			refreshCounter = 0f;
		}
	}
	
	public void updateInfo(string nameStr, int currScore, int bestScore, int medalCountPlat, int medalCountGold, int medalCountSilver, int medalCountBronze, string profileImgUrl) {
		labelName.text = nameStr;
		scoreCurrent.text = currScore.ToString();
		scoreBest.text = bestScore.ToString();

		medalsPlatinum.text = medalCountPlat.ToString();
		medalsGold.text = medalCountGold.ToString();
		medalsSilver.text = medalCountSilver.ToString();
		medalsBronze.text = medalCountBronze.ToString();

		// The URL is stored on the image before loading starts.
		profileImage.imageURL = profileImgUrl;
		profileImage.LoadImage(profileImgUrl);
	}
}
