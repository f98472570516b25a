/*
 * Checks the card comparers and the element filter on lists of cards built from table ids with the
 * levels given.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

[Collection("Engine")]
public class CardOrderTests
{
    static List<CardInfo> Cards(params (int id, int level)[] cards)
    {
        return cards.Select(c => new CardInfo(c.id) { Level = c.level }).ToList();
    }

    [Fact]
    public void ComparersOrderByTheirKeyInTheDirectionAskedThenByID()
    {
        // Level with true sorts high to low and breaks ties by id: 101 (level 9), then 103 and 104
        // (both level 5), then 102 (level 1). The default sorts low to high with the same
        // tie-break.
        var cards = Cards((103, 5), (101, 9), (104, 5), (102, 1));
        cards.Sort(new CardCompareLevel(true));
        Assert.Equal(new[] { 101, 103, 104, 102 }, cards.Select(c => c.ID));
        cards.Sort(new CardCompareLevel());
        Assert.Equal(new[] { 102, 103, 104, 101 }, cards.Select(c => c.ID));
        // The rarity order comes from each id's table rarity, which is not set here.
        cards.Sort(new CardCompareRare(true));
        Assert.Equal(new[] { 104, 101, 102, 103 }, cards.Select(c => c.ID));
        Assert.Equal(CardOrderType.RarityLow, new CardCompareRare(false).Type);
    }

    [Fact]
    public void FilterKeepsTheCardsWhoseElementIsInItsSet()
    {
        var cards = Cards((101, 1), (102, 1), (103, 1), (104, 1));
        var filter = new CardFilter();
        Assert.Equal(4, cards.FindAll(filter.Predicate).Count);
        // An empty element set keeps no card. Adding element 1 keeps only 102, so it is the only
        // one of the four cards with that element.
        filter.ElementSet.Clear();
        Assert.Empty(cards.FindAll(filter.Predicate));
        filter.ElementSet.Add(1);
        Assert.Equal(new[] { 102 }, cards.FindAll(filter.Predicate).Select(c => c.ID));
    }
}
