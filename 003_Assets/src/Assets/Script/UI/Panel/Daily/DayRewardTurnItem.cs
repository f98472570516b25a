/*
 * One slot in TurnCard_Dlg: Set records its index and shows either a card built from the card
 * prefab or an item icon, depending on which table holds the id. Preview rotates the slot to 180
 * or 0 degrees about Y over the given time. A click stores the index in Panel_TurnCard.TurnIndex,
 * hides the box, shows the wait indicator and sends the random reward request.
 */
using UnityEngine;

public class DayRewardTurnItem : MonoBehaviour
{
    public int TZ;
    [SerializeField]
    private GameObject gameObject;
    [SerializeField]
    private NGUITexture m_BagbgTexture;
    [SerializeField]
    private NGUITexture m_BagTexture;
    [SerializeField]
    private Transform m_Holder;
    


    private CardItem m_Card;
    [SerializeField]
    private GameObject m_CardObject;

    [SerializeField]
    private GameObject m_BagObject;

    private int TurnIndex;
    public int ItemID = 0;


	void Start ()
    {
        
	}
    void HiedObject()
    {
        NGUITools.SetActive(m_CardObject, false);
        NGUITools.SetActive(m_BagObject, false);
    }
    void LoadCard(int id)
    {
        NGUITools.SetActive(m_CardObject, true);
        // The card is built once and reused by later Set calls; its own NGUIPanel component is
        // removed right after instantiation.
        if (m_Card == null)
        {
            GameObject cardgo = Instantiate(ResourceManager.Instance.CardPrefab) as GameObject;
            cardgo.transform.parent = m_Holder;
            cardgo.transform.localPosition = Vector3.zero;
            cardgo.transform.localScale = Vector3.one;
            cardgo.transform.localRotation = Quaternion.identity;
            Destroy(cardgo.GetComponent<NGUIPanel>());
            m_Card = cardgo.GetComponent<CardItem>();
        }
        m_Card.Set(new CardInfo(id));
    }
    void LoadBag(int ID)
    {
        NGUITools.SetActive(m_BagObject, true);
        ResourceManager.LoadTexture(m_BagbgTexture, "bonus");
        // The four fixed ids map in order to GameEnum.ItemIcon entries 0 to 3. Any other id loads
        // its ItemData bundle, and an id missing there leaves the previous texture.
        if (ID == 200000)
        {
            ResourceManager.LoadTexture(m_BagTexture, GameEnum.ItemIcon[0]);
        }
        else if (ID == 300000)
        {
            ResourceManager.LoadTexture(m_BagTexture, GameEnum.ItemIcon[1]);
        }
        else if (ID == 400000)
        {
            ResourceManager.LoadTexture(m_BagTexture, GameEnum.ItemIcon[2]);
        }
        else if (ID == 500000)
        {
            ResourceManager.LoadTexture(m_BagTexture, GameEnum.ItemIcon[3]);
        }
        else
        {

            if(DataManager.Instance.ItemData.ContainsKey(ID))
            ResourceManager.LoadTexture(m_BagTexture, DataManager.Instance.ItemData[ID].BundleName);
        }

    }

    public void Set(int ID,int tIndex)
    {
        TurnIndex = tIndex;
        // Both views are hidden first, so an id found in neither table leaves the slot empty.
        HiedObject();
        ItemID = ID;
        // CardData is checked first, so an id present in both tables shows as a card.
        if (DataManager.Instance.CardData.ContainsKey(ID))
        {
            LoadCard(ID);
        }
        else if (DataManager.Instance.ItemData.ContainsKey(ID) || ID == 200000 || ID == 300000 || ID == 400000 || ID == 500000)
        {
            LoadBag(ID);
        }
    }
    public void Preview(bool show, float qTime)
    {
        if (show)
        {
            TweenRotation.Begin(gameObject, qTime, Quaternion.Euler(0f, 180f, 0f));
        }
        else
        {
            TweenRotation.Begin(gameObject, qTime, Quaternion.Euler(0f, 0f, 0f));
        }
    }

    public void OnClick()
    {
        SoundManager.Instance.uiSounds.Play("UI_CardGame_Flip", gameObject);
        Panel_TurnCard.TurnIndex = TurnIndex;
        PanelManagerCtrl.GetDialogComponent<Panel_TurnCard>("TurnCard_Dlg").ShowBox(false);
        PanelManagerCtrl.ShowWait();
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.dayRewardRandomItemReq());
    }
}
