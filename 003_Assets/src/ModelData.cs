/*
 * Holds one model's animation timings, parsed from a pre-split row of six text fields with floats
 * read in the invariant culture; a short or malformed row throws.
 */
using UnityEngine;

public class ModelData
{
    public int Id { get; private set; }
    public string Name { get; private set; }
    public float AtkAnimTime { get; private set; }
    public float MoveAnimTime { get; private set; }
    public bool HaveBornAnim { get; private set; }
    public float BornAnimTime { get; private set; }

    public ModelData(string[] itemInfoList)
    {
        Id = int.Parse(itemInfoList[0]);
        Name = itemInfoList[1];
        AtkAnimTime = float.Parse(itemInfoList[2], System.Globalization.CultureInfo.InvariantCulture);
        MoveAnimTime = float.Parse(itemInfoList[3], System.Globalization.CultureInfo.InvariantCulture);
        // Any nonzero integer, negatives included, counts as having a born animation; only 0 means
        // none.
        HaveBornAnim = int.Parse(itemInfoList[4]) != 0 ? true : false;
        BornAnimTime = float.Parse(itemInfoList[5], System.Globalization.CultureInfo.InvariantCulture);
    }
    public override string ToString()
    {
        return "Id: " + Id.ToString() + " Name " + Name;
    }
}
