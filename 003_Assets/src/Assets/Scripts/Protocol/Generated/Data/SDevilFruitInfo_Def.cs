/// <summary>
/// Carries a source bag ID, slot and count, written as one byte then two uints; Read must mirror
/// Write's order because fields are untagged.
/// </summary>
public class SDevilFruitInfo {
    public byte srcbagID;
    public uint srcslot;
    public uint count;

    public SDevilFruitInfo()
    {
    }

    public static void Write(Packet os, SDevilFruitInfo v)
    {
        os.WriteByte(v.srcbagID);
        os.WriteUint(v.srcslot);
        os.WriteUint(v.count);
    }

    public static void Read(Packet ins, out SDevilFruitInfo v)
    {
        v = new SDevilFruitInfo();
        v.srcbagID = ins.ReadByte();
        v.srcslot = ins.ReadUint();
        v.count = ins.ReadUint();
    }

}
