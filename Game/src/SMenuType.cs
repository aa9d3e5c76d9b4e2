/*
 * Describes a menu entry as a game type byte paired with a difficulty. From that pair it looks up
 * the menu group, builds localization keys and sorting prefixes, and compares entries by both
 * fields.
 */
using ColorGlassesCommon;
using System.Globalization;
using UnityEngine;

public struct SMenuType
{
    public readonly byte GameType;
    public readonly EGameDifficulty Difficulty;

    public SMenuType(byte in_GameType, EGameDifficulty in_Difficulty)
    {
        GameType = in_GameType;
        Difficulty = in_Difficulty;
    }

    public int GetMenuGroup()
    {
        return CLevelCoreParams.GetMenuGroup(GameType, Difficulty);
    }

    public string GetMenuLocalizationPart()
    {
        // Formats the difficulty by its enum name, so game type 3 gives "3_" followed by that
        // name; both localized getters wrap this part.
        return string.Format("{0}_{1}", GameType, Difficulty);
    }

    public string GetMenuSortingPrefix()
    {
        // The invariant culture keeps the difficulty digits independent of the device locale.
        return NGUISupport.NumToStringForGrid(GameType) + ((int)Difficulty).ToString(CultureInfo.InvariantCulture);
    }

    public string GetLocalizedGameName()
    {
        return Localization.Get("GameGroup_" + GetMenuLocalizationPart() + "_BtnCaption");
    }

    public string GetLocalizedGameDescr()
    {
        return Localization.Get("GameGroup_" + GetMenuLocalizationPart() + "_Descr");
    }

    public override bool Equals(object other)
    {
        if (other is SMenuType)
        {
            return this == (SMenuType)other;
        }
        
        return false;
    }

    public override int GetHashCode()
    {
        // Equal pairs always hash equally, which matches the equality operators; for example, type
        // 3 with difficulty 2 gives 5 << 8 = 1280.
        return (GameType + (int)Difficulty) << 8;
    }

    public static bool operator ==(SMenuType some, SMenuType another)
    {
        bool eqGameTypes = some.GameType == another.GameType;
        bool eqDifficulties = some.Difficulty == another.Difficulty;

        return eqGameTypes && eqDifficulties;
    }

    public static bool operator !=(SMenuType some, SMenuType other)
    {
        bool diffGameTypes = some.GameType != other.GameType;
        bool diffDifficulties = some.Difficulty != other.Difficulty;

        return diffGameTypes || diffDifficulties;
    }
}
