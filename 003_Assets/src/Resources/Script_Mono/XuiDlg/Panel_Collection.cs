/*
 * Shows one card set per page in a paged collection view and lets the player claim a set's reward
 * once every card in it is collected. Start picks the opening page; each page turn then slides the
 * old grid out, spawns a fresh grid clone that slides in, and refreshes the labels and the
 * completion effect for m_CurrentPage. m_IsMove and the disabled page-button colliders block
 * further turns until the outgoing grid's tween finishes. Claiming goes through the reward dialog,
 * which sends a request for m_CurrentPage; the collection update event then refreshes the effect
 * and the button.
 */
using System.Collections.Generic;
using UnityEngine;
using msg;

public class Panel_Collection : MonoBehaviour {

    [SerializeField]
    GameObject m_OverReward;
    [SerializeField]
    float m_DurationMove = 0.8f;
    [SerializeField]
    Transform m_Vfx;
    [SerializeField]
    GameObject m_GridCardParent;
    [SerializeField]
    XUIButton m_NextPageBtn;
    [SerializeField]
    XUIButton m_PrevPageBtn;
    [SerializeField]
    XUIButton m_GetRewardBtn;
    [SerializeField]
    NGUILabel m_StatusText;
    [SerializeField]
    NGUILabel m_pageText;
    [SerializeField]
    NGUILabel m_SetNameText;
    [SerializeField]
    GameObject m_GridCard;

    /// <summary>
    /// Number of card sets; pages run from 1 to this value and are used directly as keys into
    /// CardSetData.
    /// </summary>
    int m_MaxPage;
    int m_CurrentPage= 1;

    GameObject m_CurrentGridCard;
    [SerializeField]
    NGUILabel m_CollectionInfo;

    /// <summary>
    /// Set from a page-turn click until ShowDestroy runs for the outgoing grid, so clicks during a
    /// slide are dropped.
    /// </summary>
    bool m_IsMove;

    void Start () {
        Panel_TopUI.Instance.SetBackPanel("More_Panel");
        m_MaxPage = DataManager.Instance.CardSetData.Count;
        m_NextPageBtn.AddClickDelegate(NextPageDelegate);
        m_PrevPageBtn.AddClickDelegate(PrevPageDelegate);
        m_GetRewardBtn.AddClickDelegate(GetRewardDelegate);
        MenuObject.Instance.onUpdateCollection += On_UpdateCollection;
        FindCollectionGrid();
    }
    void OnStart(){
        if(PlayerInfomation.Instance.Level<=3){
            TutorialManager.Instance.StartClientTutorial(101,5);
        }
    }
    void OnDestroy(){
        MenuObject.Instance.onUpdateCollection -= On_UpdateCollection;
    }
    /// <summary>
    /// Opens on the first set that is complete but not yet claimed, or on page 1 when there is
    /// none. With sets 1 and 3 complete and set 1 claimed, page 3 is chosen. The grid spawns at x =
    /// -600, its tween target, so it appears without sliding.
    /// </summary>
    void FindCollectionGrid(){
	int tCurPage = 1;
        for(int i =0; i< DataManager.Instance.CardSetData.Count;i++){
            if(CompleteCollection(i+1)){
                if(!GetRewarCompleteCollectionPage(i+1)){
                    tCurPage = i+1;
                    break;
                }
            }
        }
        m_CurrentPage = tCurPage;
        bool isCollection = MoveToCurrGrid(-600,m_CurrentPage);
        FillPage(isCollection);
    }

    /// <summary>
    /// The old grid slides off to x = -2300 and is destroyed by ShowDestroy on arrival, while the
    /// new grid starts at x = 1000 and slides in to -600. MoveRight mirrors this with x = 1100 and
    /// x = -2300.
    /// </summary>
    bool MoveLeft(int page){
        TweenPosition t = TweenPosition.Begin(m_CurrentGridCard,m_DurationMove,new Vector3(-2300,0250,0));
        t.method = NGUITweener.Method.EaseInOut;
        t.onFinished += ShowDestroy;
        return MoveToCurrGrid(1000,page);
    }
    bool MoveRight(int page ){
        TweenPosition t = TweenPosition.Begin(m_CurrentGridCard,m_DurationMove,new Vector3(1100,0250,0));
        t.method = NGUITweener.Method.EaseInOut;
        t.onFinished += ShowDestroy;
        return MoveToCurrGrid(-2300,page);
    }
    /// <summary>
    /// Clones the m_GridCard template under m_GridCardParent at x = tx, lets its GridCards fill in
    /// the page, and tweens it to the resting x = -600. The FindCardS result is handed up to
    /// FillPage as the completion flag for the labels.
    /// </summary>
    bool MoveToCurrGrid(float tx,int page){
        GameObject gridObj = Instantiate(m_GridCard) as GameObject;
        gridObj.transform.parent = m_GridCardParent.transform;
        gridObj.transform.localPosition= new Vector3(tx,0250,0);
        gridObj.transform.localScale = Vector3.one;
        gridObj.SetActive(true);
        GridCards gCards = gridObj.GetComponentInChildren<GridCards>();
        bool iscollection = gCards.FindCardS(page);
        NGUIPanel[] panels = gridObj.GetComponentsInChildren<NGUIPanel>();
        foreach(NGUIPanel panel  in panels){
            Destroy(panel);
        }
        m_CurrentGridCard = gridObj;
        TweenPosition t = TweenPosition.Begin(gridObj,m_DurationMove,new Vector3(-600,0250,0));
        t.method = NGUITweener.Method.EaseInOut;
        t.onFinished += Show;
        return iscollection;

    }

    void ShowPageBtnBox(bool tShow){
        BoxCollider m_PrevPageBtnBox = m_PrevPageBtn.GetComponent<BoxCollider>();
        m_PrevPageBtnBox.enabled = tShow;
        BoxCollider m_NextPageBtnBox = m_NextPageBtn.GetComponent<BoxCollider>();
        m_NextPageBtnBox.enabled = tShow;
    }

    void FillPage(bool isCollection){
        updateCollectionInfo(isCollection);
        CreateVfx();
    }
    void NextPageDelegate(GameObject obj){
        if(m_IsMove){
            return;
        }
        m_IsMove = true;
        ShowPageBtnBox(false);
        m_CurrentPage ++;
        m_CurrentPage = endIndex(m_CurrentPage,1,m_MaxPage);
        bool iscollection = MoveLeft(m_CurrentPage);
        FillPage(iscollection);
    }
    void PrevPageDelegate(GameObject obj){
        if(m_IsMove){
            return;
        }
        m_IsMove = true;
        ShowPageBtnBox(false);
        m_CurrentPage--;
        m_CurrentPage = endIndex(m_CurrentPage,1,m_MaxPage);
        bool iscollection = MoveRight(m_CurrentPage);
        FillPage(iscollection);
    }
    /// <summary>
    /// The dialog's OK button is enabled only when the current set is complete. The claim handler
    /// is attached only while the reward is unclaimed, so a claimed set shows its reward list but
    /// OK sends nothing.
    /// </summary>
    void GetRewardDelegate(GameObject obj){
        PanelManagerCtrl.ShowDialog("CollectionReward_Dlg");
        bool isGetRecordCollection = GetRewarCompleteCollection();
        PanelManagerCtrl.GetDialogComponent<Panel_CollectionReward>("CollectionReward_Dlg").set("Reward",StringLoc.Loc("tRewardContent"),getRewardGroup(),CompleteCollection());
        if(!isGetRecordCollection)
            PanelManagerCtrl.GetDialogComponent<Panel_CollectionReward>("CollectionReward_Dlg").onClickOKBtn += GetReward;
    }
    /// <summary>
    /// The answer arrives later through the collection update event handled by On_UpdateCollection.
    /// </summary>
    void GetReward(){
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GetCardSetReward(m_CurrentPage));
        PanelManagerCtrl.ShowWait();
    }

    Dictionary<int,int> getRewardGroup(){
        CardSetData tSetData = DataManager.Instance.CardSetData[m_CurrentPage];
        return tSetData.ItemReward;
    }
    /// <summary>
    /// Once the current set's reward is recorded as claimed, CreateVfx removes the effect and the
    /// claim button is disabled.
    /// </summary>
    void On_UpdateCollection(){
        if(GetRewarCompleteCollection()){
            CreateVfx();
            m_GetRewardBtn.isEnabled = false;
        }
    }
    /// <summary>
    /// The status line is the share of all cards collected, to two decimals: 45 of 180 cards gives
    /// "25.00%". The reward button is re-enabled on every refresh and disabled again only for a
    /// complete set that is already claimed. An incomplete set shows how many of its cards are
    /// still missing.
    /// </summary>
    void updateCollectionInfo(bool isCollectionOver){
        CardSetData tData= DataManager.Instance.CardSetData[m_CurrentPage];
        m_StatusText.text = string.Format("{0:0.00}%",(float)PlayerInfomation.Instance.CollectInfo.Count/(float)DataManager.Instance.CardData.Count*100f);
        m_pageText.text = string.Format("{0}/{1}",m_CurrentPage,m_MaxPage );
        m_SetNameText.text = tData.Name;
        m_GetRewardBtn.gameObject.SetActive(true);
        m_GetRewardBtn.isEnabled = true;
        if(isCollectionOver){
            m_CollectionInfo.text = StringLoc.Loc("tRewardContent");
            if(GetRewarCompleteCollection()){
                m_GetRewardBtn.isEnabled = false;
                m_CollectionInfo.text = StringLoc.Loc("tOverReward");
            }
        } else{
            NGUILabel label= m_GetRewardBtn.GetComponentInChildren<NGUILabel>();
            label.text = StringLoc.Loc("tReward");
            m_CollectionInfo.text = string.Format(StringLoc.Loc("tNoOverReward"),FindCardNum(m_CurrentPage));
        }

    }
    bool GetRewarCompleteCollection(){
        CardSetData tSetData = DataManager.Instance.CardSetData[m_CurrentPage];
        if(PlayerInfomation.Instance.CollectGroupInfo.ContainsKey(tSetData.Id))
            return true;
        return false;
    }
    bool GetRewarCompleteCollectionPage(int tPage){
        CardSetData tSetData = DataManager.Instance.CardSetData[tPage];
        if(PlayerInfomation.Instance.CollectGroupInfo.ContainsKey(tSetData.Id))
            return true;
        return false;
    }
    /// <summary>
    /// Wraps page turns around the ends: with 5 sets, page 6 becomes 1 and page 0 becomes 5.
    /// </summary>
    int endIndex(int page,int min ,int max){
        if(page < min)
            page = max;
        else if (page >max)
            page = min;
        return page;
    }
    /// <summary>
    /// Counts the set's cards missing from CollectInfo: 6 card IDs with 4 collected gives 2. It
    /// also assigns page to m_CurrentPage.
    /// </summary>
    int FindCardNum(int page){
        m_CurrentPage = page;
        CardSetData tSetData = DataManager.Instance.CardSetData[m_CurrentPage];
        int Num = tSetData.CardID.Length;
        for(int i =0 ;i<tSetData.CardID.Length;i++){
            if(i<tSetData.CardID.Length){
                int tID = tSetData.CardID[i];
                if(PlayerInfomation.Instance.CollectInfo.ContainsKey(tID))
                    Num--;
            }
        }
        return Num; }

    /// <summary>
    /// True when no card of the set is missing; a set with no card IDs counts as complete.
    /// </summary>
    bool CompleteCollection(){
        CardSetData tSetData = DataManager.Instance.CardSetData[m_CurrentPage];
        int Num = tSetData.CardID.Length;
        for(int i =0 ;i<tSetData.CardID.Length;i++){
            if(i<tSetData.CardID.Length){
                int tID = tSetData.CardID[i];
                if(PlayerInfomation.Instance.CollectInfo.ContainsKey(tID))
                    Num--;
            }
        }
        if(Num == 0)
            return true;
        return false; 
    }
    bool CompleteCollection(int tPage){
        CardSetData tSetData = DataManager.Instance.CardSetData[tPage];
        int Num = tSetData.CardID.Length;
        for(int i =0 ;i<tSetData.CardID.Length;i++){
            if(i<tSetData.CardID.Length){
                int tID = tSetData.CardID[i];
                if(PlayerInfomation.Instance.CollectInfo.ContainsKey(tID))
                    Num--;
            }
        }
        if(Num == 0)
            return true;
        return false; 
    }

    /// <summary>
    /// Clears every child of m_Vfx, walking backwards and skipping m_Vfx itself, which
    /// GetComponentsInChildren includes. A new m_OverReward effect is added only for a complete,
    /// unclaimed set, so it marks a reward waiting to be claimed.
    /// </summary>
    void CreateVfx(){
        Transform[] transforms = m_Vfx.GetComponentsInChildren<Transform>();
        for(int i  = transforms.Length-1;i>=0;i--){
            if(transforms[i]!= m_Vfx){
                Destroy(transforms[i].gameObject);
            }
        }
        if(!CompleteCollection())
            return;
        if(GetRewarCompleteCollection())
            return;
        GameObject go = Instantiate(m_OverReward) as GameObject;
        go.transform.parent = m_Vfx.transform;
        go.transform.localPosition = new Vector3(0,-54,0);
        go.transform.localScale = new Vector3(1,1,1);
        go.transform.localRotation = Quaternion.identity;
    }
    /// <summary>
    /// Runs when the outgoing grid's tween ends: it detaches the callback, re-enables page turning
    /// and destroys that grid.
    /// </summary>
    public void ShowDestroy(NGUITweener tweenP){
        tweenP.onFinished = null;
        m_IsMove = false;
        ShowPageBtnBox(true);
        Destroy(tweenP.gameObject);
    }
    public void Show(NGUITweener tweenP){
        m_CurrentGridCard = tweenP.gameObject;
    }
}
