/*
 * Shows the pending new friend in a search item and clears PlayerInfomation.NewFriend so it
 * appears only once; the add and close buttons both just destroy the dialog.
 */
using UnityEngine;

public class Panel_NewFriend : MonoBehaviour
{

    [SerializeField]
    private FriendSearchItem m_Item;

    [SerializeField]
    private XUIButton m_CloseButton;

    [SerializeField]
    private XUIButton m_AddButton;


    void Start()
    {
        m_Item.Set(PlayerInfomation.Instance.NewFriend);
        PlayerInfomation.Instance.NewFriend = null;
        m_AddButton.AddClickDelegate(CloseDelegate);
        m_CloseButton.AddClickDelegate(CloseDelegate);
    }

    void CloseDelegate(GameObject obj)
    {
        PanelManagerCtrl.DestroyDialog("NewFriend_Dlg");
    }

}
