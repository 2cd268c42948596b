/*
 * An enemy's health, home and attack timer, read by its Animator states. atkDelay counts down each
 * frame. TakeDamage lowers HP and shows a DamageText; at HP 0 or below the enemy dies once and adds
 * killCount to EnemyCount of the GameManager on EventSystem.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public float HP = 3f;
    public float Speed = 3f;
    public float atkCool = 2f;          // 공격 간격
    public float atkDelay;
    public bool isDie;

    public Vector2 home;                // 시작 위치
    public Transform player;

    public GameObject damageText;       // 데미지 표시 프리팹
    public float killCount = 1f;        // 죽으면 올라가는 킬 수

    private Animator anim;

    void Start()
    {
        anim = GetComponent<Animator>();
        home = transform.position;
        player = GameObject.Find("Player").transform;
    }

    void Update()
    {
        atkDelay -= Time.deltaTime;
    }

    // Direction 1 when the target lies to the right, -1 when to the left
    public void DirectionEnemy(float target, float own)
    {
        if (target > own) anim.SetFloat("Direction", 1);
        else if (target < own) anim.SetFloat("Direction", -1);
    }

    public void TakeDamage(float damage)
    {
        if (isDie) return;

        HP -= damage;
        GameObject text = Instantiate(damageText, transform.position, Quaternion.identity);
        text.GetComponent<DamageText>().damage = damage;

        if (HP <= 0)
        {
            isDie = true;
            GameObject.Find("EventSystem").GetComponent<GameManager>().EnemyCount += killCount;
        }
    }
}
