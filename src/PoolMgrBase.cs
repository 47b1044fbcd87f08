/*
 * Generic spawner for one family of prefabs. It uses a named pool created in Awake, or plain
 * Instantiate and Destroy when isUsePool is off. Prefabs can be requested by array index, by
 * concrete type or directly. Every spawn is positioned, set up with Init and tracked in objectList
 * with a running count, and Remove or RemoveAll undo that.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolMgrBase<PooledClass, T> : ManagerBase<T> where PooledClass : PooledClassBase where T : MonoBehaviour
{
    [SerializeField]
    protected PooledClass[] prefabs;
    /// <summary>
    /// Keyed by each prefab's concrete class, so two prefabs of the same class make initDic throw,
    /// and Set&lt;U&gt; must name that exact class.
    /// </summary>
    Dictionary<System.Type, PooledClass> prefabDic;

    //管理リスト
    protected List<PooledClass> objectList;

    //プール名
    private string POOL_NAME = typeof(PooledClass).Name;

    [SerializeField]
    private bool isUsePool = true;

    public int CurrentSpawnedNum
    {
        get;
        private set;
    }

    protected override void Awake()
    {
        base.Awake();
        if (isUsePool)
        {
            PathologicalGames.PoolManager.Pools.Create(POOL_NAME);
        }
        objectList = new List<PooledClass>();
        initDic();
        CurrentSpawnedNum = 0;
    }

    void initDic()
    {
        prefabDic = new Dictionary<System.Type, PooledClass>();
        foreach (var o in prefabs)
        {
            prefabDic.Add(o.GetType(), o);
        }
    }

    public PooledClass Set(int index, Vector3 pos, Quaternion rot)
    {
        // An index outside the array returns null without logging.
        if (index < 0 || index >= prefabs.Length)
        {
            return null;
        }
        return Set(prefabs[index], pos, rot);
    }

    public PooledClass Set<U>(Vector3 pos, Quaternion rot) where U : PooledClass
    {
        if (prefabDic.ContainsKey(typeof(U)))
        {
            var pooledPrefab = prefabDic[typeof(U)];
            return Set(pooledPrefab, pos, rot);
        }
        else
        {
            Debug.LogError("Not Found : " + typeof(U).Name);
            return null;
        }
    }

    public PooledClass Set(PooledClass pooledPrefab, Vector3 pos, Quaternion rot)
    {
        PooledClass o;
        if (isUsePool)
        {
            o = PathologicalGames.PoolManager.Pools[POOL_NAME].Spawn(pooledPrefab.transform).GetComponent<PooledClass>();
        }
        else
        {
            o = Instantiate(pooledPrefab);
        }
        o.transform.position = pos;
        o.transform.rotation = rot;
        // Init runs after position and rotation are set, so an object reused from the pool can
        // reset itself at its new place.
        o.Init();

        objectList.Add(o);
        CurrentSpawnedNum++;

        return o;
    }

    public virtual void Remove(PooledClass pooledObj)
    {
        // The count and list are updated before the object goes back to the pool or is destroyed.
        CurrentSpawnedNum--;
        objectList.Remove(pooledObj);
        if (isUsePool)
        {
            PathologicalGames.PoolManager.Pools[POOL_NAME].Despawn(pooledObj.transform);
        }
        else
        {
            Destroy(pooledObj.gameObject);
        }
    }

    public virtual void RemoveAll()
    {
        // Always removes element 0, because Remove shrinks the list; stepping forward with an
        // index would skip items.
        while (objectList.Count > 0)
        {
            Remove(objectList[0]);
        }
    }
}
