/*
 * Fires pooled bullets for a player when that player's fire key is held and the cooldown allows.
 * The direction comes from PlayerMoveComponent each frame; each shot costs one power, spawns 1
 * unit from the player with up to 15 degrees of random spread and a random scale, and passes range
 * and attack to the bullet.
 */
using UnityEngine;

public class PlayerShootComponent : MonoBehaviour
{
    //发射坐标与玩家位置的距离
    private float Distance = 1;

    //当前点击额方向
    Vector2 PlayerDir = new Vector2(0, 1);
    private PlayerPropComponent PropComponent;

    /// <summary>
    /// The first cooldown is 0.2 seconds; after it expires, every later one is 0.1 seconds.
    /// </summary>
    private float fShootCd = 0.2f;
    private bool isCanShoot = true;
    private PlayerMoveComponent playerMoveComponent;

    public PlayerShootVector shootvector;

    private AudioClip AFire;

    void Start()
    {
        PropComponent = GetComponent<PlayerPropComponent>();
        playerMoveComponent = GetComponent<PlayerMoveComponent>();
        shootvector = PlayerShootVector.right;
    }

    // Update is called once per frame
    void Update()
    {
        InputSelection();
        // The cooldown counts down only after a shot clears isCanShoot, so holding the key fires
        // once per cooldown.
        if (!isCanShoot)
        {
            fShootCd -= Time.deltaTime;
            if (fShootCd <= 0)
            {
                isCanShoot = true;
                fShootCd = 0.1f;
            }
        }
    }

    void InputSelection()
    {
        shootvector = playerMoveComponent.shootVector;
        // Role 1 fires with J and role 2 with keypad 1; the cooldown starts even if Shoot later
        // returns early for lack of power.
        if ((PropComponent.m_nRoleID == 1) && Input.GetKey(KeyCode.J) && isCanShoot)
        {
            CheckShootVector();
            isCanShoot = false;
        }else if (PropComponent.m_nRoleID == 2 && Input.GetKey(KeyCode.Keypad1) && isCanShoot)
        {
            CheckShootVector();
            isCanShoot = false;
        }
    }
    private void Shoot(Vector3 pos,Vector3 rotate)
    {
        // With no power left no bullet spawns; each shot spends 1, so the default 80 power gives
        // 80 shots.
        if (PropComponent.m_fPower <= 0)
        {
            return;
        }
        Debug.Log("进入");
        PropComponent.m_fPower -= 1;
        //创建子弹
        var bullet = Singleton<ObjectPooler>.Instance.SpawnFromPool(EPoolObjType.Bullet, pos, rotate);
        float size = RandomHelper.GetRandomFloat(0.5f, 1.5f);
        bullet.transform.localScale = new Vector3(size, size);
        // PlayerDir is passed as set at (0, 1); only the spawn rotation reflects the shoot
        // direction.
        bullet.GetComponent<Bullet>().InitData(PropComponent.m_fAtkRange, PlayerDir, PropComponent.m_fAtk);
    }

    void CheckShootVector()
    {
        var pos = GetComponent<Transform>().position;

        //子弹偏差
        int i = -15+ Random.Range(0, 30);
        switch (this.shootvector)
        {
            case PlayerShootVector.up:
                Shoot(new Vector3(pos.x, pos.y + Distance), new Vector3(0, 0, 90 + i));
                break;
            case PlayerShootVector.dowm:
                Shoot(new Vector3(pos.x, pos.y - Distance), new Vector3(0, 0, 270 + i));
                break;
            case PlayerShootVector.left:
                // Left turns 180 degrees around y to mirror the bullet, with the spread on z as
                // for right.
                Shoot(new Vector3(pos.x - Distance, pos.y), new Vector3(0, 180, i));
                break;
            case PlayerShootVector.right:
                Shoot(new Vector3(pos.x + Distance, pos.y), new Vector3(0, 0, i));
                break;
        }
    }
}
