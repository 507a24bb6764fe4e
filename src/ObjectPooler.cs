using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool keys passed to ObjectPooler.SpawnFromPool and AddFromPool; Dirty is 1.
/// </summary>
public enum EPoolObjType
{
    Bullet = 0,
    Dirty
}

/// <summary>
/// Keeps inactive objects by pool key and hands them out again before making new ones from the prefab named
/// as the key.
/// </summary>
public class ObjectPooler
{
    private readonly Dictionary<EPoolObjType, Queue<GameObject>> m_dicPool = new Dictionary<EPoolObjType, Queue<GameObject>>();

    public GameObject SpawnFromPool(EPoolObjType eType, Vector3 position, Vector3 rotate)
    {
        GameObject obj = null;
        if (m_dicPool.TryGetValue(eType, out Queue<GameObject> pool))
        {
            // Objects destroyed with an earlier scene compare equal to null and are dropped.
            while (obj == null && pool.Count > 0)
            {
                obj = pool.Dequeue();
            }
        }
        if (obj == null)
        {
            obj = Object.Instantiate(ResLoadMgr.LoadRes<GameObject>(eType.ToString()));
        }
        obj.transform.position = position;
        obj.transform.rotation = Quaternion.Euler(rotate);
        obj.SetActive(true);
        return obj;
    }

    public void AddFromPool(EPoolObjType eType, GameObject obj)
    {
        obj.SetActive(false);
        if (!m_dicPool.TryGetValue(eType, out Queue<GameObject> pool))
        {
            pool = new Queue<GameObject>();
            m_dicPool[eType] = pool;
        }
        pool.Enqueue(obj);
    }
}

public class mask : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
