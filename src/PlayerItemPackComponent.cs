using UnityEngine;
/*
 *  玩家道具背包管理类
 */
public class PlayerItemPackComponent : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
