/*
 * Follows the fielder held in FieldManager.fm.closestP with a camera that eases toward a point
 * above and offset from that fielder while turning toward the ball. Enabling the camera snaps it
 * to that pose at once.
 */
using UnityEngine;

public class fielderCam : MonoBehaviour {

    public static fielderCam fc;
    public float translationSmoothing;
    public float rotationSmoothing;
    public float randomAngle;

    public const float camHeight = 2.5f;
    public const float camDistanceFromFielder = 14f;
    void Awake () {
        fc = this;
        gameObject.SetActive(false);
        GetComponent<Camera>().enabled = true;
    }
    public void generateNewRandom()
    {
        // Integer overload: the angle is a whole number from -30 to 29 degrees.
        randomAngle = Random.Range(-30, 30);
    }
    void OnEnable()
    {
        float ts = translationSmoothing;
        float rs = rotationSmoothing;
        // A factor of (1 / deltaTime) × deltaTime = 1 makes Update's Lerp and Slerp jump straight
        // to the target before the smoothing values are restored.
        translationSmoothing = 1 / Time.deltaTime;
        rotationSmoothing = 1 / Time.deltaTime;
        Update();
        translationSmoothing = ts;
        rotationSmoothing = rs;
    }
	void Update () {
        
        transform.position = Vector3.Lerp(transform.position, FieldManager.fm.closestP.transform.position + Vector3.up * camHeight + Quaternion.Euler(0, randomAngle, 0) * FieldManager.fm.closestP.transform.position.normalized * camDistanceFromFielder, translationSmoothing * Time.deltaTime);
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation((MyMath.clampY(BallInformationHolder.ballInfo.transform.position, 1.5f, 10000) - transform.position).normalized), rotationSmoothing * Time.deltaTime);
        // Ball distance is clamped to 30–80: at 30 the view is 27 degrees, at 55 it is 23.5, and
        // at 80 it is 20.
        GetComponent<Camera>().fieldOfView = Mathf.Lerp(20, 27, (50- (Mathf.Clamp(Vector3.Distance(BallInformationHolder.ballInfo.myTransform.position, transform.position), 30f, 80f) - 30f)) / 50f);
        
	}
}
