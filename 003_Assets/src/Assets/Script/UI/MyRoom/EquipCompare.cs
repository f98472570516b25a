/*
 * Comparers for sorting EquipmentInfo lists, one per order type, each ascending or descending
 * according to m_Desc. Every override except EquipComparePower puts non-fragments before fragments
 * and orders two fragments by rarity alone. Those same overrides break ties between non-fragments
 * by ascending ID, whatever the direction. Type and Name report the order type and its localized
 * label for the chosen direction.
 */
using System.Collections;
using System.Collections.Generic;

public abstract class EquipCompare : IComparer<EquipmentInfo>
{
    /// <summary>
    /// True puts high values first and false puts low values first; the ID tie-break ignores it.
    /// </summary>
    protected bool m_Desc;

    public abstract string Name { get; }
    public abstract EquipOrderType Type { get; }

    public EquipCompare(bool desc)
    {
        m_Desc = desc;
    }

    /// <summary>
    /// The base result treats every pair as equal.
    /// </summary>
    public virtual int Compare(EquipmentInfo obj1, EquipmentInfo obj2)
    {
        return 0;
    }
}

public class EquipCompareRare : EquipCompare
{
    public EquipCompareRare(bool desc)
        : base(desc)
    {
    }

    public override EquipOrderType Type
    {
        get
        {
            // Picks the High or Low variant of the order type from m_Desc, and Name does the same
            // for the label.
            return m_Desc ? EquipOrderType.RarityHigh : EquipOrderType.RarityLow;
        }
    }

    public override string Name
    {
        get
        {
            return m_Desc ? StringLoc.Loc("RarityHigh") : StringLoc.Loc("RarityLow");
        }
    }

    /// <summary>
    /// Descending example: rarities 3 and 5 give 5.CompareTo(3) &gt; 0, so the rarity-5 item comes
    /// first. When a fragment meets a non-fragment, the result is 1 if obj1 is the fragment, which
    /// sends it after.
    /// </summary>
    public override int Compare(EquipmentInfo obj1, EquipmentInfo obj2)
    {
        if (obj1.IsFragment && obj2.IsFragment)
        {
            return m_Desc ? obj2.Data.Rarity.CompareTo(obj1.Data.Rarity) : obj1.Data.Rarity.CompareTo(obj2.Data.Rarity);
        }
        else if (obj1.IsFragment != obj2.IsFragment)
        {
            return obj1.IsFragment ? 1 : -1;
        }

        // 同じ場合はIDのソート
        return obj1.Data.Rarity == obj2.Data.Rarity ? obj1.ID.CompareTo(obj2.ID) : (m_Desc ? obj2.Data.Rarity.CompareTo(obj1.Data.Rarity) : obj1.Data.Rarity.CompareTo(obj2.Data.Rarity));
    }
}

public class EquipCompareLevel : EquipCompare
{
    public EquipCompareLevel(bool desc)
        : base(desc)
    {
    }

    public override EquipOrderType Type
    {
        get
        {
            return m_Desc ? EquipOrderType.LevelHigh : EquipOrderType.LevelLow;
        }
    }

    public override string Name
    {
        get
        {
            return m_Desc ? StringLoc.Loc("LevelHigh") : StringLoc.Loc("LevelLow");
        }
    }

    /// <summary>
    /// Non-fragments sort by Level, then by Rarity in the same direction, then by ascending ID.
    /// </summary>
    public override int Compare(EquipmentInfo obj1, EquipmentInfo obj2)
    {
        if (obj1.IsFragment && obj2.IsFragment)
        {
            return m_Desc ? obj2.Data.Rarity.CompareTo(obj1.Data.Rarity) : obj1.Data.Rarity.CompareTo(obj2.Data.Rarity);
        }
        else if (obj1.IsFragment != obj2.IsFragment)
        {
            return obj1.IsFragment ? 1 : -1;
        }

        // レベルが同じならレアリティ
        if (obj1.Data.Level == obj2.Data.Level)
        {
            return obj1.Data.Rarity == obj2.Data.Rarity ? obj1.ID.CompareTo(obj2.ID) : (m_Desc ? obj2.Data.Rarity.CompareTo(obj1.Data.Rarity) : obj1.Data.Rarity.CompareTo(obj2.Data.Rarity));
        }

        return m_Desc ? obj2.Data.Level.CompareTo(obj1.Data.Level) : obj1.Data.Level.CompareTo(obj2.Data.Level);
    }
}

public class EquipCompareLevelAll : EquipCompare
{
    public EquipCompareLevelAll(bool desc)
        : base(desc)
    {
    }

    public override EquipOrderType Type
    {
        get
        {
            return m_Desc ? EquipOrderType.LevelHigh : EquipOrderType.LevelLow;
        }
    }

    public override string Name
    {
        get
        {
            return m_Desc ? StringLoc.Loc("LevelHigh") : StringLoc.Loc("LevelLow");
        }
    }

    /// <summary>
    /// Same Type, Name and ordering as EquipCompareLevel.
    /// </summary>
    public override int Compare(EquipmentInfo obj1, EquipmentInfo obj2)
    {
        if (obj1.IsFragment && obj2.IsFragment)
        {
            return m_Desc ? obj2.Data.Rarity.CompareTo(obj1.Data.Rarity) : obj1.Data.Rarity.CompareTo(obj2.Data.Rarity);
        }
        else if (obj1.IsFragment != obj2.IsFragment)
        {
            return obj1.IsFragment ? 1 : -1;
        }

        // レベルが同じならレアリティ
        if (obj1.Data.Level == obj2.Data.Level)
        {
            return obj1.Data.Rarity == obj2.Data.Rarity ? obj1.ID.CompareTo(obj2.ID) : (m_Desc ? obj2.Data.Rarity.CompareTo(obj1.Data.Rarity) : obj1.Data.Rarity.CompareTo(obj2.Data.Rarity));
        }

        return m_Desc ? obj2.Data.Level.CompareTo(obj1.Data.Level) : obj1.Data.Level.CompareTo(obj2.Data.Level);
    }
}

public class EquipComparePower : EquipCompare
{
    public EquipComparePower(bool desc)
        : base(desc)
    {
    }

    public override EquipOrderType Type
    {
        get
        {
            return m_Desc ? EquipOrderType.PowerHigh : EquipOrderType.PowerLow;
        }
    }

    public override string Name
    {
        get
        {
            return m_Desc ? StringLoc.Loc("PowerHigh") : StringLoc.Loc("PowerLow");
        }
    }

    /// <summary>
    /// Returns 1 when descending and -1 otherwise for every pair, without reading either item.
    /// </summary>
    public override int Compare(EquipmentInfo obj1, EquipmentInfo obj2)
    {
        if (m_Desc)
            return 1;
        else
            return -1;
    }
}

public class EquipCompareAtk : EquipCompare
{
    public EquipCompareAtk(bool desc)
        : base(desc)
    {
    }

    public override EquipOrderType Type
    {
        get
        {
            return m_Desc ? EquipOrderType.AtkHigh : EquipOrderType.AtkLow;
        }
    }

    public override string Name
    {
        get
        {
            return m_Desc ? StringLoc.Loc("AtkHigh") : StringLoc.Loc("AtkLow");
        }
    }

    /// <summary>
    /// Non-fragments sort by Atk in the chosen direction, with ties broken by ascending ID.
    /// </summary>
    public override int Compare(EquipmentInfo obj1, EquipmentInfo obj2)
    {
        if (obj1.IsFragment && obj2.IsFragment)
        {
            return m_Desc ? obj2.Data.Rarity.CompareTo(obj1.Data.Rarity) : obj1.Data.Rarity.CompareTo(obj2.Data.Rarity);
        }
        else if (obj1.IsFragment != obj2.IsFragment)
        {
            return obj1.IsFragment ? 1 : -1;
        }

        // 同じ場合はIDのソート
        return obj1.Atk == obj2.Atk ? obj1.ID.CompareTo(obj2.ID) : (m_Desc ? obj2.Atk.CompareTo(obj1.Atk) : obj1.Atk.CompareTo(obj2.Atk));
    }
}
