/*
 * Reads this player's movement axes, sets Rigidbody2D velocity, and keeps facing and walk
 * animation parameters up to date. From the last movement input it derives a shoot direction that
 * PlayerShootComponent copies each frame, and it shows, hides and repositions the gun to match.
 * Update runs these in order: input, move, animate, shoot direction, gun position.
 */
using UnityEngine;

/*
 * 玩家移动组件
 */

public class PlayerMoveComponent : MonoBehaviour
{
    private Animator anim;

    private Rigidbody2D rb;

    private float moveX = 1;
    private float moveY;
    private Vector2 moveDirection;
    private bool isWalking;

    /// <summary>
    /// faceX keeps the last non-zero horizontal input for flipping and animation, while firefaceX
    /// takes the raw horizontal input, including zero, for choosing the shoot direction.
    /// </summary>
    private float faceX = 1;
    private float faceY;
    private float firefaceX;
    public float FaceX { get { return this.faceX; } private set { this.faceX = value; } }
    public float FaceY { get { return this.faceY; } private set { this.faceY = value; } }

    public Vector2 PlayerFace { get { return new Vector2(this.FaceX, this.FaceY); } }

    private PlayerPropComponent PropComponent;
    private float currFaceX;

    public PlayerShootVector shootVector;

    //选择角色
    private string inputHorizontal;
    private string inputVertical;

    public RuntimeAnimatorController playerAC1;
    public RuntimeAnimatorController playerAC2;

    public GameObject gunObj;

    [SerializeField]
    private Transform NormalPos;
    [SerializeField]
    private Transform DownPos;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        PropComponent = GetComponent<PlayerPropComponent>();

        // Role IDs other than 1 or 2 leave the axis names and controller unset.
        this.Init(PropComponent.m_nRoleID);
    }

    public void Init(int playerID)
    {
        switch (playerID)
        {
            case 1:
                inputHorizontal = "Horizontal";
                inputVertical = "Vertical";
                anim.runtimeAnimatorController = playerAC1;
                break;
            case 2:
                inputHorizontal = "Horizontal_2";
                inputVertical = "Vertical_2";
                anim.runtimeAnimatorController = playerAC2;
                break;
        }
    }

    void Update()
    {
        InputSelection();
        PlayerMove();
        PlayerAnim();
        CheckShootVector();
        CheckGunPos();
    }

    void InputSelection()
    {
        //左右移动
        moveX = Input.GetAxisRaw(inputHorizontal);
        moveY = Input.GetAxisRaw(inputVertical);

        // Normalising keeps diagonal speed equal to straight speed: input (1, 1) becomes about
        // (0.707, 0.707).
        moveDirection = new Vector2(moveX, moveY).normalized;
    }

    void PlayerMove()
    {
        // Velocity is the unit direction times the player's speed, and zero input stops the body
        // at once.
        rb.velocity = new Vector2(moveDirection.x * PropComponent.m_fSpeed, moveDirection.y * PropComponent.m_fSpeed);
        //左右翻转
        gameObject.transform.localScale = new Vector3(FaceX, 1, 0);
    }

    void PlayerAnim()
    {
        if (moveDirection != Vector2.zero)
        {
            anim.SetBool("walk", true);
            // Pure vertical movement leaves faceX unchanged so the player keeps facing left or
            // right.
            if (moveX != 0)
            {
                faceX = moveX;
            }
            faceY = moveY;
            // These are only updated while moving, so after stopping the last direction stays in
            // effect for shooting and animation.
            firefaceX = moveX;
        }
        else
        {
            anim.SetBool("walk", false);
        }

        anim.SetFloat("moveX", faceX);
        anim.SetFloat("moveY", faceY);
    }

    void AddForce(Vector2 forceDir, float force)
    {
        rb.AddForce(forceDir * force, ForceMode2D.Force);
    }

    void CheckShootVector()
    {
        // Exact comparisons work because GetAxisRaw gives -1, 0 or 1 for key input. Example:
        // moving up-left gives firefaceX -1, so left wins; moving straight up gives firefaceX 0
        // and faceY 1, so up.
        if (firefaceX == -1)
        {
            shootVector = PlayerShootVector.left;
        }
        else if (firefaceX == 0 && faceY == 1)
        {
            shootVector = PlayerShootVector.up;
            // Gun is hidden when aiming up; CheckGunPos keeps it hidden.
            gunObj.SetActive(false);
        }
        else if (firefaceX == 0 && faceY == -1)
        {
            shootVector = PlayerShootVector.dowm;
        }
        else
        {
            shootVector = PlayerShootVector.right;            
        }
    }

    void CheckGunPos()
    {
        if (shootVector == PlayerShootVector.none || shootVector == PlayerShootVector.up)
        {
            gunObj.SetActive(false);
        }
        else
        {
            gunObj.SetActive(true);
        }

        // Shooting down moves the gun to DownPos; every other direction uses NormalPos.
        if (shootVector == PlayerShootVector.dowm)
        {
            gunObj.transform.position = DownPos.position;
            gunObj.transform.rotation = DownPos.rotation;
        }else
        {
            gunObj.transform.position = NormalPos.position;
            gunObj.transform.rotation = NormalPos.rotation;
        }
    }
}
