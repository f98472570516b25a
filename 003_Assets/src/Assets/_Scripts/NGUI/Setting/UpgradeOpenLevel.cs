/*
 * Pops an object in with a 0.2 s scale tween from near zero, and destroys this object when
 * clicked. With IsNoAction true any click closes it; otherwise clicks close it only after the
 * tween has finished and set IsOverAction.
 */
using UnityEngine;

public class UpgradeOpenLevel : MonoBehaviour
{
    public bool IsOverAction = false;

    [SerializeField]
    private GameObject m_Objec;
    
    public bool IsNoAction = true;
    void Start()
    {
    }
    public void OpenTween()
    {
        m_Objec.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        TweenScale tObj = TweenScale.Begin(m_Objec, 0.2f, new Vector3(1f, 1f, 1f));
        tObj.onFinished += OnTweenFinished;
    }
    void OnClick()
    {
        if (!IsNoAction)
        {
            if (IsOverAction)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void OnTweenFinished(NGUITweener _Tween)
    {
        IsOverAction = true;
    }
}
