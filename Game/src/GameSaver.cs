/*
 * Keeps the player's progress on the device and syncs it with a server: funds, owned things,
 * per-level scores and completion, and a life counter that regenerates over time. Most changes are
 * written to local storage through CLocalSaver right away and marked NeedSend.
 * CollectLocalValuesAndSendToServer gathers every pending item into one CFullPlayerSave tagged
 * with a rising pack number and moves those items to WasSent. OnFullPlayerSaveResponse then turns
 * that pack's items into DBSaved, or back into NeedSend, and OnNewSaveFromServer merges a server
 * save into local state. Lives are a fund used only in life mode, and their regeneration timer has
 * its own local key.
 */
using UnityEngine;
using System.Collections;
using ColorGlassesCommon;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

public class GameSaver
{
    /// <summary>
    /// Storage keys for the serialized funds, the things list and the life timer. Level saves do
    /// not use fixed keys; each one is stored under a key built from its core params.
    /// </summary>
    private const string m_FundsStoreKey = "4820498356h83";
    private const string m_ThingsStoreKey = "57E57A66DA8B";
    private const string m_LifeTimeStoreKey = "4B8D2015F560";
    /// <summary>
    /// Endpoint name passed to ServerConnectorScript for each logged fund change.
    /// </summary>
    private const string m_FundChangeLogAshx = "LogFundChange.ashx";
	
    /// <summary>
    /// -1 means no known player. Both send paths return early while it holds, and
    /// OnNewSaveFromServer adopts the server's ID when it sees -1.
    /// </summary>
    private long m_PlayerID = -1;
    private readonly CFreshedFunds_SendState m_FreshedFunds = new CFreshedFunds_SendState();
    private List<ThingSynchronized> m_Things = new List<ThingSynchronized>();
    /// <summary>
    /// Bumped once per send batch. Each item in the batch stores this value so that
    /// OnFullPlayerSaveResponse can match the reply to it.
    /// </summary>
    private uint m_uiPackNumber;
    private readonly List< CLevelSave_Freshness > m_LevelSaves = new List<CLevelSave_Freshness>();
    private CTopLister m_TopLister = new CTopLister();
    private readonly long m_LifeFundID;
    private readonly long m_LifeExtID;
    /// <summary>
    /// Start of the current regeneration period. It is null when no countdown is running, which
    /// happens when lives are full or life mode is off.
    /// </summary>
    private DateTime? m_LifeDecTime;
    /// <summary>
    /// Non-null while a flush is scheduled, so FlushRequest starts at most one flush coroutine at a
    /// time.
    /// </summary>
    private static IEnumerator m_FlushCoroutine;

    public event Action OnFundsChanged;
    public event Action OnThingsChanged;
    public event Action<CFundsI, bool> OnFundsChangedUI;
    public event Action<Thing, Vector3> OnThingAdded;
    public event Action<Thing> OnThingRemoved;

    /// <summary>
    /// The constructor loads the local save immediately. LoadFromLocalSave reads
    /// GameLogicScript.Instance and its game params, so both must already exist when a GameSaver is
    /// created.
    /// </summary>
    public GameSaver()
    {
        m_LifeFundID = CFundI.ParseID("Life");
        m_LifeExtID = CFundI.ParseID("LifeExt");
        m_PlayerID = -1;
        LoadFromLocalSave();
    }

    private CFundsI Funds
    {
        get
        {
            return m_FreshedFunds.GetFund().m_Funds;
        }
    }

    public void RaiseFundsChangedUI(CFundsI funds, bool add)
    {
        if (OnFundsChangedUI != null)
        {
            OnFundsChangedUI(funds, add);
        }
    }

    /// <summary>
    /// The new thing gets a fresh Guid and the current UTC time. It is saved locally at once, and a
    /// server send is then scheduled with a one-second delay.
    /// </summary>
    public Thing CreateThing(ThingReference thingRef, Vector3 pos = new Vector3())
    {
        var addedThing = new ThingSynchronized
        {
            CreationDate = DateTime.UtcNow,
            Guid = Guid.NewGuid(),
            Reference = thingRef,
        };
        HandleNewThing(pos, addedThing);
        SaveThingsLocal();
        CollectLocalValuesAndSendToServer();
        return addedThing;
    }

    /// <summary>
    /// Adds the thing and raises both events without saving, so every caller must call
    /// SaveThingsLocal itself.
    /// </summary>
    private void HandleNewThing(Vector3 pos, ThingSynchronized newThing)
    {
        m_Things.Add(newThing);

        if (OnThingsChanged != null)
        {
            OnThingsChanged();
        }

        if (OnThingAdded != null)
        {
            OnThingAdded(newThing, pos);
        }
    }

    /// <summary>
    /// The cast requires the item to be a ThingSynchronized. Removal is saved locally and raises
    /// events, but it schedules no server send.
    /// </summary>
    public void RemoveThing(Thing item)
    {
        ThingSynchronized removeThing = (ThingSynchronized)item;
        m_Things.Remove(removeThing);
        SaveThingsLocal();
        if (OnThingsChanged != null)
        {
            OnThingsChanged();
        }
        if (OnThingRemoved != null)
        {
            OnThingRemoved(item);
        }
    }

    public IEnumerable<ThingSynchronized> Things
    {
        get { return m_Things; }
    }

    /// <summary>
    /// DBSaved things only; a WasSent thing still counts as local until the server response
    /// confirms it.
    /// </summary>
    public IEnumerable<ThingSynchronized> SynchThings
    {
        get { return m_Things.Where(t => t.SynchroState == ESendToServerState.DBSaved); }
    }

    public IEnumerable<ThingSynchronized> LocalThings
    {
        get { return m_Things.Where(t => t.SynchroState != ESendToServerState.DBSaved); }
    }

    public long LifeFundID { get { return m_LifeFundID; } }

    /// <summary>
    /// Called after construction, once funds are loaded, so the initial-lives check sees the stored
    /// balance. It also registers three console commands.
    /// </summary>
    public void Start()
    {
        CheckAddInitialLifeCount();
        ConsoleScript.Instance.AddCommandHandler("SendAllToServer", SendAllToServerByConsole);
        ConsoleScript.Instance.AddCommandHandler("AddFund", OnConsoleCommand_AddFund);
        ConsoleScript.Instance.AddCommandHandler("DumpHash", OnConsoleCommand_DumpHash);
    }

    /// <summary>
    /// Expects a difficulty name and a numeric subtype, for example "Easy 3". With fewer than two
    /// words it prints the list of valid difficulty names instead. Enum.Parse is case-sensitive,
    /// and byte.Parse throws on text or on values above 255.
    /// </summary>
    void OnConsoleCommand_DumpHash(string in_sConsoleText)
    {
        string[] parts = in_sConsoleText.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

        if (parts.Length < 2)
        {
            string difficultyNames = String.Join(" ", Enum.GetNames(typeof(ColorGlassesCommon.EGameDifficulty)));
            ConsoleScript.Instance.AddTextToHistoryWindow(string.Format("Arguments: GameDifficulty{{{0}}} GameType", difficultyNames));

            return;
        }

        ColorGlassesCommon.EGameDifficulty type;

        try
        {
            type = (ColorGlassesCommon.EGameDifficulty)Enum.Parse(typeof(ColorGlassesCommon.EGameDifficulty), parts[0]);
        }
        catch (Exception)
        {
            Debug.LogWarning("Wrong GameDifficulty value: " + parts[0]);
            return;
        }

        byte subType = byte.Parse(parts[1]);
        StringBuilder sb = new StringBuilder();
        sb.AppendLine(DateTime.Now.ToString("u", new CultureInfo("ru-RU")) + " " + type.ToString() + " " + subType.ToString() + ":");
        int i = 1;

        // Levels are numbered from 1 with two digits: the first level prints as "01 name", and the
        // tenth as "10 name".
        GameLogicScript.Instance.GetGameParams().ForEachGameParam(new SMenuType(subType, type), delegate(CLevelParams level) 
        {
            sb.AppendLine(string.Format("{0:d2} {1}", i, level.GetName()));
            i++;
        }
        );

        Debug.Log(sb.ToString());
    }

    /// <summary>
    /// The whole console text is parsed as one fund and added with reason Console. If that fund is
    /// loggable, this also sends a log request.
    /// </summary>
    void OnConsoleCommand_AddFund(string in_sConsoleText)
    {
        var Fund = CFundI.ParseFund(in_sConsoleText);
        ChangeFunds(new CFundsI(Fund), true, FundModReason.Console);
        ConsoleScript.Instance.AddTextToHistoryWindow("FundsChanged: " + m_FreshedFunds.GetFund().m_Funds.ToString());
    }

    /// <summary>
    /// Only funds whose IDs appear here get a per-change log request; currently that is the
    /// diamonds fund alone.
    /// </summary>
    private static readonly  long[] m_LoggableFunds = new[]{CFundI.ParseID(CGameParamsManager.DiamondsFundName)};

    public void ChangeFunds(CFundsI funds, bool add, FundModReason reason, string details = null)
    {
        // The change is applied before the log entry is built, so prevValue is the balance after
        // it less diff. Adding 5 to 10 logs prevValue 10 and diff +5.
        m_FreshedFunds.Change(funds, add);
        foreach (CFundI fund in funds.m_FundList)
        {
            if (Array.IndexOf(m_LoggableFunds, fund.m_ID) != -1)
            {
                // The sign follows add, so removing 3 logs a diff of -3 and adding 3 logs +3.
                int diff = add ? fund.GetCount() : -fund.GetCount();
                int prevValue = m_FreshedFunds.GetFund().m_Funds.GetFund(fund.GetID()).GetCount() - diff;
                FundChangedLogMessage logMsg = new FundChangedLogMessage(GetPlayerID(), fund.GetID(), diff, prevValue, reason, details);
                // One request is sent per loggable fund in the change, with no callback.
                ServerConnectorScript.Instance.SendRequest(logMsg, m_FundChangeLogAshx, null);
            }
        }

        // Even log-free changes schedule the delayed full send.
        CollectLocalValuesAndSendToServer();
    }

    /// <summary>
    /// Both static accessors return the saver held by GameLogicScript, not a field of this class.
    /// </summary>
    public static GameSaver GetInstance()
    {
        return GameLogicScript.Instance.GetScoreSaver();
    }

    public static GameSaver Instance
    {
        get { return GameLogicScript.Instance.GetScoreSaver(); }
    }

    public CTopLister GetTopLister()
    {
        return m_TopLister;
    }

    public long GetPlayerID()
    {
        return m_PlayerID;
    }

    /// <summary>
    /// Returns to a logged-out state. Level entries stay in the list with reset values, funds and
    /// things are emptied and their keys deleted, and in life mode the timer restarts from now.
    /// </summary>
    public void ClearAllScore()
    {
        m_PlayerID = -1;
        m_LevelSaves.ForEach(delegate(CLevelSave_Freshness l) { l.ClearLocalSave(); });
        m_FreshedFunds.ClearLocalSave();
        ClearLocalThings();
        SetLifeTime(DateTime.UtcNow);
    }

    void ClearLocalThings()
    {
        m_Things.Clear();
        CLocalSaver.DeleteKey(m_ThingsStoreKey);
    }


    /// <summary>
    /// Reads funds, then one save per level found in the game params, then things and the life
    /// timer. For each level, the current key is tried first and then each OldHashes key in order.
    /// The first old key that matches is re-saved under the current key and deleted, so a level
    /// migrates only once.
    /// </summary>
    public void LoadFromLocalSave()
    {
        m_FreshedFunds.LoadFromLocalSave();
        m_LevelSaves.Clear();

        GameLogicScript.Instance.GetGameParams().ForEachGameParam(delegate(CLevelParams gp)
        {
            var keyName = CLevelSave_Freshness.GetStringKeyForLocalSave(gp.m_CoreParams);

            if (ReadLevelSave(gp, keyName))
                return;

            if (gp.OldHashes == null)
                return;

            foreach (var oldHash in gp.OldHashes)
            {
                if (ReadLevelSave(gp, oldHash))
                {
                    // ReadLevelSave appends on success, so Last() is the entry that was just read.
                    m_LevelSaves.Last().SaveToLocal();
                    CLocalSaver.DeleteKey(oldHash);
                    return;
                }
            }
        });

        try
        {
            var tmpThings = ObjectSerializator.LoadFromBase64String<List<ThingSynchronized>>(CLocalSaver.GetString(m_ThingsStoreKey));

            if (tmpThings != null)
            {
                CGameParamsManager gameParams = GameLogicScript.Instance.GetGameParams();
                // Things whose description no longer exists in the game params are dropped. The
                // list is written back only when something was removed, so those items stay gone
                // on the next load.
                int removedCount = tmpThings.RemoveAll(thing => gameParams.GetThingDescription(thing.Name) == null);

                m_Things.AddRange(tmpThings);
                if (removedCount != 0)
                {
                    SaveThingsLocal();
                }
            }
        }
        catch (Exception)
        {
            var tmpOldThings = ObjectSerializator.LoadFromBase64String<List<Thing>>(CLocalSaver.GetString(m_ThingsStoreKey));

            if (tmpOldThings != null)
            {
                CGameParamsManager gameParams = GameLogicScript.Instance.GetGameParams();
                tmpOldThings.RemoveAll(thing => gameParams.GetThingDescription(thing.Name) == null);

                foreach (Thing thing in tmpOldThings)
                {
                    m_Things.Add(new ThingSynchronized(thing, ESendToServerState.NeedSend));
                }
                SaveThingsLocal();
            }
        }

        LoadLifeDecTime();
    }

    /// <summary>
    /// Returns false for a missing or empty value. Loaded entries are marked NeedSend, so local
    /// progress is offered to the server at the next sync.
    /// </summary>
    private bool ReadLevelSave(CLevelParams gp, string keyName)
    {
        string result = CLocalSaver.GetString(keyName);
        if (string.IsNullOrEmpty(result))
            return false;

        CLevelValue value = ObjectSerializator.LoadFromBase64String<CLevelValue>(result);
        m_LevelSaves.Add(new CLevelSave_Freshness(gp.m_CoreParams, value, ESendToServerState.NeedSend));
        return true;
    }

    /// <summary>
    /// Grants MaxLifeCount lives only when no Life fund entry exists at all; a zero-count entry is
    /// left as is. It changes the list directly rather than through Change, so nothing is saved,
    /// marked or logged here.
    /// </summary>
    private void CheckAddInitialLifeCount()
    {
        if (!IsLifeMode)
        {
            return;
        }

        if (m_FreshedFunds.GetFund().m_Funds.GetFund(m_LifeFundID) == null)
        {
            m_FreshedFunds.GetFund().m_Funds.Change(new CFundsI(new CFundI(m_LifeFundID, MaxLifeCount)), true);
        }
    }

    /// <summary>
    /// Rewrites the whole things list under the things key.
    /// </summary>
    void SaveThingsLocal()
    {
        CLocalSaver.SetString(m_ThingsStoreKey, ObjectSerializator.SaveToBase64String(m_Things));
    }

    /// <summary>
    /// Linear search by core params. When in_bCreate is set, a missing level gets an empty NeedSend
    /// entry that is added to the list but not yet saved locally.
    /// </summary>
    CLevelSave_Freshness GetResultByGameName(CLevelCoreParams in_CoreParams, bool in_bCreate)
    {
        var lsResult = m_LevelSaves.Find(l => l.IsEqualCoreParams(in_CoreParams));

        if (lsResult == null && in_bCreate)
        {
            lsResult = new CLevelSave_Freshness(in_CoreParams, new CLevelValue(), ESendToServerState.NeedSend);
            m_LevelSaves.Add(lsResult);
        }
        return lsResult;
    }

    /// <summary>
    /// A level with no entry reads as score 0 and not completed, and no entry is created for it.
    /// </summary>
    public CLevelValue GetPlayerLevelValue(CLevelCoreParams in_CoreParams)
    {
        var lsLocal = GetResultByGameName(in_CoreParams, false);
        return lsLocal != null ? lsLocal.GetLevelSave().m_Value : new CLevelValue(0, false);
    }

    public void SaveLevelComplete(CLevelCoreParams in_CoreParams)
    {
        var lsResult = GetResultByGameName(in_CoreParams, true);
        lsResult.SetComplete();
    }

    public bool IsLevelCompleted(CLevelCoreParams in_CoreParams)
    {
        var lsLocal = GetResultByGameName(in_CoreParams, false);
        if (lsLocal == null)
        {
            return false;
        }

        return lsLocal.IsCompleted();
    }

    /// <summary>
    /// Returns the max score reported by CLevelValue.SetScore. A local save and the NeedSend mark
    /// happen only when that call reports a change, and no server send is scheduled here.
    /// </summary>
    public long SetScore(CLevelCoreParams in_CoreParams, long in_Score)
    {
        var lsLocal = GetResultByGameName(in_CoreParams, true);
        return lsLocal.SetScore(in_Score);
    }

    public long GetScore(CLevelCoreParams in_CoreParams)
    {
        var lsLocal = GetResultByGameName(in_CoreParams, false);
        if (lsLocal == null)
        {
            return 0;
        }

        return lsLocal.GetScore();
    }

    /// <summary>
    /// Sums the stored score of every level entry, including entries created empty by
    /// GetResultByGameName.
    /// </summary>
    public long GetFullScore()
    {
        return m_LevelSaves.Sum(l => l.GetScore());
    }

    CFundI GetFund(long FundID)
    {
        return m_FreshedFunds.GetFund().m_Funds.GetFund(FundID);
    }

    /// <summary>
    /// Handles three cases: no local player, so the server's ID and data are adopted; a different
    /// ID, so only the merge dialog opens; or the same ID, so the two are merged. Afterwards it
    /// sends without the one-second delay when local data beat the server or when funds or things
    /// are still pending.
    /// </summary>
    public void OnNewSaveFromServer(CFullPlayerSave in_FullPlayerSave)
    {
        bool mustSaveYourSelf = false;

        if (GetPlayerID() == -1)         //С сервера пришли данные, а локальных нет или мы вышли из учётной записи
        {
            m_PlayerID = in_FullPlayerSave.m_PlayerID;
            m_FreshedFunds.Fresh(in_FullPlayerSave.m_FreshedFunds);
            mustSaveYourSelf = MergeOuterLevelSaves(in_FullPlayerSave.m_lstLevels);
            MergeThingsFromServer(in_FullPlayerSave.m_Things);
        }
        else
        {
            if (GetPlayerID() != in_FullPlayerSave.m_PlayerID) //С сервера пришли данные, но мы авторизованы под другим ИД
            {
                ShowDialog(in_FullPlayerSave);
            }
            else
            {
                m_FreshedFunds.Fresh(in_FullPlayerSave.m_FreshedFunds);
                mustSaveYourSelf = MergeOuterLevelSaves(in_FullPlayerSave.m_lstLevels);
                MergeThingsFromServer(in_FullPlayerSave.m_Things);
            }
        }

        mustSaveYourSelf = mustSaveYourSelf || m_FreshedFunds.IsNeedSendToDB() || IsNeedToSendThings();
        if (mustSaveYourSelf)
        {
            CollectLocalValuesAndSendToServerImpl();
        }
    }

    /// <summary>
    /// Only adds things whose Guid is not already local and never removes local ones. Added things
    /// are DBSaved and placed at the zero position.
    /// </summary>
    private void MergeThingsFromServer(List<Thing> things)
    {
        bool changed = false;
        foreach (Thing thing in things)
        {
            Thing dbThing = thing;
            if (!m_Things.Exists(localThing => localThing.Guid == dbThing.Guid))
            {
                HandleNewThing(Vector3.zero, new ThingSynchronized(dbThing, ESendToServerState.DBSaved));
                changed = true;
            }
        }

        if (changed)
        {
            SaveThingsLocal();
        }
    }

    private bool IsNeedToSendThings()
    {
        return m_Things.Exists(item => item.SynchroState == ESendToServerState.NeedSend);
    }

    /// <summary>
    /// Opens the shared modal panel with OK/Cancel buttons, where OK is labelled Merge.
    /// </summary>
    void ShowDialog(CFullPlayerSave in_FullPlayerSave)
    {
        var messageBox = ModalPanel2.Instance;
        messageBox.Text = "Need merge decision";
        messageBox.ButtonOKText = "Merge";
        messageBox.Buttons = ModalPanel2.EButton.OKCancel;
        messageBox.Open();
    }

    /// <summary>
    /// Server levels missing locally are added as DBSaved and saved to the device. Existing ones go
    /// through MergeValue, which returns true when the local value is better.
    /// </summary>
    private bool MergeOuterLevelSaves(List<CLevelSave> in_lstLevels)
    {
        bool localValueWasUpgraded = false;
        foreach (CLevelSave ls in in_lstLevels)
        {
            var existsLocal = m_LevelSaves.Find(hls => hls.IsEqualCoreParams(ls.m_CoreParams));

            if (existsLocal == null)
            {
                var newLocalValue = new CLevelSave_Freshness(ls.m_CoreParams, ls.m_Value, ESendToServerState.DBSaved);
                m_LevelSaves.Add(newLocalValue);
                newLocalValue.SaveToLocal();
            }
            else
            {
                // Any single level where local beats the server is enough to make the result true.
                if (existsLocal.MergeValue(ls.m_Value))
                    localValueWasUpgraded = true;
            }
        }
        // The count check includes entries added just above. For example, 5 local entries against
        // 3 sent by the server gives true.
        return localValueWasUpgraded || m_LevelSaves.Count > in_lstLevels.Count;  //необходимо добавить в БД
    }

    /// <summary>
    /// GameSaver is not a MonoBehaviour, so the coroutine runs on GameLogicScript. Each call starts
    /// its own delayed send, and a later one finds only what is still NeedSend.
    /// </summary>
    public void CollectLocalValuesAndSendToServer()
    {
        GameLogicScript.Instance.StartCoroutine(CollectLocalValuesAndSendToServerSR());
    }

    IEnumerator CollectLocalValuesAndSendToServerSR()
    {
        yield return new WaitForSeconds(1.0f);
        CollectLocalValuesAndSendToServerImpl();
    }

    /// <summary>
    /// Does nothing without a player ID or without network reachability. The pack number advances
    /// even when nothing ends up being sent.
    /// </summary>
    public void CollectLocalValuesAndSendToServerImpl()
    {
        if (GetPlayerID() == -1)
        {
            return;
        }

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }

        CFullPlayerSave Save = new CFullPlayerSave();

        Save.m_PlayerID = GetPlayerID();
        // The funds state stays NeedSend after sending; only Fresh or SetFundsFromDB reset it.
        // Funds therefore go with every batch until a server save refreshes them.
        if (m_FreshedFunds.IsNeedSendToDB())
        {
            Save.m_FreshedFunds = m_FreshedFunds.GetFund();
        }

        m_uiPackNumber++;
        m_LevelSaves.ForEach(delegate(CLevelSave_Freshness ls) 
        {
            if (ls.Freshness == ESendToServerState.NeedSend)
            {
                Save.m_lstLevels.Add(ls.GetLevelSave());
                ls.PackNumber = m_uiPackNumber;
                ls.Freshness = ESendToServerState.WasSent;
            }
        });

        foreach (ThingSynchronized item in m_Things)
        {
            if (item.SynchroState == ESendToServerState.NeedSend)
            {
                item.SynchroState = ESendToServerState.WasSent;
                item.PackNumber = m_uiPackNumber;
                Save.m_Things.Add(item);
            }
        }

        // A request is made only when the batch holds at least one level, a non-empty fund list or
        // a thing.
        if (Save.m_lstLevels.Count > 0 || !Save.m_FreshedFunds.m_Funds.IsEmpty() || Save.m_Things.Count != 0)
        {
            ServerConnectorScript.GetInstance().SendFullPlayerSave(Save, m_uiPackNumber);
        }
    }

    /// <summary>
    /// Items are matched on both WasSent and the pack number. A level re-marked NeedSend by a new
    /// score, or sent again in a later pack, is left alone. Failed items return to NeedSend for the
    /// next batch. Level freshness is never written to local storage, so only things are re-saved.
    /// </summary>
    public void OnFullPlayerSaveResponse(uint in_PackNumber, bool in_WasDelivered)
    {
        m_LevelSaves.ForEach(delegate(CLevelSave_Freshness ls)
        {
            if (ls.Freshness == ESendToServerState.WasSent && ls.PackNumber == in_PackNumber)
            {
                ls.Freshness = in_WasDelivered ? ESendToServerState.DBSaved : ESendToServerState.NeedSend;
            }
        });

        bool thingsChanged = false;
        foreach (ThingSynchronized item in m_Things)
        {
            if (item.SynchroState == ESendToServerState.WasSent && item.PackNumber == in_PackNumber)
            {
                item.SynchroState = in_WasDelivered ? ESendToServerState.DBSaved : ESendToServerState.NeedSend;
                thingsChanged = true;
            }
        }

        if (thingsChanged)
        {
            SaveThingsLocal();
        }
    }

    /// <summary>
    /// Unlike CollectLocalValuesAndSendToServerImpl, this sends every level whatever its state and
    /// skips the reachability check. It does not include things.
    /// </summary>
    public void SendAllToServerByConsole(string in_s)
    {
        if (GetPlayerID() == -1)
        {
            return;
        }

        CFullPlayerSave Save = new CFullPlayerSave();

        Save.m_PlayerID = GetPlayerID();
        if (m_FreshedFunds.IsNeedSendToDB())
        {
            Save.m_FreshedFunds = m_FreshedFunds.GetFund();
        }

        m_uiPackNumber++;
        m_LevelSaves.ForEach(delegate(CLevelSave_Freshness ls)
        {
            Save.m_lstLevels.Add(ls.GetLevelSave());
            ls.PackNumber = m_uiPackNumber;
            ls.Freshness = ESendToServerState.WasSent;
        });

        if (Save.m_lstLevels.Count > 0 || !Save.m_FreshedFunds.m_Funds.IsEmpty())
        {
            ServerConnectorScript.GetInstance().SendFullPlayerSave(Save, m_uiPackNumber);
        }

    }

    public bool IsIncludeFunds(CFundsI cFundsI, out CFundsI notEnoughFunds)
    {
        return Funds.IsInclude(cFundsI, out notEnoughFunds, false);
    }

    /// <summary>
    /// Outside life mode this returns 32767 (Int16.MaxValue), so life checks never run short.
    /// </summary>
    public int LifeCount
    {
        get
        {
            if (!IsLifeMode)
            {
                return Int16.MaxValue;
            }

            return GetFundCount(m_LifeFundID);
        }
    }

    /// <summary>
    /// The base comes from GameLogicScript plus the LifeExt fund count; a base of 5 with LifeExt 2
    /// gives 7.
    /// </summary>
    public int MaxLifeCount
    {
        get
        {
            if (!IsLifeMode)
            {
                return Int16.MaxValue;
            }
            return GameLogicScript.Instance.m_MaxLifeCount + GetFundCount(m_LifeExtID);
        }
    }

    /// <summary>
    /// A missing fund counts as 0.
    /// </summary>
    public int GetFundCount(long FundID)
    {
        var fund = GetFund(FundID);
        return fund != null ? fund.Count : 0;
    }

    /// <summary>
    /// Does nothing outside life mode; otherwise it stores the value and persists it.
    /// </summary>
    private void SetLifeTime(DateTime? value)
    {
        if (!IsLifeMode)
        {
            return;
        }
        m_LifeDecTime = value;
        SaveLifeDecTime();
    }

    /// <summary>
    /// Counts whole periods since m_LifeDecTime, so lifeRegenSeconds must be positive, because zero
    /// throws. With 300 and 700 seconds elapsed, that gives 2 periods. At 1 of 5 lives, the count
    /// goes to 3 and the timer moves forward 600 seconds, keeping 100 toward the next life. At 4 of
    /// 5, the count is capped at 5 and the timer stops.
    /// </summary>
    public void UpdateLifeRegeneration(int lifeRegenSeconds)
    {
        if (!m_LifeDecTime.HasValue)
        {
            return;
        }
        TimeSpan span = DateTime.UtcNow - m_LifeDecTime.Value;
        long regenPeriods = (long)span.TotalSeconds / lifeRegenSeconds;
        if (regenPeriods > 0)
        {
            int newLifeCount = Math.Min(MaxLifeCount, LifeCount + (int)regenPeriods);
            if (newLifeCount != MaxLifeCount) //не полное регенеривание
            {
                m_LifeDecTime = m_LifeDecTime.Value.AddSeconds(lifeRegenSeconds * regenPeriods);
            }
            IncLife((int)regenPeriods, FundModReason.Regened);
            // Saves the timer moved above, so the time already waited toward the next life is kept.
            SetLifeTime(LifeCount >= MaxLifeCount ? (DateTime?)null : m_LifeDecTime);
        }


    }

    /// <summary>
    /// Requires a running timer, since m_LifeDecTime.Value throws when it is null. With 300-second
    /// periods and 120 seconds elapsed this returns 180 seconds; an overdue life returns zero.
    /// </summary>
    public TimeSpan GetWaitTimeToLife()
    {
        TimeSpan span = new TimeSpan(0, 0, GameLogicScript.Instance.m_LifeRegenSeconds).Subtract(DateTime.UtcNow - m_LifeDecTime.Value);
        if (span.Ticks > 0)
        {
            return span;
        }
        return TimeSpan.Zero;
    }

    /// <summary>
    /// A null timer is stored as an empty string, which LoadLifeDecTime reads as no timer.
    /// </summary>
    private void SaveLifeDecTime()
    {
        if (!IsLifeMode)
        {
            return;
        }

        string value = m_LifeDecTime.HasValue ? ObjectSerializator.SaveToBase64String(m_LifeDecTime.Value) : string.Empty;
        CLocalSaver.SetString(m_LifeTimeStoreKey, value);
    }

    /// <summary>
    /// Unreadable data is logged and ignored. If no timer exists and lives are below max, a
    /// countdown starts from now.
    /// </summary>
    private void LoadLifeDecTime()
    {
        if (!IsLifeMode)
        {
            return;
        }

        string sValue = CLocalSaver.GetString(m_LifeTimeStoreKey);
        if (!String.IsNullOrEmpty(sValue))
        {
            try
            {
                m_LifeDecTime = ObjectSerializator.LoadFromBase64String<DateTime>(sValue);
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }

        if (!m_LifeDecTime.HasValue && LifeCount < MaxLifeCount)
        {
            SetLifeTime(DateTime.UtcNow);
        }
    }

    /// <summary>
    /// Removes one life through ChangeFunds, so the change is saved and sent. A new countdown
    /// starts only if none is running, so an existing one keeps its progress.
    /// </summary>
    public void DecLife()
    {
        if (!IsLifeMode)
        {
            return;
        }

        ChangeFunds(new CFundsI(new CFundI(m_LifeFundID, 1)), false, FundModReason.LevelLife);
        if (!m_LifeDecTime.HasValue && LifeCount < MaxLifeCount)
        {
            SetLifeTime(DateTime.UtcNow);
        }
    }

    /// <summary>
    /// The amount added is capped at MaxLifeCount: adding 3 at 4 of 5 adds only 1, and at 5 of 5
    /// nothing happens. The UI event is skipped for LevelLife, and the timer is cleared once lives
    /// are full.
    /// </summary>
    public void IncLife(int count = 1, FundModReason reason = FundModReason.LevelLife)
    {
        if (!IsLifeMode)
        {
            return;
        }
        int currentLifeCount = LifeCount;
        int newCount = Math.Min(MaxLifeCount, currentLifeCount + count);
        if (newCount == currentLifeCount)
        {
            return;
        }
        int deltaLifeCount = newCount - currentLifeCount;
        CFundsI funds = new CFundsI(new CFundI(m_LifeFundID, deltaLifeCount));
        ChangeFunds(funds, true, reason);
        if (reason != FundModReason.LevelLife)
        {
            RaiseFundsChangedUI(funds, true);
        }
        if (LifeCount >= MaxLifeCount && m_LifeDecTime != null)
        {
            SetLifeTime(null);
        }
    }

    /// <summary>
    /// Max over a nullable selector skips non-matching items. It returns null, and so 0, when no
    /// thing has this name.
    /// </summary>
    public int GetMaxThingLevel(string name)
    {
        var res = m_Things.Max(item => item.Name == name ? item.Level : (int?)null);
        return res.HasValue ? res.Value : 0;
    }

    /// <summary>
    /// Only a strictly higher level of the same name counts; an equal level does not.
    /// </summary>
    public bool IsSupersededThing(ThingReference thingRef)
    {
        return m_Things.Exists(item => item.Name == thingRef.Name && item.Level > thingRef.Level);
    }

    public bool ThingExists(ThingReference thingRef)
    {
        return m_Things.Exists(item => item.Reference.Equals(thingRef));
    }

    internal void OnApplicationQuit()
    {
    }

    /// <summary>
    /// Waits one frame so that every request made within that frame shares one Flush. The handle is
    /// then cleared so the next request schedules a new flush.
    /// </summary>
    private static IEnumerator FlushCoroutine()
    {
        yield return null;
        CLocalSaver.Flush();
        m_FlushCoroutine = null;
    }

    internal static void FlushRequest()
    {
        if (m_FlushCoroutine == null)
        {
            GameLogicScript.Instance.StartCoroutine(m_FlushCoroutine = FlushCoroutine());
        }
    }

    /// <summary>
    /// Lives are limited only in the web player or in ad mode.
    /// </summary>
    public static bool IsLifeMode
    {
        get { return Application.isWebPlayer || AdsManager.IsAdMode; }
    }

    /// <summary>
    /// Pairs the funds with one send state for the whole set, which starts as DBSaved.
    /// </summary>
    class CFreshedFunds_SendState
    {
        private CFreshedFunds m_FreshedFunds = new CFreshedFunds();
        private ESendToServerState m_SendFundToServerState = ESendToServerState.DBSaved;

        /// <summary>
        /// Replaces the funds outright and marks them as matching the server.
        /// </summary>
        public void SetFundsFromDB(CFreshedFunds in_NewFunds)
        {
            m_FreshedFunds = in_NewFunds;
            SaveFundsToLocal();
            m_SendFundToServerState = ESendToServerState.DBSaved;
            RaiseFundsChanged();
        }

        public void LoadFromLocalSave()
        {
            string sValue = CLocalSaver.GetString(m_FundsStoreKey);
            if (!String.IsNullOrEmpty(sValue))
            {
                // Funds loaded from the device are marked NeedSend because the server may not hold
                // them yet.
                m_FreshedFunds = ObjectSerializator.LoadFromBase64String<CFreshedFunds>(sValue);
                // Like the levels read from the device, sent at the next sync; the server merge
                // settles them.
                m_SendFundToServerState = ESendToServerState.NeedSend;
            }
            RaiseFundsChanged();
        }

        private void SaveFundsToLocal()
        {
            var toSaveText = ObjectSerializator.SaveToBase64String(m_FreshedFunds);
            CLocalSaver.SetString(m_FundsStoreKey, toSaveText);
        }

        /// <summary>
        /// The local funds are saved, marked DBSaved and announced only when CFreshedFunds.Fresh
        /// reports a change; otherwise the send state is left as it was.
        /// </summary>
        public bool Fresh(CFreshedFunds in_Funds)
        {
            if (m_FreshedFunds.Fresh(in_Funds))
            {
                m_SendFundToServerState = ESendToServerState.DBSaved;
                SaveFundsToLocal();
                RaiseFundsChanged();
                return true;
            }
            return false;
        }

        public bool IsNeedSendToDB()
        {
            return m_SendFundToServerState == ESendToServerState.NeedSend;
        }

        public CFreshedFunds GetFund()
        {
            return m_FreshedFunds;
        }

        /// <summary>
        /// Modify, mark, persist, then notify, so handlers already see the new balance.
        /// </summary>
        public void Change(CFundsI fundsI, bool add)
        {
            m_FreshedFunds.Change(fundsI, add);
            m_SendFundToServerState = ESendToServerState.NeedSend;
            SaveFundsToLocal();
            RaiseFundsChanged();
        }

        /// <summary>
        /// The nested class holds no outer reference, so the event goes through the global
        /// Instance. The null check skips it when no saver is available.
        /// </summary>
        private static void RaiseFundsChanged()
        {
            if (Instance != null && Instance.OnFundsChanged != null)
            {
                Instance.OnFundsChanged();
            }
        }

        /// <summary>
        /// Empties the funds and sets the fresh date to DateTime.MinValue. The send state is not
        /// changed.
        /// </summary>
        public void ClearLocalSave()
        {
            m_FreshedFunds.m_Funds.Clear();
            m_FreshedFunds.m_FundFreshDate = DateTime.MinValue;

            CLocalSaver.DeleteKey(m_FundsStoreKey);
            RaiseFundsChanged();
        }
    }

    /// <summary>
    /// A level save with its send state and batch number. SaveToLocal writes only the value, so
    /// freshness and the pack number live in memory only.
    /// </summary>
    class CLevelSave_Freshness
    {
        readonly CLevelSave m_Save;

        public CLevelSave_Freshness(CLevelCoreParams in_CoreParams, CLevelValue in_Value, ESendToServerState in_Freshness)
        {
            m_Save = new CLevelSave(in_CoreParams, in_Value);
            Freshness = in_Freshness;
        }

        public ESendToServerState Freshness { get; set; }
        public uint PackNumber { get; set; }

        /// <summary>
        /// Returns a new CLevelSave built from the held one rather than the held object itself.
        /// </summary>
        public CLevelSave GetLevelSave()
        {
            return new CLevelSave(m_Save);
        }

        /// <summary>
        /// The key is the serialized core params, so each distinct set of core params gets its own
        /// storage key.
        /// </summary>
        public static string GetStringKeyForLocalSave(CLevelCoreParams in_LevelParams)
        {
            return ObjectSerializator.SaveToBase64String(in_LevelParams);
        }

        public void ClearLocalSave()
        {
            m_Save.m_Value.Reset();
            string keyName = GetStringKeyForLocalSave(m_Save.m_CoreParams);
            CLocalSaver.DeleteKey(keyName);
        }

        public bool IsEqualCoreParams(CLevelCoreParams in_CoreParams)
        {
            return m_Save.m_CoreParams == in_CoreParams;
        }

        public void SaveToLocal()
        {
            string keyName = GetStringKeyForLocalSave(m_Save.m_CoreParams);
            string value = ObjectSerializator.SaveToBase64String(m_Save.m_Value);

            CLocalSaver.SetString(keyName, value);
        }

        /// <summary>
        /// Saves and marks the level only when SetCompleted reports a change, so completing it
        /// again is a no-op.
        /// </summary>
        public void SetComplete()
        {
            if (!m_Save.m_Value.SetCompleted())
            {
                return;
            }

            SaveToLocal();
            Freshness = ESendToServerState.NeedSend;
        }

        public long SetScore(long in_Score)
        {
            long maxScore;
            var res = m_Save.m_Value.SetScore(in_Score, out maxScore);
            if (!res)
            {
                return maxScore;
            }

            Freshness = ESendToServerState.NeedSend;
            SaveToLocal();
            return maxScore;
        }

        /// <summary>
        /// Three outcomes. If the server value improves on the local one, it is taken, saved and
        /// marked DBSaved, returning false. If it differs but does not improve, the local value is
        /// better, so the level is marked NeedSend and the method returns true. If the two are
        /// equal, the level is marked DBSaved and the method returns false.
        /// </summary>
        public bool MergeValue(CLevelValue in_Value)
        {
            if (!in_Value.IsImproved(m_Save.m_Value))
            {
                if (in_Value != m_Save.m_Value)
                {
                    Freshness = ESendToServerState.NeedSend;
                    return true;
                }
                Freshness = ESendToServerState.DBSaved;
                return false;
            }

            m_Save.m_Value = in_Value;
            Freshness = ESendToServerState.DBSaved;
            SaveToLocal();
            return false;
        }

        public bool IsCompleted()
        {
            return m_Save.m_Value.Completed;
        }

        public long GetScore()
        {
            return m_Save.m_Value.Score;
        }
    }
}
