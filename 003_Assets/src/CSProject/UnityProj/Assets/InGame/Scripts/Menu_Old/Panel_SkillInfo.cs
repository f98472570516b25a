using UnityEngine;

// The skill detail beside the card's skill list (Panel_CardSkill): the chosen skill's name, level, description and cooldown.
public class Panel_SkillInfo : MonoBehaviour
{
	[SerializeField]
	NGUILabel m_NameText;
	[SerializeField]
	NGUILabel m_LevelText;
	[SerializeField]
	NGUILabel m_DesText;
	[SerializeField]
	NGUILabel m_CooldownText;

	public void ShowDetail(int skillID, CardInfo card)
	{
		SkillData data = DataManager.Instance.SkillData[skillID];
		m_NameText.text = data.Name;
		m_LevelText.text = string.Format("Lv. {0}", data.Level);
		m_DesText.text = data.Des;
		m_CooldownText.text = data.Cooldown.ToString();
	}
}
