/*
 * Displays one challenge row and keeps its expiry timer current. The owner stores the row's
 * ChallengeData through setChallengeData, then fills labels and images with setInfoReceived or
 * setInfoSent, which switch between the received and sent info bars. Start, and then Update about
 * once a second, rewrite the timer label from the stored state. The button scripts read the same
 * data back through getChallengeData.
 */
using UnityEngine;

public class ChallengeEntryNode : MonoBehaviour {

	public UILabel nameLabel01;
	public UILabel nameLabel02;
	public UILabel scoreLabel01;
	public UILabel scoreLabel02;
	public NetworkImage image01;
	public NetworkImage image02;
	public UILabel statusLabel01;
	public UILabel statusLabel02;
	public UILabel statusLabelOverall;
	
	public GameObject infoBarReceived;
	public GameObject infoBarSent;
	public UILabel timerLabel;

	public ButtonClaimChallengeReward rewardClaimButton;

	private ChallengeData challengeData;
	/// <summary>
	/// Seconds gathered since the last timer refresh. Update resets it to zero and drops any
	/// excess, so refreshes come at least one second apart.
	/// </summary>
	private float timerUpdate;

	// Use this for initialization
	void Start () {
		// Reads challengeData at once, so setChallengeData must run before this object's first
		// frame.
		updateTimer();
	}
	
	// Update is called once per frame
	void Update () {
		timerUpdate += Time.deltaTime;

		if (timerUpdate >= 1.0f) {
			timerUpdate = 0.0f;
			updateTimer();
		}
	}

	private void updateTimer() {
		// States not listed here leave the label text unchanged.
		switch (challengeData.state) {
		case ChallengeState.WAITING:
			// A waiting challenge expires 22 hours after its timestamp, which is compared against
			// UtcNow and so is treated as UTC. Example: timestamp 10:00 and now 20:30:15 leave
			// 11:29:45, shown as "Expires in 11 h 29 m 45 s".
			System.DateTime endTime = challengeData.timestamp.AddHours(22);
			System.TimeSpan timeLeft = endTime.Subtract(System.DateTime.UtcNow);
			if (timeLeft.Ticks < 0) {
				timerLabel.text = "Challenge Expired";
				break;
			}

			timerLabel.text = "Expires in [FFC21F]" + timeLeft.Hours.ToString("D2") + "[-] h [FFC21F]" + timeLeft.Minutes.ToString("D2") + "[-] m [FFC21F]" + timeLeft.Seconds.ToString("D2") + "[-] s";
			break;
		case ChallengeState.WIN:
		case ChallengeState.LOST:
		case ChallengeState.DRAW:
			timerLabel.text = "Challenge Completed";
			break;
		case ChallengeState.EXPIRED:
			timerLabel.text = "Challenge Expired";
			break;
		}
	}

	public void setChallengeData(ChallengeData data) {
		challengeData = data;
	}

	public ChallengeData getChallengeData() {
		return challengeData;
	}
	
	/// <summary>
	/// A received row shows the scores as given and leaves the status labels and reward button as
	/// they were.
	/// </summary>
	public void setInfoReceived(string name01, string name02, int score01, int score02, string imageUrl01, string imageUrl02) {
		infoBarReceived.SetActive(true);
		infoBarSent.SetActive(false);
		
		nameLabel01.text = name01;
		nameLabel02.text = name02;
		
		scoreLabel01.text = score01.ToString();
		scoreLabel02.text = score02.ToString();
		
		image01.checkCacheAndLoadImage(string.Empty, imageUrl01);
		image02.checkCacheAndLoadImage(string.Empty, imageUrl02);
	}
	
	public void setInfoSent(string name01, string name02, int score01, int score02, string imageUrl01, string imageUrl02, ChallengeState result) {
		infoBarReceived.SetActive(false);
		infoBarSent.SetActive(true);
		
		nameLabel01.text = name01;
		nameLabel02.text = name02;
		
		// Example: a score of -3 is shown as "0".
		scoreLabel01.text = score01 < 0 ? "0" : score01.ToString();		// there should be no negative score, ever
		scoreLabel02.text = score02 < 0 ? "0" : score02.ToString();
		
		// WAITING and EXPIRED show only the overall label and hide the reward button. WIN, LOST
		// and DRAW show one label per player, with 01 as the first player, and show the reward
		// button. Any other state changes none of these.
		switch (result) {
			case ChallengeState.WAITING:
				statusLabelOverall.gameObject.SetActive(true);
				statusLabelOverall.text = "WAITING FOR OPPONENT";
				
				statusLabel01.gameObject.SetActive(false);
				statusLabel02.gameObject.SetActive(false);

				rewardClaimButton.gameObject.SetActive(false);
				break;
			case ChallengeState.EXPIRED:
				statusLabelOverall.gameObject.SetActive(true);
				statusLabelOverall.text = "CHALLENGE EXPIRED";

				statusLabel01.gameObject.SetActive(false);
				statusLabel02.gameObject.SetActive(false);

				rewardClaimButton.gameObject.SetActive(false);
				break;
			case ChallengeState.WIN:
				statusLabel01.text = "WON";
				statusLabel02.text = "LOST";
				
				statusLabel01.gameObject.SetActive(true);
				statusLabel02.gameObject.SetActive(true);
				statusLabelOverall.gameObject.SetActive(false);

				rewardClaimButton.gameObject.SetActive(true);
				break;
			case ChallengeState.LOST:
				statusLabel01.text = "LOST";
				statusLabel02.text = "WON";
				
				statusLabel01.gameObject.SetActive(true);
				statusLabel02.gameObject.SetActive(true);
				statusLabelOverall.gameObject.SetActive(false);

				rewardClaimButton.gameObject.SetActive(true);
				break;
			case ChallengeState.DRAW:
				statusLabel01.text = "DRAW";
				statusLabel02.text = "DRAW";
				
				statusLabel01.gameObject.SetActive(true);
				statusLabel02.gameObject.SetActive(true);
				statusLabelOverall.gameObject.SetActive(false);

				rewardClaimButton.gameObject.SetActive(true);
				break;
		}
		
		image01.checkCacheAndLoadImage(string.Empty, imageUrl01);
		image02.checkCacheAndLoadImage(string.Empty, imageUrl02);
	}


}
