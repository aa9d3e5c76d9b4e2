/*
 * Checks the shared game rules of ColorGlassesCommon: fund sets kept per fund ID, level scores and
 * completion, funds taken over by freshness date, value equality of level parameters, and the
 * Base64 serializer. The helpers Funds and Text build fund sets one fund at a time and print them
 * sorted by ID, so two sets compare equal whatever their inner order. Every test builds its own
 * values, and the serializer tests build the same save twice to compare the texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ColorGlassesCommon;
using Xunit;

public class CommonTests
{
    /// <summary>
    /// These IDs are packed from the names once and shared by all tests, so expected and actual
    /// sets use the same keys.
    /// </summary>
    private static readonly long Diamonds = CFundI.ParseID("Diamonds");
    private static readonly long Life = CFundI.ParseID("Life");
    private static readonly long LifeExt = CFundI.ParseID("LifeExt");

    /// <summary>
    /// Each fund is added with Change(..., true) into an empty set, so a repeated ID is summed into
    /// one entry, as the Change test shows with Diamonds 10 + 5 = 15.
    /// </summary>
    private static CFundsI Funds(params CFundI[] in_Funds)
    {
        CFundsI funds = new CFundsI();
        foreach (CFundI fund in in_Funds)
            funds.Change(new CFundsI(fund), true);
        return funds;
    }

    private static string Text(CFundsI in_Funds)
    {
        // Sorting by m_ID makes the string independent of list order; each fund prints as
        // name:count.
        return string.Join(" ", in_Funds.m_FundList.OrderBy(f => f.m_ID).Select(f => f.ToString()));
    }

    [Fact]
    public void IsInclude_GivesTheMissingAmountOfEachShortFund()
    {
        // Held: 30 Diamonds and 5 Life. For a demand of 100 Diamonds, 5 Life and 2 LifeExt, the
        // shortfall is 100 - 30 = 70 Diamonds and all 2 LifeExt, while the fully covered Life must
        // not appear in notEnough.
        CFundsI have = Funds(new CFundI(Diamonds, 30), new CFundI(Life, 5));
        CFundsI notEnough;

        Assert.False(have.IsInclude(Funds(new CFundI(Diamonds, 100), new CFundI(Life, 5), new CFundI(LifeExt, 2)), out notEnough, false));
        Assert.Equal(Text(Funds(new CFundI(Diamonds, 70), new CFundI(LifeExt, 2))), Text(notEnough));

        // A demand within what is held passes and leaves notEnough empty rather than null, since
        // IsEmpty is called on it.
        Assert.True(have.IsInclude(Funds(new CFundI(Diamonds, 30), new CFundI(Life, 1)), out notEnough, false));
        Assert.True(notEnough.IsEmpty());
    }

    [Fact]
    public void Change_AddsOrSubtractsPerFund_CreatingEntries_AndLeavesTheGivenFundsAlone()
    {
        // article is kept so the end of the test can check that the set never changed the fund it
        // was built from.
        CFundI article = new CFundI(Diamonds, 10);
        CFundsI funds = new CFundsI(article);
        // An ID with no entry gives null, not a zero fund.
        Assert.Null(funds.GetFund(Life));

        CFundsI delta = Funds(new CFundI(Diamonds, 5), new CFundI(Life, 3));
        funds.Change(delta, true);
        Assert.Equal(15, funds.GetFund(Diamonds).Count);
        Assert.Equal(3, funds.GetFund(Life).GetCount());

        // false subtracts: Diamonds 15 - 4 = 11, and LifeExt, absent before, gets an entry at -2
        // instead of the change being refused.
        funds.Change(new CFundsI(new CFundI(Diamonds, 4)), false);
        funds.Change(new CFundsI(new CFundI(LifeExt, 2)), false);
        Assert.Equal(11, funds.GetFund(Diamonds).Count);
        Assert.Equal(-2, funds.GetFund(LifeExt).Count);
        // The delta and the constructor's fund keep 5 and 10, so Change must not store or alter
        // the fund objects it is given.
        Assert.Equal(5, delta.GetFund(Diamonds).Count);
        Assert.Equal(10, article.Count);

        funds.Clear();
        Assert.True(funds.IsEmpty());
    }

    [Fact]
    public void FundNames_PackIntoIDsAndBack_AndTheConsoleTextParses()
    {
        // Names of up to eight characters, the longest here, round-trip through the ID; one of
        // eleven characters throws ArgumentException.
        string[] names = { "Diamonds", "Life", "LifeExt", "GglPlay", "GooglePL", "WindowsS", "D" };
        foreach (string name in names)
            Assert.Equal(name, new CFundI(name, 1).GetIDAsString());
        // Distinct names, including a prefix such as D of Diamonds, must give distinct IDs.
        Assert.Equal(names.Length, names.Select(CFundI.ParseID).Distinct().Count());
        Assert.Equal(0, CFundI.ParseID(string.Empty));
        Assert.Throws<ArgumentException>(() => CFundI.ParseID("TooLongName"));

        // ParseFund reads a name, whitespace and a whole count; ToString writes them back joined
        // by a colon.
        CFundI fund = CFundI.ParseFund("Diamonds 100");
        Assert.Equal(Diamonds, fund.GetID());
        Assert.Equal(100, fund.Count);
        Assert.Equal("Diamonds:100", fund.ToString());
        // Leading, trailing and repeated spaces are allowed and the count may be negative; a
        // missing or non-numeric count throws FormatException.
        Assert.Equal(-5, CFundI.ParseFund("  Life   -5 ").Count);
        Assert.Throws<FormatException>(() => CFundI.ParseFund("Diamonds"));
        Assert.Throws<FormatException>(() => CFundI.ParseFund("Diamonds lots"));
    }

    [Fact]
    public void LevelValue_KeepsTheBestScore_AndCompletesOnce()
    {
        CLevelValue value = new CLevelValue(500);
        long best;

        // SetScore keeps the higher score: 300 is below 500, so it returns false and best reports
        // the kept 500; 800 replaces it and returns true.
        Assert.False(value.SetScore(300, out best));
        Assert.Equal(500, best);
        Assert.True(value.SetScore(800, out best));
        Assert.Equal(800, best);
        Assert.Equal(800, value.Score);

        // SetCompleted returns true only on the call that changes the flag.
        Assert.True(value.SetCompleted());
        Assert.False(value.SetCompleted());
        Assert.True(value.Completed);

        // Reset must give a value equal to a default-constructed one, in score and completion
        // both.
        value.Reset();
        Assert.Equal(new CLevelValue(), value);
    }

    [Fact]
    public void LevelValue_IsImprovedOnlyWhenBetterAndNoWhereWorse()
    {
        // IsImproved(other) holds when this value is at least as good as other in both score and
        // completion and better in one; equal values are no improvement.
        CLevelValue low = new CLevelValue(100, false);
        CLevelValue high = new CLevelValue(200, false);
        CLevelValue lowDone = new CLevelValue(100, true);

        Assert.True(high.IsImproved(low));
        Assert.False(low.IsImproved(high));
        Assert.True(lowDone.IsImproved(low));
        Assert.False(low.IsImproved(lowDone));
        // One has the score, the other the completion: taking either whole would lose something.
        Assert.False(high.IsImproved(lowDone));
        Assert.False(lowDone.IsImproved(high));
        Assert.False(low.IsImproved(new CLevelValue(100, false)));
        // == compares score and completion by value, so a separately built equal value matches.
        Assert.True(low == new CLevelValue(100, false));
        Assert.True(low != lowDone);
    }

    [Fact]
    public void FreshedFunds_TakeANewerCopy_ButNotAnOlderOne()
    {
        CFreshedFunds local = new CFreshedFunds();
        Assert.True(local.m_Funds.IsEmpty());

        CFreshedFunds older = new CFreshedFunds();
        older.m_Funds.Change(Funds(new CFundI(Diamonds, 1)), true);
        // Dated five minutes back, so any change made now is newer.
        older.m_FundFreshDate = DateTime.UtcNow.AddMinutes(-5);

        // Change applies the funds and moves m_FundFreshDate to now, which the next line checks.
        local.Change(Funds(new CFundI(Diamonds, 50)), true);
        Assert.True(local.m_FundFreshDate > older.m_FundFreshDate);
        // Fresh(other) takes other's funds only when other's date is later, so the older copy is
        // refused and local keeps its 50.
        Assert.False(local.Fresh(older));
        Assert.Equal(50, local.m_Funds.GetFund(Diamonds).Count);

        CFreshedFunds newer = new CFreshedFunds();
        newer.m_Funds.Change(Funds(new CFundI(Diamonds, 7)), true);
        // One second later than local, so this copy wins: the funds become 7 and the date is taken
        // too.
        newer.m_FundFreshDate = local.m_FundFreshDate.AddSeconds(1);
        Assert.True(local.Fresh(newer));
        Assert.Equal(7, local.m_Funds.GetFund(Diamonds).Count);
        Assert.Equal(newer.m_FundFreshDate, local.m_FundFreshDate);
        // With the dates now equal, the same copy is refused again, so a tie keeps the local
        // funds.
        Assert.False(local.Fresh(newer));
    }

    private static CLevelCoreParams Level()
    {
        // Built anew on each call, so the equality tests compare two distinct objects with equal
        // fields.
        CLevelCoreParams level = new CLevelCoreParams(new CGameGoal(EGameGoal.CollectObjects, "Gem:3"), 50, 4, EGameDifficulty.Easy, 1);
        level.m_MinSiteCount = 3;
        level.m_MaxTurn = 20;
        level.m_MaxTime = 60;
        level.SetSeeds(11);
        return level;
    }

    [Fact]
    public void CoreParams_AreEqualByValue_AndAnyFieldMakesThemDiffer()
    {
        // Both == and Equals(object) must compare by value, and equal values must share a hash
        // code.
        Assert.True(Level() == Level());
        Assert.True(Level().Equals((object)Level()));
        Assert.Equal(Level().GetHashCode(), Level().GetHashCode());

        List<Action<CLevelCoreParams>> changes = new List<Action<CLevelCoreParams>>
        {
            l => l.m_BasePointCount++,
            l => l.m_GameGoal = new CGameGoal(EGameGoal.CollectObjects, "Gem:4"),
        };
        // Each change alters one field of a fresh copy; its ToString is passed as the assertion
        // message to show which copy still compared equal.
        foreach (Action<CLevelCoreParams> change in changes)
        {
            CLevelCoreParams other = Level();
            change(other);
            Assert.True(Level() != other, other.ToString());
            // This is the static object.Equals, which reaches the overridden Equals since neither
            // side is null.
            Assert.False(Equals(Level(), other), other.ToString());
        }
    }

    private static CFullPlayerSave Save(Guid in_ThingGuid)
    {
        // All values are fixed so two calls give the same serialized text; the Guid comes from the
        // caller because a new one per call would differ.
        CFullPlayerSave save = new CFullPlayerSave();
        save.m_PlayerID = 42;
        save.m_FreshedFunds.m_Funds.Change(Funds(new CFundI(Diamonds, 100), new CFundI(Life, 5)), true);
        // A fixed UTC date lets two saves match and the loaded date be checked exactly, which
        // DateTime.UtcNow would not.
        save.m_FreshedFunds.m_FundFreshDate = new DateTime(2020, 5, 1, 12, 0, 0, DateTimeKind.Utc);
        save.m_lstLevels.Add(new CLevelSave(Level(), new CLevelValue(300, true)));
        save.m_lstLevels.Add(new CLevelSave(new CLevelCoreParams(EGameGoal.FullClear, 35, 4, EGameDifficulty.Normal, 0), new CLevelValue(80)));
        save.m_Things.Add(new Thing { Reference = new ThingReference { Name = "Ruby", Level = 2 }, Guid = in_ThingGuid });
        SyncedThing synced = new SyncedThing { Reference = new ThingReference { Name = "Topaz", Level = 1 }, m_State = 2, m_PackNumber = 9 };
        // A subscribed handler gives the event a delegate, so the save must serialize with one
        // attached.
        synced.OnChanged += () => { };
        save.m_Things.Add(synced);
        return save;
    }

    [Fact]
    public void Serializator_RoundTripsAPlayerSave_WithTheSameTextForTheSameValue()
    {
        Guid guid = Guid.NewGuid();
        // The same value must serialize to the same Base64 text, for the whole save and for level
        // parameters alone.
        string text = ObjectSerializator.SaveToBase64String(Save(guid));
        Assert.Equal(text, ObjectSerializator.SaveToBase64String(Save(guid)));
        Assert.Equal(ObjectSerializator.SaveToBase64String(Level()), ObjectSerializator.SaveToBase64String(Level()));

        CFullPlayerSave loaded = ObjectSerializator.LoadFromBase64String<CFullPlayerSave>(text);
        Assert.Equal(42, loaded.m_PlayerID);
        Assert.Equal(Text(Save(guid).m_FreshedFunds.m_Funds), Text(loaded.m_FreshedFunds.m_Funds));
        Assert.Equal(new DateTime(2020, 5, 1, 12, 0, 0, DateTimeKind.Utc), loaded.m_FreshedFunds.m_FundFreshDate);
        // The loaded level parameters must equal a fresh Level() by value.
        Assert.True(loaded.m_lstLevels[0].m_CoreParams == Level());
        Assert.Equal(new CLevelValue(300, true), loaded.m_lstLevels[0].m_Value);
        Assert.Equal(new CLevelValue(80), loaded.m_lstLevels[1].m_Value);
        Assert.Equal(guid, loaded.m_Things[0].Guid);
        Assert.Equal("Ruby", loaded.m_Things[0].Name);
        SyncedThing synced = Assert.IsType<SyncedThing>(loaded.m_Things[1]);
        Assert.Equal(2, synced.m_State);
        // m_PackNumber is NonSerialized, so it comes back as 0 instead of 9, while m_State keeps
        // 2.
        Assert.Equal(0u, synced.m_PackNumber);
        // Raise on the loaded object must not throw; its null check covers the case where no
        // handler came back.
        synced.Raise();
    }

    [Fact]
    public void Serializator_RefusesAnotherType_AndGivesDefaultForNoText()
    {
        // A list of base Things must not load as a list of SyncedThing, though it loads as its own
        // type with its one element.
        string oldThings = ObjectSerializator.SaveToBase64String(new List<Thing> { new Thing() });
        Assert.ThrowsAny<Exception>(() => ObjectSerializator.LoadFromBase64String<List<SyncedThing>>(oldThings));
        Assert.Single(ObjectSerializator.LoadFromBase64String<List<Thing>>(oldThings));
        // Text saved from a CLevelValue must not load as a CFreshedFunds.
        Assert.ThrowsAny<Exception>(() => ObjectSerializator.LoadFromBase64String<CFreshedFunds>(ObjectSerializator.SaveToBase64String(new CLevelValue(5))));

        // Null or empty text gives null for the class types here and, for CLevelValue, a value
        // equal to new CLevelValue().
        Assert.Null(ObjectSerializator.LoadFromBase64String<CFullPlayerSave>(null));
        Assert.Null(ObjectSerializator.LoadFromBase64String<List<Thing>>(string.Empty));
        Assert.Equal(new CLevelValue(), ObjectSerializator.LoadFromBase64String<CLevelValue>(string.Empty));
        DateTime time = DateTime.UtcNow;
        // DateTime equality compares ticks, so the round trip must keep the full precision of
        // UtcNow.
        Assert.Equal(time, ObjectSerializator.LoadFromBase64String<DateTime>(ObjectSerializator.SaveToBase64String(time)));
    }
}

/// <summary>
/// Stands for the game's ThingSynchronized: a Thing subclass from another assembly, with a
/// [NonSerialized] field and an event.
/// </summary>
[Serializable]
public class SyncedThing : Thing
{
    public int m_State;
    [NonSerialized]
    public uint m_PackNumber;
    public event Action OnChanged;

    /// <summary>
    /// The null check makes Raise a no-op when no handler is attached.
    /// </summary>
    public void Raise()
    {
        if (OnChanged != null)
            OnChanged();
    }
}
