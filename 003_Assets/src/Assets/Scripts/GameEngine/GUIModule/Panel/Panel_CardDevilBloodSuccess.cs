/*
 * Shows the before-and-after result of a devil-blood use: both card names with their HP, attack
 * and defence, each written with a leading "+". The opener calls Set with the old and new card
 * info. The close button and the background button both destroy the dialog by its GameObject name.
 */
using UnityEngine;

public class Panel_CardDevilBloodSuccess : MonoBehaviour
{
    #region SerializeField
    [SerializeField]
    private NGUILabel m_OldName;
    [SerializeField]
    private NGUILabel m_NewName;
    [SerializeField]
    private NGUILabel m_OldHP;
    [SerializeField]
    private NGUILabel m_NewHP;
    [SerializeField]
    private NGUILabel m_OldAtk;
    [SerializeField]
    private NGUILabel m_NewAtk;
    [SerializeField]
    private NGUILabel m_OldDef;
    [SerializeField]
    private NGUILabel m_NewDef;
    [SerializeField]
    private XUIButton m_CloseBtn;
    [SerializeField]
    private XUIButton m_CloseBgBtn;
    #endregion SerializeField

    // Use this for initialization
    private void Start()
    {
        Init();
    }

    private void OnDestroy()
    {
    }

    /// <summary>
    /// Both the close button and the background button go to the same handler, so tapping outside
    /// the box also dismisses the dialog.
    /// </summary>
    private void Init()
    {
        m_CloseBtn.AddClickDelegate(CloseDelegate);
        m_CloseBgBtn.AddClickDelegate(CloseDelegate);
    }

    /// <summary>
    /// Fills the labels only. Nothing here keeps a reference to either card.
    /// </summary>
    private void InitInfo(CardInfo tOldCardInfo, CardInfo tNewCardInfo)
    {
        m_OldName.text = tOldCardInfo.CardName;
        m_NewName.text = tNewCardInfo.CardName;
        m_OldHP.text = "+" + tOldCardInfo.Hp;
        m_NewHP.text = "+" + tNewCardInfo.Hp;
        m_OldAtk.text = "+" + tOldCardInfo.Atk;
        m_NewAtk.text = "+" + tNewCardInfo.Atk;
        m_OldDef.text = "+" + tOldCardInfo.Def;
        m_NewDef.text = "+" + tNewCardInfo.Def;
    }

    /// <summary>
    /// Destroys the dialog through PanelManagerCtrl using this GameObject's name, which must match
    /// the name it was registered under.
    /// </summary>
    private void CloseDelegate(GameObject gObj)
    {
        PanelManagerCtrl.DestroyDialog(gameObject.name);
    }

    /// <summary>
    /// The only public entry point. The caller must pass both the old and the new card info.
    /// </summary>
    public void Set(CardInfo tOldCardInfo, CardInfo tNewCardInfo)
    {
        InitInfo(tOldCardInfo, tNewCardInfo);
    }
}
