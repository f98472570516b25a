/*
 * Registers a click handler on this object's XUIButton that calls ChargeManager's ShowCommunity.
 */
using UnityEngine;

public class CommunityButton : MonoBehaviour
{


	void Start ()
    {
	    gameObject.GetComponent<XUIButton>().AddClickDelegate(ClickDelegate);
	}

    void ClickDelegate(GameObject obj)
    {
        ChargeManager.Instance.ShowCommunity();
    }
}
