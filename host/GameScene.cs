// The game's scene and prefabs, built in code as the Unity editor would have saved them: every object,
// component and inspector value that the scripts read, and the board objects registered as Resources.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Choices the host makes before the scene exists: Start applies Platform and PrefsFolder, and
/// Build hands the ads and server settings to their components.
/// </summary>
public class HostSettings
{
	/// <summary>
	/// Passed to PlayerPrefs.Folder before the scene is built, and left null unless the host sets
	/// it.
	/// </summary>
	public string PrefsFolder;
	public RuntimePlatform Platform = RuntimePlatform.WindowsPlayer;
	/// <summary>
	/// Build writes it to both the test and the live path of ServerConnectorScript, so whichever
	/// ServerType is chosen, the connector holds this one address.
	/// </summary>
	public string ServerAddress = string.Empty;
	public EServerType ServerType = EServerType.test;
	public AdsManager.AdsMode AdsMode = AdsManager.AdsMode.UnityAds;
}

public class GameScene
{
	/// <summary>
	/// Every frame that Run drives advances by this fixed step, so one second of Run is about 30
	/// frames; float rounding in the loop can add one more.
	/// </summary>
	public const float FrameSeconds = 1f / 30;

	public GameLogicScript GameLogic;
	public MainMenuScript MainMenu;
	public ShopPanel Shop;
	public GameObject UIRoot;

	/// <summary>
	/// Index for index with Colors: both are copied into GameLogic, so the two arrays must keep the
	/// same length and order.
	/// </summary>
	static readonly string[] ColorNames = { "Red", "Green", "Blue", "Yellow", "Purple", "Orange", "Cyan" };
	static readonly Color[] Colors =
	{
		new Color(0.9f, 0.2f, 0.2f), new Color(0.2f, 0.8f, 0.2f), new Color(0.2f, 0.4f, 0.9f), new Color(0.9f, 0.9f, 0.2f),
		new Color(0.6f, 0.2f, 0.8f), new Color(1f, 0.6f, 0.1f), new Color(0.2f, 0.9f, 0.9f),
	};

	/// <summary>
	/// Resets the engine, builds the scene, wakes it and runs its first frames.
	/// </summary>
	public static GameScene Start(HostSettings settings)
	{
		// The platform and prefs folder are set after Engine.Reset and before BeginScene, so the
		// components built next can already read them.
		Engine.Reset();
		Application.platform = settings.Platform;
		PlayerPrefs.Folder = settings.PrefsFolder;
		// While a scene is being built, GameObject.IsLive is false for every object, so Build can
		// set all inspector fields before any script gets a message.
		Engine.BeginScene();
		GameScene scene = new GameScene();
		scene.Build(settings);
		Engine.EndScene();
		// About 30 frames run before the host gets the scene, and Run also waits out any rebuild
		// that is still polling.
		scene.Run(1);
		return scene;
	}

	/// <summary>
	/// Runs the frames of that many seconds, then on while the game polls work that runs in real time
	/// (the board's rebuild on a worker thread), so that a command ends on a settled game.
	/// </summary>
	public void Run(float seconds)
	{
		// Time is counted in FrameSeconds steps from zero, and a quit request stops the loop
		// early; with zero or negative seconds no frame runs here, but the polling loop below
		// still does.
		for (float t = 0; t < seconds && !Engine.IsQuitRequested; t += FrameSeconds)
			Engine.Frame(FrameSeconds);
		// At most 300 extra frames, which is ten seconds of game time at 1/30 s each, so a rebuild
		// that never finishes can't hang the host; after that the game may still be unsettled.
		for (int i = 0; i != 300 && Engine.IsPolling && !Engine.IsQuitRequested; ++i)
			Engine.Frame(FrameSeconds);
	}

	/// <summary>
	/// The parent is set before SetActive, so an object made inactive is refreshed under its final
	/// parent; with active true, SetActive returns at once because a new object already starts
	/// active.
	/// </summary>
	static GameObject Make(string name, Transform parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Made with Engine.CreateAsset and registered under the same name, so Resources.Load with that
	/// name returns this object.
	/// </summary>
	static GameObject Asset(string name)
	{
		GameObject go = Engine.CreateAsset(name);
		Resources.Register(name, go);
		return go;
	}

	static UILabel Label(string name, Transform parent, string text = "")
	{
		UILabel label = Make(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// Adds a child with a UIButton; a caption adds a UILabel child named Label, and a null onClick
	/// leaves the click for the caller to wire, as BuildLevelMenu and BuildShop do.
	/// </summary>
	static GameObject Button(string name, Transform parent, Action onClick, string caption = null)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<UIButton>();
		if (caption != null)
			Label("Label", go.transform, caption);
		if (onClick != null)
			UIEventListener.Get(go).onClick = g => onClick();
		return go;
	}

	/// <summary>
	/// A panel over the board: its collider covers the screen, so taps on it don't reach the cells.
	/// </summary>
	static GameObject Overlay(string name, Transform parent, bool active)
	{
		GameObject go = Make(name, parent, active);
		// The box is 1280 by 720 with zero depth; 720 is also the UIRoot activeHeight set in
		// BuildUI.
		go.AddComponent<BoxCollider>().size = new Vector3(1280, 720, 0);
		return go;
	}

	/// <summary>
	/// Builds the scene in creation order: service objects, the server object, the board camera and
	/// logic, then the UI; each inspector field is set right after its AddComponent.
	/// </summary>
	void Build(HostSettings settings)
	{
		// Awake order: AdsManager before GameLogicScript, whose GameSaver reads the life mode.
		AdsManager ads = new GameObject("AdsManager").AddComponent<AdsManager>();
		ads._AdsMode = settings.AdsMode;
		ads._AppKey = "appodeal-app-key";
		ads._UnityAdsID = "unity-ads-game-id";
		ads._UnityAdsIOS = "unity-ads-ios-game-id";

		new GameObject("BundleInfo").AddComponent<BundleInfo>().bundleVersion = "1.0.0";
		new GameObject("WindowsPlatform").AddComponent<WindowsPlatform>();
		new GameObject("AndroidPlatform").AddComponent<AndroidPlatform>();
		new GameObject("Analytics").AddComponent<UnityAnalyticsIntegration>()._ProjectId = "analytics-project-id";
		new GameObject("WebPayment").AddComponent<GenericWeb>();
		ConsoleScript console = new GameObject("Console").AddComponent<ConsoleScript>();

		GameObject server = new GameObject("Server");
		ServerConnectorScript connector = server.AddComponent<ServerConnectorScript>();
		connector.m_ServerType = settings.ServerType;
		connector.m_TestServerPath = settings.ServerAddress;
		connector.m_LiveServerPath = settings.ServerAddress;
		server.AddComponent<SocialBaseScript>();
		server.AddComponent<GuidAuthorization>();

		// BuildGameLogic must come first: BuildGameInterface hooks buttons to GameLogic's methods
		// and hands it the seed label, and GameLogic is null until this runs.
		BuildGameLogic();
		BuildUI();
		// This comes last because UIRoot exists only once BuildUI has run.
		Button("ButtonConsole", UIRoot.transform, console.Open, "Console");
	}

	/// <summary>
	/// The main camera carries GameLogicScript and InputScript; GameLogic gets its colours, field
	/// size and cell prefab, and then the gem, effect and board objects are registered by name.
	/// </summary>
	void BuildGameLogic()
	{
		GameObject cameraObject = new GameObject("Main Camera");
		// Tagged MainCamera, the tag that Unity's Camera.main looks for.
		cameraObject.tag = "MainCamera";
		cameraObject.AddComponent<Camera>().orthographicSize = 461;
		GameLogic = cameraObject.AddComponent<GameLogicScript>();
		cameraObject.AddComponent<InputScript>();

		// new List copies the static arrays, so the game can change its lists without touching the
		// arrays that every Start shares.
		GameLogic.m_Colors = new List<Color>(Colors);
		GameLogic.m_ColorNames = new List<string>(ColorNames);
		GameLogic.m_BorderColor = new Color(0.1f, 0.1f, 0.1f);
		GameLogic.m_FieldWidth = 1024;
		GameLogic.m_FieldHeight = 768;
		GameLogic.m_CameraDistance = 100;
		GameLogic.m_LifeRegenSeconds = 300;

		// An asset that is not registered with Resources, so the game reaches it through
		// m_AreaPrefab and not by name.
		GameObject cell = Engine.CreateAsset("Cell");
		cell.AddComponent<MeshFilter>();
		cell.AddComponent<MeshRenderer>();
		cell.AddComponent<MeshCollider>();
		cell.AddComponent<VoronoiPoligonScript>();
		GameLogic.m_AreaPrefab = cell;

		foreach (string gem in new[] { "ObjectGemGreenFX", "ObjectGemBlueFX", "ObjectGemRedFX" })
			Asset(gem);
		// Effects are blank placeholders: the art isn't here.
		foreach (string effect in new[] { "ObjectCitrineFXRelease", "ObjectTopazFXRelease", "ObjectRubyFXRelease",
			"ObjectEmeraldFXRelease", "ObjectExplodeFXRelease", "ObjectEmeraldActionFX" })
			Asset(effect);

		// ObjectExplodeFXRelease must already be registered, because this Resources.Load runs now,
		// while the board object is made, and its result is kept in m_Effect.
		BoardObject("ObjectExplodeFX", new AoT(EAoT.Explode, 4) { m_Time = 0.5f, m_Effect = (GameObject)Resources.Load("ObjectExplodeFXRelease", typeof(GameObject)) });
		BoardObject("ObjectMultScoreFX", new AoT(EAoT.ScoreMultiplier, 2) { m_Turns = 3 });
		BoardObject("ObjectAddTimeFX", new AoT(EAoT.AddTime, 10));
		// Uses the same AddTime kind as ObjectAddTimeFX, with the value negated.
		BoardObject("ObjectStealTimeFX", new AoT(EAoT.AddTime, -10));
		BoardObject("ObjectCopyColorFX", new AoT(EAoT.CopyColor));
		BoardObject("ObjectRebuildFX", new AoT(EAoT.Rebuild, 1));
		BoardObject("ObjectRecolorFX", new AoT(EAoT.Recolor));
		BoardObject("ObjectAddTurnsFX", new AoT(EAoT.AddTurns, 3));
		BoardObject("ObjectTesselateFX", new AoT(EAoT.Tesselate, 3) { m_Turns = 2 });
	}

	/// <summary>
	/// Registers a bare asset that carries one GemInfluence holding the given AoT, so
	/// Resources.Load of that name yields an object with it.
	/// </summary>
	static void BoardObject(string name, AoT aot)
	{
		Asset(name).AddComponent<GemInfluence>().m_AOT = aot;
	}

	/// <summary>
	/// Creates the NGUI root and hangs every menu and panel off it; each helper fills the
	/// MainMenuScript fields for its part, and the shop and modal get their own scripts.
	/// </summary>
	void BuildUI()
	{
		UIRoot = new GameObject("UI Root");
		UIRoot.AddComponent<UIRoot>().activeHeight = 720;
		UIRoot.AddComponent<UICamera>();
		Transform root = UIRoot.transform;

		GameObject menuObject = Make("MainMenu", root);
		MainMenu = menuObject.AddComponent<MainMenuScript>();
		MainMenuScript mm = MainMenu;
		mm.m_GameTypeColors = new List<Color> { new Color(0.4f, 0.8f, 0.4f), new Color(0.4f, 0.6f, 0.9f), new Color(0.7f, 0.6f, 0.5f) };
		mm.m_LevelButtonWidgets = new List<MainMenuScript.GameGoalWidget>();

		// Always on top: the funds, the total score, options and quit.
		mm.m_HideInGameWidget = Make("HideInGame", root);
		Transform top = mm.m_HideInGameWidget.transform;
		// The object is named Lives but tracks the fund named Life, because the tracker reads
		// m_FundName and not the object's name.
		Label("Diamonds", top).gameObject.AddComponent<FundTrackerForLabel>().m_FundName = "Diamonds";
		Label("Lives", top).gameObject.AddComponent<FundTrackerForLabel>().m_FundName = "Life";
		mm.m_ResultTotalScoreWidget = Label("TotalScore", top).gameObject;
		Button("ButtonOptions", top, mm.OpenOptions, "Options");
		Button("ButtonQuit", top, mm.AskApplicationQuit, "Quit").AddComponent<ObjectDisabler>().m_DisableOnWeb = true;
		// It sits under the root, not under HideInGame, so switching m_HideInGameWidget off leaves
		// the FPS label shown.
		UILabel fps = Label("FPS", root);
		fps.gameObject.AddComponent<FpsCounter>();
		fps.gameObject.AddComponent<ObjectDisabler>().m_DisableOnSlowDevices = true;

		BuildEpisodeMenu(mm, root);
		BuildLevelMenu(mm, root);
		BuildGameInterface(mm, root);
		BuildPanels(mm, root);
		BuildShop(mm, root);
		BuildModal(root);
		BuildMessages(mm, root);
	}

	/// <summary>
	/// Builds the episode page: a scroll view holding a vertical grid, 120 high per cell, with one
	/// episode button kept in m_GameTypeButtonWidget.
	/// </summary>
	void BuildEpisodeMenu(MainMenuScript mm, Transform root)
	{
		mm.m_GameTypeMenuWidget = Make("GameTypeMenu", root);
		GameObject scroll = Make("EpisodeScroll", mm.m_GameTypeMenuWidget.transform);
		scroll.AddComponent<UIScrollView>();
		GameObject grid = Make("EpisodeGrid", scroll.transform);
		UIGrid uiGrid = grid.AddComponent<UIGrid>();
		uiGrid.arrangement = UIGrid.Arrangement.Vertical;
		uiGrid.cellHeight = 120;

		GameObject episode = Button("GameTypeBtn", grid.transform, null);
		episode.AddComponent<GameTypeButtonScript>();
		Make("Texture", episode.transform).AddComponent<UITexture>();
		foreach (string name in new[] { "LabelGameTypeName", "LabelGameTypeDescr", "LabelGameCompleteCount" })
			Label(name, episode.transform);
		// This label and the unlock sprite start inactive, while SpriteLock below starts shown.
		Make("LabelClosedInTrial", episode.transform, false).AddComponent<UILabel>().text = "Full game only";
		Make("SpriteUnlock", episode.transform, false).AddComponent<UISprite>().spriteName = "Unlock";
		GameObject episodeLock = Make("SpriteLock", episode.transform);
		episodeLock.AddComponent<UISprite>().spriteName = "Lock";
		// The lock fades out when the episode opens.
		TweenPosition unlock = episodeLock.AddComponent<TweenPosition>();
		unlock.duration = 0.3f;
		// Disabled, so the tween stays still until a script enables it; only its duration is set
		// here.
		unlock.enabled = false;
		mm.m_GameTypeButtonWidget = episode;
	}

	/// <summary>
	/// Builds the level page: a header, the episodes button, a UISnake grid set to four per line,
	/// an inactive level button kept in m_LevelButtonWidget, and the next-level button.
	/// </summary>
	void BuildLevelMenu(MainMenuScript mm, Transform root)
	{
		mm.m_SelectLevelWidget = Make("SelectLevel", root);
		Transform menu = mm.m_SelectLevelWidget.transform;
		Label("HeaderLabel", menu);
		Button("ButtonEpisodes", menu, mm.OpenGameTypeMenu, "Episodes");

		GameObject grid = Make("LevelGrid", menu);
		grid.AddComponent<Assets.NGUI.Scripts.Internal.UISnake>().maxPerLine = 4;
		GameObject level = Make("LevelSelectBtn", grid.transform, false);
		level.AddComponent<UIButton>();
		level.AddComponent<MenuButtonScript>();
		level.AddComponent<SpringPosition>();
		Label("LabelName", level.transform);
		foreach (string sprite in new[] { "SpriteComplite", "SpriteLock", "SpriteFree", "SpriteStar1", "SpriteStar2", "SpriteStar3", "SpriteUnlock" })
			Make(sprite, level.transform).AddComponent<UISprite>().spriteName = sprite;
		mm.m_LevelButtonWidget = level;

		// The "next level" button is wired in the inspector to the same handler as the level buttons.
		mm.m_NextLevelButtonWidget = Button("ButtonNextLevel", menu, null, "Next level");
		mm.m_NextLevelButtonWidget.AddComponent<MenuButtonScript>();
		// SendMessage reaches every MonoBehaviour on the MainMenu object, with the pressed button
		// as the value; under the default RequireReceiver, a missing OnLevelSelectBtnClicked logs
		// an error.
		UIEventListener.Get(mm.m_NextLevelButtonWidget).onClick = go => mm.SendMessage("OnLevelSelectBtnClicked", go);
	}

	/// <summary>
	/// Builds the in-game HUD, the pause and hint buttons, the low-time gong and the top score
	/// panel; only the seed label and the two buttons are tied to GameLogic.
	/// </summary>
	void BuildGameInterface(MainMenuScript mm, Transform root)
	{
		mm.m_GameBackgroundObject = Make("GameBackground", root);
		mm.m_GameInterfacePanelWidget = Make("GameInterface", root);
		Transform ui = mm.m_GameInterfacePanelWidget.transform;
		// LabelNumber is nested inside LevelName, and only the inner label is stored.
		mm.m_LabelNumberWidget = Label("LabelNumber", Label("LevelName", ui).transform).gameObject;
		mm.m_TimeLabelWidget = Label("TimeLabel", ui).gameObject;
		mm.m_TimeWidget = Label("Time", ui).gameObject;
		mm.m_TurnLabelWidget = Label("TurnLabel", ui).gameObject;
		mm.m_TurnWidget = Label("Turn", ui).gameObject;
		mm.m_ScoreWidget = Label("Score", ui).gameObject;
		mm.m_HiScoreWidget = Label("HiScore", ui).gameObject;
		mm.m_HintInGameWidget = Label("Hint", ui).gameObject;
		mm.m_Star1ProgressWidget = Make("Star1Progress", ui);
		mm.m_Star2ProgressWidget = Make("Star2Progress", ui);
		mm.m_Star3ProgressWidget = Make("Star3Progress", ui);
		mm.m_Star1ProgressWidget.AddComponent<UISlider>();
		mm.m_Star2ProgressWidget.AddComponent<UISlider>();
		mm.m_Star3ProgressWidget.AddComponent<UISlider>();
		GameLogic.m_SeedWidget = Label("Seed", ui).gameObject;

		mm.m_ButtonsInGameInterfacePanelWidget = Make("InGameButtons", ui);
		Transform buttons = mm.m_ButtonsInGameInterfacePanelWidget.transform;
		Button("ButtonPause", buttons, GameLogic.PausedGameByButton, "Pause");
		Button("ButtonHint", buttons, GameLogic.FindChain, "Hint");

		mm.m_LowTimeGong = Make("LowTimeGong", root, false);
		Make("Gong", mm.m_LowTimeGong.transform).AddComponent<AudioSource>();

		mm.m_TopPanelWidget = Make("TopPanel", root);
		TopScorePanelScript topScore = Make("TopScore", mm.m_TopPanelWidget.transform).AddComponent<TopScorePanelScript>();
		topScore.m_PlaceLabel = Label("LabelPlace", topScore.transform);
		topScore.m_ListLabel = Label("LabelTop", topScore.transform);
	}

	/// <summary>
	/// Builds the start, result, pause, win, lose, stars and options panels, all starting inactive,
	/// plus the crystal grid; every panel except StartGame is an Overlay with the full-screen
	/// collider.
	/// </summary>
	void BuildPanels(MainMenuScript mm, Transform root)
	{
		GameObject start = Make("StartGame", root, false);
		StartGamePanelScript startPanel = start.AddComponent<StartGamePanelScript>();
		startPanel.m_ScoreWidget = Label("LabelScore", start.transform).gameObject;
		startPanel.m_StarWidget = Make("Stars", start.transform);
		startPanel.m_StarWidget.AddComponent<UISlider>();
		startPanel.m_TypeGameWidget = Label("LabelEpisode", start.transform).gameObject;
		startPanel.m_RuleWidget = Label("LabelRule", start.transform).gameObject;
		Button("ButtonStart", start.transform, startPanel.StartGame, "Start");
		mm.m_StartGameWidget = start;

		GameObject result = Overlay("ResultMenu", root, false);
		EndGamePanelScript endGame = result.AddComponent<EndGamePanelScript>();
		endGame.m_ResultScoreWidget = Label("LabelScore", result.transform).gameObject;
		endGame.m_ResultTurnWidget = Label("LabelTurn", result.transform).gameObject;
		endGame.m_ResultTimeWidget = Label("LabelTime", result.transform).gameObject;
		endGame.m_PrevBestScoreWidget = Label("LabelBestScore", result.transform).gameObject;
		endGame.m_ResultTextWidget = Label("LabelResult", result.transform).gameObject;
		endGame.m_ResultStarWidget = Make("Stars", result.transform);
		endGame.m_ResultStarWidget.AddComponent<UISlider>();
		endGame.m_ContinueButtonWidget = Button("ButtonResultContinue", result.transform, null, "Restart");
		endGame.m_ContinueButtonWidget.AddComponent<ContinueGameButtonScript>();
		mm.m_ResultMenuWidget = result;
		// The result panel and the menu share this one continue button, which starts with the
		// caption Restart.
		mm.m_ContinueButtonWidget = endGame.m_ContinueButtonWidget;

		mm.m_PauseGameWidget = Overlay("PauseMenu", root, false);
		mm.m_PauseGameWidget.AddComponent<BaseUIPanel>();
		Transform pause = mm.m_PauseGameWidget.transform;
		Label("LabelRuleDescr", pause);
		Button("ButtonContinue", pause, mm.ContinueGame, "Continue");
		Button("ButtonRestart", pause, mm.RestartSameGame, "Restart");
		Button("ButtonToMenu", pause, mm.ButtonToGameMenu, "Menu");

		mm.m_WinPanel = Overlay("WinPanel", root, false);
		mm.m_WinPanel.AddComponent<SimplePanel>();
		Label("LabelResult", mm.m_WinPanel.transform);
		mm.m_LosePanel = Overlay("LosePanel", root, false);
		mm.m_LosePanel.AddComponent<SimplePanel>();
		Label("LabelResult", mm.m_LosePanel.transform);

		GameObject stars = Overlay("StarsPanel", root, false);
		StarsPanel starsPanel = stars.AddComponent<StarsPanel>();
		starsPanel.m_LabelLevelScore = Label("LabelLevelScore", stars.transform);
		// Three of each, with index i serving star i+1: each bar has a LabelScore child and each
		// star effect starts inactive.
		starsPanel.m_ProgressBars = new UIProgressBar[3];
		starsPanel.m_StarEffects = new GameObject[3];
		for (int i = 0; i != 3; ++i)
		{
			starsPanel.m_ProgressBars[i] = Make("ProgressBar" + (i + 1), stars.transform).AddComponent<UIProgressBar>();
			Label("LabelScore", starsPanel.m_ProgressBars[i].transform);
			starsPanel.m_StarEffects[i] = Make("Star" + (i + 1), stars.transform, false);
		}

		GameObject options = Overlay("Options", root, false);
		PanelOptionsScript optionsPanel = options.AddComponent<PanelOptionsScript>();
		optionsPanel.m_GuidFrame = Make("GuidFrame", options.transform);
		optionsPanel.m_GuidEdit = Label("GuidEdit", optionsPanel.m_GuidFrame.transform);
		// The UIInput edits the GuidEdit label itself, so text typed into it shows on that label.
		optionsPanel.m_GuidEdit.gameObject.AddComponent<UIInput>().label = optionsPanel.m_GuidEdit;
		Button("ButtonCloseOptions", options.transform, mm.CloseOptions, "Close");
		mm.m_OptionsWidget = options;

		mm.m_CrystalsWidget = Make("Crystals", root);
		mm.m_CrystalsWidget.AddComponent<UIGrid>().cellWidth = 100;
		GameObject slot = Make("SlotSprite", mm.m_CrystalsWidget.transform, false);
		Label("LevelCountLabel", slot.transform);
		Label("DescrLabel", slot.transform);
		Make("SpriteCristallIcon", slot.transform).AddComponent<UISprite>();
	}

	/// <summary>
	/// Builds the shop, which, unlike the other overlays, starts active: one UIToggle button per
	/// ShopPanel.EPage value, a close button, a UITable grid, store addresses and two inactive item
	/// objects.
	/// </summary>
	void BuildShop(MainMenuScript mm, Transform root)
	{
		GameObject shopObject = Overlay("Shop", root, true);
		Shop = shopObject.AddComponent<ShopPanel>();
		Transform shop = shopObject.transform;
		// Each page button is named Button followed by the value's name and is captioned with that
		// name.
		foreach (ShopPanel.EPage page in Enum.GetValues(typeof(ShopPanel.EPage)))
			Button("Button" + page, shop, null, page.ToString()).AddComponent<UIToggle>();
		Button("ButtonCloseShop", shop, Shop.Close, "Close");
		Shop.m_Grid = Make("Grid", shop).AddComponent<UITable>();
		Shop.m_PaidAppUrl = "https://play.google.com/store/apps/details?id=game.full";
		Shop.m_PaidAppIOS = "https://itunes.apple.com/app/game-full";
		Shop.m_WindowsPhoneAppUrl = "https://www.windowsphone.com/s?appid=game-full";

		Shop.m_ItemPrefab = ShopItem("ItemPrefab", shop);
		Shop.m_ItemSelected = ShopItem("ItemSelected", shop);
		// Made without a caption, so LabelOk is the buy button's only label.
		Label("LabelOk", Button("ButtonBuy", Shop.m_ItemSelected.transform, null).transform);
		// The buy button is found again by name to hook it; the click goes by SendMessage to
		// OnBuyClick on the shop object, with the button as the value.
		UIEventListener.Get(Shop.m_ItemSelected.transform.Find("ButtonBuy").gameObject).onClick = go => Shop.SendMessage("OnBuyClick", go);
		// The expand and collapse tween of the selected article.
		TweenPosition expand = Shop.m_ItemSelected.AddComponent<TweenPosition>();
		expand.tweenGroup = 1;
		expand.duration = 0.2f;
		expand.enabled = false;
	}

	/// <summary>
	/// An inactive item with cost, name, description and level labels and crystal and diamond
	/// icons; both shop items share this layout.
	/// </summary>
	static GameObject ShopItem(string name, Transform parent)
	{
		GameObject item = Make(name, parent, false);
		foreach (string label in new[] { "LabelCost", "LabelGemTypeName", "LabelGemTypeDescr", "LabelGemLevel" })
			Label(label, item.transform);
		Make("SpriteCristallIcon", item.transform).AddComponent<UISprite>();
		Make("SpriteDiamondIcon", item.transform).AddComponent<UISprite>();
		return item;
	}

	/// <summary>
	/// A hidden overlay with a text label and a grid of OK, option and cancel buttons; each button
	/// gets its label after it is created, and the cancel button has no sprite.
	/// </summary>
	static void BuildModal(Transform root)
	{
		GameObject modalObject = Overlay("Modal", root, false);
		ModalPanel2 modal = modalObject.AddComponent<ModalPanel2>();
		modal.m_TextLabel = Label("Text", modalObject.transform);
		modal.m_ButtonsGrid = Make("Buttons", modalObject.transform).AddComponent<UIGrid>();
		Transform buttons = modal.m_ButtonsGrid.transform;
		// Button returns the GameObject, so GetComponent fetches the UIButton that ModalPanel2
		// holds.
		modal.m_ButtonOK = Button("ButtonOK", buttons, null).GetComponent<UIButton>();
		modal.m_ButtonOKText = Label("Label", modal.m_ButtonOK.transform);
		modal.m_ButtonOKSprite = Make("Sprite", modal.m_ButtonOK.transform).AddComponent<UISprite>();
		modal.m_ButtonOption = Button("ButtonOption", buttons, null).GetComponent<UIButton>();
		modal.m_ButtonOptionText = Label("Label", modal.m_ButtonOption.transform);
		modal.m_ButtonOptionSprite = Make("Sprite", modal.m_ButtonOption.transform).AddComponent<UISprite>();
		modal.m_ButtonCancel = Button("ButtonCancel", buttons, null).GetComponent<UIButton>();
		modal.m_ButtonCancelText = Label("Label", modal.m_ButtonCancel.transform);
	}

	/// <summary>
	/// The Messages object is made empty in the scene; the six message objects are assets, not its
	/// children, so they are not live (see GameObject.IsLive).
	/// </summary>
	static void BuildMessages(MainMenuScript mm, Transform root)
	{
		mm.m_ParentForMsgWidget = Make("Messages", root);
		mm.m_MsgSelectWidget = Message("MsgSelect");
		mm.m_MsgErrorWidget = Message("MsgError");
		mm.m_MsgScoreWidget = Message("MsgScore");
		mm.m_MsgDescrWidget = Message("MsgDescr");
		mm.m_MsgRuleWidget = Message("MsgRule");
		mm.m_MsgBuffFiredWidget = Message("MsgBuffFired");
	}

	static GameObject Message(string name)
	{
		GameObject message = Engine.CreateAsset(name);
		message.AddComponent<UIPanel>();
		message.AddComponent<MessagePanelScript>();
		// Created as an asset parented to the panel, so it belongs to the same tree and
		// Instantiate clones it along with the panel.
		Engine.CreateAsset("Label", message.transform).AddComponent<UILabel>();
		return message;
	}
}
