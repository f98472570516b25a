using UnityEngine;

// An item of the bag, a reward or a shop: its icon and name from the item table, and its count.
public class BagItem : MonoBehaviour
{
    [SerializeField]
    NGUITexture m_Icon;
    [SerializeField]
    NGUILabel m_NameText;
    [SerializeField]
    NGUILabel m_NumText;

    public int ID { get; private set; }

    public void Set(int id, int num)
    {
        ID = id;
        UseItemData data;
        if (DataManager.Instance.ItemData.TryGetValue(id, out data))
        {
            m_NameText.text = data.Name;
            ResourceManager.LoadTexture(m_Icon, data.BundleName);
        }
        updateBagNum(id, num);
    }

    // an item that is not in the item table: its own icon and a count
    public void SetOther(int num, string iconName)
    {
        ID = 0;
        ResourceManager.LoadTexture(m_Icon, iconName);
        m_NumText.text = num.ToString();
    }

    public void updateBagNum(int id, int num)
    {
        ID = id;
        m_NumText.text = num.ToString();
    }

    public void hideIcon()
    {
        NGUITools.SetActive(m_Icon.gameObject, false);
    }
}
