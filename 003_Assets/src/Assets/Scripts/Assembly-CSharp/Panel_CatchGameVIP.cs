/*
 * Runs the opening sequence of the card catch game. It waits up to 30 seconds for bundle loading,
 * then shows every card face up for two seconds. For three seconds it then swaps random pairs of
 * cards while a separate countdown coroutine runs alongside. Finally it sends the start-game
 * request, starts the timer except in tutorial mode, and sets m_Started. The countdown waits three
 * seconds, spawns the fourth countdown effect, plays a sound, and removes the countdown background
 * 0.8 seconds later.
 */
using System.Collections;
using UnityEngine;

public class Panel_CatchGameVIP : Panel_CatchGame
{
    /// <summary>
    /// coroutine for starting the game.
    /// </summary>
    override protected IEnumerator GameStartCoroutine()
    {        
        // The 30-second cap uses real time, so the sequence goes on even if loading never ends.
        float timemax = Time.realtimeSinceStartup + 30.0f;

        while (ResourceManager.isLoadingBundle && Time.realtimeSinceStartup < timemax)
        {
            yield return null;
        }

        yield return null;

        SoundManager.Instance.uiSounds.Play("UI_CatchAdvanced_Flip", this.gameObject);
        for (int i = 0; i < m_CardItems.Count; i++)
        {
            m_CardItems[i].Preview(true);
        }
        yield return new WaitForSeconds(2f);

        for (int i = 0; i < m_CardItems.Count; i++)
        {
            m_CardItems[i].Preview(false);
        }
        // The countdown runs in parallel with the shuffle, and its three one-second waits match
        // the shuffle's three seconds.
        StartCoroutine(CountDownCoroutine());

        float t = Time.realtimeSinceStartup + 3.0f;
        SoundManager.Instance.uiSounds.Play("UI_CatchAdvanced_Shuffle", this.gameObject);
        while (Time.realtimeSinceStartup < t)
        {
            yield return null; 
            // A pair is skipped when both picks are the same slot or when either card's
            // TweenPosition is still enabled. A card in motion is therefore never given a new
            // target.
            int srcSlot = Random.Range(0, m_CardItems.Count);
            int dstSlot = Random.Range(0, m_CardItems.Count);
            if (srcSlot == dstSlot)
                continue;
            TweenPosition tween = m_CardItems[srcSlot].GetComponent<TweenPosition>();
            if(tween !=null &&  tween.enabled)
                continue;
            tween = m_CardItems[dstSlot].GetComponent<TweenPosition>();
            if (tween != null &&  tween.enabled)
                continue;

            // Each card tweens to the other's localPosition over 0.5 seconds, so the two cards
            // trade places.
            Vector3 posS = m_CardItems[srcSlot].transform.localPosition;
            Vector3 posD = m_CardItems[dstSlot].transform.localPosition;
            TweenPosition.Begin(m_CardItems[srcSlot].gameObject, 0.5f, posD);
            TweenPosition.Begin(m_CardItems[dstSlot].gameObject, 0.5f, posS);            
        }

        // A tween started in the last frame of the shuffle lasts 0.5 seconds, so the 0.8-second
        // pause lets it finish before the request is sent.
        yield return new WaitForSeconds(0.8f);

        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.StartSmallGame());

        // Tutorial games skip the timer.
        if (m_Type.Get() != ESmallGameType.ESmallGameType_Tutorial)
        {
            m_Timer.StartTimer();
        }

        m_Started = true;
    }

    private IEnumerator CountDownCoroutine()
    {
        for (int i = 0; i < 3; ++i)
        {
            yield return new WaitForSeconds(1);
        }

        Transform vfx = Instantiate(m_CountDownVFX[3]) as Transform;
        vfx.parent = m_VFXHolder;
        vfx.localPosition = Vector3.zero;
        vfx.localScale = Vector3.one;       

        SoundManager.Instance.uiSounds.Play("MW_SFX_UI_CardGame-GameStartEnd", this.gameObject);
        
        yield return new WaitForSeconds(0.8f);

        Destroy(m_CountDownBG.gameObject);
    }
}
