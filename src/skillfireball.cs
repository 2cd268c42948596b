/*
 * Moves a fireball along its right axis at speed and removes it after 1 s; each frame it checks a
 * box around itself, and on the first Enemy or Ground collider found it spawns Boom at z = -1,
 * damages the enemy if there is one, and destroys itself.
 */
using UnityEngine;

public class skillfireball : MonoBehaviour
{
    public float speed = 10;            // 불공 속도
    public float fireDamage;            // 불공 공격력
    public Vector2 Attackbox;
    public GameObject Boom;

    Rigidbody2D rigdBall;

    void Start()
    {
        rigdBall = GetComponent<Rigidbody2D>();
        // transform.right follows the spawn rotation, so a player turned 180° on Y sends the
        // fireball toward negative x.
        rigdBall.velocity = transform.right * speed;

        Destroy(gameObject, 1f);
    }

    void Update()
    {
        // Box overlap is checked every frame instead of using collision callbacks.
        Collider2D[] col = Physics2D.OverlapBoxAll(transform.position, Attackbox, 0);

        foreach (Collider2D collider in col)
        {
            if(collider.tag == "Enemy")
            {
                collider.GetComponent<Enemy>().TakeDamage(fireDamage);
                Instantiate(Boom, new Vector3(transform.position.x, transform.position.y, -1),
                transform.rotation);
                Destroy(gameObject, 0);
                // Returning after the first hit damages only one enemy, even when the box holds
                // several.
                return;
            }
            if (collider.tag == "Ground")
            {
                Instantiate(Boom, new Vector3(transform.position.x, transform.position.y, -1),
                transform.rotation);
                Destroy(gameObject, 0);
                return;
            }
            Debug.Log(collider.tag);
        }
    }
}
