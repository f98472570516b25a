///-------------------------------------------------------------------------------------------------
/// Class:      CardCollectInfo
/// Description:    卡牌收集信息
///-------------------------------------------------------------------------------------------------

public class CardCollectInfo
{
    public CardCollectInfo(int id, bool isNew)
	{
		ID = id;
		IsNew = isNew;
	}

	/// <summary>
	/// Only the ID is taken from the server record, and the new flag comes from the caller.
	/// </summary>
	public CardCollectInfo(SCardCollectInfo info, bool isNew)
	{
		ID = info.ID;
		IsNew = isNew;
	}
    public int ID;

    public bool IsNew;
}
