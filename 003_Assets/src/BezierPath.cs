using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A path of cubic Bezier curves. Control points run point, handle, handle, point, handle, ...,
/// so n curves have 3n + 1 of them; fewer than 4 control points draw as straight lines between
/// them.
/// </summary>
public class BezierPath
{
	private const int SegmentsPerCurve = 10;

	private List<Vector3> controlPoints = new List<Vector3>();

	private int CurveCount
	{
		get { return (controlPoints.Count - 1) / 3; }
	}

	public void SetControlPoints(List<Vector3> newControlPoints)
	{
		controlPoints.Clear();
		controlPoints.AddRange(newControlPoints);
	}

	public List<Vector3> GetControlPoints()
	{
		return controlPoints;
	}

	/// <summary>
	/// Builds the control points of a smooth path through every given point. The handles of a point
	/// lie on the line from its previous to its next neighbour, each scale times as long as the
	/// distance to the neighbour on its side.
	/// </summary>
	public void Interpolate(List<Vector3> segmentPoints, float scale)
	{
		controlPoints.Clear();
		int last = segmentPoints.Count - 1;

		for (int i = 0; i <= last; i++)
		{
			Vector3 point = segmentPoints[i];
			Vector3 previous = i > 0 ? segmentPoints[i - 1] : point;
			Vector3 next = i < last ? segmentPoints[i + 1] : point;
			Vector3 tangent = (next - previous).normalized;

			if (i > 0)
			{
				controlPoints.Add(point - tangent * (point - previous).magnitude * scale);
			}
			controlPoints.Add(point);
			if (i < last)
			{
				controlPoints.Add(point + tangent * (next - point).magnitude * scale);
			}
		}
	}

	/// <summary>
	/// Interpolates through a reduced set of the source points: the ends, and each point at least
	/// minSqrDistance (squared) from the last one kept, or whose dropping would leave a gap over
	/// maxSqrDistance.
	/// </summary>
	public void SamplePoints(List<Vector3> sourcePoints, float minSqrDistance, float maxSqrDistance, float scale)
	{
		List<Vector3> samples = new List<Vector3>();
		int last = sourcePoints.Count - 1;

		if (last >= 0)
		{
			samples.Add(sourcePoints[0]);
		}
		for (int i = 1; i < last; i++)
		{
			Vector3 kept = samples[samples.Count - 1];
			if ((sourcePoints[i] - kept).sqrMagnitude >= minSqrDistance
			    || (sourcePoints[i + 1] - kept).sqrMagnitude > maxSqrDistance)
			{
				samples.Add(sourcePoints[i]);
			}
		}
		if (last > 0)
		{
			samples.Add(sourcePoints[last]);
		}

		Interpolate(samples, scale);
	}

	/// <summary>
	/// The points to draw: each curve split into SegmentsPerCurve straight segments.
	/// </summary>
	public List<Vector3> GetDrawingPoints2()
	{
		List<Vector3> drawingPoints = new List<Vector3>();
		int curveCount = CurveCount;

		if (curveCount == 0)
		{
			drawingPoints.AddRange(controlPoints);
			return drawingPoints;
		}

		drawingPoints.Add(controlPoints[0]);
		for (int curve = 0; curve < curveCount; curve++)
		{
			int index = curve * 3;
			for (int step = 1; step <= SegmentsPerCurve; step++)
			{
				float t = step / (float)SegmentsPerCurve;
				drawingPoints.Add(CalculateBezierPoint(t, controlPoints[index], controlPoints[index + 1], controlPoints[index + 2], controlPoints[index + 3]));
			}
		}
		return drawingPoints;
	}

	private static Vector3 CalculateBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
	{
		float u = 1 - t;
		return (u * u * u) * p0 + (3 * u * u * t) * p1 + (3 * u * t * t) * p2 + (t * t * t) * p3;
	}
}
