/*
 * Drives the game's NGUI menus and in-game interface from one scene singleton. Awake registers the
 * instance and picks the localization language. Start builds the episode buttons, fills the
 * crystal grid from saved things and subscribes to save and game-logic events. SetPanelVisibility
 * is the one place that switches the screen state, and the other methods move between episodes,
 * level list, game, pause, result and shop by calling it. Level buttons carry a CMenuStartNewGame
 * that StartNewGame hands to the game logic, which reports back through the public time, score,
 * push and stop callbacks. Modal prompts use the shared ModalPanel2 instance, so each prompt
 * overwrites that panel's text, buttons and callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Assets.NGUI.Scripts.Internal;
using ColorGlassesCommon;
using GalneLor;
using UnityEngine;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;


public class MainMenuScript : MonoBehaviour, IGameGUI
{
	/// <summary>
	/// Fallback map used by SubstitutionLanguage when the device language has no localization of
	/// its own: a Belarusian or Ukrainian device gets Russian.
	/// </summary>
	private static readonly KeyValuePair<SystemLanguage, SystemLanguage>[] m_LanguageSubsitution =
	{
		new KeyValuePair<SystemLanguage, SystemLanguage>(SystemLanguage.Belarusian, SystemLanguage.Russian),
		new KeyValuePair<SystemLanguage, SystemLanguage>(SystemLanguage.Ukrainian, SystemLanguage.Russian),
	};

	/// <summary>
	/// States in which m_GameInterfacePanelWidget is shown; IsGameInterfaceVisible only checks
	/// membership here, so a new state that needs the in-game panel has to be added to this array.
	/// </summary>
	private static MenuState[] m_GameInterfaceVisibleStates =
	{
		MenuState.StartTop, MenuState.InGame,MenuState.Pause,MenuState.EndTop,
	};

	public enum ELanguages
	{
		English,
		Russian,
		Spanish,
		German,
		French,
		Italian,
	}

	/// <summary>
	/// Screen states; SetPanelVisibility turns on one set of panels per state, and InGame is the
	/// only state that shows the board background, the in-game buttons and the Voronoi objects.
	/// </summary>
	public enum MenuState
	{
		ChoiceTypes,
		ChoiceLevels,
		StartTop,
		InGame,
		EndTop,
		Pause,
		Shop,
	}

	/// <summary>
	/// Singleton written only in Awake and returned by Instance(); it stays null until the first
	/// Awake has run.
	/// </summary>
	private static MainMenuScript m_MainManu;

	/// <summary>
	/// Current screen state, written only by SetPanelVisibility; OpenShop, OpenDiamondsShop and
	/// CloseShop read it to decide where the shop returns to.
	/// </summary>
	private MenuState m_State = MenuState.ChoiceTypes;

	/// <summary>
	/// On non-mobile platforms Awake passes this member's name string to Localization.language, so
	/// each ELanguages name has to match a language key of the localization data.
	/// </summary>
	public ELanguages m_Languages = ELanguages.English;

	/// <summary>
	/// Copied to GameLogicScript.LowSeconds once in Start, so edits made after Start are not passed
	/// on.
	/// </summary>
	public int m_LowTimeSeconds = 10;

	/// <summary>
	/// Seconds FillCrystalGrid waits after each saved thing; with 0.1 and ten things the grid takes
	/// about one second to fill.
	/// </summary>
	public float m_CrystalGridDelayTime = 0.1f;

	/// <summary>
	/// Threshold used by IsOverLose: with 3, the third loss in a row on the same level, while the
	/// next level is still locked, makes it return true.
	/// </summary>
	public int m_MaxLoseCountForBribeOffer = 3;

	/// <summary>
	/// Chooses how ShowThingDescription shows a crystal's text: true opens a floating description
	/// message above the slot, false opens the modal panel with only Cancel.
	/// </summary>
	public bool m_CrystalInfoMessageSelect = true;

	/// <summary>
	/// Seconds Start waits before the first refresh of episode lock states and the scroll to the
	/// first incomplete episode.
	/// </summary>
	public float m_EpisodeLockStartDelay = 0.4f;

	/// <summary>
	/// Strength handed to SpringPanel.Begin when CenterOnEpisodeButton scrolls the episode list.
	/// </summary>
	public float m_EpisodeCenterStrength = 8f;

	/// <summary>
	/// Seconds LosePanelClosed waits before offering the zero-life dialog.
	/// </summary>
	public float m_RestoreLifeOfferDelay = 1f;

	public List<Color> m_GameTypeColors = new List<Color>();

	public GameObject m_GameTypeMenuWidget;
	public GameObject m_GameTypeButtonWidget;
	public GameObject m_SelectLevelWidget;

	/// <summary>
	/// Level buttons instantiated by CreateGameMenuItems; ClearGameMenu destroys every entry before
	/// an episode's list is rebuilt. The template m_LevelButtonWidget is never added here.
	/// </summary>
	readonly List<GameObject> m_GameMenuButtons = new List<GameObject>();

	/// <summary>
	/// Level and number of losses in a row for IsOverLose; a call for a different level starts the
	/// count again at 1.
	/// </summary>
	KeyValuePair<CLevelParams, int> m_LastLevelLoseCount;

	/// <summary>
	/// Inspector pairing of a level goal with the button prefab CreateLevelButton instantiates for
	/// levels of that goal.
	/// </summary>
	[Serializable]
	public struct GameGoalWidget
	{
		public EGameGoal GameGoal;
		public GameObject Widget;
	}
	/// <summary>
	/// Searched by goal in CreateLevelButton; a goal with no entry yields a default struct with a
	/// null Widget, which falls back to m_LevelButtonWidget.
	/// </summary>
	public List<GameGoalWidget> m_LevelButtonWidgets;
	/// <summary>
	/// Template level button; its parent is the grid every level button is placed under, and its
	/// local scale and z are copied to each new button.
	/// </summary>
	public GameObject m_LevelButtonWidget;
	/// <summary>
	/// MainMenuButtonCheck sets this button's MenuButtonScript.m_StartNewGame to the
	/// highest-numbered unlocked level of the open episode, or leaves it null when none is
	/// unlocked.
	/// </summary>
	public GameObject m_NextLevelButtonWidget;
	public GameObject m_ResultTotalScoreWidget;
	public GameObject m_ResultMenuWidget;
	public GameObject m_WinPanel;
	public GameObject m_LosePanel;
	public GameObject m_ContinueButtonWidget;
	public GameObject m_TimeLabelWidget;
	public GameObject m_TurnLabelWidget;
	public GameObject m_TimeWidget;
	public GameObject m_TurnWidget;
	public GameObject m_ScoreWidget;
	public GameObject m_HiScoreWidget;
	public GameObject m_HintInGameWidget;
	public GameObject m_GameInterfacePanelWidget;
	public GameObject m_ButtonsInGameInterfacePanelWidget;
	public GameObject m_GameBackgroundObject;
	public GameObject m_LabelNumberWidget;
	public GameObject m_PauseGameWidget;
	/// <summary>
	/// Filled by SetScore with the current score divided by each star's score threshold.
	/// </summary>
	public GameObject m_Star1ProgressWidget;
	public GameObject m_Star2ProgressWidget;
	public GameObject m_Star3ProgressWidget;

	/// <summary>
	/// Parent under which GetMessagePanel places every floating message it instantiates.
	/// </summary>
	public GameObject m_ParentForMsgWidget;
	public GameObject m_MsgRuleWidget;
	public GameObject m_MsgSelectWidget;
	public GameObject m_MsgScoreWidget;
	public GameObject m_MsgErrorWidget;
	public GameObject m_MsgBuffFiredWidget;
	public GameObject m_MsgDescrWidget;

	public GameObject m_StartGameWidget;
	public GameObject m_HideInGameWidget;
	public GameObject m_TopPanelWidget;

	public GameObject m_OptionsWidget;
	public GameObject m_CrystalsWidget;

	/// <summary>
	/// Optional; GameLogicScript's low-time event toggles it with SetActive, and PauseGongSound
	/// pauses and resumes its AudioSource.
	/// </summary>
	public GameObject m_LowTimeGong;

	/// <summary>
	/// State to return to when the shop closes; only set when entering the shop from another state,
	/// so opening the shop again from inside it keeps the earlier value.
	/// </summary>
	MenuState m_PreShopState;
	/// <summary>
	/// Handle of the coroutine that refreshes the wait-for-life countdown in the zero-life dialog;
	/// MsgBox_OnDisableEvent stops it and sets it back to null.
	/// </summary>
	Coroutine m_UpdateLifeTimeTextSR;

	/// <summary>
	/// Start data a level button carries: the level params, the 1-based number shown in the list
	/// and the episode's localized name that StartNewGame shows as the in-game title.
	/// </summary>
	public class CMenuStartNewGame
	{
		public CLevelParams m_GameParams;
		public uint m_LevelNumber;
		public string m_NameTypeGame;

		public CMenuStartNewGame(
			CLevelParams mGameParams,
			uint mLevelNumber,
			string mNameTypeGame)
		{
			m_GameParams = mGameParams;
			m_LevelNumber = mLevelNumber;
			m_NameTypeGame = mNameTypeGame;
		}
		public void Clear()
		{
			m_LevelNumber = 0;
			m_GameParams = null;
			m_NameTypeGame = string.Empty;
		}
		/// <summary>
		/// Copies all three fields from another instance; both instances then refer to the same
		/// CLevelParams object.
		/// </summary>
		public void Load(CMenuStartNewGame in_Other)
		{
			m_LevelNumber = in_Other.m_LevelNumber;
			m_GameParams = in_Other.m_GameParams;
			m_NameTypeGame = in_Other.m_NameTypeGame;
		}
	}

	public static MainMenuScript Instance()
	{
		return m_MainManu;
	}

	public static bool isMobilePlatform
	{
		get
		{
			return PlatformSupport.isMobilePlatform;
		}
	}

	/// <summary>
	/// Registers the singleton, then chooses the language: non-mobile uses the inspector value,
	/// mobile follows the device. The win and lose panels' disable events lead on to the stars
	/// panel and the level list, so closing those panels is what moves the player onward after a
	/// game.
	/// </summary>
	void Awake()
	{
		m_MainManu = this;

		if (!PlatformSupport.isMobilePlatform)
		{
			Localization.language = m_Languages.ToString();
		}
		else
		{
			ApplySystemLanguage();
		}

		m_WinPanel.GetComponent<BaseUIPanel>().OnDisableEvent += () => ShowStarsPanel();
		m_LosePanel.GetComponent<BaseUIPanel>().OnDisableEvent += () => LosePanelClosed();
	}

	/// <summary>
	/// Opens on the episode screen, builds its buttons, and after m_EpisodeLockStartDelay refreshes
	/// lock states and centers on the first incomplete episode. The crystal grid fills over several
	/// frames while the save events keep it current, and the console command is registered only
	/// when the server type is not live.
	/// </summary>
	void Start()
	{
		SetPanelVisibility(MenuState.ChoiceTypes);
		CreateEpisodesMenu();
		OpenEpisodesMenuDelay(m_EpisodeLockStartDelay, true);

		NGUISupport.SetWidgetText(m_ResultTotalScoreWidget, GameSaver.GetInstance().GetFullScore().ToString());

		StartCoroutine(FillCrystalGrid());

		GameSaver.Instance.OnThingAdded += GameSaver_OnThingAdded;
		GameSaver.Instance.OnThingRemoved += GameSaver_OnThingRemoved;
		GameLogicScript.Instance.LowSeconds = m_LowTimeSeconds;
		if (m_LowTimeGong)
			GameLogicScript.Instance.LowTimeEvent += m_LowTimeGong.SetActive;


		if (ServerConnectorScript.Instance.m_ServerType != EServerType.live)
		{
			ConsoleScript.Instance.AddCommandHandler("LocalizationSize", OnLocalizationSize);
		}
	}

	/// <summary>
	/// Console handler that ignores its argument and logs the key count plus, for each known
	/// language, the summed length of its non-empty strings; column i of every dictionary entry
	/// counts toward knownLanguages[i]. E.g. a key with values "Play" and "" adds 4 to the first
	/// language and 0 to the second.
	/// </summary>
	private void OnLocalizationSize(string in_sConsoleText)
	{
		var knownLanguages = Localization.knownLanguages;
		var dictionary = Localization.dictionary;
		var sizes = new int[knownLanguages.Length];
		foreach (var pair in dictionary)
		{
			for (int i = 0; i != pair.Value.Length; i++)
			{
				string localization = pair.Value[i];
				sizes[i] += string.IsNullOrEmpty(localization) ? 0 : pair.Value[i].Length;
			}
		}

		var sb = new StringBuilder();
		sb.AppendFormat("Total keys: {0}\n", dictionary.Count);
		for (int i = 0; i != knownLanguages.Length; i++)
		{
			sb.AppendFormat("{0}: {1}\n", knownLanguages[i], sizes[i]);
		}
		Debug.Log(sb.ToString());
	}

	/// <summary>
	/// Sole writer of m_State. Each panel is switched on only for its own state and off for every
	/// other, the top score panel shows for StartTop and EndTop, and m_HideInGameWidget shows on
	/// the three menu screens.
	/// </summary>
	private void SetPanelVisibility(MenuState in_Vis)
	{
		m_State = in_Vis;
		m_GameInterfacePanelWidget.SetActive(IsGameInterfaceVisible(in_Vis));
		m_ButtonsInGameInterfacePanelWidget.SetActive(in_Vis == MenuState.InGame);
		m_GameBackgroundObject.SetActive(in_Vis == MenuState.InGame);
		ShopPanel.Instance.gameObject.SetActive(in_Vis == MenuState.Shop);
		GameLogicScript.Instance.VoronoiObjects_SetActive(in_Vis == MenuState.InGame);

		m_StartGameWidget.SetActive(in_Vis == MenuState.StartTop);
		m_ResultMenuWidget.SetActive(in_Vis == MenuState.EndTop);
		m_GameTypeMenuWidget.SetActive(in_Vis == MenuState.ChoiceTypes);
		m_SelectLevelWidget.SetActive(in_Vis == MenuState.ChoiceLevels);
		m_PauseGameWidget.SetActive(in_Vis == MenuState.Pause);

		SetActiveTopPanel(in_Vis == MenuState.StartTop || in_Vis == MenuState.EndTop);
		m_HideInGameWidget.SetActive(IsIngameWidgetVisible(in_Vis));
	}

	/// <summary>
	/// True for the episode, level and shop screens.
	/// </summary>
	private static bool IsIngameWidgetVisible(MenuState in_Vis)
	{
		return
			in_Vis == MenuState.ChoiceLevels ||
			in_Vis == MenuState.ChoiceTypes ||
			in_Vis == MenuState.Shop;
	}

	static bool IsGameInterfaceVisible(MenuState state)
	{
		return
			Array.Exists(m_GameInterfaceVisibleStates, item => item == state);
	}

	/// <summary>
	/// TopScorePanelScript is switched only when its instance exists, so the top panel widget works
	/// without it.
	/// </summary>
	private void SetActiveTopPanel(bool in_Active)
	{
		m_TopPanelWidget.SetActive(in_Active);
		if (TopScorePanelScript.GetInstance() != null)
		{
			TopScorePanelScript.GetInstance().SwitchOnOff(in_Active);
		}
	}

	public bool IsHitInGUI(Vector2 screenPos)
	{
		return NGUISupport.IsHitInGUI(screenPos);
	}

	public bool IsHitInGUI(Vector2 screenPos, out string sGUIName)
	{
		return NGUISupport.IsHitInGUI(screenPos, out sGUIName);
	}

	public void DropSelectRect()
	{
	}

	public void SetSelectRect(Rect in_SelectRect)
	{
	}

	/// <summary>
	/// Mouse coordinates start at the bottom of the screen and GUI coordinates at the top, so y is
	/// flipped: on a 1080-pixel-high screen, mouse y 100 becomes 980.
	/// </summary>
	public Vector2 MouseToGUICoord(Vector2 in_MouseCoord)
	{
		return new Vector2(in_MouseCoord.x, Screen.height - in_MouseCoord.y);
	}

	/// <summary>
	/// Builds one button per game type and difficulty that has at least one star-bearing level. The
	/// first such button reuses the scene template itself; later ones are clones parented and
	/// scaled like it. Each is named with the menu sorting prefix, labelled, given its SMenuType
	/// and wired to OnEpisodeClicked.
	/// </summary>
	void CreateEpisodesMenu()
	{
		if (m_GameTypeMenuWidget == null || m_GameTypeButtonWidget == null)
			return;

		bool prefabButtonUsed = false;
		CGameParamsManager gameParams = GameLogicScript.Instance.GetGameParams();
		IEnumerable<byte> presentTypesEnumerator = gameParams.GetPresentGameTypes();
		foreach (byte gameType in presentTypesEnumerator)
		{
			for (EGameDifficulty gameDifficulty = EGameDifficulty.Simple; gameDifficulty < EGameDifficulty.Last; ++gameDifficulty)
			{
				var mt = new SMenuType(gameType, gameDifficulty);

				// Episodes whose levels are all shop levels have a maximum of 0 stars and get no
				// button.
				Pair<int, int> prStarsAndMaxStars = GetStarsAndMaxStars(mt);
				if (prStarsAndMaxStars.Item2 == 0)
					continue;

				Transform itemT;

				if (prefabButtonUsed)
				{
					GameObject item = (GameObject)Instantiate(m_GameTypeButtonWidget);
					itemT = item.transform;
					itemT.parent = m_GameTypeButtonWidget.transform.parent;
					itemT.localScale = m_GameTypeButtonWidget.transform.localScale;
				}
				else
				{
					itemT = m_GameTypeButtonWidget.transform;
					prefabButtonUsed = true;
				}

				var itemTextureComponent = itemT.Find("Texture").GetComponent<UITexture>();
				if (itemTextureComponent)
				{
					// Icon is loaded from Resources by name, e.g. game type 2 at Simple looks for
					// "GameGroup_2_Simple"; when nothing is found the template's texture stays.
					var iconTexture = (Texture2D)Resources.Load(string.Format("GameGroup_{0}_{1}", gameType, gameDifficulty.ToString()), typeof(Texture2D));
					if (iconTexture != null)
						itemTextureComponent.mainTexture = iconTexture;
				}

				itemT.name = mt.GetMenuSortingPrefix() + "GameTypeBtn";
				itemT.gameObject.GetComponent<GameTypeButtonScript>().m_MenuType = mt;

				UILabel lbl_descr = itemT.Find("LabelGameTypeDescr").GetComponent<UILabel>();
				lbl_descr.text = mt.GetLocalizedGameDescr();

				UILabel lbl_name = itemT.Find("LabelGameTypeName").GetComponent<UILabel>();
				lbl_name.text = mt.GetLocalizedGameName();

				SetTrialEpisodeLabelState(mt, itemT);

				UIEventListener.Get(itemT.gameObject).onClick = OnEpisodeClicked;

			}
		}
		// In trial, a change of trial status refreshes the episode buttons once; the handler then
		// unsubscribes itself.
		if (PlatformSupport.IsTrial)
			WindowsPlatform.TrialChanged += WindowsPlatform_TrialChanged;

		FinishSetGrid(m_GameTypeButtonWidget);
	}

	void WindowsPlatform_TrialChanged()
	{
		EpisodesMenuButtonCheck(false);
		WindowsPlatform.TrialChanged -= WindowsPlatform_TrialChanged;
	}

	/// <summary>
	/// Writes the stars label as stars/max, e.g. "7/12", and brings the lock sprite in line with
	/// the unlock state. The lock only changes when its active flag equals the unlocked flag,
	/// meaning it shows the wrong state: a newly unlocked episode plays the lock tween forward and
	/// disables it afterwards, a newly locked one is re-enabled and played in reverse. Returns the
	/// unlock state.
	/// </summary>
	static bool UpdateEpisodeState(SMenuType mt, Pair<int, int> prStarsAndMaxStars, Transform itemT)
	{
		UILabel lbl_complete = itemT.Find("LabelGameCompleteCount").GetComponent<UILabel>();
		lbl_complete.text = string.Format("{0}/{1}", prStarsAndMaxStars.Item1, prStarsAndMaxStars.Item2);

		bool unlocked = IsEpisodeUnlocked(mt);
		Transform sprite_unlock = itemT.Find("SpriteUnlock");
		if (sprite_unlock)
		{
			sprite_unlock.gameObject.SetActive(unlocked);
		}

		SetTrialEpisodeLabelState(mt, itemT);

		Transform sprite_lock = itemT.Find("SpriteLock");
		if (sprite_lock && sprite_lock.gameObject.activeSelf == unlocked)
		{
			if (unlocked)
				NGUISupport.PlayTweens(sprite_lock.gameObject,
					true,
					-1,
					AnimationOrTween.DisableCondition.DisableAfterForward);
			else
			{
				sprite_lock.gameObject.SetActive(!unlocked);
				NGUISupport.PlayTweens(sprite_lock.gameObject,
					false,
					-1,
					AnimationOrTween.DisableCondition.DoNotDisable);
			}
		}
		return unlocked;
	}

	/// <summary>
	/// The "closed in trial" label is optional on a button and is shown only for trial-locked
	/// episodes.
	/// </summary>
	static void SetTrialEpisodeLabelState(SMenuType mt, Transform itemT)
	{
		Transform label_closed = itemT.Find("LabelClosedInTrial");
		if (label_closed)
		{
			label_closed.gameObject.SetActive(IsEpisodeLockedByTrial(mt));
		}
	}

	/// <summary>
	/// An unlocked episode opens its level list, and a trial-locked one offers the app purchase.
	/// Any other locked episode shows a modal whose option walks back from this episode through the
	/// episode of each preceding first level until it finds an unlocked one, then centers on that
	/// button and opens its levels.
	/// </summary>
	void OnEpisodeClicked(GameObject go)
	{
		GameTypeButtonScript gameTypeButtonScript = go.GetComponent<GameTypeButtonScript>();
		if (gameTypeButtonScript == null)
			return;
		var mt = gameTypeButtonScript.m_MenuType;

		bool isEpisodeUnlocked = IsEpisodeUnlocked(mt);
		if (isEpisodeUnlocked)
		{
			OpenGameMenuType(mt);
		}
		else
		{
			if (IsEpisodeLockedByTrial(mt))
			{
				Action onOK = () => PlatformSupport.RequestAppPurchase();
				ShowModal(Localization.Get("EpisodeUnavailableInTrial"), "UpgradeToPaid", onOK, "WindowsS");
				return;
			}

			CGameParamsManager gameParams = GameLogicScript.Instance.GetGameParams();

			Action onOpen = () =>
			{
				SMenuType prevMT = mt;
				for (; ; )
				{
					CLevelParams first = gameParams.FindFirstLevel(prevMT);
					CLevelParams prev = gameParams.GetPrevParams(first);
					prevMT = new SMenuType(prev.GameType, prev.Difficulty);
					
					if (IsEpisodeUnlocked(prevMT))
					{
						CenterOnEpisodeButton(GetEpisodeButton(prevMT));
						OpenGameMenuType(prevMT);
						break;
					}
				}
			};
			ShowModal(Localization.Get("PreviousEpisodeShouldBeCompleted"), null, null, "CompletePreviousEpisode", onOpen, "Diamonds");
		}
	}

	/// <summary>
	/// CreateGameMenu only starts the rebuild coroutine, so the level screen is shown first and its
	/// buttons appear a frame later.
	/// </summary>
	private void OpenGameMenuType(SMenuType menuType)
	{
		CreateGameMenu(menuType);
		OpenGameMenu();
	}

	/// <summary>
	/// An episode is unlocked when trial does not block it and all conditions of its first level
	/// pass; the null argument asks CheckAll for no list of failure messages.
	/// </summary>
	static bool IsEpisodeUnlocked(SMenuType mt)
	{
		if (IsEpisodeLockedByTrial(mt))
			return false;
		CLevelParams param = GameLogicScript.Instance.GetGameParams().FindFirstLevel(mt);
		var isEpisodeUnlocked = Condition.CheckAll(param, GameLogicScript.Instance, null);
		return isEpisodeUnlocked;
	}

	/// <summary>
	/// In trial only game type 0 at a difficulty up to Easy stays open; any other type, or type 0
	/// above Easy, is locked. Outside trial this is always false.
	/// </summary>
	static bool IsEpisodeLockedByTrial(SMenuType mt)
	{
		return (mt.Difficulty > EGameDifficulty.Easy || mt.GameType != 0)
			   && PlatformSupport.IsTrial;
	}

	/// <summary>
	/// Installs the UISnake reposition callback, replacing any earlier one, and requests a
	/// reposition. The callback moves every child with a SpringPosition to twice the unit direction
	/// of its target plus the grid's top-level coordinate, then enables the spring so it animates
	/// to the target. E.g. target (300, 400) with the grid at the origin gives a start of (1.2,
	/// 1.6).
	/// </summary>
	static void FinishSetSnake(GameObject in_GridChild)
	{
		var Grid = in_GridChild.transform.parent;
		UISnake uiGrid = Grid.GetComponent<UISnake>();

		if (uiGrid == null)
			return;

		uiGrid.onReposition =
			() =>
			{
				Vector3 Global = NGUISupport.GetTOPNGUICoord(Grid);
				Global.z = 0;

				var gridEnurator = Grid.GetEnumerator();
				gridEnurator.Reset();
				while (gridEnurator.MoveNext())
				{
					Transform t = (Transform)gridEnurator.Current;
					SpringPosition spring_pos = t.GetComponent<SpringPosition>();
					if (spring_pos)
					{
						Vector3 Coord = Global + spring_pos.target;
						Vector2 widget_coord = new Vector2(Coord.x, Coord.y);
						Vector2 widget_coord_normalize = widget_coord.normalized;

						t.position = new Vector3(widget_coord_normalize.x, widget_coord_normalize.y, Coord.z) * 2.0f;

						spring_pos.enabled = true;
					}

				} //end foreach
			};
		uiGrid.repositionNow = true;
	}

	/// <summary>
	/// Requests a reposition of the UIGrid on the parent of the given child.
	/// </summary>
	static void FinishSetGrid(GameObject in_GridChild)
	{
		var Grid = in_GridChild.transform.parent;
		UIGrid uiGrid = Grid.gameObject.GetComponent<UIGrid>();
		uiGrid.repositionNow = true;
	}

	/// <summary>
	/// Searches inactive buttons too; returns null when no button has that menu type.
	/// </summary>
	GameTypeButtonScript GetEpisodeButton(SMenuType mt)
	{
		GameTypeButtonScript[] widgets = m_GameTypeButtonWidget.transform.parent.GetComponentsInChildren<GameTypeButtonScript>(true);
		return Array.Find(widgets, item => item.m_MenuType == mt);
	}

	/// <summary>
	/// With centering, scrolls to the episode of the first incomplete level and refreshes all
	/// buttons when the spring finishes; when every level is complete (type byte.MaxValue) or no
	/// button matches, it refreshes at once. Without centering it only refreshes the lock, star and
	/// trial state of every episode button.
	/// </summary>
	private void EpisodesMenuButtonCheck(bool isCenterFirstIncomplete)
	{
		if (isCenterFirstIncomplete)
		{
			SMenuType mt = GetFirstIncompleteEpisode();
			var episodeBtn = mt.GameType != byte.MaxValue ?
					GetEpisodeButton(mt)
					: null;
			if (episodeBtn != null)
			{
				CenterOnEpisodeButton(episodeBtn, () => EpisodesMenuButtonCheck(false));
			}
			else
			{
				EpisodesMenuButtonCheck(false);
			}
		}
		else
		{
			GameTypeButtonScript[] widgets =
				m_GameTypeButtonWidget.transform.parent.GetComponentsInChildren<GameTypeButtonScript>(true);
			foreach (GameTypeButtonScript gameTypeButton in widgets)
			{
				UpdateEpisodeState(gameTypeButton.m_MenuType, GetStarsAndMaxStars(gameTypeButton.m_MenuType),
							gameTypeButton.transform);
			}
		}
	}

	/// <summary>
	/// Returns byte.MaxValue with EGameDifficulty.Last when every level is completed, which
	/// EpisodesMenuButtonCheck treats as "nothing to center on".
	/// </summary>
	private SMenuType GetFirstIncompleteEpisode()
	{
		CLevelParams param = GameLogicScript.Instance.GetGameParams()
			.FindLevel(level => !GameSaver.Instance.IsLevelCompleted(level.m_CoreParams));
		if (param != null)
			return new SMenuType(param.GameType, param.Difficulty);
		return new SMenuType(byte.MaxValue, EGameDifficulty.Last);
	}

	/// <summary>
	/// Sums local y from the button up to the scroll view's parent, scroll view included, then
	/// springs the view by the opposite amount so the button lands at y 0 in that parent. E.g.
	/// button -120, grid -30, view 10 gives yPos -140 and a view target of 150.
	/// </summary>
	private void CenterOnEpisodeButton(GameTypeButtonScript episideButton, SpringPanel.OnFinished onCenterFinished = null)
	{
		Transform itemWidgetParentTransform = m_GameTypeButtonWidget.transform.parent;
		Transform scrollViewTransform = itemWidgetParentTransform.parent;

		UIScrollView scrollView = scrollViewTransform.GetComponent<UIScrollView>();

		float yPos = 0;
		for (Transform transform = episideButton.transform, parent = scrollViewTransform.parent; transform != parent; transform = transform.parent)
		{
			yPos += transform.localPosition.y;
		}

		SpringPanel panel = SpringPanel.Begin(scrollView.gameObject,
			scrollViewTransform.localPosition + new Vector3(0, -yPos, 0),
			m_EpisodeCenterStrength);
		if (onCenterFinished != null)
			panel.onFinished += onCenterFinished;
	}

	/// <summary>
	/// Every non-shop level adds 3 to the maximum and its earned stars to the total; e.g. four
	/// levels, one a shop, with stars 3, 1 and 0 give 4 of 9.
	/// </summary>
	Pair<int, int> GetStarsAndMaxStars(SMenuType in_MenuType)
	{
		int iStars = 0;
		int iMaxStars = 0;

		GameLogicScript gl = GameLogicScript.Instance;
		GameSaver saver = GameLogicScript.Instance.GetScoreSaver();

		gl.GetGameParams().ForEachGameParam(
			in_MenuType,
			gp =>
			{
				if (gp.GameGoal.m_Goal != EGameGoal.Shop)
				{
					iMaxStars += 3;
					iStars += gp.GetStarCount(saver);
				}
			});
		return new Pair<int, int>(iStars, iMaxStars);
	}

	/// <summary>
	/// Waits one frame, hides every child of the level grid including the template, sets the
	/// header, then instantiates one button per level of the episode, numbered from 1 and parked at
	/// (-100, -100) for the snake layout to move. MainMenuButtonCheck then sets each button's
	/// sprites and starts that layout.
	/// </summary>
	IEnumerator CreateGameMenuItems(SMenuType in_MenuType)
	{
		yield return null;
		foreach (Transform child in m_LevelButtonWidget.transform.parent)
		{
			child.gameObject.SetActive(false);
		}

		Transform tr_Header = m_SelectLevelWidget.transform.FindChild("HeaderLabel");
		UILabel lbl_Header = tr_Header.gameObject.GetComponent<UILabel>();
		lbl_Header.text = in_MenuType.GetLocalizedGameName();
		
		GameLogicScript gl = GameLogicScript.Instance;

		uint levelNumber = 0;
		float z = m_LevelButtonWidget.transform.localPosition.z;
		gl.GetGameParams().ForEachGameParam(
			in_MenuType, 
			gp =>
			{
				GameObject item = CreateLevelButton(gp.GameGoal.m_Goal);
				Transform itemT = item.transform;
				itemT.parent = m_LevelButtonWidget.transform.parent;
				itemT.localScale = m_LevelButtonWidget.transform.localScale;

				m_GameMenuButtons.Add(item);
				++levelNumber;
				itemT.name = NGUISupport.NumToStringForGrid(levelNumber) + "LevelSelectBtn";

				UILabel lbl_Name = itemT.Find("LabelName").GetComponent<UILabel>();
				lbl_Name.text = levelNumber.ToString(CultureInfo.InvariantCulture);

				
				MenuButtonScript mbs = itemT.GetComponent<MenuButtonScript>();
				mbs.m_StartNewGame = new CMenuStartNewGame(gp, levelNumber, in_MenuType.GetLocalizedGameName());

				UIEventListener.Get(itemT.gameObject).onClick = OnLevelSelectBtnClicked;

				itemT.localPosition = new Vector3(-100, -100, z);

				item.SetActive(true);
			});
		MainMenuButtonCheck();
	}

	/// <summary>
	/// Instantiates the prefab paired with the goal in m_LevelButtonWidgets, or the template level
	/// button when the goal has none.
	/// </summary>
	private GameObject CreateLevelButton(EGameGoal gameGoal)
	{
		GameGoalWidget levelButton = m_LevelButtonWidgets.Find(item => item.GameGoal == gameGoal);
		
		return (GameObject)Instantiate(levelButton.Widget ?? m_LevelButtonWidget);
	}

	private void CreateGameMenu(SMenuType in_MenuType)
	{
		if (m_SelectLevelWidget == null || m_LevelButtonWidget == null)
			return;

		ClearGameMenu();
		StartCoroutine(CreateGameMenuItems(in_MenuType));
	}

	/// <summary>
	/// Each button is detached before Destroy, because Destroy only takes effect at the end of the
	/// frame and MainMenuButtonCheck finds buttons through the grid's children.
	/// </summary>
	private void ClearGameMenu()
	{
		m_GameMenuButtons.ForEach(btn =>
					{
						btn.transform.parent = null;
						DestroyObject(btn);
					});
		m_GameMenuButtons.Clear();
	}

	/// <summary>
	/// For each level button under the grid that carries start data, sets the completed, lock, free
	/// and unlock sprites from save state and unlock conditions, and the stars from the star count:
	/// 1 shows SpriteStar1, 2 shows SpriteStar2 and SpriteStar3, 3 shows all three. The next-level
	/// button is first cleared, then takes the unlocked level with the highest number. Ends by
	/// re-running the snake layout.
	/// </summary>
	public void MainMenuButtonCheck()
	{
		MenuButtonScript next_level_btn_script = m_NextLevelButtonWidget.GetComponent<MenuButtonScript>();
		next_level_btn_script.m_StartNewGame = null;

		GameSaver score_saver = GameLogicScript.Instance.GetScoreSaver();

		//Grid children loop
		MenuButtonScript[] widgets = m_LevelButtonWidget.transform.parent.GetComponentsInChildren<MenuButtonScript>(true);
		for (int a = 0; a < widgets.Length; ++a)
		{

			GameObject go = widgets[a].gameObject;
			if (widgets[a].m_StartNewGame == null)
				continue;

			//Complite
			Transform tr_Child = go.transform;
			Transform tr_MenuItemSprite_Complite = tr_Child.Find("SpriteComplite");
			bool b_IsCompleted = GameSaver.Instance.IsLevelCompleted(widgets[a].m_StartNewGame.m_GameParams.m_CoreParams);
			tr_MenuItemSprite_Complite.gameObject.SetActive(b_IsCompleted);

			//Lock
			Transform tr_MenuItemSprite_Lock = tr_Child.Find("SpriteLock");
			bool b_IsLock = !IsLevelUnlocked(widgets[a].m_StartNewGame.m_GameParams);
			tr_MenuItemSprite_Lock.gameObject.SetActive(b_IsLock);

			//Free
			Transform tr_MenuItemSprite_Free = tr_Child.Find("SpriteFree");
			if (tr_MenuItemSprite_Free != null)
			{
				tr_MenuItemSprite_Free.gameObject.SetActive(!b_IsLock);
			}

			//NextLevel
			if (!b_IsLock)
			{
				if (next_level_btn_script.m_StartNewGame == null
					|| next_level_btn_script.m_StartNewGame.m_LevelNumber < widgets[a].m_StartNewGame.m_LevelNumber)
				{
					next_level_btn_script.m_StartNewGame = widgets[a].m_StartNewGame;
				}
			}

			//Star CountStar
			int iStarCount = widgets[a].m_StartNewGame.m_GameParams.GetStarCount(score_saver);

			var spriteStar1 = tr_Child.Find("SpriteStar1");
			spriteStar1.gameObject.SetActive(iStarCount == 1 || iStarCount == 3);
			var spriteStar2 = tr_Child.Find("SpriteStar2");
			spriteStar2.gameObject.SetActive(iStarCount >= 2);
			var spriteStar3 = tr_Child.Find("SpriteStar3");
			spriteStar3.gameObject.SetActive(iStarCount >= 2);

			Transform spritesUnlock = tr_Child.Find("SpriteUnlock");
			// The unlock marker shows only on levels that are open but not yet completed.
			spritesUnlock.gameObject.SetActive(!b_IsLock && !b_IsCompleted);
		}

		FinishSetSnake(m_LevelButtonWidget);
	}

	private bool IsLevelUnlocked(CLevelParams levelParams)
	{
		return Condition.CheckAll(levelParams, GameLogicScript.Instance, null);
	}

	/// <summary>
	/// With zero lives, shows the zero-life dialog instead. When any unlock condition fails, the
	/// messages CheckAll collected are joined one per line into a modal; its OK callback is null,
	/// so only Cancel is offered. Otherwise the level starts.
	/// </summary>
	private void OnLevelSelectBtnClicked(GameObject go)
	{
		var mbs = go.GetComponent<MenuButtonScript>();
		if (mbs == null)
			return;

		if (GameSaver.Instance.LifeCount == 0)
		{
			ShowZeroLifeMessage();
			return;
		}

		var failed = new List<string>();
		if (!Condition.CheckAll(mbs.m_StartNewGame.m_GameParams, GameLogicScript.Instance, failed))
		{
			CLevelParams prevParams = GameLogicScript.Instance.GetGameParams().GetPrevParams(mbs.m_StartNewGame.m_GameParams);
			bool showOption = prevParams != null &&
							mbs.m_StartNewGame.m_GameParams.m_Conditions.Exists(
					c => c.m_ConditionType == EConditionType.PrevLevelComplete
						&& !GameSaver.Instance.IsLevelCompleted(prevParams.m_CoreParams)
						&& IsLevelUnlocked(prevParams)
);
			string buyText = string.Join("\n", failed.ToArray());
			string optText = null;
			Action optAction = null;
			ShowModal(buyText, optText, optAction, "Diamonds");

			return;
		}

		StartNewGame(mbs.m_StartNewGame);
	}

	/// <summary>
	/// Builds text and action for unlocking with diamonds at LevelUnlockPrice. The action checks
	/// the balance, spends it, marks the previous level completed and starts the level if the
	/// button object still exists; on a shortfall it shows the missing funds through
	/// ShowNotEnoughDiamonds.
	/// </summary>
	void GetBuyLevelActionAndText(MenuButtonScript mbs, CLevelParams prevParams, out string buyText, out Action action)
	{
		int price = GameLogicScript.Instance.LevelUnlockPrice;
		CFundsI funds = new CFundsI(CGameParamsManager.DiamondsFundName, price);

		buyText = string.Format(Localization.Get("UnlockForDiamonds"), price);
		action = () =>
					 {
						 CFundsI notEnough;
						 if (GameSaver.Instance.IsIncludeFunds(funds, out notEnough))
						 {
							 GameSaver.Instance.ChangeFunds(funds, false, FundModReason.UnlockLevel, null);
							 GameSaver.Instance.SaveLevelComplete(prevParams.m_CoreParams);
							 if (mbs)
								 StartNewGame(mbs.m_StartNewGame);
						 }
						 else
						 {
							 ShowNotEnoughDiamonds(notEnough);
						 }
					 };
	}

	/// <summary>
	/// In ad mode the dialog offers an ad for a life, the paid app, and a Cancel button whose text
	/// counts down to the next life, refreshed every second until the dialog is disabled. Otherwise
	/// it offers to open the latest unlocked shop level.
	/// </summary>
	void ShowZeroLifeMessage()
	{
		if (AdsManager.IsAdMode)
		{
			ModalPanel2 msgBox = ModalPanel2.Instance;
			msgBox.Text = Localization.Get("CantPlayWithZeroLife");
			msgBox.Buttons = ModalPanel2.EButton.Cancel
							 | ModalPanel2.EButton.OK
							 | ModalPanel2.EButton.Option
							 ;
			msgBox.ButtonOKSprite = "LifeExt";
			msgBox.ButtonOKText = "ViewAd";
			msgBox.OnOK = AdsManager.ShowBannerForLife;
			msgBox.ButtonOptionText = "BuyUnlimitedLives";
			msgBox.OnOption = OnBuyPaidApp;
			msgBox.ButtonCancelText = GetWaitLifeText();
			msgBox.Open();
			msgBox.OnDisableEvent += MsgBox_OnDisableEvent;
			m_UpdateLifeTimeTextSR = StartCoroutine(UpdateLifeTimeTextSR());
		}
		else
		{
			Action onOpen = () => OpenLastShopOfType();
			ShowModal(Localization.Get("CantPlayWithZeroLife"), "RESTORE LIFE", onOpen, "Diamonds");
		}
	}

	/// <summary>
	/// Loops forever; only MsgBox_OnDisableEvent stops it.
	/// </summary>
	IEnumerator UpdateLifeTimeTextSR()
	{
		var msgBox = ModalPanel2.Instance;
		for (; ; )
		{
			yield return new WaitForSeconds(1);
			msgBox.ButtonCancelText = GetWaitLifeText();
		}
	}

	/// <summary>
	/// Unsubscribes itself so that closing a later dialog on the shared panel does not run this
	/// again.
	/// </summary>
	private void MsgBox_OnDisableEvent()
	{
		if (m_UpdateLifeTimeTextSR != null)
		{
			StopCoroutine(m_UpdateLifeTimeTextSR);
			m_UpdateLifeTimeTextSR = null;
		}
		var msgBox = ModalPanel2.Instance;
		msgBox.OnDisableEvent -= MsgBox_OnDisableEvent;
	}

	string GetWaitLifeText()
	{
		return Localization.Get("WAIT") + " " + GetWaitLifeTimeText();
	}

	/// <summary>
	/// Shows the wait only while lives are zero, otherwise "00:00"; only the minutes and seconds
	/// parts are formatted, e.g. 1 minute 5 seconds gives "01:05".
	/// </summary>
	string GetWaitLifeTimeText()
	{
		GameSaver gs = GameSaver.Instance;
		TimeSpan ts = gs.LifeCount == 0 ? gs.GetWaitTimeToLife() : new TimeSpan();
		return string.Format("{0:d2}:{1:d2}", ts.Minutes, ts.Seconds);
	}

	void OnBuyPaidApp()
	{
		ShopPanel.BuyPaidApp();
	}

	/// <summary>
	/// Cancel is always present; OK and Option are added only when their callbacks are given, so
	/// null callbacks give a Cancel-only dialog. Texts and callbacks for buttons left out are not
	/// reset here and keep what the shared panel last held.
	/// </summary>
	public void ShowModal(string text, string okText, Action onOK, string optText, Action onOpt, string okSprite = "Diamonds")
	{
		ModalPanel2 panel = ModalPanel2.Instance;
		panel.Text = text;
		ModalPanel2.EButton b = ModalPanel2.EButton.Cancel;
		if (onOK != null)
		{
			b |= ModalPanel2.EButton.OK;
			panel.ButtonOKText = okText;
			panel.OnOK = onOK;
		}
		if (onOpt != null)
		{
			b |= ModalPanel2.EButton.Option;
			panel.ButtonOptionText = optText;
			panel.OnOption = onOpt;
		}
		panel.ButtonOKSprite = okSprite;
		panel.Buttons = b;
		panel.Open();
	}

	public void ShowModal(string text, string okText, Action onOK, string okSprite = "Diamonds")
	{
		ShowModal(text, okText, onOK, null, null, okSprite);
	}

	/// <summary>
	/// Closes the shared modal only when it is visible.
	/// </summary>
	public void CloseClosedLevelWindow()
	{
		if (ModalPanel2.Instance.visible)
			ModalPanel2.Instance.Close();
	}

	/// <summary>
	/// Picks the label keys by restriction type, e.g. a time-limited level shows "CountDown"
	/// instead of "TIME", and writes the goal hint.
	/// </summary>
	private void OnBeginGame()
	{
		GameLogicScript gl = GameLogicScript.Instance;
		CLevelParams param = gl.GetCurrentGameParams();
		string s = param.IsTimeRestriction() ? "CountDown" : "TIME";
		NGUISupport.SetWidgetText(m_TimeLabelWidget, Localization.Get(s));
		s = param.IsTurnRestriction() ? "TurnDown" : "TURN";
		NGUISupport.SetWidgetText(m_TurnLabelWidget, Localization.Get(s));

		NGUISupport.SetWidgetText(m_HintInGameWidget, GetHintText());
	}

	public void OnStartGame()
	{
		OnBeginGame();
		ContinueGame();
	}

	private void ShowResultMenu(EndGamePanelOpenReason in_Reason)
	{
		EndGamePanelScript endGamePanelScript = m_ResultMenuWidget.GetComponent<EndGamePanelScript>();
		endGamePanelScript.Open(in_Reason);
	}

	private void ShowPauseMenu()
	{
		m_PauseGameWidget.GetComponent<BaseUIPanel>().Open();
		NGUISupport.SetWidgetText(m_PauseGameWidget.transform.Find("LabelRuleDescr").gameObject, GetHintText());
	}

	public void OnPausedGame()
	{
		SetPanelVisibility(MenuState.Pause);
		ShowPauseMenu();
		PauseGongSound(true);
	}

	/// <summary>
	/// Acts only when the gong object is active, that is, after the low-time event switched it on.
	/// </summary>
	private void PauseGongSound(bool isPause)
	{
		if (!m_LowTimeGong || !m_LowTimeGong.activeSelf)
			return;
		var gongAudio = m_LowTimeGong.GetComponentInChildren<AudioSource>();
		if (isPause)
			gongAudio.Pause();
		else
			gongAudio.Play();
	}

	/// <summary>
	/// Disassembled and GoalAchieved count as wins.
	/// </summary>
	static bool IsWin(EStopGameReason in_Reason)
	{
		switch (in_Reason)
		{
		case EStopGameReason.Disassembled:
		case EStopGameReason.GoalAchieved:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// TimesUp, TurnsOver and ByHelp count as losses; EscapeToMenu and Restart are neither.
	/// </summary>
	static bool IsLose(EStopGameReason in_Reason)
	{
		switch (in_Reason)
		{
		case EStopGameReason.TimesUp:
		case EStopGameReason.TurnsOver:
		case EStopGameReason.ByHelp:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Reasons that are neither a win nor a loss, such as EscapeToMenu or Restart, go to
	/// ShowResultMenu, which maps both to Paused and opens the end screen.
	/// </summary>
	public void OnStopGame(EStopGameReason in_Reason)
	{
		// The level's result picks the panel; the reason only gives its text.
		if (IsLose(in_Reason) || IsWin(in_Reason))
		{
			ShowSimplePanel(in_Reason, GameLogicScript.Instance.IsGameComplete() ? m_WinPanel : m_LosePanel);
		}
		else
		{
			ShowResultMenu(in_Reason);
		}
	}

	/// <summary>
	/// Counts losses in a row only while the next level exists and is locked; a different level
	/// starts again at 1. E.g. with a threshold of 3, the third call for the same level returns
	/// true.
	/// </summary>
	private bool IsOverLose()
	{
		GameLogicScript gl = GameLogicScript.Instance;
		var currentParam = gl.GetCurrentGameParams();
		var next = gl.GetGameParams().GetNextParams(currentParam);
		if (next != null && !IsLevelUnlocked(next))
		{
			if (m_LastLevelLoseCount.Key == currentParam)
			{
				m_LastLevelLoseCount = new KeyValuePair<CLevelParams, int>(currentParam, m_LastLevelLoseCount.Value + 1);
			}
			else
			{
				m_LastLevelLoseCount = new KeyValuePair<CLevelParams, int>(currentParam, 1);
			}
			return m_LastLevelLoseCount.Value >= m_MaxLoseCountForBribeOffer;
		}
		return false;
	}

	/// <summary>
	/// The result label text is the localized name of the reason, e.g. the key "TimesUp", with any
	/// extra text on a new line.
	/// </summary>
	void ShowSimplePanel(EStopGameReason in_Reason, GameObject simplePanelObject, string extraText = null)
	{
		var panel = simplePanelObject.GetComponent<BaseUIPanel>();
		panel.Open();
		Transform lab = panel.transform.Find("LabelResult");
		if (lab)
		{
			var widget = lab.GetComponent<UILabel>();
			var txt = Localization.Get(in_Reason.ToString());
			if (!string.IsNullOrEmpty(extraText))
				txt = txt + "\n" + extraText;
			widget.text = txt;
		}
	}

	/// <summary>
	/// The handler is removed before it is added so repeated wins do not stack it; without a stars
	/// panel the level list opens at once.
	/// </summary>
	private void ShowStarsPanel()
	{
		if (StarsPanel.Instance)
		{
			StarsPanel.Instance.OnDisableEvent -= StarsPanel_OnDisableEvent;
			StarsPanel.Instance.OnDisableEvent += StarsPanel_OnDisableEvent;
			StarsPanel.Instance.Open();
		}
		else
			OpenGameMenu();
	}

	/// <summary>
	/// After the last level of an episode, the episode screen opens and refreshes after 0.5 s;
	/// otherwise the level list opens.
	/// </summary>
	private void StarsPanel_OnDisableEvent()
	{
		var currentParam = GameLogicScript.Instance.GetCurrentGameParams();
		if (GameLogicScript.Instance.GetGameParams().IsLastEpisodeLevel(currentParam))
		{
			OpenEpisodesMenuDelay(0.5f, false);
		}
		else
		{
			OpenGameMenu();
		}
	}

	/// <summary>
	/// Maps each stop reason to an end panel reason; EscapeToMenu and Restart become Paused.
	/// </summary>
	private void ShowResultMenu(EStopGameReason in_Reason)
	{
		EndGamePanelOpenReason reason = EndGamePanelOpenReason.Paused;
		switch (in_Reason)
		{
		case EStopGameReason.ByHelp:
			reason = EndGamePanelOpenReason.ByHelp;
			break;
		case EStopGameReason.Disassembled:
			reason = EndGamePanelOpenReason.Disassembled;
			break;
		case EStopGameReason.EscapeToMenu:
			reason = EndGamePanelOpenReason.Paused;
			break;
		case EStopGameReason.Restart:
			reason = EndGamePanelOpenReason.Paused;
			break;
		case EStopGameReason.TimesUp:
			reason = EndGamePanelOpenReason.TimesUp;
			break;
		case EStopGameReason.TurnsOver:
			reason = EndGamePanelOpenReason.TurnsOver;
			break;
		case EStopGameReason.GoalAchieved:
			reason = EndGamePanelOpenReason.GoalAchieved;
			break;
		}
		if (reason != EndGamePanelOpenReason.None)
		{
			SetPanelVisibility(MenuState.EndTop);
			ShowResultMenu(reason);
		}
	}

	public void ContinueGame()
	{
		SetPanelVisibility(MenuState.InGame);
		GameLogicScript.Instance.ContinueGame();
		PauseGongSound(false);
	}

	/// <summary>
	/// Shop levels open the shop instead of a game. Otherwise the level number goes to
	/// m_LabelNumberWidget and the episode name to the label on its parent before the game starts.
	/// </summary>
	public void StartNewGame(CMenuStartNewGame in_mbs)
	{
		Debug.Log(string.Format("Start Game Number:{0}, params {1} ", in_mbs.m_LevelNumber,
								in_mbs.m_GameParams.ToString()));
		if (in_mbs.m_GameParams.GameGoal.m_Goal == ColorGlassesCommon.EGameGoal.Shop)
		{
			OpenShop(in_mbs.m_GameParams);
			return;
		}
		UILabel lab_number = m_LabelNumberWidget.GetComponent<UILabel>();
		lab_number.text = in_mbs.m_LevelNumber.ToString();
		UILabel lab_name = m_LabelNumberWidget.transform.parent.gameObject.GetComponent<UILabel>();
		lab_name.text = in_mbs.m_NameTypeGame;

		SetPanelVisibility(MenuState.InGame);
		GameLogicScript.Instance.StartGame(in_mbs);
	}

	public void OpenDiamondsShop()
	{
		// Kept as OpenShop keeps it, so that Close returns to where the player was.
		if (m_State != MenuState.Shop)
			m_PreShopState = m_State;

		SetPanelVisibility(MenuState.Shop);
		ShopPanel.Instance.SelectPage(ShopPanel.EPage.Diamonds);
	}

	public void OpenLastShop()
	{
	}

	/// <summary>
	/// Takes the last unlocked shop level in params order; with none, OpenShop gets null and opens
	/// with an empty shop name.
	/// </summary>
	private void OpenLastShopOfType()
	{
		CLevelParams param = GameLogicScript.Instance.GetGameParams().LevelParams.LastOrDefault(
			item => item.GameGoal.m_Goal == EGameGoal.Shop && IsLevelUnlocked(item));
		OpenShop(param);
	}

	/// <summary>
	/// The first visit to a shop level marks it completed, sends the local values to the server and
	/// refreshes the level buttons, so levels that need it can unlock.
	/// </summary>
	void OpenShop(CLevelParams levelParams)
	{
		var gs = GameLogicScript.Instance.GetScoreSaver();
		if (levelParams != null && !gs.IsLevelCompleted(levelParams.m_CoreParams))
		{
			gs.SaveLevelComplete(levelParams.m_CoreParams);
			gs.CollectLocalValuesAndSendToServer();
			MainMenuButtonCheck();
		}
		if (m_State != MenuState.Shop)
			m_PreShopState = m_State;

		SetPanelVisibility(MenuState.Shop);
		ShopPanel.Instance.SetShopName(levelParams != null ? levelParams.GameGoal.m_sParam : string.Empty, ShopPanel.EPage.Cristals);
	}

	/// <summary>
	/// In ChoiceLevels it reopens the level list; otherwise it restores the state saved when the
	/// shop opened.
	/// </summary>
	public void CloseShop()
	{
		if (m_State == MenuState.ChoiceLevels)
			OpenGameMenu();
		else
			SetPanelVisibility(m_PreShopState);
	}

	public void RestartSameGame()
	{
		RestartGame(false);
	}

	/// <summary>
	/// Zero lives block the restart. The running game is stopped with Restart before the new one
	/// starts, and the labels and hint are then refreshed.
	/// </summary>
	public void RestartGame(bool in_GenerateNewSeed)
	{
		if (GameSaver.Instance.LifeCount == 0)
		{
			ShowZeroLifeMessage();
			return;
		}

		GameLogicScript.Instance.StopGame(EStopGameReason.Restart);
		GameLogicScript.Instance.RestartGame(in_GenerateNewSeed);
		SetPanelVisibility(MenuState.InGame);

		OnBeginGame();
	}

	public void ButtonToGameMenu()
	{
		GameLogicScript.Instance.StopGame(EStopGameReason.EscapeToMenu);
		OpenGameMenu();
	}

	/// <summary>
	/// Opens the level list first; with zero lives the life offer follows after
	/// m_RestoreLifeOfferDelay.
	/// </summary>
	private void LosePanelClosed()
	{
		OpenGameMenu();
		if (GameSaver.Instance.LifeCount == 0)
			DelayedCall(ShowZeroLifeMessage, m_RestoreLifeOfferDelay);
	}

	Coroutine DelayedCall(Action action, float delay)
	{
		return StartCoroutine(DelayedCallSR(action, delay));
	}

	/// <summary>
	/// A null action only waits.
	/// </summary>
	IEnumerator DelayedCallSR(Action action, float delay)
	{
		yield return new WaitForSeconds(delay);
		if (action != null)
			action();
	}

	/// <summary>
	/// Refreshes every level button and the total score each time the level list opens.
	/// </summary>
	public void OpenGameMenu()
	{
		SetPanelVisibility(MenuState.ChoiceLevels);
		MainMenuButtonCheck();
		NGUISupport.SetWidgetText(m_ResultTotalScoreWidget, GameSaver.GetInstance().GetFullScore().ToString());
	}

	public void OpenGameTypeMenu()
	{
		OpenEpisodesMenuDelay(0, false);
	}

	/// <summary>
	/// Switches to the episode screen at once; the lock refresh runs after the delay.
	/// </summary>
	private void OpenEpisodesMenuDelay(float updateDelay, bool isCenterFirstIncomplete = false)
	{
		SetPanelVisibility(MenuState.ChoiceTypes);
		StartCoroutine(EpisodesMenuButtonCheckDelay(updateDelay, isCenterFirstIncomplete));
	}

	private IEnumerator EpisodesMenuButtonCheckDelay(float updateDelay, bool isCenterFirstIncomplete)
	{
		yield return new WaitForSeconds(updateDelay);
		EpisodesMenuButtonCheck(isCenterFirstIncomplete);
	}

	/// <summary>
	/// "F0" rounds to whole seconds, e.g. 9.6 shows "10".
	/// </summary>
	public void SetTime(float in_GameTime)
	{
		NGUISupport.SetWidgetText(m_TimeWidget, in_GameTime.ToString("F0"));
	}

	public void SetTurn(int in_Turn)
	{
		NGUISupport.SetWidgetText(m_TurnWidget, in_Turn.ToString(CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// Each star bar gets score divided by its threshold, e.g. 750 of 1000 gives 0.75; the first
	/// bar gets 0 when its threshold is 0 or less. With a screen position, the added score flies
	/// from there to the score widget.
	/// </summary>
	public void SetScore(long in_AddScore, long in_Score, long in_HiScore, Vector3? in_ScreenPos)
	{
		NGUISupport.SetWidgetText(m_ScoreWidget, in_Score.ToString(CultureInfo.InvariantCulture));
		NGUISupport.SetWidgetText(m_HiScoreWidget, in_HiScore.ToString(CultureInfo.InvariantCulture));

		CLevelParams param = GameLogicScript.Instance.GetCurrentGameParams();
		if (param.m_StarScore1 > 0)
			NGUISupport.SetWidgetProgress(m_Star1ProgressWidget, in_Score / (float)param.m_StarScore1);
		else
			NGUISupport.SetWidgetProgress(m_Star1ProgressWidget, 0);
		NGUISupport.SetWidgetProgress(m_Star2ProgressWidget, in_Score / (float)param.m_StarScore2);
		NGUISupport.SetWidgetProgress(m_Star3ProgressWidget, in_Score / (float)param.m_StarScore3);

		if (in_ScreenPos.HasValue)
		{
			MessagePanelScript msgScr = GetMessagePanel(EMsgPanelType.Score);

			Vector3 dest = NGUISupport.GetNGUIElementCoordToScreen(m_ScoreWidget.transform);
			msgScr.ShowTextOnFingerPush(in_AddScore.ToString(CultureInfo.InvariantCulture), in_ScreenPos.Value, dest);
		}
	}

	/// <summary>
	/// Deleted refreshes the hint, whose counters change. Selected shows base score and bonus, e.g.
	/// 40 and 10 as "40+10=50" or just "40" without a bonus. TooFew fills the minimum site count
	/// into the localized text.
	/// </summary>
	public void OnPushResult(GameLogicScript.EPushType in_Type, SPushInfo in_PushInfo)
	{
		GameLogicScript gl = GameLogicScript.Instance;

		switch (in_Type)
		{
		case GameLogicScript.EPushType.Deleted:
			NGUISupport.SetWidgetText(m_HintInGameWidget, GetHintText());
			break;
		case GameLogicScript.EPushType.Deselected:
			break;
		case GameLogicScript.EPushType.Selected:
			#region Сообщение о фишке
			{
				MessagePanelScript msgScr = GetMessagePanel(EMsgPanelType.Select);
				var selScore = gl.GetSelectedScoreBonus();
				var msgStr = selScore.Value == 0 ? selScore.Key.ToString()
								 : string.Format("{0}+{1}={2}", selScore.Key, selScore.Value, selScore.Key + selScore.Value);
				msgScr.ShowTextOnFingerPush(msgStr, in_PushInfo.PushScreenPos);
			}
			#endregion Сообщение о фишке
			break;
		case GameLogicScript.EPushType.TooFew:
			#region Сообщение о недостаточности соединения
			{
				MessagePanelScript msgScr = GetMessagePanel(EMsgPanelType.Error);
				string s = Localization.Get("TooFew");
				s = string.Format(s, GameLogicScript.Instance.GetMinSiteCount());
				msgScr.ShowTextOnFingerPush(s, in_PushInfo.PushScreenPos);
			}
			#endregion Сообщение о недостаточности соединения
			break;
		}
	}

	public enum EMsgPanelType
	{
		Error,
		Rule,
		Score,
		Select,
		BuffFired,
		Descr,
	}

	/// <summary>
	/// Instantiates a new message under m_ParentForMsgWidget on every call; returns null when that
	/// type's prefab is not assigned.
	/// </summary>
	public MessagePanelScript GetMessagePanel(EMsgPanelType in_Type)
	{
		GameObject msgPrefab = null;
		switch (in_Type)
		{
		case EMsgPanelType.Error:
			msgPrefab = m_MsgErrorWidget;
			break;
		case EMsgPanelType.Rule:
			msgPrefab = m_MsgRuleWidget;
			break;
		case EMsgPanelType.Score:
			msgPrefab = m_MsgScoreWidget;
			break;
		case EMsgPanelType.Select:
			msgPrefab = m_MsgSelectWidget;
			break;
		case EMsgPanelType.BuffFired:
			msgPrefab = m_MsgBuffFiredWidget;
			break;
		case EMsgPanelType.Descr:
			msgPrefab = m_MsgDescrWidget;
			break;
		}

		if (msgPrefab == null)
			return null;

		GameObject go = (GameObject)Instantiate(msgPrefab);
		go.transform.parent = m_ParentForMsgWidget.transform;
		go.transform.localScale = m_ParentForMsgWidget.transform.localScale;

		return go.GetComponent<MessagePanelScript>();
	}

	/// <summary>
	/// Builds the goal hint from the localized key "GameGoal_&lt;goal&gt;_Hint". Color goals fill
	/// in the color name and a count: the cells of that color left, or for CollectColorCells the
	/// target minus the counter, e.g. 20 - 7 = 13. Chain fills the goal key and value minus
	/// counter; full-clear and star goals use the episode description.
	/// </summary>
	private string GetHintText()
	{
		GameLogicScript gl = GameLogicScript.Instance;
		CLevelParams param = gl.GetCurrentGameParams();
		var mt = new SMenuType(param.m_CoreParams.m_GameType, param.m_CoreParams.m_Difficulty);
		string s = string.Empty;
		switch (param.m_CoreParams.m_GameGoal.m_Goal)
		{
		case EGameGoal.FullClear:
		case EGameGoal.GetStar:
			s = mt.GetLocalizedGameDescr();
			break;
		case EGameGoal.ClearFromColor:
		case EGameGoal.CollectColorCells:
			s = Localization.Get("GameGoal_" + param.m_CoreParams.m_GameGoal.m_Goal + "_Hint");
			string color = gl.m_ColorNames[param.m_CoreParams.m_GameGoal.m_iParams.Key];
			color = Localization.Get(color);
			int val = gl.GetColorSiteCount(param.m_CoreParams.m_GameGoal.m_iParams.Key);
			if (param.m_CoreParams.m_GameGoal.m_Goal == EGameGoal.CollectColorCells)
				val = param.m_CoreParams.m_GameGoal.m_iParams.Value - gl.GetCounter();
			s = string.Format(s, color, val);
			break;
		case EGameGoal.Chain:
			s = Localization.Get("GameGoal_" + param.m_CoreParams.m_GameGoal.m_Goal + "_Hint");
			int needScore = param.m_CoreParams.m_GameGoal.m_iParams.Value - gl.GetCounter();
			s = string.Format(s, param.m_CoreParams.m_GameGoal.m_iParams.Key, needScore);
			break;
		case EGameGoal.CollectObjects:
			s = Localization.Get("GameGoal_" + param.m_CoreParams.m_GameGoal.m_Goal + "_Hint");
			int objCount = gl.GetNumObjectsToCollect();
			s = string.Format(s, objCount);
			break;
		default:
			s = Localization.Get("GameGoal_" + param.m_CoreParams.m_GameGoal.m_Goal + "_Hint");
			break;
		}
		return s;
	}

	public void OpenOptions()
	{
		m_OptionsWidget.SetActive(true);
	}

	public void CloseOptions()
	{
		m_OptionsWidget.SetActive(false);
	}

	/// <summary>
	/// Adds synced things, then local ones, one slot per thing at the grid's position with z 1,
	/// waiting m_CrystalGridDelayTime after each; things AddThingToGrid skips still cost a wait.
	/// </summary>
	IEnumerator FillCrystalGrid()
	{
		var pos = m_CrystalsWidget.transform.localPosition;
		pos.z = 1;
		GameSaver saver = GameSaver.Instance;
		var all = saver.SynchThings.Concat(saver.LocalThings);
		Transform crystalsT = m_CrystalsWidget.transform;
		Transform slotT = crystalsT.Find("SlotSprite");
		UIGrid uiGrid = m_CrystalsWidget.GetComponent<UIGrid>();

		foreach (var thingSynchronized in all)
		{
			ColorGlassesCommon.Thing thing = thingSynchronized.ToThing();
			GameObject item = AddThingToGrid(uiGrid, slotT, pos, thing);

			yield return new WaitForSeconds(m_CrystalGridDelayTime);
		}
	}

	/// <summary>
	/// Detaches each slot before destroying it so the grid no longer lists it during this frame.
	/// </summary>
	public void ClearCrystalsGrid()
	{
		m_CrystalGridObjects.ForEach(obj =>
		{
			obj.transform.parent = null;
			Destroy(obj);
		});
		m_CrystalGridObjects.Clear();
	}

	/// <summary>
	/// Slots created by AddThingToGrid; GetThingGridItem and GameSaver_OnThingAdded look slots up
	/// here and by name.
	/// </summary>
	readonly List<GameObject> m_CrystalGridObjects = new List<GameObject>();
	/// <summary>
	/// Returns null for a superseded thing. Otherwise clones the slot template, names it name plus
	/// level (e.g. "X" at level 2 becomes "X2") so it can be found later, fills its labels and
	/// icon, and adds it to the grid.
	/// </summary>
	GameObject AddThingToGrid(UIGrid uiGrid, Transform prefabT, Vector3 initPos, Thing thing)
	{
		GameSaver saver = GameSaver.Instance;
		if (saver.IsSupersededThing(thing.Reference))
			return null;

		GameObject item = (GameObject)Instantiate(prefabT.gameObject, initPos, Quaternion.identity);
		Transform itemT = item.transform;
		item.name = GetPanelObjectName(thing.Reference);

		itemT.Find("LevelCountLabel").GetComponent<UILabel>().text = thing.Level.ToString();
		itemT.Find("DescrLabel").GetComponent<UILabel>().text = Localization.Get(thing.Name);
		itemT.Find("SpriteCristallIcon").GetComponent<UISprite>().spriteName = thing.Name;

		item.SetActive(true);
		m_CrystalGridObjects.Add(item);
		uiGrid.AddChild(itemT, false);
		itemT.localScale = prefabT.localScale;

		UIEventListener.Get(item).onClick = go =>
						ShowThingDescription(thing, itemT);

		uiGrid.repositionNow = true;
		return item;
	}

	/// <summary>
	/// The message is raised by the slot's height so it appears above the slot.
	/// </summary>
	private void ShowThingDescription(Thing thing, Transform thingT)
	{
		string msg = GameLogicScript.Instance.GetGameParams().GetThingDescription(thing.Reference);
		if (m_CrystalInfoMessageSelect)
		{
			var msgScr = GetMessagePanel(EMsgPanelType.Descr);

			Vector3 dest = NGUISupport.GetNGUIElementCoordToScreen(thingT);
			dest.y += NGUIMath.CalculateRelativeWidgetBounds(thingT).size.y;
			msgScr.ShowTextOnFingerPush(msg, dest);
		}
		else
		{
			ModalPanel2 msgBox = ModalPanel2.Instance;
			msgBox.Text = msg;
			msgBox.Buttons = ModalPanel2.EButton.Cancel;
			msgBox.Open();
		}
	}

	static string GetPanelObjectName(ColorGlassesCommon.ThingReference thing)
	{
		return thing.Name + thing.Level;
	}

	void GameSaver_OnThingRemoved(Thing obj)
	{
	}

	/// <summary>
	/// Looks down from one level below the new thing's level, e.g. for level 3 it tries level 2
	/// then 1, and removes only the first slot found: dropped from the list, moved out of the grid
	/// so name lookups miss it, destroyed after 0.25 s. Then adds the new slot at pos and plays its
	/// activation effect.
	/// </summary>
	void GameSaver_OnThingAdded(Thing thing, Vector3 pos)
	{
		UIGrid uiGrid = m_CrystalsWidget.GetComponent<UIGrid>();
		Transform crystalsT = m_CrystalsWidget.transform;
		Transform slotT = crystalsT.Find("SlotSprite");
		ThingReference prevThingRef = thing.Reference;
		--prevThingRef.Level;
		for (; prevThingRef.Level > 0; --prevThingRef.Level)
		{
			var prevThingTransform = crystalsT.Find(GetPanelObjectName(prevThingRef));
			if (prevThingTransform != null)
			{
				m_CrystalGridObjects.Remove(prevThingTransform.gameObject);
				prevThingTransform.parent = crystalsT.parent;
				GameObject.Destroy(prevThingTransform.gameObject, 0.25f);
				break;
			}
		}

		GameObject item = AddThingToGrid(uiGrid, slotT, pos, thing);
		if (item == null)
			return;

		ThingDescription descr = GameLogicScript.Instance.GetGameParams().GetThingDescription(thing.Name);
		CreateActivationEffect(item, descr);
	}

	/// <summary>
	/// Does nothing when the description names no effect; otherwise loads that prefab from
	/// Resources and places it on the slot at local z -100.
	/// </summary>
	private static void CreateActivationEffect(GameObject item, ThingDescription descr)
	{
		if (string.IsNullOrEmpty(descr.ActivationEffect))
			return;

		GameObject go = (GameObject)Resources.Load(descr.ActivationEffect, typeof(GameObject));
		GameObject e = (GameObject)Instantiate(go);
		Transform effectT = e.transform;
		effectT.parent = item.transform;
		effectT.localPosition = new Vector3(0, 0, -100);
	}

	public void CreateActivationEffect(EAoT eAoT)
	{
		ThingDescription descr = GameLogicScript.Instance.GetGameParams().GetThingDescription(eAoT);
		CreateActivationEffect(descr);
	}

	public void CreateActivationEffect(ThingDescription descr)
	{
		GameObject item = GetThingGridItem(descr);
		if (item != null)
			CreateActivationEffect(item, descr);
	}

	/// <summary>
	/// Finds the slot for the highest owned level of the thing; null for a null description, level
	/// 0 or no matching slot.
	/// </summary>
	private GameObject GetThingGridItem(ThingDescription descr)
	{
		if (descr == null)
			return null;
		int level = GameSaver.Instance.GetMaxThingLevel(descr.Name);
		if (level == 0)
			return null;
		
		string itemName = GetPanelObjectName(new ThingReference { Name = descr.Name, Level = level });
		return m_CrystalGridObjects.Find(gi => gi.name == itemName);
	}

	public Vector3 GetThingScreenPosition(ThingDescription descr)
	{
		GameObject item = GetThingGridItem(descr);
		return NGUISupport.GetNGUIElementCoordToScreen(item.transform);
	}

	/// <summary>
	/// On desktop the OK button always leads to the diamonds shop; on mobile only in ad mode,
	/// otherwise the prompt has only Cancel.
	/// </summary>
	public void ShowNotEnoughDiamonds(CFundsI notEnoughFunds)
	{
		string msg = Localization.Get("NotEnoughFunds") + " " + GetFundsText(notEnoughFunds);
		ModalPanel2 msgBox = ModalPanel2.Instance;
		msgBox.Text = msg;
		ModalPanel2.EButton b = ModalPanel2.EButton.Cancel;
		string okText = null;
		Action onOK = null;
		if (isMobilePlatform)
		{
			if (AdsManager.IsAdMode)
			{
				b |= ModalPanel2.EButton.OK;
				okText = "ToBuyDiamonds";
				onOK = OpenDiamondsShop;
				msgBox.ButtonOKSprite = CGameParamsManager.DiamondsFundName;
			}
		}
		else
		{
			okText = "ToBuyDiamonds";
			b = ModalPanel2.EButton.Cancel
				| ModalPanel2.EButton.OK;
			onOK = OpenDiamondsShop;
			msgBox.ButtonOKSprite = CGameParamsManager.DiamondsFundName;
		}
		msgBox.Buttons = b;
		msgBox.ButtonOKText = okText;
		msgBox.OnOK = onOK;
		msgBox.Open();
	}

	/// <summary>
	/// Joins "name: count" pairs with ";" and drops the last separator, e.g. "A: 5;B: 2"; an empty
	/// fund list gives an empty string.
	/// </summary>
	public static string GetFundsText(CFundsI funds)
	{
		var sb = new StringBuilder();
		foreach (CFundI fund in funds.m_FundList)
		{
			sb.Append(Localization.Get(fund.GetIDAsString()) + ": " + fund.Count);
			sb.Append(";");
		}
		if (sb.Length > 0)
			sb.Length = sb.Length - 1;
		return sb.ToString();
	}

	/// <summary>
	/// Does nothing while options are open or on non-mobile platforms. On mobile it asks for
	/// confirmation; the fourth argument is the OK sprite, passed empty.
	/// </summary>
	public void AskApplicationQuit()
	{
		if (m_OptionsWidget.activeSelf)
			return;

		if (!PlatformSupport.isMobilePlatform)
			// на крмпьютере значением выхода из приложения будет кнопка закрыть он окна
			// и перехватывать мы больше не будем
			return;

		Action onOK = () => Application.Quit();
		ShowModal(Localization.Get("AppQuitConfirmation"), "Yes", onOK, string.Empty);
	}

	/// <summary>
	/// Uses the device language when its name is a known language, else its substitute, else the
	/// first known language. The substitute is not checked against the known list.
	/// </summary>
	private void ApplySystemLanguage()
	{
		SystemLanguage systemLanguage = Application.systemLanguage;
		string[] knownLanguages = Localization.knownLanguages;
		int iLanguagePos = Array.IndexOf(knownLanguages, systemLanguage.ToString());
		if (iLanguagePos != -1)
		{
			Localization.language = systemLanguage.ToString();
		}
		else
		{
			SystemLanguage sl2 = SubstitutionLanguage(systemLanguage);
			if (sl2 != SystemLanguage.Unknown)
				Localization.language = sl2.ToString();
			else
				Localization.language = knownLanguages[0];
		}
	}

	/// <summary>
	/// Returns Unknown when the language has no entry in m_LanguageSubsitution.
	/// </summary>
	private SystemLanguage SubstitutionLanguage(SystemLanguage language)
	{
		int i = Array.FindIndex(m_LanguageSubsitution, item => item.Key == language);
		return i != -1 ? m_LanguageSubsitution[i].Value : SystemLanguage.Unknown;
	}

}
