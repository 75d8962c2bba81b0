/*
 * Keeps pools of reusable GameObjects, keyed by prefab name, behind a singleton that is created on
 * first use. CreatePool builds inactive copies parented to the manager. GetObjectOfPrefabType
 * hands out the first inactive copy, or makes a new one when none is free. PoolObject returns an
 * object by deactivating it and moving it back under the manager. OnPoolObject and OnUnpoolObject
 * are broadcast around these changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameElementsPoolManager : MonoBehaviour {
    static  GameElementsPoolManager _instance;

     Dictionary<string,GameElementPool> gameElementPools = new Dictionary<string,GameElementPool>();

    public static GameElementsPoolManager Instance{
        get{
            // With no instance, a host GameObject is created and the component added; Awake, which
            // Unity runs during AddComponent on an active object, sets _instance before the getter
            // returns it.
            if(!_instance){
                GameObject go = SelveFenUtils.NewGameObject("GameElementsPoolManager", Tags.GameElementsPoolManager, 
                    SelveFenUtils.IconType.Tab,
                    SelveFenUtils.IconColor.Red);


                go.AddComponent<GameElementsPoolManager>();
            }
            return _instance;

        } 

    }

    void Awake()
    {
       _instance = this;
    }
    public GameObject GetObjectOfPrefabType(string prefabName, Transform parent, Vector3 localPosition)
    {
        GameElementPool pool;
        // An unknown name yields null; no pool is created here.
        try
        {
            pool = gameElementPools[prefabName];
        }
        catch (System.Collections.Generic.KeyNotFoundException)
        {
            return null;
        }
        GameObject gameObject = FindGameObjectInPool(pool, parent, localPosition);
        return gameObject;
    }

    public GameObject GetObjectOfPrefabType(GameObject prefab, Transform parent, Vector3 localPosition)
    {
        GameElementPool pool;
        try
        {
            pool = gameElementPools[prefab.name];
        }
        catch (System.Collections.Generic.KeyNotFoundException)
        {
            return null;
        }
        GameObject gameObject = FindGameObjectInPool(pool, parent, localPosition);
        return gameObject;
    }

    /// <summary>
    /// Creates a pool of gameObjects
    /// </summary>
    public void CreatePool(string prefabName, int poolSizeMin)
    {
        GameObject prefab = Resources.Load<GameObject>(prefabName);
        if (prefab == null)
            return;
         CreatePool(prefab, poolSizeMin);
    }

    public void CreatePool(GameObject prefab, int poolSizeMin)
    {
        ArrayList objectArray = new ArrayList();

        for (int i = 0; i < poolSizeMin; i++)
        {
            GameObject gameObject = SelveFenUtils.InstantiatePrefab(prefab, Vector3.zero, transform) as GameObject;
            PoolObject(objectArray, gameObject);
        }

        GameElementPool pool = new GameElementPool();
        pool.poolSizeMin = poolSizeMin;
        pool.objectArray = objectArray;
        pool.prefab = prefab;
        // A duplicate prefab name throws ArgumentException, which is swallowed, so the existing
        // pool stays registered and this one is dropped.
        try
        {
            gameElementPools.Add(prefab.name, pool);
        }
        catch (System.ArgumentException)
        {
        }
    }

    public void PoolObject(GameObject go, bool disable = true)
    {
        GameElementPool pool;
        // An object whose name matches no pool is ignored and left where it is.
        try
        {
            pool = gameElementPools[go.name];
        }
        catch (System.Collections.Generic.KeyNotFoundException)
        {
            return;
        }
        PoolObject(pool.objectArray, go, disable);
    }

    void PoolObject(ArrayList pool, GameObject go, bool disable = true)
    {
        // The broadcast comes before SetActive(false) so components can still react; with disable
        // false the object is only reparented and listed.
        if(disable){
        go.BroadcastMessage("OnPoolObject", SendMessageOptions.DontRequireReceiver);
        go.SetActive(false);
        }
        go.transform.parent = transform;
        pool.Add(go);
    }

    void UnpoolObject(ArrayList pool, GameObject go, Transform parent, Vector3 localPosition)
    {
        // Parenting comes before localPosition so the position is relative to the new parent, and
        // activation comes before the broadcast.
        pool.Remove(go);
        go.transform.parent = parent;
        go.transform.localPosition = localPosition;
        go.SetActive(true);
        go.BroadcastMessage("OnUnpoolObject", SendMessageOptions.DontRequireReceiver);
    }

    GameObject FindGameObjectInPool(GameElementPool pool, Transform parent, Vector3 localPosition)
    {
        // Takes the first inactive listed object and removes it from the list until it is pooled
        // again.
        for (int i = 0; i < pool.objectArray.Count; i++)
        {
            GameObject go = pool.objectArray[i] as GameObject;
            if (go != null && !go.activeSelf)
            {
                UnpoolObject(pool.objectArray, go, parent, localPosition);
                return go;
            }
        }

        // With no free object the pool grows by one; the new instance stays listed while active,
        // is skipped by the activeSelf check, and gets no OnUnpoolObject.
        GameObject go2 = SelveFenUtils.InstantiatePrefab(pool.prefab, Vector3.zero, parent) as GameObject;
        PoolObject(pool.objectArray, go2, false);
        go2.transform.parent = parent;
        go2.transform.localPosition = localPosition;
        return go2;
    }
}
