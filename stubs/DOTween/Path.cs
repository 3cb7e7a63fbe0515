// Stand-in for DOTween's path maths: linear and Catmull-Rom paths walked at constant speed.
using System;
using UnityEngine;

namespace DG.Tweening.Plugins.Core.PathCore
{
	/// <summary>
	/// The path as a polyline (a Catmull-Rom curve is sampled finely) with the distance run at each
	/// of its points, so that a fraction of the length maps to a point.
	/// </summary>
	public class Path
	{
		private const int SamplesPerResolution = 10;

		private readonly Vector3[] points;
		private readonly float[] distances;

		public Path(PathType type, Vector3[] waypoints, int resolution) {
			if (type == PathType.CatmullRom && 2 < waypoints.Length) {
				int samples = Math.Max(resolution, 1) * SamplesPerResolution;
				points = new Vector3[(waypoints.Length - 1) * samples + 1];
				for (int i = 0; i < waypoints.Length - 1; i++) {
					for (int j = 0; j < samples; j++) {
						points[i * samples + j] = CatmullRom(waypoints, i, (float)j / samples);
					}
				}
				points[points.Length - 1] = waypoints[waypoints.Length - 1];
			} else {
				points = waypoints;
			}
			distances = new float[points.Length];
			for (int i = 1; i < points.Length; i++) {
				distances[i] = distances[i - 1] + (points[i] - points[i - 1]).magnitude;
			}
		}

		/// <summary>
		/// The point reached after the given fraction (0 to 1) of the length.
		/// </summary>
		public Vector3 PointAt(float fraction) {
			float d = Math.Max(0f, Math.Min(fraction, 1f)) * distances[distances.Length - 1];
			int i = Array.BinarySearch(distances, d);
			if (0 <= i) {
				return points[i];
			}
			i = ~i;
			float k = (d - distances[i - 1]) / (distances[i] - distances[i - 1]);
			return points[i - 1] + (points[i] - points[i - 1]) * k;
		}

		/// <summary>
		/// Point t (0 to 1) of segment i. A path that ends where it starts takes its neighbours
		/// across the joint; an open one repeats its end points.
		/// </summary>
		private static Vector3 CatmullRom(Vector3[] w, int i, float t) {
			int n = w.Length;
			bool closed = (w[0] - w[n - 1]).magnitude < 0.0001f;
			Vector3 p0 = 0 < i ? w[i - 1] : closed ? w[n - 2] : w[0];
			Vector3 p1 = w[i];
			Vector3 p2 = w[i + 1];
			Vector3 p3 = i + 2 < n ? w[i + 2] : closed ? w[1] : w[n - 1];
			float t2 = t * t;
			float t3 = t2 * t;
			return (p1 * 2f + (p2 - p0) * t + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * t2 + (p1 * 3f - p0 - p2 * 3f + p3) * t3) * 0.5f;
		}
	}
}
