/*
 * Drives one downloadable bundle button, identified by index i, through the arrays shared on
 * LoadFromFile.loadasset. OnEnable registers this button's UI pieces at slot i, then shows the
 * download image only when slot i is not in progress and the "available"+i pref is 1.
 * CheckBundleStatus either resets the UI for such a bundle or calls loadAsset for it.
 * DownLoadAsset starts a download for a given slot, showing an alert instead when another slot is
 * already in progress.
 */
using UnityEngine;

public class CheckAssetForDownload : MonoBehaviour {

	public GameObject downloadImage;
	public GameObject progressParent;
	public UnityEngine.UI.Image progressBar;
	public UnityEngine.UI.Text progressText;
	public int i;
	public bool isDownloadAlreadyInProgress = false;
	public static CheckAssetForDownload instance;
	public UnityEngine.UI.Text sizeText;
	// Use this for initialization
	void Start () {
		// Each instance overwrites this in Start, so with several buttons it refers to whichever
		// started last.
		instance = this;

		// Start calls CheckBundleStatus only when this pref is 1.
		if (PlayerPrefs.GetInt ("available" + i.ToString ()) == 1) {
			CheckBundleStatus (i);
		}
	}


	void OnEnable () {
		// Slot i of each shared array is overwritten, so these arrays must hold at least i+1
		// entries.
		LoadFromFile.loadasset.downloadBtns [i] = this.gameObject;
		LoadFromFile.loadasset.progressbar [i] = progressBar;
		LoadFromFile.loadasset.loadText [i] = progressText;
		LoadFromFile.loadasset.DownloadImage [i] = downloadImage;
    
        print(sizeText.gameObject.name);
	    LoadFromFile.loadasset.sizeBundle[i] = sizeText;

		LoadFromFile.loadasset.isAvailable ();
		// The progress bar's parent is hidden while no download runs for this slot.
		if (!LoadFromFile.loadasset.IsProgress [i]) {
			LoadFromFile.loadasset.progressbar [i].transform.parent.gameObject.SetActive (false);
		}
		if (!LoadFromFile.loadasset.IsProgress [i] && PlayerPrefs.GetInt ("available" + i.ToString ()) == 1) {
			// The size label shows the configured size for this slot when the download image is
			// offered.
			LoadFromFile.loadasset.sizeBundle [i].text = MlAppConfig.config.assetBundleSize [i];
			downloadImage.SetActive (true);
		} else {
			downloadImage.SetActive(false);
		}
	}

	/// <summary>
	/// The parameter i shadows the field i, so the slot used here is the argument.
	/// </summary>
	public void CheckBundleStatus(int i){

		LoadFromFile.loadasset.isAvailable ();
		LoadFromFile.loadasset.downloadBtns [i].SetActive (true);
		if (PlayerPrefs.GetInt ("available" + i.ToString ()) == 1) {
			LoadFromFile.loadasset.IsProgress [i] = false;
			progressBar.fillAmount = 0;
			LoadFromFile.loadasset.DownloadImage[i].SetActive(true);
			LoadFromFile.loadasset.progressbar [i].transform.parent.gameObject.SetActive (false);
		} else {
			LoadFromFile.loadasset.DownloadImage[i].SetActive(false);
			// When the pref is not 1, the download image is hidden and loadAsset is called for the
			// slot.
			LoadFromFile.loadasset.loadAsset (i);
		}
	}

	public void DownLoadAsset(int index){
		// Slots 0–8 are scanned; the flag is set when any of them, including index itself, is in
		// progress, and stays set until checkIfDownloadedAnother clears it.
		for(int i=0;i<9;i++){
			if(LoadFromFile.loadasset.IsProgress[i])
			{
				isDownloadAlreadyInProgress = true;
			}
		}
		// The alert appears only when this slot is idle, its pref is 1 and the flag is set; its OK
		// callback runs checkIfDownloadedAnother.
		if (!LoadFromFile.loadasset.IsProgress [index] && PlayerPrefs.GetInt ("available" + index.ToString()) ==  1  && isDownloadAlreadyInProgress  ) {
				ModalPanel.Instance().Alert("Another download is in progress. Please try later.", ()=>{checkIfDownloadedAnother();}, "OK");
				return;
		}
		if (!LoadFromFile.loadasset.IsProgress [index]) {
				// Each index 0–8 is tied to one field on Match.mmd, and loadAsset runs when that
				// field is null. Index 0 also needs its pref to be 1 before loading; for 1–8,
				// loadAsset runs first and the progress UI is bound afterwards only when the pref
				// is 1.
				if (index == 0) {
						if (Match.mmd.hindi == null && PlayerPrefs.GetInt ("available0") == 1) {
								LoadFromFile.loadasset.sizeBundle[i].text = "";
								LoadFromFile.loadasset.progressbar [index] = progressBar;
								LoadFromFile.loadasset.loadText [index] = progressText;
								LoadFromFile.loadasset.loadAsset (index);
						}
				} else if (index == 1) {
						if (Match.mmd.chinnaStd == null) {
								LoadFromFile.loadasset.loadAsset (index);
						}
						if (PlayerPrefs.GetInt ("available1") == 1) {
								LoadFromFile.loadasset.progressbar [index] = progressBar;
								LoadFromFile.loadasset.loadText [index] = progressText;
						}
				} else if (index == 2) {
						if (Match.mmd.edenStd == null) {
								LoadFromFile.loadasset.loadAsset (index);
						}
						if (PlayerPrefs.GetInt ("available2") == 1) {
								LoadFromFile.loadasset.progressbar [index] = progressBar;
								LoadFromFile.loadasset.loadText [index] = progressText;
						}
				} else if (index == 3) {
						if (Match.mmd.wanStd == null) {
								LoadFromFile.loadasset.loadAsset (index);
						}
						if (PlayerPrefs.GetInt ("available3") == 1) {
								LoadFromFile.loadasset.progressbar [index] = progressBar;
								LoadFromFile.loadasset.loadText [index] = progressText;
						}
				} else if (index == 4) {
						if (Match.mmd.chepStd == null) {
								LoadFromFile.loadasset.loadAsset (index);
						}
						if (PlayerPrefs.GetInt ("available4") == 1) {
								LoadFromFile.loadasset.progressbar [index] = progressBar;
								LoadFromFile.loadasset.loadText [index] = progressText;
						}
				} else if (index == 5) {
						if (Match.mmd.rajeevStd == null) {
								LoadFromFile.loadasset.loadAsset (index);
						}
						if (PlayerPrefs.GetInt ("available5") == 1) {
								LoadFromFile.loadasset.progressbar [index] = progressBar;
								LoadFromFile.loadasset.loadText [index] = progressText;
						}
				} else if (index == 6) {
						if (Match.mmd.lordStd == null) {
								LoadFromFile.loadasset.loadAsset (index);
						}
						if (PlayerPrefs.GetInt ("available6") == 1) {
								LoadFromFile.loadasset.progressbar [index] = progressBar;
								LoadFromFile.loadasset.loadText [index] = progressText;
						}
				} else if (index == 7) {
						if (Match.mmd.dubaiStd == null) {
								LoadFromFile.loadasset.loadAsset (index);
						}
						if (PlayerPrefs.GetInt ("available7") == 1) {
								LoadFromFile.loadasset.progressbar [index] = progressBar;
								LoadFromFile.loadasset.loadText [index] = progressText;
						}
				} else if (index == 8) {
						if (Match.mmd.ovalStd == null) {
								LoadFromFile.loadasset.loadAsset (index);
						}
						if (PlayerPrefs.GetInt ("available8") == 1) {
								LoadFromFile.loadasset.progressbar [index] = progressBar;
								LoadFromFile.loadasset.loadText [index] = progressText;
						}
				}
		}
	}

	/// <summary>
	/// Clears the flag when at least one of slots 0–8 is not in progress.
	/// </summary>
	private void checkIfDownloadedAnother(){
		for(int i=0;i<9;i++){
			if(!LoadFromFile.loadasset.IsProgress[i])
			{
				isDownloadAlreadyInProgress = false;
			}
		}
	}
}
