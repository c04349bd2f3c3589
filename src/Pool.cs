/*
 * Wraps PoolController with id and null checks. Spawn fetches an object by id, optionally
 * reparents it and tells its PoolableObject it left the pool, while Remove hands an object back.
 */
using BraraNex.PoolManager;
using UnityEngine;

public class Pool {

    public static GameObject Spawn(string id, Transform parent) {
        if (string.IsNullOrEmpty(id)) {
            Debug.LogError("ID为空，无法生成缓冲池对象");
            return null;
        }
        GameObject go = PoolController.LoadFromPool(id);
        // Reparenting happens only when a parent is given; the LoadFromPool notice always follows.
        if(parent != null) {
            go.transform.SetParent(parent);
        }
        if(go != null) {
            go.GetComponent<PoolableObject>().LoadFromPool();
        }
        
        return go;
    }

    /// <summary>
    /// Passes a null parent, so no reparenting takes place.
    /// </summary>
    public static GameObject Spawn(string id) {
        return Spawn(id, null);
    }

    public static void Remove(GameObject go) {
        if(go == null) {
            Debug.LogError("需要放入缓冲池中的gameobject是空对象");
            return;
        }
        PoolController.PutIntoPool(go);
    }

}
