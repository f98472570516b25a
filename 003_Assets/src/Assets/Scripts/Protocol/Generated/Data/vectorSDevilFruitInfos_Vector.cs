/*
 * Serializes a list of SDevilFruitInfo entries as an int count then each entry in list order; Read
 * fills a new list with that many entries, so a count of zero or less yields an empty list.
 */
using System.Collections;
using System;

public class vectorSDevilFruitInfos : ArrayList {
    public vectorSDevilFruitInfos() { }

    public static void Write(Packet os, vectorSDevilFruitInfos v)
    {
        os.WriteInt(v.Count);
        foreach (var it in v) {
            var item = (SDevilFruitInfo)it;
            SDevilFruitInfo.Write(os, item);
        }
    }

    public static void Read(Packet ins, out vectorSDevilFruitInfos v)
    {
        v = new vectorSDevilFruitInfos();
        var count = ins.ReadInt();
        for (var i = 0; i < count; ++i) {
            SDevilFruitInfo item;
            SDevilFruitInfo.Read(ins, out item);
            v.Add(item);
        }
    }
}
