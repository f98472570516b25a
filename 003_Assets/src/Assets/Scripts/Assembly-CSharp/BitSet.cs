// The bits of a shop's state word: bit (n - 1) is set when the item of type n is sold out (Panel_VipShop.State, Panel_LostTheShop.State).
public class BitSet
{
    int m_Bits;

    public BitSet(int bits)
    {
        m_Bits = bits;
    }
}
