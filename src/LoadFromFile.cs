using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// The downloadable content packs: slot 0 is the Hindi commentary, slots 1 to 8 the extra stadiums (Match.mmd's hindi,
/// chinnaStd … ovalStd). PlayerPrefs "available{i}" is 1 while pack i is offered for download and 0 once it is on the device.
/// A pack is fetched from the content server into persistentDataPath/packs and then loaded into the match data. The slot UI
/// arrays are filled by each CheckAssetForDownload slot.
/// </summary>
public class LoadFromFile : MonoBehaviour
{
    public static LoadFromFile loadasset;

    public const int packCount = 9;
    public string contentURL = "https://content.example/assetbundles/android/";
    public string[] packNames = { "hindi", "chinnaStd", "edenStd", "wanStd", "chepStd", "rajeevStd", "lordStd", "dubaiStd", "ovalStd" };

    public GameObject[] downloadBtns = new GameObject[packCount];
    public Image[] progressbar = new Image[packCount];
    public Text[] loadText = new Text[packCount];
    public GameObject[] DownloadImage = new GameObject[packCount];
    public Text[] sizeBundle = new Text[packCount];
    public bool[] IsProgress = new bool[packCount];

    void Awake()
    {
        loadasset = this;
    }

    /// <summary>
    /// Loads the packs downloaded earlier that the match data doesn't hold yet.
    /// </summary>
    void Start()
    {
        for (int i = 0; i < packCount; i++)
        {
            if (File.Exists(packPath(i)) && packObject(i) == null)
            {
                attachPack(i);
            }
        }
    }

    GameObject packObject(int i)
    {
        GameObject[] packs = { Match.mmd.hindi, Match.mmd.chinnaStd, Match.mmd.edenStd, Match.mmd.wanStd, Match.mmd.chepStd,
            Match.mmd.rajeevStd, Match.mmd.lordStd, Match.mmd.dubaiStd, Match.mmd.ovalStd };
        return packs[i];
    }

    string packPath(int i)
    {
        return Path.Combine(Application.persistentDataPath, "packs", packNames[i]);
    }

    /// <summary>
    /// Offers every pack that is not on the device yet.
    /// </summary>
    public void isAvailable()
    {
        for (int i = 0; i < packCount; i++)
        {
            PlayerPrefs.SetInt("available" + i, File.Exists(packPath(i)) ? 0 : 1);
        }
    }

    /// <summary>
    /// Loads pack i when it is on the device, else starts its download (one at a time per pack).
    /// </summary>
    public void loadAsset(int i)
    {
        if (File.Exists(packPath(i)))
        {
            attachPack(i);
            return;
        }
        if (IsProgress[i])
        {
            return;
        }
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            NoInternetHandler.NoInternetHandlerToast("Please check your internet connection");
            return;
        }
        StartCoroutine(downloadPack(i));
    }

    IEnumerator downloadPack(int i)
    {
        IsProgress[i] = true;
        if (progressbar[i] != null)
        {
            progressbar[i].fillAmount = 0;
            progressbar[i].transform.parent.gameObject.SetActive(true);
        }
        if (DownloadImage[i] != null)
        {
            DownloadImage[i].SetActive(false);
        }
        MyDebug._log("LoadFromFile :: downloading pack ", packNames[i]);
        UnityWebRequest request = UnityWebRequest.Get(contentURL + packNames[i]);
        UnityWebRequestAsyncOperation operation = request.SendWebRequest();
        while (!operation.isDone)
        {
            showProgress(i, request.downloadProgress);
            yield return null;
        }
        IsProgress[i] = false;
        if (progressbar[i] != null)
        {
            progressbar[i].transform.parent.gameObject.SetActive(false);
        }
        if (request.isNetworkError || request.isHttpError)
        {
            MyDebug._logError("LoadFromFile :: pack ", packNames[i], " failed: ", request.error);
            if (DownloadImage[i] != null)
            {
                DownloadImage[i].SetActive(true);
            }
            NoInternetHandler.NoInternetHandlerToast("Unable to download, please try again");
            yield break;
        }
        showProgress(i, 1f);
        Directory.CreateDirectory(Path.GetDirectoryName(packPath(i)));
        File.WriteAllBytes(packPath(i), request.downloadHandler.data);
        PlayerPrefs.SetInt("available" + i, 0);
        if (sizeBundle[i] != null)
        {
            sizeBundle[i].text = "";
        }
        attachPack(i);
    }

    void showProgress(int i, float progress)
    {
        if (progressbar[i] != null)
        {
            progressbar[i].fillAmount = progress;
        }
        if (loadText[i] != null)
        {
            loadText[i].text = (int)(progress * 100) + "%";
        }
    }

    /// <summary>
    /// Gives the match data the pack's object (named in the pack), kept across scenes. The Hindi
    /// pack is a commentary pack like the English one, its clips the pack's own.
    /// </summary>
    void attachPack(int i)
    {
        PackInfo info = JsonUtility.FromJson<PackInfo>(File.ReadAllText(packPath(i)));
        GameObject pack = new GameObject(string.IsNullOrEmpty(info.name) ? packNames[i] : info.name);
        DontDestroyOnLoad(pack);
        pack.SetActive(false);
        switch (i)
        {
            case 0: Match.mmd.hindi = pack; addCommentryClips(pack.AddComponent<CommentrySoundPack>(), pack.name); break;
            case 1: Match.mmd.chinnaStd = pack; break;
            case 2: Match.mmd.edenStd = pack; break;
            case 3: Match.mmd.wanStd = pack; break;
            case 4: Match.mmd.chepStd = pack; break;
            case 5: Match.mmd.rajeevStd = pack; break;
            case 6: Match.mmd.lordStd = pack; break;
            case 7: Match.mmd.dubaiStd = pack; break;
            case 8: Match.mmd.ovalStd = pack; break;
        }
        MyDebug._log("LoadFromFile :: pack ", packNames[i], " loaded");
    }

    /// <summary>
    /// Every clip of the commentary pack, named after the pack and the line (the clips themselves are
    /// the pack's art); each list holds two clips and the stadium welcome one two-clip entry.
    /// </summary>
    static void addCommentryClips(CommentrySoundPack pack, string packName)
    {
        foreach (FieldInfo f in typeof(CommentrySoundPack).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.FieldType == typeof(AudioClip))
                f.SetValue(pack, clip(packName, f.Name));
            else if (f.FieldType == typeof(AudioClip[]))
                f.SetValue(pack, new[] { clip(packName, f.Name + "1"), clip(packName, f.Name + "2") });
        }
        MultiAudioClips welcome = new MultiAudioClips();
        welcome.audioClip = new[] { clip(packName, "Welcome1"), clip(packName, "Welcome2") };
        pack.StadiumRoamWelcome = new[] { welcome };
    }

    static AudioClip clip(string packName, string line)
    {
        return AudioClip.Create(packName + "/" + line, 44100, 1, 44100, false);
    }

    [System.Serializable]
    class PackInfo
    {
        public string name;
    }
}
