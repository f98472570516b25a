/// <summary>
/// Parses a row of nine integers: card id in column 0, map id in 1, sample map id in 2, then
/// Source1 to Source6 from columns 3 to 8 in order. A row with fewer than nine columns throws
/// IndexOutOfRangeException; extra columns are ignored.
/// </summary>
public class SearchmaterailFindCardData
{
    public SearchmaterailFindCardData(string[] itemInfoList)
    {
        CardID = int.Parse(itemInfoList[0]);
        MapID = int.Parse(itemInfoList[1]);
        SampleMapID = int.Parse(itemInfoList[2]);
        Source1 = int.Parse(itemInfoList[3]);
        Source2 = int.Parse(itemInfoList[4]);
        Source3 = int.Parse(itemInfoList[5]);
        Source4 = int.Parse(itemInfoList[6]);
        Source5 = int.Parse(itemInfoList[7]);
        Source6 = int.Parse(itemInfoList[8]);
    }
    public int CardID { get; private set; }
    public int MapID { get; private set; }
    public int SampleMapID { get; private set; }
    public int Source1 { get; private set; }
    public int Source2 { get; private set; }
    public int Source3 { get; private set; }
    public int Source4 { get; private set; }
    public int Source5 { get; private set; }
    public int Source6 { get; private set; }
}
