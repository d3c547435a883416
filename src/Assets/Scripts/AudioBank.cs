/*
 * Holds references to the game's music and sound-effect clips in public fields, which are set
 * outside this code. It also keeps its own object alive across scene loads, so the same clips stay
 * reachable after a scene change.
 */
using UnityEngine;

/// <summary>
/// Bank of game audio
/// </summary>
public class AudioBank : MonoBehaviour {
	
	// Music/Ambiance
	public AudioClip bgmMenu;
	public AudioClip bgmGameplay2;
	
	public AudioClip bgmGameplay3;
	
	public AudioClip gameplayMilestoneJingle;
	
	// SFX

	public AudioClip[] combo = new AudioClip[13]; // SFX
	public AudioClip[] selector = new AudioClip[2]; // SFX
	
	public AudioClip matchError;

	public AudioClip starEffectRed;
	public AudioClip starEffectGreen;
	public AudioClip starEffectBlue;
	public AudioClip starEffectAll;
	
	public AudioClip endGameHeartBeat1;
	public AudioClip endGameHeartBeat2;
	
	public AudioClip gameOver;
	public AudioClip finalBlast;
	
	public AudioClip readyGame;
	public AudioClip goGame;

	public AudioClip achievementUnlocked;
	public AudioClip charLevelUp;
	public AudioClip charSelect;
	public AudioClip shopBuy;
	
	public AudioClip scoreBoard;
	
	public AudioClip voltsRoll;
	public AudioClip scoreRoll;

	public AudioClip buttonGeneric;
	public AudioClip buttonLocked;
	
	public AudioClip comboCheckpoint1;

	void Start () {
		// DontDestroyOnLoad only works on a root object, and it is applied here on Start rather
		// than Awake.
		DontDestroyOnLoad(gameObject);
	}

	void Update () {
	
	}
}
