using UnityEngine;
using ProtocolGame;

public class Panel_ClanStore : MonoBehaviour {

    

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
