/*
 * Runs the level meter. While the game runs it drains dropAmount every dropInterval seconds,
 * damage drains it further and kills fill it. When a kill fills it to the slider's maximum, it
 * wraps to zero, the level goes up, a new map loads and the player gets a special.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelController : MonoBehaviour
{
    public Slider level;
    public GameObject levelObj;
    public float dropInterval = 0.5f;
    public float dropAmount = 0.5f;
    public float damageDropAmount = 2.0f;
    public float killAmount = 1.0f;
    int lvl = 1;
    float lastDrop;
    float currentMeter;
    float maxValue;
    float startValue;
    Text levelText;
    Tweening levelTween;
    Vector3 lvlStart;
    Vector3 lvlCenter;
    PlayerController pc;
    SpawnController sc;

    void Awake()
    {
        // Remembers the slider's starting value for Reset.
        startValue = currentMeter = level.value;
        maxValue = level.maxValue;
        levelText = levelObj.GetComponent<Text>();
        levelTween = levelObj.GetComponent<Tweening>();
        lvlStart = levelObj.transform.position;
        lvlCenter = new Vector3(0, 80, 0);
        sc = GameObject.FindGameObjectWithTag("Managers").GetComponent<SpawnController>();
    }

    void Update()
    {
        if (!GameController.running)
            return;

        lastDrop -= Time.deltaTime;

        // Reset sets lastDrop to 0, so the first running frame drains at once.
        if (lastDrop <= 0)
        {
            Drop(dropAmount);
            lastDrop = dropInterval;
        }
    }

    void Drop(float amount)
    {
        currentMeter -= amount;

        if (currentMeter <= 0)
            currentMeter = 0;

        level.value = currentMeter;
    }

    void Add(float amount)
    {
        currentMeter += amount;

        // Overflow is not carried over: with a max of 10 and a meter of 9.5, a kill of 1 gives
        // 10.5, which resets to 0 and raises the level.
        if (currentMeter >= maxValue)
        {
            currentMeter = 0;
            lvl++;
            ShowLevel();
            GameController.instance.test();

            Special();
        }

        level.value = currentMeter;
    }

    void Special()
    {
        // return a special feature for player
        if (!pc)
            pc = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();

        pc.hasSpecial = true;
        pc.furyAlert.SetActive(true);
    }

    void ShowLevel()
    {
        // show text of level up
        levelText.text = "Level " + lvl;
        levelTween.StartTween(levelObj, lvlStart, lvlCenter, true);
    }

    public void Damaged(float amount)
    {
        // Zero or negative amounts fall back to the inspector default.
        if (amount <= 0)
            amount = damageDropAmount;

        Drop(amount);
    }

    public void Killed(float amount)
    {
        if (amount <= 0)
            amount = killAmount;

        Add(amount);
    }

    public void Reset()
    {
        lvl = 1;
        lastDrop = 0;
        // The slider itself is only refreshed by the next Drop or Add.
        currentMeter = startValue;
    }
}
