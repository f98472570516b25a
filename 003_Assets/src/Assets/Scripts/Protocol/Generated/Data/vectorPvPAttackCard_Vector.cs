/*
 * Holds SPvPAttackCard items in an untyped ArrayList and serializes them as an int count followed
 * by each card; Read builds a fresh list, and Write casts each element, so a non-card entry
 * throws.
 */
using System.Collections;
using System;

public class vectorPvPAttackCard : ArrayList {
    public vectorPvPAttackCard() { }

    public static void Write(Packet os, vectorPvPAttackCard v)
    {
        os.WriteInt(v.Count);
        foreach (var it in v) {
            var item = (SPvPAttackCard)it;
            SPvPAttackCard.Write(os, item);
        }
    }

    public static void Read(Packet ins, out vectorPvPAttackCard v)
    {
        v = new vectorPvPAttackCard();
        var count = ins.ReadInt();
        for (var i = 0; i < count; ++i) {
            SPvPAttackCard item;
            SPvPAttackCard.Read(ins, out item);
            v.Add(item);
        }
    }
}
