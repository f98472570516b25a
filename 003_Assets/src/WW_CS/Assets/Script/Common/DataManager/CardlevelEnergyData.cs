/// <summary>
/// Holds one two-column row: Num from column 0 and Cost from column 1, both parsed as integers.
/// </summary>
public class CardlevelEnergyData
{
    public CardlevelEnergyData(string[] itemInfoList)
    {
        this.Num = int.Parse(itemInfoList[0]);
        this.Cost = int.Parse(itemInfoList[1]);
    }
    public int Num { get; private set; }
    public int Cost { get; private set; }
}
