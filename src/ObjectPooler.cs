using UnityEngine;

/// <summary>
/// Pool keys passed to ObjectPooler.SpawnFromPool and AddFromPool; Dirty is 1.
/// </summary>
public enum EPoolObjType
{
    Bullet = 0,
    Dirty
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
