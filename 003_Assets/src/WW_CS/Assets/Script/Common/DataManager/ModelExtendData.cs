/// <summary>
/// Parses a row: integer model id from column 0, then the weapon and voice sound bundle names as
/// text.
/// </summary>
public class ModelExtendData
{
    public ModelExtendData(string[] itemInfoList)
    {
        Id = int.Parse(itemInfoList[0]);
        WeaponSoundBundle = itemInfoList[1];
        VOSoundBundle = itemInfoList[2];
    }
    public int Id { get; private set; }
    public string WeaponSoundBundle { get; private set; }
    public string VOSoundBundle { get; private set; }
}
