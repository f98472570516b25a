/// <summary>
/// Parses a row: integer id from column 0, title text from column 1, content text from column 2.
/// </summary>
public class MailTypeData
{
    public MailTypeData(string[] itemInfoList)
    {
        Id = int.Parse(itemInfoList[0]);
        Title = itemInfoList[1];
        Content = itemInfoList[2];
    }
    public int Id { get; private set; }
    public string Title { get; private set; }
    public string Content { get; private set; }
}
