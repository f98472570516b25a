using System.Collections.Generic;

// The card orders of the order dialog (Panel_CardOrder), as EquipCompare orders equipment: by a key, high or low first, then by ID.
public abstract class CardCompare : IComparer<CardInfo>
{
    protected bool m_Desc;

    public abstract string Name { get; }
    public abstract CardOrderType Type { get; }

    public CardCompare(bool desc)
    {
        m_Desc = desc;
    }

    protected abstract int Key(CardInfo card);

    public int Compare(CardInfo obj1, CardInfo obj2)
    {
        int k1 = Key(obj1), k2 = Key(obj2);
        if (k1 == k2)
            return obj1.ID.CompareTo(obj2.ID);
        return m_Desc ? k2.CompareTo(k1) : k1.CompareTo(k2);
    }
}

public class CardCompareLevel : CardCompare
{
    public CardCompareLevel(bool desc = false) : base(desc) { }
    public override CardOrderType Type { get { return m_Desc ? CardOrderType.LevelHigh : CardOrderType.LevelLow; } }
    public override string Name { get { return m_Desc ? StringLoc.Loc("LevelHigh") : StringLoc.Loc("LevelLow"); } }
    protected override int Key(CardInfo card) { return card.Level; }
}

// the level counting the evolve stages first
public class CardCompareLevelAll : CardCompareLevel
{
    public CardCompareLevelAll(bool desc) : base(desc) { }
    protected override int Key(CardInfo card) { return card.EvolveLevel * 1000 + card.Level; }
}

public class CardCompareRare : CardCompare
{
    public CardCompareRare(bool desc) : base(desc) { }
    public override CardOrderType Type { get { return m_Desc ? CardOrderType.RarityHigh : CardOrderType.RarityLow; } }
    public override string Name { get { return m_Desc ? StringLoc.Loc("RarityHigh") : StringLoc.Loc("RarityLow"); } }
    protected override int Key(CardInfo card) { return card.Data.Rarity; }
}

public class CardComparePower : CardCompare
{
    public CardComparePower(bool desc) : base(desc) { }
    public override CardOrderType Type { get { return m_Desc ? CardOrderType.PowerHigh : CardOrderType.PowerLow; } }
    public override string Name { get { return m_Desc ? StringLoc.Loc("PowerHigh") : StringLoc.Loc("PowerLow"); } }
    protected override int Key(CardInfo card) { return card.Power; }
}

public class CardCompareAtk : CardCompare
{
    public CardCompareAtk(bool desc) : base(desc) { }
    public override CardOrderType Type { get { return m_Desc ? CardOrderType.AtkHigh : CardOrderType.AtkLow; } }
    public override string Name { get { return m_Desc ? StringLoc.Loc("AtkHigh") : StringLoc.Loc("AtkLow"); } }
    protected override int Key(CardInfo card) { return card.Atk; }
}

// Keeps the cards whose element is in its set; a new filter holds every element (1-4).
public class CardFilter
{
    public HashSet<int> ElementSet = new HashSet<int> { 1, 2, 3, 4 };

    public bool Predicate(CardInfo card)
    {
        return ElementSet.Contains(card.Data.Element);
    }
}

// Keeps the equipment whose element is in its set; a new filter holds every element (0-4).
public class EquipmenuFilter
{
    public HashSet<int> ElementSet = new HashSet<int> { 0, 1, 2, 3, 4 };

    public bool Predicate(EquipmentInfo equip)
    {
        return ElementSet.Contains(equip.Data.Element);
    }
}
