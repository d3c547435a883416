using UnityEngine;

public class AchievementTracker : MonoBehaviour {

	public UILabel trackerLabel;

	public GameObject achievementTable;

	// Use this for initialization
	void Start () {
		// The default GetComponentsInChildren skips inactive tabs. For example, 3 unlocked of 5
		// shows "3/5".
		AchievementTab[] tableTabs = achievementTable.GetComponentsInChildren<AchievementTab>();
		int unlockCount = 0;
		for (int i=0; i<tableTabs.Length; i++) {
			if (tableTabs[i].isUnlocked) {
				unlockCount++;
			}
		}
		trackerLabel.text = unlockCount + "/" + tableTabs.Length;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
