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
}
