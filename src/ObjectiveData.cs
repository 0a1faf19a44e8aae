/*
 * Holds objective definitions and the per-player progress records that track them.
 * BaseActiveObjectiveData stores the saved id, points and finished flag, and clamps points to the
 * needed amount. ActiveObjectiveData<T> resolves its definition lazily from a list by id, so a
 * record restored with only an id finds its data on first use.
 */
using UnityEngine;
using System;

[Serializable]
public abstract class ObjectiveData {

	public int id;
	public ObjectiveType objectiveType;
	public ObjectiveTime time;
	public ObjectivePointsDisplayType pointsDisplayType;
	public int neededPoints;	

	public string GetNeededPointsString() {
		return ObjectivePointsFormatter.Get(neededPoints, pointsDisplayType);
	}
}

[Serializable]
public abstract class BaseActiveObjectiveData {
	[SerializeField]
	protected int objectiveId = GameSettings.InvalidObjective;
	[SerializeField]
	protected int points = 0;
	[SerializeField]
	protected bool isFinished = false;

	public int ObjectiveId { get { return objectiveId; } }
	public int Points { get { return points; } }
	/// <summary>
	/// Reports 1 once finished. Otherwise it returns a fraction whose divisor is floored at 0.001
	/// so it never divides by zero; 30 of 120 gives 0.25.
	/// </summary>
	public float Progress { get { return isFinished ? 1f : points / Mathf.Max(NeededPoints, 0.001f); } }
	public bool IsFinished { get { return isFinished; } }
	public abstract ObjectiveType ObjectiveType { get; }
	public abstract int NeededPoints { get; }

	public virtual void Increment(int amount) {
		// Clamping makes the finish check an exact equality: 95 plus 10 with 100 needed stores 100
		// and finishes.
		points = Mathf.Min(points + amount, NeededPoints);
		if (points == NeededPoints) {
			isFinished = true;
		}
	}

	public virtual void Set(int amount) {
		// Replaces points with the given value, which can lower them; an amount at or above the
		// need finishes the objective.
		points = Mathf.Min(amount, NeededPoints);
		if (points == NeededPoints) {
			isFinished = true;
		}
	}

	/// <summary>
	/// Only points are cleared; the finished flag stays as it is.
	/// </summary>
	public virtual void Reset() {
		points = 0;
	}

	public virtual void HandleComplete() { }
}

[Serializable]
public abstract class ActiveObjectiveData<T> : BaseActiveObjectiveData where T : ObjectiveData
{
	protected T objectiveData;

	protected abstract IObjectiveList ObjectiveList { get; }

	public ActiveObjectiveData () { }

	public ActiveObjectiveData(T objectiveData) {
		objectiveId = objectiveData.id;
		points = 0;
		this.objectiveData = objectiveData;
	}

	public T ObjectiveData {
		get {
			// A failed lookup returns null without caching, so the next access tries again.
			if (objectiveData == null) {
				if (ObjectiveList != null) {
					ObjectiveData data = null;
					if (ObjectiveList.GetObjective(objectiveId, out data)) {						
						objectiveData = data as T;
						return objectiveData;
					}
				}
				return null;
			}
			return objectiveData;
		}
	}

	public override int NeededPoints { get { return ObjectiveData.neededPoints; } }

	public override ObjectiveType ObjectiveType { get { return ObjectiveData.objectiveType; } }

	public string GetCurrentPointsString() {
		return ObjectivePointsFormatter.Get(points, ObjectiveData.pointsDisplayType);
	}

	public string GetNeededPointsString() {
		return ObjectiveData.GetNeededPointsString();
	}
}
