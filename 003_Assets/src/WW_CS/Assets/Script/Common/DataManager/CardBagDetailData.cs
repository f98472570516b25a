/// <summary>
/// Parses one card bag row: column 0 is the id, and column 1 is a comma-separated list of card ids
/// that becomes an int array.
/// </summary>
public class CardBagDetailData
{
    public CardBagDetailData(string[] Content)
    {
        Id = int.Parse(Content[0]);
        string CardIDList = Content[1];
        char[] split = {','};
        // RemoveEmptyEntries drops blanks, so "3,,5," gives {3, 5}.
        string[] CardID = CardIDList.Split(split, System.StringSplitOptions.RemoveEmptyEntries);
        CardBagData = new int[CardID.Length];
        for (int i = 0; i < CardBagData.Length; i++)
        {
            CardBagData[i] = int.Parse(CardID[i]);
        }
    }
    public int Id { get; private set; } //大教堂id
    public int[] CardBagData { get; private set; }  //大教堂卡片列表
}
