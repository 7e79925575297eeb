/*
 * Keeps a settings component alive across scenes whose parameterless public methods toggle the
 * graphy, settings, stadium and crowd objects, set static flags, pick quality levels and swap the
 * current batsman's shader. The flags are static, so their values are shared by every instance and
 * outlive any one scene. Start must run before changeShader, because it fills both shader fields.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PerformenceTesting : MonoBehaviour {
    public static bool activeSaveMode = true;
    public GameObject graphy;
    public Shader shader1;
    public Shader shader2;
    public GameObject crowd;
    public GameObject stadium;
    public GameObject ground;
    public GameObject perSettings;
    public static bool enableLegUmpire = false;
    public static bool lowEndDevice = true;

    public Color test;
    public Color test1;
	// Use this for initialization
	void Start () {

        shader1 = Shader.Find("Custom/PlayerVertexLit");
        shader2 = Shader.Find("Unlit/Texture");
        // Keeps this component's GameObject through scene loads, so the object references and
        // found shaders stay set.
        DontDestroyOnLoad(this);
	}

    private void Update()
    {
    }

    public void activeDeactiveGraphy()
    {

        if (graphy.activeSelf)
        {

            graphy.SetActive(false);
        }
        else
        {
            graphy.SetActive(true);
        }

    }

    public void enablelegUmpire() {
        Debug.Log("Leg Umpire Enable");
        enableLegUmpire = true;
    }

    public void disableLegUmpire() {
        Debug.Log("Leg Umpire Disable");
        enableLegUmpire = false;
    }

    public void activeScreen() {
        perSettings.SetActive(true);
    }

    public void hideScreen() {
        perSettings.SetActive(false);
    }

    /// <summary>
    /// The number indexes the project's quality level list, and false skips applying expensive
    /// changes such as anti-aliasing at once.
    /// </summary>
    public void resHalf() {
        QualitySettings.SetQualityLevel(1, false);
    }

    public void resQuarter() {
        QualitySettings.SetQualityLevel(2, false);
    }

    public void resFull() {
        QualitySettings.SetQualityLevel(0, false);
    }

    public void removeStadium() {
        
        stadium.SetActive(false);
    }

    public void addStadium()
    {
        stadium.SetActive(true);
    }
    public void removeCrowd() {

        crowd.SetActive(false);
    }

    public void addCrowd() {

        crowd.SetActive(true);
    }

    public void removeSaveMode()
    {
        activeSaveMode = false;
    }

    public void addSaveMode()
    {
        activeSaveMode = true;
    }

    /// <summary>
    /// Any shader other than shader1, including the model's starting one, becomes shader1; only
    /// shader1 flips to shader2.
    /// </summary>
    public void changeShader() {
        Component b = Match.mmd.currentInnings.battingTeam.currentBatsman;
        Renderer r = b.GetComponentInChildren<SkinnedMeshRenderer>();
        // Reading material gives this renderer its own material instance, so only this batsman
        // changes.
        if (r.material.shader == shader1) {
            r.material.shader = shader2;
        }
        else {
            r.material.shader = shader1;
        }
    }
}
