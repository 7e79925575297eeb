using UnityEngine;

/// <summary>
/// The tutorial's marks on the pitch that go with its pitch instructions.
/// </summary>
public class PitchInfoTutorial : MonoBehaviour
{
    public static PitchInfoTutorial instance;

    public GameObject pitchMarks;

    void Awake()
    {
        instance = this;
        pitchMarks.SetActive(false);
    }

    public void OnShow()
    {
        pitchMarks.SetActive(true);
    }

    public void OnHide()
    {
        pitchMarks.SetActive(false);
    }
}
