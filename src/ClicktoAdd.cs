/*
 * CickMe instantiates a copy of the prefab and parents it under the horizontal layout group's
 * transform.
 */
using UnityEngine;
using UnityEngine.UI;


public class ClicktoAdd : MonoBehaviour
{

    public HorizontalLayoutGroup hlg;
    public GameObject prefab;

    public void CickMe()
    {
        GameObject c = Instantiate(prefab);
        c.transform.parent = hlg.transform;
    }
}
