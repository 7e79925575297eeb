/*
 * Fills a row of per-ball readouts with each ball's speed and colour, reusing existing elements,
 * cloning the first one when more are needed and hiding any left over. Speeds start hidden, and
 * showSpeed reveals them one index at a time.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HawkeyePanel : MonoBehaviour {
    public HorizontalLayoutGroup layout;
    public List<HawkeyeLayoutElement> hawkeyeElement;
    public Text bowlerNameText;
    public GameObject canvasGO;

    public void populate(List<BallChar> bc,string bowlerName, Material[] m) {
        bowlerNameText.text = bowlerName;
        layout.transform.hierarchyCapacity = 80;
        int i;
        for (i = 0; i < bc.Count; i++) {
            if (i > hawkeyeElement.Count - 1) {
                // Clones element 0, so the list needs at least one entry; m must also hold at
                // least bc.Count materials.
                GameObject newGO = Instantiate(hawkeyeElement[0].gameObject, layout.transform);
                hawkeyeElement.Add(newGO.GetComponent<HawkeyeLayoutElement>());
            }
            hawkeyeElement[i].show();
            // Speed times 3.6 converts metres per second to km/h, rounded to a whole number: 38.5
            // gives "139Kmph".
            hawkeyeElement[i].setData(((float)(bc[i].speed * 3.6f)).ToString("F0") + "Kmph", m[i].color);
            hawkeyeElement[i].hideSpeed();
        }
        while (i < hawkeyeElement.Count) {
            hawkeyeElement[i].hide();
            i++;
        }
    }

    public void showSpeed(int i) {
        hawkeyeElement[i].showSpeed();
    }
    public void showPanel(bool value) {
        canvasGO.SetActive(value);
    }
}
