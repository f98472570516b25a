/*
 * Displays a reward list dialog with an optional OK action. The opener calls set to fill the
 * title, the text and the items, and may attach onClickOKBtn. OK runs that handler once and closes
 * the dialog, while Cancel or any collection update just closes it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_CollectionReward : MonoBehaviour {

    [SerializeField]
    XUIButton m_CanCelBtn;
    [SerializeField]
    XUIButton m_okBtn;
    [SerializeField]
    NGUILabel m_Title;
    [SerializeField]
    NGUILabel m_Content;
    [SerializeField]
    NGUIGrid m_Grid;
    [SerializeField]
    NGUIDraggablePanel m_Panel;
    [SerializeField]
    GameObject m_ItemPrefab;

    public delegate void OnClickOKBtn();
    public OnClickOKBtn onClickOKBtn;
    void Start () {
        m_CanCelBtn.AddClickDelegate(CanCelDelegate);
        m_okBtn.AddClickDelegate(OkDelegate);
        MenuObject.Instance.onUpdateCollection += On_UpdateCollection;
    }
    void OnDestroy(){
        MenuObject.Instance.onUpdateCollection -= On_UpdateCollection;
    }
    void On_UpdateCollection(){
        PanelManagerCtrl.DestroyDialog("CollectionReward_Dlg");
    }

    void CanCelDelegate(GameObject obj){
        PanelManagerCtrl.DestroyDialog("CollectionReward_Dlg");
    }
    /// <summary>
    /// With no handler attached, an OK click does nothing. The handler is cleared before the dialog
    /// closes, so it runs only once.
    /// </summary>
    void OkDelegate(GameObject obj){
        if(onClickOKBtn!=null){
            onClickOKBtn();
            onClickOKBtn = null;
            
            PanelManagerCtrl.DestroyDialog("CollectionReward_Dlg");
        }
    }
    public void set(string title ,string content, Dictionary<int,int> reward ,bool isShowOKBtn){
        m_Title.text = title;
        m_Content.text = content;
        foreach(KeyValuePair<int,int> tS in reward){
            CreateItem(tS.Key,tS.Value);
        }
        SetPosition(reward.Count);
        if(!isShowOKBtn){
            m_okBtn.isEnabled = false;
            NGUITools.SetActive(m_Title.gameObject,false);
        }else{
            m_okBtn.isEnabled = true;
        }
    }

    /// <summary>
    /// Centres the grid by shifting it left by half the span from the first to the last cell,
    /// counting at most five cells. A cellWidth of 100 with 3 items moves it by -100.
    /// </summary>
    void SetPosition(int num){
        if(num>5){
            num = 5;
        }
        float delatW = - m_Grid.cellWidth *(num-1) /2f;
        m_Grid.transform.localPosition = new Vector3(m_Grid.transform.localPosition.x + delatW,m_Grid.transform.localPosition.y,m_Grid.transform.localPosition.z);
    }

    void CreateItem(int id ,int val){

        GameObject go = Instantiate(m_ItemPrefab) as GameObject;
        BagItem _Item = go.GetComponent<BagItem>();
        go.transform.parent = m_Grid.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        // Zero-pads the id to three digits, so id 7 gives "Item007".
        go.name = string.Format("Item{0:000}",id);
        _Item.Set(id,val);
    }
}
