/*
 * Holds a set of player transforms and answers geometric queries about them: a padded bounding
 * rectangle, the member count, and whether a transform is within a distance of any member. It also
 * keeps a stored centroid that ClusterManager compares when choosing a slot.
 */
using UnityEngine;
using System.Collections.Generic;
 
public class PlayerCluster {
	List<Transform> _members;
	Vector3 centroid;

	public PlayerCluster() {
		_members = new List<Transform>();
		centroid =  Vector3.zero;
	}

	public Rect getBounds() {
		if (_members.Count <1) {
			// An empty cluster yields a zero Rect, so its center is the origin.
			return new Rect();
		}

        var xMin = Mathf.Infinity;
        var xMax = -Mathf.Infinity;
        var yMin = Mathf.Infinity;
        var yMax = -Mathf.Infinity;
        // Each member is padded 5 units on every side. A single member at (3,4) gives x from -2 to
        // 8 and y from -1 to 9.
        var margin = 5f;
        foreach(var m in _members) {
        	xMin = Mathf.Min(xMin, m.position.x - margin);
        	yMin = Mathf.Min(yMin, m.position.y - margin);
        	xMax = Mathf.Max(xMax, m.position.x + margin);
        	yMax = Mathf.Max(yMax, m.position.y + margin);
        }

        return Rect.MinMaxRect(xMin, yMin, xMax, yMax);
	}

	public bool isActive() {
		return (this._members.Count > 0);	
	}

	public int getSize() {
		return this._members.Count;
	}


	public void Add(Transform newTransform) {
		if (!_members.Contains(newTransform)) {
			// The centroid is taken before the new member is added, so it reflects the earlier
			// members. A first Add to an empty cluster leaves it at the origin.
			updateCentroid();
			this._members.Add(newTransform);
		}
	}
	public float centroidDistance(Vector3 p) {
		return  Vector3.Distance(centroid, p);
	}

	void updateCentroid() {
		centroid = getBounds().center;
	}

	public void Clear() {
		centroid = Vector3.zero;
		this._members.Clear();
	}

	public void Remove(Transform t) {
		if (_members.Contains(t)) {
			// Also computed before removal, so it still includes t.
			updateCentroid();
			this._members.Remove(t);
		}
	}
	/// <summary>
	/// True when any member is within distance, inclusive; an empty cluster never encloses
	/// anything.
	/// </summary>
	public bool encloses(Transform t, float distance) {
		foreach (var m in this._members) {
			if (Vector3.Distance(m.position, t.position) <= distance) {
				return true;
			}
		}
		return false;
	}
}
