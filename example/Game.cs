// The player's side of the start: runs the commands of shared/design.md on the scene and tells what
// the screen shows. The tests drive the game through it too.
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Game
{
    public readonly Scene scene;

    /// <summary>
    /// Builds and loads the scene, then lets it open for a second.
    /// </summary>
    public Game(bool game2 = false)
    {
        scene = Scene.Build(game2);
        Engine.Load();
        Engine.Run(1);
    }

    public string Run(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
        switch (words[0])
        {
            case "click":
                Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == arg);
                if (!button || !button.interactable)
                    return "there is no button " + arg + " to press";
                button.onClick.Invoke();
                Engine.Frame();
                break;
            case "swipe":
                Vector2 start = new Vector2(540, 960);
                Vector2 way = arg == "up" ? Vector2.up : arg == "down" ? Vector2.down : arg == "left" ? Vector2.left : Vector2.right;
                Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = start } };
                Engine.Frame();
                Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = start + way * 200 } };
                Engine.Frame();
                break;
            case "shake":
                Input.acceleration = new Vector3(3, 3, 0);
                Engine.Frame();
                break;
            case "back":
                Input.keysDown.Add(KeyCode.Escape);
                Engine.Frame();
                break;
            case "type":
                if (!scene.nickname.gameObject.activeInHierarchy)
                    return "there is no field to type in";
                scene.nickname.text = arg;
                Engine.Frame();
                break;
            case "drag":
                // The scroll view moves the pages under the finger; the store snaps on letting go.
                if (!scene.store.gameObject.activeInHierarchy)
                    return "the hero store is not on screen";
                scene.store.OnDrag();
                scene.store.ScreensContainer.localPosition = new Vector3(-int.Parse(arg) * scene.store.pageSize + 100, 0, 0);
                scene.store.DragEnd();
                Engine.Run(0.5f);
                break;
            case "wait":
                Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                break;
            case "show":
                break;
            default:
                return "commands: click NAME, swipe up/down/left/right, shake, back, type TEXT, drag N, wait SECONDS, show";
        }
        return Screen();
    }

    /// <summary>
    /// The active texts, meters and buttons, then the hero, the map and the enemies walking in.
    /// </summary>
    public string Screen()
    {
        StringBuilder s = new StringBuilder("== screen ==\n");
        foreach (Text t in Object.FindObjectsOfType<Text>().Where(t => t.text != string.Empty))
            s.Append(t.gameObject.name + ": " + t.text + (t.color == Color.yellow ? " [yellow]" : "") + "\n");
        foreach (Slider m in Object.FindObjectsOfType<Slider>())
            s.Append(m.gameObject.name + ": " + m.value.ToString("0.0", CultureInfo.InvariantCulture) + "/" + m.maxValue + "\n");
        s.Append("buttons:" + string.Concat(Object.FindObjectsOfType<Button>().Select(b => " " + b.gameObject.name + (b.interactable ? "" : "(locked)"))) + "\n");
        s.Append("hero: " + GameObject.FindGameObjectWithTag("Player").GetComponent<SpriteRenderer>().sprite.name + "\n");
        s.Append("map: " + string.Join(" ", Object.FindObjectsOfType<Transform>().Where(t => t.tag == "Map").Select(t => t.gameObject.name.Replace("(Clone)", ""))) + "\n");
        s.Append("enemies:" + string.Concat(Enemies().Select(e => " " + e)));
        return s.ToString();
    }

    /// <summary>
    /// Each enemy still walking in, as the side it comes from and its distance from the middle.
    /// </summary>
    public string[] Enemies() =>
        Object.FindObjectsOfType<Transform>()
            .Where(t => t.tag == "Enemy" && t.GetComponent<Rigidbody2D>().velocity == Vector2.zero)
            .Select(t => t.position)
            .Select(p => (Mathf.Abs(p.y) > Mathf.Abs(p.x) ? (p.y > 0 ? "up" : "down") : (p.x > 0 ? "right" : "left")) + " " + System.Math.Max(Mathf.Abs(p.x), Mathf.Abs(p.y)).ToString("0.0", CultureInfo.InvariantCulture))
            .ToArray();
}
