/// <summary>
/// Reads a map id from column 0 and exactly seven drop ids from columns 1 to 7, so rows need eight
/// columns.
/// </summary>
public class ClanSearchMaterailData
{
    public ClanSearchMaterailData(string[] itemInfoList)
    {
        MapId = int.Parse(itemInfoList[0]);
        DropIDList = new int[7];
        for (int i = 0; i < 7; i++)
        {
            this.DropIDList[i] = int.Parse(itemInfoList[1 + i]);
        }
    }
    public int MapId { get; private set; }
    public int[] DropIDList { get; private set; }
}
