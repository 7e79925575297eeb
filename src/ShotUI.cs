/*
 * Holds a playOnlyMe flag; Start and Update do nothing.
 */
using UnityEngine;

public class ShotUI : MonoBehaviour
{

    public bool playOnlyMe;

    void Start()
    {
        
    }

    void Update()
    {

    }
}
