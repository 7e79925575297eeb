/*
 * Each frame, checks whether the bounce marker lies inside this Image's rectangle on the ground
 * plane. When it does, the Image takes the highlight alpha and its child label is copied to
 * displayPositionTo; otherwise it takes the normal alpha. The tutorial alphas apply while the
 * tutorial's bounce selection info is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class PitchMarkingAnimateAlpha : MonoBehaviour
{

    Image i;

    public float highLightAlpha;
    public float normalAlpha;
    public float FTUE_highLightAlpha;
    public float FTUE_normalAlpha;

    Transform bounceat;

    public Text positionInfo;
    public Text displayPositionTo;

    // Use this for initialization
    void Start()
    {
        i = GetComponent<Image>();
        Color c = i.color;
        c.a = normalAlpha;
        i.color = c;

        bounceat = BounceAt.bt.transform;

        // Takes the first Text on this object or its children, replacing any value set in the
        // inspector.
        positionInfo = GetComponentInChildren<Text>();
    }

    public void changeAlpha(float a)
    {
        Color c = i.color;
        c.a = a;
        i.color = c;
    }
    // Update is called once per frame
    void Update()
    {
        Vector3[] v = new Vector3[4];

        GetComponent<RectTransform>().GetWorldCorners(v);

        Vector3 v1 = Vector3.zero;

        // Inside the rectangle, two corners lie on each side of the marker on X and Z, so the
        // signs cancel: a centred marker gives (1,1)+(1,-1)+(-1,-1)+(-1,1) = 0. Outside, one axis
        // sums to ±4.
        for (int j = 0; j < v.Length; j++)
        {
            v[j] = bounceat.transform.position - v[j];
            v[j].y = 0;
            v[j].x = v[j].x > 0 ? 1 : -1;
            v[j].z = v[j].z > 0 ? 1 : -1;
            v1 = v1 + v[j];
        }

        if (v1.magnitude < 0.05f)
        {
            if (TutorialManager.instance.bouncePositionSelectionInfo.activeSelf)
                changeAlpha(FTUE_highLightAlpha);
            else
                changeAlpha(highLightAlpha);

            displayPositionTo.text = " " + positionInfo.text;
            
        }
        else
        {
            if (TutorialManager.instance.bouncePositionSelectionInfo.activeSelf)
                changeAlpha(FTUE_normalAlpha);
            else
                changeAlpha(normalAlpha);
        }

    }
}
