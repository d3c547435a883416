using UnityEngine;

namespace Host {
	// gameclassic: the round. "Scene Root" holds ClassicGame; under it the board camera (with the EventManager that
	// raycasts the tiles), the grid of 16 slots (each slot holds its grid node "Tile0".."Tile15": Tile, Animation and a
	// BoxCollider on the Default layer), the two selectors and the essence effects; then the UI (camera, score, timer
	// panel with the mage, orbs, pause button and menu, debug console, the in-game dialog anchor, the tutorial).
	// World units: the board camera's orthographic size is 1 (480 UI pixels a unit); tiles are 0.33 apart.
	static class GameClassicScene {
		const float Spacing = 0.33f;

		// Registers the scene and its prefabs.
		public static void Register() {
			Engine.RegisterScene("gameclassic", Build);
			GamePrefabs.Register();
			TutorialPrefabs.Register();
		}

		static void Build() {
			GameObject root = new GameObject("Scene Root");
			root.tag = "Scene Root";

			// Board
			GameObject mainCameraObj = Ui.Child(root, "MainCamera");
			mainCameraObj.tag = "MainCamera";
			mainCameraObj.transform.localPosition = new Vector3(0, 0, -10);
			Camera mainCamera = mainCameraObj.AddComponent<Camera>();
			mainCamera.orthographicSize = 1f;
			mainCameraObj.AddComponent<Animation>();
			EventManager events = mainCameraObj.AddComponent<EventManager>();
			events.eventCamera = mainCamera;
			events.layerMask = 1 << LayerMask.NameToLayer("Default");

			GameObject grid = Ui.Child(root, "Grid");
			grid.transform.localPosition = new Vector3(0, -0.2f, 0);
			Transform[] gridNodes = new Transform[16];
			for (int i = 0; i < 16; i++) {
				GameObject slot = Ui.Child(grid, "Slot" + i);
				slot.transform.localPosition = new Vector3((i % 4 - 1.5f) * Spacing, (1.5f - i / 4) * Spacing, 0);
				GameObject node = Ui.Child(slot, "Tile" + i);
				node.AddComponent<Tile>();
				node.AddComponent<Animation>();
				BoxCollider box = node.AddComponent<BoxCollider>();
				box.size = new Vector3(0.3f, 0.3f, 0.1f);
				gridNodes[i] = node.transform;
			}
			GameObject[] selectors = { Selector(grid, "Selector1"), Selector(grid, "Selector2") };

			FusionEffectRed red = Ui.Add<FusionEffectRed>(root, "FusionEffectRed");
			for (int i = 0; i < red.emitter.Length; i++) red.emitter[i] = Ui.Add<ParticleSystem>(red.gameObject, "Emitter" + (i + 1));
			FusionEffectGreen green = Ui.Add<FusionEffectGreen>(root, "FusionEffectGreen");
			green.tileObj = Ui.Add<tk2dSprite>(green.gameObject, "Glow").gameObject;
			GameObject readyStart = Ui.Child(root, "ReadyStartParticles");
			readyStart.AddComponent<ParticleSystem>();

			// UI
			GameObject ui = Ui.Child(root, "UI");
			ui.transform.localScale = new Vector3(1 / 480f, 1 / 480f, 1 / 480f);
			GameObject uiCameraObj = Ui.Child(ui, "UICamera");
			Camera uiCamera = uiCameraObj.AddComponent<Camera>();
			uiCameraObj.AddComponent<Animation>();
			GameObject main = Ui.Child(ui, "Main");

			GameObject scoreBox = Ui.Child(main, "ScoreBox");
			scoreBox.transform.localPosition = new Vector3(0, 400, 0);
			UILabel score = Ui.Label(scoreBox, "Score");
			UILabel best = Ui.Label(scoreBox, "Best");
			UISprite combo = Ui.Sprite(main, "ComboBadge", "combo_badge");
			combo.transform.localPosition = new Vector3(-325, 434, 0);
			combo.alpha = 0;
			UILabel comboLabel = Ui.Label(combo.gameObject, "Combo");

			GameObject timerPanel = Ui.Child(main, "TimerPanel");
			timerPanel.transform.localPosition = new Vector3(0, -400, 0);
			MageLoaderGame mage = Ui.Add<MageLoaderGame>(timerPanel, "Mage");
			mage.mageSprite = mage.gameObject.AddComponent<UISprite>();
			mage.mageAnimation = mage.gameObject.AddComponent<Animation>();
			UILabel timer = Ui.Label(timerPanel, "Timer");
			UISlider timerBar = Ui.Add<UISlider>(timerPanel, "TimerBar");
			TimerProgressBar progress = timerBar.gameObject.AddComponent<TimerProgressBar>();
			progress.mainBarSprite = Ui.Sprite(timerBar.gameObject, "Bar", "timer_bar");
			progress.blueBarSprite = Ui.Sprite(timerBar.gameObject, "BlueBar", "timer_bar_blue");
			FusionEffectBlue blue = Ui.Add<FusionEffectBlue>(timerPanel, "FusionEffectBlue");
			blue.timerProgressBar = progress;
			blue.freezeBar = Ui.Sprite(blue.gameObject, "FreezeBar", "timer_freeze");

			GameObject orbs = Ui.Child(main, "Orbs");
			UISlider orbRed = Orb(orbs, "OrbRed");
			UISlider orbGreen = Orb(orbs, "OrbGreen");
			UISlider orbBlue = Orb(orbs, "OrbBlue");

			FusionEffectAll all = Ui.Add<FusionEffectAll>(root, "FusionEffectAll");
			all.tileObj = Ui.Add<tk2dSprite>(all.gameObject, "GridPulse").gameObject;
			all.tileObj.AddComponent<Animation>();
			all.backgroundObj = Ui.Add<tk2dSprite>(all.gameObject, "Background").gameObject;
			all.backgroundObj2 = Ui.Add<tk2dSprite>(all.gameObject, "Background2").gameObject;
			all.coloredBackgroundObj = Ui.Add<tk2dSprite>(all.gameObject, "ColoredBackground").gameObject;
			all.templeNormalObj = Ui.Add<tk2dSprite>(all.gameObject, "Temple").gameObject;
			all.templePurpleObj = Ui.Add<tk2dSprite>(all.gameObject, "TemplePurple").gameObject;
			all.fusionEffectBlue = blue;
			all.fusionEffectGreen = green;
			all.fusionEffectRed = red;
			all.emitter[0] = Ui.Add<ParticleSystem>(all.gameObject, "Emitter");

			GameObject pauseButton = Ui.Child(main, "PauseButton");
			pauseButton.tag = "GamePauseButton";
			pauseButton.AddComponent<UISprite>().spriteName = "btn_pause";
			UIButton pauseUiButton = pauseButton.AddComponent<UIButton>();
			ButtonPauseMenuToggle pauseToggle = pauseButton.AddComponent<ButtonPauseMenuToggle>();
			GameObject pauseMenu = Ui.Child(main, "PauseMenu");
			Ui.Label(pauseMenu, "Title", "Paused");
			ButtonPauseMenuToggle resume = Button<ButtonPauseMenuToggle>(pauseMenu, "Resume");
			resume.isPauseMenuVisibleOnPress = false;
			ButtonPauseMenuToggle restart = Button<ButtonPauseMenuToggle>(pauseMenu, "Restart");
			restart.isRestartGameOnClick = true;
			restart.isPauseMenuVisibleOnPress = false;
			ButtonPauseMenuQuitToMain quit = Button<ButtonPauseMenuQuitToMain>(pauseMenu, "Quit");
			quit.scene = "rankings";
			quit.isFadeOut = true;
			pauseMenu.SetActive(false);

			GameObject debugConsole = Ui.Child(main, "DebugConsole");
			UITable debugTable = Ui.Add<UITable>(debugConsole, "Table");
			debugTable.columns = 1;

			Ui.Modal(ui, "InGameNotificationModal");

			// The first-game tutorial (ClassicGame turns it on): a screen-wide collider that takes the taps between
			// steps ("click Tutorial"), the instructions; its mask goes beside it under UI.
			GameObject tutorialObj = Ui.Child(ui, "Tutorial");
			tutorialObj.layer = LayerMask.NameToLayer("UI");
			BoxCollider overlay = tutorialObj.AddComponent<BoxCollider>();
			overlay.size = new Vector3(640, 960, 1);
			TutorialManager tutorial = tutorialObj.AddComponent<TutorialManager>();
			tutorial.uiMainAnchor = main;
			tutorial.tutorialMainInstructionsNode = Ui.Child(tutorialObj, "Instructions");
			tutorial.tutorialInstructionsLabel = Ui.Label(tutorial.tutorialMainInstructionsNode, "Text");
			tutorial.tutorialActionLabel = Ui.Label(tutorial.tutorialMainInstructionsNode, "Action");
			tutorialObj.SetActive(false);

			// The game, last: its Start runs after the tiles' and the effects' own Starts.
			ClassicGame game = root.AddComponent<ClassicGame>();
			game.grid = grid;
			game.gridNodes = gridNodes;
			foreach (Transform node in gridNodes) node.GetComponent<Tile>().gameManager = game;
			game.selectorObjs = selectors;
			game.mainCamera = mainCamera;
			game.uiCamera = uiCamera;
			game.readyStartParticleObj = readyStart;
			game.fusionEffectRed = red;
			game.fusionEffectGreen = green;
			game.fusionEffectBlue = blue;
			game.uiMainAnchor = main;
			game.scoreContainer = scoreBox;
			game.scoreLabel = score;
			game.bestScoreLabel = best;
			game.comboLabel = comboLabel;
			game.comboDeviceWidget = combo;
			game.mageLoader = mage;
			game.timerLabel = timer;
			game.timerBar = timerBar;
			game.orbIconRed = orbRed;
			game.orbIconGreen = orbGreen;
			game.orbIconBlue = orbBlue;
			game.pauseButton = pauseUiButton;
			game.debugConsoleRoot = debugConsole;
			game.debugConsoleTable = debugTable;
			game.tutorialManager = tutorial;
			tutorial.gameManager = game;
			foreach (ButtonPauseMenuToggle toggle in new[] { pauseToggle, resume, restart }) {
				toggle.pauseMenu = pauseMenu;
				toggle.gameManager = game;
			}
		}

		static GameObject Selector(GameObject grid, string name) {
			GameObject selector = Ui.Child(grid, name);
			selector.AddComponent<tk2dSprite>();
			selector.transform.localPosition = new Vector3(-2, -2, 0);
			return selector;
		}

		// An essence orb: its slider (empty) and the glow that slides out while it fills.
		static UISlider Orb(GameObject parent, string name) {
			UISlider slider = Ui.Add<UISlider>(parent, name);
			slider.value = 0;
			slider.gameObject.AddComponent<UISprite>().spriteName = name.ToLowerInvariant();
			OrbGlow glow = Ui.Add<OrbGlow>(slider.gameObject, "Glow");
			glow.orbSlider = slider;
			return slider;
		}

		static T Button<T>(GameObject parent, string name) where T : Component {
			T button = Ui.Add<T>(parent, name);
			button.gameObject.AddComponent<UISprite>().spriteName = "btn_" + name.ToLowerInvariant();
			return button;
		}
	}
}
