/// <summary>
/// Holds one row of four integer columns, Rare, SameAttr, DiffAttr and SameID, read in that order
/// from columns 0 to 3.
/// </summary>
public class CardlevelExp
{
    public CardlevelExp(string[] itemInfoList)
    {
        this.Rare = int.Parse(itemInfoList[0]);
        this.SameAttr = int.Parse(itemInfoList[1]);
        this.DiffAttr = int.Parse(itemInfoList[2]);
        this.SameID = int.Parse(itemInfoList[3]);
    }
    public int Rare { get; private set; }
    public int SameAttr { get; private set; }
    public int DiffAttr { get; private set; }
    public int SameID { get; private set; }
}
