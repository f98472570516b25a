/// <summary>
/// Reads the id and name from columns 0 and 1, then seven integer costs from columns 2 to 8,
/// matching the nine columns its manager checks.
/// </summary>
public class CooldownCostData
{
    public CooldownCostData(string[] itemInfoList)
    {
        Id = int.Parse(itemInfoList[0]);
        Name = itemInfoList[1];
        Cost = new int[7];
        for (int i = 0; i < 7; i++)
        {
            Cost[i] = int.Parse(itemInfoList[i + 2]);
        }
    }
    public int Id { get; private set; }
    public string Name { get; private set; }
    public int[] Cost { get; private set; }
}
