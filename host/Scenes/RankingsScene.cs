using UnityEngine;

namespace Host {
	// rankings: the hub a returning player reaches from splash. RankingsManager (tournament clock, reward info popup),
	// three leaderboard tabs (Friends shown first and loaded on start, Global per mage this week, My Best local scores),
	// the tournament timer, the Google sign-in button on each board, the wallet, buttons to upgrades (Play),
	// challenges, settings and the shop, and the Modal anchor.
	static class RankingsScene {
		// Registers the scene and its prefabs.
		public static void Register() {
			Engine.RegisterScene("rankings", Build);
			LeaderBoardEntries.Register();
		}

		public static void Build() {
			GameObject root = new GameObject("Rankings");
			RankingsManager manager = root.AddComponent<RankingsManager>();

			Ui.Wallet(root);
			Ui.SceneButton<ButtonGoToScene>(root, "Play", "upgrades");
			Ui.SceneButton<ButtonGoToScene>(root, "Challenges", "challenges");
			Ui.SceneButton<ButtonGoToScene>(root, "Settings", "settings");
			Ui.SceneButton<ButtonGoToScene>(root, "Shop", "cashshop");

			// the time left in this week's tournament, shown over the Friends and Global boards
			GameObject timer = Ui.Child(root, "TournamentTimer");
			UILabel timeLeft = Ui.Label(timer, "TimeLeft");

			LeaderboardFriends friends = Friends(root, timer, timeLeft);
			LeaderboardGlobal global = Global(root, timeLeft);
			LeaderboardMyBest myBest = MyBest(root);

			ButtonLeaderboardToggle tabFriends = Tab(root, "TabFriends", LeaderBoardType.Friends, "Friends");
			ButtonLeaderboardToggle tabGlobal = Tab(root, "TabGlobal", LeaderBoardType.Global, "Global");
			ButtonLeaderboardToggle tabMyBest = Tab(root, "TabMyBest", LeaderBoardType.MyBest, "My Best");
			ButtonLeaderboardToggle[] tabs = { tabFriends, tabGlobal, tabMyBest };
			foreach (ButtonLeaderboardToggle tab in tabs) {
				tab.tournamentTimerObj = timer;
				tab.leaderboardFriendsObj = friends.gameObject;
				tab.leaderboardGlobalObj = global.gameObject;
				tab.leaderboardMyBestObj = myBest.gameObject;
				tab.tabBackgroundOthers = new UISprite[2];
				int other = 0;
				foreach (ButtonLeaderboardToggle t in tabs) {
					if (t != tab) tab.tabBackgroundOthers[other++] = t.tablBackground;
				}
			}

			// tournament results view: nothing in the game opens it; RankingsManager reads the toggles' colliders
			GameObject results = Ui.Child(root, "TournamentResults");
			manager.tournamentResultsModal = results;
			manager.tournamentResultsToggleFriends = Ui.Add<BoxCollider>(results, "ToggleFriends").gameObject;
			manager.tournamentResultsToggleGlobal = Ui.Add<BoxCollider>(results, "ToggleGlobal").gameObject;
			results.SetActive(false);

			Ui.Modal(root);
		}

		static ButtonLeaderboardToggle Tab(GameObject parent, string name, LeaderBoardType type, string text) {
			ButtonLeaderboardToggle tab = Ui.Add<ButtonLeaderboardToggle>(parent, name);
			tab.boardType = type;
			tab.tablBackground = Ui.Sprite(tab.gameObject, "Background", "tab_bg");
			Ui.Label(tab.gameObject, "Label", text);
			return tab;
		}

		// Friends: the player and his Google friends by all-time score, with the friends-active bonus bar.
		static LeaderboardFriends Friends(GameObject parent, GameObject timer, UILabel timeLeft) {
			LeaderboardFriends board = Ui.Add<LeaderboardFriends>(parent, "LeaderboardFriends");
			GameObject go = board.gameObject;
			board.refreshOnStart = true;
			board.parentPanel = go.AddComponent<UIPanel>();
			board.tournamentTimerNode = timer;
			board.tournamentTimeLabel = timeLeft;

			GameObject bonus = Ui.Child(go, "FriendBonus");
			board.friendActiveBonusNode = bonus;
			board.friendActiveBonusLabel1 = Ui.Label(bonus, "Label");

			board.grid = Ui.Add<UIGrid>(go, "Grid");
			board.grid.arrangement = UIGrid.Arrangement.Vertical;
			board.loadingMessage = Ui.Label(go, "Loading", "Loading...").gameObject;
			board.generalInfoLabel = Ui.Label(go, "Info");
			board.generalInfoLabel.gameObject.SetActive(false);

			GameObject invite = Ui.Label(go, "InviteMessage", "Invite your friends to play Magic Temple!").gameObject;
			invite.SetActive(false);
			board.facebookInviteMessage = invite;

			board.loginMessage = LoginMessage(go, true, board, null);
			return board;
		}

		// Global: the viewed mage's leaderboard this week, the player's own row (or the join button), the mage filter.
		static LeaderboardGlobal Global(GameObject parent, UILabel timeLeft) {
			LeaderboardGlobal board = Ui.Add<LeaderboardGlobal>(parent, "LeaderboardGlobal");
			GameObject go = board.gameObject;
			board.parentPanel = go.AddComponent<UIPanel>();
			board.tournamentTimeLabel = timeLeft;

			board.titleNode = Ui.Child(go, "Title");
			board.leaderboardTitleLabel = Ui.Label(board.titleNode, "Label");
			board.mageFilterIconTable = Ui.Child(go, "MageFilter");
			for (int i = 1; i <= 6; i++) Ui.Sprite(board.mageFilterIconTable, "Mage" + i, "mage_icon_0" + i);

			board.grid = Ui.Add<UIGrid>(go, "Grid");
			board.grid.arrangement = UIGrid.Arrangement.Vertical;
			board.loadingMessage = Ui.Label(go, "Loading", "Loading...").gameObject;
			board.generalInfoLabel = Ui.Label(go, "Info");
			board.generalInfoLabel.gameObject.SetActive(false);
			board.divider = Ui.Sprite(go, "Divider", "divider").gameObject;

			RankingsPlayerInfoPane pane = Ui.Add<RankingsPlayerInfoPane>(go, "PlayerPane");
			pane.emptyFillerLabel = Ui.Label(pane.gameObject, "Empty", "Play now to get on this week's leaderboard!");
			board.playerInfoPane = pane;

			ButtonJoinLeaderboard join = Ui.SceneButton<ButtonJoinLeaderboard>(go, "JoinLeaderboard", "mage_selection");
			join.leaderboard = board;
			join.label = Ui.Label(join.gameObject, "Label");
			join.gameObject.SetActive(false);
			board.ctaButton = join;

			board.loginMessage = LoginMessage(go, false, null, board);
			go.SetActive(false);
			return board;
		}

		// My Best: the player's local top 10 (score, combo, time).
		static LeaderboardMyBest MyBest(GameObject parent) {
			LeaderboardMyBest board = Ui.Add<LeaderboardMyBest>(parent, "LeaderboardMyBest");
			GameObject go = board.gameObject;
			board.parentPanel = go.AddComponent<UIPanel>();
			board.grid = Ui.Add<UIGrid>(go, "Grid");
			board.grid.arrangement = UIGrid.Arrangement.Vertical;
			board.loadingMessage = Ui.Label(go, "Loading", "Loading...").gameObject;
			board.generalInfoLabel = Ui.Label(go, "Info");
			board.generalInfoLabel.gameObject.SetActive(false);
			go.SetActive(false);
			return board;
		}

		// The call to sign in, with the Google sign-in button (it refreshes the board it sits on).
		static GameObject LoginMessage(GameObject board, bool social, LeaderboardFriends friends, LeaderboardGlobal global) {
			GameObject login = Ui.Child(board, "LoginMessage");
			Ui.Label(login, "Label", "Sign in with Google to see the leaderboards!");
			ButtonLoginGPGSInGame button = Ui.Add<ButtonLoginGPGSInGame>(login, "SignIn");
			button.isSocialLeaderboard = social;
			button.leaderboardFriends = friends;
			button.leaderboardGlobal = global;
			Ui.Sprite(button.gameObject, "Background", "button_google");
			login.SetActive(false);
			return login;
		}
	}
}
