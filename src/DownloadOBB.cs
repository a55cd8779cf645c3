/*
 * Holds back the start of the game on Android until the main expansion file exists, then loads
 * "First Scene". Start skips straight to that scene on other platforms. On Android, CheckOBBStatus
 * asks GooglePlayDownloader for the expansion folder and main file, and either loads the scene or
 * shows a prompt whose confirm button calls Download. Download runs one of two coroutines, chosen
 * by loadFromOwnServer: one waits for the store fetch, the other pulls the file over HTTP and
 * writes it to the main expansion path. When a download fails the buttons come back, so the player
 * can retry or quit.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DownloadOBB : MonoBehaviour
{
	/// <summary>
	/// Set by checkOBBFile and used by both download coroutines, so CheckOBBStatus has to run
	/// before Download.
	/// </summary>
	private string expPath;
	public Slider loadingObject;
	public Text text;
	public Camera mCancelCam;
	public GameObject downloaderUI;
	public GameObject buttonPanel;
	public Button confirmButton;
	public Text confirmButtonText;
	public Button exitButton;
	public Text exitButtonText;
	private bool init;
	private string serverUrl = "https://cdn.example/game/main.obb";
	public bool loadFromOwnServer = true; 

	void Awake()
	{
		downloaderUI.SetActive (false);
		// Listeners added at runtime are cleared first, so running Awake again does not attach the
		// handlers twice.
		exitButton.onClick.RemoveAllListeners ();
        exitButton.onClick.AddListener(new UnityEngine.Events.UnityAction(ExitApplication));
		confirmButton.onClick.RemoveAllListeners ();
		confirmButton.onClick.AddListener(new UnityEngine.Events.UnityAction(Download));
	}
	
	void Start()
	{
        if (Application.platform != RuntimePlatform.Android)
        {
            Application.LoadLevel("First Scene");
        }
        else
        {
            downloaderUI.SetActive(true);
            CheckOBBStatus();
        }
    }
	
	public void CheckOBBStatus()
	{
		loadingObject.gameObject.SetActive (false);
		// Codes from checkOBBFile: 1 means the main file is present, -1 that it is missing, -2
		// that there is no expansion folder.
		int obbStatus = this.checkOBBFile ();
		if (obbStatus == 1) 
		{
			Application.LoadLevel ("First Scene");
		} 
		else if (obbStatus == -1) 
		{
			//need obb download
			exitButtonText.text = "No";
			exitButton.gameObject.SetActive(true);
			confirmButtonText.text = "Yes";
			confirmButton.gameObject.SetActive(true);
			buttonPanel.SetActive (true);
			this.text.text = "We recommend downloading\nthe game using a wi-fi\nconnection\n\nwould you like to continue?";
			this.downloaderUI.SetActive (true);
		} 
		else if (obbStatus == -2) 
		{
			// With no storage, only the exit button is offered, since the file has nowhere to go.
			this.text.text = "External Storage is not available";
			exitButtonText.text = "No";
			exitButton.gameObject.SetActive(true);
			this.downloaderUI.SetActive (true);
		}
		else
		{
			this.downloaderUI.SetActive (true);
		}
	}

	public void Download()
	{
		confirmButton.gameObject.SetActive(false);
		exitButton.gameObject.SetActive(false);
		loadingObject.gameObject.SetActive (true);
		
		// The two conditions are opposites, so exactly one coroutine starts.
		if (!loadFromOwnServer) 
		{
			StartCoroutine (this.DownloadFromGooglePlay ());
		}

		if (loadFromOwnServer) 
		{
			StartCoroutine (this.DownloadFromOwnServer ());
		}
	}

	public void ExitApplication()
	{
		Application.Quit();
	}

	private IEnumerator DownloadFromGooglePlay()
	{
		loadingObject.value = 0f;
		GooglePlayDownloader.FetchOBB();
		string mainPath;
		do
		{
			// Polls twice a second until the store fetch yields a main file path.
			yield return new WaitForSeconds(0.5f);
			mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
			Debug.Log ("Waiting mainPath "+mainPath);
		}
		while(mainPath == null);
		string uri = "file://" + mainPath;
		Debug.Log ("downloading "+uri);
		// The local file is opened with version 0, and the slider follows its progress every frame
		// until it is done.
		WWW firstSceneDownloader = WWW.LoadFromCacheOrDownload(uri, 0);
		while (!firstSceneDownloader.isDone) 
		{
			loadingObject.value = firstSceneDownloader.progress;
			yield return 0;
		}
		if (firstSceneDownloader.error != null)
		{
			Debug.Log(firstSceneDownloader.error);
			// Shows the buttons again, as the own server's error does.
			loadingObject.gameObject.SetActive(false);
			confirmButton.gameObject.SetActive(true);
			exitButton.gameObject.SetActive (true);
		}
		else
		{
			Application.LoadLevel ("First Scene");
		}
	}
	
	private IEnumerator DownloadFromOwnServer()
	{
		loadingObject.value = 0f;
		if (Application.systemLanguage == SystemLanguage.French) 
		{
			text.text = "Chargment...";
		}
		else
		{
			text.text = "Downloading Data... ";
		}
		string uri = serverUrl;
		Debug.Log ("downloading "+uri);
		WWW request = new WWW(uri);
		while (!request.isDone) 
		{
			if (Application.systemLanguage == SystemLanguage.French) 
			{
				// Progress is scaled to the 43 shown as the total: progress 0.25 gives 10.75,
				// rounded to 11, shown as 11/43.
				text.text = "Téléchargement... "+Mathf.RoundToInt(request.progress * 43)+"/43 Mo";
			}
			else
			{
				text.text = "Downloading Data... "+Mathf.RoundToInt(request.progress * 43)+"/43 Mb";
			}
			loadingObject.value = request.progress;
			yield return 0;
		}
		if (request.error != null)
		{
			Debug.Log(request.error);
			if (Application.systemLanguage == SystemLanguage.French) 
			{
				text.text = "Une erreur est survenue, vérifiez votre connexion internet et recommencez.";
			}
			else
			{
				text.text = "There has been an error, Please check your internet connection.\nWould you like to try again?";
			}
			loadingObject.gameObject.SetActive(false);
			confirmButton.gameObject.SetActive(true);
			exitButton.gameObject.SetActive (true);
		}
		else
		{
			if (Application.systemLanguage == SystemLanguage.French) 
			{
				text.text = "Chargment...";
			}
			else
			{
				text.text = "Loading... ";
			}
			Debug.Log ("About to create directory "+ expPath);
			// CreateDirectory does nothing if the folder already exists, so a retry does not fail
			// here.
			System.IO.Directory.CreateDirectory(expPath);
			string mainPath = GooglePlayDownloader.GetMainOBBPath_ifNoExist(expPath);
			Debug.Log ("About to create file "+mainPath);
			byte[] bytes = request.bytes;
			// Without bytes no file is written; the path reset and the scene load below run either
			// way.
			if (bytes != null) 
			{
				System.IO.File.WriteAllBytes(mainPath, bytes);
				Debug.Log ("file created"+mainPath);
			}
			GooglePlayDownloader.resetPath();
			checkPath();
			Application.LoadLevel ("First Scene");
		}
		// Dispose runs after both the error branch and the success branch.
		request.Dispose();
	}

	/// <summary>
	/// The string argument is ignored; the call always loads "First Scene".
	/// </summary>
	public void __loadMainLevel(string var)
	{
		Application.LoadLevel ("First Scene");
	}
	private int checkOBBFile()
	{
		this.expPath = GooglePlayDownloader.GetExpansionFilePath();
		if (this.expPath == null)
		{
			return -2;
		}
		string mainPath = GooglePlayDownloader.GetMainOBBPath(this.expPath);
		string patchPath = GooglePlayDownloader.GetPatchOBBPath(this.expPath);
		if (mainPath != null)
		{
			Debug.Log("Main "+mainPath);
			return 1;
		}
		Debug.Log ("mainPath not available");
		return -1;
	}

	private void checkPath()
	{
		Debug.Log (Application.dataPath);
	}

	private void Update()
	{
		// Escape, which Unity also raises for the Android back button, quits from any state of the
		// downloader.
		if (Input.GetKeyDown(KeyCode.Escape)) 
		{
            Application.Quit ();
		}
	}
}
