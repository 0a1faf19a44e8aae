/*
 * Stores a list of waypoints and a Catmull-Rom control array built from them, and samples
 * positions and directions along the curve by a parameter from 0 to 1. Each edit made through its
 * methods rebuilds the control array and cached length in RecalculateControlPoints, so samples
 * follow the edits. Points are kept in local or world space according to Space, and changing Space
 * converts them with this transform. The curve is drawn as a gizmo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Spline : MonoBehaviour
{
	[SerializeField]
	private List<Vector3> points;
	/// <summary>
	/// Serialized though hidden, so a saved curve can be sampled without rebuilding its controls.
	/// </summary>
	[HideInInspector][SerializeField]
	private Vector3[] controlPoints;
	[HideInInspector][SerializeField]
	private float length;
	[SerializeField]
	private Space space = Space.Self;
	public int Count{ get {
			return points == null ? 0 : points.Count;
		}}
	public float Length{ get {
			return length;
		}}
	public Vector3 this[int idx] { 
		get{ return points [idx]; }
		set{ 
			// Only a changed value triggers a rebuild.
			if (points [idx] != value) {
				points [idx] = value;
				RecalculateControlPoints ();
			}
		}
	}
	public Space Space{ 
		get {
			return space;
		} 
		set{ 
			if (space != value) {
				space = value;
				ChangeSpace(space);
			}
		}
	}
	public Vector3 StartPoint{ get{
			return points.Count>0 ? points[0] : Vector3.zero;
		}}
	public Vector3 EndPoint{ get { return points == null || points.Count == 0 ? Vector3.zero : points[points.Count - 1]; }}
	delegate Vector3 TransformFunc(Vector3 v);
	/// <summary>
	/// Going to World maps the points through TransformPoint and going to Self maps them back with
	/// InverseTransformPoint, so the curve keeps its place in the scene.
	/// </summary>
	void ChangeSpace(Space target){
		TransformFunc toTargetSpace = null;
		if (target == Space.World) {
			toTargetSpace = transform.TransformPoint;
		} else {
			toTargetSpace = transform.InverseTransformPoint;
		}
		for(int i=0;i<points.Count;i++){
			points[i] = toTargetSpace(points[i]);
		}
		RecalculateControlPoints();
	}
	/// <summary>
	/// Appends a point at the current last point's position, or at the origin when the list is
	/// empty.
	/// </summary>
	public void AddPoint(){
		Expand(1);
		if (points.Count >= 2) {
			points [points.Count-1] = points [points.Count - 2];
		}
		RecalculateControlPoints ();
	}
	public void AddPoint(Vector3 point){
		points.Add (point);
		RecalculateControlPoints ();
	}
	/// <summary>
	/// Each new point copies the current end point, so n new points all coincide; on an empty list
	/// the first lands at the origin.
	/// </summary>
	public void Expand(int amount){
		for (int i = 0; i < amount; i++) {
			points.Add (EndPoint);
		}
		RecalculateControlPoints ();
	}
	public void InsertPoint(int idx, Vector3 point){
		points.Insert (idx, point);
		RecalculateControlPoints ();
	}
	public void DeletePoint(int idx){
		points.RemoveAt (idx);
		RecalculateControlPoints ();
	}
	/// <summary>
	/// Because the control array pads one point at each end, t = 0 returns the first waypoint and t
	/// = 1 the last.
	/// </summary>
	public Vector3 GetPosition(float t){
		t = Mathf.Clamp01 (t);
		return SplineUtil.Interp (controlPoints, t);
	}
	/// <summary>
	/// Direction is a finite difference toward the point 0.01 further on; past t = 1 the lookahead
	/// extrapolates the last section's cubic. If both samples coincide, normalized gives the zero
	/// vector.
	/// </summary>
	public Vector3 GetDirection(float t){
		t = Mathf.Clamp01 (t);
		var pos = SplineUtil.Interp (controlPoints, t);
		var next = SplineUtil.Interp (controlPoints, t + 0.01f);
		return (next - pos).normalized;
	}
	/// <summary>
	/// Same as GetPosition plus GetDirection, but samples the position once.
	/// </summary>
	public void GetPositionDirection(float t, out Vector3 pos, out Vector3 dir){
		t = Mathf.Clamp01 (t);
		pos = SplineUtil.Interp (controlPoints, t);
		var next = SplineUtil.Interp (controlPoints, t + 0.01f);
		dir = (next - pos).normalized;
	}
	/// <summary>
	/// An empty list clears the arrays and length instead of building controls; with one point the
	/// control array has three entries, too few for Interp, so every sample is the origin.
	/// </summary>
	void RecalculateControlPoints(){
		if (points.Count == 0) {
			Clear ();
			return;
		}
		controlPoints = SplineUtil.ControlPointGenerator(points.ToArray());
		length = SplineUtil.PathLength(points.ToArray(), controlPoints);
	}
	public void Clear(){
		points.Clear ();
		controlPoints = new Vector3[0];
		length = 0;
	}
	[ContextMenu("Invert")]
	public void InvertPath(){
		// With fewer than two points reversing changes nothing, so it is skipped.
		if (points == null || 1 >= points.Count) {
			return;
		}
		points.Reverse ();
		RecalculateControlPoints ();
	}
	void OnDrawGizmos(){
		if (space == Space.Self) {
			Gizmos.matrix = transform.localToWorldMatrix;
		}
		var prev = SplineUtil.Interp (controlPoints, 0);
		Gizmos.color = Color.green;
		// 20 segments per waypoint, the same step count PathLength measures, so the gizmo draws
		// the polyline whose length is stored.
		int stepCount = points == null ? 0 : points.Count * 20;
		for (int i=1; i<=stepCount; i++) {
			var t = (float)i / stepCount;
			var next = SplineUtil.Interp (controlPoints, t);
			Gizmos.DrawLine (next, prev);
			prev = next;
		}
	}
}
