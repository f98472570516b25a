/*
 * Manages the UI as two pools of prefab instances keyed by prefab name, one for full-screen panels
 * and one for dialogs. Panels form a navigation stack that BringIn, Replace and MoveBack push and
 * pop, while the pools create instances on demand and destroy them on release or when too many are
 * alive. Dialogs have no stack; the popup, wait and loading helpers all call ShowDialog and then
 * GetDialogComponent. Every static call goes through the Instance set in Awake, so Awake must run
 * before any of them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PanelManagerCtrl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; every static accessor reads it through Instance.
    /// </summary>
    static PanelManagerCtrl     m_Instance;

    public GameObject[]         m_MenuPanels;
    public GameObject[]         m_MenuDialogs;

    public GameObject           m_BGObject;
    public static string cachedPanel = "";
	
    /// <summary>
    /// Panels and dialogs use separate pools with the same scheme; removeAfterDismiss picks the
    /// pool by whether the name ends in "_Panel".
    /// </summary>
    PanelPooler<MonoBehaviour>  panelPool;
    PanelPooler<MonoBehaviour>  dialogPool;
    /// <summary>
    /// Names of the panels shown, with the current one on top. BringIn's coroutine pushes only
    /// after its transition ends.
    /// </summary>
    Stack<string>               panelStack;
    /// <summary>
    /// Names queued for release; every method that pushes here empties it at once through
    /// removeAfterDismiss.
    /// </summary>
    Stack<string>               panelToRemove = new Stack<string>();
    
    public static MonoBehaviour CurrentPanel
    {
        get
        {
            // This goes through GetObj, so reading the property also moves the top panel to the
            // most recent end of the pool's use order, and may recreate it if it had been
            // released.
            if (Instance.panelStack.Count > 0)
            {
                return Instance.panelPool.GetObj(Instance.panelStack.Peek());
            }
            else
            {
                return null;
            }
        }
    }
    
    public static PanelManagerCtrl Instance
    {
        get
        {
            // It only logs, and null is still returned, so callers fail at their first member
            // access.
            if (m_Instance == null)
            {
                Debug.LogError("Singleton has not yet been instantiated.");
            }
            return m_Instance;
        }
    }

    void Awake() 
    {
        m_Instance = this;

        // DontDestroyOnLoad applies to root objects, so the loop climbs to the top of the
        // hierarchy and keeps the whole UI tree alive across scene loads.
        Transform rootTrans = this.gameObject.transform;
        while (rootTrans.parent != null)
        {
            rootTrans = rootTrans.parent;
        }
        DontDestroyOnLoad(rootTrans.gameObject);
        
        panelPool = new PanelPooler<MonoBehaviour>(this.gameObject);
        panelPool.init(ref m_MenuPanels);
        // The defaults are max 3 and min 1. Setting objMax to 6 passes its check, and objMin 3
        // then stays below 6, so at most 6 instances are alive and a full pool is trimmed back to
        // 3.
        panelPool.objMax = 6;
        panelPool.objMin = 3;
        
        dialogPool = new PanelPooler<MonoBehaviour>(this.gameObject);
        dialogPool.init(ref m_MenuDialogs);
        dialogPool.objMax = 6;
        dialogPool.objMin = 3;

        panelStack = new Stack<string>();
    }
    
    /// <summary>
    /// BringInCoroutine invokes this 0.2 s after a panel switch, to free the assets and memory left
    /// by released panels.
    /// </summary>
    void ClearMemory()
    {
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }
    
    void Start()
    {
        BringIn("StartNew_Panel", SwitchType.None);
    	ShowDialog("TopUI_Dlg");
    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// One pool entry holds the prefab and its live instance, which is null until requested or
    /// after release. It also holds the ObjType component found on that instance, and rc, which
    /// rises on each GetObj or GetInstance call.
    /// </summary>
    class PanelData<ObjType> where ObjType : MonoBehaviour
    {
        public GameObject   prefab;
        public GameObject   instance;
        public ObjType      obj;
        public int          rc;
        
        public PanelData()
        {
        }
        
        public void Init(GameObject objPrefab)
        {
            prefab = objPrefab;
            obj = null;
            instance = null;
            
            rc = 0;
        }
        
        /// <summary>
        /// Destroys the live instance and also drops the prefab, so the entry cannot recreate
        /// anything afterwards.
        /// </summary>
        public void Deinit()
        {
            if (instance != null)
            {
                GameObject.Destroy(instance);
            }
            prefab = null;
            rc = 0;
            instance = null;
            obj = null;
        }
    }
    
    /// <summary>
    /// Instantiates prefabs by name when they are requested and limits how many stay alive. genSeq
    /// lists the names with live instances from least to most recently requested, and Drain
    /// destroys from its front.
    /// </summary>
    class PanelPooler<ObjType> where ObjType : MonoBehaviour
    {
        public GameObject                       root;
        Dictionary<string, PanelData<ObjType>>  pool;
        List<string>                            genSeq;
        
        #region Pool profiling
        int                 poolMax = 3;
        int                 poolMin = 1;
        int poolSize
        {
            get
            {
                return genSeq.Count;
            }
        }

        public int objMax
        {
            get
            {
                return poolMax;
            }
            set
            {
                // The maximum is never lower than poolMin: with poolMin 3, setting 2 gives poolMax
                // 3.
                if (value > poolMin)
                    poolMax = value;
                else
                    poolMax = poolMin;
            }
        }
        public int objMin
        {
            get
            {
                return poolMin;
            }
            set
            {
                // The minimum is never above poolMax: with poolMax 6, setting 8 gives poolMin 6.
                if (value > poolMax)
                    poolMin = poolMax;
                else
                    poolMin = value;
            }
        }
        #endregion
        
        public PanelPooler(GameObject poolerRoot)
        {
            root = poolerRoot;
        }
        
        /// <summary>
        /// Registers each non-null prefab under its GameObject name without instantiating it; two
        /// prefabs with the same name make Dictionary.Add throw.
        /// </summary>
        public bool init(ref GameObject[] panelPrefabs)
        {
            if (pool == null)
                pool = new Dictionary<string, PanelData<ObjType>>();
            
            if (genSeq == null)
                genSeq = new List<string>();
            
            for (int i = 0, length = panelPrefabs.Length; i < length; i++)
            {
                if (panelPrefabs[i] != null)
                {
                    PanelData<ObjType> d = new PanelData<ObjType>();
                    d.Init(panelPrefabs[i] as GameObject);
                    
                    pool.Add(panelPrefabs[i].name, d);
                }
            }
            return true;
        }
        
        /// <summary>
        /// Destroys every instance and drops all entries, so afterwards names resolve only through
        /// GetObj's Resources fallback.
        /// </summary>
        public void Clear()
        {
            List<string> itemList = new List<string>(pool.Keys);
            foreach (var item in itemList)
            {
                pool[item].Deinit();
            }
            pool.Clear();
            genSeq.Clear();
            GC.Collect();
        }

        /// <summary>
        /// Removes the oldest names in genSeq. Callers run it only once poolSize has reached
        /// poolMax, so c is Count minus poolMin: with 6 alive and a minimum of 3, the three least
        /// recently used are destroyed and 3 remain before the new one is added. Their entries
        /// leave pool as well, prefab included.
        /// </summary>
        private void Drain()
        {
            LogManager.Log_Debug(@"Drain start");
            int i = 0;
            for (int c = ((genSeq.Count < poolMax) ? 1 : (genSeq.Count - poolMin)); i < c; i++)
            {
                string keyToRemove = genSeq[i];
                pool[keyToRemove].Deinit();
                pool.Remove(keyToRemove);
            }
            // After the loop i equals c, so exactly the destroyed names are dropped from the
            // front.
            genSeq.RemoveRange(0, i);
        }
        
        /// <summary>
        /// Does the same lookup and creation as GetObj but returns the GameObject and has no
        /// Resources fallback; the Get*Component helpers use it.
        /// </summary>
        public GameObject GetInstance(string panelName)
        {
            PanelData<ObjType> obj = new PanelData<ObjType>();
            // TryGetValue overwrites obj and leaves it null when the name is not registered.
            if (pool.TryGetValue(panelName, out obj))
            {

                if (obj.instance == null)
                {
                    // clean up if pool is full
                    if (poolSize >= poolMax)
                        Drain();
                    
                    // set up object
                    obj.instance = GameObject.Instantiate(obj.prefab) as GameObject;

                    // Only a successful Instantiate is recorded in genSeq and renamed to its key,
                    // the name that BringIn compares against and removeAfterDismiss tests for the
                    // _Panel suffix.
                    if (obj.instance)
                    {
                        // add to pool
                        genSeq.Add(panelName); 

                        // save parameters
                        obj.instance.name = panelName;
                        Transform t = obj.instance.transform;
                        // Setting parent keeps the world transform and so can change localScale,
                        // which is why the scale is reset to one; the layer is copied from root.
                        t.parent = root.transform;
                        t.localScale = Vector3.one;
                        obj.instance.layer = root.layer;
                        obj.obj = obj.instance.GetComponent<ObjType>();
                        obj.rc += 1;
                        pool[panelName] = obj;
                    }
                }
                else
                {
                    // The instance is already alive, so only the count rises and the name moves to
                    // the end of genSeq. That marks it most recently used, so Drain takes it last.
                    obj.rc++;
                    int index = genSeq.FindIndex(s => s == panelName);
                    if (index >= 0) genSeq.RemoveAt(index);
                    genSeq.Add(panelName);
                }
            }
            else
            {
                LogManager.Log_Error("Pool object not found: " + panelName);
            }
            return obj.instance;
        }
        
        public ObjType GetObj(string panelName)
        {
            PanelData<ObjType> obj = new PanelData<ObjType>();
            if (pool.TryGetValue(panelName, out obj))
            {
                if (obj.instance == null)
                {
                    // clean up if pool is full
                    if (poolSize >= poolMax)
                        Drain();
                    
                    // set up object
                    obj.instance = GameObject.Instantiate(obj.prefab) as GameObject;

                    if (obj.instance)
                    {
                        // add to pool
                        genSeq.Add(panelName); 

                        // save parameters
                        obj.instance.name = panelName;
                        Transform t = obj.instance.transform;
                        t.parent = root.transform;
                        t.localScale = Vector3.one;
                        obj.instance.layer = root.layer;
                        obj.obj = obj.instance.GetComponent<ObjType>();
                        obj.rc += 1;
                        pool[panelName] = obj;
                    }
                }
                else
                {
                    obj.rc++;
                    int index = genSeq.FindIndex(s => s == panelName);
                    if (index >= 0) genSeq.RemoveAt(index);
                    genSeq.Add(panelName);
                }
            }
            else
            {
                // Unregistered names are loaded from Resources, from "Panels/" for names ending in
                // "_Panel" and from "PanelSub/" otherwise; for example, Wait_Dlg loads from
                // PanelSub/Wait_Dlg.
                string folder = "PanelSub/";
                if (panelName.EndsWith("_Panel"))
                    folder = "Panels/";
                    
                GameObject fallback = Resources.Load(folder + panelName) as GameObject;
                if (fallback != null)
                {
                    PanelData<ObjType> d = new PanelData<ObjType>();
                    d.Init(fallback);
                    pool.Add(panelName, d);
                    // The recursive call now finds the new entry and instantiates it through the
                    // branch above.
                    return GetObj(panelName);
                }
                LogManager.Log_Error("Pool object not found: " + panelName);
            }
            // Returns null when neither the pool nor Resources has the name.
            return obj != null ? obj.obj : null;
        }
        
        /// <summary>
        /// Destroys the instance and removes the whole entry, so the next request for this name
        /// goes through GetObj's Resources fallback.
        /// </summary>
        public void ReleaseObj(string panelName)
        {
            PanelData<ObjType> obj = new PanelData<ObjType>();
            if (pool.TryGetValue(panelName, out obj))
            {
                pool[panelName].Deinit();
                pool.Remove(panelName);
                genSeq.Remove(panelName);
            }
            else
            {
                LogManager.Log_Warn("Pool object not found or already released: " + panelName);
            }
        }

    }    

    #region Interface
    #region Data Interface
    public static MonoBehaviour GetPanel(string panelName)
    {
        return Instance.panelPool.GetObj(panelName);
    }

    public static T GetPanelComponent<T>(string panelName) where T : Component
    {
        return Instance.panelPool.GetInstance(panelName).GetComponent<T>();
    }

    public static MonoBehaviour GetDialog(string diaName)
    {
        return Instance.dialogPool.GetObj(diaName);
    }

    public static T GetDialogComponent<T>(string diaName) where T : Component
    {
        return Instance.dialogPool.GetInstance(diaName).GetComponent<T>();
    }
    #endregion

    #region Panel Interface
    /// <summary>
    /// Empties both pools and the stack; the static isWaiting and isLoading flags keep their
    /// values.
    /// </summary>
    public static void ClearAll()
    {
        LogManager.Log_Info("Clear all");
        Instance.panelPool.Clear();
        Instance.dialogPool.Clear();
        Instance.panelStack.Clear();
    }
    
    /// <summary>
    /// npanel and bringInPos are shared fields, so a second call made before the coroutine ends
    /// overwrites them. The same name as the current panel is refused by comparing GameObject
    /// names, which the pool set to the key.
    /// </summary>
    public static void BringIn(string panelName, SwitchType type)
    {
        if (CurrentPanel != null && panelName == CurrentPanel.name)
        {
            LogManager.Log_Error("Bring in the same panel twice is not allowed!");
            return;
        }

        // The camera stays locked until BringInCoroutine finishes.
        CameraTool.Lock(true);
        Instance.npanel = Instance.panelPool.GetObj(panelName).gameObject;
        Instance.bringInPos = Vector3.zero;
        // Parks the new panel 3000 units below its place, out of view, until the coroutine moves
        // it to bringInPos.
        Instance.npanel.transform.localPosition = Vector3.down * 3000;
        Instance.StartCoroutine(Instance.BringInCoroutine(panelName, type));
    }

    /// <summary>
    /// Swaps the top panel at once, with no transition and no OnStart broadcast: the old name is
    /// popped and its instance released before the new name is pushed.
    /// </summary>
    public static void Replace(string panelName)
    {
        NGUICamera.selectedObject = null;
        MonoBehaviour obj = Instance.panelPool.GetObj(panelName);
        if (obj != null)
        {
            LogManager.Log_Info("Bring In: " + panelName);
            if (Instance.panelStack.Count > 0)
            {
                MonoBehaviour r = GetPanel(Instance.panelStack.Pop());
                Instance.panelToRemove.Push(r.name);
                Instance.removeAfterDismiss();
            }
            Instance.panelStack.Push(panelName);
            obj.transform.position = Vector3.zero;
        }
        else
        {
            LogManager.Log_Error("Bring in " + panelName + " failed, obj not found!");
        }
    }
    
    /// <summary>
    /// Pops and releases the current panel, then returns the one below to bringInPos; GetPanel
    /// recreates that panel if BringIn had released it.
    /// </summary>
    public static void MoveBack()
    {
        NGUICamera.selectedObject = null;
        LogManager.Log_Info("MoveBack. Current: " + Instance.panelStack.Peek());
        if (Instance.panelStack.Count > 0)
        {
            MonoBehaviour cur = GetPanel(Instance.panelStack.Pop());
            Instance.panelToRemove.Push(cur.gameObject.name);
            Instance.removeAfterDismiss();

            if (Instance.panelStack.Count > 0)
            {
                cur = GetPanel(Instance.panelStack.Peek());
                cur.transform.localPosition = Instance.bringInPos;
            }
        }
        if (Instance.panelStack.Count > 0) LogManager.Log_Info("Current " + Instance.panelStack.Peek());
    }
    #endregion

    #region Dialog Interface
    /// <summary>
    /// The dialog is created now but OnStart is broadcast a frame later, so helpers such as
    /// ShowConfirm can first configure it through GetDialogComponent.
    /// </summary>
    public static void ShowDialog(string diaName)
    {
        NGUICamera.selectedObject = null;
        GameObject obj = (Instance.dialogPool.GetObj(diaName) as MonoBehaviour).gameObject;
        Instance.StartCoroutine(Instance.ShowDialogCoroutine(obj));
        LogManager.Log_Info("Bring In: " + diaName);
    }

    public static void DestroyDialog(string diaName)
    {
        NGUICamera.selectedObject = null;
        // If no instance is alive, GetObj creates one here only for it to be released below; a
        // null result skips the release.
        MonoBehaviour obj = Instance.dialogPool.GetObj(diaName);
        if (obj != null)
        {
            Instance.panelToRemove.Push(diaName);
            Instance.removeAfterDismiss();
        }
    }

    public static void DestroyPanel(string panelName)
    {
        NGUICamera.selectedObject = null;
        MonoBehaviour obj = Instance.panelPool.GetObj(panelName);
        if (obj != null)
        {
            Instance.panelToRemove.Push(panelName);
            Instance.removeAfterDismiss();
        }
    }

    /// <summary>
    /// Routes each queued name by its suffix, so panel names must end in "_Panel" and dialog names
    /// must not.
    /// </summary>
    void removeAfterDismiss()
    {
        while (panelToRemove.Count > 0)
        {
            string r = panelToRemove.Pop();
            LogManager.Log_Debug("Removing UI : " + r);
            if (r.EndsWith("_Panel"))
            {
                // is panel
                panelPool.ReleaseObj(r);
            }
            else
            {
                //is dialog
                dialogPool.ReleaseObj(r);
            }
        }
    }

    static public void ShowWait()
    {
        ShowWait(StringLoc.Loc("tWaiting"), 30);
    }
    
    /// <summary>
    /// isWaiting records that Wait_Dlg was opened here, so HideWait destroys it only after a
    /// ShowWait.
    /// </summary>
    static public void ShowWait(string text, int timeout = 30)
    {
        ShowDialog("Wait_Dlg");
        GUI_Wait wt = GetDialogComponent<GUI_Wait>("Wait_Dlg");
        wt.Set(text, timeout, null);
        isWaiting = true;
    }
    
    static public void ShowWait(PopUpEndEvent funCallback)
    {
        ShowDialog("Wait_Dlg");
        GUI_Wait wt = PanelManagerCtrl.GetDialogComponent<GUI_Wait>("Wait_Dlg");
        wt.Set(StringLoc.Loc("tWaiting"), 30, funCallback);
        isWaiting = true;
    }

    static public void HideWait()
    {
        if (isWaiting)
        {
            DestroyDialog("Wait_Dlg");
            isWaiting = false;
        }
    }

    static public void ShowConfirm(string text, PopUpEndEvent fun)
    {
        ShowConfirm(text, StringLoc.Loc("OK"), StringLoc.Loc("Cancel"), fun);
    }

    static public void ShowConfirmAuto(PopUpEndEvent fun)
    {
        ShowDialog("PopupAuto_Dlg");
        GUI_PopUp a = GetDialogComponent<GUI_PopUp>("PopupAuto_Dlg");
        a.Show(fun);
    }

    /// <summary>
    /// The text and labels are set in the same frame as ShowDialog, before the delayed OnStart
    /// runs.
    /// </summary>
    static public void ShowConfirm(string text, string OKText, string cancelText, PopUpEndEvent fun)
    {
        ShowDialog("Popup_Dlg");
        GUI_PopUp a = GetDialogComponent<GUI_PopUp>("Popup_Dlg");
        a.SetContentText(text);
        a.SetOkText(OKText);
        a.SetCancelText(cancelText);
        a.Show(fun);
    }

    static public void ShowWaitingConfirm(string text, int timeout, PopUpEndEvent fun)
    {
        ShowDialog("PopupWait_Dlg");
        GUI_PopUpWait a = GetDialogComponent<GUI_PopUpWait>("PopupWait_Dlg");
        a.SetContentText(text);
        a.SetCancelText(StringLoc.Loc("Cancel"));
        a.Set(StringLoc.Loc("Cancel"), timeout);
        a.Show(fun);
    }

    static public void ShowPopup(string text, PopUpEndEvent fun = null)
    {
        ShowPopup(text, StringLoc.Loc("OK"), fun);
    }

    static public void ShowPopup(string text, string OKText, PopUpEndEvent fun)
    {
        ShowDialog("PopupS_Dlg");
        GUI_PopUp a = GetDialogComponent<GUI_PopUp>("PopupS_Dlg");
        a.SetContentText(text);
        a.SetOkText(OKText);
        a.Show(fun);
    }

    static public void ShowLoad()
    {
        ShowDialog("Loading_Dlg");
        isLoading = true;
    }
    static public void HideLoad()
    {
        if (isLoading)
        {
            DestroyDialog("Loading_Dlg");
            isLoading = false;
        }
    }
    #endregion
    #endregion

    #region Coroutine
    static bool isWaiting = false;
    static bool isLoading = false;

    GameObject npanel;
    Vector3 bringInPos;
    /// <summary>
    /// BringInCoroutine waits on this public flag during Fade and Move switches and resets it to
    /// false after each wait.
    /// </summary>
    public static bool switchReady = false;

    /// <summary>
    /// Fade and Move differ only in the switch dialog shown and the final pause, 0.5 s or 0.3 s.
    /// After the wait, the previous top panel's instance is released, but its name stays on
    /// panelStack beneath the new name, which is pushed only at the end.
    /// </summary>
    IEnumerator BringInCoroutine(string panelName, SwitchType type)
    {
        NGUICamera.selectedObject = null;
        if (type == SwitchType.Fade)
        {
            ShowDialog("PanelSwitch_Dlg");
            while (!switchReady)
                yield return null;
            switchReady = false;

            if (CurrentPanel != null && Instance.panelStack.Count > 0)
            {
                var last = Instance.panelStack.Peek();
                Instance.panelToRemove.Push(last);
                Instance.removeAfterDismiss();
            }
            npanel.transform.localPosition = bringInPos;
            yield return new WaitForSeconds(0.5f);
        }
        else if (type == SwitchType.Move)
        {
            ShowDialog("PanelSwitchM_Dlg");
            while (!switchReady)
                yield return null;
            switchReady = false;

            if (CurrentPanel != null && Instance.panelStack.Count > 0)
            {
                var last = Instance.panelStack.Peek();
                Instance.panelToRemove.Push(last);
                Instance.removeAfterDismiss();
            }
            npanel.transform.localPosition = bringInPos;
            yield return new WaitForSeconds(0.3f);
        }
        else
        {
            if (CurrentPanel != null && Instance.panelStack.Count > 0)
            {
                var last = Instance.panelStack.Peek();
                Instance.panelToRemove.Push(last);
                Instance.removeAfterDismiss();
            }
            npanel.transform.localPosition = bringInPos;
            yield return null;
        }
        Invoke("ClearMemory", 0.2f);
        LogManager.Log_Info("Bring In: " + panelName);
        // Reaches every component under the new panel once it is in place; DontRequireReceiver
        // avoids errors where no component handles OnStart.
        npanel.BroadcastMessage("OnStart", SendMessageOptions.DontRequireReceiver);
        npanel = null;
        Instance.panelStack.Push(panelName);
        CameraTool.Lock(false);
        yield return null;
    }

    IEnumerator ShowDialogCoroutine(GameObject dlg)
    {
        yield return null;
        // Skips the broadcast when the dialog was destroyed during the frame of delay.
        if (dlg != null)
        {
            dlg.BroadcastMessage("OnStart", SendMessageOptions.DontRequireReceiver);
        }
    }

    #endregion
}
