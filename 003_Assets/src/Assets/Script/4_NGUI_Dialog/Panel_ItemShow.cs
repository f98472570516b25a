/*
 * Reward dialog that shows a single item picked from a reward dictionary and keeps any awarded
 * cards. On click it closes itself, shows the background, and moves on to the card gacha panel if
 * cards were collected. Otherwise it returns to the arena or quest panel, depending on the top UI
 * tab.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_ItemShow : MonoBehaviour
{
    [SerializeField]
    private BagItem m_BagItemShow;

    [SerializeField]
    private NGUILabel m_Title;
    
    [SerializeField]
    private NGUILabel m_ShowItemInfo;

    /// <summary>
    /// Cards are appended by every Set call and never cleared here, so repeated calls accumulate
    /// them.
    /// </summary>
    private List<CardInfo> m_CardList = new List<CardInfo>();

    private void Start()
    {

    }

    private void OnClick()
    {
        PanelManagerCtrl.DestroyDialog("ItemShow_Dlg");
        ResourceManager.UnloadLevel();

        NGUITools.SetActive(PanelManagerCtrl.Instance.m_BGObject, true);
        // A non-empty list sends the player to CardGacha_Panel to see the collected cards, with
        // Quest_Panel as its back target. The top UI is only re-shown on the other branch.
        if (m_CardList.Count > 0)
        {
			PanelManagerCtrl.BringIn("CardGacha_Panel", SwitchType.None);
            PanelManagerCtrl.GetPanelComponent<Panel_CardGacha>("CardGacha_Panel").Set(m_CardList, StringLoc.Loc("tRewardCollected"));
            PanelManagerCtrl.GetPanelComponent<Panel_CardGacha>("CardGacha_Panel").BackPanel = "Quest_Panel";
        }
        else
        {
            // Tab 2 returns to the arena panel. Any other tab returns to the quest panel.
            if (Panel_TopUI.Instance.GetTab() == 2)
            {
                PanelManagerCtrl.BringIn("Arena_Panel", SwitchType.Fade);
            }
            else
            {
                PanelManagerCtrl.BringIn("Quest_Panel", SwitchType.Fade);
            }
            Panel_TopUI.Instance.Show(0.5f);
        }
    }

    public void Set(int _ID, List<CardInfo> cardlist)
    {
    }

	/// <summary>
	/// Sets the info.
	/// </summary>
	/// <param name='reward'>Reward.</param>
	/// <param name='cardlist'>Cardlist.</param>
	public void Set(Dictionary<int,int> reward,List<CardInfo> cardlist)
	{
		// Cards are stored before the item is displayed. The sound plays even when nothing in the
		// reward is shown.
		AddCardList(cardlist);
		CreateALlItem(reward);
		SoundManager.Instance.uiSounds.Play("MW_SFX_UI_Captus", gameObject);
	}
	
	/// <summary>
	/// Adds the card list.
	/// </summary>
	/// <param name='cardlist'>Cardlist.</param>
    private void AddCardList(List<CardInfo> cardlist)
    {
        if (cardlist != null)
        {
			foreach(CardInfo card in cardlist)
			{
				m_CardList.Add(card);
			}
			
        }
    }
	
	/// <summary>
	/// Creates the A ll item.
	/// </summary>
	/// <param name='reward'>Reward.</param>
    private void CreateALlItem(Dictionary<int, int> reward)
    {
        int num = 0;
        if (reward != null)
        {
            foreach (KeyValuePair<int, int> pair in reward)
            {
                // Keys 99999 through 100008 are skipped because both bounds are exclusive.
                if (pair.Key > 99998 && pair.Key < 100009)
                {
                    continue;
                }
                // Only keys found in ItemData can be shown. Because of the break below, the first
                // qualifying entry in dictionary enumeration order is the one displayed.
                if (DataManager.Instance.ItemData.ContainsKey(pair.Key))
                {
                    m_BagItemShow.Set(pair.Key, pair.Value);
                    num++;
                    m_Title.text = string.Format(StringLoc.Loc("tItemShowTitle"), DataManager.Instance.ItemData[pair.Key].Name);
                    // Only items 20001 and 40001 set an extra description. For any other item the
                    // info label keeps whatever text it already had.
                    if (pair.Key == 20001)
                    {
                        m_ShowItemInfo.text = StringLoc.Loc("UI_ItemShow_Function");
                    }
                    else if (pair.Key == 40001)
                    {
                        m_ShowItemInfo.text = StringLoc.Loc("UI_ItemShow_Function_Captus");
                    }
                    break;
                }
            }
        }
    }
 }
