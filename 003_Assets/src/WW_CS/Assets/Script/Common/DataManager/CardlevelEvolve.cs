/// <summary>
/// Builds one immutable record from a row of string fields. Column 0 is the ID, 1 the maximum
/// level, 2 to 4 the HP, ATK and DEF values parsed as invariant-culture floats, and 5 the cost; a
/// short or malformed row throws during construction.
/// </summary>
public class CardlevelEvolve
{
    public CardlevelEvolve(string[] itemInfoList)
    {
        this.ID = int.Parse(itemInfoList[0]);
        this.MaxLevel = int.Parse(itemInfoList[1]);
        this.HP = float.Parse(itemInfoList[2], System.Globalization.CultureInfo.InvariantCulture);
        this.ATK = float.Parse(itemInfoList[3], System.Globalization.CultureInfo.InvariantCulture);
        this.DEF = float.Parse(itemInfoList[4], System.Globalization.CultureInfo.InvariantCulture);
        this.Cost = int.Parse(itemInfoList[5]);
    }
    public int ID { get; private set; }
    public int MaxLevel { get; private set; }
    public float HP { get; private set; }
    public float ATK { get; private set; }
    public float DEF { get; private set; }
    public int Cost { get; private set; }
}
