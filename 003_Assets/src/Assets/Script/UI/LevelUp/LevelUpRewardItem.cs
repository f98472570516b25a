/*
 * One row of the level-up reward list. It sets the reward icon and count and the level label, and
 * marks rewards for levels already passed.
 */
using UnityEngine;

public class LevelUpRewardItem : MonoBehaviour {
	[SerializeField]
	private BagItem m_bagItem;
	[SerializeField]
	private NGUILabel m_LevelName;
	[SerializeField]
	private GameObject OldReward;
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void SetInfo ( LevelupRewardData tLevelupRewardData )
	{
		// RewardType 1, 2 and 3 map to the fixed item IDs 99999, 100000 and 100002, and any other
		// type uses TypeID.
		if (tLevelupRewardData.RewardType == 1) 
		{
			m_bagItem.Set( 99999, tLevelupRewardData.count );
		}
		else if (tLevelupRewardData.RewardType == 2)
		{
			m_bagItem.Set( 100000, tLevelupRewardData.count );
		}
		else if (tLevelupRewardData.RewardType == 3)
		{
			m_bagItem.Set( 100002, tLevelupRewardData.count );
		}
		else
		{
			m_bagItem.Set( tLevelupRewardData.TypeID, tLevelupRewardData.count );
		}
			
		m_LevelName.text = string.Format("Lv. {0}", tLevelupRewardData.Level);
		ShowGetOldReward(tLevelupRewardData);
	}
	
	/// <summary>
	/// Only levels strictly below the player's current level are marked. At level 5, the Lv. 4 row
	/// shows OldReward and hides its icon, while the Lv. 5 row does not.
	/// </summary>
	private void ShowGetOldReward(LevelupRewardData tLevelupRewardData)
	{
		if (tLevelupRewardData.Level < PlayerInfomation.Instance.Level) 
		{
			NGUITools.SetActive( OldReward, true );
			m_bagItem.hideIcon();
		}
	}
}
