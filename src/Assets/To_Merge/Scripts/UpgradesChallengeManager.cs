using UnityEngine;

public class UpgradesChallengeManager : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Resets the challenge-mode mage select flag whenever this manager starts.
		PlayerDataManager.Instance.isChallengeModeMageSelectTrigger = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
