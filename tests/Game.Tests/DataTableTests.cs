using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

public class DataTableTests
{
    [Fact]
    public void EquipmentRowReadsItsColumnsAndKeepsOnlyRealUpgradeMaterials()
    {
        // every column starts at "0" so only the indexes set below carry values; the row reads by
        // position, so a shifted column index shows up as a wrong field here
        var cols = new string[45];
        for (int i = 0; i < cols.Length; i++) cols[i] = "0";
        // column 7 is HPRise and column 27 is NextID, as asserted below
        cols[0] = "501"; cols[1] = "Sword"; cols[7] = "1.5";
        cols[17] = "9001"; cols[18] = "3"; // first material: id 9001 x3; the other four have id 0
        cols[27] = "502";
        var row = new EquipmentData(cols);
        Assert.Equal(501, row.Id);
        Assert.Equal("Sword", row.Name);
        Assert.Equal(1.5f, row.HPRise);
        Assert.Equal(502, row.NextID);
        // of the five material slots only the one with a nonzero id is kept, keyed by material id
        // with its count as the value
        Assert.Single(row.UpgradeMaterial);
        Assert.Equal(3, row.UpgradeMaterial[9001]);
    }
}

// DataManager reads the shipped tables; a row with fewer columns than its table needs is skipped with a warning.
[CollectionDefinition("shipped data files", DisableParallelization = true)]
public class ShippedDataFiles { }

[Collection("shipped data files")]
public class DataManagerTableTests
{
    [Fact]
    public void MapListRowsAreParsedAndAShortRowIsSkipped()
    {
        // the shipped file in the output folder is rewritten here, which is why this collection
        // turns off parallel runs
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", "maplist.basic.txt");
        string shipped = File.ReadAllText(file);
        // the first three lines are headers, so rows holds only data lines and its length is the
        // number of rows the table should load
        string[] rows = shipped.Split('\n').Skip(3).ToArray();
        string[] cols = rows.First(l => l.StartsWith("101\t")).Split('\t');
        // the leading "\n" puts the short row on its own line; it has three columns, fewer than a
        // map row needs
        File.WriteAllText(file, shipped + "\n999\tShort row\t-");
        try
        {
            // nonPublic true reaches DataManager's non-public constructor, so each test gets its
            // own instance loading the files as they stand now
            var dm = (DataManager)Activator.CreateInstance(typeof(DataManager), true);
            LevelData map = dm.LevelData[101];
            Assert.Equal(cols[1], map.Name);
            Assert.Equal(cols[3], map.BundleName);
            Assert.Equal(int.Parse(cols[4]), map.BaseID);
            Assert.Equal(int.Parse(cols[5]), map.NextID);
            // every column from index 18 on is a drop id
            Assert.Equal(cols.Skip(18).Select(int.Parse), map.DropIDList);
            // the count equals the data rows read before the short row was appended, so the short
            // row added nothing
            Assert.Equal(rows.Length, dm.LevelData.Count);
            Assert.False(dm.LevelData.ContainsKey(999));
        }
        finally
        {
            // the shipped text is put back even when an assertion fails, since the other tests
            // load the same file
            File.WriteAllText(file, shipped);
        }
    }

    [Fact]
    public void EveryCardHasAnItemRowThatPricesItsSale()
    {
        var dm = (DataManager)Activator.CreateInstance(typeof(DataManager), true);
        // any card id left after removing the item ids has no item row
        Assert.Empty(dm.CardData.Keys.Except(dm.ItemData.Keys));
    }

    [Fact]
    public void EveryCardAndEquipmentHasADonationRow()
    {
        var dm = (DataManager)Activator.CreateInstance(typeof(DataManager), true);
        // only level 1 equipment rows are checked, since each level has a row of its own under a
        // consecutive id
        Assert.Empty(dm.CardData.Keys.Concat(dm.EquipmentData.Values.Where(e => e.Level == 1).Select(e => e.Id)).Except(dm.GuildDonateData.Keys));
    }

    [Fact]
    public void AStagesNormalAttemptsWhereSetEqualItsHardAttempts() // the stage button reads the one, its label and Start the other
    {
        var dm = (DataManager)Activator.CreateInstance(typeof(DataManager), true);
        // a NormalAttackCount of 0 means the stage sets none, so those stages are left out
        Assert.Empty(dm.LevelData.Values.Where(l => l.NormalAttackCount != 0 && l.NormalAttackCount != l.HardAttackCount).Select(l => l.Id));
    }

    [Fact]
    public void TheTablesDecimalsReadTheSameOnADeviceWhoseLocaleWritesADecimalComma()
    {
        static float[] Decimals(DataManager dm) => dm.SkillData.Values.SelectMany(s => new[] { s.Param1, s.Param2, s.Time, s.Delay, s.Duration, s.Cooldown })
            .Concat(dm.MonsterData.Values.SelectMany(m => new[] { m.HpBuff, m.AtkBuff, m.DefBuff }))
            .Concat(dm.CardData.Values.SelectMany(c => new[] { c.Size, c.AttackDuration, c.MoveSpeed, c.clientScale }))
            .Concat(dm.EquipmentData.Values.SelectMany(e => new[] { e.HPRise, e.ATKRise, e.DEFRise, e.CritRise, e.DodgeRise }))
            .Concat(dm.ModelData.Values.Select(m => m.AtkAnimTime)).Concat(dm.CardlevelEvolve.Values.Select(c => c.HP))
            .Concat(dm.DevilBloodData.Values.Select(d => d.Range)).Concat(dm.GuildDonateData.Values.Select(d => d.Contribution))
            .Concat(dm.VIPnewVIPData.Values.Select(v => v.GoldSkill)).ToArray();
        // a first load under the machine's own culture gives the values to compare against
        float[] shipped = Decimals((DataManager)Activator.CreateInstance(typeof(DataManager), true));
        CultureInfo culture = CultureInfo.CurrentCulture;
        // de-DE writes "1.5" as "1,5", so a parse that follows the current culture reads different
        // numbers in the second load
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Assert.Equal(shipped, Decimals((DataManager)Activator.CreateInstance(typeof(DataManager), true)));
        }
        finally
        {
            // CurrentCulture belongs to the thread, so it is restored for whatever runs next on it
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void EveryEquipmentHasARowForEachLevelUpToItsTopLevel()
    {
        var dm = (DataManager)Activator.CreateInstance(typeof(DataManager), true);
        // for example a first row with a MaxLevel of 3 needs rows at Id, Id + 1 and Id + 2 with
        // levels 1, 2 and 3
        foreach (EquipmentData first in dm.EquipmentData.Values.Where(e => e.Level == 1))
            for (int level = 1; level <= new EquipmentInfo(first.Id).MaxLevel; level++) // read at ID + Level - 1, as EquipmentInfo.Data does
                Assert.Equal((first.Name, level), (dm.EquipmentData[first.Id + level - 1].Name, dm.EquipmentData[first.Id + level - 1].Level));
    }
}
