/*
 * Reads a newline-separated list from a text asset when the object wakes, counts its lines to
 * derive a per-file progress step, and puts the start controls into their initial state: button
 * collider and visuals on, progress bar hidden.
 */
using UnityEngine;
using System;

[Serializable]
public class androidPakageDownloader : MonoBehaviour {

	public TextAsset bundlesData;

	string dataFileData;
    string[] dataSplit;
    int totalBundlesNumber;
    public string bundlesFolderURL = "http://192.168.6.62/androidbundless/AssetBundlesMobile/Data/";
    public string packVersionURL = "http://192.168.6.62/androidbundless/AssetBundlesMobile/PKG-Number.txt";
    string serverPackageVersion;

    string processedFileName;
    int totalDownloadedFiles;
	
	public Collider buttonStartCollider;
	public GameObject buttonStartText;
	public GameObject buttonStartBG;
	public GameObject progressBar;


    public float progressionRate;
    public float currentProgress;
    
	public virtual void Awake () {
		dataFileData = bundlesData.text;
        // "\n"[0] is the char '\n'; a trailing newline in the asset yields an empty last entry,
        // which is counted too.
        dataSplit = dataFileData.Split("\n"[0]);
        totalBundlesNumber = dataSplit.Length;
        totalDownloadedFiles = 0;

        Debug.Log(totalBundlesNumber);
        // Four lines give 0.25 per file; an empty asset still splits into one element, so the
        // divisor is never zero.
        progressionRate = 1 / (float)totalBundlesNumber;

        buttonStartCollider.enabled = true;
   		buttonStartText.SetActive(true);
       	buttonStartBG.SetActive(true);
       	progressBar.SetActive(false);
	}
	
	// Use this for initialization
	public virtual void Start () {

	}
	
	/// <summary>
	/// Restores exactly the control state that Awake sets.
	/// </summary>
	public virtual void FinishDownloading(){
		buttonStartCollider.enabled = true;
   		buttonStartText.SetActive(true);
       	buttonStartBG.SetActive(true);
       	progressBar.SetActive(false);
	}
	public virtual void OnGUI () {
	}
}
