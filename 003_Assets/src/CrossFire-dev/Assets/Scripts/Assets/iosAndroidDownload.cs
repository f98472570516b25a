/*
 * Downloads a list of asset bundles into Unity's cache in a coroutine, showing progress on a
 * slider and a count label. Start hooks up the retry button and begins the first attempt.
 * RetryDelegate resets the UI and starts doFunction. doFunction chains three requests (a server
 * base path, a JSON file with a "url", then a text manifest) before loading each bundle. Any
 * failed step calls showError to bring the retry button back, and a finished run reports through
 * onFinish.
 */
using UnityEngine;
using System.Collections;

public class iosAndroidDownload : MonoBehaviour {
	[SerializeField] private NGUISlider m_ProgressBar;

	[SerializeField] private XUIButton m_RetryButton;

	[SerializeField] private NGUILabel m_StatusText;

	public delegate void closeDelegate(int result);
    public event closeDelegate onFinish;

	private string CheckServerType = "http://tg.example/get_api_address.php?version=";

	private string clientVersionNumber;
		
	private string extentionPath;
	
	private int versionCode;
	
	private string[] dataSplit;
	
	private string extensionInfoTxtFile;
	
	private string textFileContent;
	
	private string[] textFilesLines;
	
	private string bundlesRootFolderURL;
	
	private int totalDownloadedFiles;

	private string processedFileName;
	
	private IEnumerator doFunction()
	{
		this.totalDownloadedFiles = 0;
		this.clientVersionNumber = CheckDataResPack.VERSION_CODE;
		this.versionCode = CheckDataResPack.PACKAGE_VERSION;
		
		//Step1: Request to check which type of server it's going to be
		string bundlesFilePath;
		// The reply text becomes the base path that the JSON file's address is built on.
		WWW wwwPostQuest = new WWW(CheckServerType + clientVersionNumber);
		yield return wwwPostQuest;
		string msg = wwwPostQuest.text;
		// fail
		if (msg == string.Empty || wwwPostQuest.error != null)
		{
			showError();
			yield break;
		}

		bundlesFilePath = msg;
		extentionPath = bundlesFilePath + "manage/upload/update/android_extension.json";
		WWW wwwPlatformJsonFile = new WWW(extentionPath);
		yield return wwwPlatformJsonFile;
		string platformJsonFileData = wwwPlatformJsonFile.text;
		Debug.Log(platformJsonFileData);
		// fail
		if (platformJsonFileData == string.Empty || wwwPlatformJsonFile.error != null)
		{
			showError();
			yield break;
		}

		try
		{
			JSONObject jsonObj = JSONConvert.DeserializeObject(platformJsonFileData);
			// Escaped "\/" sequences in the JSON value are turned back into plain slashes before
			// the value is used as an address.
			extensionInfoTxtFile = jsonObj["url"].ToString().Replace("\\/", "/");
		}
		catch
		{
			showError();
			yield break;
		}
		Debug.Log(extensionInfoTxtFile);
        WWW wwwTextFileRequest = new WWW(extensionInfoTxtFile);
		yield return wwwTextFileRequest;
		this.textFileContent = wwwTextFileRequest.text;	
		this.textFilesLines = this.textFileContent.Split(new char[] { '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
		// fail
		if (wwwTextFileRequest.error != null || this.textFilesLines.Length < 2)
		{
			showError();
			yield break;
		}
		this.bundlesRootFolderURL = this.textFilesLines[1];

		Debug.Log("Download from : " + this.bundlesRootFolderURL);
		// For example, a manifest with 5 non-empty lines gives 3 bundles.
		int totalNum = textFilesLines.Length - 2;
		m_StatusText.text = string.Format("{0}/{1}", 0, totalNum);
		
		for (int i = 2; i < this.textFilesLines.Length; i++)
	    {
				// versionCode is the cache version, so a bundle already cached under that version
				// is reused instead of downloaded again.
				WWW loader = WWW.LoadFromCacheOrDownload(this.bundlesRootFolderURL + "/" + this.textFilesLines[i], versionCode);
	            yield return loader;
	            if(!string.IsNullOrEmpty(loader.error))
				{
									
				} 
				else
				{
					processedFileName = this.textFilesLines[i];
					this.totalDownloadedFiles++;
					loader.Dispose();
	                loader = null;
	            }

				// Progress counts attempts, including failed ones. With 3 bundles, i=2 gives 1/3.
				m_ProgressBar.sliderValue = (float)(i - 1) / (float)totalNum;
				m_StatusText.text = string.Format("{0}/{1}", totalDownloadedFiles, totalNum);
	    }
		processedFileName = "COMPLETED !!!";
		Debug.Log("FINISHED DOWNLOADING ANDROID PACKAGE \nTHE PACKAGE IS UP TO DATE");
        // Sends 0 only when every bundle loaded and 1 otherwise. Failed bundles never call
        // showError.
        if (onFinish != null) onFinish(totalDownloadedFiles == totalNum ? 0 : 1);
	}

	void Start()
	{
		m_RetryButton.AddClickDelegate(RetryDelegate);
		// The first attempt starts straight away with no sender object.
		RetryDelegate(null);
	}

	void OnDestroy()
	{
		onFinish = null;
	}

	void RetryDelegate (GameObject obj)
	{
		// The retry button stays hidden until showError shows it again.
		m_RetryButton.gameObject.SetActive(false);
		m_ProgressBar.gameObject.SetActive(true);
		m_ProgressBar.sliderValue = 0f;
		
		m_StatusText.text = StringLoc.Loc("tLoginPackageDownload");
		StartCoroutine(doFunction());
	}

	void showError()
	{
		m_RetryButton.gameObject.SetActive(true);
		m_ProgressBar.gameObject.SetActive(false);
		m_StatusText.text = StringLoc.Loc("tLoginPackageError");
	}
}
