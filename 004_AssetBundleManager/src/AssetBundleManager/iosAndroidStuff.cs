/*
 * Starts a coroutine that appends the client version from a text asset to a query address and
 * reads a base address from the reply. It then fetches a JSON file under that base and extracts a
 * URL from it by plain string stripping. Next it downloads the text file at that URL, taking its
 * second line as the bundle root and every line from the third on as a bundle name. Each bundle is
 * loaded through Unity's cache; failures are logged and skipped, while successes are counted.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class iosAndroidStuff : MonoBehaviour {	
	
	public TextAsset clientVersionNumberFile;
	public string clientVersionNumber;
	string CheckServerType = "http://api.game.example/get_api_address.php?version=";
	 
	string extentionPath;
	string[] dataSplit;
	string extensionInfoTxtFile;

	string textFileContent;
    string[] textFilesLines;
    string bundlesRootFolderURL;

    int totalDownloadedFiles;
    string processedFileName;
    int totalBundlesNumber;
    
	// Use this for initialization
	public virtual void Awake () {
		clientVersionNumber = clientVersionNumberFile.text;
		// Runs once before Start launches the coroutine, so the query already carries the version.
		CheckServerType = CheckServerType + clientVersionNumber;
		totalDownloadedFiles = 0;
	}
	
	public virtual IEnumerator doFunction () {
	
		string bundlesFilePath = null;
		string jsonFileData = null;
		
		WWW wwwPostQuest = new WWW(CheckServerType);
		yield return wwwPostQuest;
		bundlesFilePath = wwwPostQuest.text;
		extentionPath = bundlesFilePath + "manage/upload/update/android_extension.json";
		
		WWW wwwPlatformJsonFile = new WWW(extentionPath);
		yield return wwwPlatformJsonFile;
		jsonFileData = wwwPlatformJsonFile.text;
		// This is a comma split rather than JSON parsing, so index 6 holds the URL only while key
		// order stays fixed and no earlier value contains a comma.
		dataSplit = jsonFileData.Split(","[0]);
		extensionInfoTxtFile = dataSplit[6];
        extensionInfoTxtFile = extensionInfoTxtFile.Replace(":", string.Empty);
        extensionInfoTxtFile = extensionInfoTxtFile.Replace("\"", string.Empty);
        extensionInfoTxtFile = extensionInfoTxtFile.Replace("url", string.Empty);		
		extensionInfoTxtFile = extensionInfoTxtFile.Replace("\\", string.Empty);
		extensionInfoTxtFile = extensionInfoTxtFile.Replace("http//", "http://");
		extensionInfoTxtFile = extensionInfoTxtFile.Replace("https//", "https://");

		
		WWW wwwTextFileRequest = new WWW(extensionInfoTxtFile);
		yield return wwwTextFileRequest;
		textFileContent = wwwTextFileRequest.text;
        textFilesLines = textFileContent.Split("\n"[0]);
        totalBundlesNumber = textFilesLines.Length;

        bundlesRootFolderURL = textFilesLines[1];
		
		Debug.Log("Download from : " + bundlesRootFolderURL);
		
		string finalText = null;
		 
		// Rejoining with "\n" and splitting again adds one empty final entry, so the loop also
		// requests the bare root followed by "/".
		for(int pos = 2; pos < totalBundlesNumber; pos++){
			finalText = finalText + textFilesLines[pos] + "\n";
		}
		Debug.Log(finalText);
		  string[] finalTextSplit = finalText.Split("\n"[0]);
		
		 int c =0;   
        while (c < finalTextSplit.Length)
        {
            WWW wwwLoader = null;

            var url = bundlesRootFolderURL + "/" + finalTextSplit[c];
            Debug.Log(bundlesRootFolderURL + "/" + finalTextSplit[c]);
    
            // A bundle already cached under this URL with version 106 is read from cache instead
            // of downloaded.
            wwwLoader = WWW.LoadFromCacheOrDownload(url, 106);

            yield return wwwLoader;
            // An error is only logged, and the loop goes on to the next name.
            if (!string.IsNullOrEmpty(wwwLoader.error))
            {
                Debug.Log("There is a BUNDLE error : " + wwwLoader.error + " in[" + finalTextSplit[c] + "]");
            }
            else
            {
                processedFileName = finalTextSplit[c];
                totalDownloadedFiles++;
                Debug.Log("Downloading-->" + processedFileName);
              
            }
            c++;
        }
        // Set after the loop whether or not any download failed.
        processedFileName = "COMPLETED !!!";
		
		Debug.Log("FINISHED DOWNLOADING ANDROID PACKAGE \nTHE PACKAGE IS UP TO DATE");
	}
	public virtual void Start () {
		
		StartCoroutine(doFunction());
	}
	
	public virtual void OnGUI () {
	}
}
