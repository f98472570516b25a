/*
 * Sends SPvPFriendCard entries as an int count then one int per friend in list order; because the
 * base is ArrayList, Write casts each element back to SPvPFriendCard before writing it.
 */
using System.Collections;
using System;

public class vectorSPvPFriendCard : ArrayList {
    public vectorSPvPFriendCard() { }

    public static void Write(Packet os, vectorSPvPFriendCard v)
    {
        os.WriteInt(v.Count);
        foreach (var it in v) {
            var item = (SPvPFriendCard)it;
            SPvPFriendCard.Write(os, item);
        }
    }

    public static void Read(Packet ins, out vectorSPvPFriendCard v)
    {
        v = new vectorSPvPFriendCard();
        var count = ins.ReadInt();
        for (var i = 0; i < count; ++i) {
            SPvPFriendCard item;
            SPvPFriendCard.Read(ins, out item);
            v.Add(item);
        }
    }
}
