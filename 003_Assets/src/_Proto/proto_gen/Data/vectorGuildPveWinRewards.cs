/*
 * Serialises a list of SRewardItem as an int32 count and then each item in order; Read reads the
 * count and appends that many items, so a count of zero gives an empty list.
 */
using System.Collections.Generic;

public class vectorGuildPveWinRewards : List<SRewardItem>
{
	public static void Write( Packet os, vectorGuildPveWinRewards v)
	{
		os.WriteInt(v.Count);
		foreach (SRewardItem t0 in v)
			SRewardItem.Write(os, t0);
	}
	public static void Read(Packet ins, out vectorGuildPveWinRewards v)
	{
		v = new vectorGuildPveWinRewards();
		int size0 = ins.ReadInt();
		for (int i = 0; i < size0; i++)
		{
			SRewardItem t0;
			SRewardItem.Read(ins, out t0);
			v.Add(t0);
		}
	}
}
