using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The hero in the middle of the screen. An attack punches the nearest walking enemy within reach
/// on that side; the first enemy to reach the hero ends the round.
/// </summary>
public class PlayerController : MonoBehaviour
{
    private const string kHero = "current_hero";

    public bool hasSpecial;
    public GameObject furyAlert;
    /// <summary>
    /// Distances from the middle: how far an attack reaches, and where the screen's edge is for the fury.
    /// </summary>
    public float reach = 3f;
    public float screenSize = 5f;
    /// <summary>
    /// One look per hero, in the order of Items.heroes.
    /// </summary>
    public Sprite[] heroLooks;

    Animator anim;
    Rigidbody2D body;
    SpriteRenderer look;
    LevelController lc;
    MyAnalytics anal;
    Vector3 startPos;
    int deathCount;
    int currentHero;
    bool dead;
    float roundStart;

    void Awake()
    {
        anim = GetComponent<Animator>();
        body = GetComponent<Rigidbody2D>();
        look = GetComponent<SpriteRenderer>();
        GameObject managers = GameObject.FindGameObjectWithTag("Managers");
        lc = managers.GetComponent<LevelController>();
        anal = managers.GetComponent<MyAnalytics>();
        startPos = transform.position;

        currentHero = int.Parse(SecurePlayerPrefs.GetString(kHero, "0", Items.KEY));
        look.sprite = heroLooks[currentHero];
    }

    public void AttackUp()
    {
        Attack("AttackUp", Vector2.up);
    }

    public void AttackDown()
    {
        Attack("AttackDown", Vector2.down);
    }

    public void AttackLeft()
    {
        Attack("AttackLeft", Vector2.left);
    }

    public void AttackRight()
    {
        Attack("AttackRight", Vector2.right);
    }

    void Attack(string trigger, Vector2 side)
    {
        anim.SetTrigger(trigger);

        MonoBehaviour target = null;
        float nearest = reach;
        foreach (MonoBehaviour enemy in Walking())
        {
            // Measured from the middle, where the enemies walk to, even while the hero is flung.
            Vector2 offset = enemy.transform.position - startPos;
            float along = Vector2.Dot(offset, side);
            if (along > 0 && along <= nearest && (offset - side * along).magnitude < 0.5f)
            {
                target = enemy;
                nearest = along;
            }
        }

        if (target)
            Kill(target);
    }

    /// <summary>
    /// Enemies still walking in: a dying one is flung by its Rigidbody2D until it resets.
    /// </summary>
    IEnumerable<MonoBehaviour> Walking()
    {
        MonoBehaviour[] enemies = FindObjectsOfType<EnemyController>();
        foreach (MonoBehaviour e in enemies.Concat(FindObjectsOfType<EnemyTutorial>()))
            if (e.GetComponent<Rigidbody2D>().velocity == Vector2.zero)
                yield return e;
    }

    void Kill(MonoBehaviour enemy)
    {
        EnemyController ec = enemy as EnemyController;
        if (ec)
        {
            ec.Die();
            lc.Killed(ec.value);
        }
        else
        {
            ((EnemyTutorial)enemy).Die();
        }
    }

    /// <summary>
    /// The fury: every enemy on screen dies. The special is spent first, so a level up from these
    /// kills grants a new one.
    /// </summary>
    public void SpecialAttack()
    {
        hasSpecial = false;
        furyAlert.SetActive(false);
        GetComponent<Shaker>().Shake();

        foreach (MonoBehaviour enemy in Walking())
        {
            Vector3 offset = enemy.transform.position - startPos;
            if (enemy is EnemyController && Mathf.Abs(offset.x) < screenSize && Mathf.Abs(offset.y) < screenSize)
                Kill(enemy);
        }
    }

    /// <summary>
    /// Several enemies can reach the hero together; only the first ends the round.
    /// </summary>
    public void Die(int amount, Vector2 knockback)
    {
        if (dead)
            return;
        dead = true;

        lc.Damaged(amount);
        body.velocity = knockback;
        FindObjectOfType<CameraShake>().Shake();
        deathCount++;
        anal.LogDuration(Time.time - roundStart);
        GameController.instance.GameOver(true);
    }

    public int GetDeathCount()
    {
        return deathCount;
    }

    /// <summary>
    /// A new round: back in the middle, still, with no special.
    /// </summary>
    public void Reset()
    {
        transform.position = startPos;
        body.velocity = Vector2.zero;
        hasSpecial = false;
        furyAlert.SetActive(false);
        dead = false;
        roundStart = Time.time;
    }

    public int GetCurrentHero()
    {
        return currentHero;
    }

    public void SetHero(int hero)
    {
        currentHero = hero;
        SecurePlayerPrefs.SetString(kHero, hero.ToString(), Items.KEY);
        look.sprite = heroLooks[hero];
    }
}
