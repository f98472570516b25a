/*
 * Persistent singleton that pumps the communication module every frame and shuts it down on quit.
 * It also runs a ping/pong liveness check with a five-second timeout and schedules delayed
 * reconnects through ChargeManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class CS_Main : MonoBehaviour {	
	public static CS_Main Instance = null;
	
	void Awake(){
		DontDestroyOnLoad(this.gameObject);
		
		// Set in Awake, so if more than one instance wakes, the last one wins.
		CS_Main.Instance = this;

		LogManager.SetLogLevel(LogManager.ELogLevel.eLogLevelAll);
		
		Application.targetFrameRate = 25;
		Application.runInBackground = false;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	// Update is called once per frame
	void Update () {
		this.g_commModule.Update ();		
	}
	
#region communication module
	public CommModule g_commModule = new CommModule();
	
	public delegate void OnPongDelegate();
	public OnPongDelegate OnPongCall;
	public OnPongDelegate OnPongFailedCall;

	void OnApplicationQuit ()
	{
		g_commModule.Shutdown();
	}
	
	
IEnumerator Reconnect(float time){
	yield return new WaitForSeconds(time);
	
	ChargeManager.Instance.ReConnect();
}

/// <summary>
/// Ping starts this and OnPong cancels it. With no failure handler set, a missed pong shuts the
/// module down. Exceptions from the handler are swallowed.
/// </summary>
IEnumerator pingTimeout(){
	yield return new WaitForSeconds(5);
	LogManager.Log_Debug("OnPongFailed");
	if(OnPongFailedCall != null)
	{	
	try{
		OnPongFailedCall();
	}
	catch(Exception){
	}
	}else{
		this.g_commModule.Shutdown();
	}
}
	
	public void Ping()
	{
		LogManager.Log_Debug("Ping");
		g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.Ping());
		// The coroutine is started by name so that OnPong can stop it with StopCoroutine using the
		// same name.
		StartCoroutine("pingTimeout");
	}
	
	public void OnPong()
	{
		LogManager.Log_Debug("OnPong");
		StopCoroutine("pingTimeout");
		if(OnPongCall!=null)
		{
			try{
				OnPongCall();
			}
			catch(Exception){
				
			}
		}
	}
	
	/// <summary>
	/// Waits delayTime seconds, then asks ChargeManager to reconnect.
	/// </summary>
	public void	ReConnectAfterTime(float delayTime) {
	StartCoroutine(Reconnect(delayTime));
			}
	
#endregion
#region charge Methods
	private bool isFullScreen = false;
	
#endregion	
}
