/// <summary>
/// Names a card by bag ID and slot, written as a byte then a uint, and read back in that order.
/// </summary>
public class SPvPAttackCard {
    public byte bagID;
    public uint slot;

    public SPvPAttackCard()
    {
    }

    public static void Write(Packet os, SPvPAttackCard v)
    {
        os.WriteByte(v.bagID);
        os.WriteUint(v.slot);
    }

    public static void Read(Packet ins, out SPvPAttackCard v)
    {
        v = new SPvPAttackCard();
        v.bagID = ins.ReadByte();
        v.slot = ins.ReadUint();
    }

}
