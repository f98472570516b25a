/*
 * Shows a reveal dialog for one newly made card or piece of equipment. Set or SetCard stores a
 * finish callback and starts a coroutine. The coroutine waits a frame, then spawns the collection
 * animation with the item built inside it. After 1.5 seconds more it adds a highlight and shows
 * the text label and close button. Update spins two rings at a rate chosen by m_InAnimation, a
 * looping sound runs for the panel's lifetime, and closing destroys the dialog and runs the
 * callback once.
 */
using UnityEngine;
using System.Collections;

public class Panel_EquipmentCompound : MonoBehaviour
{
    public delegate void OnSelectFinish();
    public OnSelectFinish onSelectFinish;

    [SerializeField]
    private Transform m_Animationhor;
    [SerializeField]
    private GameObject m_CollectionAnimation;
    [SerializeField]
    private GameObject m_ShwoTextLabel;
    [SerializeField]
    private Transform m_Ring1;
    [SerializeField]
    private Transform m_Ring2;
    [SerializeField]
    private XUIButton m_Close;
    [SerializeField]
    private GameObject m_HightHolder;
    [SerializeField]
    private Transform m_EquipHighlight;

    AudioSource m_LoopSound;

    private bool m_InAnimation;
    public bool isCard;
    
    void Start()
    {
        m_InAnimation = true;
        // The returned source is kept so that OnDestroy can destroy its object when the panel goes
        // away.
        m_LoopSound = SoundManager.Instance.uiSounds.PlayLoop("MW_SFX_UI_Card_Upgrade-Roll_Loop", SoundManager.Instance.gameObject);
        SoundManager.Instance.PlayFadeAudio(m_LoopSound, true, 1.0f);
        m_Close.AddClickDelegate(CloseDelegate);
    }

    void OnDestroy()
    {
        if (m_LoopSound != null)
        {
            Destroy(m_LoopSound.gameObject);
        }
    }

    void Update()
    {
        if (m_InAnimation)
        {
            // Speeds are in degrees per second, scaled by Time.deltaTime so they don't depend on
            // frame rate; at 60 fps ring 1 turns -1 degree per frame.
            m_Ring1.Rotate(0, 0, -60f * Time.deltaTime);
            m_Ring2.Rotate(0, 0, 45f * Time.deltaTime);
        }
        else
        {
            m_Ring1.Rotate(0, 0, -12f * Time.deltaTime);
            m_Ring2.Rotate(0, 0, 10f * Time.deltaTime);
           
        }
    }

    public void Set(int fID, OnSelectFinish tonSelectFinish)
    {
        onSelectFinish = tonSelectFinish;
        isCard = false;
        StartCoroutine(ShowAnimation(fID));
    }

    public void SetCard(int fID, OnSelectFinish tonSelectFinish)
    {
        // isCard must be set before the coroutine starts, because AddAnimation reads it to choose
        // the card prefab or the equipment prefab.
        isCard = true;
        onSelectFinish = tonSelectFinish;
        StartCoroutine(ShowAnimation(fID));
    }

    void CloseDelegate(GameObject tObj)
    {
        // The callback is cleared after it runs, so a second close click destroys nothing new and
        // doesn't call it again.
        PanelManagerCtrl.DestroyDialog("EquipmentCompound_Dlg");
        if (onSelectFinish != null)
        {
            onSelectFinish();
            onSelectFinish = null;
        }
    }

    IEnumerator ShowAnimation(int fID)
    {
        yield return null;

        AddAnimation(fID);

        yield return new WaitForSeconds(1.5f);
        AddHight();
        NGUITools.SetActive(m_ShwoTextLabel, true);
        NGUITools.SetActive(m_Close.gameObject, true);
    }

    void AddAnimation(int cardID)
    {
        GameObject AnimationObj = Instantiate(m_CollectionAnimation) as GameObject;
        Transform AnimationTran = AnimationObj.transform;
        AnimationTran.parent = m_Animationhor;

        // Both branches parent the item to the spawned animation object at its origin, at unit
        // scale, turned 90 degrees about Y.
        if (isCard)
        {
            GameObject temCardObj;
            temCardObj = Instantiate(ResourceManager.Instance.CardPrefab) as GameObject;
            temCardObj.GetComponent<CardItem>().Set(new CardInfo(cardID));

            temCardObj.transform.parent = AnimationObj.transform;
            temCardObj.transform.localPosition = new Vector3(0.0f, 0f, 0);
            temCardObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            temCardObj.transform.localRotation = Quaternion.Euler(0f, 90f, 0f);
        }
        else
        {
            GameObject temCardObj;
            temCardObj = Instantiate(ResourceManager.Instance.EquipPrefab) as GameObject;
            temCardObj.GetComponent<EquipItem>().Set(new EquipmentInfo(cardID));

            temCardObj.transform.parent = AnimationObj.transform;
            temCardObj.transform.localPosition = new Vector3(0.0f, 0f, 0);
            temCardObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            temCardObj.transform.localRotation = Quaternion.Euler(0f, 90f, 0f);
        }
    }

    void AddHight()
    {
        Transform tTran = null;

        tTran = Instantiate(m_EquipHighlight) as Transform;
        tTran.parent = m_HightHolder.transform;
        // The highlight sits one unit along the holder's local z and is stretched 1500 times in x
        // and y, leaving z at 1.
        tTran.localPosition = Vector3.forward * 1;
        tTran.localScale = new Vector3(1500, 1500 , 1);
    }

}
