/*
 * Drives a reusable enemy that steps across the grid and kills the player if it lingers on the
 * target zone. The spawner must call SetDirection and SetSpeed before the enemy moves; Update then
 * starts a one-unit step every speed seconds. Reset hides the enemy and clears its state, both
 * when the game stops and half a second after Die.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    Animator anim;
    PlayerController pc;

    public int value = 1;
    public float moveSpeed = 0.1f;
    public AudioClip deathSound;
    public bool bonus;
    public AudioClip[] hitSound;
    public GameObject deathEffect;

    /// <summary>
    /// 0 moves down, 1 left, 2 up and 3 right, as set up in SetDirection.
    /// </summary>
    int direction;
    float speed;
    float elapsed;

    float moved;

    bool move;

    Vector3 moveTransform;
    Vector2 deathDir;

    float stayed;

    void Awake()
    {
        anim = GetComponent<Animator>();
        pc = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
    }

    void Update()
    {
        if (!GameController.running)
        {
            Reset();
            return;
        }

        elapsed += Time.deltaTime;
        // With speed 0.8 the enemy waits about 0.8 s, then Move runs every frame until the step
        // finishes.
        if (elapsed > speed)
        {
            elapsed = 0;
            move = true;
        }

        if (move)
            Move();
    }

    void Move()
    {
        transform.position += moveTransform;
        moved += moveSpeed;

        // moved sums moveSpeed each frame, so with 0.1 a step takes about ten frames and covers
        // one unit.
        if (moved >= 1)
        {
            move = false;
            moved = 0;
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "GGCheck")
        {
            // stayed is not cleared when contact ends, only by Reset, so overlap time keeps adding
            // up until it passes 0.02 s.
            stayed += Time.deltaTime;
            if (stayed > 0.02f)
            {
                AudioSource.PlayClipAtPoint(hitSound[0], GameController.SOUND);
                Reset();
                // A bonus enemy that reaches the zone just vanishes without hurting the player.
                if (bonus)
                    return;

                switch (direction)
                {
                    // The push follows the enemy's own travel; for example a downward-moving enemy
                    // (0) throws the player toward y -10. The int overload of Random.Range gives
                    // -5 to 4.
                    case 0: pc.Die(1, new Vector2(Random.Range(-5, 5), -10)); break;
                    case 1: pc.Die(1, new Vector2(-10, Random.Range(-5, 5))); break;
                    case 2: pc.Die(1, new Vector2(Random.Range(-5, 5), 10)); break;
                    case 3: pc.Die(1, new Vector2(10, Random.Range(-5, 5))); break;
                }
            }
        }
    }

    void Reset()
    {
        // Deactivating stops Update, so the Reset call from Update runs once per enemy after the
        // game stops.
        gameObject.SetActive(false);

        elapsed = 0;
        stayed = 0;
        move = false;
        moved = 0;

        transform.localScale = new Vector3(4.5f, 4.5f, 0);
        GetComponent<Rigidbody2D>().velocity = new Vector3(0, 0, 0);
        transform.rotation = Quaternion.Euler(0, 0, 0);
    }

    public void Die()
    {
        ScoreManager.instance.AddScore();
        
        GameObject d = CFX_SpawnSystem.GetNextObject(deathEffect, true);

        // Puts the effect one unit from the origin on the side the enemy came from; direction 0
        // moves down, so it lands at (0, 1).
        switch (direction)
        {
            case 0: d.transform.position = new Vector3(0, 1, 0); break;
            case 1: d.transform.position = new Vector3(1, 0, 0); break;
            case 2: d.transform.position = new Vector3(0, -1, 0); break;
            case 3: d.transform.position = new Vector3(-1, 0, 0); break;
        }

        // Int Range, so the corpse is scaled to 5 to 9 and turned 1 to 359 degrees.
        int r = Random.Range(5, 10);
        AudioSource.PlayClipAtPoint(hitSound[Random.Range(0, hitSound.Length)], GameController.SOUND);
        AudioSource.PlayClipAtPoint(deathSound, GameController.SOUND);
        if (bonus)
            ScoreManager.instance.AddCoin(1);
		GetComponent<Rigidbody2D>().velocity = deathDir;
        transform.localScale = new Vector3(r, r, 0);
        transform.rotation = Quaternion.Euler(0, 0, Random.Range(1, 360));
        // The body flies along deathDir for half a second, then Reset hides it and restores scale
        // 4.5, zero velocity and no rotation.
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
                // deathDir points against the travel direction, so a hit enemy flies back the way
                // it came.
                deathDir = new Vector2(Random.Range(-5, 5), 10);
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
