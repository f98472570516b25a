/*
 * Shows one equipment icon under a serialized parent transform. Each Set overload destroys the
 * icon already held, instantiates the shared equip prefab from ResourceManager, resets its local
 * transform and passes it the EquipmentInfo. OnClick opens the detail dialog for the held item,
 * and UpdateData forwards fresh data to it.
 */
using UnityEngine;


public class EquipHolder : MonoBehaviour
{
    [SerializeField]
    Transform m_EquipHolder;

    [SerializeField]
    GameObject m_NewObject;

    [SerializeField]
    GameObject m_Bg;

    [SerializeField]
    bool m_ShowDetailOnClick = false;

    public EquipItem Equip { get { return m_Equip; } }
    EquipItem m_Equip = null;

    // Use this for initialization
    void Start()
    {

    }

    public void Set(int id)
    {
        Set(new EquipmentInfo(id));
    }

    public void Set(EquipmentInfo info)
    {
        if (m_Equip != null)
        {
            GameObject.Destroy(m_Equip.gameObject);
        }

        GameObject obj = GameObject.Instantiate(ResourceManager.Instance.EquipPrefab) as GameObject;
        // Assigning transform.parent keeps the world position, so the local position, scale and
        // rotation are reset to sit the icon exactly on the holder.
        obj.transform.parent = m_EquipHolder;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.transform.localRotation = Quaternion.identity;

        m_Equip = obj.GetComponent<EquipItem>();
        m_Equip.Set(info);
    }
    public void Set(EquipmentInfo info,bool isShow)
    {
        if (m_Equip != null)
        {
            GameObject.Destroy(m_Equip.gameObject);
        }

        GameObject obj = GameObject.Instantiate(ResourceManager.Instance.EquipPrefab) as GameObject;
        obj.transform.parent = m_EquipHolder;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.transform.localRotation = Quaternion.identity;

        m_Equip = obj.GetComponent<EquipItem>();
        m_Equip.isShowUpgrade = isShow;
        m_Equip.Set(info);
    }
    public void Set(int id,bool isShow)
    {
        Set(new EquipmentInfo(id), isShow);
    }

    public void MakeEmpty()
    {
        if (m_Equip != null)
        {
            GameObject.Destroy(m_Equip.gameObject);
        }
    }

    public void OnClick()
    {
        // The detail dialog opens only when an item is held and m_ShowDetailOnClick is false.
        if (m_Equip != null && !m_ShowDetailOnClick)
        {
            SoundManager.Instance.uiSounds.Play("UI_TextClick", gameObject);
            PanelManagerCtrl.ShowDialog("EquipDetial_Dlg");
            PanelManagerCtrl.GetDialogComponent<Panel_EquipDetailManage>("EquipDetial_Dlg").Set(Equip.Info);
        }
    }

    public void UpdateData(EquipmentInfo tEquipment)
    {
        // Needs an earlier Set call, because m_Equip starts as null.
        m_Equip.UpdateData(tEquipment);
    }
}
