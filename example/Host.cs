// The start: does the host's part for the game's scripts. It loads the Menu scene, runs the frames and
// passes typed commands (clicks, keys, the joystick, sliders, waits) to the scripts, one a line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Printed once at start and again for any line no case accepts, such as a key that doesn't
    /// parse, a move with one number or no visible joystick, or a slide with no matching slider.
    /// </summary>
    const string Help = "commands: show | click NAME | key F|G | move X Y | slide NAME VALUE | wait SECONDS | quit";

    public static void Main()
    {
        bool quit = false;
        // A script calling Application.Quit raises quitting, which ends the loop before the next
        // line is read.
        Application.quitting += () => quit = true;
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        // LoadScene only marks Menu as next; this one frame builds it at its end and sends Awake
        // and OnEnable, while Start waits for a later frame.
        Engine.Run(Engine.frame);
        Console.WriteLine(Help);
        string line;
        while (!quit && (line = Console.ReadLine()) != null && line.Trim() != "quit") Do(line);
    }

    /// <summary>Carries out one command; what it changes takes effect within the frame it runs.</summary>
    public static void Do(string line)
    {
        var words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        // The last space parts a name from a value: "Volume 0.3" gives 6, so the name is "Volume"
        // and the value " 0.3"; with no space it is -1, and move and slide fall to the default.
        int space = argument.LastIndexOf(' ');
        switch (words[0])
        {
            case "show":
                Console.WriteLine("scene " + Engine.scene + ", time scale " + Time.timeScale);
                foreach (var root in Engine.objects.Where(g => g.transform.parent == null)) Show(root, 0);
                return;
            case "click":
                // Of several active buttons with one name, the one made first wins.
                var button = Engine.objects.FirstOrDefault(g => g.name == argument && g.activeInHierarchy && g.GetComponent<Button>() != null);
                if (button == null) Console.WriteLine("There is no button \"" + argument + "\" on the screen.");
                else if (Enumerable.Range(0, button.transform.childCount).Any(i => button.transform.GetChild(i).gameObject is { name: "Lock", activeSelf: true }))
                    Console.WriteLine("\"" + argument + "\" is locked.");
                else button.GetComponent<Button>().onClick.Invoke();
                // Click and key run one frame below so the press is handled; move and slide return
                // and take effect in the frames of a later click, key or wait.
                break;
            case "key" when Enum.TryParse(argument, out KeyCode key):
                Input.Press(key);
                break;
            case "move" when GameObject.Find("Joystick") is GameObject stick && space > 0:
                // Clamped to -1..1, so "move 2 0" sets xVal to 1.
                stick.GetComponent<InvectorJoystick>().xVal = Math.Clamp(float.Parse(argument[..space]), -1, 1);
                stick.GetComponent<InvectorJoystick>().yVal = Math.Clamp(float.Parse(argument[space..]), -1, 1);
                return;
            case "slide" when space > 0 && GameObject.Find(argument[..space]) is GameObject slider && slider.GetComponent<Slider>() != null:
                slider.GetComponent<Slider>().value = float.Parse(argument[space..]);
                return;
            case "wait":
                // Runs round(seconds / 0.02) frames, so "wait 1" runs 50; with timeScale 0 they
                // still run, but game time doesn't advance.
                Engine.Run(float.Parse(argument));
                return;
            default:
                Console.WriteLine(Help);
                return;
        }
        Engine.Run(Engine.frame);
    }

    static void Show(GameObject g, int depth)
    {
        if (!g.activeSelf) return;
        var line = new string(' ', 2 * depth) + g.name;
        if (g.GetComponent<Text>() is Text text) line += ": \"" + text.text + "\"";
        if (g.GetComponent<Slider>() is Slider slider) line += " = " + slider.value;
        if (g.GetComponent<Image>() is Image image) line += " " + image.fillAmount.ToString("0.##");
        if (g.GetComponent<EnemyHealthHandler>() is EnemyHealthHandler enemy) line += ", health " + enemy.currentHealth;
        var parent = g.transform.parent;
        // Only the topmost collider in a chain gets a position, so the player's hand and foot
        // areas under its capsule print none; y is left out.
        if (g.GetComponent<Collider>() != null && (parent == null || parent.GetComponent<Collider>() == null))
            line += " at (" + g.transform.position.x.ToString("0.#") + ", " + g.transform.position.z.ToString("0.#") + ")";
        Console.WriteLine(line);
        for (int i = 0; i < g.transform.childCount; i++) Show(g.transform.GetChild(i).gameObject, depth + 1);
    }
}
