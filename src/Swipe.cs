using UnityEngine;

/// <summary>
/// Reads the batting swipe from the touch screen (or the mouse). A finished swipe of at least
/// minSwipeLength pixels becomes swipeGesture, with its direction in screen space (x right, y up),
/// and isSwipeAvailable stays set through the next frame's updates so that the batting input reads
/// it whatever order the updates run in.
/// </summary>
public class Swipe : MonoBehaviour
{
	public static SwipeGesture swipeGesture = new SwipeGesture();
	public static bool isSwipeAvailable;

	static bool isActive = true;
	static bool setThisFrame;

	public float minSwipeLength = 30f;

	Vector2 startPosition;
	bool tracking;

	/// <summary>
	/// Turns swipe reading on or off; off also drops a swipe not yet read.
	/// </summary>
	public static void SetActive(bool value)
	{
		isActive = value;
		if (!value)
		{
			isSwipeAvailable = false;
		}
	}

	void Awake()
	{
		isActive = true;
		isSwipeAvailable = false;
	}

	void Update()
	{
		if (!isActive)
		{
			tracking = false;
			return;
		}
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began)
			{
				startPosition = touch.position;
				tracking = true;
			}
			else if (tracking && (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled))
			{
				tracking = false;
				registerSwipe(startPosition, touch.position);
			}
		}
		else if (Input.GetMouseButtonDown(0))
		{
			startPosition = Input.mousePosition;
			tracking = true;
		}
		else if (tracking && Input.GetMouseButtonUp(0))
		{
			tracking = false;
			registerSwipe(startPosition, Input.mousePosition);
		}
	}

	void LateUpdate()
	{
		if (isSwipeAvailable && !setThisFrame)
		{
			isSwipeAvailable = false;
		}
		setThisFrame = false;
	}

	/// <summary>
	/// A swipe from one screen point (pixels) to another.
	/// </summary>
	public void swipe(float fromX, float fromY, float toX, float toY)
	{
		registerSwipe(new Vector2(fromX, fromY), new Vector2(toX, toY));
	}

	void registerSwipe(Vector2 from, Vector2 to)
	{
		if (!isActive)
		{
			return;
		}
		Vector2 delta = to - from;
		if (delta.magnitude < minSwipeLength)
		{
			return;
		}
		swipeGesture = new SwipeGesture();
		swipeGesture.direction = new Vector3(delta.x, delta.y, 0f);
		isSwipeAvailable = true;
		setThisFrame = true;
	}
}
