/*
 * Drives the ball. Awake loads its physics values from the physics config. Start places it at (0,
 * -0.25) with an upward impulse. Each frame, Update adds hand-made gravity, turns a Space press or
 * mouse click into a jump, and wraps the ball across the left and right edges. Jump and gravity
 * directions are read from the shared MediaTool instance at every use, so changes there take
 * effect at once. Jumps are ignored while the battle system marks the battle over.
 */
using DebugTool;
using UnityEngine;

public class Ball : IBall
{
    #region Attribute
    private Ball instance;
    private Rigidbody2D rig;

    //竖直方向的力量
    private float verForce = 13.4f;
    /// <summary>
    /// Impulse for the sideways push of a jump; Awake replaces it with the configured value.
    /// </summary>
    private float horForce = 3;
    /// <summary>
    /// Half-width of the play area: Update wraps the ball to the other side once x passes ±4.
    /// </summary>
    private float horVec = 4;

    /// <summary>
    /// Update adds gravity × gravitySacle per second to the y velocity, e.g. 9.18 × 3 = 27.54
    /// before Awake loads the configured gravity.
    /// </summary>
    private float gravity = 9.18f;
    private float gravitySacle = 3;

    #endregion

    #region Unity API

    /// <summary>
    /// 初始化
    /// </summary>
    private void Awake()
    {
        instance = this;
        // Awake runs before Start, so Init and every jump already use the configured forces; entry
        // 0 of the physics config must exist.
        PhysicsModel physicsModel = ClassInstanceBase<XmlTool>.Instance.physicsConfig[0];

        gravity = physicsModel.Gravity;
        // Sets bounciness on the shared physics material itself, so every collider using that
        // material gets the same value.
        transform.GetComponent<Rigidbody2D>().sharedMaterial.bounciness = physicsModel.Bounciness;
        gravity = physicsModel.Gravity;
        verForce = physicsModel.VerForce;
        horForce = physicsModel.HorForce;
    }

    private void Start()
    {
        Init();
    }



    #endregion

    #region Custom API

    /// <summary>
    /// Copied from MediaTool's gravity direction when Init runs.
    /// </summary>
    public int GravityDir = -1;
    public Ball Instance { get { return instance; } }


    /// <summary>
    /// 初始化球状态
    /// </summary>
    private void Init()
    {
        // Init runs from Start and caches rig, which Update, AddForce and Relive all use; they
        // need Start to have run first.
        rig = GetComponent<Rigidbody2D>();

        GravityDir = ClassInstanceBase<MediaTool>.Instance.GravityDir;

        //初始化位置
        transform.position = new Vector3(0, -0.25f, 0);

        //初始化速率
        rig.velocity = Vector2.zero;

        //给一个初始方向
        rig.AddForce(Vector3.up * verForce * ClassInstanceBase<MediaTool>.Instance.VerDir, ForceMode2D.Impulse);
    }

    public void SubForce()
    {
    }

    /// <summary>
    /// Shows only the first RealBall child, the same look GoalCheck sets for a general goal or a
    /// first perfect goal.
    /// </summary>
    public void Resume()
    {
        transform.Find("RealBall/01").gameObject.SetActive(true);
        transform.Find("RealBall/02").gameObject.SetActive(false);
        transform.Find("RealBall/03").gameObject.SetActive(false);
    }

    /// <summary>
    /// Repeats Init's reset without reading the gravity direction again: the ball goes back to (0,
    /// -0.25), its velocity is cleared and it gets one upward impulse.
    /// </summary>
    public void Relive()
    {
        transform.position = new Vector3(0f, -0.25f, 0);

        //初始化速率
        rig.velocity = Vector2.zero;

        //给一个初始方向
        rig.AddForce(Vector3.up * verForce * ClassInstanceBase<MediaTool>.Instance.VerDir, ForceMode2D.Impulse);
    }
    AudioManager audioMng
    {
        get { return GameFacade.Instance.audioMng; }
    }
    private Player player { get { return ClassInstanceBase<Player>.Instance; } }
    private BattleSystem battleSystem { get { return GameFacade.Instance.gameMng.battleSystem; } }
    private void Update()
    {
        // Gravity is applied by hand and scaled by frame time: with gravity 9.18, scale 3 and
        // direction -1, the y velocity drops by 27.54 per second, about 0.46 in a 60 fps frame.
        rig.velocity += Vector2.up * gravity * gravitySacle * ClassInstanceBase<MediaTool>.Instance.GravityDir * Time.deltaTime;
        if (Input.GetKeyDown(KeyCode.Space)|| Input.GetMouseButtonDown(0))
        {
            // Once the battle is over, input is swallowed: no sound, no jump and no count.
            if (battleSystem.isBattleOver)
            {
                return;
            }
            audioMng.PlayEffect(MusicType.jump);


            AddForce();
            // Counts every accepted jump on the shared Player.
            player.curJumpCount++;
        }

        // Example: at x = 4.1 the ball moves to x = -4 and keeps its y. Only the position is
        // changed; the velocity carries on.
        if (rig.position.x > horVec)
        {
            rig.position = new Vector3(-horVec, rig.position.y, 0f);
        }
        else if (rig.position.x < -horVec)
        {
            rig.position = new Vector3(horVec, rig.position.y, 0f);
        }
    }

    private void AddForce()
    {
        // Clearing velocity before both impulses makes every jump the same: a falling ball still
        // gets the full upward verForce.
        rig.velocity = Vector2.zero;
        //给一个初始方向
        rig.AddForce(Vector3.up * verForce * ClassInstanceBase<MediaTool>.Instance.VerDir, ForceMode2D.Impulse);
        // HorDir picks the sideways sign of the horForce impulse.
        rig.AddForce(Vector3.right * horForce * ClassInstanceBase<MediaTool>.Instance.HorDir, ForceMode2D.Impulse);
    }
    private void OnCollisionStay2D(Collision2D collision)
    {
        // Matched by the other collider's GameObject name, so only an object named exactly Ground
        // slows the ball.
        if (collision.collider.name == "Ground")
        {
            // While resting on the ground the x speed is cut by 0.2 per physics step, and the last
            // cut stops at 0; a speed inside ±0.01 is left as it is.
            if (rig.velocity.x >= 0.01f)
            {
                // Example: an x speed of 0.5 becomes 0.3, then 0.1, then 0, because Min caps the
                // last step at 0.1.
                rig.velocity -= new Vector2(Mathf.Min(0.2f, rig.velocity.x), 0);
            }
            else if (rig.velocity.x <= -0.01f)
            {
                // Mirror of the case above for leftward speed: -0.5 becomes -0.3, then -0.1, then
                // 0.
                rig.velocity += new Vector2(Mathf.Min(0.2f, -rig.velocity.x), 0);
            }
        }
    }
    #endregion
}
