/*
 * Runs one card in a flip-and-match game driven by a Panel_CatchGame, which SetGame must supply
 * before any click or Check call. Set stores the card ID and shows either a time texture (IDs 1 to
 * 3) or a CardItem face loaded into m_Holder. A click asks the game for permission, starts the
 * rotation coroutine and reports the flip by CardIndex. The game then raises a flag through Hide
 * or DestroyItem, and Check acts on that flag once no flip is running: it either resets the card
 * face-down or destroys it, and plays the matching sound.
 */
using System.Collections;
using UnityEngine;

public class CatchCardItem : MonoBehaviour
{
    [SerializeField]
    private NGUILabel m_IDText;

    [SerializeField]
    private NGUITexture m_TimeTexture;

    [SerializeField]
    private Transform m_Holder;

    /// <summary>
    /// True once the flip coroutine has finished turning the card face-up; it blocks further clicks
    /// until Check resets it after a hide.
    /// </summary>
    private bool m_IsShowing;

    private bool m_DestroyFlag;

    private bool m_HideFlag;

    /// <summary>
    /// Raised by Set and cleared by a hide in Check; the flip coroutine waits on it, so a card is
    /// not reported face-up before its content is set.
    /// </summary>
    private bool m_Inited;

    private Panel_CatchGame m_Game;

    private CardItem m_Card;

    public int CardID
    {
        get;
        set;
    }

    public ushort CardIndex
    {
        get;
        set;
    }

    private void Start()
    { }

    private void OnClick()
    {
        if (!m_Game.CanFlip())
            return;

        // A click flips only when no card is rotating and this card is not already face-up;
        // otherwise it is ignored.
        if (!m_Game.IsFlipping && !m_IsShowing)
        {
            // Placeholder text while turning; the next Set clears it.
            m_IDText.text = "???";
            StartCoroutine(FlipCoroutine());
            m_Game.Flip(CardIndex);
            SoundManager.Instance.uiSounds.Play("UI_CardGame_Flip", gameObject);
        }
    }

    public void Set(int cardID)
    {
        CardID = cardID;

        // IDs 1 to 3 are time cards with their own texture; any other ID is a regular card whose
        // face is a CardItem prefab.
        switch (cardID)
        {
            case 1:
                m_IDText.text = string.Empty;
                ResourceManager.LoadTexture(m_TimeTexture, "Card_Time1");
                break;
            case 2:
                m_IDText.text = string.Empty;
                ResourceManager.LoadTexture(m_TimeTexture, "Card_Time2");
                break;
            case 3:
                m_IDText.text = string.Empty;
                ResourceManager.LoadTexture(m_TimeTexture, "Card_Time3");
                break;
            default:
                m_TimeTexture.enabled = false;
                m_IDText.text = string.Empty;

                // Only the first Set with a non-time ID creates the face; later calls keep the
                // existing CardItem with its first ID.
                if (m_Card == null)
                    LoadCard(cardID);

                break;
        }

        m_Inited = true;
    }

    public void SetGame(Panel_CatchGame game)
    {
        m_Game = game;
    }

    public bool Check()
    {
        if (m_Game.IsFlipping)
            return false;

        // Hide takes priority: if both flags are set, this call resets the card and leaves the
        // destroy flag for a later Check.
        if (m_HideFlag)
        {
            transform.localRotation = Quaternion.identity;
            m_IsShowing = false;
            m_HideFlag = false;
            // With m_Inited cleared, a new flip waits in the coroutine until Set runs again.
            m_Inited = false;

            SoundManager.Instance.uiSounds.Play("UI_CardGame_Match_Failure", SoundManager.Instance.gameObject);
            return true;
        }

        if (m_DestroyFlag)
        {
            // Sound by ID: 1 plays the time-lose sound, 2 and 3 the time-add sound, and any other
            // ID the match-success sound.
            switch (CardID)
            {
                case 1:
                    SoundManager.Instance.uiSounds.Play("UI_CardGame_TimeLose", SoundManager.Instance.gameObject);
                    break;
                case 2:
                case 3:
                    SoundManager.Instance.uiSounds.Play("UI_CardGame_TimeAdd", SoundManager.Instance.gameObject);
                    break;
                default:
                    SoundManager.Instance.uiSounds.Play("UI_CardGame_Match_Success", SoundManager.Instance.gameObject);
                    break;
            }

            Destroy(gameObject);
            return true;
        }

        return false;
    }

    public void Show()
    { }

    public void Preview(bool show)
    {
        if (show)
            TweenRotation.Begin(gameObject, 0.3f, Quaternion.Euler(0, 180, 0));
        else
            transform.localRotation = Quaternion.identity;
    }

    public void Hide()
    {
        m_HideFlag = true;
    }

    public void DestroyItem()
    {
        m_DestroyFlag = true;
    }

    private void LoadCard(int id)
    {
        // 载入卡片
        GameObject newObj = Instantiate(ResourceManager.Instance.CardPrefab) as GameObject;

        newObj.transform.parent = m_Holder;
        newObj.transform.localPosition = Vector3.zero;
        newObj.transform.localScale = Vector3.one;
        newObj.transform.localRotation = Quaternion.identity;

        // 销毁panel
        NGUIPanel panel = newObj.GetComponent<NGUIPanel>();
        Destroy(panel);

        // 设置ID
        m_Card = newObj.GetComponent<CardItem>();
        m_Card.Set(new CardInfo(id));
    }

    private IEnumerator FlipCoroutine()
    {
        // 抛硬币
        yield return null;
        // Turns the card to 180 degrees around Y over 0.3 s.
        TweenRotation.Begin(gameObject, 0.3f, Quaternion.Euler(0, 180, 0));

        // 硬币抛到中点时换正反
        yield return new WaitForSeconds(0.4f);

        // The 0.4 s wait is longer than the 0.3 s tween, so the rotation is complete before the
        // card can be marked face-up.
        while (!m_Inited)
            yield return null;

        if (m_Game.IsSecondCard) // 如果是第二张牌就延迟
            yield return new WaitForSeconds(0.1f);

        m_IsShowing = true;
        // Tells the game this card has finished turning over.
        m_Game.FlipOver();
    }
}
