/*
 * Turns one typed line into input for the running game. Run splits off the command word and then
 * either steps Engine frames, holds the mouse button, or calls pointer-click and drag handlers
 * directly on an object found by path. Show builds a text snapshot from the saved player data, the
 * active panels under GameRoot, and the items on Ground ahead of the knife, using Describe and
 * Ahead. Nothing is kept between calls, so every lookup is repeated each time.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The player's typed commands, delivered as Unity's input and event system would deliver them:
/// frames N, press N, click PATH, drag PATH, show, quit.
/// </summary>
public static class Player
{
    public const string Help = "commands: frames N | press N | click PATH | drag PATH | show | quit";

    /// <summary>Runs one command; null for quit.</summary>
    public static string Run(string line)
    {
        // Only the first space splits, so "click KnifeOrdunary/UnlockBtn" keeps the whole path;
        // frames or press with a non-numeric argument falls through to the help text.
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        int n;
        switch (words[0])
        {
            case "frames" when int.TryParse(arg, out n): Frames(n); return "";
            case "press" when int.TryParse(arg, out n): Press(n); return "";
            case "click": return Click(arg) ? "" : "nothing to click at " + arg;
            case "drag": return Drag(arg) ? "" : "nothing to drag at " + arg;
            case "show": return Show();
            case "quit": return null;
            case "": return "";
            default: return Help;
        }
    }

    public static void Frames(int n)
    {
        // An n of zero or less steps nothing.
        for (int i = 0; i < n; i++) Engine.Step();
    }

    /// <summary>Holds the mouse button down for n frames, then lets it go.</summary>
    public static void Press(int n)
    {
        // Button 0 stays down for every frame stepped, so press 3 holds for three frames.
        Input.SetMouseButton(0, true);
        Frames(n);
        Input.SetMouseButton(0, false);
    }

    /// <summary>An active object by a path whose first name is searched for: "ShopBtn", "KnifeOrdunary/UnlockBtn".</summary>
    public static GameObject Find(string path)
    {
        // Only the first name goes through GameObject.Find; each later name must be a direct child
        // of the one before, e.g. KnifeOrdunary then UnlockBtn.
        string[] parts = path.Split('/');
        GameObject go = GameObject.Find(parts[0]);
        return go == null ? null : Reach(go.transform, parts, 1);
    }

    // Goes on through each child of the next name in turn: the first active object at the path's end.
    static GameObject Reach(Transform t, string[] parts, int next)
    {
        // Same-named siblings are tried in order, and a branch that ends on an inactive object
        // lets the search move on to the next sibling.
        if (next == parts.Length) return t.gameObject.activeInHierarchy ? t.gameObject : null;
        foreach (Transform child in t)
            if (child.name == parts[next] && Reach(child, parts, next + 1) is GameObject found) return found;
        return null;
    }

    public static bool Click(string path) => Click(Find(path));

    public static bool Click(GameObject go)
    {
        // Handlers are called directly, with no raycast, and the pointer is placed at the screen
        // centre; false means the object was not found or had no click handler.
        IPointerClickHandler[] handlers = go == null ? new IPointerClickHandler[0] : go.GetComponents<IPointerClickHandler>();
        var data = new PointerEventData(EventSystem.current) { position = Centre(), pressPosition = Centre() };
        foreach (IPointerClickHandler h in handlers) h.OnPointerClick(data);
        return handlers.Length > 0;
    }

    public static bool Drag(string path)
    {
        GameObject go = Find(path);
        IDragHandler[] handlers = go == null ? new IDragHandler[0] : go.GetComponents<IDragHandler>();
        // A drag is one event whose position is 300 pixels above its press position.
        var data = new PointerEventData(EventSystem.current) { pressPosition = Centre(), position = Centre() + new Vector3(0, 300) };
        foreach (IDragHandler h in handlers) h.OnDrag(data);
        return handlers.Length > 0;
    }

    static Vector3 Centre() => new Vector3(Screen.width / 2f, Screen.height / 2f);

    /// <summary>The screen as text: the status, each open panel, and what rides toward the knife.</summary>
    public static string Show()
    {
        var sb = new StringBuilder();
        PlayerData player = AssetsManager.ReadPlayerData();
        GameObject root = GameObject.Find("GameRoot");
        Cut cut = Object.FindObjectOfType<Cut>();
        // Through the null-conditional operators, score and combo print empty when GameRoot or the
        // Cut knife is absent.
        sb.AppendLine($"level {player.GameLevel} | coins {player.Golds} | score {root?.GetComponent<GameRoot>().curScore} | highest {player.HighestScorce} | knife {player.Knife} | combo {cut?.combo}");
        if (root != null)
        {
            // Canvas panels come first, then GameRoot's other children except Canvas and
            // EventSystem; a panel with nothing to list is still printed if it has a BaseUI.
            var panels = root.transform.Find("Canvas").Cast<Transform>().Concat(root.transform.Cast<Transform>().Where(t => t.name != "Canvas" && t.name != "EventSystem"));
            foreach (Transform panel in panels.Where(t => t.gameObject.activeSelf))
            {
                var items = new List<string>();
                Describe(panel, "", items);
                if (items.Count > 0 || panel.GetComponent<BaseUI>() != null) sb.AppendLine(panel.name + ": " + string.Join(" | ", items));
            }
        }
        if (cut != null)
            sb.AppendLine("ahead of the knife: " + string.Join(" | ", Ahead().Take(6).Select(x => $"{x.item.name.Replace("(Clone)", "")} [{x.tag}] {x.d:F1}")));
        return sb.ToString().TrimEnd();
    }

    /// <summary>What rides the conveyor toward the knife, nearest first: a food shows its slices' tag.</summary>
    public static (Transform item, string tag, float d)[] Ahead()
    {
        Cut cut = Object.FindObjectOfType<Cut>();
        GameObject ground = GameObject.Find("Ground");
        if (cut == null || ground == null) return new (Transform, string, float)[0];
        // An untagged item with children reports its first child's tag, so a food shows its slice
        // tag; items more than 1 unit behind the knife are dropped.
        return ground.transform.Cast<Transform>()
            .Select(t => (item: t, tag: t.tag == "Untagged" && t.childCount > 0 ? t.GetChild(0).tag : t.tag, d: t.position.z - cut.transform.position.z))
            .Where(x => x.d > -1).OrderBy(x => x.d).ToArray();
    }

    static void Describe(Transform t, string path, List<string> items)
    {
        foreach (Transform child in t)
        {
            if (!child.gameObject.activeSelf) continue;
            string at = path + child.name;
            // Inactive children and their subtrees are skipped; a Toggle is listed in place of a
            // click or drag entry, and the marker names isUnLock, isChoose, Acquire and isAcc are
            // printed with their parent path.
            if (child.GetComponent<Text>() is Text text && text.text != "") items.Add($"{at}=\"{text.text.Replace("\n", " ")}\"");
            if (child.GetComponent<Image>() is Image image && image.sprite != null) items.Add($"{at}=<{image.sprite.name}>");
            if (child.GetComponent<Toggle>() is Toggle toggle) items.Add($"[{at} {(toggle.isOn ? "on" : "off")}{(toggle.interactable ? "" : " locked")}]");
            else if (child.GetComponent<IPointerClickHandler>() != null) items.Add($"[{at}]");
            else if (child.GetComponent<IDragHandler>() != null) items.Add($"<drag {at}>");
            if (child.name == "isUnLock" || child.name == "isChoose" || child.name == "Acquire" || child.name == "isAcc")
                items.Add(path.TrimEnd('/') + " " + child.name);
            Describe(child, at + "/", items);
        }
    }
}
