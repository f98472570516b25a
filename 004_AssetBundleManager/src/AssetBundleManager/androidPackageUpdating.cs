/*
 * Writes the names of the files in the AssetBundlesMobile/Data folder beside the project into
 * Assets/bundelingData/bundlesList.txt, one per line. Awake lists the folder, the Start coroutine
 * opens the writer and adds one name every 0.1 seconds, and OnGUI shows the current name and
 * count.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;

[Serializable]
public class androidPackageUpdating : MonoBehaviour {

	public DirectoryInfo info;
	public object fileInfo;
	string removedText;
	StreamWriter sw = null;
	int totalAddedFiles;
	string currentFileName;
	// Use this for initialization
	public virtual void Awake () {
	
		info = new DirectoryInfo(Application.dataPath + "/../AssetBundlesMobile/Data/");
		// Only logged; strips "/Assets/.." from the folder path for display.
		removedText = info.ToString().Replace("/Assets/..", string.Empty);
		fileInfo= info.GetFiles();
		totalAddedFiles = 0;
		Debug.Log("All the bundles data get generated from : " + info);

		Debug.Log(removedText);
                                
	}
	
	public virtual IEnumerator Start () {
	
		// A writer left from an earlier run makes Start end without reopening the file.
		if(sw != null)
		{
			yield break;
		}
		try
		{
			sw = new StreamWriter(Application.dataPath + "/bundelingData/" + "bundlesList.txt");
		}
		catch (Exception)
		{
		}
		
		foreach(object file in (IEnumerable)fileInfo)
		{
			currentFileName = Path.GetFileName(file.ToString());
			Debug.Log(currentFileName);
			addToData(currentFileName);
			totalAddedFiles++;
			// With 20 files, listing takes about 2 seconds.
			yield return new WaitForSeconds(0.1f);
		}
		Debug.LogWarning("Finished");
	}
	
	public virtual void addToData(string fileName){		
		try
		{			
			sw.WriteLine(fileName);
		}
		catch (Exception)
		{
		}
		finally
		{			
			// Flushing each line keeps the file current while listing is still running.
			sw.Flush();
		}
	}
	public virtual void Stop (){
		sw.Close();
	}
	
	
	public virtual void OnGUI () {
		GUI.Label(new Rect(5,5,750,80), "Writing : ["+currentFileName+"]" + "\nFinished Files : [" + totalAddedFiles +"]");
	}
}
