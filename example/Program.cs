using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// The engine's part: loads scene 0, reads one command a line and prints what the screen shows.
Host host = new Host();
Console.Write(host.Screen());
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
    Console.Write(host.Run(line));
host.Run("quit");

/// <summary>
/// Passes the player's commands to the engine, runs the frames, and shows the screen as text.
/// </summary>
public class Host
{
    const string usage = "commands: tap NAME, tilt X Y, wait SECONDS, quit\n";

    public Host()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Time.timeScale = 1f;
        Input.acceleration = new Vector3();
        Engine.Load(0);
        Frames(1);
    }

    public string Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case "tap":
                    Tap(words[1]);
                    Frames(1);
                    break;
                case "tilt":
                    Input.acceleration = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0f);
                    Frames(1);
                    break;
                case "wait":
                    Frames((int)Math.Round(float.Parse(words[1]) * 60f));
                    break;
                case "quit":
                    Engine.Quit();
                    return "";
                default:
                    return usage;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
            return usage;
        }
        return Screen();
    }

    /// <summary>
    /// A tap on a disabled button does nothing, as in the engine.
    /// </summary>
    void Tap(string name)
    {
        Button button = Objects().Where(o => o.name == name).Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null);
        if (button != null && button.enabled)
            button.onClick.Invoke();
    }

    /// <summary>
    /// Runs the frames; a frame that loads a scene is followed by one more, so that the new scene
    /// has started when the screen is shown.
    /// </summary>
    static void Frames(int count)
    {
        bool loaded = false;
        for (int i = 0; i < count || loaded; i++)
            loaded = Engine.Frame();
    }

    static IEnumerable<GameObject> Objects()
    {
        return SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(Tree).Where(o => o.activeInHierarchy);
    }

    static IEnumerable<GameObject> Tree(GameObject go)
    {
        return new[] { go }.Concat(Enumerable.Range(0, go.transform.childCount).SelectMany(i => Tree(go.transform.GetChild(i).gameObject)));
    }

    /// <summary>
    /// A line for each active object that shows something: its text, image colour and sprite,
    /// loading bar, last animation triggered, sounds, light, particles, material and place.
    /// </summary>
    public string Screen()
    {
        StringBuilder screen = new StringBuilder("== " + SceneManager.GetActiveScene().name + " ==\n");
        foreach (GameObject go in Objects())
        {
            List<string> parts = new List<string>();
            foreach (Component component in go.GetComponents<Component>())
            {
                if (component is Text text && text.text != "")
                    parts.Add("\"" + text.text.Replace('\n', ' ') + "\"");
                else if (component is Image image && (image.sprite || image.color.ToString() != "(1.00, 1.00, 1.00, 1.00)"))
                    parts.Add("colour " + image.color + (image.sprite ? " sprite " + image.sprite.name : ""));
                else if (component is Button button)
                    parts.Add(button.enabled ? "button" : "button (disabled)");
                else if (component is Slider slider)
                    parts.Add("bar " + slider.value.ToString("0.00"));
                else if (component is Animator animator && animator.triggers.Count > 0)
                    parts.Add("anim " + animator.triggers.Last());
                else if (component is AudioSource source)
                    parts.Add(source.clip.name + (source.enabled ? " on" : " off") + (source.plays > 0 ? " played " + source.plays : ""));
                else if (component is Light light && light.enabled)
                    parts.Add("light " + light.intensity.ToString("0.00"));
                else if (component is ParticleSystem particles && particles.isPlaying)
                    parts.Add("particles " + particles.startColor);
                else if (component is Renderer renderer)
                    parts.Add(renderer.enabled ? "material " + renderer.material.name : "hidden");
                else if (component is Collider || component is Camera)
                {
                    float yaw = go.transform.rotation.eulerAngles.y;
                    parts.Add("at " + go.transform.position + (yaw != 0f ? " turned " + yaw.ToString("0") : ""));
                }
            }
            if (parts.Count > 0)
                screen.AppendLine(go.name + ": " + string.Join("; ", parts));
        }
        return screen.ToString();
    }
}
