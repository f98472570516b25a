/*
 * Set fills the dialog for one card and skill. The train button sends that card's bag and slot
 * with the skill id. The dialog closes on success, on a failure answer, on a lack of coin or gold,
 * or on the close button.
 */
using UnityEngine;

// The skill training dialog (LevelUpSkill_Dlg): the skill's next level with its cost, and the button that trains it.
public class Panel_SkillLevelUp : MonoBehaviour
{
	[SerializeField]
	NGUILabel m_NameText;
	[SerializeField]
	NGUILabel m_NextDesText;
	[SerializeField]
	NGUILabel m_CostText;
	[SerializeField]
	XUIButton m_LevelUpBtn;
	[SerializeField]
	XUIButton m_CloseBtn;

	CardInfo m_CardInfo;
	int m_SkillID;

	void Start()
	{
		m_LevelUpBtn.AddClickDelegate(LevelUpDelegate);
		m_CloseBtn.AddClickDelegate(CloseDelegate);
		MenuObject.Instance.onLevelUpSkill += On_LevelUpSkill;
		MenuObject.Instance.onLevelUpSkillResultFail += On_LevelUpSkillResultFail;
		// Coin and gold shortfalls also close this dialog, and both share On_Refused.
		MenuObject.Instance.OnNoEnoughCoin += On_Refused;
		MenuObject.Instance.OnNoEnoughGold += On_Refused;
	}

	void OnDestroy()
	{
		MenuObject.Instance.onLevelUpSkill -= On_LevelUpSkill;
		MenuObject.Instance.onLevelUpSkillResultFail -= On_LevelUpSkillResultFail;
		MenuObject.Instance.OnNoEnoughCoin -= On_Refused;
		MenuObject.Instance.OnNoEnoughGold -= On_Refused;
	}

	public void Set(CardInfo card, int skillID)
	{
		m_CardInfo = card;
		m_SkillID = skillID;
		SkillData data = DataManager.Instance.SkillData[skillID];
		m_NameText.text = data.Name;
		SkillData next;
		// The next level is the entry with the next id, so skill 1001 trains to 1002. With no such
		// entry the description is blank and training is disabled, while the cost shown is still
		// that of the current entry.
		bool hasNext = DataManager.Instance.SkillData.TryGetValue(skillID + 1, out next);
		m_NextDesText.text = hasNext ? next.Des : string.Empty;
		m_CostText.text = data.UpgradeCost.ToString();
		m_LevelUpBtn.isEnabled = hasNext;
	}

	void LevelUpDelegate(GameObject obj)
	{
		CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.LevelUpSkill((byte)m_CardInfo.BagID, (uint)m_CardInfo.bagSlot, m_SkillID, false));
		PanelManagerCtrl.ShowWait();
	}

	void On_LevelUpSkill(int skillID)
	{
		// Of the answers handled here, only success hides the wait.
		PanelManagerCtrl.HideWait();
		PanelManagerCtrl.DestroyDialog("LevelUpSkill_Dlg");
	}

	// a refusal: Panel_CardSkill shows it (and may lead on to the mall), the answer has ended the wait
	void On_LevelUpSkillResultFail(EServerErrorType result)
	{
		On_Refused();
	}

	void On_Refused()
	{
		PanelManagerCtrl.DestroyDialog("LevelUpSkill_Dlg");
	}

	void CloseDelegate(GameObject obj)
	{
		PanelManagerCtrl.DestroyDialog("LevelUpSkill_Dlg");
	}
}
