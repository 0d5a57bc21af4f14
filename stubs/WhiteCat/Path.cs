// Stand-in for the WhiteCat path package: a Path of nodes (local to its object, open or circular)
// and a PathDriver that places its object at `location`, a distance along the path.
using System.Collections.Generic;
using UnityEngine;

namespace WhiteCat
{
	public class Path : MonoBehaviour
	{
		/// <summary>The nodes, local to the path's object, in order.</summary>
		public List<Vector3> nodes = new List<Vector3>();
		public bool circular;

		public bool isCircular { get { return circular; } }
		public Vector3 GetNodeLocalPosition(int index) { return nodes[index]; }
		public void SetNodeLocalPosition(int index, Vector3 position) { nodes[index] = position; }
		public Vector3 GetNodePosition(int index) { return transform.position + transform.rotation * nodes[index]; }

		int SegmentCount { get { return circular ? nodes.Count : nodes.Count - 1; } }
		Vector3 SegmentStart(int i) { return GetNodePosition(i % nodes.Count); }
		Vector3 SegmentEnd(int i) { return GetNodePosition((i + 1) % nodes.Count); }

		public float pathTotalLength {
			get {
				float length = 0;
				for (int i = 0; i < SegmentCount; i++) length += Vector3.Distance(SegmentStart(i), SegmentEnd(i));
				return length;
			}
		}

		/// <summary>The point and direction at a distance along the path, clamped or wrapped at its ends.</summary>
		internal Vector3 Point(float location, out Vector3 direction)
		{
			direction = new Vector3(0, 0, 1);
			if (nodes.Count == 0) return transform.position;
			float total = pathTotalLength;
			location = circular && total > 0 ? ((location % total) + total) % total : Mathf.Clamp(location, 0, total);
			for (int i = 0; i < SegmentCount; i++) {
				float length = Vector3.Distance(SegmentStart(i), SegmentEnd(i));
				direction = (SegmentEnd(i) - SegmentStart(i)).normalized;
				if (location <= length || i == SegmentCount - 1)
					return Vector3.Lerp(SegmentStart(i), SegmentEnd(i), length > 0 ? location / length : 0);
				location -= length;
			}
			return GetNodePosition(0);
		}
	}

	public class PathDriver : MonoBehaviour
	{
		public Path path;
		public bool reverseForward;
		float locationValue;

		/// <summary>The distance along the path; an open path keeps it within its length.</summary>
		public float location {
			get { return locationValue; }
			set { locationValue = path != null && !path.isCircular ? Mathf.Clamp(value, 0, path.pathTotalLength) : value; Place(); }
		}

		void Place()
		{
			if (path == null || path.nodes.Count == 0) return;
			Vector3 direction;
			transform.position = path.Point(locationValue, out direction);
			if (reverseForward) direction = -direction;
			if (direction.sqrMagnitude > 0) transform.rotation = Quaternion.LookRotation(direction);
		}
	}
}
