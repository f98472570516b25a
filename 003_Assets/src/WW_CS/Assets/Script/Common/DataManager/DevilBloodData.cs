/// <summary>
/// One row holding, for a card at an advance level, a float Range and five material ids, each
/// paired with the count that follows it.
/// </summary>
public class DevilBloodData
{
    public DevilBloodData(string[] itemInfoList)
    {
        Id = int.Parse(itemInfoList[0]);
        CardID = int.Parse(itemInfoList[1]);
        AdvanceLv = int.Parse(itemInfoList[2]);
        // The invariant culture makes '.' the decimal point whatever the device locale.
        Range = float.Parse(itemInfoList[3], System.Globalization.CultureInfo.InvariantCulture);
        // Materials and counts alternate from column 4: material n sits at column 2n+2 and its
        // count at 2n+3, e.g. Evolvematerial3 at 8 and Num3 at 9.
        Evolvematerial1 = int.Parse(itemInfoList[4]);
        Num1 = int.Parse(itemInfoList[5]);
        Evolvematerial2 = int.Parse(itemInfoList[6]);
        Num2 = int.Parse(itemInfoList[7]);
        Evolvematerial3 = int.Parse(itemInfoList[8]);
        Num3 = int.Parse(itemInfoList[9]);
        Evolvematerial4 = int.Parse(itemInfoList[10]);
        Num4 = int.Parse(itemInfoList[11]);
        Evolvematerial5 = int.Parse(itemInfoList[12]);
        Num5 = int.Parse(itemInfoList[13]);
    }
    public int Id { get; private set; }
    public int CardID { get; private set; }
    public int AdvanceLv { get; private set; }
    public float Range { get; private set; }
    public int Evolvematerial1 { get; private set; }
    public int Num1 { get; private set; }
    public int Evolvematerial2 { get; private set; }
    public int Num2 { get; private set; }
    public int Evolvematerial3 { get; private set; }
    public int Num3 { get; private set; }
    public int Evolvematerial4 { get; private set; }
    public int Num4 { get; private set; }
    public int Evolvematerial5 { get; private set; }
    public int Num5 { get; private set; }
}
