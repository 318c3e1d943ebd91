/*
 * Tutorial version of the enemy. It moves in the same timed one-unit steps, but only once begin is
 * set, and it stops after 30 frames of movement. On Die it asks the parent Tutorial for the next
 * step and destroys itself instead of being reused.
 */
using UnityEngine;

public class EnemyTutorial : MonoBehaviour
{
    Animator anim;

    public int value = 1;
    public float moveSpeed = 0.1f;
    public AudioClip deathSound;
    public int index;
    public AudioClip[] hitSound;
    public GameObject deathEffect;

    int direction;
    public bool begin;
    float speed;
    float elapsed;

    float moved;

    bool move;

    Vector3 moveTransform;
    Vector2 deathDir;
    /// <summary>
    /// Counts Move calls, that is frames of movement rather than whole steps; at moveSpeed 0.1 the
    /// cap of 30 is about three units.
    /// </summary>
    int moveLimit;

    void Awake()
    {
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        if (!GameController.running)
            return;

        elapsed += Time.deltaTime;
        if (elapsed > speed)
        {
            elapsed = 0;
            move = true;
        }

        // moveLimit stops at 30, so from then on the else branch calls ShowText on every frame
        // while the game is running.
        if (begin && move && moveLimit < 30)
        {
            moveLimit++;
            Move();
        }
        else if (moveLimit >= 30)
        {
            gameObject.GetComponentInParent<Tutorial>().ShowText();
        }
    }

    void Move()
    {
        transform.position += moveTransform;
        moved += moveSpeed;

        if (moved >= 1)
        {
            move = false;
            moved = 0;
        }
    }

    /// <summary>
    /// Runs 0.5 s after Die through Invoke; Next gets this enemy's index before the object is
    /// destroyed.
    /// </summary>
    void Reset()
    {
        // next step
        gameObject.GetComponentInParent<Tutorial>().Next(index);
        // destroy current
        GameObject.Destroy(gameObject);
    }

    public void Die()
    {
        int r = Random.Range(5, 10);
        AudioSource.PlayClipAtPoint(hitSound[Random.Range(0, hitSound.Length)], GameController.SOUND);
        AudioSource.PlayClipAtPoint(deathSound, GameController.SOUND);
        // Same death motion as the normal enemy, but with no score, coin or effect.
        GetComponent<Rigidbody2D>().velocity = deathDir;
        transform.localScale = new Vector3(r, r, 0);
        transform.rotation = Quaternion.Euler(0, 0, Random.Range(1, 360));
        Invoke("Reset", 0.5f);
    }

    public void SetSpeed(float speed)
    {
        this.speed = speed;
    }

    public void SetDirection(int direction)
    {
        this.direction = direction;

        switch (direction)
        {
            case 0:
                moveTransform = new Vector3(0, -moveSpeed, 0);
                deathDir = new Vector2(Random.Range(-5, 5), 10);
                if (anim)
                    anim.SetTrigger("Down"); break;
            case 1:
                moveTransform = new Vector3(-moveSpeed, 0, 0);
                deathDir = new Vector2(10, Random.Range(-5, 5));
                anim.SetTrigger("Left"); break;
            case 2:
                moveTransform = new Vector3(0, moveSpeed, 0);
                deathDir = new Vector2(Random.Range(-5, 5), -10);
                anim.SetTrigger("Up"); break;
            case 3:
                moveTransform = new Vector3(moveSpeed, 0, 0);
                deathDir = new Vector2(-10, Random.Range(-5, 5));
                anim.SetTrigger("Right"); break;
        }
    }
}
