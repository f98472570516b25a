/// <summary>
/// Parses a row, skipping column 0: id from column 1, amount from column 2.
/// </summary>
public class RewardData
{
    public RewardData(string[] itemInfoList)
    {
        Id = int.Parse(itemInfoList[1]);
        Amount = int.Parse(itemInfoList[2]);
    }
    public int Id { get; private set; }
    public int Amount { get; private set; }
}
