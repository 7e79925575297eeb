/*
 * Draws points on an ellipse in local space with the attached LineRenderer. Start overrides the
 * inspector values, fixing segments at 2 and both radii at 0.5, and then lays out the vertices.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class Circle : MonoBehaviour
{
	public int segments;

	public float xradius;

	public float yradius;

	private LineRenderer line;

	private void Awake()
	{
	}

	private void Start()
	{
		line = GetComponent<LineRenderer>();
		segments = 2;
		xradius = 0.5f;
		yradius = 0.5f;
		line.SetVertexCount(segments + 1);
		line.useWorldSpace = false;
		CreatePoints();
	}

	private void CreatePoints()
	{
		float x = 0f;
		float y = 0f;
		float z = 0f;
		float value = 20f;
		for (int i = 0; i < segments + 1; i++)
		{
			// Angles start at 20 degrees and advance by 360/segments. With 2 segments the three
			// points sit at 20, 200 and 380 degrees, so the last point repeats the first.
			x = Mathf.Sin(Mathf.PI / 180f * value) * xradius;
			y = Mathf.Cos(Mathf.PI / 180f * value) * yradius;
			line.SetPosition(i, new Vector3(x, y, z));
			value += 360f / (float)segments;
		}
	}
}
