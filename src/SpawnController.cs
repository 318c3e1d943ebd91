using UnityEngine;

/// <summary>
/// Sends pooled enemies in from a random side, one every spawnInterval seconds, from Reset until the
/// round ends.
/// </summary>
public class SpawnController : MonoBehaviour
{
    public GameObject enemy;
    public GameObject bonusEnemy;
    public float spawnInterval = 1.5f;
    /// <summary>
    /// The enemies' pause between steps, and how far off the middle they start.
    /// </summary>
    public float enemySpeed = 0.5f;
    public float distance = 6f;

    bool spawning;
    bool bonusMap;
    float elapsed;

    void Update()
    {
        // Only Play starts spawning, so the tutorial's running game gets no enemies.
        if (!GameController.running)
        {
            spawning = false;
            return;
        }

        if (!spawning)
            return;

        elapsed += Time.deltaTime;
        if (elapsed >= spawnInterval)
        {
            elapsed = 0;
            Spawn();
        }
    }

    void Spawn()
    {
        GameObject e = CFX_SpawnSystem.GetNextObject(bonusMap ? bonusEnemy : enemy, true);
        int direction = Random.Range(0, 4);

        // Off screen on the side the enemy walks in from; see EnemyController.SetDirection.
        switch (direction)
        {
            case 0: e.transform.position = new Vector3(0, distance, 0); break;
            case 1: e.transform.position = new Vector3(distance, 0, 0); break;
            case 2: e.transform.position = new Vector3(0, -distance, 0); break;
            case 3: e.transform.position = new Vector3(-distance, 0, 0); break;
        }

        // SetDirection reads moveSpeed, and the speed comes first as the enemy expects.
        EnemyController ec = e.GetComponent<EnemyController>();
        ec.SetSpeed(enemySpeed);
        ec.SetDirection(direction);
    }

    public void Reset()
    {
        spawning = true;
        elapsed = 0;
    }

    public void SetBonusMap(bool bonus)
    {
        bonusMap = bonus;
    }
}
