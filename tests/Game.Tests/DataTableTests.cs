using System;
using System.IO;
using System.Linq;
using Xunit;

public class DataTableTests
{
    [Fact]
    public void EquipmentRowReadsItsColumnsAndKeepsOnlyRealUpgradeMaterials()
    {
        var cols = new string[45];
        for (int i = 0; i < cols.Length; i++) cols[i] = "0";
        cols[0] = "501"; cols[1] = "Sword"; cols[7] = "1.5";
        cols[17] = "9001"; cols[18] = "3"; // first material: id 9001 x3; the other four have id 0
        cols[27] = "502";
        var row = new EquipmentData(cols);
        Assert.Equal(501, row.Id);
        Assert.Equal("Sword", row.Name);
        Assert.Equal(1.5f, row.HPRise);
        Assert.Equal(502, row.NextID);
        Assert.Single(row.UpgradeMaterial);
        Assert.Equal(3, row.UpgradeMaterial[9001]);
    }

    [Fact]
    public void MapRowReadsItsLineOfTheShippedMapList()
    {
        string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "maplist.basic.txt"));
        var row = new LevelData(lines.Skip(3).First(l => l.StartsWith("101\t")).Split('\t'));
        Assert.Equal("Forest Path", row.Name);
        Assert.Equal("Forest01", row.BundleName);
        Assert.Equal(10, row.BaseID);
        Assert.Equal(102, row.NextID);
        Assert.Equal(5, row.Hope);
        Assert.Equal(3, row.HardAttackCount);
        Assert.Equal("1+1+1+1", row.ElementNum);
        Assert.Equal(new[] { 30001, 40001, 0 }, row.NormalDropIDList);
        Assert.Equal(new[] { 501, 50101, 40001, 0 }, row.DropIDList);
    }
}
