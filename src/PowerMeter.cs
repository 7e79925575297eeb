/*
 * Drives the batting power meter: a slider and fill image whose value is clamped, snapped against
 * nine clampPoints and turned into a PowerType index. setFill and addFill do the clamping, capping
 * the value by confidence in TEST mode, and the slider, loft, defense and ground buttons all route
 * through setFill. The resulting powerType selects the swipe range limits and the blend between
 * the low and high power curves in Evaluate, while show and hide toggle the meter and buttons only
 * when the AI is bowling.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class PowerMeter : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; other code reaches the meter through this static field.
    /// </summary>
    public static PowerMeter pm = null;

    [Header("SetFromInspector")]
    public Image fill;
    public GameObject canvasGO;
    public Slider slider;
    private GameObject sliderGO;
    public Image colorIndicator;
    public Slider fillIndicatorSlider;

    // Digitiser
    [Header("Digitiser")]
    public readonly float[] clampPoints = new float[9] {
        0.13f,0.23f,0.34f,0.45f,0.55f,0.66f,0.77f,0.88f,1.00f
    };

    /// <summary>
    /// Written by MyMath.clampToArrayPoints, then cast to PowerType and used to index sliderColors.
    /// </summary>
    public int index;

    [Header("PowerTypeBehaviour")]
    public AnimationCurvePair easy;
    public AnimationCurvePair medium;
    public AnimationCurvePair hard;

    // Others
    [Header("Others")]

    public float fillAmount;

    /// <summary>
    /// Derived from index in setFill and addFill, and used as an index into the nine-entry swipe
    /// range arrays.
    /// </summary>
    public PowerType powerType;

    public bool IsLoftSelected;
    public bool IsDefenseSelected;
    /// <summary>
    /// Set once the slider handler has run.
    /// </summary>
    public bool sliderUsed = false;
    public GameObject loftBtn;
    public GameObject defensebtn;
    public Sprite loftButtonDisable;
    public Sprite DefenseButtonDisable;
    public Sprite loftButtonEnable;
    public Sprite DefenseButtonEnable;
    public Color[] sliderColors;

    public void Awake()
    {
        pm = this;
        // Cached so highLight can toggle the slider's GameObject.
        sliderGO = slider.gameObject;
    }

    /// <summary>
    /// In TEST mode the upper cap depends on confidence: at least 0.9 allows 1.0, 0.8 up to 0.9
    /// allows 0.8, and anything lower allows 0.7. With confidence 0.85, setFill(0.95) gives
    /// fillAmount 0.8. In TEST mode without a ConfidenceController, fillAmount keeps its previous
    /// value and only the display is refreshed from it.
    /// </summary>
    public void setFill(float value)
    {
        if (Match.mmd.gameMode.mode == Mode.TEST)
        {
            if (ConfidenceController.instance != null)
            {
                Debug.Log("Set Power Meter as per confidence :::: setFill" + ConfidenceController.instance.confidence);
                if (ConfidenceController.instance.confidence >= 0.9f)
                {
                    fillAmount = Mathf.Clamp(value, 0, 1.00f);
                }
                else if (ConfidenceController.instance.confidence >= 0.8f && ConfidenceController.instance.confidence < 0.9f)
                {
                    fillAmount = Mathf.Clamp(value, 0, 0.8f);
                }
                else
                {
                    fillAmount = Mathf.Clamp(value, 0, 0.7f);
                }

            }
        }
        else
            fillAmount = Mathf.Clamp(value, 0, 1.00f);

        // The fill image shows the snapped value, while both sliders show the unsnapped
        // fillAmount.
        fill.fillAmount = MyMath.clampToArrayPoints(fillAmount, clampPoints, out index);
        powerType = (PowerType)index;

        slider.value = fillAmount;
        fillIndicatorSlider.value = fillAmount;
    }

    /// <summary>
    /// Adds value to the current amount, then applies the same caps as setFill; in TEST mode
    /// without a ConfidenceController the sum stays unclamped.
    /// </summary>
    public void addFill(float value)
    {
        fillAmount += value;
        if (Match.mmd.gameMode.mode == Mode.TEST)
        {
            if (ConfidenceController.instance != null)
            {
                Debug.Log("Set Power Meter as per confidence :::: addFill" + ConfidenceController.instance.confidence);

                if (Match.mmd.gameMode.mode == Mode.TEST)
                {
                    if (ConfidenceController.instance.confidence >= 0.9f)
                    {
                        fillAmount = Mathf.Clamp(fillAmount, 0, 1.00f);
                    }
                    else if (ConfidenceController.instance.confidence >= 0.8f && ConfidenceController.instance.confidence < 0.9f)
                    {
                        fillAmount = Mathf.Clamp(fillAmount, 0, 0.8f);
                    }
                    else
                    {
                        fillAmount = Mathf.Clamp(fillAmount, 0, 0.7f);
                    }
                }
            }

        }
        else
            fillAmount = Mathf.Clamp(fillAmount, 0, 1.00f);

        fill.fillAmount = MyMath.clampToArrayPoints(fillAmount, clampPoints, out index);
        powerType = (PowerType)index;

        slider.value = fillAmount;
        fillIndicatorSlider.value = fillAmount;
    }

    /// <summary>
    /// sliderColors needs an entry for every index the snapping can produce.
    /// </summary>
    public void onSliderValueChanged(float f)
    {
        setFill(f);
        sliderUsed = true;
        colorIndicator.color = sliderColors[index];
    }
    /// <summary>
    /// Toggles between two states. The first press sets power 0.9, shows the disabled loft sprite
    /// and the enabled defense sprite; the next press picks a random value from 0.5 to 0.7 and
    /// restores the loft sprite.
    /// </summary>
    public void OnClickLoftButton()
    {
        IsLoftSelected = true;
        if (IsLoftButton)
        {
            float f = 0.9f;
            onSliderValueChanged(f);
            loftBtn.GetComponent<Image>().sprite = loftButtonDisable;
            defensebtn.GetComponent<Image>().sprite = DefenseButtonEnable;
            IsLoftButton = false;

        }
        else
        {
            float f = UnityEngine.Random.Range(0.5f, 0.7f);
            onSliderValueChanged(f);
            loftBtn.GetComponent<Image>().sprite = loftButtonEnable;
            IsLoftButton = true;
        }
    }
    /// <summary>
    /// Mirrors the loft toggle, with a low preset of 0.1 on the first press and a random value from
    /// 0.5 to 0.7 on the next.
    /// </summary>
    public void OnClickDefenseButton()
    {
        IsDefenseSelected = true;
        if (IsDefenseBtn)
        {
            float f = 0.1f;
            onSliderValueChanged(f);
            loftBtn.GetComponent<Image>().sprite = loftButtonEnable;
            defensebtn.GetComponent<Image>().sprite = DefenseButtonDisable;
            IsDefenseBtn = false;
        }
        else
        {
            float f = UnityEngine.Random.Range(0.5f, 0.7f);
            onSliderValueChanged(f);
            defensebtn.GetComponent<Image>().sprite = DefenseButtonEnable;
            IsDefenseBtn = true;
            
        }
    }
    /// <summary>
    /// Picks a random mid-range power between 0.5 and 0.7.
    /// </summary>
    public void OnGroundButton()
    {
        float f = UnityEngine.Random.Range(0.5f, 0.7f);
        onSliderValueChanged(f);
    }
    /// <summary>
    /// Resets both toggles so the next loft or defense press applies its preset; in TEST mode the
    /// loft Button component is enabled only when confidence is above 0.8, so exactly 0.8 disables
    /// it.
    /// </summary>
    public void OnEnableLoftButton()
    {
        if (Match.mmd.gameMode.mode == Mode.TEST)
        {
            if (ConfidenceController.instance != null)
            {
                print("ConfidenceController.instance.confidence :::: OnEnableLoftButton" + ConfidenceController.instance.confidence);
                if (ConfidenceController.instance.confidence > 0.8)
                {
                    Debug.Log("Enable Loft Button");
                    loftBtn.GetComponent<Button>().enabled = true;
                }
                else
                {
                    Debug.Log("Disable Loft Button");
                    loftBtn.GetComponent<Button>().enabled = false;
                }
            }
        }

        loftBtn.GetComponent<Image>().sprite = loftButtonEnable;
        defensebtn.GetComponent<Image>().sprite = DefenseButtonEnable;
        IsLoftButton = true;
        IsDefenseBtn = true;
        IsLoftSelected = false;
        IsDefenseSelected = false;
    }

    /// <summary>
    /// Passing true greys the fill to 170 and hides both slider and canvas; passing false restores
    /// 255 and shows the slider but leaves canvasGO for show to reactivate.
    /// </summary>
    public void highLight(bool value)
    {
        if (value)
        {
            fill.color = MyMath.setColorGray(fill.color, 170);
            slider.interactable = false;

            sliderGO.SetActive(false);
            canvasGO.SetActive(false);
        }
        else
        {
            fill.color = MyMath.setColorGray(fill.color, 255);
            slider.interactable = true;

            sliderGO.SetActive(true);
        }
    }

    /// <summary>
    /// Toggle states for the loft and defense buttons; true means the next press applies the preset
    /// value.
    /// </summary>
    public bool IsLoftButton = true;
    public bool IsDefenseBtn = true;
    /// <summary>
    /// With the AI bowling and advanced controls enabled, opens the meter and, in TEST mode,
    /// reapplies a cap based on the current snapped fill. Confidence 0.75 with fill 0.88 gives
    /// setFill(0.8); when no branch matches, setFill(1) leaves setFill's own confidence cap to
    /// decide.
    /// </summary>
    public void show()
    {
        if (Match.mmd.currentInnings.isAIBowling
            && Prefences.p.hasAdvanceBattingControls()
            )
        {
            canvasGO.SetActive(true);

            if (Match.mmd.gameMode.mode == Mode.TEST)
            {
                if (ConfidenceController.instance != null)
                {
                    float f = 1f;
                    // Confidence of exactly 0.7 is handled by this first branch.
                    if (ConfidenceController.instance.confidence <= 0.7f && fill.fillAmount > 0.7f)
                    {
                        f = 0.7f;
                    }
                    else if (ConfidenceController.instance.confidence >= 0.7f && ConfidenceController.instance.confidence < 0.8f && fill.fillAmount > 0.8f)
                    {
                        f = 0.8f;
                    }
                    else if (fill.fillAmount > 0.8f)
                    {
                        f = 0.9f;
                    }
                    setFill(f);
                }
            }


        }

        // The loft and defense buttons appear independently of the advanced-controls check.
        if (Match.mmd.currentInnings.isAIBowling
            && Prefences.p.hasDefenseLoftButtonBattingControls()
            ) {
            loftBtn.SetActive(true);
            defensebtn.SetActive(true);
        }
    }

    /// <summary>
    /// Acts only when the AI is bowling; clearing both toggles makes each button's next press take
    /// its random branch.
    /// </summary>
    public void hide()
    {
        if (Match.mmd.currentInnings.isAIBowling)
        {
            canvasGO.SetActive(false);
            PowerMeter.pm.IsDefenseBtn = false;
            PowerMeter.pm.IsLoftButton = false;
            loftBtn.SetActive(false);
            defensebtn.SetActive(false);
        }
    }

    /// <summary>
    /// Picks the curve pair from Match.mmd.difficulty, with anything other than EASY or MEDIUM
    /// using hard, then blends by power: powerType 4 gives 4 / 8 = 0.5, halfway between the low and
    /// high curves.
    /// </summary>
    public float Evaluate(float t, string difficulty)
    {
        AnimationCurvePair animCurvePair = Match.mmd.difficulty == "EASY"
                 ? easy
                 : Match.mmd.difficulty == "MEDIUM"
                     ? medium
                     : hard;

        return animCurvePair.Evaluate(t, (int)powerType / 8f);
    }

    /// <summary>
    /// Swipe limits per power type; higher power narrows the range, from -6 to 5 at type 0 down to
    /// -3 to 3.5 at type 8.
    /// </summary>
    public float[] allowedSwipeRangeMin = new float[9]
    {
        -6,-6,-6,-5,-5,-4.5f,-4.5f,-3,-3
    };

    public float[] allowedSwipeRangeMax = new float[9]
    {
        5,5,5,4,4,4,4,3.5f,3.5f
    };

    public float swipeAllowedMin()
    {
        return allowedSwipeRangeMin[(int)powerType];
    }

    public float swipeAllowedMax()
    {
        return allowedSwipeRangeMax[(int)powerType];
    }
}

public static class PowerTypeMethods
{
    /// <summary>
    /// Power types below 3 cannot be lofted, so type 2 returns false and type 3 returns true.
    /// </summary>
    public static bool allowsLofted(this PowerType powerType)
    {
        if ((int)powerType < 3)
            return false;

        return true;
    }
}

[Serializable]
public class AnimationCurvePair
{
    public AnimationCurve highPower, lowPower;

    /// <summary>
    /// Mathf.Lerp clamps power01 to 0..1, so values outside that range return one curve's value
    /// unchanged.
    /// </summary>
    public float Evaluate(float t, float power01)
    {
        return Mathf.Lerp(lowPower.Evaluate(t), highPower.Evaluate(t), power01);
    }
}
