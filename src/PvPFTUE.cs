/*
 * Publishes the most recently awakened component as the static instance.
 */
using UnityEngine;

public class PvPFTUE : MonoBehaviour {
    public static PvPFTUE instance;
    private void Awake() {
        instance = this;
    }
}
