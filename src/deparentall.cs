/*
 * Holds only a public integer counter that starts at zero.
 */
using UnityEngine;

public class deparentall : MonoBehaviour
{

    public int counted = 0;
}
