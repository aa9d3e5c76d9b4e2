/*
 * Runs one level of a colour-matching game on a Voronoi field. StartGame seeds random points,
 * relaxes them into a diagram, colours each cell and places level objects. Update advances the
 * clock and ends timed games. A tap goes through OnVoronoiPush into a coroutine that either
 * flood-fills a same-colour chain and selects it, or deletes the selection on a second tap or
 * after a short auto-complete delay. Deletion updates score, turns, goal counter and collected
 * objects, removes the cells on a worker thread and rebuilds the areas. While m_AsyncCoroutine is
 * set, pushes, explosions and tessellation wait. Modifiers in m_AoTs adjust time, turns, score and
 * minimum chain size, and StopGame reports the result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ColorGlassesCommon;
using GalneLor;
using UnityEngine;

public partial class GameLogicScript : MonoBehaviour
{
    /// <summary>
    /// Indexed by the colour index kept in m_PointToColor and in each area script. GetColorCount
    /// caps a level's colour count at this list's length, so drawn indices stay within it.
    /// </summary>
    public List<Color> m_Colors;
    public List<string> m_ColorNames;
    public Color m_BorderColor;
    public GameObject m_AreaPrefab;
    /// <summary>
    /// Base score for each removed cell. For example, 6 cells at 25 give 150 before the progressive
    /// bonus and the multiplier are applied.
    /// </summary>
    public int m_ScorePerSite = 25;
    public int m_FieldWidth;
    public int m_FieldHeight;
    public float m_CameraDistance;
    /// <summary>
    /// Multiplied by a thing's level when a same-colour push streak activates that thing in
    /// CheckThingActivationConditionsImpl.
    /// </summary>
    public int m_CrystalActivationScore = 10;
    /// <summary>
    /// Passed to the saver's life regeneration once a second, and only in life mode.
    /// </summary>
    public int m_LifeRegenSeconds = 3;
    public int m_MaxLifeCount = 5;

    /// <summary>
    /// Diamonds for each newly earned star. The mobile value is used on mobile platforms when ad
    /// mode is off.
    /// </summary>
    public int m_DiamondsPerStar = 10;
    public int m_DiamondsPerStarMobile = 10;

    public float m_BorderWidth = 2;
    /// <summary>
    /// Raised with true when the remaining time falls to LowSeconds or below, and with false when
    /// the game resets or stops. DoGong passes on only changes of state.
    /// </summary>
    public event Action<bool> LowTimeEvent;
    public GameObject m_SeedWidget;
    public GameObject m_SlotsWidget;
    public GameObject m_ColorWidget;
    public GameObject m_OnSelectObject;
    public GameObject m_OnDeselectObject;
    public GameObject m_OnDeleteObject;
    public GameObject m_OnDeleteObjectPerSite;
    public GameObject m_OnTooFewObject;
    private CLevelParams m_CurrentParams;
    private CGameParamsManager m_GameParams;
    private long m_Score;
    /// <summary>
    /// Stored best score for the current level, loaded when a game starts and shown next to the
    /// running score.
    /// </summary>
    private long m_HiScore;
    public long PrevBestScore { get; private set; }
    private int m_Turn;
    /// <summary>
    /// Seed of the current point layout. It is kept when RestartGame asks for no new seed, and
    /// Rebuild offsets it by the turn number.
    /// </summary>
    private int m_CurentSeed;
    private float m_CurrentGameTime;
    private bool m_bCheat;
    /// <summary>
    /// Item1 is the player's place among friends at game start. Item2 is the place after a winning
    /// score is saved, or -1 until then.
    /// </summary>
    private Pair<int, int> m_PlaceInGame;
    /// <summary>
    /// Goal progress. CollectColorCells adds removed cells of the goal colour; Chain adds one for
    /// each push that is long enough.
    /// </summary>
    private int m_Counter;
    private EGameState m_GameState;
    /// <summary>
    /// Maps the hash of a site point to its colour index, so a cell whose point did not move keeps
    /// its colour when areas are rebuilt. A moved or new point gets a fresh random colour.
    /// </summary>
    private Dictionary<int, int> m_PointToColor;
    private CVoronoiMesh m_VoronoiMesh;
    private GameSaver m_ScoreSaver;
    private static GameLogicScript m_GameLogic;
    /// <summary>
    /// Null unless the last StopGame awarded diamonds for new stars.
    /// </summary>
    private CFundsI m_DiamondsEarned;
    private GalneLor.Random m_objectsRandom;      // used for level objects placing only
    private Coroutine m_AsyncCoroutine;  // coroutine to wait for asynchronous field update
    /// <summary>
    /// Pending delayed stop after the turns run out. It is cancelled when a new one starts or the
    /// counters reset.
    /// </summary>
    private Coroutine m_NoTurnStopCoroutine;
    public bool UnlockLevels;
    /// <summary>
    /// The low-time state last sent through LowTimeEvent.
    /// </summary>
    private bool m_bGongOn;
    /// <summary>
    /// Pending auto-complete of the current selection. A new tap stops it before handling that tap.
    /// </summary>
    private IEnumerator m_AutoCompleteRoutine;

    public uint LevelNumber { get; private set; }
    public string GameTypeName { get; private set; }

    public UIWidget m_FieldBoundWidget;
    public float m_AreaSizeKoeff = 0.5f;
    public float m_AreaSizeKoeffDispersion = 0.2f;

    public float m_ObjectPlaneOffset = 10;   // z-distance between level objects and voronoi area
    /// <summary>
    /// Minimum distance between the site points that carry level objects. It is compared squared,
    /// so 100 gives 10000.
    /// </summary>
    public float m_ObjectMinDistance = 100;
    /// <summary>
    /// Margin from each field edge inside which no random object placement point is drawn.
    /// </summary>
    public float m_ObjectMinBorderDistance = 100;

    private float GetFieldWidth()
    {
        return m_FieldWidth;
    }
    private float GetFieldHeight()
    {
        return m_FieldHeight;
    }
    /// <summary>
    /// Counts of removed child objects by GameObject name, filled as areas are collected. The
    /// CollectObjects goal checks it.
    /// </summary>
    private Dictionary<string, int> m_CollectedObjects = new Dictionary<string, int>();
    /// <summary>
    /// Colour index of each deleting push, in order. The latest run of one colour activates things.
    /// </summary>
    private List<int> m_ColorHistory = new List<int>();
    /// <summary>
    /// Seconds before the time limit at which the low-time signal starts. Zero turns the signal
    /// off.
    /// </summary>
    public int LowSeconds { get; set; }
    public static GameLogicScript GetInstance()
    {
        return m_GameLogic;
    }
    public static GameLogicScript Instance
    {
        get { return m_GameLogic; }
    }
    /// <summary>
    /// Active modifiers. Their effects are read through the sum, count, max and min helpers, and
    /// they expire by time or by turns.
    /// </summary>
    private List<AoT> m_AoTs = new List<AoT>();
    /// <summary>
    /// Name and required count pairs parsed from a CollectObjects goal string. For other goals the
    /// list is empty.
    /// </summary>
    private List<KeyValuePair<string, int>> m_CollectObjectsConditions = new List<KeyValuePair<string, int>>();
    private List<GameObject> m_LevelObjects = new List<GameObject>();
    /// <summary>
    /// The current selection. It is the list that DestroySitesSR clears and that FindChain fills
    /// with a hint chain.
    /// </summary>
    private readonly List<CVoronoiSite> m_SelectedSites = new List<CVoronoiSite>();
    public CFundsI DiamondsEarned
    {
        get { return m_DiamondsEarned; }
    }
    private void Awake()
    {
        // Awake runs before any Start, so the instance and the saver exist before Start uses
        // m_ScoreSaver or other scripts call Instance.
        m_GameLogic = this;
        m_GameParams = new CGameParamsManager();
        m_ScoreSaver = new GameSaver();
    }

    public bool m_CheckPrevLevelUnlocked = true;
    public int LevelUnlockPrice = 15;

    // Use this for initialization
    private void Start()
    {
        m_ScoreSaver.Start();

        m_PointToColor = new Dictionary<int, int>();

        // The mesh is sized to the field once. Later levels clear and rebuild it rather than
        // replace it.
        m_VoronoiMesh = new CVoronoiMesh(GetFieldWidth(), GetFieldHeight());
        m_GameState = EGameState.Stopped;

        ConsoleScript.Instance.AddCommandHandler("ClearAllScore", OnConsoleCommand_ClearAllScore);
        ConsoleScript.Instance.AddCommandHandler("SwitchCheat", OnConsoleCommand_SwitchCheat);

        // Life regeneration runs only in life mode, and it keeps running whether or not a game is
        // in progress.
        if (GameSaver.IsLifeMode)
            StartCoroutine(UpdateLifeRegenerationSR());
    }

    IEnumerator UpdateLifeRegenerationSR()
    {
        // Waits 5 seconds once, then asks the saver to regenerate lives every second with the
        // configured interval.
        yield return new WaitForSeconds(5);

        while (true)
        {
            m_ScoreSaver.UpdateLifeRegeneration(m_LifeRegenSeconds);
            yield return new WaitForSeconds(1);
        }
    }

    public bool IsGameActive()
    {
        return m_GameState == EGameState.Active;
    }

    public bool IsGameInProcess()
    {
        return m_GameState == EGameState.Active || m_GameState == EGameState.Pause;
    }

    public bool IsStoppedGame()
    {
        return !IsGameInProcess();
    }

    public long GetScore()
    {
        return m_Score;
    }

    public int GetTurn()
    {
        return m_Turn;
    }

    public float GetGameTime()
    {
        return m_CurrentGameTime;
    }

    private void Update()
    {
        // Paused and stopped games skip the rest, so the clock and the time-limited modifiers
        // freeze.
        if (!IsGameActive())
        {
            return;
        }

        m_CurrentGameTime += Time.deltaTime;
        SetTimeVisual();

        if (m_CurrentParams.IsTimeRestriction())
        {
            float maxTime = GetMaxTime();
            if (LowSeconds != 0 && LowTimeEvent != null)
            {
                // For example, with a limit of 60, LowSeconds of 10 and 50.5 seconds elapsed, 9.5
                // remain, so the signal turns on.
                var doGong = maxTime - m_CurrentGameTime <= LowSeconds;
                if (doGong != m_bGongOn)
                    DoGong(doGong);
            }

            // Reaching the limit stops the game with TimesUp. Later frames return early because
            // the state is then Stopped.
            if (maxTime <= m_CurrentGameTime)
            {
                StopGame(EStopGameReason.TimesUp);
            }
        }
        UpdateTimeAoTs();
    }

    private void OnApplicationQuit()
    {
        m_ScoreSaver.OnApplicationQuit();
    }

    private void DoGong(bool bGongOn)
    {
        // Only transitions are sent, so listeners never receive the same state twice in a row.
        if (m_bGongOn == bGongOn)
            return;

        m_bGongOn = bGongOn;

        LowTimeEvent(m_bGongOn);
    }

    private float GetMaxTime()
    {
        // Level limit plus every AddTime modifier. For example, 60 with two +10 modifiers gives
        // 80.
        int result = m_CurrentParams.MaxTime;
        result += GetSumAoT(EAoT.AddTime);

        return result;
    }

    public CLevelParams GetCurrentGameParams()
    {
        return m_CurrentParams;
    }

    private void GenerateNewDiagram(bool in_GenerateNewSeed)
    {
        // Clearing the colour map makes every cell of the new layout draw a colour again.
        m_PointToColor.Clear();

        List<Vector2Df> pointSet = new List<Vector2Df>();

        if (in_GenerateNewSeed)
        {
            // Without a new seed the previous layout seed is reused, so a restart gets the same
            // points.
            m_CurentSeed = GetCurrentGameParams().GetSeed();
        }

        GenerateRandomPoints(m_CurentSeed, GetCurrentGameParams().BasePointCount, pointSet);
        GenerateDiagram(pointSet, true);
        // Objects are placed after the areas exist, because each object is parented to the area of
        // the site it lands on.
        CreateLevelObjects();

        AddThingAoTs();
    }

    private void GenerateDiagram(List<Vector2Df> in_Sites, bool in_Smooth)
    {
        ClearVoronoiMesh();

        // With no points the mesh stays empty and no areas or camera move happen.
        if (in_Sites.Count == 0) return;

        bool bFindCorrapted = false;
        // Smoothing takes three relaxation passes, each moving every site to its polygon centroid.
        // The loop also keeps going while the last pass found a corrupted site.
        int qIterations = in_Smooth ? 3 : 1;

        for (int j = 0; j < qIterations || bFindCorrapted; ++j)
        {
            VoronoiGraph graph = CVoronoiDiagramm.ComputeVoronoiGraph(in_Sites);

            m_VoronoiMesh.Clear();
            m_VoronoiMesh.Build(graph);

            AlignVertexToBorder();

            bFindCorrapted = false;

            // The caller's list is reused for the next pass's points. Corrupted sites are left
            // out, so the next pass has fewer sites.
            in_Sites.Clear();
            m_VoronoiMesh.ForEachSites(s =>
                                       {
                                           if (s.IsCorrupted)
                                           {
                                               Debug.Log("corrapted_site: " + s.m_Point);
                                               bFindCorrapted = true;
                                               return;
                                           }
                                           Vector2Df vCentroid = MFGeometry_Float.GetPolygonCentroid(s.GetPoligonEnumerator());
                                           vCentroid.Round();
                                           // Centroids are rounded to whole coordinates before
                                           // they become the next pass's sites.
                                           in_Sites.Add(vCentroid);
                                       });
        }

        // Areas are built once, after the last pass, so colours are assigned for the final site
        // points.
        CreateVoronoiArea();

        // Centres the camera on the field at m_CameraDistance in front of it.
        Camera.main.transform.position = new Vector3(GetFieldWidth() / 2, GetFieldHeight() / 2, -m_CameraDistance);
    }

    private void ClearVoronoiMesh()
    {
        if (m_VoronoiMesh == null)
            return;

        // The old selection refers to sites of the mesh being cleared, so it is dropped with the
        // area objects.
        m_SelectedSites.Clear();
        m_VoronoiMesh.ForEachSites(s =>
                                      {
                                          if (s.GetData().m_AreaScript != null)
                                          {
                                              DestroyObject(s.GetData().m_AreaScript.gameObject);
                                              s.GetData().m_AreaScript = null;
                                          }
                                      });
        m_VoronoiMesh.Clear();
    }

    private int GetColorCount()
    {
        // For example, a level asking for 7 colours with 5 defined gives 5.
        return Mathf.Min(GetCurrentGameParams().ColorCount, m_Colors.Count);
    }

    public void VoronoiObjects_SetActive(bool in_Active)
    {
        if (m_VoronoiMesh == null)
            return;

        m_VoronoiMesh.ForEachSites(s => s.GetData().m_AreaScript.gameObject.SetActive(in_Active));
    }

    private void CreateVoronoiArea()
    {
        // Runs after every mesh change. Existing area objects are reused, and sites without one
        // get a new prefab instance.
        m_VoronoiMesh.ForEachSites(s => {
            CSiteData siteData = s.GetData();

            if (siteData.m_AreaScript == null)
            {
                GameObject go = (GameObject)Instantiate(m_AreaPrefab);
                siteData.m_AreaScript = go.GetComponent<VoronoiPoligonScript>();
            }

            // Colours are keyed by the point's hash, so only sites whose point did not change keep
            // their colour. Entries for removed points stay in the map.
            int sitePointHash = s.m_Point.GetHashCode();

            int colorIndex;
            if (!m_PointToColor.TryGetValue(sitePointHash, out colorIndex))
            {
                colorIndex = GalneLorCommon.GetRandom().Next(0, GetColorCount());
                m_PointToColor[sitePointHash] = colorIndex;
            }

            siteData.m_AreaScript.SetColor(colorIndex, m_Colors[colorIndex], m_BorderColor);

            // The geometry is recreated on each call because neighbours' polygons change when
            // sites are removed or moved.
            siteData.m_AreaScript.CreateGeom(s, m_BorderWidth);
            siteData.m_AreaScript.transform.position = s.m_Point.GetUnityVector();
            siteData.m_AreaScript.SetGameLogic(s, this);
        });
    }

    private void CreateLevelObjects()
    {
        // The object random is reseeded from the level's ObjectsSeed even when the level has no
        // objects, so ObjectRandomValue and GetRandomCell follow that seed.
        m_objectsRandom = new GalneLor.Random(m_CurrentParams.ObjectsSeed);

        if (m_CurrentParams.m_Objects == null)
            return;

        // Shared by all object types, so objects of different types also keep the minimum distance
        // from one another.
        List<Vector2Df> allPoints = new List<Vector2Df>();

        foreach (var objectInfo in m_CurrentParams.m_Objects)
        {
            // Each key is a resource path and each value is how many objects of it to place.
            GameObject objectPrefab = (GameObject)Resources.Load(objectInfo.Key, typeof(GameObject));

            for (int i = 0; i != objectInfo.Value; ++i)
            {
                CreateLevelObject(objectInfo.Key, objectPrefab, allPoints);
            }
        }
    }

    public GameObject CreateLevelObject(string objectName)
    {
        GameObject objectPrefab = (GameObject)Resources.Load(objectName, typeof(GameObject));
        // A null point list makes the placement check distance against the objects already in
        // m_LevelObjects.
        return CreateLevelObject(objectName, objectPrefab, null);
    }

    private GameObject CreateLevelObject(string objectName, GameObject prefab, List<Vector2Df> points)
    {
        // Tries up to 100 random points. Each accepted point is replaced by the point of the site
        // containing it, and distances are measured between site points.
        float sqrLen = m_ObjectMinDistance * m_ObjectMinDistance;

        for (int j = 0; j != 100; ++j)
        {
            float x = (float)m_objectsRandom.NextDouble();
            float y = (float)m_objectsRandom.NextDouble();
            // Maps the draw into the field minus the margin. For example, a width of 800 and a
            // margin of 100 give x between 100 and 700.
            x = m_ObjectMinBorderDistance + x * (GetFieldWidth() - 2 * m_ObjectMinBorderDistance);
            y = m_ObjectMinBorderDistance + y * (GetFieldHeight() - 2 * m_ObjectMinBorderDistance);
            Vector2Df searchPoint = new Vector2Df(x, y);

            CVoronoiSite site = m_VoronoiMesh.GetSiteByPoint(searchPoint);
            if (site == null)
                continue;

            if (points != null)
            {
                var siteIsTooClose = points.Exists(pnt => ((pnt - site.m_Point).LengthSq() < sqrLen));
                if (siteIsTooClose)
                    continue;

                points.Add(site.m_Point);
            }
            else
            {
                // Destroyed objects show as null and are skipped. Each remaining object is
                // measured from the site point of the area it is parented to.
                var siteIsTooClose = m_LevelObjects.Exists(obj => 
                {
                    if (obj == null)
                        return false;

                    var point = obj.transform.parent.GetComponent<VoronoiPoligonScript>().Site.m_Point;
                    return ((point - site.m_Point).LengthSq() < sqrLen);
                });

                if (siteIsTooClose)
                    continue;
            }

            // hooray! found a site
            Transform parent;
            GameObject result = CreateObjectOnSitePosition(prefab, site, out parent);

            m_LevelObjects.Add(result);
            result.name = objectName;
            // Parenting to the area means the object is destroyed with the cell and found when the
            // cell's children are collected.
            result.transform.parent = parent;

            return result;
        }

        // After 100 failed tries the object is not placed and null is returned.
        Debug.LogWarning(string.Format("Failed to randomly place object {0}", objectName));
        return null;
    }

    private GameObject CreateObjectOnSitePosition(GameObject prefab, CVoronoiSite site, out Transform parent)
    {
        parent = site.GetData().m_AreaScript.transform;
        Vector3 position = parent.position;
        // The camera sits at negative z, so subtracting the offset puts the object in front of the
        // area plane.
        position.z -= m_ObjectPlaneOffset;
        // The instance is positioned at the area but not parented; CreateLevelObject attaches it
        // afterwards.
        return (GameObject)Instantiate(prefab, position, parent.rotation);
    }

    private void AlignVertexToBorder()
    {
        m_VoronoiMesh.ForEachVertices(v =>
                                      {
                                          // Vertices within 6 units of an edge are snapped onto
                                          // it. For example, with a width of 800, x 4.5 becomes 0
                                          // and x 796 becomes 800.
                                          if (v.m_Point.x < 6)
                                              v.m_Point.x = 0;
                                          if (v.m_Point.x > GetFieldWidth() - 6)
                                              v.m_Point.x = GetFieldWidth();
                                          if (v.m_Point.y < 6)
                                              v.m_Point.y = 0;
                                          if (v.m_Point.y > GetFieldHeight() - 6)
                                              v.m_Point.y = GetFieldHeight();
                                      });
    }

    private void GenerateRandomPoints(int in_Seed, int in_Count, List<Vector2Df> out_Points, bool isStrictCount = false)
    {
        // Reseeds the shared random, so one seed always yields the same points. The colour draws
        // in CreateVoronoiArea come after this reseed.
        GalneLorCommon.SetRandomSeed(in_Seed);
        SetWidgetText(m_SeedWidget, in_Seed.ToString());

        for (int j = 0; j < in_Count; ++j)
        {
            bool bTooClose;
            do
            {
                float x = GalneLorCommon.GetRandom().Next((int)GetFieldWidth());
                float y = GalneLorCommon.GetRandom().Next((int)GetFieldHeight());

                // A squared distance under 36 means a point lies within 6 units of an earlier one.
                bTooClose = out_Points.Exists(s => (Vector2Df.DistancePow2(s, x, y) < 36.0f));
                if (!bTooClose)
                    out_Points.Add(new Vector2Df(x, y));
            }
            while (bTooClose && isStrictCount);
        }
    }

    private void OnDeleteSelected(SPushInfo in_PushInfo)
    {
        if (m_SelectedSites.Count == 0)
            return;

        // Objects are collected before DestroySites destroys the areas, because the objects are
        // children of those areas.
        CollectObjectsInSelection();

        // Score and goal counter read the selection size before DestroySites. That call runs
        // DestroySitesSR up to its first yield, which clears m_SelectedSites.
        AddScore(m_SelectedSites.Count, in_PushInfo.PushScreenPos);
        IncTurn();
        IncCounter(in_PushInfo);

        DestroySites(m_SelectedSites);

        UpdateTurnAoTs();

        // Recorded after the move, so the activation check sees this push as the latest entry.
        m_ColorHistory.Add(in_PushInfo.ColorIndex);
        StartCoroutine(CheckThingActivationConditions());
    }

    public void DestroySites(List<CVoronoiSite> sites)
    {
        // StartCoroutine runs the routine synchronously up to its first yield, so the list passed
        // in is already cleared when this returns.
        m_AsyncCoroutine = StartCoroutine(DestroySitesSR(sites));
    }

    private IEnumerator DestroySitesSR(List<CVoronoiSite> sites)
    {
        foreach (CVoronoiSite site in sites)
        {
            VoronoiPoligonScript script = site.GetData().m_AreaScript;
            if (script != null)
            {
                DestroyObject(script.gameObject);
                site.GetData().m_AreaScript = null;
            }
        }

        // The worker thread gets its own copy, so the caller's list can be cleared right away.
        List<CVoronoiSite> list = new List<CVoronoiSite>(sites);
        sites.Clear();
        Thread thread = new Thread(RemoveSitesThread);
        thread.Start(list);
        // Waits a frame in any case: ending before the first yield would clear m_AsyncCoroutine
        // before DestroySites stores the handle, and every later push would wait for it forever.
        yield return null;
        // Polls once a frame until the mesh removal on the worker thread finishes.
        while (thread.IsAlive)
            yield return null;

        // A queued rebuild runs before the snapping and area rebuild, so areas are built for the
        // final site points.
        CheckForRebuild();
        AlignVertexToBorder();
        CreateVoronoiArea();
        // The hint counts what the move left: the cells and objects are gone only now.
        MainMenuScript.Instance().OnPushResult(EPushType.Deleted, m_LastPush);

        // GoalAchieved
        if (IsGoalBreakGame(m_CurrentParams.GameGoal.m_Goal) && IsGameComplete(m_CurrentParams.GameGoal))
        {
            // A finishing goal is checked first. Then a field of one cell or none, then turns
            // running out, and otherwise whether any chain is left.
            StopGame(EStopGameReason.GoalAchieved);
        }
        else if (m_VoronoiMesh.SiteCount <= 1)
        {
            StopGame(EStopGameReason.Disassembled);
        }
        else if (IsTurnsOver())
        {
            if (m_NoTurnStopCoroutine != null)
            {
                StopCoroutine(m_NoTurnStopCoroutine);
            }

            // Stops after the same delay as the no-chain check. A previously pending turns stop is
            // cancelled first, so only one runs.
            m_NoTurnStopCoroutine = StartCoroutine(StopGameDelayed(EStopGameReason.TurnsOver, m_NoChainDefeatDelay));
        }
        else
        {
            CheckNoChainDelay();
        }
        m_AsyncCoroutine = null;
    }

    private void RemoveSitesThread(object parameter)
    {
        var sites = (List<CVoronoiSite>)parameter;
        // Runs on the worker thread started by DestroySitesSR, which waits for it before touching
        // the mesh again.
        m_VoronoiMesh.RemoveSites(sites);
    }

    public float m_NoChainDefeatDelay = 2;
    private Coroutine m_CheckNoChainSR;

    private void CheckNoChainDelay()
    {
        // When no chain is left, a check is scheduled after m_NoChainDefeatDelay. Any earlier
        // pending check is restarted.
        if (!IsChainPresent())
        {
            if (m_CheckNoChainSR != null)
            {
                StopCoroutine(m_CheckNoChainSR);
                m_CheckNoChainSR = null;
            }

            m_CheckNoChainSR = DelayedCall(CheckNoChain, m_NoChainDefeatDelay);
        }
    }

    private void CheckNoChain()
    {
        // Checks again after the delay, so the game ends ByHelp only if there is still no chain.
        if (!IsChainPresent())
        {
            StopGame(EStopGameReason.ByHelp);
        }
        m_CheckNoChainSR = null;
    }

    private Coroutine DelayedCall(Action action, float delay)
    {
        return StartCoroutine(DelayedCallSR(action, delay));
    }

    private IEnumerator DelayedCallSR(Action action, float delay)
    {
        yield return new WaitForSeconds(delay);
        // A null action just lets the delay pass.
        if (action != null)
            action();
    }

    private bool IsTurnsOver()
    {
        // For example, a limit of 20 turns with one +5 AddTurns modifier ends at turn 25.
        return m_CurrentParams.IsTurnRestriction() && GetMaxTurn() <= m_Turn;
    }

    private IEnumerator StopGameDelayed(EStopGameReason eStopGameReason, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        StopGame(eStopGameReason);
        m_NoTurnStopCoroutine = null;
    }

    private void CheckForRebuild()
    {
        // All queued Rebuild modifiers are removed together, so several of them still cause one
        // rebuild.
        if (GetCountAoT(EAoT.Rebuild) != 0)
        {
            RemoveAoTs(EAoT.Rebuild);
            Rebuild();
        }
    }

    private void Rebuild()
    {
        List<Vector2Df> Sites = new List<Vector2Df>();
        // The seed is offset by the turn, so each rebuild gets a different layout that can be
        // reproduced. The strict count gives exactly one new point per current site.
        GenerateRandomPoints(m_CurentSeed + m_Turn + 1, m_VoronoiMesh.SiteCount, Sites, true);

        const int inflatePolygonToFillHoresTime = 3;
        for (int iteration = 0; iteration < inflatePolygonToFillHoresTime; ++iteration)
        {
            int i = 0;
            // Points are assigned to sites in enumeration order. Moved sites get new colours in
            // CreateVoronoiArea because their point hash changes.
            m_VoronoiMesh.ForEachSites(site => site.m_Point = Sites[i++]);

            m_VoronoiMesh.Rebuild();
            AlignVertexToBorder();

            Sites.Clear();
            // A corrupted site has no polygon to take a centroid of and keeps its point, so each
            // pass has one point per site for the indexed assignment.
            m_VoronoiMesh.ForEachSites(s =>
                                       {
                                           if (s.IsCorrupted)
                                           {
                                               Debug.Log("corrapted_site: " + s.m_Point);
                                               Sites.Add(s.m_Point);
                                               return;
                                           }
                                           Vector2Df vCentroid = MFGeometry_Float.GetPolygonCentroid(s.GetPoligonEnumerator());
                                           vCentroid.Round();
                                           Sites.Add(vCentroid);
                                       });
        }
    }

    private void CollectObjectsInSelection()
    {
        CollectObjectsOnSites(m_SelectedSites);
    }

    private void CollectObjectsOnSites(List<CVoronoiSite> sites)
    {
        // All collectables are gathered before any is handled, so handlers run only after every
        // site has been scanned.
        var items = new List<KeyValuePair<CollectableBase, CVoronoiSite>>();
        foreach (CVoronoiSite site in sites)
        {
            var objectsOnSite = GetSiteCollectableObjects(site);
            foreach (var item in objectsOnSite)
                items.Add(new KeyValuePair<CollectableBase, CVoronoiSite>(item, site));
        }

        foreach (var item in items)
        {
            item.Key.Handle(this, item.Value);
        }
    }

    private CollectableBase[] GetSiteCollectableObjects(CVoronoiSite site)
    {
        CSiteData data = site.GetData();
        // Sites without data or without an area have no objects.
        if (data == null || data.m_AreaScript == null)
            return new CollectableBase[] { };

        Transform parent = data.m_AreaScript.transform;
        // Every direct child is counted by name for the CollectObjects goal, whether or not it has
        // a collectable component.
        foreach (Transform childOfParent in parent)
        {
            int count;
            if (m_CollectedObjects.TryGetValue(childOfParent.name, out count))
                m_CollectedObjects[childOfParent.name] = ++count;
            else
                m_CollectedObjects.Add(childOfParent.name, 1);
        }

        return parent.GetComponentsInChildren<CollectableBase>();
    }

    private int GetMaxTurn()
    {
        int result = m_CurrentParams.MaxTurn;
        result += GetSumAoT(EAoT.AddTurns);

        return result;
    }

    private int GetSiteCount()
    {
        return m_VoronoiMesh.SiteCount;
    }

    public int GetColorSiteCount(int in_ColorIndex)
    {
        int result = 0;
        // Counts cells whose area shows the given colour.
        m_VoronoiMesh.ForEachSites(s => { if (s.GetData().m_AreaScript.GetColorIndex() == in_ColorIndex) ++result; });
        return result;
    }

    private void IncCounter(SPushInfo in_PushInfo)
    {
        // CollectColorCells counts removed sites of the goal colour in the key;
        // Chain counts pushes whose group size is at least the key.
        if (m_CurrentParams.GameGoal.m_Goal == EGameGoal.CollectColorCells)
        {
            int colorIndex = in_PushInfo.ColorIndex;
            Pair<int, int> colorCountPair = m_CurrentParams.GameGoal.m_iParams;
            if (colorIndex == colorCountPair.Key)
            {
                m_Counter += m_SelectedSites.Count;
            }
        }
        else if (m_CurrentParams.GameGoal.m_Goal == EGameGoal.Chain)
        {
            int selectionPushCount = m_SelectedSites.Count;
            Pair<int, int> colorCountPair = m_CurrentParams.GameGoal.m_iParams;
            if (selectionPushCount >= colorCountPair.Key)
            {
                m_Counter++;
            }
        }
    }

    public bool IsGameComplete(CGameGoal in_Goal)
    {
        switch (in_Goal.m_Goal)
        {
            case EGameGoal.FullClear:
                // A full clear counts as done with one cell or none left, the same point at which
                // DestroySitesSR reports Disassembled.
                return GetSiteCount() <= 1;
            case EGameGoal.GetStar:
                // Complete once the score earns at least one star. This is the one goal that does
                // not stop the game when reached.
                return m_CurrentParams.GetStarCount(m_Score) > 0;
            case EGameGoal.ClearFromColor:
                {
                    var pair = in_Goal.m_iParams;
                    return GetColorSiteCount(pair.Key) == 0;
                }
            case EGameGoal.CollectColorCells:
                {
                    int counterNum = m_Counter;
                    Pair<int, int> pair = in_Goal.m_iParams;
                    // For example, a goal of colour 2 with 30 cells completes once 30 cells of
                    // colour 2 have been removed.
                    return counterNum >= pair.Value;
                }
            case EGameGoal.Chain:
                {
                    int counterNum = m_Counter;
                    // For example, a goal with key 5 and value 3 needs three pushes of at least 5
                    // cells.
                    Pair<int, int> pair = in_Goal.m_iParams;
                    return counterNum >= pair.Value;
                }
            case EGameGoal.CollectObjects:
                {
                    return IsNeededIObjectsCollected();
                }
        }
        // Goals not listed, such as Undefined, never complete.
        return false;
    }

    private bool IsNeededIObjectsCollected()
    {
        // Looks for an unmet requirement. A name never collected counts as unmet, so an empty list
        // of conditions counts as complete.
        var result = m_CollectObjectsConditions.Exists(req => 
        {
            int collected;
            if (!m_CollectedObjects.TryGetValue(req.Key, out collected))
                return true;

            return collected < req.Value;
        });

        return !result;
    }

    public int GetNumObjectsToCollect()
    {
        // For example, "gem:3,key:1" with 5 gems and no keys collected gives 0 + 1 = 1.
        return m_CollectObjectsConditions.Sum(item => 
        {
            int collected;
            if (!m_CollectedObjects.TryGetValue(item.Key, out collected))
                return item.Value;

            return Mathf.Max(0, item.Value - collected);
        });
    }

    public int GetCounter()
    {
        Debug.Log("m_Counter: "+m_Counter);
        return m_Counter;
    }

    public bool IsGameComplete()
    {
        return IsGameComplete(m_CurrentParams.m_CoreParams.m_GameGoal);
    }

    /// <summary>
    /// Only GetStar does not end the level on completion.
    /// </summary>
    private static bool IsGoalBreakGame(EGameGoal in_GoalType)
    {
        return in_GoalType != EGameGoal.GetStar;
    }

    private float GetSelectedAreaSize(List<CVoronoiSite> in_SelectedSites)
    {
        float fA = 0.0f;
        in_SelectedSites.ForEach(s => { fA += MFGeometry_Float.GetPolygonArea(s.GetPoligonEnumerator()); });
        return fA;
    }

    public void OnVoronoiPush(CVoronoiSite in_Site, Vector3 in_ScreenPos)
    {
        // Filters taps early. The coroutine checks again because it may wait for a field update
        // first.
        if (!IsGameActive() || IsTurnsOver())
            return;

        StartCoroutine(OnVoronoiPushSR(in_Site, in_ScreenPos));
    }

    private IEnumerator OnVoronoiPushSR(CVoronoiSite in_Site, Vector3 in_ScreenPos)
    {
        if (!IsGameActive() || IsTurnsOver())
            yield break;

        // Waits for any running field update, so the selection is never built on a mesh that is
        // still changing.
        while (m_AsyncCoroutine != null)
            yield return null;

        // A new tap takes over from a pending auto-complete.
        if (m_AutoCompleteRoutine != null)
        {
            StopCoroutine(m_AutoCompleteRoutine);
            m_AutoCompleteRoutine = null;
        }

        if (m_SelectedSites.Count > 0)
        {
            SPushInfo pi = new SPushInfo(
                in_ScreenPos,
                in_Site.GetWorldCenter(),
                in_Site.GetData().m_AreaScript.GetColorIndex()
                );
            // With a selection, a tap on one of its cells deletes it and a tap elsewhere only
            // deselects. In both cases the selection is cleared.
            if (m_SelectedSites.Contains(in_Site))
            {
                CompletePush(pi);
            }
            else
            {
                OnPushResult(EPushType.Deselected, pi);
            }

            m_SelectedSites.ForEach(s =>
            {
                CSiteData data = s.GetData();
                if (data != null && data.m_AreaScript != null)
                {
                    data.m_AreaScript.SetSelected(false);
                }
            });
            m_SelectedSites.Clear();
        }
        else
        {
            // With no selection, the tapped cell's chain is selected. OnSelected clears it again
            // if it is too short.
            CollectChain(in_Site, m_SelectedSites);
            OnSelected(in_Site, in_ScreenPos);

            if (m_SelectedSites.Count > 0)
            {
                SPushInfo pi = new SPushInfo(
                    in_ScreenPos,
                    in_Site.GetWorldCenter(),
                    in_Site.GetData().m_AreaScript.GetColorIndex()
                    );
                // A long enough chain is deleted after m_AutoCompleteTime unless another tap comes
                // first.
                m_AutoCompleteRoutine = CompletePushSR(pi, in_Site, m_AutoCompleteTime);
                StartCoroutine(m_AutoCompleteRoutine);
            }
        }
    }

    public float m_AutoCompleteTime = 0.3f;

    private IEnumerator CompletePushSR(SPushInfo pi, CVoronoiSite site, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        // Waits until any field update finishes, as a tap does, so two removals never share the mesh.
        while (m_AsyncCoroutine != null)
            yield return null;

        // Deletes only if the selection still holds the cell that started it.
        if (m_SelectedSites.Count != 0 && m_SelectedSites.Contains(site))
        {
            OnPushResult(EPushType.Deleted, pi);
            OnDeleteSelected(pi);
        }

        m_AutoCompleteRoutine = null;
    }

    private void CompletePush(SPushInfo pi)
    {
        OnPushResult(EPushType.Deleted, pi);
        OnDeleteSelected(pi);
    }

    private void CollectChain(CVoronoiSite in_Site, List<CVoronoiSite> out_Chain)
    {
        // Breadth-first flood fill from the tapped cell. The tapped cell is added first, and the
        // list passed in is appended to, not cleared.
        Queue<CVoronoiSite> queue = new Queue<CVoronoiSite>();
        queue.Enqueue(in_Site);

        int iColorIndex = in_Site.GetData().m_AreaScript.GetColorIndex();
        // At most 100 cells are dequeued, so a chain holds at most 100 cells.
        int dequeuesLeft = 100;

        while (queue.Count > 0 && dequeuesLeft > 0)
        {
            --dequeuesLeft;
            CVoronoiSite s = queue.Dequeue();
            out_Chain.Add(s);

            // A neighbour joins when it has the same colour and at least two common vertices,
            // which excludes cells touching at one corner. In cheat mode every neighbour joins.
            var sameColorNeighbours = s.WhereNeighbours(x => (
                                                               m_bCheat
                                                               ||
                                                               (
                                                                x.GetData().m_AreaScript.GetColorIndex() == iColorIndex
                                                                &&
                                                                (CVoronoiSite.GetCommonVertexCount(s, x) >= 2)
                                                               )
                                                               )
                                                       );


            foreach (CVoronoiSite neighbour in sameColorNeighbours)
            {
                if (
                    !queue.Contains(neighbour) &&
                    !out_Chain.Contains(neighbour)
                )
                {
                    queue.Enqueue(neighbour);
                }
            }
        }
    }

    public void OnSelected(CVoronoiSite in_Site, Vector3 in_ScreenPos)
    {
        SPushInfo pi = new SPushInfo(
            in_ScreenPos,
            in_Site.GetWorldCenter(),
            in_Site.GetData().m_AreaScript.GetColorIndex()
            );

        int minSiteCount = GetMinSiteCount();
        // For example, with a minimum of 3 a chain of 2 cells is dropped and reported as TooFew.
        if (m_SelectedSites.Count < minSiteCount)
        {
            m_SelectedSites.Clear();
            OnPushResult(EPushType.TooFew, pi);
            return;
        }

        m_SelectedSites.ForEach(s =>
        {
            VoronoiPoligonScript script = s.GetData().m_AreaScript;
            script.SetSelected(true);
        });

        OnPushResult(EPushType.Selected, pi);
    }

    public long GetSelectedScore()
    {
        return GetScoreBySiteCount(m_SelectedSites.Count);
    }

    public Pair<long, long> GetSelectedScoreBonus()
    {
        return GetScoreBySiteCountBonus(m_SelectedSites.Count);
    }

    private float GetDebrisSize(float in_SelectedAreaSize)
    {
        // For example, an 800 by 600 field gives a maximum of 240000. A selection of 60000 gives a
        // ratio of 0.25 and a size of 25 + 25 = 50.
        float fMaxArea = 0.5f * m_FieldWidth * m_FieldHeight;

        float fKoeff = GalneLorCommon.CLIPPED_NUMBER(in_SelectedAreaSize / fMaxArea, 0f, 1f);

        return 25f + 100f * fKoeff;
    }

    public static float GetDispersion(float in_fMax)
    {
        // A random magnitude scaled by in_fMax, made negative about half the time.
        float fRes = (float)(in_fMax * GalneLorCommon.GetRandom().NextDouble());
        if (GalneLorCommon.GetRandom().NextDouble() > 0.5) fRes *= -1;

        return fRes;
    }

    public Color GetColor(int colorIndex)
    {
        return m_Colors[colorIndex];
    }

    public enum EPushType
    {
        Selected,
        Deselected,
        Deleted,
        TooFew,
    }

    private void OnPushResult(EPushType in_Type, SPushInfo in_PushInfo)
    {
        // Stored before the menu is told, so LastPush returns this push to the menu's handler.
        m_LastPush = in_PushInfo;
        MainMenuScript.Instance().OnPushResult(in_Type, in_PushInfo);

        GameObject pushObject = null;
        GameObject extraObject = null;
        switch (in_Type)
        {
            case EPushType.Selected:
                pushObject = m_OnSelectObject;
                break;
            case EPushType.Deselected:
                pushObject = m_OnDeselectObject;
                break;
            case EPushType.Deleted:
                pushObject = m_OnDeleteObject;
                // Deletion also spawns one effect per selected cell. Callers report it before
                // OnDeleteSelected, while the cells are still selected.
                extraObject = m_OnDeleteObjectPerSite;
                break;
            case EPushType.TooFew:
                pushObject = m_OnTooFewObject;
                break;
            default:
                break;
        }

        // The menu has already been told, so a missing prefab only skips the visual effect.
        if (pushObject == null)
            return;

        Color pushObjectColor = m_Colors[in_PushInfo.ColorIndex];
        pushObjectColor.a = 1.0f;

        if (extraObject != null)
        {
            foreach (CVoronoiSite site in m_SelectedSites)
            {
                GameObject go = (GameObject)Instantiate(extraObject, site.GetWorldCenter(), Quaternion.identity);

                foreach (ParticleSizeFromSquare childParticleComponent in go.GetComponentsInChildren<ParticleSizeFromSquare>())
                {
                    childParticleComponent.SetSite(site);
                }
            }

        }

        Instantiate(pushObject, in_PushInfo.SiteWorldPos, Quaternion.identity);
    }

    private void SetParticleSystemColorAndSize(Color clr, float fA, float fR, GameObject go)
    {
        foreach (Transform child in go.GetComponent<Transform>())
        {
            ParticleSystem particleSystem = child.GetComponent<ParticleSystem>();
            if (particleSystem != null)
            {
                particleSystem.startColor = clr;
                particleSystem.startSize = fA + GetDispersion(fR);
            }
        }
    }

    private void SetWidgetText(GameObject in_Widget, string in_Text)
    {
        // A null widget is skipped. A widget without a UILabel component is not checked for.
        if (in_Widget != null)
        {
            UILabel label = in_Widget.GetComponent<UILabel>();
            label.text = in_Text;
        }
    }

    private Pair<long, long> GetScoreBySiteCountBonus(int siteCount)
    {
        // Item1 is the base score and Item2 the progressive bonus. The bonus needs a
        // ProgressiveScoreCount modifier and at least 4 cells.
        long totalScore = siteCount * m_ScorePerSite;

        int? maxProgressiveScorceCount = GetMaxAoT(EAoT.ProgressiveScoreCount);
        if (maxProgressiveScorceCount == null)
            return new Pair<long, long>(totalScore, 0);

        int minSiteCount = 4;
        // The step count grows by one per cell from the 4th, capped by the largest modifier value.
        int qIteration = Mathf.Min(siteCount - minSiteCount + 1, maxProgressiveScorceCount.Value);
        if (qIteration <= 0)
            return new Pair<long, long>(totalScore, 0);

        // Bonus is 50% plus 20% per extra step. For example, 6 cells at 25 give 150, and with a
        // cap of 5 the step count is 3, so the bonus is 150 * 90 / 100 = 135.
        long result = (totalScore * (50 + (qIteration - 1) * 20)) / 100;
        return new Pair<long, long>(totalScore, result);
    }

    private long GetScoreBySiteCount(int siteCount)
    {
        var siteCountBonus = GetScoreBySiteCountBonus(siteCount);

        // Base plus bonus, without the score multiplier.
        return siteCountBonus.Item1 + siteCountBonus.Item2;
    }

    private void AddScore(int SiteCount, Vector3 in_ScreenPos)
    {
        var scorePair = GetScoreBySiteCountBonus(SiteCount);

        // The activation effect shows only when a bonus applied.
        if (scorePair.Item2 != 0)
            MainMenuScript.Instance().CreateActivationEffect(EAoT.ProgressiveScoreCount);

        long score = scorePair.Item1 + scorePair.Item2;

        // The largest ScoreMultiplier modifier applies, not their product. For example, 285 with
        // multipliers 2 and 3 gives 855.
        int? multiplier = GetMaxAoT(EAoT.ScoreMultiplier);
        AddRawScore(score * (multiplier ?? 1), in_ScreenPos);
    }

    private void AddRawScore(long score, Vector3 in_ScreenPos)
    {
        m_Score += score;
        // The menu gets the gained amount, the new total and the stored best.
        MainMenuScript.Instance().SetScore(score, m_Score, m_HiScore, in_ScreenPos);
    }

    private void UpdateScoreAndPlaceInGame()
    {
        // Saves the score first, so the friends place read afterwards reflects it. IsPlayerUpPlace
        // compares it with the place at start.
        GameSaver.GetInstance().SetScore(m_CurrentParams.m_CoreParams, m_Score);

        int placeInFriends = CTopLister.GetInstance().GetPlayerPlaceInFriends(m_CurrentParams.m_CoreParams);
        m_PlaceInGame = new Pair<int, int>(m_PlaceInGame.Item1, placeInFriends);
    }

    private void ResetScore()
    {
        m_Score = 0;
        m_HiScore = m_ScoreSaver.GetScore(m_CurrentParams.m_CoreParams);

        int placeInFriends = CTopLister.GetInstance().GetPlayerPlaceInFriends(m_CurrentParams.m_CoreParams);
        // The place after the game is unknown until a winning score is saved, hence -1.
        m_PlaceInGame = new Pair<int, int>(placeInFriends, -1);
        long scoreLocal = m_ScoreSaver.GetScore(m_CurrentParams.m_CoreParams);
        MainMenuScript.Instance().SetScore(0, m_Score, scoreLocal, null);
    }

    private void IncTurn()
    {
        m_Turn++;
        SetTurnVisual();
    }

    private void SetTurnVisual()
    {
        // With a turn limit the remaining turns are shown, and otherwise the turns played.
        if (GetCurrentGameParams().IsTurnRestriction())
        {
            int curTurn = GetMaxTurn() - m_Turn;
            MainMenuScript.Instance().SetTurn(curTurn);
        }
        else
        {
            MainMenuScript.Instance().SetTurn(m_Turn);
        }
    }

    private void ResetTurn()
    {
        m_Turn = 0;
        SetTurnVisual();
    }

    private void SetTimeVisual()
    {
        // With a time limit the remaining time is shown, and otherwise the elapsed time. The null
        // check allows calls before any level has started.
        if (m_CurrentParams != null && m_CurrentParams.IsTimeRestriction())
        {
            float time = GetMaxTime() - m_CurrentGameTime;
            MainMenuScript.Instance().SetTime(time);
        }
        else
        {
            MainMenuScript.Instance().SetTime(m_CurrentGameTime);
        }
    }

    private void ResetCurrentGameTime()
    {
        DoGong(false);
        m_CurrentGameTime = 0;
        SetTimeVisual();
    }

    private void SetGameParamToWidget()
    {
        SetWidgetText(m_ColorWidget, GetColorCount().ToString());
        SetWidgetText(m_SlotsWidget, GetCurrentGameParams().BasePointCount.ToString());
    }

    private void ResetGameCounters()
    {
        // Read before this game saves anything, so it is the best score before this attempt.
        PrevBestScore = GameSaver.GetInstance().GetScore(m_CurrentParams.m_CoreParams);
        m_Counter = 0;

        // The AoTs are cleared before the resets, so turn and time display no bonuses from the
        // previous game.
        m_AoTs.Clear();
        ResetTurn();
        ResetScore();
        ResetCurrentGameTime();

        m_CollectedObjects.Clear();
        m_ColorHistory.Clear();

        // A turns-expired stop still pending from the previous game must not end this one.
        if (m_NoTurnStopCoroutine != null)
        {
            StopCoroutine(m_NoTurnStopCoroutine);
            m_NoTurnStopCoroutine = null;
        }
    }

    public void StartGame(MainMenuScript.CMenuStartNewGame in_StartParams)
    {
        if (in_StartParams.m_GameParams.GameGoal.m_Goal != EGameGoal.Undefined)
            GameSaver.Instance.DecLife();

        // Parameters are stored before the resets, because they read the level's core parameters
        // and limits.
        m_CurrentParams = in_StartParams.m_GameParams;
        LevelNumber = in_StartParams.m_LevelNumber;
        GameTypeName = in_StartParams.m_NameTypeGame;
        m_HiScore = GameSaver.Instance.GetScore(in_StartParams.m_GameParams.m_CoreParams);
        ResetGameCounters();
        SetupConditionData();
        SetGameParamToWidget();
        GenerateNewDiagram(true);
        // The game starts paused. ContinueGame makes it active and fits the camera.
        m_GameState = EGameState.Pause;
        MainMenuScript.Instance().OnStartGame();
    }

    private SPushInfo m_LastPush;

    public SPushInfo LastPush
    {
        get { return m_LastPush; }
    }

    public float m_FieldVisualGapFactor = 1.1f;

    private void SetCameraSize()
    {
        StartCoroutine(SetCameraSizeSR());
    }

    private IEnumerator SetCameraSizeSR()
    {
        // wait for another unity frame to make sure the new scale is already set
        yield return null;

        if (m_FieldBoundWidget != null)
        {
            Vector3 pos = m_FieldBoundWidget.transform.GetNGUIElementCoordToScreen();
            // Maps the widget's screen y to the range -1 to 1.
            float visualHeightF = pos.y * 2 / Screen.height - 1;
            float fieldHeightF = Screen.width / (m_FieldVisualGapFactor * Screen.height);
            Camera.main.orthographicSize = 1 / Mathf.Min(fieldHeightF, visualHeightF) * m_FieldWidth * 0.5f;
        }
        else if (!Application.isWebPlayer && Screen.height > Screen.width)
        {
            // For a portrait screen of 720 by 1280 and a width of 800, the size is 1.1 * 400 *
            // 1280 / 720, about 782. The visible width is then 2 * 782 * 0.5625, about 880, that
            // is 1.1 times the field.
            Camera.main.orthographicSize = m_FieldVisualGapFactor * m_FieldWidth * 0.5f * Screen.height / Screen.width;
        }
    }

    private void SetupConditionData()
    {
        m_CollectObjectsConditions.Clear();
        // Conditions are rebuilt for each level. Only a CollectObjects goal adds entries.
        ParseCollectObjectConditions(m_CollectObjectsConditions, m_CurrentParams.m_CoreParams.m_GameGoal);
    }

    public static void ParseCollectObjectConditions(List<KeyValuePair<string, int>> container,
                                                    CGameGoal gameGoal)
    {
        if (gameGoal.m_Goal == EGameGoal.CollectObjects)
        {
            // Expects "name:count" pairs separated by commas, for example "gem:3,key:1". An entry
            // without a colon or a count that is not a number throws.
            var arrayOfObjCountStr = gameGoal.m_sParam.Split(',');
            foreach (var objCountStr in arrayOfObjCountStr)
            {
                var param = objCountStr.Split(':');
                container.Add(new KeyValuePair<string, int>(param[0], int.Parse(param[1])));
            }
        }
    }

    public void PausedGameByButton()
    {
        // Only an active game can be paused this way.
        if (m_GameState != EGameState.Active)
            return;

        m_GameState = EGameState.Pause;
        MainMenuScript.Instance().OnPausedGame();
    }

    public void StopGame(EStopGameReason in_Reason)
    {
        // Repeated calls do nothing once stopped. The state is set before the reporting below, so
        // nested stop calls return too.
        if (IsStoppedGame())
            return;

        m_DiamondsEarned = null;
        DoGong(false);
        m_GameState = EGameState.Stopped;
        CFullLevelResult result = GetFullGameResult(in_Reason);
        // Lives and level completion are granted only when the level's goal is met.
        if (IsGameComplete())
        {
            m_ScoreSaver.IncLife(1, FundModReason.WinReward);
            m_ScoreSaver.SaveLevelComplete(m_CurrentParams.m_CoreParams);

            // In cheat mode no diamonds are given and the score is not saved.
            if (!m_bCheat && result != null)
            {
                int oldStarCount = GetCurrentStarCount();
                int newStarCount = result.m_Result.m_StarCount;
                // Stars are compared with those from the saved score, read before
                // UpdateScoreAndPlaceInGame stores the new one. For example, 1 star before, 3 now
                // and 10 per star give 20 diamonds.
                int diffrenceInStars = newStarCount - oldStarCount;

                int diamondsEarned = diffrenceInStars *
                            (PlatformSupport.isMobilePlatform && !AdsManager.IsAdMode ? m_DiamondsPerStarMobile : m_DiamondsPerStar);

                if (diamondsEarned > 0)
                {
                    int levelNum = GetGameParams().GetLevelIndex(m_CurrentParams);
                    m_DiamondsEarned = new CFundsI(CGameParamsManager.DiamondsFundName, diamondsEarned);
                    GameSaver.Instance.ChangeFunds(m_DiamondsEarned, true, FundModReason.LevelScore, levelNum.ToString());
                }

                UpdateScoreAndPlaceInGame();
            }
        }
        if (result != null)
            ServerConnectorScript.GetInstance().SendLevelResult(result);

        // Leaving to the menu and an undefined reason stop silently. Every other reason shows the
        // stop screen.
        if (in_Reason != EStopGameReason.EscapeToMenu && in_Reason != EStopGameReason.Undefined)
            MainMenuScript.Instance().OnStopGame(in_Reason);

        m_ScoreSaver.CollectLocalValuesAndSendToServer();
    }

    public void ContinueGame()
    {
        SetCameraSize();
        m_GameState = EGameState.Active;
    }

    public void RestartGame(bool in_GenerateNewSeed)
    {
        // Unlike StartGame, a restart keeps the current parameters and goes straight to Active.
        if (m_CurrentParams.GameGoal.m_Goal != EGameGoal.Undefined)
            GameSaver.Instance.DecLife();

        ResetGameCounters();
        GenerateNewDiagram(in_GenerateNewSeed);
        m_GameState = EGameState.Active;
    }

    public GameSaver GetScoreSaver()
    {
        return m_ScoreSaver;
    }

    public CGameParamsManager GetGameParams()
    {
        return m_GameParams;
    }

    private void OnConsoleCommand_ClearAllScore(string in_sConsoleText)
    {
        ClearAllScore();
    }

    private void OnConsoleCommand_SwitchCheat(string in_sConsoleText)
    {
        // Toggles the cheat that makes every neighbour join a chain and disables rewards.
        m_bCheat = !m_bCheat;
        ConsoleScript.GetInstance().AddTextToHistoryWindow("Cheat is " + m_bCheat);
    }

    public void ClearAllScore()
    {
        m_ScoreSaver.ClearAllScore();
        MainMenuScript.Instance().MainMenuButtonCheck();
        MainMenuScript.Instance().ClearCrystalsGrid();
        SetWidgetText(MainMenuScript.Instance().m_ResultTotalScoreWidget, m_ScoreSaver.GetFullScore().ToString());
    }

    public MainMenuScript.CMenuStartNewGame GetNextReadyGame()
    {
        CLevelParams nextGameParams = m_GameParams.GetNextReadyGame(GetCurrentGameParams(), this);
        if (nextGameParams == null)
            return null;

        // The next level number is this one plus one, with the same game type name.
        return new MainMenuScript.CMenuStartNewGame(nextGameParams, LevelNumber + 1, GameTypeName);
    }

    private CVoronoiSite GetChainHead(List<CVoronoiSite> io_Chain)
    {
        List<CVoronoiSite> list = new List<CVoronoiSite>();
        // Tries chains in mesh order. Each tried chain's cells are removed from the candidates, so
        // no cell is flood-filled twice.
        m_VoronoiMesh.ForEachSites(list.Add);

        CVoronoiSite result = null;
        while (list.Count > 0 && result == null)
        {
            io_Chain.Clear();
            CollectChain(list[0], io_Chain);

            // On success io_Chain holds the chain found and the first cell of that chain is
            // returned. With no chain left, null is returned.
            if (io_Chain.Count >= GetMinSiteCount())
                result = list[0];

            list.RemoveAll(io_Chain.Contains);
        }

        return result;
    }

    public int GetMinSiteCount()
    {
        var minSiteCount = GetMinAoT(EAoT.MinSiteCount);
        // The smallest MinSiteCount modifier overrides the level value. For example, a level value
        // of 3 with a modifier of 2 gives 2.
        return (minSiteCount == null) ? GetCurrentGameParams().MinSiteCount : minSiteCount.Value;
    }

    public bool IsChainPresent()
    {
        List<CVoronoiSite> chain = new List<CVoronoiSite>();
        CVoronoiSite chainHead = GetChainHead(chain);
        return (chainHead != null);
    }

    public void FindChain()
    {
        // Fills the selection with the first chain as a hint. With no chain left the game ends
        // ByHelp.
        CVoronoiSite chainHead = GetChainHead(m_SelectedSites);

        if (chainHead != null)
        {
            var screenPosition = camera.WorldToScreenPoint(chainHead.GetData().m_AreaScript.gameObject.transform.position);
            OnSelected(chainHead, screenPosition);
        }
        else
        {
            StopGame(EStopGameReason.ByHelp);
        }
    }

    public float GetCurrentStarCount_01()
    {
        return m_CurrentParams.GetStarCount_01(m_ScoreSaver);
    }

    public int GetCurrentStarCount()
    {
        return m_CurrentParams.GetStarCount(m_ScoreSaver);
    }

    public CFullLevelResult GetFullGameResult(EStopGameReason in_StopReason)
    {
        int levelIndex = GetGameParams().GetLevelIndex(m_CurrentParams);
        int starCount = m_CurrentParams.GetStarCount(m_Score);

        // Values are narrowed for the report. For example, 93.7 seconds become 93 and the turn
        // count becomes a ushort.
        CStatisticLevelResult rawResult = new CStatisticLevelResult(
            in_StopReason,
            m_CurentSeed,
            (uint)m_CurrentGameTime,
            (ushort)m_Turn,
            m_Score,
            (byte)starCount,
            (short)levelIndex,
            GameSaver.Instance.GetPlayerID()
            );
        return new CFullLevelResult(m_CurrentParams.m_CoreParams, rawResult);
    }

    public bool IsPlayerUpPlace()
    {
        // Lower numbers are better places. For example, moving from 5th to 3rd gives true.
        return (m_PlaceInGame.Item2 != -1 && m_PlaceInGame.Item2 < m_PlaceInGame.Item1);
    }

    private void RemoveAoTs(EAoT type)
    {
        m_AoTs.RemoveAll(aot => aot.m_Type == type);
    }

    private int GetCountAoT(EAoT type)
    {
        return m_AoTs.Count(aot => aot.m_Type == type);
    }

    private int GetSumAoT(EAoT type)
    {
        // Adds the values of every modifier of the type, or gives zero when there is none.
        return m_AoTs.Sum(aot => (aot.m_Type == type) ? aot.m_Value : 0);
    }
    private int? GetMaxAoT(EAoT type)
    {
        // Max and Min over nullable values skip nulls and return null when no modifier of the type
        // exists.
        return m_AoTs.Max(
            aot => (aot.m_Type == type) ? (int?)aot.m_Value : null);
    }
    private int? GetMinAoT(EAoT type)
    {
        return m_AoTs.Min(item => (item.m_Type == type) ? (int?)item.m_Value : null);
    }

    public void AddAoT(AoT aot, CVoronoiSite site)
    {
        // Explode shows its effect when the explosion happens, not now.
        if (aot.m_Effect != null && aot.m_Type != EAoT.Explode)
        {
            CreateEffect(site, aot.m_Effect);
        }

        // One-shot kinds act at once and are not stored. Every other kind is added to m_AoTs as a
        // new AoT built from the given one.
        switch (aot.m_Type)
        {
            case EAoT.Explode:
                // The value counts the source cell too: DelayedExplosionSR removes the source plus
                // up to value - 1 neighbours.
                DelayedExplosion(site, aot.m_Value, aot.m_Time, aot.m_Effect);
                break;

            case EAoT.Recolor:
                Recolor();
                break;

            case EAoT.CopyColor:
                CopyColor(site);
                break;

            case EAoT.CollectGems:
                CollectGems(aot.m_Value);
                break;

            case EAoT.Tesselate:
                TesselateNeighbours(aot.m_Value, aot.m_Turns, site);
                break;
            
            default:
                m_AoTs.Add(new AoT(aot));
                break;
        }
    }

    private void CollectGems(int maxCount)
    {
        int count = maxCount;
        var collectables = new List<KeyValuePair<CollectableBase, CVoronoiSite>>();
        var objects = new List<GameObject>();

        m_VoronoiMesh.ForEachSites(site =>
        {
            // Walks cells in mesh order and skips selected ones. Each cell with children uses up
            // part of the budget, until the budget reaches zero.
            if (count > 0 && !m_SelectedSites.Contains(site))
            {
                Transform area = site.GetData().m_AreaScript.transform;
                var numChildren = area.childCount;
                if (numChildren != 0)
                {
                    // The whole cell is taken even if its children exceed the remaining budget.
                    // For example, with a budget of 3, cells with 2 and 4 children are both
                    // emptied.
                    count -= Mathf.Min(numChildren, count);

                    var siteCollectables = GetSiteCollectableObjects(site);
                    foreach (var collectable in siteCollectables)
                        collectables.Add(new KeyValuePair<CollectableBase, CVoronoiSite>(collectable, site));

                    foreach (Transform child in area)
                        objects.Add(child.gameObject);
                }
            }
        });

        // Handlers run before the children are destroyed, so the objects still exist while they
        // are handled.
        foreach (var item in collectables)
            item.Key.Handle(this, item.Value);

        foreach (var go in objects)
            DestroyObject(go);
    }

    public void CreateEffect(CVoronoiSite site, GameObject prefab)
    {
        Transform parent;
        // The effect is placed at the cell but not parented to it.
        CreateObjectOnSitePosition(prefab, site, out parent);
    }

    private IEnumerator DelayedCreateEffectSR(CVoronoiSite site, GameObject prefab, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        CreateEffect(site, prefab);
    }

    private void DelayedCreateEffect(CVoronoiSite site, GameObject prefab, float seconds)
    {
        StartCoroutine(DelayedCreateEffectSR(site, prefab, seconds));
    }

    public void Explosion(CVoronoiSite site, int maxAffectedCount, bool explodeSrcSite)
    {
        // During a field update the explosion is deferred. The deferred run finds the cell again
        // by its point once the update ends.
        if (m_AsyncCoroutine != null)
        {
            DelayedExplosion(site, maxAffectedCount, 0, null);
            return;
        }

        int countValue = maxAffectedCount;
        var sites = new List<CVoronoiSite>();

        if (explodeSrcSite)
            sites.Add(site);

        site.ForEachNeighbour(neighbor =>
        {
            // Selected neighbours are left out, and at most the given number of neighbours is
            // taken.
            if (countValue != 0 && !m_SelectedSites.Contains(neighbor))
            {
                sites.Add(neighbor);
                --countValue;
            }
        });

        // Objects are collected before the cells go, and the removed cells are taken out of the
        // selection.
        CollectObjectsOnSites(sites);
        RemoveFromSelection(sites);

        DestroySites(sites);
  
        if (sites.Count != 0)
            CheckNoChainDelay();
    }

    private void RemoveFromSelection(List<CVoronoiSite> sites)
    {
        foreach (var site in sites)
            if (m_SelectedSites.Contains(site))
                m_SelectedSites.Remove(site);
    }

    public void DelayedExplosion(CVoronoiSite site, int maxAffectedCount, float seconds, GameObject effect)
    {
        // The point is stored rather than the cell, because the cell may be replaced by the time
        // the delay ends.
        StartCoroutine(DelayedExplosionSR(site.m_Point, maxAffectedCount, seconds, effect));
    }

    private IEnumerator DelayedExplosionSR(Vector2Df point, int maxAffectedCount, float seconds, GameObject effect)
    {
        yield return new WaitForSeconds(seconds);

        while (m_AsyncCoroutine != null)
            yield return null;

        // Finds whichever cell now covers the point. If none does, nothing explodes.
        var site = m_VoronoiMesh.GetSiteByPoint(point);
        if (site != null)
        {
            CreateEffect(site, effect);
            Explosion(site, maxAffectedCount - 1, true);
        }
    }

    private void Recolor()
    {
        // Every cell draws a new colour the next time CreateVoronoiArea runs, which is at the end
        // of the next cell removal.
        m_PointToColor.Clear();
    }

    private void CopyColor(CVoronoiSite site)
    {
        CSiteData siteData = site.GetData();
        int colorIndex = siteData.m_AreaScript.m_iColorIndex;
        site.ForEachNeighbour(neighbor =>
        {
            int siteHash = neighbor.m_Point.GetHashCode();
            // Only neighbours already in the colour map are changed. The change shows when the
            // areas are next rebuilt.
            if (m_PointToColor.ContainsKey(siteHash))
            {
                m_PointToColor[siteHash] = colorIndex;
            }
        });
    }

    private void UpdateTimeAoTs()
    {
        for (int i = 0; i != m_AoTs.Count; ++i)
        {
            AoT aot = m_AoTs[i];
            // Only modifiers with a positive time count down. Each frame of an active game
            // subtracts the frame time.
            if (aot.m_Time > 0)
            {
                aot.m_Time -= Time.deltaTime;
                if (aot.m_Time <= 0)
                    m_AoTs[i] = null;
            }
        }
        m_AoTs.RemoveAll(aot => aot == null);
    }

    private void UpdateTurnAoTs()
    {
        for (int i = 0; i != m_AoTs.Count; ++i)
        {
            AoT aot = m_AoTs[i];
            // Counted once per deleting push. Modifiers without a turn count are left alone.
            if (aot.m_Turns > 0)
            {
                --aot.m_Turns;
                if (aot.m_Turns <= 0)
                    m_AoTs[i] = null;
            }
        }
        m_AoTs.RemoveAll(aot => aot == null);
    }

    private void TesselateNeighbours(int maxAffectedCount, int tesselationPower, CVoronoiSite site)
    {
        StartCoroutine(TesselateNeighboursCR(maxAffectedCount, tesselationPower, site));
    }

    private IEnumerator TesselateNeighboursCR(int maxAffectedCount, int tesselationPower, CVoronoiSite site)
    {
        while (m_AsyncCoroutine != null)
            yield return null;

        // The target cell may have been removed while waiting for the field update.
        if (site == null || site.GetData() == null)
            yield break;

        int count = maxAffectedCount;

        var sites = new List<CVoronoiSite>();

        site.ForEachNeighbour(neighbor =>
        {
            if (count != 0 && !m_SelectedSites.Contains(neighbor))
            {
                sites.Add(neighbor);
                --count;
            }
        });

        var allPoints = new List<Vector2Df>();
        const float pointInSiteMinDistance = 12;
        const float pointInSiteMinDistanceSq = pointInSiteMinDistance*pointInSiteMinDistance;
        // Each affected neighbour gets up to tesselationPower new points drawn in its bounding
        // box. For example, 2 neighbours with power 3 give up to 6 new cells.
        foreach (var affectedSite in sites)
        {
            var bound = affectedSite.m_Bound;
            for (int i = 0; i != tesselationPower; ++i)
            {
                int j = 0;
                float x, y;
                for (; j < 10; ++j)
                {
                    x = bound.left + GalneLorCommon.GetRandom().Next((int)bound.width);
                    y = bound.top + GalneLorCommon.GetRandom().Next((int)bound.height);

                    // A point must be at least 12 units from the other new points and from every
                    // existing site point. Each point gets 10 tries.
                    bool closeBy = allPoints.Exists(s => Vector2Df.DistancePow2(s, x, y) < pointInSiteMinDistanceSq);
                    closeBy = closeBy || (m_VoronoiMesh.FindSite(s => GalneLor.Vector2Df.DistancePow2(s.m_Point, x, y)<pointInSiteMinDistanceSq) != null);

                    if (!closeBy)
                        allPoints.Add(new Vector2Df(x, y));
                    if (!closeBy)
                        break;
                }

                if (Application.isEditor && j >= 10)
                    Debug.LogWarning("Exceeded maximum of tesselation attempts count!\n");
            }
        }

        var newSites = new List<CVoronoiSite>(allPoints.Count + sites.Count);
        foreach (var point in allPoints)
        {
            newSites.Add(new CVoronoiSite(m_VoronoiMesh, point));
        }
        
        m_VoronoiMesh.AddSites(newSites);
        // The affected neighbours are relaxed along with the new cells, so all of them move to
        // their centroids over three passes.
        newSites.AddRange(sites);

        const int inflatePolygonToFillHoresTime = 3;

        for (int iteration = 0; iteration < inflatePolygonToFillHoresTime; ++iteration)
        {
            newSites.ForEach
            (
                s =>
                {
                    Vector2Df vCentroid = MFGeometry_Float.GetPolygonCentroid(s.GetPoligonEnumerator());
                    vCentroid.Round();
                    s.m_Point = vCentroid;
                }
            );

            m_VoronoiMesh.Rebuild();
            AlignVertexToBorder();
        }
    }

    public int ObjectRandomValue(int maxValue)
    {
        return m_objectsRandom.Next(maxValue);
    }

    public CVoronoiSite GetRandomCell()
    {
        // Uses the object random, so the cells picked follow the level's ObjectsSeed.
        return (m_VoronoiMesh.GetSite(m_objectsRandom.Next(m_VoronoiMesh.SiteCount)));
    }

    private IEnumerator CheckThingActivationConditions()
    {
        // Checked 0.4 seconds after the push.
        yield return new WaitForSeconds(0.4f);
        CheckThingActivationConditionsImpl();
    }

    /// <summary> assumed that current colors were not yet collapsed </summary>
    private void CheckThingActivationConditionsImpl()
    {
        if (m_ColorHistory.Count == 0)
            return;

        int colorIndex = m_ColorHistory.Last();
        // Length of the latest run of one colour. For example, history 1,2,2,2 gives 4 - 1 - 1 =
        // 2. History 3,3 has no other colour, so the index is -1 and the length is 2.
        var indexOfLastPushWithOtherColor = m_ColorHistory.FindLastIndex(item => item != colorIndex);
        int chainLength = m_ColorHistory.Count - 1 - indexOfLastPushWithOtherColor;

        // Runs shorter than two pushes activate nothing.
        if (chainLength < 2)
            return;

        var menu = MainMenuScript.Instance();

        var thingList = m_ScoreSaver.Things;
        foreach (var thing in thingList)
        {
            if (m_ScoreSaver.IsSupersededThing(thing.Reference))
                continue;

            ThingDescription prototype = m_GameParams.GetThingDescription(thing.Name);
            if (prototype == null)
                continue;

            // A thing activates when it has a row size, matches the run's colour and the run is at
            // least that long. Each activation adds the crystal score times the thing's level.
            if (prototype.RowSize == 0 ||
                prototype.ColorIndex != colorIndex ||
                chainLength < prototype.RowSize)
                continue;

            AddRawScore(m_CrystalActivationScore * thing.Level, menu.GetThingScreenPosition(prototype));
            menu.CreateActivationEffect(prototype);
            prototype.DoAction(this, thing.Level);
        }
    }
}
