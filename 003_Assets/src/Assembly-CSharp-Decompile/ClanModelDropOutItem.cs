/*
 * Fills numbered slot objects with item icons for the drops of one hard mission entry. Set stores
 * the ID, and LoadData destroys the icons from a previous call. It then reads that entry's drop ID
 * list and adds a draggable BagItem under the slot with the same index for each non-zero ID.
 * LoadRes resolves an icon texture from card or item data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClanModelDropOutItem : MonoBehaviour
{
    private int m_HardMissionID;
    [SerializeField]
    private BagItem m_BagPrefab;
    [SerializeField]
    private NGUIDraggablePanel m_DragPanel;
    [SerializeField]
    private List<GameObject> mListObject = new List<GameObject>();
    private List<BagItem> m_TextureList = new List<BagItem>();

    private void Start()
    {
    }

    public void Set(int tHardMissionID)
    {
        m_HardMissionID = tHardMissionID;
        LoadData();
    }

    private void LoadData()
    {
        int index = 0;
        // Index stays at 0 while RemoveAt shrinks the list, so the loop empties it.
        while (index < m_TextureList.Count)
        {
            Destroy(m_TextureList[index].gameObject);
            m_TextureList.RemoveAt(index);
        }

        ClanSearchMaterailData mD = DataManager.Instance.ClanSearchMaterailData[m_HardMissionID];

        // Drop i goes into slot i, so mListObject needs at least as many slots as DropIDList; a
        // zero ID leaves its slot empty.
        for (int i = 0; i < mD.DropIDList.Length; ++i)
        {
            if (mD.DropIDList[i] != 0)
            {
                var child = NGUITools.AddChild(mListObject[i], m_BagPrefab.gameObject);
                var bag = child.GetComponent<BagItem>();
                var panel = child.AddComponent<NGUIDragPanelContents>();
                panel.draggablePanel = m_DragPanel;
                bag.Set(mD.DropIDList[i], 0);
                m_TextureList.Add(bag);

                // The tip button on the slot is optional.
                var btn = mListObject[i].GetComponent<ItemTipsBtn>();
                if (btn != null)
                {
                    btn.Set(mD.DropIDList[i]);
                }
            }
        }
    }

    private void LoadRes(int fId, NGUITexture fIcon)
    {
        string textureName = string.Empty;
        // Card IDs use the card bundle name plus "_9"; any other ID is looked up in item data, and
        // if that lookup throws, an error is logged and an empty name is loaded.
        if (DataManager.Instance.CardData.ContainsKey(fId))
        {
            CardData cardData = DataManager.Instance.CardData[fId];
            textureName = string.Format("{0}{1}", cardData.BundleName, "_9");
        }
        else
        {
            try
            {
                textureName = DataManager.Instance.ItemData[fId].BundleName;
            }
            catch (Exception)
            {
                Debug.LogError("Map matirial ID is :" + fId);
            }
        }

        ResourceManager.LoadTexture(fIcon, textureName);
    }
}
