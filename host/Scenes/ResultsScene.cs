using UnityEngine;

namespace Host {
	// results: the round's outcome (ResultsManager), the wallet, the "more info", share and done buttons, the challenge
	// result pane and the opponent selector (ChallengesSelectorPanel, tag ChallengeOpponentSelector, inactive).
	// positionswap: the two friends' rows swapping ranks (PositionSwap), then on to results.
	static class ResultsScene {
		// Registers the scenes and their prefabs.
		public static void Register() {
			Engine.RegisterScene("results", Build);
			Engine.RegisterScene("positionswap", BuildPositionSwap);
			ResultsPrefabs.Register();
		}

		static void Build() {
			GameObject root = new GameObject("Results");
			ResultsManager rm = root.AddComponent<ResultsManager>();
			Ui.Wallet(root).updateValueOnStart = false;	// shows the coins before the round's, then rolls up
			Ui.Modal(root);

			// the panel: its Animation also plays "resultsmoreinfo_panel_appear" for the "more info" button
			GameObject panel = Ui.Child(root, "ResultsPanel");
			rm.resultsPanelAnimation = panel.AddComponent<Animation>();
			rm.resultsPageAnimation = root.AddComponent<Animation>();

			GameObject normal = Ui.Child(panel, "NormalResult");
			rm.normalResultObj = normal;
			rm.scoreLabel = Ui.Label(normal, "Score", "0");
			rm.comboLabel = Ui.Label(normal, "Combo");
			rm.timeLabel = Ui.Label(normal, "Time");
			rm.totalMatchesLabel = Ui.Label(normal, "Matches");
			rm.voltsLabel = Ui.Label(normal, "CoinsEarned", "0");
			rm.voltsIcon = Ui.Sprite(normal, "CoinIcon", "coin");
			rm.coinBurst = Ui.Add<ParticleSystem>(normal, "CoinBurst");
			rm.coinTrailSourceAnchor = Ui.Child(normal, "CoinTrail");
			rm.scoreHeaderHighscore = Ui.Sprite(normal, "HighscoreBanner", "results_highscore");
			rm.scoreHeaderHighscore.gameObject.SetActive(false);
			rm.highscoreParticle = new[] { Ui.Add<ParticleSystem>(normal, "HighscoreParticle1"), Ui.Add<ParticleSystem>(normal, "HighscoreParticle2") };

			// the details the "more info" panel brings in: coin booster and friends bonus
			GameObject details = Ui.Child(panel, "Details");
			rm.voltBooster1Icon = Ui.Sprite(details, "CoinBoosterIcon", "booster_coin");
			rm.bonusVolt1Text = Ui.Label(details, "CoinBoosterBonus");
			rm.voltBooster2Icon = Ui.Sprite(details, "CoinBooster2Icon", "booster_coin2");
			rm.bonusVolt2Text = Ui.Label(details, "CoinBooster2Bonus");
			rm.fabBoosterIcon = Ui.Sprite(details, "FriendsBonusIcon", "booster_fab");
			rm.fabCoinText = Ui.Label(details, "FriendsBonusCoins");
			rm.fabScoreText = Ui.Label(details, "FriendsBonusScore");
			ButtonMoreInfo moreInfo = Ui.Add<ButtonMoreInfo>(panel, "MoreInfo");
			Ui.Label(moreInfo.gameObject, "Label", "More info");
			moreInfo.resultsPanelAnimation = rm.resultsPanelAnimation;

			// friends active bonus bar: five avatars, each with its particles
			GameObject fab = Ui.Child(panel, "FriendsActive");
			rm.friendsActiveBonusLabel1 = Ui.Label(fab, "Count");
			rm.friendsActiveBonusLabel2 = Ui.Label(fab, "Bonus");
			rm.friendsActiveImages = new NetworkImage[5];
			rm.friendsActiveParticles = new ParticleSystem[5];
			for (int i = 0; i < 5; i++) {
				rm.friendsActiveImages[i] = Picture(fab, "Friend" + (i + 1));
				rm.friendsActiveParticles[i] = Ui.Add<ParticleSystem>(rm.friendsActiveImages[i].gameObject, "Particles");
			}

			// share through Play Games
			ButtonShareGPGS share = Ui.Add<ButtonShareGPGS>(panel, "Share");
			rm.shareButtonObj = share.gameObject;
			rm.shareIcon = Ui.Sprite(share.gameObject, "Icon", "icon_gplus");

			// the result of an accepted challenge (shown instead of NormalResult)
			BuildChallengeResult(panel, rm);

			rm.ftueClickInterceptor = Ui.Child(root, "FtueClickInterceptor");
			rm.ftueClickInterceptor.SetActive(false);

			Ui.Label(Ui.SceneButton<ButtonGoToScene>(root, "Done", "upgrades").gameObject, "Label", "Done");

			// challenge a player with this round's score
			GameObject selector = BuildOpponentSelector(root, rm);
			ButtonShowOpponentSelector challenge = Ui.Add<ButtonShowOpponentSelector>(panel, "Challenge");
			Ui.Label(challenge.gameObject, "Label", "Challenge a player");
			challenge.opponentSelector = selector;
			challenge.challengeSelectorPanel = rm.challengeSelectorPanel;
			rm.challengeButtonObj = challenge.gameObject;
			selector.SetActive(false);
		}

		static void BuildChallengeResult(GameObject panel, ResultsManager rm) {
			GameObject pane = Ui.Child(panel, "ChallengeResult");
			rm.challengeResultObj = pane;
			rm.challengeResultHeader = Ui.Label(pane, "Header");
			rm.challengeResultPlayerPane1 = Ui.Sprite(pane, "Player1", "results_player_pane");
			rm.challengeResultPlayerName1 = Ui.Label(rm.challengeResultPlayerPane1.gameObject, "Name");
			rm.challengeResultPlayerScore1 = Ui.Label(rm.challengeResultPlayerPane1.gameObject, "Score", "0");
			rm.challengeCoinTrailSourceAnchor1 = Ui.Child(rm.challengeResultPlayerPane1.gameObject, "CoinTrail");
			rm.challengeCoinBurst1 = Ui.Add<ParticleSystem>(rm.challengeResultPlayerPane1.gameObject, "CoinBurst");
			rm.challengeResultPlayerPane2 = Ui.Sprite(pane, "Player2", "results_player_pane");
			rm.challengeResultPlayerName2 = Ui.Label(rm.challengeResultPlayerPane2.gameObject, "Name");
			rm.challengeResultPlayerScore2 = Ui.Label(rm.challengeResultPlayerPane2.gameObject, "Score", "0");
			rm.challengeCoinTrailSourceAnchor2 = Ui.Child(rm.challengeResultPlayerPane2.gameObject, "CoinTrail");
			rm.challengeCoinBurst2 = Ui.Add<ParticleSystem>(rm.challengeResultPlayerPane2.gameObject, "CoinBurst");
			rm.challengeResultCoinReward = Ui.Label(pane, "ChallengeCoins", "0");
			rm.challengeResultCoinNormal = Ui.Label(pane, "CoinsEarned", "0");
			GameObject medal = Ui.Child(pane, "WinMedal");
			rm.winMedalAnimation = medal.AddComponent<Animation>();
			Ui.Sprite(medal, "Medal", "results_win_medal");
			rm.winMedalBurst = Ui.Add<ParticleSystem>(medal, "Burst");
			medal.SetActive(false);
			pane.SetActive(false);
		}

		// The opponent selector: Friends/Global tabs, the rows' grid, loading and info messages, the Play Games sign-in
		// call to action and a close button.
		static GameObject BuildOpponentSelector(GameObject root, ResultsManager rm) {
			GameObject selector = Ui.Child(root, "ChallengeSelector");
			selector.tag = "ChallengeOpponentSelector";
			ChallengesSelectorPanel panel = selector.AddComponent<ChallengesSelectorPanel>();
			rm.challengeSelectorPanel = panel;

			UILabel subHeader = Ui.Label(selector, "SubHeader", "Friends you can challenge today");
			ButtonFilterChallengeOpponent friends = Tab(selector, "FriendsTab", ChallengeOpponentType.Friend, "Friends", 1f);
			ButtonFilterChallengeOpponent global = Tab(selector, "GlobalTab", ChallengeOpponentType.Global, "Global", 0.4f);
			foreach (ButtonFilterChallengeOpponent tab in new[] { friends, global }) {
				ButtonFilterChallengeOpponent other = tab == friends ? global : friends;
				tab.selectorPanel = panel;
				tab.subHeader = subHeader;
				tab.otherIcons = new[] { other.myIcon };
				tab.otherLabels = new[] { other.myLabel };
				tab.otherTabs = new[] { other.myTab };
			}

			panel.grid = Ui.Add<UIGrid>(selector, "Grid");
			panel.loadingMessage = Ui.Label(selector, "Loading", "Loading...").gameObject;
			panel.generalInfoLabel = Ui.Label(selector, "Info");
			panel.loginMessage = Ui.Child(selector, "Login");
			Ui.Label(panel.loginMessage, "Text", "Sign in with Google to challenge your friends!");
			ButtonLoginGPGSChallengeSelector signIn = Ui.Add<ButtonLoginGPGSChallengeSelector>(panel.loginMessage, "SignIn");
			Ui.Sprite(signIn.gameObject, "Background", "button_google");
			signIn.challengeSelector = panel;
			panel.loginMessage.SetActive(false);
			panel.generalInfoLabel.gameObject.SetActive(false);

			ButtonShowOpponentSelector close = Ui.Add<ButtonShowOpponentSelector>(selector, "Close");
			close.opponentSelector = selector;
			close.challengeSelectorPanel = panel;
			close.isClose = true;
			Ui.Sprite(close.gameObject, "Icon", "button_close");
			return selector;
		}

		static ButtonFilterChallengeOpponent Tab(GameObject parent, string name, ChallengeOpponentType type, string text, float alpha) {
			ButtonFilterChallengeOpponent tab = Ui.Add<ButtonFilterChallengeOpponent>(parent, name);
			tab.opponentType = type;
			tab.myTab = tab.gameObject.AddComponent<UISprite>();
			tab.myTab.spriteName = "tab_bg";
			tab.myIcon = Ui.Sprite(tab.gameObject, "Icon", type == ChallengeOpponentType.Friend ? "icon_friends" : "icon_global");
			tab.myLabel = Ui.Label(tab.gameObject, "Label", text);
			tab.myIcon.alpha = alpha;
			tab.myLabel.alpha = alpha;
			return tab;
		}

		// A player's picture (NetworkImage shows it on its UITexture).
		public static NetworkImage Picture(GameObject parent, string name) {
			NetworkImage image = Ui.Add<NetworkImage>(parent, name);
			image.gameObject.AddComponent<UITexture>();
			return image;
		}

		static void BuildPositionSwap() {
			GameObject root = new GameObject("PositionSwap");
			PositionSwap swap = root.AddComponent<PositionSwap>();
			Ui.Wallet(root);
			Ui.Modal(root);
			swap.animation = root.AddComponent<Animation>();
			swap.meEntryNode = Entry(root, "Me");
			swap.themEntryNode = Entry(root, "Them");
			swap.particleSystem = new[] { Ui.Add<ParticleSystem>(root, "Particles1"), Ui.Add<ParticleSystem>(root, "Particles2") };
			swap.shareButton = Ui.Add<ButtonShareGPGS>(root, "Share");
			Ui.Sprite(swap.shareButton.gameObject, "Icon", "icon_gplus");
			Ui.Label(Ui.SceneButton<ButtonGoToScene>(root, "Continue", "results").gameObject, "Label", "Continue");
		}

		// A leaderboard row with picture: rank (or medal), name, score.
		static LeaderBoardEntryPicture Entry(GameObject parent, string name) {
			LeaderBoardEntryPicture entry = Ui.Add<LeaderBoardEntryPicture>(parent, name);
			entry.positionLabel = Ui.Label(entry.gameObject, "Rank");
			entry.medalSprite = Ui.Sprite(entry.gameObject, "Medal");
			entry.nameLabel = Ui.Label(entry.gameObject, "Name");
			entry.scoreLabel = Ui.Label(entry.gameObject, "Score", "0");
			entry.networkImage = Picture(entry.gameObject, "Picture");
			return entry;
		}
	}
}
