/*
 * Keeps spare prefab instances in a list for reuse. Get pops the last stored instance, or clones a
 * new one when the list is empty or null. Return reparents an instance under poolTransform and
 * pushes it back, and counters track creations, gets and returns.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class APool {
    [SerializeField]
    private string id;
    public bool autoActivate;
    public GameObject prefab;
    public Transform poolTransform;
    public int totalCreated;
    [Range(0f, 100f)]
    public int prewarm;

	public int totalGet;
	public int totalReturned;

    public List<GameObject> pool;

    /// <summary>
    /// An unset or empty id makes the prefab's name the pool key.
    /// </summary>
    public string Id { get { return string.IsNullOrEmpty(id) ? prefab.name : id; } }

    internal GameObject ClonePrefab(bool stayInPool) {
        totalCreated++;
        GameObject go = MonoBehaviour.Instantiate(prefab);
        go.hideFlags = HideFlags.DontSave;
        // Get passes false, so its clones go straight to the caller and are not parented or listed
        // here.
        if (stayInPool) {
            go.transform.SetParent(poolTransform, false);
            pool.Add(go);
        }
        return go;
    }

    public GameObject Get() {
        totalGet++;

        GameObject go = null;
        if (pool == null || pool.Count == 0) {
            // A fresh clone returns before the autoActivate step below, so it keeps the prefab's
            // own active state.
            return ClonePrefab(false);
        }
        else {
            int iLast = pool.Count - 1;
            go = pool[iLast];
            pool.RemoveAt(iLast);
        }

        if (autoActivate)
            go.SetActive(true);

        return go;
    }
    internal void Return(GameObject go) {
        if (go == null) {
            Debug.LogWarning("GO should not be null!");
            return;
        }

        if (autoActivate)
            go.SetActive(false);

        go.transform.SetParent(poolTransform, false);
        totalReturned++;
        pool.Add(go);
    }
}
