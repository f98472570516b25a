/*
 * Wraps one equipment item in a list row: Set builds a single child EquipItem from the shared
 * prefab under m_EquipTransform on first use, then refreshes it and the deck icon on each call.
 * SetPanel links the row's drag component to its scrolling panel, and subclasses extend Start,
 * OnDestroy and Set.
 */
using UnityEngine;

public class DeckEquipItem : MonoBehaviour
{
    public EquipItem Equip
    {
        get
        {
            return m_Equip;
        }
    }

    [SerializeField]
    protected Transform m_EquipTransform;
    [SerializeField]
    private NGUIDragPanelContents m_DragComp;
    [SerializeField]
    private GameObject m_DeckIcon;


    private EquipItem m_Equip;

    protected virtual void Start()
    {

    }
    protected virtual void OnDestroy()
    {

    }
    public virtual void Set(EquipmentInfo equipInfo)
    {

        // The child is created only once, so calling Set again on a reused row refreshes its data
        // instead of stacking copies.
        if (m_Equip == null)
        {
            GameObject cardgo = Instantiate(ResourceManager.Instance.EquipPrefab) as GameObject;
            cardgo.transform.parent = m_EquipTransform;
            cardgo.transform.localPosition = Vector3.zero;
            cardgo.transform.localScale = Vector3.one;
            m_Equip = cardgo.GetComponent<EquipItem>();
        }
        m_Equip.Set(equipInfo);
        if (m_DeckIcon != null)
        {
            if (equipInfo.BagID == 1)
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
}
