/*
 * Empty component: Start and Update do nothing.
 */
using UnityEngine;

public class EnemyMoveComponent : MonoBehaviour
{
    private void Start()
    {
       
    }

    void Update()
    {

    }
}
