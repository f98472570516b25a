/*
 * A slot that spawns a card prefab under a holder transform, fills it through CardItem, and sets a
 * "new" marker from the player's collection records. Set replaces any card already held, and
 * MakeEmpty removes it and shows the placeholder background again. Inspector flags decide whether
 * a click does anything and which of three detail dialogs it opens, passing the held card's info
 * to that dialog.
 */
using UnityEngine;

public class CardHolder : MonoBehaviour
{
    [SerializeField]
    Transform m_Holder;
    [SerializeField]
    bool m_ShowDetailOnClick = false;
    [SerializeField]
    bool m_IsMyCard;

    [SerializeField] GameObject m_NewObject;

    [SerializeField]
    bool m_IsShowBg;

    [SerializeField]
    bool m_IsNoShowDetail;

    [SerializeField] GameObject m_Bg;

    CardItem m_Card;

    public CardItem Card
    {
        get { return m_Card; }
    }

    public bool isCanUpdarde;


    // Use this for initialization
    void Start()
    {
    }

    public void Set(int id)
    {
        Set(new CardInfo(id));
    }
    /// <summary>
    /// Makes clicks open CardDetailN_Dlg; this wins over m_IsMyCard, but only takes effect while
    /// m_ShowDetailOnClick is true.
    /// </summary>
    public void SetSNotShowDetail()
    {
        m_IsNoShowDetail = true;
    }
    /// <summary>
    /// Destroys the previous card first, so repeated calls replace the shown card rather than
    /// stacking copies under the holder.
    /// </summary>
    public void Set(CardInfo info)
    {
        if (m_Card != null)
        {
            Destroy(m_Card.gameObject);
        }
        GameObject icon = Instantiate(ResourceManager.Instance.CardPrefab) as GameObject;
        // The parent is assigned before the local position, scale and rotation are reset, so those
        // values are relative to the holder and the card sits at its origin.
        icon.transform.parent = m_Holder;
        icon.transform.localPosition = Vector3.zero;
        icon.transform.localScale = Vector3.one;
        icon.transform.localRotation = Quaternion.identity;
        m_Card = icon.GetComponent<CardItem>();

        // While a card occupies the slot, the background is hidden; MakeEmpty turns it back on
        // under the same two conditions.
        if (null != m_Bg &&  m_IsShowBg == true)
        {
            NGUITools.SetActive(m_Bg, false);
        }

        m_Card.Set(info);
        if (null != m_NewObject)
        {
            // A card ID with no collection record counts as new, so the marker shows; otherwise
            // the record's IsNew flag decides.
            if (PlayerInfomation.Instance.CollectInfo.ContainsKey(info.ID))
            {
                m_NewObject.SetActive(PlayerInfomation.Instance.CollectInfo[info.ID].IsNew);
            }
            else
            {
                m_NewObject.SetActive(true);
            }
            
        }
    }

    public void Show()
    {
        if (Card != null)
        {
            Card.ShowOperabilityIcon();
        }
    }

    /// <summary>
    /// The background is restored only when a card was actually present, so calling this on an
    /// empty holder changes nothing.
    /// </summary>
    public void MakeEmpty()
    {
        if (m_Card != null)
        {
            Destroy(m_Card.gameObject);

            if (null != m_Bg && m_IsShowBg == true)
            {
                NGUITools.SetActive(m_Bg, true);
            }
        }
    }

    /// <summary>
    /// Clicks need both the detail flag and a held card. The dialog is chosen in order:
    /// CardDetailN_Dlg if details are suppressed, then CardDetailManage_Dlg for the player's own
    /// card, else CardDetail_Dlg.
    /// </summary>
    public void OnClick()
    {
        if (m_ShowDetailOnClick && m_Card != null)
        {
            SoundManager.Instance.uiSounds.Play("UI_TextClick", this.gameObject);
            if (m_IsNoShowDetail)
            {
                PanelManagerCtrl.ShowDialog("CardDetailN_Dlg");
                PanelManagerCtrl.GetDialogComponent<Panel_CardDetail>("CardDetailN_Dlg").Set(m_Card.Info);
            }
            else if (m_IsMyCard)
            {
                PanelManagerCtrl.ShowDialog("CardDetailManage_Dlg");
                PanelManagerCtrl.GetDialogComponent<Panel_CardDetail>("CardDetailManage_Dlg").Set(m_Card.Info);
            }
            else
            {
                PanelManagerCtrl.ShowDialog("CardDetail_Dlg");
                PanelManagerCtrl.GetDialogComponent<Panel_CardDetail>("CardDetail_Dlg").Set(m_Card.Info);
            }
            
        }
    }

    public void SetShowDetail(bool isShow)
    {
        m_ShowDetailOnClick = isShow;
    }

    public bool IsShowDetail()
    {
        return m_ShowDetailOnClick;
    }

}
