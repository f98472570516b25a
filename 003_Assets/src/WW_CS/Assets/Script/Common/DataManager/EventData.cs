/// <summary>
/// Parses a row: integer id from column 0, name text from column 1.
/// </summary>
public class EventData
{
    public EventData(string[] itemInfoList)
    {
        Id = int.Parse(itemInfoList[0]);
        Name = itemInfoList[1];
    }
    public int Id { get; private set; }
    public string Name { get; private set; }
}
