/*
 * Runs one timed round of a 4x4 tile-matching game: the player picks two tiles, and an equal
 * colour and value pair fuses into a higher tile, scores with combo, essence, booster and
 * mage-ability modifiers, and leaves a regeneration frame that later respawns a tile. Start reads
 * player data, stretches essence duration by ability and booster, then enters either the tutorial
 * or a normal round through newGame, which resets tweens, tiles, selection and a fresh GameStats
 * before the warmup intro. Update counts down the round, combo window and per-colour essence
 * timers, raises the low-time heartbeat and grid jitter, and on reaching zero calls onGameOver,
 * whose doFinalBlast coroutine fades into goToResults. gameStats, tileNodes, selectedTiles and the
 * two regeneration dictionaries are shared between input handlers, tween completion callbacks and
 * coroutines, and Update does nothing while gameStats is null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class ClassicGame : MonoBehaviour
{
	/// <summary>
	/// Set by showBasicTutorialForNewPlayers; while true, tiles that are created or re-enabled
	/// after a match, mismatch or regeneration are given TutorialInactive instead of Active.
	/// </summary>
	public bool isTutorial = false;
	public GameStats gameStats;
	public TutorialManager tutorialManager;
	public GameObject grid;
	public UISlider orbIconRed;
	public UISlider orbIconGreen;
	public UISlider orbIconBlue;
	public UILabel scoreLabel;
	public UILabel bestScoreLabel;
	public UILabel timerLabel;
	public UISlider timerBar;
	public UILabel comboLabel;
	public UIWidget comboDeviceWidget;
	public GameObject scoreContainer;
	public GameObject gameStartLabel;
	public GameObject gameStartBackground;
	public PreGameBoosterNotice preGameBoosterNotice;
	public MageLoaderGame mageLoader;

	public FusionEffectRed fusionEffectRed;
	public FusionEffectBlue fusionEffectBlue;
	public FusionEffectGreen fusionEffectGreen;

	public GameObject foregroundNode;
	public GameObject uiMainAnchor;

	public AudioBank audioBank;

	public Transform comboOrigin;

	public Camera mainCamera;
	public Camera uiCamera;
	private Animation mainCameraAnimation;
	private Animation uiCameraAnimation;

	public UIButton pauseButton;

	public GameObject readyStartParticleObj;

	public Vector2 gridSize = new Vector2(4, 4);
	public Vector2 gridSpacing = new Vector2(33, 33);

	/// <summary>
	/// Scene nodes of the grid, indexed by grid ID; every per-tile loop in this class runs over
	/// this array's length.
	/// </summary>
	public Transform[] gridNodes = new Transform[16];
	/// <summary>
	/// Tile component of each grid node at the same index; it is fixed at 16 entries and filled
	/// from gridNodes, so gridNodes must not hold more than 16 nodes.
	/// </summary>
	private Tile[] tileNodes = new Tile[16];
	/// <summary>
	/// Two selection markers; slot i follows selectedTiles[i], and a marker is hidden by parking it
	/// at local (-2, -2, 0) rather than deactivating it.
	/// </summary>
	public GameObject[] selectorObjs = new GameObject[2];
	/// <summary>
	/// Grid IDs of the up to two selected tiles; -1 marks an empty slot and checkTileMatch only
	/// resolves when both slots are filled.
	/// </summary>
	public int[] selectedTiles = { -1, -1 };
	/// <summary>
	/// Grid ID to the pooled frame object shown while that node waits to regenerate; at most one
	/// frame per ID, a replaced frame being despawned first.
	/// </summary>
	public Dictionary<int, GameObject> tileRegenFrames = new Dictionary<int, GameObject>();
	/// <summary>
	/// Grid ID to the tween that grows and spins the regeneration frame;
	/// instantSpawnRegeneratingTiles reads the tweens that are not destroyed to find nodes still
	/// waiting.
	/// </summary>
	public Dictionary<int, Tweener> tileRegenTweeners = new Dictionary<int, Tweener>();
	
	private float zOrderValue = -0.01f;
	/// <summary>
	/// Z offsets added to spawned objects; with the camera at z -10 the frame at -0.02 sits just in
	/// front of a tile at 0.
	/// </summary>
	private float zOrderTile = 0;
	private float zOrderFrame = -0.02f;

	/// <summary>
	/// Full length of one essence timer in seconds; Start extends it by the mage ability and the
	/// PowerupDurationBooster, and it is both the refill amount and the cap in setStarOrbEffect.
	/// </summary>
	private float maximumPossibleOrbTime = 7;

	private Dictionary<Tile.TileColor, Sequence> effectSequences = new Dictionary<Tile.TileColor, Sequence>();

	/// <summary>
	/// Delay before the next heartbeat; it starts at 1 s, shrinks by 0.91 per beat down to 0.2 s,
	/// and newGame resets it.
	/// </summary>
	private float currentHeartBeatTimeInterval = 1.0f;

	private PlayerDataManager pdm;

	/// <summary>
	/// Combo label state: the fade-out flag is raised while a combo above 2 is showing, and the
	/// previous count lets tweens start only when the count changes.
	/// </summary>
	private bool isComboLabelFadeOutQueued = false;
	private int prevComboCountRegistered = 0;

	/// <summary>
	/// Beat counter; even values play the first heartbeat clip and odd values the second.
	/// </summary>
	private int currentHeartBeatTimerCount = 0;

	/// <summary>
	/// Last number written to the score label; scoreAnimation starts its roll from here, so an
	/// interrupted roll resumes from what is on screen.
	/// </summary>
	private int scoreLabelNumberValueTracker = 0;

	/// <summary>
	/// Kept false by newGame until the intro's timer-bar tween completes, so updateTimer does not
	/// write the bar or label while the intro animates them.
	/// </summary>
	private bool isTimerStartAnimationOver = false;

	/// <summary>
	/// Raised once the timer reaches 45 s; it stops the music switch from repeating and tells
	/// pauseGame which track to resume.
	/// </summary>
	private bool isBgmGameplay2Started = false;

	public UITable debugConsoleTable;
	public GameObject debugConsoleRoot;
	/// <summary>
	/// Running index of debug console lines, used as the line's object name and for alternating row
	/// shading.
	/// </summary>
	private int debugLogId = 0;

	private string PrefabPath = "Prefabs/Classic";

	/// <summary>
	/// Setup order matters: player data and audio bank come first because the ability, booster and
	/// tutorial checks below read them, and the Tile cache must exist before
	/// setEntireGridEventReceiverStatus touches tiles.
	/// </summary>
	void Start()
	{
		// Keeps the device screen awake during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// pdm is the shared player-data singleton; isBoosterEnabled and the ftueTracker checks
		// below depend on it being set here first.
		pdm = PlayerDataManager.Instance;
		pdm.getPlayerData();

		audioBank = AudioManager.Instance.getAudioBank();
	

		if (pdm.playerData.settingBGM)
			AudioManager.Instance.playBGM(audioBank.bgmGameplay2);

		// Makes sure a selected mage exists before copying it into GameSettings.currentMage, which
		// every ability lookup in this class reads.
		MageManager.Instance.checkSelectedMageNotEmpty();
		GameSettings.currentMage = pdm.tempSelectedMage;

		// The mage portrait, animation and voice clips are loaded only when ftueTracker is
		// positive; the later happy and sad mage reactions use the same condition.
		if (pdm.playerData.ftueTracker > 0)
		{
			mageLoader.loadMage(GameSettings.currentMage);
			mageLoader.loadSprite(MageLoaderGame.SpriteState.Normal);
			mageLoader.playAnimation(MageLoaderGame.SpriteState.Normal);
			mageLoader.loadAudioClip ();
		}

		// Percentage bonus to essence duration; a value that fails to parse counts as 0.
		if (GameSettings.currentMage.hasAbility("maxEssenceDuration"))
		{
			Dictionary<string, string> abilityData = GameSettings.currentMage.getAbility("maxEssenceDuration");

			float valueBonusFloat = 0f;
			float.TryParse(abilityData["valueBonus"], out valueBonusFloat);
			
			float amountPerLevelFloat = 0f;
			float.TryParse(abilityData["amountPerLevel"], out amountPerLevelFloat);
			
			// Example: valueBonus "10", amountPerLevel "5", level 2 gives (10 + 5*2)/100 = 0.2, so
			// the 7 s default gains 1.4 s and becomes 8.4 s.
			valueBonusFloat = (valueBonusFloat + (amountPerLevelFloat * GameSettings.currentMage.currentLevel))/100f;

			//Use the value of valueBonusFloat as the percentage bonus extension of the essence duration
			float bonusTimeToAppend = maximumPossibleOrbTime * valueBonusFloat; //Default is 7s
			
			logToDebugConsole("[maxEssenceDuration] triggered - Max essence duration increased from " + maximumPossibleOrbTime
			                  + "s to " + (maximumPossibleOrbTime + bonusTimeToAppend) + "s (bonus time: " + bonusTimeToAppend + "s");
			maximumPossibleOrbTime += bonusTimeToAppend;
		}

		// The booster's flat 3 s is added after the ability, so the ability percentage is taken
		// from the unboosted duration.
		if (isBoosterEnabled(ShopItemType.PowerupDurationBooster))
		{
			maximumPossibleOrbTime += 3;
		}

		//INITIAL SETUP THE EFFECT
		fusionEffectRed.setMaxDuration (maximumPossibleOrbTime);
		// The blue and green effects, like the red one, get the final maximum so their displays
		// scale against the same cap that starOrbTimer uses.
		fusionEffectBlue.setMaxDuration (maximumPossibleOrbTime);
		fusionEffectGreen.setMaxDuration (maximumPossibleOrbTime);


		// Camera Animation components cached for the combo-tier shakes played in doComboEffect.
		mainCameraAnimation = mainCamera.gameObject.GetComponent<Animation>();
		uiCameraAnimation = uiCamera.gameObject.GetComponent<Animation>();

		//Init Tiles
		for (int i = 0; i < gridNodes.Length; i++)
		{
			// Caches each node's Tile component; newGame repeats this before every round.
			tileNodes[i] = gridNodes[i].gameObject.GetComponent<Tile>();
		}

		// Blocks input on every tile until createTile activates each one as it is spawned.
		setEntireGridEventReceiverStatus (Tile.EventReceiverStatus.SystemTimeout);

		// The tutorial runs for players whose ftueTracker is still 0 or below, or when a tutorial
		// revisit was requested.
		if (pdm.playerData.ftueTracker <= 0 || pdm.tempRevisitTutorial)
		{
			// tapjoy tempIsTapjoyEngagementPoint3
			if (pdm.playerData.ftueTracker <= 0)
			{
				GameHelper.Log("%%%%%%%%%%%%: Tapjoy PPE Engagment ALL POINTS ENABLED");

				// First-time players get all three engagement flags set; a revisit leaves them
				// unchanged.
				pdm.tempIsTapjoyEngagementPoint1 = true;
				pdm.tempIsTapjoyEngagementPoint2 = true;
				pdm.tempIsTapjoyEngagementPoint3 = true;

			}

			showBasicTutorialForNewPlayers();
		}
		else
		{
			initialGameStart ();
		}
	}

	/// <summary>
	/// isTutorial must be set before newGame, which branches on it to choose the tutorial warmup;
	/// the pause button is hidden for the tutorial.
	/// </summary>
	public void showBasicTutorialForNewPlayers()
	{
		isTutorial = true;
		pauseButton.gameObject.SetActive (false);
		setSelectorForTutorial (true);
		newGame();
	}

	/// <summary>
	/// Moves both selection markers onto the TutorialSelector layer when true, or back to Default
	/// when false.
	/// </summary>
	public void setSelectorForTutorial(bool toggle)
	{
		if (toggle)
		{
			for (int i = 0; i < selectorObjs.Length; i++)
			{
				selectorObjs[i].layer = LayerMask.NameToLayer("TutorialSelector");
			}
		}
		else
		{
			for (int i = 0; i < selectorObjs.Length; i++)
			{
				selectorObjs[i].layer = LayerMask.NameToLayer("Default");
			}
		}
	}
	/// <summary>
	/// Normal-round entry point: logs the start event and then resets and warms up the round.
	/// </summary>
	public void initialGameStart()
	{
		AnalyticsManager.Instance.LogEvent("game_started");
		newGame();
	}
	
	/// <summary>
	/// Per-frame driver of the round: counts down time and combo window, ticks the three essence
	/// timers and raises the low-time warnings; the timer and essence values are only consumed
	/// while Playing or Warmup.
	/// </summary>
	void Update()
	{
		// gameStats is created by newGame; until then there is nothing to update.
		if (gameStats == null)
		{
			return;
		}
		
		// The debug console's visibility follows the shared flag every frame.
		if (PlayerDataManager.Instance.tempShowDebugInfo)
		{
			debugConsoleRoot.SetActive(true);
		}
		else
		{
			debugConsoleRoot.SetActive(false);
		}
		
		// Warmup also ticks the combo window and essence timers, but the main timer and total play
		// time only advance while Playing; Tutorial and Paused skip this whole block.
		if (gameStats.gameState == GameState.Playing
		    || gameStats.gameState == GameState.Warmup)
		{
			if (gameStats.timer > 0)
			{
				if (gameStats.gameState == GameState.Playing)
				{
					if (gameStats.starOrbTimer[Tile.TileColor.Blue] > 0) // BLUE STAR TIME DILATION WHILE TIME IS OFF
					{
						// Example: with blue essence active, one real second removes 0.7 s from
						// the round timer.
						gameStats.timer -= Time.deltaTime * 0.7f;
					}
					else
					{
						gameStats.timer -= Time.deltaTime;
					}
				}
				
				// Clamped to 0 so the next frame takes the else branch and ends the round.
				if (gameStats.timer < 0)
				{
					gameStats.timer = 0;
				}
				
				// When the window runs out the combo count resets, which also makes
				// updateComboLabel slide the counter away.
				if (gameStats.comboWindow > 0)
				{
					gameStats.comboWindow -= Time.deltaTime;
				}
				
				if (gameStats.comboWindow <= 0)
				{
					gameStats.comboWindow = 0;
					gameStats.comboCount = 0;
				}
				
				// Called every frame; it only starts tweens when the count changes or falls back
				// to 2 or less.
				updateComboLabel(gameStats.comboCount, Time.deltaTime);
				
				// Time spent with every orb slot active, counted in triColorTimeTotal.
				if (gameStats.orbsInEffect >= GameSettings.maxAmountOfOrbs)
				{
					gameStats.triColorTimeTotal += Time.deltaTime;
				}
				
				// Each colour's timer is ticked with its own slider.
				updateStarOrbEffectTimer(Time.deltaTime, Tile.TileColor.Red, orbIconRed);
				updateStarOrbEffectTimer(Time.deltaTime, Tile.TileColor.Green, orbIconGreen);
				updateStarOrbEffectTimer(Time.deltaTime, Tile.TileColor.Blue, orbIconBlue);
				
				if (gameStats.gameState == GameState.Playing)
				{
					gameStats.totalTimePlayed += Time.deltaTime;
				}
				
				// The flags make each warning start once per round: the heartbeat below 10 s and
				// the grid jitter below 5 s.
				if (!gameStats.isTimeCriticalAudioWarningRaised
				    && gameStats.timer < 10f)
				{
					StartCoroutine("playEndGameHeartBeatSound");
					gameStats.isTimeCriticalAudioWarningRaised = true;
				}
				
				if (gameStats.timer < 5f //JITTERY STATE
				    && !gameStats.isTimeCriticalWarningRaised)
				{
					StartCoroutine(initJitteryGrid());
					gameStats.isTimeCriticalWarningRaised = true;
				}
			}
			else
			{
				// Setting Ended keeps this branch from running again, so onGameOver runs once per
				// round.
				gameStats.gameState = GameState.Ended;
				onGameOver();
			}
		}
		
		// These run in every state, including Paused and Ended.
		updateTimer();
		updateAudioBgm();
	}
	
	/// <summary>
	/// Completion callback of the fade-out started in updateAudioBgm; it begins the late-round
	/// track.
	/// </summary>
	private void bgmPlayGamePlay2()
	{
		AudioManager.Instance.playBGM(audioBank.bgmGameplay3);
	}
	
	/// <summary>
	/// On the first frame with 45 s or less left, plays a jingle and fades the music into the
	/// late-round track.
	/// </summary>
	private void updateAudioBgm()
	{
		if (gameStats.timer <= 45f)
		{
			if (!isBgmGameplay2Started && PlayerDataManager.Instance.playerData.settingBGM)
			{
				AudioManager.playOneShot(audioBank.gameplayMilestoneJingle);
				AudioManager.Instance.fadeOutBGM(0f, 2f, bgmPlayGamePlay2);
			}
			
			// Raised even when music is off, so the switch never fires later if the setting
			// changes mid-round.
			isBgmGameplay2Started = true;
		}
	}
	
	/// <summary>
	/// Started by name so newGame can stop it by name; it beats until the timer reaches 0, and
	/// because WaitForSeconds follows Time.timeScale it also freezes while paused.
	/// </summary>
	public IEnumerator playEndGameHeartBeatSound()
	{
		while (gameStats.timer > 0 )
		{
			if ((currentHeartBeatTimerCount % 2) == 0)
			{
				AudioManager.playOneShot(audioBank.endGameHeartBeat1);
			}
			else
			{
				AudioManager.playOneShot(audioBank.endGameHeartBeat2);
			}
			
			// The first wait is already 0.91 s; about 18 beats in, the interval reaches the 0.2 s
			// floor.
			currentHeartBeatTimeInterval = currentHeartBeatTimeInterval * 0.91f;
			if (currentHeartBeatTimeInterval < 0.2f)
			{
				currentHeartBeatTimeInterval = 0.2f;
			}
			
			currentHeartBeatTimerCount++;
			
			yield return new WaitForSeconds (currentHeartBeatTimeInterval);
		}
	}
	
	/// <summary>
	/// A booster counts as enabled when its key is present in the selected boosters; the stored
	/// value is ignored and a null dictionary means none.
	/// </summary>
	private bool isBoosterEnabled(ShopItemType booster)
	{
		if (pdm.tempSelectedBoosters == null)
		{
			return false;
		}
		
		if (pdm.tempSelectedBoosters.ContainsKey(booster))
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Writes the bar as a fraction of MaxTime and the label as seconds and hundredths; with the
	/// TimeBooster the fraction starts above 1.
	/// </summary>
	private void updateTimer()
	{
		if (!isTimerStartAnimationOver)
		{
			return;
		}

		// Example: timer 12.347 gives 12 and floor(0.347 * 100) = 34, shown as "12:34"; 12.05
		// gives 5 and is padded to "12:05".
		int timerSec = Mathf.FloorToInt(gameStats.timer);
		
		float timerMillsec = (gameStats.timer - timerSec) * 1000;
		timerMillsec = Mathf.FloorToInt((timerMillsec / 1000f) * 100f);
		
		if (timerBar != null)
		{
			timerBar.sliderValue = gameStats.timer / GameSettings.MaxTime;
			
			if (timerMillsec >= 10)
			{
				timerLabel.text = timerSec + ":" + timerMillsec;
			}
			else
			{
				timerLabel.text = timerSec + ":0" + timerMillsec;
			}
		}
	}
	
	/// <summary>
	/// Shows the combo counter only above 2: the first appearance at 3 bounces it in from x -325 to
	/// -270, each later increase nudges it to -250 and bounces back, and dropping to 2 or less
	/// slides it out and fades it once.
	/// </summary>
	private void updateComboLabel(int comboCount, float tDelta)
	{
		if (comboLabel == null)
		{
			return;
		}
		
		if (comboCount > 2)
		{
			comboLabel.text = comboCount.ToString();
			
			// Tweens start only when the count differs from the last one handled, because this
			// runs every frame.
			if (prevComboCountRegistered != comboCount)
			{
				//Bounce into existence
				
				Vector3 comboDeviceJitterPosition = new Vector3(0, 0, 0);
				
				if (comboCount == 3)
				{
					comboDeviceWidget.transform.localPosition = new Vector3(-325, 434, 0);
					
					comboDeviceJitterPosition = new Vector3(-270, 434, 0);
					TweenParms comboDeviceParm = new TweenParms()
						.Prop("localPosition", comboDeviceJitterPosition)
							.Ease(EaseType.EaseOutBounce);
					HOTween.To(comboDeviceWidget.transform, 0.35f, comboDeviceParm);
				}
				else
				{
					//Glide to the place and bounce
					
					comboDeviceWidget.transform.localPosition = new Vector3(-270, 434, 0);
					
					// AutoKill lets the sequence clean itself up once both nudges have played.
					Sequence comboDeviceSequence = new Sequence (new SequenceParms ()
					                                             .AutoKill (true));
					
					comboDeviceJitterPosition = new Vector3(-250, 434, 0);
					TweenParms comboDeviceParm = new TweenParms()
						.Prop("localPosition", comboDeviceJitterPosition)
							.Ease(EaseType.EaseOutExpo);
					Tweener jitter1 = HOTween.To(comboDeviceWidget.transform, 0.1f, comboDeviceParm);
					jitter1.Pause();
					comboDeviceSequence.Append(jitter1);
					
					comboDeviceJitterPosition = new Vector3(-270, 434, 0);
					comboDeviceParm = new TweenParms()
						.Prop("localPosition", comboDeviceJitterPosition)
							.Ease(EaseType.EaseOutBounce);
					Tweener jitter2 = HOTween.To(comboDeviceWidget.transform, 0.25f, comboDeviceParm);
					jitter2.Pause();
					comboDeviceSequence.Append(jitter2);
					
					comboDeviceSequence.Play();
				}
				
				// Fades the counter in, in parallel with whichever slide was chosen above.
				TweenParms comboDeviceFadeParm = new TweenParms()
					.Prop("alpha", 1f);
				HOTween.To(comboDeviceWidget, 0.35f, comboDeviceFadeParm);
				
				prevComboCountRegistered = comboCount;
			}
			// Arms the one-time slide-out for when the combo drops back to 2 or less.
			isComboLabelFadeOutQueued = true;
		}
		else if (isComboLabelFadeOutQueued)
		{
			// Snaps to the resting x before sliding out to -325 while fading to alpha 0.
			comboDeviceWidget.transform.localPosition = new Vector3(-270, 434, 0);
			
			Vector3 comboDeviceJitterPosition = new Vector3(-325, 434, 0);
			TweenParms comboDeviceParm = new TweenParms()
				.Prop("localPosition", comboDeviceJitterPosition)
					.Ease(EaseType.EaseOutBounce);
			HOTween.To(comboDeviceWidget.transform, 0.35f, comboDeviceParm);
			
			
			TweenParms comboDeviceFadeParm = new TweenParms()
				.Prop("alpha", 0.0f);
			HOTween.To(comboDeviceWidget, 0.35f, comboDeviceFadeParm);
			
			isComboLabelFadeOutQueued = false; 
		}
	}

	/// <summary>
	/// Spawns the end-of-round explosion under the grid at local z -2, in front of the tiles, and
	/// plays the game-over sound.
	/// </summary>
	public void showGameOverExplosionEffect()
	{
		GameObject obj = GameHelper.Instance.createGameObjectPrefab (PrefabPath + "/EndGameExplosion", grid.transform);
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = new Vector3 (0, 0, -2);

		AudioManager.playOneShot(audioBank.gameOver);
	}

	/// <summary>
	/// Locks all tiles, clears the essences and hands control to doFinalBlast, which ends the
	/// scene.
	/// </summary>
	private void onGameOver()
	{
		gameStats.gameState = GameState.Ended;
		setEntireGridEventReceiverStatus(Tile.EventReceiverStatus.SystemTimeout);

		showGameOverExplosionEffect ();

		// Resets all three essence timers, effects and sliders and decrements the orb count.
		killAllOrbEffects();

		StartCoroutine(doFinalBlast ());
	}

	/// <summary>
	/// Scripted end sequence: after the 1.75 s jitter it optionally upgrades ordinary tiles, then
	/// blasts every tile at star level for score, and finally fades to black and calls goToResults.
	/// </summary>
	IEnumerator doFinalBlast()
	{
		//This function must do script blast the star tiles

		//================================ (Optional) FIRST--> UPGRADE 2 SINGLE TO LVL2
		yield return new WaitForSeconds(1.75f); //Wait till JITTER effect is done

		// HurrahBooster raises every live tile below star level by one, one tile every 0.2 s;
		// tileValue above 0 skips empty or regenerating nodes, which destroyTile marks with -1.
		if (isBoosterEnabled(ShopItemType.HurrahBooster))
		{
			for (int i = 0; i < gridNodes.Length; i++)
			{
				Tile tile = getTileByGridID(i);
				if (tile.tileValue > 0 && tile.tileValue < GameSettings.maxTileLevelBeforeOrb)
				{
					AudioManager.playOneShot(audioBank.combo[0]);
					int tileId = tile.id;
					Tile.TileColor colorToUse = tile.color;
					// A tile raised to maxTileLevelBeforeOrb here is counted in the star pass
					// below.
					int valueToUse = tile.tileValue + 1;
					tile.SetScale(Vector3.one);
					destroySelector (tile.id);
					destroyTile (tile.id, true);
					doFusionEffect(tileId, colorToUse , false);
					createTile (tileId, colorToUse, valueToUse);
					yield return new WaitForSeconds(0.2f);
				}
			}
		}

		//=============================== SECOND--> CHECK STAR TILES TO EXPLODE

		//Check to detect star tiles
		List<Tile> detectedStardTilesList = new List<Tile>();
		// Collects every tile at or above star level, including any the booster just raised.
		for (int i = 0; i < gridNodes.Length; i++)
		{
			Tile tile = getTileByGridID(i);
			if (tile.tileValue >= GameSettings.maxTileLevelBeforeOrb)
			{
				detectedStardTilesList.Add(tile);
			}
		}
		if (detectedStardTilesList.Count > 0)
		{
			int scoreToAdd = 0;
			// The bonus is per tile and its rate depends on how many were found: 1-2 give 1000
			// each, 3-4 1500, 5-6 2000, 7 or more 3000; for example 4 star tiles add 4 * 1500 =
			// 6000.
			if (detectedStardTilesList.Count >=1 && detectedStardTilesList.Count <= 2)
			{
				scoreToAdd = 1000;
			}
			else if (detectedStardTilesList.Count >= 3 && detectedStardTilesList.Count <= 4)
			{
				scoreToAdd = 1500;
			}
			else if (detectedStardTilesList.Count >= 5 && detectedStardTilesList.Count <= 6)
			{
				scoreToAdd = 2000;
			}
			else if (detectedStardTilesList.Count >= 7)
			{
				scoreToAdd = 3000;
			}

			//Script Blast
			for (int i = 0; i < detectedStardTilesList.Count; i++)
			{
				destroySelector (detectedStardTilesList[i].id);
				destroyTile (detectedStardTilesList[i].id, true);
				doFinalBlastEffect(detectedStardTilesList[i].id, detectedStardTilesList[i].color);
				// The score rises tile by tile, each blast 0.33 s apart, and the label rolls
				// toward each new total.
				gameStats.score += scoreToAdd;
				updateScoreLabelAnimated(gameStats.score);
				yield return new WaitForSeconds(0.33f);
			}
		}
		
		// goToResults is the fade's completion callback.
		CameraFade.StartAlphaFade( Color.black, false, 1f, 1.0f, goToResults);
	}

	/// <summary>
	/// Hands the finished stats to the player-data singleton for the next scene, stops all tweens,
	/// then loads the position-swap scene if PositionSwap reports a swap for this score, otherwise
	/// the results scene.
	/// </summary>
	private void goToResults()
	{
		AudioManager.Instance.fadeOutBGM(0f, 1f);

		// Clears the revisit flag so the next visit to this scene follows ftueTracker again.
		pdm.tempRevisitTutorial = false;
		pdm.tempGameStats = gameStats;

		// Kills every HOTween tween globally before the scene changes.
		HOTween.Kill ();
		GameHelper.Log ("!!!!!!!!!!!!!!!!!!!DESTROYED ALL HOTWEENS.!!!!!!!!!!!!!!!!");
		
		PositionSwapData positionSwapData = PositionSwap.showPositionSwap(gameStats.score);

		if (positionSwapData.isSwapTriggered)
		{
			pdm.tempPositionSwapData = positionSwapData;
			Application.LoadLevel ("positionswap");
		}
		else
		{
			pdm.tempPositionSwapData = null;
			Application.LoadLevel ("results");
		}

	}

	/// <summary>
	/// Plays the game-over jitter on each node, staggered 10 ms apart.
	/// </summary>
	private IEnumerator initJitteryGrid()
	{
		for (int i = 0; i < gridNodes.Length; i++)
		{
			gridNodes[i].gameObject.GetComponent<Animation>().Play("tile_jitter_gameover");
			yield return new WaitForSeconds(0.01f);
		}
	}

	/// <summary>
	/// Spawns one random-colour tile per node every 0.06 s, so the grid fills in about 0.9 s; the
	/// caller does not wait for it, so play begins while tiles are still appearing.
	/// </summary>
	private IEnumerator createTiles(int[] gridNodeStartValues)
	{
		for (int i = 0; i < gridNodes.Length; i++)
		{
			createTile (i, Tile.TileColor.RandomValue, gridNodeStartValues[i]);

			yield return new WaitForSeconds(0.06f);
		}
		
		// Only delays the end of this coroutine; nothing waits on it.
		yield return new WaitForSeconds(0.5f);
	}

	/// <summary>
	/// Fixed tutorial layout; nodes 1, 5, 6, 7 and 8 fall to the last branch and get a random
	/// colour at value 1.
	/// </summary>
	private void createTilesTutorial()
	{
		for (int i = 0; i < gridNodes.Length; i++)
		{
			if (i == 0)
			{
				createTile(i, Tile.TileColor.Blue, 3);
			}
			else if (i == 2)
			{
				createTile(i, Tile.TileColor.Blue, 2);
			}
			else if (i == 3)
			{
				createTile(i, Tile.TileColor.Green, 2);
			}
			else if (i == 4)
			{
				createTile(i, Tile.TileColor.Blue, 1);
			}
			else if (i == 9)
			{
				createTile(i, Tile.TileColor.Blue, 1);
			}
			else if (i == 10)
			{
				createTile(i, Tile.TileColor.Red, 1);
			}
			else if (i == 11)
			{
				createTile(i, Tile.TileColor.Red, 1);
			}
			else if (i == 12)
			{
				createTile(i, Tile.TileColor.Blue, 1);
			}
			else if (i == 13)
			{
				createTile(i, Tile.TileColor.Green, 2);
			}
			else if (i == 14)
			{
				createTile(i, Tile.TileColor.Blue, 2);
			}
			else if (i == 15)
			{
				createTile(i, Tile.TileColor.Green, 3);
			}
			else
			{
				createTile(i, Tile.TileColor.RandomValue, 1);
			}
		}
	}
	
	/// <summary>
	/// Takes a pooled block named Tile_&lt;colour&gt;_&lt;value&gt;, parents it to the node and
	/// binds it into that node's Tile component, which is reused rather than replaced, then bounces
	/// the node into view.
	/// </summary>
	public GameObject createTile(int gridID, Tile.TileColor tileColor = Tile.TileColor.RandomValue,
	                             int tileValue = 1)
	{
		if (tileColor == Tile.TileColor.RandomValue)
		{
			int enumCount = System.Enum.GetNames(typeof(Tile.TileColor)).Length - 2; //-2 because there's the "All" and "RandomValue" value
			// Random.Range with ints excludes the upper bound, so this draws among the lowest
			// enumCount enum values, which must be the playable colours.
			tileColor = (Tile.TileColor)Random.Range(0, enumCount);
		}
		
		// Any colour other than Blue, Green or Red leaves the pool key empty.
		string path = "";
		
		if (tileColor == Tile.TileColor.Blue)
		{
			path = "Tile_Blue_" + tileValue;
		}
		else if(tileColor == Tile.TileColor.Green)
		{
			path = "Tile_Green_" + tileValue;
		}
		else if (tileColor == Tile.TileColor.Red)
		{
			path = "Tile_Red_" + tileValue;
		}
		
		GameObject newBlock = GameHelper.Instance.createGameObjectFromPool(path, gridNodes[gridID]);
		// Pushes the block to the tile depth on top of whatever local position the pool gave it.
		newBlock.transform.localPosition += new Vector3(0, 0, zOrderTile);
		newBlock.transform.localScale = Vector3.one;
		newBlock.transform.localRotation = Quaternion.identity;

		//Clear tile effect
		ParticleSystem[] blockFx = newBlock.GetComponentsInChildren<ParticleSystem>();
		// Pooled blocks may carry particles from their last use, so they are cleared before reuse.
		if (blockFx != null)
		{
			for (int m = 0; m < blockFx.Length; m++)
			{
				blockFx[m].Clear();
			}
		}

		// The Tile object belongs to the grid node, so only its fields change here; each call sets
		// Active, which re-opens the node to input.
		Tile newTile = tileNodes[gridID];
		newTile.id = gridID;
		newTile.color = tileColor;
		newTile.tileValue = tileValue;
		newTile.blockSprite = newBlock.GetComponent<tk2dSprite>();
		newTile.eventReceiverStatus = Tile.EventReceiverStatus.Active;

		// Starts slightly shrunk, then the node bounces to 1.5 and back to 1.0 over 0.1 s each.
		newTile.SetScale(
			new Vector3(0.81f, 0.81f, 1f)
		);
		
		float[] scaleValues = { 1.5f, 1.0f };
		float[] scaleTiming = { 0.1f, 0.1f };
		Sequence newTileBounce = MojoTweenHelper.createSequenceBounce(gridNodes[gridID].gameObject, scaleValues, scaleTiming);
		
		newTileBounce.Play();

		return newBlock;
	}

	/// <summary>
	/// Deactivates the nodes without returning their blocks to the pool.
	/// </summary>
	public void hideTiles()
	{
		for (int i = 0; i < gridNodes.Length; i++)
		{
			gridNodes[i].gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Returns every block to the pool and marks each node empty.
	/// </summary>
	public void destroyTiles()
	{
		for (int i = 0; i < gridNodes.Length; i++)
		{
			destroyTile(i, false);
		}
	}

	public void destroyTilesImmediate()
	{
		for (int i = 0; i < gridNodes.Length; i++)
		{
			destroyTile(i, true);
		}
	}
	
	/// <summary>
	/// Returns the node's block to the pool and sets tileValue to -1, the value the final blast and
	/// booster checks read as an empty node.
	/// </summary>
	public void destroyTile(int gridID, bool isImmediate = true)
	{
		Tile tile = tileNodes [gridID];
		if (isImmediate)
		{
			if (tile.blockSprite != null)
			{
				PoolManager.Despawn(tile.blockSprite.gameObject);
			}
		}
		else
		{
			if (tile.blockSprite != null)
			{
				PoolManager.Despawn(tile.blockSprite.gameObject);
			}
		}
		tile.tileValue = -1;
	}
	
	/// <summary>
	/// Parks the marker of the first slot holding this ID; the slot value itself is left for the
	/// caller to clear.
	/// </summary>
	public void destroySelector(int gridID)
	{
		if (selectedTiles[0] == gridID)
		{
			selectorObjs[0].transform.localPosition = new Vector3(-2, -2, 0);
		}
		else if (selectedTiles[1] == gridID)
		{
			selectorObjs[1].transform.localPosition = new Vector3(-2, -2, 0);
		}
	}

	/// <summary>
	/// Parks both markers; selectedTiles is reset separately by newGame.
	/// </summary>
	public void destroySelectorAll()
	{
		for (int i = 0; i < selectorObjs.Length; i++)
		{
			selectorObjs[i].transform.localPosition = new Vector3(-2, -2, 0);
		}
	}
	
	/// <summary>
	/// Kills the colour's sequence only if it exists and is not already destroyed.
	/// </summary>
	public void destroyEffectSequence(Tile.TileColor colorType)
	{
		if (effectSequences.ContainsKey(colorType) 
		    && !effectSequences[colorType].destroyed)
		{
			effectSequences[colorType].Kill();
		}
	}
	
	public void destroyEffectSequencesAll()
	{
		foreach (KeyValuePair<Tile.TileColor, Sequence> data in effectSequences)
		{
			if (!data.Value.destroyed)
			{
				data.Value.Kill();
			}
		}
	}
	
	/// <summary>
	/// Despawns every regeneration frame; the dictionary entries themselves are left in place.
	/// </summary>
	public void destroyTileRegenFrames()
	{
		foreach (KeyValuePair<int, GameObject> data in this.tileRegenFrames)
		{
			PoolManager.Despawn(data.Value);
		}
	}
	
	/// <summary>
	/// Direct array lookup with no range check, so an ID outside 0 to 15 throws.
	/// </summary>
	public Tile getTileByGridID(int gridID)
	{
		return tileNodes[gridID];
	}

	/// <summary>
	/// Adds to the active-orb count and clamps it to 0 through GameSettings.maxAmountOfOrbs, so
	/// repeated kills or adds cannot leave that range.
	/// </summary>
	private void updateOrbsActiveCount(int appendValue)
	{
		gameStats.orbsInEffect = gameStats.orbsInEffect + appendValue;

		if (gameStats.orbsInEffect > GameSettings.maxAmountOfOrbs)
		{
			gameStats.orbsInEffect = GameSettings.maxAmountOfOrbs;
		}
		
		if (gameStats.orbsInEffect < 0)
		{
			gameStats.orbsInEffect = 0;
		}
	}

	/// <summary>
	/// Triggered when a fusion goes past star level: if that colour is already running it pays a
	/// flat 10000 instead of adding time; otherwise it counts a new orb and fills the timer. A
	/// false addTime does nothing.
	/// </summary>
	public void setStarOrbEffect(Tile.TileColor orbType, bool addTime)
	{
		if (addTime)
		{
			//TRACK THE ORBS COUNT HERE
			float timeToAppend = 0;

			// timeToAppend stays 0 on this path, so the timer and the fusion effect are left
			// unchanged.
			if (gameStats.starOrbTimer[orbType] > 0f)
			{
				gameStats.score += 10000;
				updateScoreLabel(gameStats.score);
			}
			else
			{
				updateOrbsActiveCount(+1);

              	// With the PowerupDurationBooster the amount is maximumPossibleOrbTime plus
              	// another 3 s, while the timer below is clamped at maximumPossibleOrbTime and the
              	// fusion effect receives the full amount.
              	timeToAppend = maximumPossibleOrbTime;

				if (isBoosterEnabled(ShopItemType.PowerupDurationBooster))
				{
				    timeToAppend += 3f;
				}

				// Only logs the time as capped at the maximum; it changes no values.
				if (GameSettings.currentMage.hasAbility("maxEssenceDuration"))
				{
					float realTimeAppended = timeToAppend;
					if (realTimeAppended > maximumPossibleOrbTime)
					{
						realTimeAppended = maximumPossibleOrbTime;
					}
					logToDebugConsole("[maxEssenceDuration] triggered - Essence duration added "
					                  + realTimeAppended + "s." );
				}
			}

			gameStats.starOrbTimer[orbType] += timeToAppend;
			if (gameStats.starOrbTimer[orbType] > maximumPossibleOrbTime)
			{
				gameStats.starOrbTimer[orbType] = maximumPossibleOrbTime;
			}
			
			// Passes the same amount to the matching colour's fusion effect.
			switch(orbType)
			{
				case Tile.TileColor.Red:
					fusionEffectRed.addDuration(timeToAppend);
					break;
				case Tile.TileColor.Green:
					fusionEffectGreen.addDuration(timeToAppend);
					break;
				case Tile.TileColor.Blue:
					fusionEffectBlue.addDuration(timeToAppend);
					break;
			}
		}
	}
	
	/// <summary>
	/// Zeroes the colour's timer, stops its effect and empties its slider; the orb count is
	/// decremented whether or not the colour was running, and the clamp keeps it from going
	/// negative when newGame calls this on idle colours.
	/// </summary>
	public void killStarOrbEffect(Tile.TileColor orbType)
	{
		switch(orbType)
		{
			case Tile.TileColor.Red:
				gameStats.starOrbTimer[orbType] = 0.0f;
				fusionEffectRed.killEffect();
				updateOrbsActiveCount(-1);
				if (orbIconRed != null)
				{
					orbIconRed.sliderValue = 0.0f;
				}
				break;
			case Tile.TileColor.Green:
				gameStats.starOrbTimer[orbType] = 0.0f;
				fusionEffectGreen.killEffect();
				updateOrbsActiveCount(-1);
				if (orbIconGreen != null)
				{
					orbIconGreen.sliderValue = 0.0f;
				}
				break;
			case Tile.TileColor.Blue:
				gameStats.starOrbTimer[orbType] = 0.0f;
				fusionEffectBlue.killEffect();
				updateOrbsActiveCount(-1);
				if (orbIconBlue != null)
				{
					orbIconBlue.sliderValue = 0.0f;
				}
				break;
		}
	}
	
	/// <summary>
	/// Clears all three colours; onGameOver and newGame both rely on this.
	/// </summary>
	public void killAllOrbEffects()
	{
		killStarOrbEffect(Tile.TileColor.Blue);
		killStarOrbEffect(Tile.TileColor.Red);
		killStarOrbEffect(Tile.TileColor.Green);
	}
	
	/// <summary>
	/// Ticks one essence timer: on expiry it releases the orb slot and empties the slider,
	/// otherwise the slider shows remaining over maximum, for example 3.5 of 7 s gives 0.5.
	/// </summary>
	private void updateStarOrbEffectTimer(float tDelta, Tile.TileColor orbColor, UISlider orbIcon)
	{
		if (gameStats.starOrbTimer[orbColor] > 0)
		{
			gameStats.starOrbTimer[orbColor] -= tDelta;
			
			if (gameStats.starOrbTimer[orbColor] <= 0)
			{
				updateOrbsActiveCount(-1);
				gameStats.starOrbTimer[orbColor] = 0;
				orbIcon.sliderValue = 0;
			}
			else
			{
				float progressBar = (gameStats.starOrbTimer[orbColor] / maximumPossibleOrbTime);

				orbIcon.sliderValue = progressBar;
			}
		}
	}

	/// <summary>
	/// Called when green essence starts: every node still regenerating is restarted through
	/// createTileRegenerationTimer, which with green active forces a 1 s green frame, so the
	/// remaining-time value computed below is replaced.
	/// </summary>
	private void instantSpawnRegeneratingTiles()
	{
		// Keys are collected first because createTileRegenerationTimer writes to
		// tileRegenTweeners, which would invalidate an enumeration still running over it.
		List<int> keysForInstantSpawn = new List<int>();

		foreach (KeyValuePair<int, Tweener> data in tileRegenTweeners)
		{
			if (!data.Value.destroyed)
			{
				keysForInstantSpawn.Add(data.Key);
			}
		}

		for (int i = 0; i < keysForInstantSpawn.Count; i++)
		{
			int idToUse = keysForInstantSpawn [i];
			float completeDurationValue = tileRegenTweeners [idToUse].fullDuration - tileRegenTweeners [idToUse].fullElapsed;

			createTileRegenerationTimer(idToUse, completeDurationValue, onAnimationCompleteTileRegeneration);
		}
	}

	/// <summary>
	/// Shows a growing, spinning frame over a node and calls the callback with the grid ID when it
	/// ends; with green essence running the duration is forced to 1 s and the green frame is used.
	/// </summary>
	public void createTileRegenerationTimer(int gridID, float time,
	                                        TweenDelegate.TweenCallbackWParms callback = null)
	{
		GameObject timer; 

		if (gameStats.starOrbTimer[Tile.TileColor.Green] > 0)
		{
			time = 1f; // while the green essence is active, the frame uses a fixed duration
			// Frames are parented to the node's parent, so they are not children of the tile node
			// they cover.
			timer = GameHelper.Instance.createGameObjectFromPool("FrameGreen", gridNodes[gridID].parent);
		}
		else
		{
			timer = GameHelper.Instance.createGameObjectFromPool("Frame", gridNodes[gridID].parent);
		}

		timer.transform.localPosition += new Vector3(0, 0, zOrderFrame);

		// A node keeps one frame: an existing one is despawned and replaced.
		if (tileRegenFrames.ContainsKey(gridID))
		{
			PoolManager.Despawn(tileRegenFrames[gridID]);
			tileRegenFrames[gridID] = timer;
		}
		else
		{
			tileRegenFrames.Add(gridID, timer);
		}
		
		tileRegenFrames[gridID].transform.localScale = new Vector3(0.05f, 0.05f, 1f);
		// Grows from 0.05 to full scale while turning through 360 degrees; OnComplete passes
		// gridID so the callback knows which node to respawn.
		TweenParms spawnParm = new TweenParms()
			.Prop ("localScale", Vector3.one)
				.Prop ("localEulerAngles", new Vector3(0f, 0f, 360f))
				.OnComplete(callback, gridID);
		Tweener frameAnimation = HOTween.To(tileRegenFrames[gridID].transform, time, spawnParm);


		// The old tween for this node is killed so one growth tween per node remains.
		if (tileRegenTweeners.ContainsKey(gridID))
		{
			tileRegenTweeners[gridID].Kill();
			tileRegenTweeners[gridID] = frameAnimation;
		}
		else
		{
			tileRegenTweeners.Add(gridID, frameAnimation);
		}
	}
	
	/// <summary>
	/// Removes the node's frame and, unless the round has Ended, spawns a value 1 tile of random
	/// colour, or value 2 when the spawnAutoUpgrade roll succeeds during its configured essence;
	/// tiles also regenerate during Warmup and Tutorial.
	/// </summary>
	public void onAnimationCompleteTileRegeneration(int tileID)
	{
		//Destroy the timer
		if (tileRegenFrames.ContainsKey(tileID))
		{
			PoolManager.Despawn(tileRegenFrames[tileID]);
			tileRegenFrames.Remove(tileID);
		}
		
		//Regenerate the tiles only if the game is still on progress, otherwise just do nothing.
		if (gameStats.gameState != GameState.Ended)
		{
			int newTileValue = 1;

			if (GameSettings.currentMage.hasAbility("spawnAutoUpgrade"))
			{
				Dictionary<string, string> abilityData = GameSettings.currentMage.getAbility("spawnAutoUpgrade");

				string colorActiveString = abilityData["colorActive"];

				if (!string.IsNullOrEmpty(colorActiveString))
				{

					float percentRateToTriggerUpgrade = 0f;
					float.TryParse(abilityData["valueBonus"], out percentRateToTriggerUpgrade);

					float amountPerLevelToTriggerUpgrade = 0f;
					float.TryParse(abilityData["amountPerLevel"], out amountPerLevelToTriggerUpgrade);

					// Enum.Parse throws if colorActive is not a TileColor name.
					Tile.TileColor colorActive = (Tile.TileColor)System.Enum.Parse(typeof(Tile.TileColor), colorActiveString);

					// The ability applies only while its configured essence is running.
					bool isColorActive = gameStats.starOrbTimer.ContainsKey(colorActive)
						&& gameStats.starOrbTimer[colorActive] > 0;

					if (isColorActive)
					{
						int totalPercentRateToTriggerUpgrade = 0;
						// Example: valueBonus 20, amountPerLevel 5, level 3 gives 35, so a roll of
						// 0 to 34 out of 0 to 99 upgrades the tile, a 35% chance.
						totalPercentRateToTriggerUpgrade = (int)(percentRateToTriggerUpgrade + (amountPerLevelToTriggerUpgrade * GameSettings.currentMage.currentLevel));

						int newRandonRoll = Random.Range(0, 100);

						if (newRandonRoll >=0 && newRandonRoll < totalPercentRateToTriggerUpgrade)
						{
							newTileValue = 2;

							logToDebugConsole("[spawnAutoUpgrade] triggered - Auto upgrade succeed on Tile " + tileID + " (Roll "
							                  + totalPercentRateToTriggerUpgrade + "%)");
						}
						else
						{
							logToDebugConsole("[spawnAutoUpgrade] triggered - Auto upgrade failed on Tile " + tileID + " (Roll "
							                  + totalPercentRateToTriggerUpgrade + "%)");
						}
					}
				}
			}

			// createTile already activates the tile; the tutorial then overrides that status.
			createTile(tileID, Tile.TileColor.RandomValue, newTileValue);
			Tile tile = getTileByGridID(tileID);
			tile.eventReceiverStatus = Tile.EventReceiverStatus.Active;

			if (isTutorial)
			{
				tile.eventReceiverStatus = Tile.EventReceiverStatus.TutorialInactive;
			}
		}
	}
	
	/// <summary>
	/// HOTween completion form used by createTileRegenerationTimer; parms[0] is the grid ID passed
	/// through OnComplete.
	/// </summary>
	public void onAnimationCompleteTileRegeneration(TweenEvent e)
	{
		int id = (int)e.parms[0];

		onAnimationCompleteTileRegeneration (id);
	}
	
	/// <summary>
	/// Deselects the tile if it already holds a slot, otherwise places it in the first empty slot
	/// and moves that slot's marker to it; only filling the first slot plays a sound.
	/// </summary>
	public void toggleTileSelection(int tileID)
	{
		int tileIndexInSelection = -1;
		
		if (selectedTiles[0] == tileID)
		{
			tileIndexInSelection = 0;
		}
		else if (selectedTiles[1] == tileID)
		{
			tileIndexInSelection = 1;
		}
		
		// Deselecting also restores the tile's scale and plays the second selector sound.
		if (tileIndexInSelection != -1) // If the value is equal, remove the selection.
		{
			destroySelector (tileID);
			selectedTiles[tileIndexInSelection] = -1;

			Tile tile = getTileByGridID(tileID);
			
			tile.SetScale(Vector3.one);
			
			AudioManager.playOneShot(audioBank.selector[1]);
		}
		else // If the value is not equal, add a selection.
		{
			// If both slots are already taken, emptySlotValue stays -1 and the array write below
			// throws.
			int emptySlotValue = -1;
			if (selectedTiles[0] == -1)
			{
				AudioManager.playOneShot(audioBank.selector[0]);
				emptySlotValue = 0;
			}
			else if (selectedTiles[1] == -1)
			{
				emptySlotValue = 1;
			}
			
			selectedTiles[emptySlotValue] = tileID;
			
			Vector3 newWorldPosition = gridNodes[tileID].transform.position;

			// The marker goes 0.5 nearer the camera than the node in world space so it draws over
			// the tile.
			selectorObjs[emptySlotValue].transform.position = new Vector3(newWorldPosition.x, newWorldPosition.y,
			                                                              newWorldPosition.z - 0.5f);
		}
	}
	
	/// <summary>
	/// Resolves only when both slots are filled; the slots are cleared later by the success path or
	/// by the mismatch callbacks.
	/// </summary>
	public void checkTileMatch()
	{
		if ((selectedTiles[0] != -1) && (selectedTiles[1] != -1))
		{
			int selectedID1 = selectedTiles[0];
			int selectedID2 = selectedTiles[1];
			
			doTileResolution(selectedID1, selectedID2);
		}
	}
	
	/// <summary>
	/// Both tiles go to Cooldown first so further taps are ignored until the success or mismatch
	/// path re-enables them; a match needs equal colour and equal value.
	/// </summary>
	public void doTileResolution(int tileId1, int tileId2)
	{
		Tile selectedTile1 = getTileByGridID(tileId1);
		Tile selectedTile2 = getTileByGridID(tileId2);
		
		selectedTile1.eventReceiverStatus = Tile.EventReceiverStatus.Cooldown;
		selectedTile2.eventReceiverStatus = Tile.EventReceiverStatus.Cooldown;
		
		if ((selectedTile1.color == selectedTile2.color)
		    && (selectedTile1.tileValue == selectedTile2.tileValue))
		{
			doTileAnimationMatchSuccess (tileId1, tileId2);
		}
		else
		{
			doTileAnimationMatchError (tileId1, tileId2);
		}
	}
	
	/// <summary>
	/// Only essence-forming fusions show anything: the colour's sound, or the all-colours sound
	/// once every orb slot is filled, plus a star effect at the node.
	/// </summary>
	public void doFusionEffect(int tileID, Tile.TileColor tileColor, bool isMax = false)
	{
		if (isMax)
		{
			switch(tileColor)
			{
				case (Tile.TileColor.Red):
					// The success path calls this after setStarOrbEffect, so the new orb is
					// already counted; with a maximum of 3 and two running, the third fusion plays
					// starEffectAll.
					if (gameStats.orbsInEffect < GameSettings.maxAmountOfOrbs)
					{
						AudioManager.playOneShot(audioBank.starEffectRed);
					}
					else
					{
						AudioManager.playOneShot(audioBank.starEffectAll);
					}
	                GameObject fusionEffectRed = GameHelper.Instance.createGameObjectFromPool("FusionEffect_StarRed", gridNodes[tileID]);
	                fusionEffectRed.transform.localPosition = new Vector3(0, 0, -0.1f);
					break;
				case Tile.TileColor.Green:
					if (gameStats.orbsInEffect < GameSettings.maxAmountOfOrbs)
					{
						AudioManager.playOneShot(audioBank.starEffectGreen);
					}
					else
					{
						AudioManager.playOneShot(audioBank.starEffectAll);
					}
	                GameObject fusionEffectGreen = GameHelper.Instance.createGameObjectFromPool("FusionEffect_StarGreen", gridNodes[tileID]);
	                fusionEffectGreen.transform.localPosition = new Vector3(0, 0, -0.1f);
					break;
				case Tile.TileColor.Blue:
					if (gameStats.orbsInEffect < GameSettings.maxAmountOfOrbs)
					{
						AudioManager.playOneShot(audioBank.starEffectBlue);
					}
					else
					{
						AudioManager.playOneShot(audioBank.starEffectAll);
					}
	                GameObject fusionEffectBlue = GameHelper.Instance.createGameObjectFromPool("FusionEffect_StarBlue", gridNodes[tileID]);
	                fusionEffectBlue.transform.localPosition = new Vector3(0, 0, -0.1f);
					break;
			}
		}
	}

	/// <summary>
	/// Final-blast version of the star effect: same colour prefab at the node, always with the
	/// finalBlast sound.
	/// </summary>
	private void doFinalBlastEffect(int tileID, Tile.TileColor tileColor)
	{
		switch(tileColor)
		{
			case (Tile.TileColor.Red):
				AudioManager.playOneShot(audioBank.finalBlast);
                GameObject fusionEffectRed = GameHelper.Instance.createGameObjectFromPool("FusionEffect_StarRed", gridNodes[tileID]);
                fusionEffectRed.transform.localPosition = new Vector3(0, 0, -0.1f);
				break;
			case Tile.TileColor.Green:
				AudioManager.playOneShot(audioBank.finalBlast);
                GameObject fusionEffectGreen = GameHelper.Instance.createGameObjectFromPool("FusionEffect_StarGreen", gridNodes[tileID]);
                fusionEffectGreen.transform.localPosition = new Vector3(0, 0, -0.1f);
				break;
			case Tile.TileColor.Blue:
				AudioManager.playOneShot(audioBank.finalBlast);
                GameObject fusionEffectBlue = GameHelper.Instance.createGameObjectFromPool("FusionEffect_StarBlue", gridNodes[tileID]);
                fusionEffectBlue.transform.localPosition = new Vector3(0, 0, -0.1f);
				break;
		}
	}
	
	
	
	
	/// <summary>
	/// Puts the camera object back at local x and y 0, keeping its z, after a shake.
	/// </summary>
	public void onCameraJitterComplete(TweenEvent e)
	{
		GameObject cameraObject = (GameObject)e.parms[0];
		Vector3 pos = cameraObject.transform.localPosition;
		pos.x = 0;
		pos.y = 0;
		cameraObject.transform.localPosition = pos;
	}
	
	/// <summary>
	/// Plays the checkpoint sound on every multiple of 10 and picks a fusion prefab and camera
	/// shake by GameSettings combo tiers; below tier 1 there is no shake.
	/// </summary>
	public void doComboEffect(int tileID, int comboCount)
	{
		//Handle audio here!
		if ((comboCount % 10) == 0)
		{
			AudioManager.playOneShot(audioBank.comboCheckpoint1);
		}
		
		if (comboCount < GameSettings.comboEffectTier1)
		{
			//Normal
			GameHelper.Instance.createGameObjectFromPool("FusionEffect_Normal", gridNodes[tileID]);
		}
		else if (comboCount >= GameSettings.comboEffectTier1
		         && comboCount < GameSettings.comboEffectTier2)
		{
			GameHelper.Instance.createGameObjectFromPool("FusionEffect_Combo_1", gridNodes[tileID]);
			mainCameraAnimation.Play("cam_jitter_combo_0");
			uiCameraAnimation.Play("uicam_jitter_combo_0");
		}
		else if (comboCount >= GameSettings.comboEffectTier2
		         && comboCount < GameSettings.comboEffectTier3)
		{
			GameHelper.Instance.createGameObjectFromPool("FusionEffect_Combo_2", gridNodes[tileID]);
			mainCameraAnimation.Play("cam_jitter_combo_1");
			uiCameraAnimation.Play("uicam_jitter_combo_1");
		}
		else if (comboCount >= GameSettings.comboEffectTier3
		         && comboCount < GameSettings.comboEffectTier4)
		{
			GameHelper.Instance.createGameObjectFromPool("FusionEffect_Combo_3", gridNodes[tileID]);
			mainCameraAnimation.Play("cam_jitter_combo_2");
			uiCameraAnimation.Play("uicam_jitter_combo_2");
		}
		else if (comboCount >= GameSettings.comboEffectTier4)
		{
			GameHelper.Instance.createGameObjectFromPool("FusionEffect_Combo_4", gridNodes[tileID]);
			mainCameraAnimation.Play("cam_jitter_combo_3");
			uiCameraAnimation.Play("uicam_jitter_combo_3");
		}
	}

	/// <summary>
	/// Temple aura bonus, paid only while every orb slot is active: 1000, plus 1000 with
	/// FusionFrenzyBooster, plus a mage percentage; it also adds to triColorScoreTotal and is 0
	/// otherwise.
	/// </summary>
	private int getTempleAuraScoreBonus()
	{
		int templeAuraBonusScoreToReturn = 0;
		
		if (gameStats.orbsInEffect >= GameSettings.maxAmountOfOrbs)
		{
			int totalBaseBonusScore = 1000;
			if (isBoosterEnabled(ShopItemType.FusionFrenzyBooster))
			{
				totalBaseBonusScore += 1000;
			}

			if (GameSettings.currentMage.hasAbility("templeAuraBonus"))
			{
				Dictionary<string, string> abilityData = GameSettings.currentMage.getAbility("templeAuraBonus");
				
				float valueBonusFloat = 0f;
				float.TryParse(abilityData["valueBonus"], out valueBonusFloat);
				
				float amountPerLevelFloat = 0f;
				float.TryParse(abilityData["amountPerLevel"], out amountPerLevelFloat);
				
				valueBonusFloat = (valueBonusFloat + (amountPerLevelFloat * GameSettings.currentMage.currentLevel))/100f;
				
				// Example: valueBonus 10, amountPerLevel 2, level 5 gives 0.2; with the booster
				// 2000 * 0.2 = 400, so 2400 is paid.
				int templeBonus = (int)(valueBonusFloat * totalBaseBonusScore);

				logToDebugConsole("[templeAuraBonus] triggered - Added " + templeBonus + " score to the temple aura score of " + totalBaseBonusScore + ".");
				
				totalBaseBonusScore += templeBonus;
			}
			
			gameStats.triColorScoreTotal += totalBaseBonusScore;
			
			templeAuraBonusScoreToReturn = totalBaseBonusScore;
		}

		return templeAuraBonusScoreToReturn;
	}
	
	/// <summary>
	/// Scores a match and advances the combo: sets the combo window, the highest combo and the
	/// total score, starts the label roll and returns the points, truncated to int.
	/// </summary>
	public int getScoreForMatch(int tileValue)
	{
		float scoreToReturn = 0;
		
		float tileBaseScore = 0;
		float colorMatchBonusModifier = 1;
		float comboScoreBonusModifier = 1;
		
		// Base points by the pre-merge value: 1 gives 50, 2 gives 150, 3 and anything else 500.
		switch (tileValue)
		{
			case 1:
				tileBaseScore += 50f;
				break;
			case 2:
				tileBaseScore += 150f;
				break;
			case 3:
			default:
				tileBaseScore += 500f;
				break;
		}
		
		// Red essence triples only the base points.
		if (gameStats.starOrbTimer[Tile.TileColor.Red] > 0)
		{
			colorMatchBonusModifier = 3f;
		}

		// Each match adds 1 to the combo plus any comboAccelerator bonus, so the bonus, window and
		// mage ability below all use the new count.
		int comboBonusAmount = 1 + mageAbilityComboAccelerator();

		gameStats.comboCount = gameStats.comboCount + comboBonusAmount;

		if (gameStats.comboCount > gameStats.highestComboCount)
		{
			gameStats.highestComboCount = gameStats.comboCount;
		}
		
		// The combo bonus is added to the base points, not multiplied.
		comboScoreBonusModifier = GameSettings.getComboBonus(gameStats.comboCount);
		
		gameStats.comboWindow = GameSettings.getComboWindow(gameStats.comboCount);
		
		// ComboWindowBooster lengthens every window by 0.1 s.
		if (isBoosterEnabled(ShopItemType.ComboWindowBooster))
		{
			gameStats.comboWindow += 0.1f;
		}
		
		float mageBonusBaseBonusScorePerMatch = 0f;

		if (GameSettings.currentMage.hasAbility("matchScoreBonus"))
		{
			Dictionary<string, string> abilityData = GameSettings.currentMage.getAbility("matchScoreBonus");

			string colorActiveString = abilityData["colorActive"];

			if (!string.IsNullOrEmpty(colorActiveString))
			{

				float baseBonusForMatchToAdd = 0f;
				float.TryParse(abilityData["valueBonus"], out baseBonusForMatchToAdd);
				
				float amountPerLevelToAdd = 0f;
				float.TryParse(abilityData["amountPerLevel"], out amountPerLevelToAdd);

				Tile.TileColor colorActive = (Tile.TileColor)System.Enum.Parse(typeof(Tile.TileColor), colorActiveString);

			    bool isColorActive = gameStats.starOrbTimer.ContainsKey(colorActive)
					&& gameStats.starOrbTimer[colorActive] > 0;

				if (isColorActive)
				{

					// Example: valueBonus 20, amountPerLevel 5, level 2 gives 30 per combo step;
					// at combo 4 that adds 120.
					mageBonusBaseBonusScorePerMatch = (baseBonusForMatchToAdd + (amountPerLevelToAdd * GameSettings.currentMage.currentLevel))
						* gameStats.comboCount;

					logToDebugConsole("[matchScoreBonus] triggered - During " + colorActive.ToString() + " Essence and added "
					                  + mageBonusBaseBonusScorePerMatch + " bonus score to match.");
				}
			}
		}

		// Example: value 2 under red essence at combo 4 gives 150 * 3 plus getComboBonus(4) plus
		// any aura and mage bonus.
		scoreToReturn = (tileBaseScore * colorMatchBonusModifier) + comboScoreBonusModifier
			+ getTempleAuraScoreBonus() + mageBonusBaseBonusScorePerMatch;
		
		gameStats.score += (int)scoreToReturn;
		
		updateScoreLabelAnimated(gameStats.score);

		return (int)scoreToReturn;
	}

	/// <summary>
	/// Rolls the label from its shown value to toValue in about ten 0.05 s steps; the step is the
	/// difference over 10, rounded up, so 1200 to 1850 moves 65 per step, and an equal value ends
	/// at once.
	/// </summary>
	IEnumerator scoreAnimation(int toValue)
	{
		int labelValue 	= scoreLabelNumberValueTracker;
		int currValue 	= toValue;

		float timeInterval = 0.05f;
		float totalTime = 0.5f;

		int rollAmount = Mathf.Abs(currValue - labelValue);

		bool isReverse = false;
		if (currValue - labelValue < 0)
		{
			isReverse = true;
		}

		int scorePerStep = Mathf.CeilToInt(rollAmount / (totalTime / timeInterval));

		// Each branch overshoots and then snaps to the target, so the final number is exact.
		while (true)
		{
			if (!isReverse)
			{
				labelValue += scorePerStep;
				if (labelValue >= currValue)
				{
					labelValue = currValue;
					updateScoreLabel(labelValue);
					break;
				}
			}
			else
			{
				labelValue -= scorePerStep;
				if (labelValue <= currValue)
				{
					labelValue = currValue;
					updateScoreLabel(labelValue);
					break;
				}
			}

			updateScoreLabel(labelValue);
			yield return new WaitForSeconds(timeInterval);
		}
	}
	
	/// <summary>
	/// Cancels any roll in progress before starting a new one from the currently shown value; both
	/// calls use the coroutine name so the stop can find it.
	/// </summary>
	public void updateScoreLabelAnimated(int score)
	{
		StopCoroutine("scoreAnimation");
		StartCoroutine("scoreAnimation", score);
	}


    /// <summary>
    /// Pads the score to 7 digits with leading zeros in one colour tag and the digits in another,
    /// so 1234 becomes [FFFFFF]000[-][F9F9F9]1234[-]; 7 or more digits get no padding.
    /// </summary>
    public void updateScoreLabel(int score)
    {
		// Recorded even when the label is missing, since scoreAnimation starts from this value.
		scoreLabelNumberValueTracker = score;

        //checks if first font is enough for the score label
		//7 = max digit for a unified look
        int scoreMaxDigit = 7;
        int scoreLabelCount = score.ToString().Length;
        int maxDigitMinus = scoreMaxDigit - scoreLabelCount;

        string formattedText = "[FFFFFF]";
        for (int i = 0; i < maxDigitMinus; i++)
        {
            formattedText += "0";
        }
        formattedText += "[-]";


        formattedText = formattedText + "[F9F9F9]" + score + "[-]";

        if (scoreLabel != null)
        {
            scoreLabel.text = formattedText;
        }
    }
	
	/// <summary>
	/// Extra combo steps for a match: with colorActive All it needs every orb slot filled,
	/// otherwise that colour's essence running; valueBonus must parse as an integer, or the result
	/// is 0.
	/// </summary>
	private int mageAbilityComboAccelerator()
	{
		int comboAccelerationAmount = 0;

		if (GameSettings.currentMage.hasAbility("comboAccelerator"))
		{
			Dictionary<string, string> abilityData = GameSettings.currentMage.getAbility("comboAccelerator");
			
			string colorActiveString = abilityData["colorActive"];
			
			if (!string.IsNullOrEmpty(colorActiveString))
			{
				Tile.TileColor colorActive = (Tile.TileColor)System.Enum.Parse(typeof(Tile.TileColor), colorActiveString);

				if (colorActive == Tile.TileColor.All) //Trigger at 3 orbs
				{
					if (gameStats.orbsInEffect >= GameSettings.maxAmountOfOrbs)
					{
						int.TryParse(abilityData["valueBonus"], out comboAccelerationAmount);

						logToDebugConsole("[comboAccelerator] triggered - Added " + comboAccelerationAmount + " bonus combo count during TEMPLE AURA.");
					}
				}
				else
				{
					bool isColorActive = gameStats.starOrbTimer.ContainsKey(colorActive)
						&& gameStats.starOrbTimer[colorActive] > 0;
					
					if (isColorActive)
					{
						int.TryParse(abilityData["valueBonus"], out comboAccelerationAmount);

						logToDebugConsole("[comboAccelerator] triggered - Added " + comboAccelerationAmount + " bonus combo count during " +
						                  colorActive.ToString() + " essence." );
					}
				}
			}
		}

		return comboAccelerationAmount;
	}

	/// <summary>
	/// When the matched pair's pre-merge colour and value equal the ability's settings, extends
	/// every running essence by valueBonus plus amountPerLevel times level, in seconds; nothing
	/// here caps the result at maximumPossibleOrbTime.
	/// </summary>
	private void mageAbilityMatchEssenceBonus(int tileValue, Tile.TileColor tileColor)
	{
		if (GameSettings.currentMage.hasAbility("matchEssenceBonus"))
		{
			Dictionary<string, string> abilityData = GameSettings.currentMage.getAbility("matchEssenceBonus");
			
			string colorActiveString = abilityData["colorActive"];
			string tileMatchColorString = abilityData["tileMatchColor"];
			string tileMatchValueString = abilityData["tileMatchValue"];
			
			if (!string.IsNullOrEmpty(colorActiveString) && !string.IsNullOrEmpty(tileMatchColorString) && !string.IsNullOrEmpty(tileMatchValueString))
			{
				
				float valueBonusFloat = 0f;
				float.TryParse(abilityData["valueBonus"], out valueBonusFloat);
				
				float amountPerLevelFloat = 0f;
				float.TryParse(abilityData["amountPerLevel"], out amountPerLevelFloat);
				
				Tile.TileColor colorActive = (Tile.TileColor)System.Enum.Parse(typeof(Tile.TileColor), colorActiveString);
				Tile.TileColor colorTileMatch = (Tile.TileColor)System.Enum.Parse(typeof(Tile.TileColor), tileMatchColorString);
				int tileMatchValueInt = 0;
				int.TryParse(tileMatchValueString, out tileMatchValueInt);
				
				if ((tileMatchValueInt == tileValue) && (colorTileMatch == tileColor ))
				{
					float valueToAdd = 0f;
					
					valueToAdd = valueBonusFloat + (amountPerLevelFloat * GameSettings.currentMage.currentLevel);
					
					if (gameStats.starOrbTimer[Tile.TileColor.Blue] > 0)
					{
						gameStats.starOrbTimer[Tile.TileColor.Blue] = gameStats.starOrbTimer[Tile.TileColor.Blue] + valueToAdd;
						
						logToDebugConsole("[matchEssenceBonus] triggered - Added time to Blue Essence timer: " + valueToAdd);
					}

					if (gameStats.starOrbTimer[Tile.TileColor.Red] > 0)
					{
						gameStats.starOrbTimer[Tile.TileColor.Red] = gameStats.starOrbTimer[Tile.TileColor.Red] + valueToAdd;
						
						logToDebugConsole("[matchEssenceBonus] triggered - Added time to Red Essence timer: " + valueToAdd);
					}

					if (gameStats.starOrbTimer[Tile.TileColor.Green] > 0)
					{
						gameStats.starOrbTimer[Tile.TileColor.Green] = gameStats.starOrbTimer[Tile.TileColor.Green] + valueToAdd;
						
						logToDebugConsole("[matchEssenceBonus] triggered - Added time to Green Essence timer: " + valueToAdd);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Success flow: update stats and score, remove both tiles and clear the selection, show combo
	/// feedback, then either promote tile 2's node to the next value or, past star level, start
	/// that colour's essence and regenerate both nodes.
	/// </summary>
	public void doTileAnimationMatchSuccess(int tileId1, int tileId2)
	{
		Tile tile2 = getTileByGridID(tileId2);
		Tile tile1 = getTileByGridID(tileId1);
		
		Tile.TileColor tileColor = tile2.color;
		// tileValue is the value after merging, one above the matched pair.
		int tileValue = tile2.tileValue + 1;
		
		gameStats.totalMatches++;
		
		if (tileColor == Tile.TileColor.Red)
		{
			gameStats.colorMatchesRed++;
		} else if (tileColor == Tile.TileColor.Green)
		{
			gameStats.colorMatchesGreen++;
		} else if (tileColor == Tile.TileColor.Blue)
		{
			gameStats.colorMatchesBlue++;
		}
		
		// Scored with tile 1's value while the tile still exists; it equals tile 2's after a
		// match.
		int scoreEarned = getScoreForMatch(tile1.tileValue);
		
		// The combo clip index is capped at the last clip: combo 1 plays clip 0, and any combo
		// beyond the array plays the final one.
		AudioManager.playOneShot(audioBank.combo[ Mathf.Min(gameStats.comboCount, audioBank.combo.Length) - 1 ] );
		tile1.SetScale(Vector3.one);
		tile2.SetScale(Vector3.one);
		
		destroySelector(tileId1);
		destroySelector(tileId2);
		
		destroyTile(tileId1, true); // Destroy tile 1 immediately.
		destroyTile(tileId2, true);
		
		// Both slots are cleared here, so the next tap starts a fresh pair.
		selectedTiles[0] = -1;
		selectedTiles[1] = -1;
		
		doComboEffect(tileId2, gameStats.comboCount);
		
		//Mage Loader
		if (gameStats.comboCount % 5 == 0 && pdm.playerData.ftueTracker > 0) //Every 5 combo count, do happy state!
		{
			mageLoader.playAnimation(MageLoaderGame.SpriteState.Happy);
			AudioClip clip = mageLoader.getRandomHappyAudioClip();
			
			if (clip == null)
			{
				GameHelper.Log("    In Game Audio: Happy clip is null");
			}
			
			AudioManager.playOneShot(clip);
		}
		
		// Passes the pre-merge value, which the ability setting is compared with.
		mageAbilityMatchEssenceBonus(tileValue - 1, tileColor);
		
		bool isUpdate = false;
		// Past star level the pair becomes an essence instead of a tile.
		if (tileValue > GameSettings.maxTileLevelBeforeOrb)
		{
			switch(tileColor)
			{
				case (Tile.TileColor.Blue):
					setStarOrbEffect(Tile.TileColor.Blue, true);
					gameStats.blueStarEffectsTotal = gameStats.blueStarEffectsTotal + 1;
					break;
				case (Tile.TileColor.Red):
					setStarOrbEffect(Tile.TileColor.Red, true);
					gameStats.redStarEffectsTotal = gameStats.redStarEffectsTotal + 1;
					break;
				case (Tile.TileColor.Green):
					setStarOrbEffect(Tile.TileColor.Green, true);
					
					// Runs after the green timer is set, so every pending node, and tile 1's frame
					// created below, uses the 1 s green frame.
					instantSpawnRegeneratingTiles();
					
					gameStats.greenStarEffectsTotal = gameStats.greenStarEffectsTotal + 1;
					break;
			}
			
			doFusionEffect(tileId2, tileColor, true);
			isUpdate = true;
			tileValue = 1;
		}
		else
		{
			doFusionEffect(tileId2, tileColor);
		}

		GameHelper.Instance.showFloatyScore(tile2.gameObject.transform, uiMainAnchor.transform, scoreEarned, Color.white);


		// Tile 1's node always regenerates; tile 2's node either holds the merged tile or
		// regenerates too.
		createTileRegenerationTimer(tileId1, GameSettings.TileRegenerationTime, onAnimationCompleteTileRegeneration);
		
		if (!isUpdate)
		{
			createTile(tileId2, tileColor, tileValue);
			
			tile2.eventReceiverStatus = Tile.EventReceiverStatus.Active; //Prevent multi-tap on Match Success.
			if (isTutorial)
			{
				tile2.eventReceiverStatus = Tile.EventReceiverStatus.TutorialInactive;
			}
		}
		else
		{
			createTileRegenerationTimer(tileId2, GameSettings.TileRegenerationTime, onAnimationCompleteTileRegeneration);
		}
	}
	//END TILE MATCH SUCCESS
	
	public void setEntireGridEventReceiverStatus(Tile.EventReceiverStatus status)
	{
		for (int i = 0; i < gridNodes.Length; i++)
		{
			Tile tileScript = getTileByGridID(i);
			
			tileScript.eventReceiverStatus = status;
		}
	}
	
	/// <summary>
	/// Sets one tile's input status by grid ID.
	/// </summary>
	public void setSingleTileEventReceiverStatus(int tileIndex, Tile.EventReceiverStatus status)
	{
		Tile tileScript = getTileByGridID(tileIndex);
		tileScript.eventReceiverStatus = status;
	}
	
	
	/// <summary>
	/// Raises or clears isGridWideEventDisable on every tile; a mismatch raises it and the first
	/// jitter to finish clears it.
	/// </summary>
	public void setEntireGridPenaltyStatus(bool isEnabled)
	{
		for (int i = 0; i < gridNodes.Length; i++)
		{
			Tile tileScript = getTileByGridID(i);
			
			tileScript.isGridWideEventDisable = isEnabled;
		}
	}
	
	/// <summary>
	/// Mismatch: resets the combo, plays the mage's sad reaction for players past ftueTracker 0,
	/// shrinks both tiles and jitters them; each jitter's callback is handed the other tile's ID,
	/// so both IDs are restored once both finish.
	/// </summary>
	public void doTileAnimationMatchError(int tileId1, int tileId2)
	{
		AudioManager.playOneShot(audioBank.matchError);

		if (pdm.playerData.ftueTracker > 0)
		{
			mageLoader.playAnimation(MageLoaderGame.SpriteState.Sad);
			AudioClip clip = mageLoader.getRandomSadAudioClip();
			
			if (clip == null)
			{
				GameHelper.Log("    In Game Audio: Sad clip is null");
			}
			
			AudioManager.playOneShot(clip);

		}
        
	    setEntireGridPenaltyStatus(true);
	
		// Zeroing both ends the combo at once instead of waiting for the window.
		gameStats.comboCount = 0;
		gameStats.comboWindow = 0;
	
		Tile tile2 = getTileByGridID(tileId2);
		Tile tile1 = getTileByGridID(tileId1);
		tile2.SetScale(new Vector3(0.7f, 0.7f, 1f));
		tile1.SetScale(new Vector3(0.7f, 0.7f, 1f));
		
		Sequence failedTileResolutionSequence1 = MojoTweenHelper.createSequenceJitter(tile1.gameObject, jitterMagnitude: 0.03f, jitterFactor: 26, onCompleteCallback: onAnimationCompleteMatchError, onCompleteParams: new object[] { tileId2 });
		failedTileResolutionSequence1.Play();
		Sequence failedTileResolutionSequence2 = MojoTweenHelper.createSequenceJitter(tile2.gameObject, jitterMagnitude: 0.03f, jitterFactor: 26, onCompleteCallback: onAnimationCompleteMatchError, onCompleteParams: new object[] { tileId1 });
		failedTileResolutionSequence2.Play();
	}
	
	public void onAnimationCompleteMatchError(TweenEvent e)
	{
		int id = (int)e.parms[0];
		// Whichever way toggleTileSelection goes, the slot checks below leave this ID out of
		// selectedTiles and its marker parked.
		toggleTileSelection(id);
		Tile tile = getTileByGridID(id);
		// Re-enables the tile that left Cooldown; the tutorial keeps it TutorialInactive.
		tile.eventReceiverStatus = Tile.EventReceiverStatus.Active;

		setEntireGridPenaltyStatus(false);
		
		if (isTutorial)
		{
			tile.eventReceiverStatus = Tile.EventReceiverStatus.TutorialInactive;
		}
		
		tile.Recenter();
		
		if (selectedTiles[0] == id)
		{
			selectedTiles[0] = -1;
		}
		else if (selectedTiles[1] == id)
		{
			selectedTiles[1] = -1;
		}
		
		destroySelector(id);
	}
	
	/// <summary>
	/// Resets everything for a new round in this order: stop the heartbeat and all tweens, clear
	/// frames, selections and tiles, reset the nodes, create fresh stats and time, then start the
	/// tutorial or the normal warmup.
	/// </summary>
	public void newGame()
	{
		StopCoroutine("playEndGameHeartBeatSound");
		// Killing all tweens first means no pending regeneration callback can spawn a tile into
		// the new round.
		HOTween.Kill();
		destroyTileRegenFrames();
		destroyEffectSequencesAll();
		destroySelectorAll();
		
		selectedTiles = new int[2] {-1, -1};
		// Nodes stay empty until the warmup or tutorial creates tiles.
		destroyTilesImmediate();
		
		// Holds updateTimer off again until the new intro's bar animation finishes.
		isTimerStartAnimationOver = false;
		
		setEntireGridEventReceiverStatus(Tile.EventReceiverStatus.SystemTimeout);
		setEntireGridPenaltyStatus(false);
		
		// Undoes any jitter or bounce left on the nodes and refreshes the Tile cache.
		for (int i = 0; i < gridNodes.Length; i++)
		{
			gridNodes[i].localPosition = Vector3.zero;
			gridNodes[i].localScale = Vector3.one;
			tileNodes[i] = gridNodes[i].gameObject.GetComponent<Tile>();
		}
		
		effectSequences = new Dictionary<Tile.TileColor, Sequence> ();
		
		//=====================================================
		
		gameStats = new GameStats();
		// Warmup keeps the round timer still while the intro runs.
		gameStats.gameState = GameState.Warmup;
		gameStats.prevState = GameState.Warmup;
		gameStats.timer = GameSettings.MaxTime;
		
		// Runs after the fresh stats exist, zeroing the sliders and essence effects.
		killAllOrbEffects ();
		
		updateScoreLabel(gameStats.score);

		if (bestScoreLabel != null)
		{
			bestScoreLabel.text = "Best [FFFFFF]" + PlayerDataManager.Instance.playerData.highscore.ToString() + "[-]";
		}
		
		currentHeartBeatTimeInterval = 1.0f;
		
		//BOOSTER TIME
		if (isBoosterEnabled(ShopItemType.TimeBooster))
		{
		    // TimeBooster adds 10 s, so the timer starts above MaxTime.
		    gameStats.timer += 10f;
		}
		
		if (isTutorial)
		{
			tutorialManager.gameObject.SetActive(true);
			
			tutorialManager.init();
			
			warmupTutorialGame();
		}
		else
		{
			warmupGame();
		}
				
	}
	
	/// <summary>
	/// Normal-round warmup; it only forwards to part 2.
	/// </summary>
	public void warmupGame()
	{
		warmupGamePart2();
	}

	/// <summary>
	/// OnComplete target of the timer-bar fill tween in warmupGamePart2.
	/// </summary>
	public void onTimerStartAnimationOver()
	{
		isTimerStartAnimationOver = true;
	}

	/// <summary>
	/// Intro sequence: particles and the ready sound, tiles and play start after 1 s, the timer
	/// panel rises from y -680, the camera eases in while zooming from 0.45 to 1, the score
	/// container drops from y 960, and the timer label and bar fade and fill in. These tweens are
	/// created after newGame's global kill, so they survive it.
	/// </summary>
	public void warmupGamePart2()
	{
		ParticleSystem[] particleCollection = readyStartParticleObj.GetComponentsInChildren<ParticleSystem>();
		for (int i = 0; i < particleCollection.Length; i++)
		{
			particleCollection[i].Play();
		}
		
		AudioManager.playOneShot(audioBank.readyGame);
		StartCoroutine(warmupGamePart2Coroutine());

		//TIMER
		GameObject timerTransformObject = mageLoader.gameObject.transform.parent.gameObject;

		// The panel's resting height is read before moving it, then tweened back there after a 1 s
		// delay.
		float originalHeight = timerTransformObject.transform.localPosition.y;
		
		timerTransformObject.transform.localPosition = new Vector3(0, -680, 0);
		
		Vector3 fromWorldPosition = new Vector3(0, originalHeight, 0);

		TweenParms timerScoreParms = new TweenParms()
			.Delay(1f)
				.Prop("localPosition", fromWorldPosition);
		Tweener timerForegroundAnimation = HOTween.To(timerTransformObject.transform, 1f, timerScoreParms);
		
		//END TIMER
		
		Vector3 newCameraPos = new Vector3(0, -0.25f, -10);
		mainCamera.gameObject.transform.localPosition = newCameraPos;
		
		Vector3 endCameraPos = new Vector3(0, 0, -10);
		TweenParms cameraParm = new TweenParms()
			.Prop("localPosition", endCameraPos);
		Tweener cameraTween = HOTween.To(mainCamera.gameObject.transform, 1f, cameraParm);

		float fromCamera = 0.45f;
		float endCamera = 1f;
		mainCamera.orthographicSize = fromCamera;

		TweenParms cameraOrthSizeParms = new TweenParms()
			.Prop("orthographicSize", endCamera);
		Tweener cameraParmTween = HOTween.To(mainCamera, 1f, cameraOrthSizeParms);
		
		//SCORE LABEL
		Vector3 startPos = new Vector3(scoreContainer.transform.localPosition.x, 960, scoreContainer.transform.localPosition.z);
		
		// The score container's resting position is saved before it is moved to y 960 and tweened
		// back.
		Vector3 pos = scoreContainer.transform.localPosition;
		
		scoreContainer.transform.localPosition = startPos;
		
		TweenParms scoreParms = new TweenParms()
			.Prop("localPosition", pos).Delay(1f)
				.Ease(EaseType.EaseOutExpo);
		Tweener scoreBoardAnimation = HOTween.To(scoreContainer.transform, 1f, scoreParms);
		
		//END SCORE LABEL
		timerLabel.alpha = 0;
		// The label fades in from 1.6 s, once the bar fill has finished.
		TweenParms timerLabelParm = new TweenParms ()
			.Prop("alpha", 1f)
				.Delay (1.6f);
		Tweener timerLabelTweener = HOTween.To (timerLabel, 0.5f, timerLabelParm);
		
		timerBar.alpha = 0;
		TweenParms timerBarAlphaParm = new TweenParms ()
			.Prop("alpha", 1f)
				.Delay (1.0f);
		Tweener timerBarAlphaTweener = HOTween.To (timerBar, 0.1f, timerBarAlphaParm);
		
		// The bar fills from 0 to 1 between 1.0 s and 1.6 s; its completion lets updateTimer take
		// over the bar and label.
		timerBar.value = 0;
		TweenParms timerBarParm = new TweenParms ()
			.Prop("value", 1f)
				.Delay (1.0f)
					.Ease(EaseType.EaseOutExpo)
					.OnComplete(onTimerStartAnimationOver);
		Tweener timerBarTweener = HOTween.To (timerBar, 0.6f, timerBarParm);
	}

	/// <summary>
	/// Waits 1 s of scaled time, then starts the tile spawn without waiting for it and switches to
	/// Playing.
	/// </summary>
	IEnumerator warmupGamePart2Coroutine()
	{
		yield return new WaitForSeconds(1f);
		
		AudioManager.playOneShot(audioBank.goGame);
		StartCoroutine(createTiles(getGridNodeValues()));
		
		startGame();
	}
	/// <summary>
	/// Tutorial warmup: fixed tiles appear at once and the state becomes Tutorial, which Update's
	/// timer block ignores, before the tutorial manager starts.
	/// </summary>
	private void warmupTutorialGame()
	{
		createTilesTutorial();
		gameStats.gameState = GameState.Tutorial;
		
		tutorialManager.startTutorial();
	}
	
	/// <summary>
	/// Switches to Playing, which starts the countdown in Update, and moves the start label off to
	/// x 1000.
	/// </summary>
	public void startGame()
	{
		gameStats.gameState = GameState.Playing;
		
		if (gameStartLabel != null)
		{
			gameStartLabel.transform.localPosition = new Vector3(1000, gameStartLabel.transform.localPosition.y,
				gameStartLabel.transform.localPosition.z);
		}
	}
	
	//This overload is used by the HOTWeen for the createsequence callback.
	public void startGame(TweenEvent e)
	{
		// HOTween callback form that ignores the event.
		startGame();
	}
	
	/// <summary>
	/// Pausing stores the current state and sets timeScale to 0, which also freezes every
	/// WaitForSeconds coroutine; a second pause is ignored so prevState is not overwritten with
	/// Paused.
	/// </summary>
	public void pauseGame(bool toggle)
	{
		if(toggle)
		{
			if (gameStats.gameState == GameState.Paused)
			{
				return;
			}
			gameStats.prevState = gameStats.gameState;
			gameStats.gameState = GameState.Paused;
			Time.timeScale = 0;
			
			AudioManager.Instance.pauseBGM();
		}
		else
		{
			// Resuming restores the stored state and timeScale 1 and restarts the late-round track
			// if the 45 s switch already happened, otherwise the default music.
			gameStats.gameState = gameStats.prevState;
			Time.timeScale = 1;
			
			if (PlayerDataManager.Instance.playerData.settingBGM)
			{
				if (this.isBgmGameplay2Started)
				{
					AudioManager.Instance.playBGM(audioBank.bgmGameplay3);
				}
				else
				{
					AudioManager.Instance.playBGM();
				}
			}
		}
	}
	
	/// <summary>
	/// Returns qty distinct values in floorValue up to ceilingValue - 1 by re-rolling duplicates;
	/// qty must not exceed ceilingValue - floorValue or the loop never ends, and -1 must lie
	/// outside the range since it marks unfilled entries.
	/// </summary>
	public int[] getUniqueID(int qty, int floorValue, int ceilingValue)
	{
		int[] arrayIDs = new int[qty];
		for (int i = 0; i < qty; i++)
		{
			arrayIDs[i] = -1;
		}
		
		for (int i = 0; i < qty; i++)
		{
			bool isChooseNewNode = false;
			while(!isChooseNewNode)
			{
				// Random.Range with ints excludes ceilingValue.
				int roll = UnityEngine.Random.Range(floorValue, ceilingValue);
				
				bool isAlreadyInRoll = false;
				for (int x = 0; x < arrayIDs.Length; x++)
				{
					if (arrayIDs[x] == roll)
					{
						isAlreadyInRoll = true;
						break;
					}
				}
				
				if (!isAlreadyInRoll)
				{
					arrayIDs[i] = roll;
					isChooseNewNode = true;
				}
			}
		}
		
		return arrayIDs;
	}
	
	/// <summary>
	/// Starting value of each node: 1 everywhere, or, with the HeadstartBooster, 3 on 6 distinct
	/// random nodes, which needs at least 6 nodes.
	/// </summary>
	public int[] getGridNodeValues()
	{
		int[] toReturn = new int[gridNodes.Length];
		for (int i = 0; i < toReturn.Length; i++)
		{
			toReturn[i] = 1;
		}
		
		bool isBoosterToogle = isBoosterEnabled(ShopItemType.HeadstartBooster);

		if (isBoosterToogle) //HEADSTART BOOSTER Booster
		{
			int[] arrayIDs = getUniqueID(6, 0, gridNodes.Length);

			for (int i = 0; i < arrayIDs.Length; i++)
			{
				toReturn[arrayIDs[i]] = 3;
			}
		}
		
		return toReturn;
	}

	/// <summary>
	/// Writes to the log every time, and adds a row to the on-screen console only while its table
	/// is active in the hierarchy.
	/// </summary>
	private void logToDebugConsole(string str)
	{
		GameHelper.Log(str);

        if (debugConsoleTable.gameObject.activeInHierarchy)
        {
            GameObject newData = GameHelper.Instance.createGameObjectPrefab(PrefabPath + "/DebugConsoleLine",
	            debugConsoleTable.gameObject.transform);
            newData.name = debugLogId.ToString();
            newData.transform.localScale = Vector3.one;

            UILabel comp = newData.GetComponent<UILabel>();
            comp.text = str;

            // Even-numbered rows are tinted grey; odd rows keep the prefab's colour.
            if ((debugLogId % 2) == 0)
            {
                comp.color = new Color(0.72f, 0.72f, 0.72f);
            }
			
			// Lays out the table again so the new row takes its place in the list.
			debugConsoleTable.Reposition();
			
			debugLogId++;
        }
	}
}
