/*
 * Fades the notification in to full alpha over 1 s, keeps it for 3 s after one extra frame, then
 * fades it to 0.01 alpha over 1 s; the object is not destroyed here.
 */
using UnityEngine;
using System.Collections;

public class Panel_Notify : MonoBehaviour
{
    public const float StayTime = 3f;
    public const float FadeInTime = 1f;
    public const float FadeOutTime = 1f;

    [SerializeField]
    private NGUILabel m_ShowText;
    // Use this for initialization
    void Start()
    {
        TweenAlpha tApla = TweenAlpha.Begin (gameObject, FadeInTime, 1);
        tApla.onFinished += Stay;
    }

    void Stay(NGUITweener _Tween)
    {
        StartCoroutine(OnStayTime(StayTime));
    }

    IEnumerator OnStayTime(float _Time)
    {
        yield return null;
        yield return new WaitForSeconds(_Time);

        TweenAlpha tApla = TweenAlpha.Begin(gameObject, FadeOutTime, 0.01f);
    }
	
    public void Set(string text)
    {
        m_ShowText.text = text;
    }
}
