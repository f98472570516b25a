/*
 * Turns one row of string fields from a skill table into a record: the constructor reads a fixed
 * column order, indices 0 through 26, and every property has a private setter, so values are only
 * assigned there. The element items look these records up through
 * DataManager.Instance.SkillData[skillID] and read fields such as Param1 and Time.
 */
using UnityEngine;
using System.Globalization;

public class SkillData
{
	public SkillData(string[] itemInfoList)
	{
		// A row with fewer than 27 fields makes an index throw, and a non-numeric field makes
		// int.Parse or float.Parse throw, so one bad row aborts construction.
		Id = int.Parse(itemInfoList[0]);
		// The level shown in Name is the last two digits of Id, not the Level column: Id 114301
		// gives "<name> Lv1".
		Name = string.Format("{0} Lv{1}", itemInfoList[1], Id % 100);
		BundleName = itemInfoList[2];
		SkillColor = int.Parse(itemInfoList[3]);
		Level = int.Parse(itemInfoList[4]);
		// Turns the two-character sequence backslash-n stored in the table into a real line break.
		Des = itemInfoList[5].Replace("\\n", "\n");
		UseType = int.Parse(itemInfoList[6]);
		SkillType = int.Parse(itemInfoList[7]);
		SubType = int.Parse(itemInfoList[8]);
		SkillAttribute = int.Parse(itemInfoList[9]);
		// Floats parse with the invariant culture, so a dot decimal separator works under any
		// device locale; the int columns use the current culture.
		Param1 = float.Parse(itemInfoList[10], CultureInfo.InvariantCulture);
		Param2 = float.Parse(itemInfoList[11], CultureInfo.InvariantCulture);
		Time = float.Parse(itemInfoList[12], CultureInfo.InvariantCulture);
		Delay = float.Parse(itemInfoList[13], CultureInfo.InvariantCulture);
		Duration = float.Parse(itemInfoList[14], CultureInfo.InvariantCulture);
		Cooldown = float.Parse(itemInfoList[15], CultureInfo.InvariantCulture);
		UserType = int.Parse(itemInfoList[16]);
		// Mat[i] and MatCount[i] are filled from the column pairs 17/18, 19/20 and 21/22.
		Mat = new int[3];
		MatCount = new int[3];
		Mat[0] = int.Parse(itemInfoList[17]);
		MatCount[0] = int.Parse(itemInfoList[18]);
		Mat[1] = int.Parse(itemInfoList[19]);
		MatCount[1] = int.Parse(itemInfoList[20]);
		Mat[2] = int.Parse(itemInfoList[21]);
		MatCount[2] = int.Parse(itemInfoList[22]);
		UpgradeCost = int.Parse(itemInfoList[23]);
		UpgradeTime = int.Parse(itemInfoList[24]);
		Debuff = int.Parse(itemInfoList[25]);
		CooldownType = int.Parse(itemInfoList[26]);
	}

	public int Id {get; private set;}

	public string Name{get; private set;}

	public string BundleName{get; private set;}

	public int SkillColor{get; private set;}

	public int Level{get; private set;}

	public string Des{get; private set;}

	public int UseType{get; private set;}

	public int SkillType{get; private set;}

	public int SubType{get; private set;}

	public int SkillAttribute{get; private set;}

	public float Param1{get; private set;}

	public float Param2{get; private set;}

	public float Time{get; private set;}

	public float Delay{get; private set;}

	public float Duration{get; private set;}

	public float Cooldown{get; private set;}

	public int UserType{get; private set;}

	public int[] Mat{get; private set;}

	public int[] MatCount{get; private set;}

	public int UpgradeCost{get; private set;}

	public int UpgradeTime{get; private set;}

	public int Debuff{get; private set;}

	public int CooldownType{get; private set;}

	public override string ToString()
	{
		return "Id: " + Id + " Name " + Name;
	}
}
