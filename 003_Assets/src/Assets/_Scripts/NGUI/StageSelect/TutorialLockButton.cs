/*
 * Hides its object at Start when the player's tutorial state is below m_NeedState.
 */
using UnityEngine;

public class TutorialLockButton : MonoBehaviour
{
    [SerializeField]
    private int m_NeedState;

    void Start()
    {
        if( PlayerInfomation.Instance.TutorialState < m_NeedState )
            gameObject.SetActive(false);
    }
}
