/*
 * Shows one material requirement: an icon for the item, and how many the player holds against how
 * many are needed, with iSEnough recording whether the need is met. Set stores the id and the
 * required amount, rebuilds the icon and refreshes the count. PlayMove spawns a temporary copy of
 * the icon that slides toward a target and destroys itself when its tween finishes.
 */
using UnityEngine;

public class EquipMatirialItem : MonoBehaviour {

    public int m_ItemID ;

    public int ItemSlot;

    [SerializeField]
    NGUILabel m_MatirilaNum;

    [SerializeField]
    Transform m_MoveHolder;

    public bool iSEnough=false;

    int m_NeddMatirilaNum;

    [SerializeField]
    Transform m_Holder;

    NGUITexture m_MatirialIcon;

    /// <summary>
    /// May be called again on the same widget; CreateIcon destroys the previous icon first.
    /// </summary>
    public void Set(int fItemID,int fItemValue)
    {
        m_ItemID = fItemID;

        ItemSlot = PlayerInfomation.Instance.BankBagData.Get(m_ItemID);

        m_NeddMatirilaNum = fItemValue;

        CreateIcon();
        UpdateNum();
    }

    void CreateIcon()
    {
        // Destroying the old icon keeps repeated Set calls from stacking icons under m_Holder.
        if(m_MatirialIcon!=null)
        {
            GameObject.Destroy (m_MatirialIcon.gameObject);
        }
        var lObj = new GameObject();
        lObj.transform.parent = m_Holder;
        lObj.transform.localPosition = Vector3.zero;
        lObj.transform.forward = Vector3.forward * -5;
        lObj.transform.localRotation = Quaternion.identity;
        lObj.transform.localScale = new Vector3(251,244,0);
        m_MatirialIcon =lObj.AddComponent<NGUITexture>();
        m_MatirialIcon.shader = Shader.Find("Unlit/Transparent Colored");

        string icon = DataManager.Instance.ItemData[m_ItemID].BundleName;

        // Ids 99999 through 100008 take their icon from GameEnum.ItemIcon instead: 99999 maps to
        // index 0, 100003 to index 4, and 100008 to index 9. ItemData is still read first for
        // these ids.
        if(m_ItemID>99998 && m_ItemID < 100009 )
        {
            icon = GameEnum.ItemIcon[m_ItemID-99998-1];
        }
        ResourceManager.LoadTexture(m_MatirialIcon, icon);
    }

    public void PlayMove(Transform tTar)
    {
        // Without an icon from Set there is nothing to fly, so the call does nothing.
        if(m_MatirialIcon == null) return;
        GameObject lObj = NGUITools.AddChild(m_MoveHolder.gameObject);
        lObj.transform.position = transform.position;
        GameObject lChildObj= NGUITools.AddChild(lObj);
        NGUITexture lNGUITexture = lChildObj.AddComponent<NGUITexture> ();
        lNGUITexture.shader = Shader.Find("Unlit/Transparent Colored");

        string icon = DataManager.Instance.ItemData[m_ItemID].BundleName;
        if(m_ItemID>99998 && m_ItemID < 100009 )
        {
            icon = GameEnum.ItemIcon[m_ItemID-99998-1];
        }
        ResourceManager.LoadTexture(lNGUITexture, icon);

        lNGUITexture.transform.localRotation = Quaternion.identity;
        lNGUITexture.transform.localScale = new Vector3(251,244,0);

        // The texture sits on a child pushed back along z, while the parent lObj carries the
        // tween.
        lChildObj.transform.localPosition = new Vector3(0,0,-300);

        // Moves lObj to the target's local position over 0.35 seconds; the finished handler
        // receives this tweener.
        TweenPosition lTweenPos = TweenPosition.Begin(lObj,0.35f,tTar.localPosition);
        lTweenPos.onFinished +=new NGUITweener.OnFinished(OnMoveFinished);
    }

    private void OnMoveFinished(NGUITweener tTweener)
    {
        // The tweener lives on lObj, so this removes the flying copy together with its texture
        // child.
        GameObject.Destroy (tTweener.gameObject );
    }

    void UpdateNum()
    {
        int count = PlayerInfomation.Instance.BankBagData.GetNum(m_ItemID);

        // Holding 5 of a needed 3 sets iSEnough true, and holding 2 sets it false; the held count
        // is wrapped in a different NGUI color code in each case.
        if(count >= m_NeddMatirilaNum)
        {
            m_MatirilaNum.text = string.Format( StringLoc.Loc("tHaveOfNeddMatirial"), "[00ff00]" + count + "[-]",m_NeddMatirilaNum );
            iSEnough = true;
        }
        else
        {
            iSEnough = false;
            m_MatirilaNum.text = string.Format( StringLoc.Loc("tHaveOfNeddMatirial"), "[ff0000]" + count + "[-]",m_NeddMatirilaNum );
        }
    }
}
