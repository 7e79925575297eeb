/*
 * Sets stadium dressing for the match format once, at Start, by reading Match.mmd.gameMode.mode.
 * Test matches get the test ad texture, two spawned sightscreens and a hidden inner boundary.
 * Other modes get the one-day texture and an active clone of the inner boundary.
 */
using UnityEngine;

public class StadiumBanners : MonoBehaviour {

	[Header("Chearing Banner")]
	public Material[] bannerMat;
	public Texture[] defTex;
	public Texture[] fourTex;
	public Texture[] sixesTex;
	public Texture[] outTex;

	[Header("Stadium Ad Banners")]
	public Material stadiumAdBannersMat;
	public Texture testMatchAdbannerTex;
	public Texture oneDayAdBannerTex;
	public static StadiumBanners instance;

	[Header("SightScreenTest")]
	public GameObject sightscreen1;
	public GameObject sightscreen2;
	public GameObject sightscreen1pre;
	public GameObject sightscreen2pre;

	public GameObject innerBoundaryGO;

	// Use this for initialization
	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		if (Match.mmd.gameMode.mode == Mode.TEST)
		{
			// Assigning to a Material asset's mainTexture changes it for every renderer that uses
			// that material.
			stadiumAdBannersMat.mainTexture = testMatchAdbannerTex;
			sightscreen1 = Instantiate(sightscreen1pre);
			sightscreen2 = Instantiate(sightscreen2pre);
			sightscreen1.SetActive(true);
			sightscreen2.SetActive(true);
		}
		else
        {
			stadiumAdBannersMat.mainTexture = oneDayAdBannerTex;
		}
		if (Match.mmd.gameMode.mode == Mode.TEST)
		{
			innerBoundaryGO.SetActive(false);
		}
		else // T20 , ODI
		{
			// The field now points to the clone, so later uses of innerBoundaryGO reach the copy,
			// not the original.
			innerBoundaryGO = Instantiate(innerBoundaryGO);
			innerBoundaryGO.SetActive(true);
		}
	}

	// Update is called once per frame
	void Update()
	{

	}

	void OnDestroy()
	{
	}

	public void assignMat(int decisionType)
	{
	} // end of assign Mat

}
