/// <summary>
/// Holds one boss row from an already split table line, reading only columns 0, 1, 13 and 15, so it
/// needs 16 entries.
/// </summary>
public class BossData
{
    public BossData(string[] itemInfoList)
    {
        Id = int.Parse(itemInfoList[0]);
        Name = itemInfoList[1];
        MapID = int.Parse(itemInfoList[15]);
        Chance = int.Parse(itemInfoList[13]);
    }
    public int Id { get; private set; }
    public string Name { get; private set; }
    public int MapID { get; private set; }
    public int Chance { get; private set; }
}
