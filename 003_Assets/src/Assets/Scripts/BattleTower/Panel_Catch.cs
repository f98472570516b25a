/*
 * Runs the catch screen: two buttons start a normal or an advanced catch, and a buy button opens
 * the mall. Start subscribes On_BagUpdate to the bag-update event and calls it once, and OnDestroy
 * removes the subscription. On_BagUpdate keeps both ticket counts and the enabled state of the
 * catch buttons in step with the player's tickets. Before a catch starts, ShowTipsInfo checks
 * whether the card bag is full. If it is, a confirm popup appears and its callback goes to the
 * mall or card home instead. A catch sets the mini-game type and opens the area selection panel
 * with it.
 */
using UnityEngine;

public class Panel_Catch : MonoBehaviour
{
    [SerializeField]
    private XUIButton   m_NormalCatch;
    [SerializeField]
    private XUIButton   m_AdvancedBtn;
    [SerializeField]
    private XUIButton   m_BuyButton;
    [SerializeField]
    private NGUILabel   m_CatchTicketNumText;
    [SerializeField]
    private NGUILabel   m_GlodTickNumText;

    private ESmallGameType m_Type;

    void    Start()
    {
        m_BuyButton.AddClickDelegate(BuyDelegate);
        MenuObject.Instance.onBagUpdate += On_BagUpdate;

        m_NormalCatch.AddClickDelegate(NormalDelegate);
        m_AdvancedBtn.AddClickDelegate(AdvanceDelegate);
        Panel_TopUI.Instance.SetBackPanel(string.Empty);
        On_BagUpdate();
    }

    void OnDestroy()
    {
        MenuObject.Instance.onBagUpdate -= On_BagUpdate;
    }

    private void NormalDelegate(GameObject obj)
    {
        // When the bag is full the catch is not started here; the popup callback decides what
        // happens next.
        if (ShowTipsInfo(false,SureNormalCatchEnough, SureeNormalCatchFullDecks))
        {
            return;
        }
        NormalCatch();
    }

    private void NormalCatch()
    {
        if (PlayerInfomation.Instance.TutorialState == 21) //小游戏教程
        {
            m_Type = new ESmallGameType(ESmallGameType.ESmallGameType_Tutorial);
        }
        else
        {
            m_Type = new ESmallGameType(ESmallGameType.ESmallGameType_Normal);
        }
        PanelManagerCtrl.BringIn("SelectArea_Panel", SwitchType.Move);
        // The area panel is brought in first, and only then is its component fetched and given the
        // id and the mode.
        PanelManagerCtrl.GetPanelComponent<Panel_SelectArea>("SelectArea_Panel").Init(40001, m_Type);

    }

    private void AdvanceDelegate(GameObject obj)
    {
        if (ShowTipsInfo(true,SureAdvanceCatchEnough, SureAdvanceCatchFullDecks))
        {
            return;
        }
        AdvanceCatch();
    }

    private void AdvanceCatch()
    {
        m_Type = new ESmallGameType(ESmallGameType.ESmallGameType_VIP);
        PanelManagerCtrl.BringIn("SelectArea_Panel", SwitchType.Move);
        PanelManagerCtrl.GetPanelComponent<Panel_SelectArea>("SelectArea_Panel").Init(40002, m_Type);
    }

    private bool ShowTipsInfo(bool isNormal, PopUpEndEvent fun, PopUpEndEvent funFull)
    {
        // Full means the card count has reached capacity, for example 50 cards with capacity 50.
        // The popup gets funFull as its callback, and returning true tells the caller not to start
        // the catch.
        if (PlayerInfomation.Instance.BagData.Count >= PlayerInfomation.Instance.BagCapacity)
        {
            PanelManagerCtrl.ShowConfirm(StringLoc.Loc("tBagIsFullInQuest"),
                        StringLoc.Loc("tBagFullInQuest_Increase"),
                        StringLoc.Loc("tBagFullInQuest_Disciples"), funFull);
            return true;
        }

        return false;
    }

    /// <summary>
    /// OK on the full-bag popup opens the mall on tab 4; any other result returns to card home.
    /// </summary>
    private void SureeNormalCatchFullDecks(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            BringInMall_Panel();
        }
        else
        {
            BringInCardHome_Panel();
        }
    }

    private void SureNormalCatchEnough(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            NormalCatch();
        }
        else
        {
            BringInCardHome_Panel();
        }
    }

    private void SureAdvanceCatchFullDecks(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            BringInMall_Panel();
        }
        else
        {
            BringInCardHome_Panel();
        }
    }

    private void SureAdvanceCatchEnough(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            AdvanceCatch();
        }
        else
        {
            BringInCardHome_Panel();
        }
    }

    private void BuyDelegate(GameObject obj)
    {
        PanelManagerCtrl.BringIn("Mall_Panel", SwitchType.Move);
        // The buy button opens the mall on tab 3, while the full-bag route opens it on tab 4.
        PanelManagerCtrl.GetPanelComponent<Panel_Mall>("Mall_Panel").SetTab(3);
        Panel_TopUI.Instance.SetTab(7);
    }


    private void On_BagUpdate()
    {
        if (m_CatchTicketNumText != null)
        {
            // Adding the char to an empty string produces a string, so three tickets display as
            // ×3.
            m_CatchTicketNumText.text = '×' + string.Empty + PlayerInfomation.Instance.CatchTicket.ToString();
        }
        if (m_GlodTickNumText != null)
        {
            m_GlodTickNumText.text = '×' + string.Empty + PlayerInfomation.Instance.GoldTicket.ToString();
        }
        // Each catch button is enabled only while its own ticket count is non-zero.
        if (PlayerInfomation.Instance.CatchTicket == 0)
        {
            m_NormalCatch.isEnabled = false;
        }
        else
        {
            m_NormalCatch.isEnabled = true;
        }
        if (PlayerInfomation.Instance.GoldTicket == 0)
        {
            m_AdvancedBtn.isEnabled = false;
        }
        else
        {
            m_AdvancedBtn.isEnabled = true;
        }
    }

    private void BringInCardHome_Panel()
    {
        PanelManagerCtrl.BringIn("CardHome_Panel", SwitchType.Move);
        // After returning to card home, its back action leads to StartNew_Panel and tab 4 is
        // selected in the top bar.
        Panel_TopUI.Instance.SetBackPanel("StartNew_Panel");
        Panel_TopUI.Instance.SetTab(4);
    }

    private void BringInMall_Panel()
    {
        PanelManagerCtrl.BringIn("Mall_Panel", SwitchType.Move);
        PanelManagerCtrl.GetPanelComponent<Panel_Mall>("Mall_Panel").SetTab(4);
        Panel_TopUI.Instance.SetTab(7);
    }
}
