using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The scene's pools of prefab clones, found by pool id.
/// </summary>
public class PrefabPool : MonoBehaviour {
    public APool[] pools;

    static PrefabPool _api;
    Dictionary<GameObject, APool> owners = new Dictionary<GameObject, APool>();

    void Awake() {
        _api = this;
        for (int i = 0; i < pools.Length; i++) {
            APool pool = pools[i];
            if (pool.poolTransform == null)
                pool.poolTransform = transform;
            for (int j = 0; j < pool.prewarm; j++)
                pool.ClonePrefab(true);
        }
    }

    /// <summary>
    /// An unknown id logs a warning and gives null.
    /// </summary>
    public static GameObject Get(string id) {
        for (int i = 0; i < _api.pools.Length; i++) {
            APool pool = _api.pools[i];
            if (pool.Id == id) {
                GameObject go = pool.Get();
                _api.owners[go] = pool;
                return go;
            }
        }
        Debug.LogWarning("No pool with id: " + id);
        return null;
    }

    /// <summary>
    /// Gives the object back to the pool that handed it out.
    /// </summary>
    public static void Return(GameObject go) {
        APool pool;
        if (go == null || !_api.owners.TryGetValue(go, out pool)) {
            Debug.LogWarning("Not taken from a pool: " + go);
            return;
        }
        pool.Return(go);
    }
}
