/*
 * Keeps a flat blob shadow under a character and swaps the shadow mesh between day and night
 * looks. Each instance joins a static list on Start and leaves it on destroy, so
 * enableAllShadowMakers can toggle every registered blob at once; instance points at whichever
 * awoke last. In follow mode the current batsman's shadow is moved instead of this one's.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShadowMaker : MonoBehaviour
{
    public static List<ShadowMaker> allShadowMakers = new List<ShadowMaker>();
    public static ShadowMaker instance;
    public float projectAtY;
    float projectAtYTemp;
    public Transform lightDirection;
    public Transform[] transformPairs;
    Vector3 pointA = Vector3.zero, pointB = Vector3.zero, pt = Vector3.zero;
    public float[] radii;
    public Vector3[] projectedTransformPos;
    public Vector3[] vertices;
    public Vector2[] uv;
    public int[] triangles;

    Vector3 p1 = Vector3.zero, p2 = Vector3.zero, p3 = Vector3.zero, p4 = Vector3.zero;
    public Vector3 position;
    public Quaternion rotation;

    Quaternion rotateBy135Clockwise = Quaternion.AngleAxis(135, Vector3.up);
    Quaternion rotateBy225Clockwise = Quaternion.AngleAxis(225, Vector3.up);

    [Header("Blob Shadow settings")]
    public bool enabledBlobShadow;
    public MeshRenderer shadowMesh;
    
    public Material blobMaterial;
    public Material blobMaterialN;
    public Transform dayTransform;
    public Transform nightTransform;
    private Vector3 nightModePos = new Vector3(0f, 0f, 0f);
    private Vector3 dayModePos = new Vector3(0.061019f, 0, 0.809997f);
    public Transform blobShadow;
    public Transform targetTransform;
    MeshFilter myMF;
    Vector3 tempVector;
    public bool followBatsman;

    void Start()
    {
        // Blob shadows are on exactly when the high-quality shadow preference is off.
        enableBlobshadow(!Prefences.p.getIsShadowHighQuality());
        addShadowMakerToList(this);
    }

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        allShadowMakers.Remove(this);
    }
    void LateUpdate()
    {
        if (Match.mmd.isNightMode)
        {
            shadowMesh.material = blobMaterialN;
            shadowMesh.transform.position = nightTransform.position; 
            shadowMesh.transform.localScale = nightTransform.localScale;
        }
        else
        {
            shadowMesh.material = blobMaterial;
            shadowMesh.transform.position = dayTransform.position; 
            shadowMesh.transform.localScale = dayTransform.localScale;
        }

        // While the load-game menu is showing, the day look wins even in night mode.
        if (LoadGameMenu.instance != null && LoadGameMenu.instance.gameObject.activeSelf)
        {
            shadowMesh.material = blobMaterial;
            shadowMesh.transform.position = dayTransform.position;
            shadowMesh.transform.localScale = dayTransform.localScale;
        }

        if (enabledBlobShadow && !followBatsman)
        {
            // The target's position is dropped to y = 0.01 and rotation reset, so the blob lies
            // flat whatever the target's turn.
            blobShadow.position = MyMath.setY(targetTransform.position, 0.01f);
            blobShadow.rotation = Quaternion.identity;
        }
        else if (enabledBlobShadow && followBatsman)
        {
            tempVector = Match.mmd.currentInnings.battingTeam.currentBatsman.GetComponentInChildren<ShadowMaker>().blobShadow.position;
            
            // The shadow sits midway between the toes: toes at (0,0.1,1) and (0.4,0.1,1.2) put it
            // at (0.2,0.01,1.1). LateUpdate reads them after this frame's animation has posed
            // them.
            tempVector = MyMath.setY((Match.mmd.currentInnings.battingTeam.currentBatsman.L_toe.position + Match.mmd.currentInnings.battingTeam.currentBatsman.R_toe.position) * 0.5f, 0.01f);
            Match.mmd.currentInnings.battingTeam.currentBatsman.GetComponentInChildren<ShadowMaker>().blobShadow.position = tempVector;
            
            Match.mmd.currentInnings.battingTeam.currentBatsman.GetComponentInChildren<ShadowMaker>().blobShadow.rotation = Quaternion.identity;
        }
        else
        {
            // With blob shadows off, the hidden blob is still kept under the target.
            blobShadow.position = MyMath.setY(targetTransform.position, 0.01f);
            blobShadow.rotation = Quaternion.identity;
        }
    }

    public void enableBlobshadow(bool enable)
    {
        enabledBlobShadow = enable;

        if (enable)
        {
            blobShadow.gameObject.SetActive(true);
            // Rotation is reset to identity whether the blob is shown or hidden.
            blobShadow.rotation = Quaternion.Euler(0, 0, 0);
        }
        else
        {
            blobShadow.gameObject.SetActive(false);
            blobShadow.rotation = Quaternion.Euler(0, 0, 0);
        }
    }

    public static void addShadowMakerToList(ShadowMaker sm)
    {
        // An instance already in the list is logged and not added twice.
        if (allShadowMakers.Contains(sm))
        {
            Debug.Log("ShadowMaker.addShadowMakerToList() already contains the shadowmaker which you are trying to add");
            return;
        }
        allShadowMakers.Add(sm);
    }

    public static void enableAllShadowMakers(bool enable)
    {
        foreach (var item in allShadowMakers)
        {
            item.enableBlobshadow(enable);
        }
    }
}
