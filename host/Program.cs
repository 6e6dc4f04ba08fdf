/*
 * Drives the game from standard input as a scripted player. Main fixes the culture, registers the
 * code-built scenes and loads "Splash", then feeds each input line to Command until input ends or
 * the game quits. Command splits a line into a verb and one argument and turns it into simulated
 * input: a mouse flag, a key, a button click, or a trigger or collision message sent straight to
 * the scripts. Most verbs then advance exactly one Engine.Frame, "wait" advances several and
 * "show" advances none. Show prints a text snapshot of what is visible, using Find and Hidden to
 * filter Engine.Objects by active state and scale.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: loads "Splash", runs frames and takes the player's touches as typed
/// commands, one a line.
/// </summary>
public static class Host
{
    public static void Main()
    {
        Start();
        string line;
        // The loop ends when ReadLine returns null at end of input or when Command reports that
        // the game is quitting; the body is empty because Command does all the work.
        while ((line = Console.ReadLine()) != null && Command(line))
        {
        }
        // Quit is called here only when input ran out first, so a game that already quit through
        // "quit" or its own code is not quit twice.
        if (!Application.isQuitting)
        {
            Application.Quit();
        }
    }

    public static void Start()
    {
        // With the invariant culture, float.Parse in "wait" and the number and colour formatting
        // in Show always use '.' as the decimal point, whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Engine.LoadScene("Splash");
    }

    /// <summary>
    /// Runs one command; false once the game has quit.
    /// </summary>
    public static bool Command(string line)
    {
        // A count of 2 keeps everything after the first space as a single argument, so "click Skin
        // 3" gives arg "Skin 3"; an empty line gives the verb "", which falls to the usage
        // message.
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "wait":
                // The frame count is the seconds divided by the frame time, rounded; if deltaTime
                // were 0.02, "wait 1" would run 50 frames and "wait 0.01" would round 0.5 to 0. A
                // missing or non-numeric argument makes float.Parse throw, and nothing here
                // catches it.
                for (int i = 0; i < Math.Round(float.Parse(arg) / Time.deltaTime) && !Application.isQuitting; i++)
                {
                    Engine.Frame();
                }
                break;
            case "tap":
                // The flag only lasts one frame, because Engine.Frame clears Input after
                // LateUpdate.
                Input.MouseButton0 = true;
                Engine.Frame();
                break;
            case "key":
                // Enum.Parse is case-sensitive and throws on a name that KeyCode does not define.
                Input.Keys.Add(Enum.Parse<KeyCode>(arg));
                Engine.Frame();
                break;
            case "click":
                // Find only sees active objects, so a hidden button counts as absent; an inactive
                // or non-interactable button prints the message, and a frame runs either way.
                Button button = Find(arg)?.GetComponent<Button>();
                if (button != null && button.interactable)
                {
                    // onClick is called directly and may be null, since some buttons are built
                    // with no action.
                    button.onClick?.Invoke();
                }
                else
                {
                    Console.WriteLine("no button " + arg + " to press");
                }
                Engine.Frame();
                break;
            case "enter":
                // Picks the first active goal trigger on the hoop that GameManager currently
                // targets, the up trigger when the argument is "up" and the down trigger for any
                // other argument; with no GameManager, as in the Home scene, nothing is found.
                GameObject trigger = GameManager.instance == null ? null : Engine.Objects.FirstOrDefault(o => o.activeInHierarchy
                    && o.GetComponent<DetectGoal>() is DetectGoal goal && goal.PillerObj == GameManager.instance.CurrentPiller && goal.isUpTrigger == (arg == "up"));
                // A trigger whose collider is disabled receives nothing, but the frame still runs.
                if (trigger != null && trigger.GetComponent<Collider>().enabled)
                {
                    // The ball's collider is passed as the argument, as a physics trigger would
                    // report the object that entered it.
                    Engine.SendToObject(trigger, "OnTriggerEnter", Find("Ball3D").GetComponent<Collider>());
                }
                Engine.Frame();
                break;
            case "hit":
                GameObject ball = Find("Ball3D");
                GameObject other = Find(arg);
                if (ball != null && other != null)
                {
                    // Each side gets OnCollisionEnter with a Collision naming the other's
                    // collider, mirroring the pair of callbacks a real contact raises; nothing is
                    // sent if either object is missing or inactive.
                    Engine.SendToObject(other, "OnCollisionEnter", new Collision { collider = ball.GetComponent<Collider>() });
                    Engine.SendToObject(ball, "OnCollisionEnter", new Collision { collider = other.GetComponent<Collider>() });
                }
                Engine.Frame();
                break;
            case "show":
                Show();
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.WriteLine("commands: wait SECONDS, tap, key Escape|Space, click NAME, enter up|down, hit NAME, show, quit");
                break;
        }
        // The result feeds Main's loop, so any command that makes the game quit, not only "quit",
        // ends the input loop.
        return !Application.isQuitting;
    }

    static GameObject Find(string name)
    {
        // Inactive objects with the same name are skipped, so a name reused by hidden objects
        // still finds the visible one.
        return Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    /// <summary>
    /// Prints a line for each active object that shows something. An object scaled to zero on x or
    /// y, or under such a parent, shows nothing.
    /// </summary>
    static void Show()
    {
        Console.WriteLine("scene: " + SceneManager.current);
        foreach (GameObject obj in Engine.Objects.Where(o => o.activeInHierarchy && !Hidden(o.transform)))
        {
            List<string> parts = new List<string>();
            // Text wins over TextMesh when an object has both, and newlines are flattened so that
            // each object stays on one output line.
            string text = obj.GetComponent<Text>()?.text ?? obj.GetComponent<TextMesh>()?.text;
            if (!string.IsNullOrEmpty(text))
            {
                parts.Add(text.Replace("\n", " "));
            }
            Image image = obj.GetComponent<Image>();
            if (image != null && image.sprite != null)
            {
                // Fill is printed only when it is not 1, with at most two decimals, so 0.456
                // prints as 0.46; colours are compared by their printed form, so two colours that
                // print alike count as equal.
                parts.Add("sprite " + image.sprite.name + (image.fillAmount != 1 ? $" fill {image.fillAmount:0.##}" : "")
                    + (image.color.ToString() != Color.white.ToString() ? " color " + image.color : ""));
            }
            SpriteRenderer sprite = obj.GetComponent<SpriteRenderer>();
            if (sprite != null)
            {
                parts.Add("sprite " + sprite.sprite?.name + " at " + obj.transform.position + (obj.transform.localScale != Vector3.one ? $" scale {obj.transform.localScale.x:0.##}" : ""));
            }
            // A renderer's material is preferred over an Image's material.
            Material material = obj.GetComponent<Renderer>()?.material ?? image?.material;
            if (material != null && material.color.ToString() != Color.white.ToString())
            {
                parts.Add("material " + material.color);
            }
            // The pattern only matches when a Cloth is present, and only a non-zero x acceleration
            // counts as swinging.
            if (obj.GetComponent<Cloth>()?.externalAcceleration.x is float swing && swing != 0)
            {
                parts.Add("net swinging");
            }
            ParticleSystem particles = obj.GetComponent<ParticleSystem>();
            if (particles != null && particles.isPlaying)
            {
                parts.Add("particles");
            }
            Button button = obj.GetComponent<Button>();
            if (button != null)
            {
                parts.Add(button.interactable ? "button" : "button not interactable");
            }
            // Objects with nothing to report are left out of the listing.
            if (parts.Count > 0)
            {
                Console.WriteLine(obj.name + ": " + string.Join(", ", parts));
            }
        }
    }

    static bool Hidden(Transform t)
    {
        // Walks up through the parents; reaching past the root returns false, so only a zero x or
        // y scale on the object or an ancestor hides it.
        return t != null && (t.localScale.x == 0 || t.localScale.y == 0 || Hidden(t.parent));
    }
}
