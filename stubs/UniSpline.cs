// Stand-in for the UniSpline plug-in: a Catmull-Rom curve through its points, looping round, and
// iterators that walk it by arc length (sampled StepCount times a segment).
using System.Collections.Generic;
using UnityEngine;

public class UniSplineComponent : MonoBehaviour
{
	public BaseSpline Spline = new BaseSpline();
}

public class BaseSpline
{
	public enum SplineWrapMode
	{
		Loop
	}

	public enum SplineReparamType
	{
		Simple
	}

	public SplineWrapMode WrapMode;
	public SplineReparamType ReparamType;
	public int StepCount = 16;

	private List<Vector3> m_Points = new List<Vector3>();
	// Per segment, the arc length from its start to each of its StepCount samples.
	private float[][] m_Lengths;

	public void AddPoints(int count)
	{
		for (int i = 0; i < count; i++)
		{
			m_Points.Add(Vector3.zero);
		}
	}

	public void ChangePoint(int idx, Vector3 point)
	{
		m_Points[idx] = point;
	}

	public void Build()
	{
		m_Lengths = new float[m_Points.Count][];
		for (int s = 0; s < m_Points.Count; s++)
		{
			float[] lengths = m_Lengths[s] = new float[StepCount + 1];
			Vector3 prev = Point(s, 0);
			for (int k = 1; k <= StepCount; k++)
			{
				Vector3 p = Point(s, (float)k / StepCount);
				lengths[k] = lengths[k - 1] + (p - prev).magnitude;
				prev = p;
			}
		}
	}

	public SplineIterator GetIterator()
	{
		return new SplineIterator(this);
	}

	// Segment s runs from point s to point s+1; its neighbours are taken round the loop.
	private Vector3 Point(int s, float t)
	{
		Vector3 p0 = P(s - 1), p1 = P(s), p2 = P(s + 1), p3 = P(s + 2);
		return 0.5f * (2 * p1 + (p2 - p0) * t + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (t * t) + (3 * p1 - p0 - 3 * p2 + p3) * (t * t * t));
	}

	private Vector3 Tangent(int s, float t)
	{
		Vector3 p0 = P(s - 1), p1 = P(s), p2 = P(s + 1), p3 = P(s + 2);
		return 0.5f * ((p2 - p0) + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (2 * t) + (3 * p1 - p0 - 3 * p2 + p3) * (3 * t * t));
	}

	private Vector3 P(int i)
	{
		return m_Points[Wrap(i)];
	}

	private int Wrap(int i)
	{
		return (i % m_Points.Count + m_Points.Count) % m_Points.Count;
	}

	// The curve parameter at a length along segment s.
	private float Param(int s, float length)
	{
		float[] lengths = m_Lengths[s];
		int k = 1;
		while (k < StepCount && lengths[k] < length)
		{
			k++;
		}
		float span = lengths[k] - lengths[k - 1];
		float f = span > 0 ? Mathf.Clamp((length - lengths[k - 1]) / span, 0, 1) : 0;
		return (k - 1 + f) / StepCount;
	}

	public class SplineIterator
	{
		private BaseSpline m_Spline;
		private int m_Segment;
		// Length travelled along the current segment.
		private float m_Length;

		public SplineIterator(BaseSpline spline)
		{
			m_Spline = spline;
		}

		public void Reset()
		{
			SetSegment(0);
		}

		public void Iterate(float length)
		{
			m_Length += length;
			while (m_Length >= GetSegmentLength(m_Segment))
			{
				m_Length -= GetSegmentLength(m_Segment);
				m_Segment = m_Spline.Wrap(m_Segment + 1);
			}
		}

		// A length along the whole loop, wrapping past its end.
		public void SetOffset(float offset)
		{
			Reset();
			Iterate(offset);
		}

		public float GetOffset()
		{
			float offset = m_Length;
			for (int s = 0; s < m_Segment; s++)
			{
				offset += GetSegmentLength(s);
			}
			return offset;
		}

		public int GetSegment()
		{
			return m_Segment;
		}

		public void SetSegment(int segment)
		{
			m_Segment = segment;
			m_Length = 0;
		}

		public float GetSegmentLength(int segment)
		{
			return m_Spline.m_Lengths[segment][m_Spline.StepCount];
		}

		public Vector3 GetPosition()
		{
			return m_Spline.Point(m_Segment, m_Spline.Param(m_Segment, m_Length));
		}

		public Vector3 GetTangent()
		{
			return m_Spline.Tangent(m_Segment, m_Spline.Param(m_Segment, m_Length)).normalized;
		}
	}
}
