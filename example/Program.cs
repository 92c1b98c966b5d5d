// The host's part: starts TestScene1, turns typed commands into input and frames, and shows the
// screen as text after each one. Debug.Log and print go to standard error.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Play
{
    /// <summary>
    /// Prints the first screen, then one result per command line until input ends or Host.quit
    /// turns true; blank lines are skipped and each command is echoed after "&gt; ".
    /// </summary>
    public static void Main()
    {
        Start();
        Console.WriteLine(Screen());
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            Console.WriteLine(Do(line));
        }
    }

    /// <summary>
    /// Registering must precede LoadScene, which finds the builder by name; the Frame then runs
    /// every Start before the first screen is read.
    /// </summary>
    public static void Start()
    {
        TestScene1.Register();
        Host.LoadScene("TestScene1");
        Host.Frame();
    }

    // Runs one command: tap [X Y], left, right, key NAME, press NAME or wait SECONDS.
    public static string Do(string command)
    {
        string[] words = command.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "tap":
                // No argument taps the screen's centre; otherwise two numbers are read in the
                // invariant culture, so "12.5" parses alike everywhere.
                float[] xy = arg.Length > 0 ? arg.Split(' ').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray()
                    : new[] { UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f };
                // Press and release fall in separate frames, so scripts see the button down in one
                // Update and up in the next.
                Host.Mouse(true, new Vector3(xy[0], xy[1], 0f));
                Host.Frame();
                Host.Mouse(false, new Vector3(xy[0], xy[1], 0f));
                Host.Frame();
                break;
            case "left":
            case "right":
                Host.Button(words[0] == "left" ? "Left" : "Right");
                Host.Button("Horizontal");
                Host.Frame();
                break;
            case "key":
                Host.Key(arg);
                Host.Frame();
                break;
            case "press":
                // Invokes onClick directly; if no active object has the name, or its Button is
                // missing or not interactable, only a frame runs.
                GameObject target = GameObject.Find(arg);
                Button button = target ? target.GetComponent<Button>() : null;
                if (button && button.interactable) button.onClick.Invoke();
                Host.Frame();
                break;
            case "wait":
                // The 1e-4 margin absorbs float drift: wait 0.1 at 0.02 s a frame runs five
                // frames, not a sixth when five sums come out a hair under 0.1.
                for (float t = 0f; t < float.Parse(arg, CultureInfo.InvariantCulture) - 1e-4f && !Host.quit; t += Host.frameTime) Host.Frame();
                break;
            default:
                return "commands: tap [X Y], left, right, key NAME, press NAME, wait SECONDS";
        }
        return Screen();
    }

    /// <summary>
    /// Shown means found active with its Animator's "Hidden" flag unset.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) && !GameObject.Find(name).GetComponent<Animator>().GetBool("Hidden");

    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    public static string Screen()
    {
        List<string> screens = new List<string>();
        if (Shown("JalbeVelBlack")) screens.Add("splash");
        if (Shown("TITLESCREEN")) screens.Add("title");
        // Open only when its anchored x is exactly 0; the scene starts it at 1400.
        if (GameObject.Find("OPTIONSCREEN").GetComponent<RectTransform>().anchoredPosition.x == 0f) screens.Add("options");
        if (GameManager.gamePaused) screens.Add("paused (" + Text("StreakTotalText") + ")");
        if (Shown("WIN SCREEN")) screens.Add("win");
        if (Shown("LOSE SCREEN")) screens.Add("lose");
        if (GameObject.Find("GoNextWeekButton")) screens.Add("next week button");
        // Each 30 degrees of negative z is one step, five minutes on the minute hand and an hour
        // on the hour hand: an hour hand at z -90 with a minute hand at -180 reads 3:30, and hour
        // 0 shows as 12.
        int minutes = (int)Math.Round(-GameObject.Find("MinuteHand").transform.eulerAngles.z / 30f);
        int hours = (int)Math.Round(-GameObject.Find("HourHand").transform.eulerAngles.z / 30f);
        List<string> prompts = new[] { "TextL", "TextR", "TextLine" }.Select(n => GameObject.Find(n).GetComponent<Text>())
            .Where(t => t.enabled && t.color.a > 0f).Select(t => t.text).ToList();
        if (GameObject.Find("IndicatorImage").GetComponent<Image>().enabled) prompts.Add("cut-in warning");
        IEnumerable<string> queue = GameObject.Find("TELLER").GetComponent<TellerScript>().pooledInLine
            .Select(o => o.name + " x=" + o.transform.position.x.ToString("0.00", CultureInfo.InvariantCulture));
        IEnumerable<string> robbers = UnityEngine.Object.FindObjectsOfType<BadguyController>().Select(b => b.name + " x=" +
            b.transform.position.x.ToString("0.00", CultureInfo.InvariantCulture) + " " + State(b));
        return "screens: " + string.Join(", ", screens) + "\n" +
            "money " + Text("MoneyText") + "  balance " + Text("BalanceText") + "  total " + Text("TotalMoneyText") + "  plus " + Text("PlusMoneyText") + "\n" +
            "clock " + ((hours + 11) % 12 + 1) + ":" + (minutes * 5).ToString("00") + "  prompts: " + string.Join(" | ", prompts) + "\n" +
            "queue: " + string.Join(", ", queue) + "\n" +
            "robbers: " + string.Join(", ", robbers);
    }

    /// <summary>
    /// Order matters: a dead robber reads "down" at any height, at y 1 it is "falling" whatever its
    /// x, and only at y -0.2 or below does x 4.5 split counter from walking.
    /// </summary>
    static string State(BadguyController b)
    {
        Animator anim = b.transform.FindChild("badguySPRITE").GetComponent<Animator>();
        if (b.dead) return "down";
        if (anim.GetBool("Bag")) return "stealing";
        if (b.transform.position.y > 3f) return "climbing";
        if (b.transform.position.y > -0.2f) return "falling";
        return b.transform.position.x >= 4.5f ? "at the counter" : "walking";
    }
}
