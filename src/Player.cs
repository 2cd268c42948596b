/*
 * Runs a 2D player character from keyboard input each frame: Update calls movement, jump, dash,
 * melee and interaction in that order, then handles debug keys, skill buttons and the head swap,
 * and ends with the death check and HP bar easing. Each timed lockout is a bool flag set when an
 * action starts and cleared by a coroutine started by its string name, so renaming a coroutine
 * silently breaks its StartCoroutine call. selectSkill decides which pair of skills the
 * SkillA/SkillS buttons fire: 0 for fireball and potion, 1 for the lightning pair once unlocked.
 * The static nearObject, set by trigger callbacks, is what the Item button acts on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class Player : MonoBehaviour
{
    private GameManager gameManager;
    private SpriteRenderer mat;

    public GameObject DashTail;

    /// <summary>
    /// LightningSkillA raises this to 7 and Lightdoing puts it back to the literal 3.5, so a new
    /// default here must also be written there.
    /// </summary>
    public float maxSpeed = 3.5f;       // velocity 최대
    public float maxJump = 9f;          // 점프 최대
    public float maxDash = 7f;          // 대쉬 최대

    private float hAxis;
    /// <summary>
    /// Raised to 2 by LightningSkillA and reset to the literal 1 by Lightdoing.
    /// </summary>
    public float AttackDamge = 1f;      // 공격력
    /// <summary>
    /// Used as the divisor for the HP bar fill and as the cap for potion healing.
    /// </summary>
    private float maxHP = 100f;
    public float curHP = 100f;          // 플레이어 HP값
    public float SliceDamge = 8f;

    bool isground;
    bool doAttack = false;
    public Transform AttackPos;
    public Vector2 Attackbox;

    bool doDash = false;
    /// <summary>
    /// True from the start of a dash until 0.5 s later; while it is true TakePlayerDamage ignores
    /// every hit.
    /// </summary>
    bool DefDash;

    bool isDie;

    /// <summary>
    /// Static, so other scripts can read it without a reference; it is set true only by the Item
    /// button near "Chest Golden" and set false only by the P key.
    /// </summary>
    public static bool chestOpen = false;
    public static bool doChestText = false;

    private Animator anim;              // 플레이어 애니메이션
    private Rigidbody2D rigd;           // 플레이어 물리적 속성

    [SerializeField] private Transform pos;     // 바닥 감지 위치
    [SerializeField] private float checkRadius; // 바닥 감지 반지름
    [SerializeField] private LayerMask isLayer; // 바닥 레이어
    int jumpCnt;                        // 점프 가능 횟수

    /// <summary>
    /// Holds the last chest, head or gate trigger the player is inside; leaving any trigger with
    /// one of those tags sets it to null, even if another one is still overlapped.
    /// </summary>
    public static GameObject nearObject;               // 상호작용 오브젝트

    public Slider HPBar;
    public Text HPText;
    bool doTakeDamage;

    bool doASkill;
    bool doBSkill;
    public GameObject fireball;
    public GameObject Potion;                           // B스킬 5%회복

    /// <summary>
    /// 1 means only the fire pair is available; picking up "Skill Lightning" sets it to 2, which
    /// enables the Space head swap.
    /// </summary>
    public int AllSkill = 1;
    public GameObject Lightning;
    public GameObject LightningSlice;
    public Transform SlicePos;
    public Vector2 Slicebox;

    public int selectSkill;             // 현재 선택한 스킬
    /// <summary>
    /// Index 1 marks the lightning skill as owned, so the array needs at least two elements.
    /// </summary>
    public bool[] setSkill;

    /// <summary>
    /// HeadUI, SubHeadUI and HeadEffect are all indexed 0 for the fire head and 1 for the lightning
    /// head, so each needs at least two entries.
    /// </summary>
    public GameObject[] HeadUI;
    public GameObject[] SubHeadUI;
    public GameObject[] HeadEffect;
    bool doChangeHead;                  // 1회 체크

    void Start()
    {
        // mat is assigned only after this line, so Reset, which uses mat, can't run before Start.
        HPBar.value = curHP / maxHP;
        mat = GetComponent<SpriteRenderer>();

        rigd = GetComponent<Rigidbody2D>();                // 플레이어 물리적 속성
        anim = GetComponent<Animator>();                    // 플레이어 애니메이션 시작 
        jumpCnt = 2;                                    // 점프 2회 체크
    }

    void Update()
    {
        PlayerMove();           // 플레이어 이동
        PlayerJump();           // 플레이어 점프
        PlayerDash();           // 플레이어 대쉬
        playerAttack();         // 플레이어 공격
        PlayerItemSet();        // 플레이어 상호작용

        if (Input.GetKeyDown(KeyCode.P))
        {
            Debug.Log("상호작용 초기화");
            // Reset places the player at its own start point and restores camera, HP and skills;
            // the next line then overrides that position with (0, -1, -1).
            Reset();
            transform.position = new Vector3(0, -1, -1);
            chestOpen = false;                      // 오픈 초기화
        }

        // 씬 각 스크립트에서 초기화하는데 string으로 비교 관리가 너무 힘듬
        if (Input.GetKeyDown(KeyCode.Alpha0))
        {
            // Scenes are loaded by name, so these names must match scenes in the build.
            SceneManager.LoadScene("Tutorial");
        }
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            SceneManager.LoadScene("Lv1");
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            SceneManager.LoadScene("Lv2");
        }

        // Both variants are called on every press; each one checks selectSkill, so only the one
        // for the current head does anything.
        if (Input.GetButtonDown("SkillA"))
        {
            Debug.Log("SkillA");
            FireSkillA();
            LightningSkillA();
        }
        if (Input.GetButtonDown("SkillS"))
        {
            Debug.Log("SkillS");
            FireSkillS();
            LightningSkillS();
        }

        // doChangeHead blocks another swap until ChangeHead clears it 15 s later.
        if (Input.GetKeyDown(KeyCode.Space) && AllSkill == 2)
        {
            if (selectSkill == 0 && !doChangeHead)
            {
                // A Colltime_3 must be in the scene; FindObjectOfType returns null otherwise and
                // the init call throws.
                Colltime_3 cool = FindObjectOfType<Colltime_3>();
                cool.init(15.8f);
                cool.Execute();

                doChangeHead = true;
                HeadEffect[1].SetActive(true);
                HeadEffect[0].SetActive(false);
                HeadUI[1].SetActive(true);
                HeadUI[0].SetActive(false);
                SubHeadUI[1].SetActive(false);
                SubHeadUI[0].SetActive(true);
                selectSkill = 1;
                // Clearing both skill flags lets the new head's skills fire at once; the old
                // head's cooldown coroutines keep running and clear the flags again when they
                // finish.
                doASkill = false;
                doBSkill = false;

                StartCoroutine("ChangeHead");
            }
            else if (selectSkill == 1 && !doChangeHead)
            {
                Colltime_3 cool = FindObjectOfType<Colltime_3>();
                cool.init(15.8f);
                cool.Execute();

                doChangeHead = true;
                HeadEffect[1].SetActive(false);
                HeadEffect[0].SetActive(true);
                HeadUI[1].SetActive(false);
                HeadUI[0].SetActive(true);
                SubHeadUI[1].SetActive(true);
                SubHeadUI[0].SetActive(false);
                selectSkill = 0;
                doASkill = false;
                doBSkill = false;

                StartCoroutine("ChangeHead");
            }
        }

        PlayerDie();
        HandleHP();
    }

    // 이동

    #region 플레이어 이동 정보
    void PlayerMove()
    {
        hAxis = Input.GetAxisRaw("Horizontal");       // 좌우 화살표 계산

        Vector3 curPos = transform.position;            // 현재좌표
        // Movement writes the transform directly instead of setting velocity; for example hAxis 1,
        // maxSpeed 3.5 and deltaTime 0.02 move the player 0.07 units right.
        Vector3 nextPos = hAxis * maxSpeed * Time.deltaTime * new Vector3(1, 0, 0);
        transform.position = curPos + nextPos;

        if (transform.position != curPos) { anim.SetBool("isWalk", true); }
        else { anim.SetBool("isWalk", false); }


        // Facing is a 180° Y rotation; the fireball takes the player's rotation and flies along
        // transform.right, so this rotation also sets its direction.
        if (Input.GetAxis("Horizontal") > 0)
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
        }
        else if (Input.GetAxis("Horizontal") < 0)
        {
            transform.eulerAngles = new Vector3(0, 180, 0);
        }
    }
    #endregion 이동

    // 점프
    #region 플레이어 점프 정보
    void PlayerJump()
    {
        // 땅 감지 중심좌표, 반경, 레이어
        isground = Physics2D.OverlapCircle(pos.position, checkRadius, isLayer);

        // 바닥에서 점프
        if(isground && Input.GetButtonDown("Jump") && jumpCnt > 0)
        {
            // Setting the whole velocity also sets the horizontal speed to zero, including any
            // speed left from a dash.
            rigd.velocity = Vector2.up * maxJump;
        }
        // 2단 점프
        else if (!isground && Input.GetButtonDown("Jump") && jumpCnt > 0)
        {
            rigd.velocity = Vector2.up * maxJump;
            anim.SetBool("isJump", true);
        }

        // A jump is counted on release, not on press, and while grounded the count is reset to 2
        // every frame: jumping from the ground and releasing in the air leaves 1, the second
        // jump's release leaves 0, and further presses do nothing until landing.
        if (Input.GetButtonUp("Jump")) 
        {
            jumpCnt--;
        }
        if (isground)
        {
            jumpCnt = 2;
            anim.SetBool("isJump", false);
        }
    }
    #endregion 점프

    // 대쉬
    #region 플레이어 대쉬 정보
    void PlayerDash()
    {
        // A dash needs horizontal input held; its sign picks the direction, so no dash happens
        // while standing still.
        if (Input.GetButtonDown("Dash") && Input.GetAxis("Horizontal") > 0 && doDash == false)
        {
            // Gravity is turned off so the dash stays level; DashCool later sets it to 1.5, which
            // replaces whatever scale the Rigidbody2D started with.
            rigd.gravityScale = 0;

            DashTail.SetActive(true);
            DefDash = true;
            doDash = true;
            anim.SetTrigger("doDash");
            rigd.velocity = Vector2.right * maxDash;
            StartCoroutine("DashCool");
        }

        if (Input.GetButtonDown("Dash") && Input.GetAxis("Horizontal") < 0 && doDash == false)
        {
            rigd.gravityScale = 0;

            DashTail.SetActive(true);
            DefDash = true;
            doDash = true;
            anim.SetTrigger("doDash");
            rigd.velocity = Vector2.left * maxDash;
            StartCoroutine("DashCool");
        }
    }

    /// <summary>
    /// Timeline from dash start: gravity returns at 0.3 s, invulnerability and the tail effect end
    /// at 0.5 s, and a new dash is allowed at 1.0 s.
    /// </summary>
    IEnumerator DashCool()
    {
        yield return new WaitForSeconds(0.3f);

        rigd.gravityScale = 1.5f;

        yield return new WaitForSeconds(0.2f);

        DefDash = false;
        DashTail.SetActive(false);

        yield return new WaitForSeconds(0.5f);

        doDash = false;
    }
    #endregion 대쉬

    // 공격
    #region 플레이어 공격 정보
    void playerAttack()
    {
        if(Input.GetButtonDown("Attack") && doAttack == false)
        {
            doAttack = true;

            // Every collider tagged Enemy inside the unrotated box is damaged once, so an enemy
            // with two colliders in the box takes damage twice; each such object needs an Enemy
            // component.
            Collider2D[] col = Physics2D.OverlapBoxAll(AttackPos.position, Attackbox, 0);

            foreach(Collider2D collider in col)
            {
                if (collider.tag == "Enemy")
                {
                    collider.GetComponent<Enemy>().TakeDamage(AttackDamge);
                }

                Debug.Log(collider.tag);
            }


            anim.SetTrigger("doAttack");
            StartCoroutine("AttackCool");
        }
    }

    IEnumerator AttackCool()
    {
        yield return new WaitForSeconds(0.4f);

        doAttack = false;
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawWireCube(AttackPos.position, Attackbox);

        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(SlicePos.position, Slicebox);
    }
    #endregion 공격

    // 아이템 획득
    #region 플레이어 상호작용 정보
    void PlayerItemSet()
    {
        if (Input.GetButtonDown("Item"))
        {
            Debug.Log("상호작용");
            
            if (nearObject != null)
            {
                // The chest opens only if the GameManager on the "EventSystem" object reports
                // EnemyCount of at least 5.
                if (nearObject.name == "Chest Golden" && GameObject.Find("EventSystem").GetComponent<GameManager>().EnemyCount >= 5f)
                {
                    chestOpen = true;
                }


                // AllSkill < 2 makes the pickup work only once.
                if (nearObject.name == "Skill Lightning" && AllSkill < 2)
                {
                    AllSkill = 2;
                    setSkill[1] = true;
                    SubHeadUI[1].SetActive(true);
                    Destroy(nearObject.gameObject);
                }

                // Gate 0 needs nothing, Gate 1 needs EnemyCount of at least 3 and Gate 2 at least
                // 5; each starts the fade, then SceneLoadCool loads the scene 0.8 s later.
                if (nearObject.name == "Gate 0")
                {
                    Debug.Log("게이트 0번 입니다.");
                    GameObject.Find("FadeOut").GetComponent<FadeOut>().FadeIn();
                    StartCoroutine("SceneLoadCool");
                }
                else if (nearObject.name == "Gate 1" && GameObject.Find("EventSystem").GetComponent<GameManager>().EnemyCount >= 3f)
                {
                    Debug.Log("게이트 1번 입니다.");
                    GameObject.Find("FadeOut").GetComponent<FadeOut>().FadeIn();
                    StartCoroutine("SceneLoadCool");
                }
                else if (nearObject.name == "Gate 2" && GameObject.Find("EventSystem").GetComponent<GameManager>().EnemyCount >= 5f)
                {
                    Debug.Log("게이트 2번 입니다.");
                    GameObject.Find("FadeOut").GetComponent<FadeOut>().FadeIn();
                    StartCoroutine("SceneLoadCool");
                }
            }
        }
    }

    /// <summary>
    /// Stay rather than Enter reassigns nearObject on every physics step while overlapping, so
    /// after stepping out of one of two overlapping triggers the other one is picked up again.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "chest")
        {
            nearObject = collision.gameObject;
        }
        if (collision.tag == "Head")
        {
            nearObject = collision.gameObject;
        }

        if (collision.tag == "Gate")
        {
            nearObject = collision.gameObject;
            doChestText = true;
        }
        
        if (nearObject != null) Debug.Log(nearObject.name);
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "chest")
        {
            nearObject = null;
        }

        if (collision.tag == "Head")
        {
            nearObject = null;
        }

        if (collision.tag == "Gate")
        {
            nearObject = null;
            doChestText = false;
        }
    }

    IEnumerator SceneLoadCool()
    {
        // The gate is copied before the wait because leaving the trigger during the 0.8 s delay
        // sets nearObject to null.
        GameObject gate = nearObject;   // 떠나도 사용한 게이트로 이동
        yield return new WaitForSeconds(0.8f);

        // The player position and camera center and size are set before LoadScene, with values
        // chosen per gate.
        if (gate.name == "Gate 0")
        {
            transform.position = new Vector3(0, -1.5f, -1);
            GameObject.Find("Main Camera").GetComponent<CameraControl>().center = new Vector2(16.2f, -1f);
            GameObject.Find("Main Camera").GetComponent<CameraControl>().size = new Vector2(51, 16f);
            SceneManager.LoadScene("Tutorial");
        }
        if (gate.name == "Gate 1")
        {
            transform.position = new Vector3(0, -1.5f, -1);
            GameObject.Find("Main Camera").GetComponent<CameraControl>().center = new Vector2(23f, -9);
            GameObject.Find("Main Camera").GetComponent<CameraControl>().size = new Vector2(66, 35f);
            SceneManager.LoadScene("Lv1");
        }
        if (gate.name == "Gate 2")
        {
            transform.position = new Vector3(0, -1.5f, -1);
            GameObject.Find("Main Camera").GetComponent<CameraControl>().center = new Vector2(23f, -9);
            GameObject.Find("Main Camera").GetComponent<CameraControl>().size = new Vector2(66, 35f);
            SceneManager.LoadScene("Lv2");
        }
    }

    public void Reset()
    {
        transform.position = new Vector3(-7.5f, -1.5f, -1);

        GameObject.Find("Main Camera").GetComponent<CameraControl>().center = new Vector2(0f, -1);
        GameObject.Find("Main Camera").GetComponent<CameraControl>().size = new Vector2(28f, 18f);

        curHP = maxHP;
        // Undoes the red tint that PlayerDie applies.
        mat.color = Color.white;

        selectSkill = 0;
        AllSkill = 1;
        setSkill[1] = false;
        HeadUI[0].SetActive(true);
        HeadUI[1].SetActive(false);
        SubHeadUI[0].SetActive(false);
        SubHeadUI[1].SetActive(false);
    }
    #endregion 상호작용


    // A스킬 불 마법
    #region A스킬 정보
    void FireSkillA()
    {
        if(!doASkill && selectSkill == 0)
        {
            Colltime cool = FindObjectOfType<Colltime>();
            // The number given to init differs from the real 3 s lockout in fireCool.
            cool.init(2.85f);
            cool.Execute();

            doASkill = true;
            anim.SetTrigger("doSkillA");

            // Spawned 0.5 below the player with the player's rotation, so it flies the way the
            // player faces.
            Instantiate(fireball, 
                new Vector3(transform.position.x, transform.position.y - 0.5f, transform.position.z + 0.1f),
                transform.rotation);

            StartCoroutine("fire2nd");
            fireball.transform.LookAt(transform.position);
            StartCoroutine("fireCool");
        }
    }

    IEnumerator fireCool()
    {
        yield return new WaitForSeconds(3f);

        doASkill = false;
    }

    IEnumerator fire2nd()
    {
        yield return new WaitForSeconds(0.3f);
        // Uses the player's position at 0.3 s, not at cast time, so moving between shots moves the
        // second fireball.
        Instantiate(fireball,
                new Vector3(transform.position.x, transform.position.y - 0.5f, transform.position.z + 0.1f),
                transform.rotation);
    }

    void FireSkillS()
    {
        if (!doBSkill && selectSkill == 0)
        {
            Colltime_2 cool = FindObjectOfType<Colltime_2>();
            cool.init(9.85f);
            cool.Execute();

            doBSkill = true;
            Potion.SetActive(true);
            // Heals 5 but never above maxHP: 97 becomes 100, 90 becomes 95, and at full HP nothing
            // changes.
            if (curHP < maxHP)
            {
                if (curHP + 5f > maxHP)
                {
                    curHP = maxHP;
                }
                else
                {
                    curHP += 5f;
                }
            }
            StartCoroutine("PotionCool");
        }
    }
    /// <summary>
    /// The potion effect shows for 1 s and the skill is locked for 10 s in total.
    /// </summary>
    IEnumerator PotionCool()
    {
        yield return new WaitForSeconds(1f);
        Potion.SetActive(false);

        yield return new WaitForSeconds(9f);

        doBSkill = false;
    }
    // 공격력 올리고 마법공격하고
    void LightningSkillA()
    {
        // A 5 s buff of damage 2 and speed 7, with the skill locked for 15 s; it also starts
        // AttackCool, which clears doAttack 0.4 s later.
        if(!doASkill && selectSkill == 1)
        {
            Colltime cool = FindObjectOfType<Colltime>();
            cool.init(14.8f);
            cool.Execute();

            doASkill = true;
            Lightning.SetActive(true);
            AttackDamge = 2f;
            maxSpeed = 7f;
            StartCoroutine("AttackCool");
            StartCoroutine("Lightdoing");
        }
    }
    IEnumerator Lightdoing()
    {
        yield return new WaitForSeconds(5);
        Lightning.SetActive(false);
        // Restores fixed values rather than the values held before the buff.
        AttackDamge = 1;
        maxSpeed = 3.5f;
        yield return new WaitForSeconds(10f);
        doASkill = false;
    }
    // 범위 내 모두 공격
    void LightningSkillS()
    {
        // Deals SliceDamge once, at cast time, to each Enemy collider in Slicebox; the effect
        // shows for 0.7 s and the skill is locked for 5 s.
        if (!doBSkill && selectSkill == 1)
        {
            Colltime_2 cool = FindObjectOfType<Colltime_2>();
            cool.init(4.85f);
            cool.Execute();

            doBSkill = true;
            LightningSlice.SetActive(true);

            Collider2D[] col = Physics2D.OverlapBoxAll(SlicePos.position, Slicebox, 0);

            foreach (Collider2D collider in col)
            {
                if (collider.tag == "Enemy")
                {
                    collider.GetComponent<Enemy>().TakeDamage(SliceDamge);
                }

                Debug.Log(collider.tag);
            }


            anim.SetTrigger("doAttack");
            StartCoroutine("Lightslice");
        }
    }
    IEnumerator Lightslice()
    {
        yield return new WaitForSeconds(0.7f);
        LightningSlice.SetActive(false);
        yield return new WaitForSeconds(4.3f);
        doBSkill = false;
    }
    #endregion A스킬




    #region S스킬 정보

    IEnumerator ChangeHead()
    {
        yield return new WaitForSeconds(15f);
        doChangeHead = false;
    }
    #endregion S스킬

    private void HandleHP()
    {
        // Eases the bar toward the real ratio: at 60 fps t is about 0.167, so each frame closes
        // about a sixth of the remaining gap.
        HPBar.value = Mathf.Lerp(HPBar.value, (curHP / maxHP), Time.deltaTime * 10.0f);
        HPText.text = curHP.ToString() + " / 100";
    }

    public void TakePlayerDamage(float damage)
    {
        // Hits are ignored while dashing and for 1 s after a hit, through doTakeDamage and
        // DamageCool.
        if (!DefDash && !doTakeDamage)
        {
            curHP -= damage;
            doTakeDamage = true;
            StartCoroutine("DamageCool");

            // Knockback direction comes from the "Direction" float on the first object named
            // "Enemy", not from the caller; Vector2.left * -5 is (5, 0), so Direction 1 pushes the
            // player right and any other value pushes it left.
            if (GameObject.Find("Enemy").GetComponent<Enemy>().GetComponent<Animator>().GetFloat("Direction") == 1)
            {
                rigd.velocity = Vector2.left * -5f;
            }
            else
            {
                rigd.velocity = Vector2.left * 5f;
            }
        }
    }

    IEnumerator DamageCool()
    {
        yield return new WaitForSeconds(1f);
        doTakeDamage = false;
    }

    private void PlayerDie()
    {
        // isDie makes the death run once: red tint, fade, then GameOver after 1 s.
        if(!isDie && curHP <= 0)
        {
            isDie = true;
            mat.color = Color.red;
            StartCoroutine("DieCool");
        }
    }

    IEnumerator DieCool()
    {
        GameObject.Find("FadeOut").GetComponent<FadeOut>().FadeIn();

        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene("GameOver");
    }
}
