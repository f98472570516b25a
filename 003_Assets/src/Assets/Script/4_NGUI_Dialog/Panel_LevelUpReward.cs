/*
 * Shows the level-up reward track and marks the slot for the player's current level with an
 * effect. After a delay it opens a reward info dialog whose OK button sends the claim request.
 * Start locks the close button, fills the preset item slots and starts OpenReward, which unlocks
 * the button about 3.5 seconds later. Destroying this dialog, by the close button or in any other
 * way, raises OnLevelUpRewardClose.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Panel_LevelUpReward : MonoBehaviour
{
    public delegate void LevelUpRewardClose();

    public event LevelUpRewardClose OnLevelUpRewardClose;

    [SerializeField]
    private Transform m_GetVFX;

    [SerializeField]
    private List<LevelUpRewardItem> m_LevelUpRewardItemList = new List<LevelUpRewardItem>();

    [SerializeField]
    private XUIButton m_CloseBtn;

    private void Start()
    {
        // The button stays disabled until the end of OpenReward, so it cannot close the dialog
        // before the reward info appears.
        m_CloseBtn.isEnabled = false;
        m_CloseBtn.AddClickDelegate(CloseDelegate);

        Init();
	}
	
    private void  OnDestroy()
    {
        if(OnLevelUpRewardClose != null)
        {
            OnLevelUpRewardClose();
        }
    }

    private void CloseDelegate(GameObject obj)
    {
        PanelManagerCtrl.DestroyDialog("LevelUpReward_Dlg");
    }

    private void Init()
    {
        int tIndex = 0;
        // Slots are filled in the dictionary's enumeration order, and entries beyond the number of
        // slots are skipped.
        foreach (KeyValuePair<int, LevelupRewardData> card in DataManager.Instance.LevelupRewardData)
        {
            LevelupRewardData tData = card.Value;

            if (tIndex < m_LevelUpRewardItemList.Count)
            {
                m_LevelUpRewardItemList[tIndex].SetInfo(tData);
                tIndex += 1;
            }
        }

        AddFire();

        StartCoroutine("OpenReward");	
    }

    private void AddFire()
    {

        // The early return means no effect is created when the current level has no reward entry.
        if (!DataManager.Instance.LevelupRewardData.ContainsKey(PlayerInfomation.Instance.Level))
        {
            return;
        }

        Transform tFireEffect = Instantiate(m_GetVFX) as Transform;
        int i = 0;

        // i counts entries in the same enumeration order that Init used, so it picks the slot that
        // shows the current level's data.
        foreach (KeyValuePair<int, LevelupRewardData> rewardpair in DataManager.Instance.LevelupRewardData)
        {
            LevelupRewardData tData = rewardpair.Value;
            if (tData.Level == PlayerInfomation.Instance.Level)
            {
                tFireEffect.parent = m_LevelUpRewardItemList[i].transform;
                break;
            }
            else
            {
                i++;
            }
        }

        

        // This is set after parenting, which gives the local position (0, 0, -5) relative to the
        // chosen slot.
        tFireEffect.localPosition = Vector3.forward * -5.0f;
    }

    private IEnumerator OpenReward()
    {
        yield return null;

        yield return new WaitForSeconds(1.5f);

        if (DataManager.Instance.LevelupRewardData.ContainsKey(PlayerInfomation.Instance.Level))
        {
            PanelManagerCtrl.ShowDialog("DayRewardInfo_Dlg");
            Dictionary<int, int> tCardDic = new Dictionary<int, int>();

            PanelManagerCtrl.GetDialogComponent<Panel_DayRewardInfo>("DayRewardInfo_Dlg").SetBtnAndLabel("OK", RewardInfoBtn);

            int tID = 0;
            int tNum = 0;
            // RewardType 1, 2 and 3 map to the fixed ids 99999, 100000 and 100002; other types use
            // TypeID directly.
            if (DataManager.Instance.LevelupRewardData[PlayerInfomation.Instance.Level].RewardType == 1)
            {
                tID = 99999;
            }
            else if (DataManager.Instance.LevelupRewardData[PlayerInfomation.Instance.Level].RewardType == 2)
            {
                tID = 100000; 
            }
            else if (DataManager.Instance.LevelupRewardData[PlayerInfomation.Instance.Level].RewardType == 3)
            {
                tID = 100002;
            }
            else
            {
                tID = DataManager.Instance.LevelupRewardData[PlayerInfomation.Instance.Level].TypeID;
            }
            tNum = DataManager.Instance.LevelupRewardData[PlayerInfomation.Instance.Level].count;
            PanelManagerCtrl.GetDialogComponent<Panel_DayRewardInfo>("DayRewardInfo_Dlg").Set(tID, tNum);
        }

        // This wait runs whether or not a reward exists, so the close button unlocks after 1.5
        // plus 2 seconds.
        yield return new WaitForSeconds(2.0f);
        m_CloseBtn.isEnabled = true;
    }

    private void RewardInfoBtn()
    {
        // The claim request is sent only when OK is pressed in the info dialog, and it goes out
        // before that dialog is destroyed.
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GetLevelupReward());

        PanelManagerCtrl.DestroyDialog("DayRewardInfo_Dlg");
    }
}
