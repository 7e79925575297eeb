/*
 * Makes the stumps blink by swapping their material and toggling glow quads on a timer advanced
 * each frame and paused in TEST mode. The static glw refers to the most recently awakened
 * instance, and disabling resets the timer and switches the glow off.
 */
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GlowingWicket : MonoBehaviour {
    public static GlowingWicket glw;
    public MeshRenderer[] stumpRender;
    public GameObject[] quads;
    public Material glowingOffMaterial;
    public Material glowingOnMaterial;
    private float glowingTimer = 100f;

    void Awake() {
        glw = this;
    }

    void Update() {      
        if (Match.mmd.gameMode.mode == Mode.TEST)
            return;  
        glowingTimer += Time.deltaTime;
        // The timer starts at 100, so the first frame resets it; on the next frame glowOn runs
        // once and the +1 pushes the timer past 1, so the glow stays on until 1.5 and the cycle
        // restarts at 2.5.
        if (glowingTimer < 1) {
            glowOn();
            glowingTimer++;
        }
        else if (glowingTimer >= 1.5f && glowingTimer < 2) {
            glowOff();
        }
        else if (glowingTimer >= 2.5f) {
            glowingTimer = 0;
        }
    }
    public void glowOn() {
        for (int i = 0; i < stumpRender.Length; i++) {
            stumpRender[i].material = glowingOnMaterial;
        }
        for (int i = 0; i < quads.Length; i++) {
            quads[i].SetActive(true);
        }
    }
    public void glowOff() {
        for (int i = 0; i < stumpRender.Length; i++) {
            stumpRender[i].material = glowingOffMaterial;
        }
        for (int i = 0; i < quads.Length; i++) {
            quads[i].SetActive(false);
        }
    }
    void OnDisable() {
        glowingTimer = 0;
        for (int i = 0; i < stumpRender.Length; i++) {
            stumpRender[i].material = glowingOffMaterial;
        }
        for (int i = 0; i < quads.Length; i++) {
            quads[i].SetActive(false);
        }
    }
    void OnEnable() {
    }
}
