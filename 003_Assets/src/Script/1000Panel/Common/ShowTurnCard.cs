/*
 * Toggles a card view between its original transform and an enlarged one on each click, tweening
 * over 0.2 seconds while fading and enabling a background collider. Init computes the enlarged
 * scale once at start.
 */
using UnityEngine;

public class ShowTurnCard : MonoBehaviour {

    private float m_Scale = 0;

    public Transform m_tarTransForm;

    public Transform m_taroriginalTransForm;

    public GameObject m_TarGameObject;
    public BoxCollider m_bg;

    private bool isTurn = false;

    private int m_CardWith = 728;

    private int m_CardHight = 1012;

    // Use this for initialization
    void Start () {
        Init();
    }

    void Init()
    {

        int h = Mathf.Max(2, Screen.height);//最终输出尺寸
        int w = Mathf.Max(2, Screen.width);

        Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(m_TarGameObject.transform);

        // The scale is the smaller of the two ratios, so the widget bounds fit inside 2560 by
        // 1920: bounds of 728 by 1012 give 3.52 and 1.90, so 1.90 is used.
        float scalex = 2560 / bound.size.x;
        float scaley = 1920 / bound.size.y;
        if (scalex > scaley)
        {
            m_Scale = scaley;
        }
        else
        {
            m_Scale = scalex;
        }

    }


    void OnClick()
    {
        if (isTurn == false)
        {
            // The zoomed scale is written into the target transform before tweening, since the
            // tween takes its end state from it.
            m_tarTransForm.localScale = new Vector3(m_Scale, m_Scale, 1);
            TweenTransform tween= TweenTransform.Begin(m_TarGameObject, 0.2f, m_tarTransForm);
            TweenAlpha.Begin(m_bg.gameObject, 0.2f, 1f);
            m_bg.enabled = true;
            tween.onFinished += ShowBg;
            isTurn = true;


        }
        else
        {
            // Going back tweens from the target transform to the original one.
            TweenTransform tween=TweenTransform.Begin(m_TarGameObject, 0.2f, m_tarTransForm, m_taroriginalTransForm);
            TweenAlpha.Begin(m_bg.gameObject, 0.2f, 0);
            isTurn = false;
            m_bg.enabled = false;
             tween.onFinished += HideBg;
        }



    }
    void ShowBg(NGUITweener n)
    {
       
    }


    void HideBg(NGUITweener n)
    {
      
    }



}
