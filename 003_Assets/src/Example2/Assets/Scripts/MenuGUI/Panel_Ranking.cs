using System.Collections; using System.Collections.Generic; using UnityEngine;
public class Panel_Ranking : MonoBehaviour
{
	// Use this for initialization
	private void Start()
	{
	}

	// Update is called once per frame
	private void Update()
	{
	}
}
