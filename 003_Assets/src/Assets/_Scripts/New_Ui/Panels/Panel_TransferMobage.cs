/*
 * MonoBehaviour whose Start and Update are both empty, so it does nothing.
 */
using UnityEngine;

public class Panel_TransferMobage : MonoBehaviour {
	
	void Start () {
	}
	
	void Update () {
	
	}
}
