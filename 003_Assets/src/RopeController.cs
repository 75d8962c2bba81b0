/*
 * Draws a rope with a LineRenderer from this object to the jet friend. While the friend is hidden,
 * the far end goes to a point just past the right edge of the view. Each LateUpdate refreshes both
 * end points and renders them through the current mode, and Start selects straight line mode. The
 * Bezier modes first pass the points through BezierPath. The last drawn or control points are kept
 * so the editor can draw gizmo spheres.
 */
using UnityEngine;
using System.Collections.Generic;

public class RopeController : MonoBehaviour
{
	private enum Mode{
		Line,
		Bezier,
		BezierInterpolated,
		BezierReduced
	}

	private Mode mode;
	
	private List<Vector3> points;
	
	private List<Vector3> gizmos;

	private LineRenderer lineRenderer;
	private GameObject jetFriend;
	private Camera cam;
	
	void Start()
	{
		lineRenderer = GetComponent<LineRenderer>();
		
		points = new List<Vector3>();

		// LateUpdate overwrites both points every frame, so these starting values only give the
		// list its two entries.
		points.Add(new Vector3(-1f, 0, -1));
		points.Add(new Vector3(0, 0, -1));
		
		mode = Mode.Line;

		jetFriend = GameObject.FindGameObjectWithTag(Tags.JetFriend);
		cam = GameObject.FindGameObjectWithTag(Tags.MainCamera).GetComponent<Camera>();
	}

	void LateUpdate()
	{
		points[0] = transform.position;
		if(!jetFriend.renderer.enabled)
		{
			// Viewport x 1.1 is a tenth of the screen width beyond the right edge, and y 0.37 is
			// at 37% of the height.
			points[1] = cam.ViewportToWorldPoint(new Vector3(1.1f, 0.37f));

			// The viewport y is then replaced by a value that bounces between 0 and 0.1 over time,
			// so the loose end wobbles slightly. z is fixed at -1.
			points[1] = new Vector3(points[1].x, Mathf.PingPong(Time.time, 0.1f), -1f);
		}
		else
		{			
			// Attaches slightly left of and below the friend's position.
			points[1] = new Vector3(jetFriend.transform.position.x - 0.22f, jetFriend.transform.position.y - 0.2f, -1);
		}

		Render();
	}
	
	void Render()
	{
		switch(mode)
		{
			case Mode.Line:
				RenderLineSegments();
			break;	
			case Mode.Bezier:
				RenderBezier();
			break;
			case Mode.BezierInterpolated:
				BezierInterpolate();
			break;
			case Mode.BezierReduced:
				BezierReduce();
			break;
		}
	}
	
	void RenderLineSegments()
	{
		// This assigns the same list, not a copy, so the gizmos follow any later in-place changes
		// to points.
		gizmos = points;
		
		SetLinePoints(points);
	}
	
	void RenderBezier()
	{
		BezierPath bezier = new BezierPath();
		
		bezier.SetControlPoints(points);

		List<Vector3> drawingPoints = bezier.GetDrawingPoints2();
		
		gizmos = drawingPoints;
		
		SetLinePoints(drawingPoints);
	}
	
	void BezierInterpolate()
	{
		BezierPath bezier = new BezierPath();
		
		bezier.Interpolate(points, 0.25f);
		
		List<Vector3> drawingPoints = bezier.GetDrawingPoints2();
		
		gizmos = bezier.GetControlPoints();
		
		SetLinePoints(drawingPoints);
	}
	
	void BezierReduce()
	{
		BezierPath bezier = new BezierPath();
		
		bezier.SamplePoints(points, 10, 1000, 0.33f);
		
		List<Vector3> drawingPoints = bezier.GetDrawingPoints2();
		
		gizmos = bezier.GetControlPoints();
		
		SetLinePoints(drawingPoints);
	}
	
	void SetLinePoints(List<Vector3> drawingPoints)
	{
		// The vertex count is set first so every index written below is in range.
		lineRenderer.SetVertexCount(drawingPoints.Count);
		
		for(int i = 0; i < drawingPoints.Count; i++)
		{
			lineRenderer.SetPosition(i, drawingPoints[i]);	
		}
	}
	
	public void OnDrawGizmos()
	{
		// Skips drawing when the current camera does not render this object's layer, or when
		// nothing has been rendered yet.
		if((Camera.current.cullingMask & (1 << gameObject.layer)) <= 0 || gizmos == null)
		{
			return;
		}
		
		for(int i = 0; i < gizmos.Count; i++)
		{
			Gizmos.DrawWireSphere(gizmos[i], 1f);
		}
	}
}
