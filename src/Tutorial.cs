using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Parent of the EnemyTutorial steps: begins them one at a time and shows the hint of the one
/// waiting to be punched.
/// </summary>
public class Tutorial : MonoBehaviour
{
    [System.Serializable]
    public class Step
    {
        public EnemyTutorial enemy;
        public int direction;
        public string hint;
    }

    public Step[] steps;
    public float speed = 0.2f;
    public Text hint;
    public GameObject menu;

    int current;

    /// <summary>
    /// The menu's Tutorial button. running lets the steps walk and the swipes reach the hero;
    /// SpawnController only spawns after Play.
    /// </summary>
    public void Open()
    {
        menu.SetActive(false);
        gameObject.SetActive(true);
        GameController.running = true;
        Next(-1);
    }

    public void ShowText()
    {
        hint.text = steps[current].hint;
        hint.gameObject.SetActive(true);
    }

    /// <summary>
    /// Begins the step after index; after the last, the menu is back. Killed steps destroy
    /// themselves, so opening the tutorial again closes it at once.
    /// </summary>
    public void Next(int index)
    {
        hint.gameObject.SetActive(false);
        current = index + 1;

        if (current < steps.Length && steps[current].enemy)
        {
            EnemyTutorial e = steps[current].enemy;
            e.begin = true;
            e.SetSpeed(speed);
            e.SetDirection(steps[current].direction);
            return;
        }

        GameController.running = false;
        gameObject.SetActive(false);
        menu.SetActive(true);
    }
}
