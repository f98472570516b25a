/*
 * Card counterpart of the equipment row: Set builds one CardItem from the card prefab under
 * m_CardTransform on first use and refreshes it afterwards, showing m_DeckIcon only for cards in
 * bag 1. SetPanel hooks the row's drag component to its scrolling panel.
 */
using UnityEngine;

public class DeckItem : MonoBehaviour
{
    public CardItem Card
    {
        get
        {
            return m_Card;
        }
    }

    [SerializeField]
    protected Transform m_CardTransform;
    [SerializeField]
    private NGUIDragPanelContents m_DragComp;
    [SerializeField]
    private GameObject m_DeckIcon;


    private CardItem m_Card;

    protected virtual void Start()
    {

    }
    protected virtual void OnDestroy()
    {

    }

    public virtual void Set(CardInfo cardInfo)
    {

        if (m_Card == null)
        {
            GameObject cardgo = Instantiate(ResourceManager.Instance.CardPrefab) as GameObject;
            cardgo.transform.parent = m_CardTransform;
            cardgo.transform.localPosition = Vector3.zero;
            cardgo.transform.localScale = Vector3.one;
            m_Card = cardgo.GetComponent<CardItem>();
        }
        m_Card.Set(cardInfo);
        if (m_DeckIcon != null)
        {
            if (cardInfo.BagID == 1)
            {
                m_DeckIcon.SetActive(true);
            }
            else
            {
                m_DeckIcon.SetActive(false);
            }
        }
    }
    public void SetPanel(NGUIDraggablePanel panel)
    {
        m_DragComp.draggablePanel = panel;
    }

    public void Show()
    {
        // Show does nothing before the first Set, because no card exists yet.
        if (m_Card != null)
        {
            m_Card.ShowOperabilityIcon();
        }
    }

}
