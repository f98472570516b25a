/// <summary>
/// Carries one friend ID, defaulting to 0, sent and read as a single int with no other fields.
/// </summary>
public class SPvPFriendCard {
    public int FriendID;

    public SPvPFriendCard()
    {
        FriendID = 0;
    }

    public static void Write(Packet os, SPvPFriendCard v)
    {
        os.WriteInt(v.FriendID);
    }

    public static void Read(Packet ins, out SPvPFriendCard v)
    {
        v = new SPvPFriendCard();
        v.FriendID = ins.ReadInt();
    }


}
