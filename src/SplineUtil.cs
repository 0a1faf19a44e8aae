/*
 * Builds padded control arrays for a uniform Catmull-Rom curve through a list of points, evaluates
 * the curve, and measures its length by sampling.
 */
using System;
using UnityEngine;

public static class SplineUtil
{

	private const int Offset = 2;
	public static Vector3[] ControlPointGenerator(Vector3[] path){

		if (path == null) {
			return null;
		}
		Vector3[] _path = new Vector3[path.Length + Offset];
		Array.Copy(path, 0, _path, 1, path.Length);
		
		// Phantom end points mirror the neighbour of each end, so the curve reaches both ends;
		// path (0,0,0),(1,0,0) becomes (-1,0,0),(0,0,0),(1,0,0),(2,0,0).
		_path[0] = _path[1] + (_path[1] - _path[2]);
		_path[_path.Length - 1] = _path[_path.Length - 2] + (_path[_path.Length - 2] - _path[_path.Length - 3]);
		
		// When the first and last waypoints coincide the path is treated as closed, and the
		// phantoms become the second-to-last and second waypoints so the join is smooth.
		if (_path[1] == _path[_path.Length - 2]) {
			Vector3[] tmpLoopSpline = new Vector3[_path.Length];
			Array.Copy(_path, tmpLoopSpline, _path.Length);
			tmpLoopSpline[0] = tmpLoopSpline[tmpLoopSpline.Length - 3];
			tmpLoopSpline[tmpLoopSpline.Length - 1] = tmpLoopSpline[2];
			_path = new Vector3[tmpLoopSpline.Length];
			Array.Copy(tmpLoopSpline, _path, tmpLoopSpline.Length);
		}
		return _path;
	}


	///<summary>
	///Returns coordinate on the Spline at point t.
	///</summary>
	public static Vector3 Interp(Vector3[] points, float t){

		if (points == null || points.Length < 4) {
			return Vector3.zero;
		}
		// n control points give n-3 sections; with 5 control points, t = 0.75 gives tSec 1 and u
		// 0.5.
		int numSections = points.Length - 3;
		// Min keeps t = 1 on the last section with u = 1 instead of indexing past the array.
		int tSec = Mathf.Min (Mathf.FloorToInt (t * numSections), numSections - 1);
		float u = t * numSections - tSec;
		
		Vector3 a = points [tSec];
		Vector3 b = points [tSec + 1];
		Vector3 c = points [tSec + 2];
		Vector3 d = points [tSec + 3];
		
		return .5f * (
			(-a + 3f * b - 3f * c + d) * (u * u * u)
			+ (2f * a - 5f * b + 4f * c - d) * (u * u)
			+ (-a + c) * u
			+ 2f * b
			);
	}

	/// <summary>
	/// Builds the controls itself, for callers that only have waypoints.
	/// </summary>
	public static float PathLength(Vector3[] path){
		if (path.Length == 0) {
			return 0;
		}
		return PathLength(path, ControlPointGenerator(path));
	}
	/// <summary>
	/// Sums straight chords between 20 samples per waypoint, so the result never exceeds the true
	/// arc length.
	/// </summary>
	public static float PathLength(Vector3[] path, Vector3[] controlPoints){
		if (path.Length == 0 || controlPoints.Length == 0) {
			return 0;
		}
		float dist = 0;
		Vector3 prev = Interp(controlPoints, 0);
		int stepCount = path.Length * 20;
		for (int i=1; i<=stepCount; i++) {
			var t = (float)i / stepCount;
			var next = Interp(controlPoints, t);
			dist += Vector3.Distance(prev, next);
			prev = next;
		}
		return dist;
	}

}
