/*
 * Drives the player's bounce cycle on a trampoline as a state machine stepped from Update. JUMPING
 * lasts until vertical speed turns negative, then FALLING. FALLING becomes LANDING through the
 * trampoline trigger or the floor check at lowerLimit; the floor check can also end in failure.
 * LANDING holds the body on the floor, and CHARGING swings a power value until DecideJump launches
 * the next jump. Launch speed combines tempVelocity (the largest vertical speed seen), the charged
 * power and checkTarget, which scores the locked pivot against a target band. A separate gage
 * rigidbody falls alongside the player to produce pivotPoint, and GameMaster's status advances
 * once per launch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterBehavior : MonoBehaviour
{
    /* インスペクターで登録する変数
    */
    [SerializeField] public GameMaster gm;  // master
    [SerializeField] public TutorialBehavior tb;
    [SerializeField] public Transform startTransform; // スタート位置 インスペクター表示用

    /*　プレイヤーの状態を表す　playerStatusで判別する。
    　　Enum名＋してインスペクターで確認できるようにしておく。*/
    [HideInInspector] public Rigidbody rb;
    /// <summary>
    /// Normal order is JUMPING, FALLING, LANDING, CHARGING, then back to JUMPING; WAIT is the idle
    /// state after a failed landing or a respawn.
    /// </summary>
    public enum PLAYER_STATUS
    {
        WAIT = 0 /* 待機する */,
        JUMPING = 1 /* とぶ */,
        FALLING = 2 /* おちる */,
        LANDING = 3 /* つちゃく*/,
        CHARGING = 4, /* ゲージを溜める*/
    }
    public PLAYER_STATUS playerStatus;
    /// <summary>
    /// Gates AddForce. It becomes CAN during the third jump and drops to CANNOT for 0.1 s after
    /// each push.
    /// </summary>
    public enum PLAYER_CONTROL
    {
        CANNOT = 0,
        CAN = 1,
    }

    /* 空中での操作ができるかどうか
    */
    public PLAYER_CONTROL playerControl;
    /// <summary>
    /// Only ever rises during a run. It is sent, truncated to int, to the measure each frame and
    /// reset in Respawn.
    /// </summary>
    public float maxHeight;// ジャンプした中での最高高度
    /// <summary>
    /// Armed when a fall begins, except in the third jump, so Landing's one-time setup runs once
    /// per landing.
    /// </summary>
    [HideInInspector] public bool canTransition;
    /// <summary>
    /// Holds only the largest absolute vertical speed seen since the last launch, with x and z
    /// zero. It is the base of the next launch speed.
    /// </summary>
    [HideInInspector] public Vector3 tempVelocity;//一時的に保持しておく速度
    /// <summary>
    /// Launch velocity. Its y is the divisor for the trail time and the rising gauge ratio.
    /// </summary>
    [HideInInspector] public Vector3 nextVelocity;//次の速度
    [HideInInspector] public Animator anim;//アニメーター
    [SerializeField] public Transform meshTransform;//表示上のキャラクター
    [SerializeField] public Transform shadowTransform;//影
    [SerializeField] public MeasureSpawner ms;//メジャー生成
    /// <summary>
    /// Lets DecideJump launch only once per charge; it is re-armed when the next fall starts.
    /// </summary>
    public bool canDecide;//一度だけジャンプゲージの値を決定するための変数。
    [SerializeField] public JumpGageController jgc;//ジャンプゲージ
    [HideInInspector] public float gageHeight, pivotPoint, arrowPoint;// 高さ ピボット、表示位置
    /// <summary>
    /// seconds is the charge timer, power is a value from 0 to 1 and tempHeight is the highest y
    /// since launch, which is reset to 1 at launch.
    /// </summary>
    public float seconds, power, tempHeight;// 時間、ゲージの値、過去の位置
    /// <summary>
    /// Cleared by DefinePivotParam when the player presses, so the displayed pivot stops following
    /// pivotPoint.
    /// </summary>
    public bool canMovePivot;
    private float tempPivotSpeed, tempPivotHeight;//一時的に保持するピボットの速さ、位置
    /// <summary>
    /// pivotPoint frozen at the moment of the press; checkTarget scores this value.
    /// </summary>
    public float pivotParam;
    /// <summary>
    /// Placed and given the player's velocity when a descent starts; its height, rescaled, becomes
    /// pivotPoint.
    /// </summary>
    public Rigidbody gagePhysics;
    /// <summary>
    /// Makes ReleaseGage place gagePhysics only once per descent; it is re-armed while rising.
    /// </summary>
    private bool canSetObj;
    [SerializeField] public CameraBehavior cb;
    /// <summary>
    /// Counts seconds of falling after the third jump; at 1 the run finishes.
    /// </summary>
    [HideInInspector] public float t;
    public TrailRenderer trail;
    public GameObject boosterObj, upParticleObject, downParticleObject;
    [SerializeField] public ParticleSystem coinGetParticle, boosterParticle;
    [SerializeField] public GameObject criticalParticle;
    [SerializeField] public TrampolineBehavior trampoline;
    [HideInInspector] public int medalNum;
    /// <summary>
    /// Layers 8 and 10 combined for the medal/UFO sphere cast.
    /// </summary>
    private int medalLayerMask;
    private RaycastHit hit;
    /// <summary>
    /// Start point of the per-frame sweep in CheckGotMedal.
    /// </summary>
    private Vector3 tempPos;
    [HideInInspector] public bool isUFODestroy;
    [SerializeField] public MedalSpawner medalSpawner;
    /// <summary>
    /// Makes the finishing steps in Jumping run once and switches the tutorial off.
    /// </summary>
    private bool isFinished;
    private float initialSpeed;
    [SerializeField] public SkinSelectBehavior ssb;
    public bool isTutorial;
    private AudioSource audioSource;
    public AudioClip jumpClip, bigJumpClip, ufoClip, failClip;

    /* 定数を設定する */
    private bool canTransitionControl = true;
    private float speedLimit = 100000f;
    /// <summary>
    /// Floor height. Dropping below it while falling triggers the trampoline check, and
    /// LANDING/CHARGING pin y here.
    /// </summary>
    public float lowerLimit = 5.4f;
    private float shadowPozY = 3.4f; // 影はなぜだかlowerLimitに影響されなかったのでここで描画位置を決めている。
    [HideInInspector] public float velocityMultiply = 1f; // 速さの調整値
    [HideInInspector] public float minimumPower = .5f; // 最低入力値
    /// <summary>
    /// Width of the target band as a fraction of the gauge, recomputed in ReleaseGage from the
    /// height reached.
    /// </summary>
    private float targetHeight = .3f; // 的の大きさ
    public float airControl = 0.03f; // 空中でのコントロール
    private float borderSpeed = 30f;
    [HideInInspector] public float trailTime = 3f;
    /// <summary>
    /// Rising motion is limited to z within ±40 × limitParam.
    /// </summary>
    private float limitParam = 1f;
    /* 
       Start 起動時ゼロに一度だけ行われる
    */
    public void Start()
    {
        // Componentのロード
        rb = gameObject.GetComponent<Rigidbody>();
        // Statusの設定
        playerStatus = PLAYER_STATUS.JUMPING;
        anim = GetComponent<Animator>();
        // 高さの初期化
        maxHeight = this.transform.position.y;
        tempHeight = this.transform.position.y;
        tempPos = this.transform.position;
        canMovePivot = true;
        // Bit 8 and bit 10 set, so the cast hits only objects on those two layers.
        medalLayerMask = 1 << 8 | 1 << 10;
        // Stores skin 1 when no skin ID is saved, so the lookup below always finds a value.
        if (!PlayerPrefs.HasKey("NowSkinID")) PlayerPrefs.SetInt("NowSkinID", 1);
        ssb.MeshSelect(PlayerPrefs.GetInt("NowSkinID"));
        tb.SetTutorial(TutorialBehavior.TUTORIAL_STATUS.NONE);
        audioSource = GetComponent<AudioSource>();
    }
    /*
        Update 毎フレーム（60fpsの場合1/60秒ごと）に実行される
    */
    public virtual void Update()
    {
        // 高さの管理
        if (maxHeight < transform.position.y)
        {
            maxHeight = this.transform.position.y;
        }
        // Runs before the finished check, so the measure keeps updating after the run ends.
        ms.SetHeight(transform.position.x, (int)maxHeight, transform.position.z, gm.gameStatus);
        if (transform.position.y > gm.highScoreHeight)
        {
            ms.breakWall(transform.position);
        }
        // Once finished, only the camera pose is held. The state machine, shadow, medal checks and
        // tutorial all stop.
        if (gm.gameStatus == GameMaster.GAME_STATUS.FINISHED)
        {
            cb.SetCameraGameFinished(1f);
            return;
        }
        if (gm.gameStatus == GameMaster.GAME_STATUS.NONE || gm.gameStatus == GameMaster.GAME_STATUS.MENU)
        {
            ms.gameObject.SetActive(false);
        }
        else
        {
            ms.gameObject.SetActive(true);
        }
        // Statusに応じた処理を実行
        switch (playerStatus)
        {
            // Idle: nothing moves until Respawn/StartMove changes the state.
            case PLAYER_STATUS.WAIT:
                break;
            case PLAYER_STATUS.JUMPING:
                Jumping();
                // The z clamp applies only while rising.
                LimitZpos();
                break;
            case PLAYER_STATUS.FALLING:
                // The floor check runs before Jumping so a landing or failure is decided first.
                // Jumping still runs to update particles, camera and gauge.
                DebugPos();
                Jumping();
                break;
            case PLAYER_STATUS.LANDING:
                Landing();
                break;
            case PLAYER_STATUS.CHARGING:
                Charging();
                break;
        }
        // Placed after the state step; LANDING and CHARGING zero the velocity, and since this only
        // grows the value, the peak fall speed survives for launch.
        SetTempSpeed();
        // 過去の最高到達高度を更新
        if (transform.position.y > this.tempHeight)
        {
            tempHeight = transform.position.y;
        }
        SetPosShadow();
        CheckGotMedal();
        // チュートリアル
        if (isTutorial)
        {
            if (isFinished)
            {
                tb.SetTutorial(TutorialBehavior.TUTORIAL_STATUS.NONE);
            }
            else
            {
                if (playerStatus == PLAYER_STATUS.FALLING && ((gm.gameStatus == GameMaster.GAME_STATUS.NONE) || (gm.gameStatus == GameMaster.GAME_STATUS.FIRST_JUMP) || (gm.gameStatus == GameMaster.GAME_STATUS.SECOND_JUMP)))
                {
                    // The tutorial finger fades as pivotPoint nears the band centre
                    // (targetHeight/2). With targetHeight 0.3 and pivotPoint 0.25, the finger
                    // value is 1−5×0.1 = 0.5; it reaches 0 once pivotPoint is within 0.15 of the
                    // centre. A nonzero value overrides RELEASE with TOUCH.
                    if (pivotPoint - targetHeight / 2f > 0)
                    {
                        tb.SetTutorial(TutorialBehavior.TUTORIAL_STATUS.RELEASE);
                        tb.SetTutorialSideFinger(Mathf.Clamp(1f - 5f * (pivotPoint - targetHeight / 2f), 0f, 1f));
                        if (Mathf.Clamp(1f - 5f * (pivotPoint - targetHeight / 2f), 0f, 1f) != 0)
                        {
                            tb.SetTutorial(TutorialBehavior.TUTORIAL_STATUS.TOUCH);
                        }
                    }
                    else
                    {
                        tb.SetTutorial(TutorialBehavior.TUTORIAL_STATUS.TOUCH);
                        tb.SetTutorialSideFinger(1f);
                    }
                }
                else if (playerStatus == PLAYER_STATUS.LANDING)
                {
                    tb.SetTutorial(TutorialBehavior.TUTORIAL_STATUS.TOUCH);
                    tb.SetTutorialSideFinger(1f);
                }
                else if (playerStatus == PLAYER_STATUS.CHARGING)
                {
                    // Power peaks at one second, so from then on the prompt is to release. Before
                    // that, (1−seconds)×10 stays 1 until 0.9 s; at 0.95 s it is 0.5 and the prompt
                    // switches to RELEASE.
                    if (seconds >= 1f)
                    {
                        tb.SetTutorial(TutorialBehavior.TUTORIAL_STATUS.RELEASE);
                        tb.SetTutorialSideFinger(0f);
                    }
                    else
                    {

                        tb.SetTutorial(TutorialBehavior.TUTORIAL_STATUS.TOUCH);
                        tb.SetTutorialSideFinger(Mathf.Clamp((1f - seconds) * 10f, 0f, 1f));
                        if (Mathf.Clamp((1f - seconds) * 10f, 0f, 1f) != 1f)
                        {

                            tb.SetTutorial(TutorialBehavior.TUTORIAL_STATUS.RELEASE);
                        }
                    }
                }
                else if (playerStatus == PLAYER_STATUS.JUMPING)
                {
                    // While rising in the third jump the prompt becomes a swipe, matching the air
                    // steering that AddForce allows.
                    if (gm.gameStatus == GameMaster.GAME_STATUS.THIRD_JUMP)
                    {
                        tb.SetTutorial(TutorialBehavior.TUTORIAL_STATUS.SWIPE);
                    }
                    else
                    {
                        tb.SetTutorial(TutorialBehavior.TUTORIAL_STATUS.RELEASE);
                        tb.SetTutorialSideFinger(0f);
                    }
                }
                else
                {
                    tb.SetTutorial(TutorialBehavior.TUTORIAL_STATUS.NONE);
                }
            }
        }
    }
    /// <summary>
    /// Snaps the character back to the floor and decides the landing. Over the trampoline it lands
    /// and is parented there; otherwise the fail sound plays, the state goes to WAIT and GameMaster
    /// is told of the failure.
    /// </summary>
    public virtual void DebugPos()
    {
        if (lowerLimit > transform.position.y)
        {
            this.transform.position = new Vector3(transform.position.x, lowerLimit, transform.position.z);
            if (trampoline.CheckTramplinePos(transform.position))
            {
                playerStatus = PLAYER_STATUS.LANDING;
                transform.SetParent(trampoline.transform);
            }
            else
            {
                PlayFailSe();
                playerStatus = PLAYER_STATUS.WAIT;
                gm.Failed();
            }
        }
    }
    /// <summary>
    /// Clamps z to ±40 × limitParam and zeroes z velocity so the body does not keep pressing past
    /// the edge.
    /// </summary>
    public void LimitZpos()
    {
        if (transform.position.z > limitParam * 40f)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, limitParam * 40f);
            rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y, 0f);
        }
        if (transform.position.z < -1 * limitParam * 40f)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, -1 * limitParam * 40f);
            rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y, 0f);
        }
    }
    private void SetPosShadow()
    {
        // Shadow follows x and z at a fixed height.
        shadowTransform.position = new Vector3(transform.position.x, shadowPozY, transform.position.z);
    }
    void OnTriggerExit(Collider col)
    {

    }
    /// <summary>
    /// Second route into LANDING, alongside DebugPos: touching the trampoline-tagged trigger while
    /// falling.
    /// </summary>
    public virtual void OnTriggerStay(Collider col)
    {
        if (col.gameObject.tag == "Tramporine" && (playerStatus == PLAYER_STATUS.FALLING))
        {
            playerStatus = PLAYER_STATUS.LANDING;
            transform.SetParent(trampoline.transform);
        }
    }

    /*
        Jumping 跳躍時
    */
    public virtual void Jumping()
    {
        // Rising visuals: a critical effect in the third jump when power × checkTarget ≥ 0.6.
        // Otherwise the trail length scales with the remaining speed, e.g. vy 30 of launch 60 with
        // trailTime 3 gives 1.5 s.
        if (rb.velocity.y > 0)
        {
            if (gm.gameStatus == GameMaster.GAME_STATUS.THIRD_JUMP && (power * checkTarget() >= 0.6f))
            {
                criticalParticle.SetActive(true);
                trail.time = 0;
                upParticleObject.SetActive(false);
                downParticleObject.SetActive(true);
            }
            else
            {
                criticalParticle.SetActive(false);
                trail.time = rb.velocity.y / nextVelocity.y * trailTime;
                upParticleObject.SetActive(true);
                downParticleObject.SetActive(false);
            }
        }
        else
        {
            criticalParticle.SetActive(false);
            trail.time = 0f;
            upParticleObject.SetActive(false);
            downParticleObject.SetActive(true);
        }
        // The first frame with negative vertical speed ends the rise. Only jumps other than the
        // third arm a landing and a new gauge decision.
        if (rb.velocity.y < 0 && playerStatus == PLAYER_STATUS.JUMPING) // Event 落ちる時のみここにくる
        {
            if (gm.gameStatus == GameMaster.GAME_STATUS.THIRD_JUMP)
            {
            }
            else
            {
                canTransition = true;
                canDecide = true;
            }
            playerStatus = PLAYER_STATUS.FALLING;
        }
        else if (gm.gameStatus == GameMaster.GAME_STATUS.THIRD_JUMP)
        {
            if (canTransitionControl)
            {
                // Enables steering the first time current vertical speed exceeds 97% of
                // tempVelocity.y. canTransitionControl is re-armed only in Respawn.
                if (rb.velocity.y / tempVelocity.y > 0.97)
                {
                    playerControl = PLAYER_CONTROL.CAN;
                    canTransitionControl = false;
                }
            }
        }
        if (gm.gameStatus == GameMaster.GAME_STATUS.THIRD_JUMP)
        {
            if (playerStatus == PLAYER_STATUS.JUMPING)
            {
                t = 0f;
                // Camera choice while rising: launches below 100 use the normal camera; otherwise
                // a critical launch gets the success camera and others the default one.
                if (nextVelocity.y < 100)
                {
                    cb.FirstSecondCamera(rb.velocity.y, tempVelocity.y, transform);
                }
                else if (power * checkTarget() >= 0.6f)
                {
                    cb.SuccessCamera(rb.velocity.y, tempVelocity.y, transform);
                }
                else
                {
                    cb.DefaultCamera(rb.velocity.y, tempVelocity.y, transform);
                }
            }
            else
            {
                // While falling after the third jump, the camera eases toward the finish pose for
                // one second. Then status is advanced, Finished is called once, and the return
                // skips ReleaseGage.
                t += Time.deltaTime;
                if (t < 1f)
                {
                    cb.SetCameraGameFinished(t);
                    cb.RemoveParent();

                }
                else
                {
                    if (!isFinished)
                    {
                        gm.NextStatus();
                        jgc.SetJumpTurn(gm.gameStatus);
                        gm.Finished();
                        isFinished = true;
                        cb.SetCameraGameFinished(1f);
                    }
                    return;
                }
            }
        }
        else if (playerStatus == PLAYER_STATUS.JUMPING && gm.gameStatus != GameMaster.GAME_STATUS.NONE)
        {
            cb.FirstSecondCamera(rb.velocity.y, tempVelocity.y, transform);
        }
        else
        {
            // Falls in the first two jumps and the NONE status lower the camera.
            cb.SetCameraPosYDown();
        }
        ReleaseGage();
    }

    /*
        Landing 着地時
    */
    private void Landing()
    {
        // One-time setup per landing. It keeps horizontal speed in nextVelocity, stops the body,
        // resets the charge counters and, in status NONE, builds the high-score wall.
        if (canTransition)
        {
            Debug.Log("Land!");
            anim.SetBool("isJump", false);
            nextVelocity = new Vector3(rb.velocity.x, nextVelocity.y, rb.velocity.z);
            rb.velocity = new Vector3(0f, 0f, 0f);
            rb.useGravity = false;
            transform.position = new Vector3(transform.position.x, lowerLimit, transform.position.z);
            canTransition = false;
            seconds = 0f;
            gageHeight = 1f;
            arrowPoint = 0f;
            upParticleObject.SetActive(false);
            downParticleObject.SetActive(false);
            if (gm.gameStatus == GameMaster.GAME_STATUS.NONE)
            {
                ms.createWall(true, gm.highScoreHeight);
            }
        }
        // Reapplied every frame while LANDING so the body stays stopped at lowerLimit. ReleaseGage
        // then keeps running until the gauge forces DecideGage.
        rb.velocity = new Vector3(0f, 0f, 0f);
        rb.useGravity = false;
        transform.position = new Vector3(transform.position.x, lowerLimit, transform.position.z);
        ReleaseGage();
        cb.SetCameraPosYLand();
    }

    /// <summary>
    /// Called from ReleaseGage when pivotPoint drops below zero; the charge timer restarts at zero.
    /// </summary>
    public void DecideGage()
    {
        seconds = 0f;
        playerStatus = PLAYER_STATUS.CHARGING;
    }

    /*
        Charging ゲージを溜めている時。
    */
    public virtual void Charging()
    {
        // The body is pinned even after the decision is made, until DecideJumping launches it.
        cb.SetCameraPosYLand();
        rb.velocity = new Vector3(0f, 0f, 0f);
        rb.useGravity = false;
        transform.position = new Vector3(transform.position.x, lowerLimit, transform.position.z);
        if (!canDecide) return;
        // Power rises and falls in a triangle, e.g. 0.4 s gives 0.4 and 1.5 s gives 0.5. Past 2 s
        // the jump is decided automatically.
        if (seconds <= 1)
        {
            power = seconds;
            jgc.SetJumpGage(power);
            jgc.SetShadowPivot(power);
        }
        else if (seconds <= 2)
        {
            power = 2 - seconds;
            jgc.SetJumpGage(power);
            jgc.SetShadowPivot(power);
        }
        else
        {
            DecideJump();
        }
        seconds += Time.deltaTime;
    }

    /*
        着地アニメーション
    */
    IEnumerator LandCorutine()
    {
        Debug.Log("Land!");
        anim.SetBool("isJump", false);
        // Reflects the vertical speed scaled by velocityMultiply, e.g. falling at −40 with
        // multiplier 1 relaunches at 40 after one second.
        nextVelocity = new Vector3(rb.velocity.x, -rb.velocity.y * velocityMultiply, rb.velocity.z);

        rb.velocity = new Vector3(0f, 0f, 0f);
        rb.useGravity = false;
        yield return new WaitForSeconds(1f);
        anim.SetBool("isJump", true);
        rb.velocity = nextVelocity;
        rb.useGravity = true;


    }

    /*
        ゲージ決定に使う関数
    */
    public virtual void DecideJump()
    {
        // Success is checked while the status is still SECOND_JUMP. DecideJumping advances it to
        // THIRD_JUMP, so the bonus applies to the third jump.
        if (!canDecide) return;
        canDecide = false;
        if ((power * checkTarget() >= 0.6f) && gm.gameStatus == GameMaster.GAME_STATUS.SECOND_JUMP)
        {
            StartCoroutine("DecideJumping", true);
        }
        else
        {
            StartCoroutine("DecideJumping", false);
        }

    }

    /*
      ジャンプさせる
    */
    IEnumerator DecideJumping(bool isSuccess)
    {
        // Status advances first, so the switch below sees the jump being launched.
        gm.NextStatus();
        jgc.SetJumpTurn(gm.gameStatus);
        Debug.Log(velocityMultiply + ",p:" + power + ",c:" + checkTarget() + "," + minimumPower + "<<< targerHeight:" + targetHeight + ",pivotParam:" + pivotParam);
        switch (gm.gameStatus)
        {
            case GameMaster.GAME_STATUS.FIRST_JUMP:
                // Example: tempVelocity.y 50, multiplier 1, power 0.8, checkTarget 1, minimumPower
                // 0.5 gives 50×0.8×1.5 = 60.
                nextVelocity = new Vector3(tempVelocity.x, tempVelocity.y * (velocityMultiply * power) * (checkTarget() + minimumPower), tempVelocity.z);
                break;
            case GameMaster.GAME_STATUS.SECOND_JUMP:
                nextVelocity = new Vector3(tempVelocity.x, tempVelocity.y * (velocityMultiply * power) * (checkTarget() + minimumPower), tempVelocity.z);
                break;
            case GameMaster.GAME_STATUS.THIRD_JUMP:
                if (isSuccess)
                {
                    // The third jump multiplies by 2 on success and by 1.2 otherwise. The UFO
                    // heights are set from the result.
                    nextVelocity = new Vector3(tempVelocity.x, tempVelocity.y * 2 * (velocityMultiply * power) * (checkTarget() + minimumPower), tempVelocity.z);
                }
                else
                {
                    nextVelocity = new Vector3(tempVelocity.x, tempVelocity.y * 1.2f * (velocityMultiply * power) * (checkTarget() + minimumPower), tempVelocity.z);
                }
                medalSpawner.SetUfosNextHeight(nextVelocity.y);
                break;
        }
        Debug.Log("nextV:" + nextVelocity);
        // Vertical launch speed never goes below 55; horizontal parts come from tempVelocity,
        // whose x and z are zero.
        if (nextVelocity.y < 55f)
        {
            nextVelocity = new Vector3(tempVelocity.x, 55f, tempVelocity.z);
        }
        // A successful launch of 100 or more pauses one second before lifting off.
        if (isSuccess && nextVelocity.y >= 100f)
        {
            yield return new WaitForSeconds(1f);
        }
        anim.SetBool("isJump", true);
        PlayJumpSe();
        rb.velocity = nextVelocity;
        rb.useGravity = true;
        playerStatus = PLAYER_STATUS.JUMPING;
        // Peak speed and height restart so they measure the new jump, and the body is detached
        // from the trampoline.
        tempVelocity = Vector3.zero;
        tempHeight = 1f;
        transform.SetParent(null);
        t = 0f;

    }

    private void SetTempSpeed()
    {
        // Keeps only the largest absolute vertical speed; lower speeds never replace it.
        if (Mathf.Abs(rb.velocity.y) > Mathf.Abs(tempVelocity.y))
        {
            tempVelocity = new Vector3(0, Mathf.Abs(rb.velocity.y), 0);
        }
    }

    public virtual void Respawn()
    {
        // Puts the character above the trampoline at the start height in WAIT and clears every
        // per-run flag, counter and display.
        playerStatus = PLAYER_STATUS.WAIT;
        transform.position = new Vector3(trampoline.transform.position.x, startTransform.position.y, trampoline.transform.position.z);
        rb.useGravity = false;
        rb.velocity = Vector3.zero;
        nextVelocity = Vector3.zero;
        maxHeight = this.transform.position.y;
        tempHeight = this.transform.position.y;
        gageHeight = 1f;
        cb.RestratCamera(transform);
        cb.SetMenuCamera();
        t = 0f;
        jgc.SetJumpGage(0f);
        tempVelocity = Vector3.zero;
        canMovePivot = true;
        canSetObj = true;
        isFinished = false;
        canTransitionControl = true;
        tempPos = transform.position;
        isUFODestroy = false;
        medalNum = 0;
        downParticleObject.SetActive(false);
        ms.ResetMeasure();
        jgc.SetJumpTurn(gm.gameStatus);
    }

    /// <summary>
    /// Hands control to gravity in JUMPING; Jumping switches to FALLING once the body moves
    /// downward.
    /// </summary>
    public void StartMove()
    {
        playerStatus = PLAYER_STATUS.JUMPING;
        rb.useGravity = true;
    }

    /// <summary>
    /// Applies an impulse scaled by airControl and points the booster along (1, 5×f.y, f.z).
    /// ControlDelay then blocks further pushes for 0.1 s.
    /// </summary>
    public virtual void AddForce(Vector3 f)
    {
        if (playerControl == PLAYER_CONTROL.CAN)
        {
            rb.AddForce(f * airControl, ForceMode.Impulse);
            Vector3 dir = new Vector3(1f, f.y * 5f, f.z);
            boosterObj.transform.rotation = Quaternion.FromToRotation(Vector3.up, dir);
            boosterParticle.Play();
            StartCoroutine("ControlDelay");

        }
    }
    IEnumerator ControlDelay()
    {
        playerControl = PLAYER_CONTROL.CANNOT;
        yield return new WaitForSeconds(0.1f);
        playerControl = PLAYER_CONTROL.CAN;
    }
    /// <summary>
    /// While rising, the gauge shows power scaled by the remaining speed, e.g. power 0.8 at vy 30
    /// of 60 shows 0.4. It also re-arms the pivot and gage placement for the next descent.
    /// </summary>
    public void ReleaseGage()
    {
        if (playerStatus == PLAYER_STATUS.JUMPING)
        {
            jgc.SetJumpGage(power * rb.velocity.y / nextVelocity.y);
            canMovePivot = true;
            canSetObj = true;
        }
        else
        {

            // The third jump has no gauge decision, so its gauge UI is hidden while falling.
            if (gm.gameStatus == GameMaster.GAME_STATUS.THIRD_JUMP)
            {
                if (playerStatus == PLAYER_STATUS.FALLING)
                {
                    gm.GageUI.SetActive(false);
                    return;
                }
            }
            // On the first non-rising frame, targetHeight = 100/tempHeight, capped at 1, with
            // minimums of 0.5 (first jump) and 0.3 (second). At 400 high that gives 0.25, raised
            // to 0.3 in the second jump. The gage body is set at tempHeight/(1−targetHeight/2)
            // with the player's velocity.
            if (canSetObj)
            {
                jgc.SetJumpGage(0);
                targetHeight = 100f / tempHeight;
                if (targetHeight > 1) targetHeight = 1;
                if (gm.gameStatus == GameMaster.GAME_STATUS.FIRST_JUMP && targetHeight < 0.5f) targetHeight = 0.5f;
                if (gm.gameStatus == GameMaster.GAME_STATUS.SECOND_JUMP && targetHeight < 0.3f) targetHeight = 0.3f;
                jgc.SetDefPivot(targetHeight);
                gagePhysics.gameObject.transform.position = new Vector3(transform.position.x, tempHeight / (1f - targetHeight / 2f), transform.position.z);
                gagePhysics.velocity = rb.velocity;
                canSetObj = false;
            }


            // Uses the same scale as the placement, so pivotPoint starts at 1 and reaches 0 when
            // the gage body reaches y 0. Below zero it is held at 0 and charging begins.
            pivotPoint = gagePhysics.transform.position.y / (tempHeight / (1 - targetHeight / 2));
            if (pivotPoint < 0)
            {
                pivotPoint = 0; // ここで適当な値を返して、状態を変えちゃって強制的に使用させちゃう
                DecideGage();
            }
            // The main pivot stops moving once locked by a press, while the shadow pivot keeps
            // following.
            if (canMovePivot)
            {
                jgc.SetPivot(pivotPoint);
            }
            jgc.SetShadowPivot(pivotPoint);
        }
    }
    private void CheckGotMedal()
    {
        // No movement means no sweep and no pickup this frame.
        if (tempPos - transform.position == Vector3.zero) return;
        // Sweeps a 0.05-radius sphere along the path since tempPos, so fast motion cannot skip
        // past medals or UFOs.
        bool isHit = Physics.SphereCast(tempPos, 0.05f, transform.position - tempPos, out hit, Vector3.Distance(tempPos, transform.position), medalLayerMask);
        if (isHit)
        {
            // A medal is destroyed and counted with a particle burst.
            if (hit.transform.gameObject.tag == "Medal")
            {
                Destroy(hit.transform.gameObject);
                Debug.Log("GOT IT");
                medalNum++;
                coinGetParticle.Play();
            }
            if (hit.transform.gameObject.tag == "UFO")
            {
                hit.transform.gameObject.GetComponent<UFOBehavior>().playParticle();
                // A UFO stops the character at the hit point and flags isUFODestroy.
                transform.position = hit.point;
                rb.velocity = Vector3.zero;
                isUFODestroy = true;
            }
        }
        else
        {
            // tempPos advances only on a miss, so after a hit the next sweep starts from the same
            // earlier point.
            tempPos = transform.position;
        }
    }
    public void DefinePivotParam()
    {
        pivotParam = pivotPoint;
        canMovePivot = false;
    }
    /// <summary>
    /// Returns 1 when pivotParam is at the band centre (targetHeight/2), falling linearly to 0 at
    /// either edge. With targetHeight 0.3 and pivotParam 0.1 it gives 1−0.05/0.15 ≈ 0.67.
    /// </summary>
    public float checkTarget()
    {
        return Mathf.Clamp(1f - Mathf.Abs(targetHeight / 2f - pivotParam) / (targetHeight / 2f), 0f, 1f);
    }
    public void PlayJumpSe()
    {
        // Called after the status has advanced, so the big clip plays for the third launch.
        if (gm.gameStatus == GameMaster.GAME_STATUS.THIRD_JUMP)
        {
            audioSource.PlayOneShot(bigJumpClip);
        }
        else
        {
            audioSource.PlayOneShot(jumpClip);
        }
    }
    public void PlayUfoSe()
    {
        audioSource.PlayOneShot(ufoClip);
    }
    public void PlayFailSe()
    {
        audioSource.PlayOneShot(failClip);
    }

}
