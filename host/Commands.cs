// The player's commands (shared/DESIGN.md, "The host"): runs frames and feeds input to the scene that
// SceneBuilder built. The host program and the tests share it.
//   wait S | key K | hold K S | mouse T | scroll N | press [N] | release [N] | drag T1 T2 | button NAME
//   toggle NAME on|off | ui NAME enter|exit|begindrag|drag|enddrag | show | quit    (# starts a comment)
// A target T: a world point "x,y"; a grid "friendly:i,j", "spec:i,j", "enemy:i,j" (i column, j row, from 0),
// "shop:i", "special:i" (from 0); a rune slot "slot:n" (its slotNumber, from 1); or an object's name
// (or the end of its path, "Chest/onPurchased(0)"), active objects first.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Turns text command lines into simulated input and frame steps on a scene that SceneBuilder
/// built, and prints a text report of what the scene shows. Run strips comments, splits the line
/// and sends it to one action method. Each action sets input state (keys, mouse position, mouse
/// buttons) or fires UI events, then advances the engine with Engine.Step. Point turns a target
/// into a world position, and UiTarget and Find resolve targets to objects on the canvas. The
/// pointer's UI hover lives in hoveredUi, which PointerTo keeps in step with
/// EventSystem.pointerOverUI. Player mistakes print as "? message", while other exceptions go to
/// standard error and the session carries on.
/// </summary>
public class Commands
{
    public SceneBuilder scene;
    public TextWriter output;
    public bool quit;
    /// <summary>
    /// The canvas object the pointer is over, or null when the mouse is over the world; PointerTo
    /// sets it, and Drag clears it when the dragged item leaves its panel.
    /// </summary>
    GameObject hoveredUi;

    public Commands(SceneBuilder scene, TextWriter output)
    {
        this.scene = scene;
        this.output = output;
    }

    // runs one command line; false once the host should stop (quit, or Application.Quit)
    public bool Run(string line)
    {
        // The line is cut at the first '#' before it is split, so a '#' anywhere, even inside a
        // name, ends the command.
        int comment = line.IndexOf('#');   // "# ..." comments to the end of the line
        if (comment >= 0) line = line.Substring(0, comment);
        string[] a = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        // A blank or comment-only line runs no frame and only reports whether the host should go
        // on.
        if (a.Length == 0) return !quit;
        try
        {
            switch (a[0])
            {
                case "wait": Need(a, 2); Wait(Num(a[1])); break;
                case "key": Need(a, 2); Key(a[1]); break;
                case "hold": Need(a, 3); Hold(a[1], Num(a[2])); break;
                case "mouse": Need(a, 2); Mouse(Rest(a, 1)); break;
                case "scroll": Need(a, 2); Scroll(int.Parse(a[1])); break;
                // Without a number the left button, 0, is used, so press and release need no
                // argument check.
                case "press": Press(a.Length > 1 ? int.Parse(a[1]) : 0); break;
                case "release": Release(a.Length > 1 ? int.Parse(a[1]) : 0); break;
                case "drag": Need(a, 3); Drag(a[1], a[2]); break;
                case "button": Need(a, 2); Button(Rest(a, 1)); break;
                // Any word but "on" turns the toggle off; "toggle Sound yes" sets it off.
                case "toggle": Need(a, 3); Toggle(a[1], a[2] == "on"); break;
                case "ui": Need(a, 3); UiEvent(a[1], a[2]); break;
                case "show": output.Write(Show()); break;
                case "quit": quit = true; break;
                default: output.WriteLine("? unknown command: " + a[0]); break;
            }
        }
        catch (HostError e) { output.WriteLine("? " + e.Message); }
        catch (Exception e) { Console.Error.WriteLine("error in '" + line.Trim() + "': " + e); }
        // This is checked after every command, so a frame that asked to quit ends the session even
        // when the command was not quit.
        if (Engine.quitRequested) quit = true;
        return !quit;
    }

    class HostError : Exception { public HostError(string m) : base(m) { } }

    static void Need(string[] a, int n)
    {
        // n counts the command word too, so Need(a, 3) asks for two arguments.
        if (a.Length < n) throw new HostError("missing argument: " + string.Join(" ", a));
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same in every locale.
    /// </summary>
    static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
    /// <summary>
    /// The words from index from are joined back with single spaces, so multi-word names survive;
    /// runs of spaces or tabs inside a name become one space.
    /// </summary>
    static string Rest(string[] a, int from) { return string.Join(" ", a, from, a.Length - from); }

    // ---- frames and input ----

    public void Frames(int n)
    {
        // The loop stops early once quit is requested, so no frame runs after Application.Quit.
        for (int i = 0; i < n && !Engine.quitRequested; i++) Engine.Step();
    }

    public void Wait(float seconds)
    {
        // Seconds become a rounded count of fixed steps, at least one. With a step of 1/60 s,
        // "wait 0.5" runs 30 frames and "wait 0" runs 1.
        Frames(Math.Max(1, (int)Math.Round(seconds / Engine.step)));
    }

    // down for one frame, up the next
    public void Key(string k)
    {
        // The key is down for exactly one frame and up on the next, so code that polls the key
        // sees both edges on separate frames.
        Input.SetKey(k, true);
        Engine.Step();
        Input.SetKey(k, false);
        Engine.Step();
    }

    public void Hold(string k, float seconds)
    {
        Input.SetKey(k, true);
        // The key stays down for the whole wait, then one more frame runs with it up so the
        // release is seen.
        Wait(seconds);
        Input.SetKey(k, false);
        Engine.Step();
    }

    // moves the mouse to a target: over a UI object the pointer is over UI (pointer enter/exit fired),
    // elsewhere it is over the world (mouse messages on the collider there)
    public void Mouse(string target)
    {
        // UiTarget gives null for points, grid targets, "name:n" forms and objects off the canvas,
        // so all of these take the world route.
        GameObject ui = UiTarget(target);
        if (ui != null)
        {
            PointerTo(ui);
        }
        else
        {
            // Leaving the UI sends PointerExit to the hovered object before the mouse moves.
            PointerTo(null);
            Input.SetMousePosition(Screen(Point(target)));
        }
        Engine.Step();
    }

    void PointerTo(GameObject ui)
    {
        // Exit comes before enter, and neither fires when the target is already hovered, so
        // repeating a target sends no events.
        if (hoveredUi != null && hoveredUi != ui) EventTrigger.ExecuteUiEvent(hoveredUi, EventTriggerType.PointerExit);
        if (ui != null && hoveredUi != ui) EventTrigger.ExecuteUiEvent(ui, EventTriggerType.PointerEnter);
        hoveredUi = ui;
        // This tells the game whether the mouse is over UI; it stays equal to whether anything is
        // hovered.
        EventSystem.pointerOverUI = ui != null;
    }

    // the wheel turned n notches (up, positive: zoom in), one a frame
    public void Scroll(int n)
    {
        // There is one notch per frame, each a wheel value of ±0.1; "scroll -3" runs three frames
        // at -0.1, and "scroll 0" runs none.
        for (int i = 0; i < Math.Abs(n); i++)
        {
            Input.SetMouseWheel(Math.Sign(n) * 0.1f);
            Engine.Step();
        }
    }

    public void Press(int n)
    {
        // The button stays down after this frame until a release; world drags are built from
        // press, moves and release.
        Input.SetMouseButton(n, true);
        Engine.Step();
    }

    public void Release(int n)
    {
        Input.SetMouseButton(n, false);
        Engine.Step();
    }

    // from a UI item (drag events on it, as the EventSystem sends them) or from a world object (mouse down,
    // moves, mouse up); the mouse moves to T2 over five frames
    public void Drag(string from, string to)
    {
        GameObject ui = UiTarget(from);
        // The end point is resolved before any input changes, so a bad T2 throws HostError with no
        // button pressed.
        Vector3 end = Screen(Point(to));
        if (ui != null)
        {
            PointerTo(ui);
            // BeginDrag is sent with the pointer entered and the left button down, then one frame
            // runs.
            Input.SetMouseButton(0, true);
            EventTrigger.ExecuteUiEvent(ui, EventTriggerType.BeginDrag);
            Engine.Step();
            // After the first frame, PointerExit goes to every ancestor carrying an EventTrigger,
            // so panels that react to the mouse leaving them see it go.
            for (Transform t = ui.transform.parent; t != null; t = t.parent)   // out of its panel
                if (t.GetComponent<EventTrigger>() != null) EventTrigger.ExecuteUiEvent(t.gameObject, EventTriggerType.PointerExit);
            hoveredUi = null;
            EventSystem.pointerOverUI = false;
            // The moves start from wherever the mouse already is, because PointerTo does not move
            // the mouse.
            Vector3 start = Input.mousePosition;
            // Five frames, each a fifth of the way: from (0,0) to (100,50) the mouse sits at
            // (20,10), (40,20) and so on up to (100,50), with a Drag event each frame.
            for (int i = 1; i <= 5; i++)
            {
                Input.SetMousePosition(Vector3.Lerp(start, end, i / 5f));
                EventTrigger.ExecuteUiEvent(ui, EventTriggerType.Drag);
                Engine.Step();
            }
            // Button up and EndDrag share the last frame, at T2.
            Input.SetMouseButton(0, false);
            EventTrigger.ExecuteUiEvent(ui, EventTriggerType.EndDrag);
            Engine.Step();
        }
        else
        {
            // Mouse moves to the start and clears any UI hover, Press holds the left button for a
            // frame, the same five moves follow, and Release lets go at T2.
            Mouse(from);
            Press(0);
            Vector3 start = Input.mousePosition;
            for (int i = 1; i <= 5; i++)
            {
                Input.SetMousePosition(Vector3.Lerp(start, end, i / 5f));
                Engine.Step();
            }
            Release(0);
        }
    }

    public void Button(string name)
    {
        GameObject g = Find(name);
        // A name that is found but carries no Button reports the same as a name that is not found.
        Button b = g == null ? null : g.GetComponent<Button>();
        if (b == null) throw new HostError("no button " + name);
        if (!g.activeInHierarchy) throw new HostError("button " + name + " is not shown");
        if (!b.interactable) throw new HostError("button " + name + " is not interactable");
        // onClick is called directly, without pointer events, but only after the same checks a
        // real click would pass: shown and interactable.
        b.onClick.Invoke();
        Engine.Step();
    }

    public void Toggle(string name, bool on)
    {
        GameObject g = Find(name);
        Toggle t = g == null ? null : g.GetComponent<Toggle>();
        if (t == null) throw new HostError("no toggle " + name);
        if (!g.activeInHierarchy) throw new HostError("toggle " + name + " is not shown");
        // The state is set directly, with no click, and the next frame lets the game react.
        t.isOn = on;
        Engine.Step();
    }

    public void UiEvent(string name, string ev)
    {
        GameObject g = Find(name);
        if (g == null) throw new HostError("no object " + name);
        switch (ev)
        {
            // "enter" goes through PointerTo, so the previously hovered object gets its exit
            // first.
            case "enter": PointerTo(g); break;
            // "exit" on the hovered object clears hover state as Mouse would; on any other object
            // it only sends PointerExit.
            case "exit": if (hoveredUi == g) PointerTo(null); else EventTrigger.ExecuteUiEvent(g, EventTriggerType.PointerExit); break;
            // Drag events go to the object alone; the mouse position and buttons are untouched.
            case "begindrag": EventTrigger.ExecuteUiEvent(g, EventTriggerType.BeginDrag); break;
            case "drag": EventTrigger.ExecuteUiEvent(g, EventTriggerType.Drag); break;
            case "enddrag": EventTrigger.ExecuteUiEvent(g, EventTriggerType.EndDrag); break;
            default: throw new HostError("unknown ui event " + ev);
        }
        Engine.Step();
    }

    // ---- targets ----

    // an object by name, or by the end of its path ("Chest/onPurchased(0)"), active ones first;
    // or by its place among the objects so named ("purchase:2", a button in a copy of a prefab)
    public GameObject Find(string name)
    {
        // A name ending in ":digits" picks among objects with exactly that name, active or not,
        // counted from 1 in sceneObjects order. "purchase:2" is the second object named purchase,
        // and ":0" never matches.
        Match m = Regex.Match(name, @"^(.+):(\d+)$");
        if (m.Success)
        {
            int n = int.Parse(m.Groups[2].Value);
            // n counts down at each object with the same name, and the one that brings it to zero
            // is returned.
            foreach (GameObject g in Engine.sceneObjects) if (g.name == m.Groups[1].Value && --n == 0) return g;
            return null;
        }
        // Without a number, the first active match wins; the earliest inactive match is returned
        // only when none is active.
        GameObject inactive = null;
        foreach (GameObject g in Engine.sceneObjects)
        {
            if (!Matches(g, name)) continue;
            if (g.activeInHierarchy) return g;
            if (inactive == null) inactive = g;
        }
        return inactive;
    }

    // the place of an object among those so named (from 1, in the order they were made)
    static int Place(GameObject g)
    {
        // Counting objects with the same name up to and including g makes this the inverse of
        // Find's "name:n" form.
        int n = 0;
        foreach (GameObject o in Engine.sceneObjects)
        {
            if (o.name == g.name) n++;
            if (o == g) break;
        }
        return n;
    }

    static bool Matches(GameObject g, string path)
    {
        // Parts are compared from the end against g and its ancestors, so "Chest/onPurchased(0)"
        // matches onPurchased(0) under any Chest, whatever lies above it. A path longer than the
        // chain to the root fails.
        string[] parts = path.Split('/');
        Transform t = g.transform;
        for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
            if (t == null || t.name != parts[i]) return false;
        return true;
    }

    GameObject UiTarget(string target)
    {
        // Anything with a colon, or shaped like "x,y", is never a UI target; otherwise only an
        // object with a RectTransform whose root is the canvas counts.
        if (target.Contains(":") || Regex.IsMatch(target, @"^-?[\d.]+,-?[\d.]+$")) return null;
        GameObject g = Find(target);
        return g != null && g.GetComponent<RectTransform>() != null && g.transform.root == scene.canvasObject.transform ? g : null;
    }

    // the screen point over a world point's x,y on the board's plane (z 0), where the mouse's messages look
    Vector3 Screen(Vector3 world)
    {
        // z is set to 0 before projecting and dropped after, so the mouse points at the board
        // plane as the camera sees it.
        Vector3 s = scene.camera.WorldToScreenPoint(new Vector3(world.x, world.y, 0));
        return new Vector3(s.x, s.y, 0);
    }

    // the world point of a target
    public Vector3 Point(string target)
    {
        // Coordinates allow digits, dots and a leading minus; z is always 0.
        Match m = Regex.Match(target, @"^(-?[\d.]+),(-?[\d.]+)$");
        if (m.Success) return new Vector3(Num(m.Groups[1].Value), Num(m.Groups[2].Value), 0);
        // Shop and special take one index, and a second number is ignored for them. Slot numbers
        // start at 1, so "slot:1" is allRuneSlots[0].
        m = Regex.Match(target, @"^(friendly|spec|enemy|shop|special|slot):(\d+)(?:,(\d+))?$");
        if (m.Success)
        {
            int i = int.Parse(m.Groups[2].Value);
            int j = m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : 0;
            Component c = null;
            gameManager gm = scene.gm;
            switch (m.Groups[1].Value)
            {
                case "friendly": c = Cell(gm.friendlyGrids, i, j); break;
                case "spec": c = Cell(gm.specGrids, i, j); break;
                case "enemy": c = Cell(gm.enemyGrids, i, j); break;
                case "shop": c = Cell(gm.shopGrids, i, 0); break;
                case "special": c = gm.specialGrids != null && i < gm.specialGrids.Count ? gm.specialGrids[i] : null; break;
                case "slot": c = i >= 1 && i <= scene.runePage.allRuneSlots.Count ? scene.runePage.allRuneSlots[i - 1] : null; break;
            }
            // A missing grid set, an index past its end or an empty cell all end here.
            if (c == null) throw new HostError("no " + target + " (grids exist during a battle)");
            return c.transform.position;
        }
        // Any other target goes through Find, so an active object with that name or path wins.
        GameObject g = Find(target);
        if (g == null) throw new HostError("no target " + target);
        return g.transform.position;
    }

    static baseGrid Cell(baseGrid[,] grids, int i, int j)
    {
        // Only the upper bounds are checked, since the indices come from \d+ and are never
        // negative.
        if (grids == null || i >= grids.GetLength(0) || j >= grids.GetLength(1)) return null;
        baseGrid g = grids[i, j];
        // The comparison uses the engine's equality, so a grid that reads as null is handed back
        // as a plain null for the caller's check.
        return g == null ? null : g;
    }

    // ---- show ----

    public string Show()
    {
        StringBuilder s = new StringBuilder();
        s.AppendLine("-- screen");
        foreach (GameObject g in Engine.sceneObjects)
        {
            // The first pass covers active objects under the canvas, in sceneObjects order.
            if (!g.activeInHierarchy || g.transform.root != scene.canvasObject.transform) continue;
            // Everything inside a shopSlot is skipped; only the slot's own object prints, as one
            // line.
            shopSlot slot = g.GetComponentInParent<shopSlot>();   // a slot of the older shop panel: one line, by its place
            if (slot != null)
            {
                if (slot.gameObject == g) s.AppendLine("slot " + Place(g) + ": " + slot.itemName.text + "  " + slot.itemPrice.text + "  " + Icon(slot.iconholder.icon.GetComponent<iconManager>()));
                continue;
            }
            starPanelManager stars = g.GetComponent<starPanelManager>();   // images, not text: counted
            // Star images whose sprite is fullStar are counted, so three filled of five prints
            // "stars 3/5".
            if (stars != null) s.AppendLine(g.name + ": stars " + Array.FindAll(stars.stars, i => i != null && i.sprite != null && i.sprite == stars.fullStar).Length + "/" + stars.stars.Length);
            iconManager icon = g.GetComponent<iconManager>();
            if (icon != null) s.AppendLine(Icon(icon));
            TextMeshProUGUI t = g.GetComponent<TextMeshProUGUI>();
            if (t == null || string.IsNullOrEmpty(t.text)) continue;
            iconManager of = g.transform.parent != null ? g.transform.parent.GetComponent<iconManager>() : null;
            // An icon's title, subtext and description are left out here, because Icon already
            // prints them on the icon's line.
            if (of != null && (t == of.title || t == of.subtext || t == of.description)) continue;   // in its icon's line
            s.AppendLine(g.name + ": " + Plain(t.text));
        }
        // Shown controls are gathered first so that names shared by more than one of them can be
        // spotted.
        List<GameObject> shown = new List<GameObject>();   // what can be clicked now
        foreach (GameObject g in Engine.sceneObjects)
            if (g.activeInHierarchy && g.transform.root == scene.canvasObject.transform && (g.GetComponent<Button>() != null || g.GetComponent<Toggle>() != null)) shown.Add(g);
        List<string> buttons = new List<string>();
        foreach (GameObject g in shown)
        {
            Button b = g.GetComponent<Button>();
            Toggle t = g.GetComponent<Toggle>();
            // Names are printed in a form Find reads back. A control in a "(Clone)" parent gets
            // "name:place", and a name shared by shown controls gets its parent as a path.
            string name = g.transform.parent.name.EndsWith("(Clone)") ? g.name + ":" + Place(g)   // as `button` finds it
                : shown.FindAll(o => o.name == g.name).Count > 1 ? g.transform.parent.name + "/" + g.name : g.name;
            if (b != null) buttons.Add(name + (b.interactable ? "" : " (off)"));
            if (t != null) buttons.Add(name + (t.isOn ? " [on]" : " [off]"));
        }
        s.AppendLine("buttons: " + string.Join(", ", buttons));
        // With no player, as in the text tester, only the screen and buttons are printed.
        if (scene.player == null) return s.ToString();   // the text tester: a canvas only
        if (scene.techTreeObject.activeInHierarchy) ShowTechTree(s);
        if (scene.ui.runeUI.activeInHierarchy) ShowRunePage(s);
        if (gameManager.inBattle) ShowBoard(s);
        playerManager p = scene.player;
        s.AppendLine("-- player");
        // F prints up to two decimals with no trailing zeros, so 12.5 prints as "12.5" and 3 as
        // "3"; crystals use plain ToString.
        s.AppendLine("cash " + F(p.cash) + "  souls " + F(p.soul) + "  mines " + string.Join("/", Array.ConvertAll(p.mines, F))
            + "  crystals " + string.Join("/", Array.ConvertAll(p.crystals, x => x.ToString()))
            + "  level " + p.playerLevel + "  xp " + F(p.playerXP) + "/" + F(p.xpUntilUpgrade)
            + "  population " + p.currentPopulation + "/" + p.getMaxPopulation() + "  difficulty " + scene.gm.difficulty);
        return s.ToString();
    }

    // rich text for a terminal: <sprite="soul" ...> as [soul], a smaller size as a space, other tags dropped
    static string Plain(string text)
    {
        // Order matters: sprites become [name] and size tags become spaces before the last pattern
        // drops every remaining tag. "<b>10</b><sprite=\"soul\" index=0>" comes out as "10[soul]".
        text = Regex.Replace(text, "<sprite=\"?([^\" >]+)\"?[^>]*>", "[$1]");
        text = Regex.Replace(text, "<size=[^>]*>", " ");
        text = Regex.Replace(text, "<[^>]*>", "");
        // Newlines become " / " so each text stays on one line.
        return text.Trim().Replace("\n", " / ");
    }

    // an icon (an item, a kind, an ability...) is an image: its name is in its hover frame
    static string Icon(iconManager icon)
    {
        Transform holder = icon.transform.parent;
        // The owner is the icon's parent; when that parent is named "holder", the holder's parent
        // is used instead. An icon with no parent names itself.
        string owner = holder == null ? icon.name : holder.name == "holder" && holder.parent != null ? holder.parent.name : holder.name;
        string name = "";
        if (icon.hoveredFrame != null)
        {
            textDisplay td = icon.hoveredFrame.GetComponent<textDisplay>();
            runicDisplayManager rd = icon.hoveredFrame.GetComponent<runicDisplayManager>();
            if (td != null) name = Plain(td.title.text);
            else if (rd != null) name = Plain(rd.runicName.text);
        }
        if (icon.title.gameObject.activeSelf && !string.IsNullOrEmpty(icon.title.text))
        {
            string title = Plain(icon.title.text);
            // A visible title replaces the name when it starts with it, and is appended otherwise;
            // "Sword" and "Sword +2" give "Sword +2", and an empty name always takes the title.
            name = title.StartsWith(name) ? title : name + " " + title;
        }
        if (icon.subtext.gameObject.activeSelf && !string.IsNullOrEmpty(icon.subtext.text)) name += " " + Plain(icon.subtext.text);
        // "(Clone)" is removed so copies print like their prefab.
        return owner.Replace("(Clone)", "") + ": " + name.Trim();
    }

    static string F(float f) { return f.ToString("0.##", CultureInfo.InvariantCulture); }
    static string F(Vector3 v) { return "(" + F(v.x) + "," + F(v.y) + ")"; }

    void ShowTechTree(StringBuilder s)
    {
        s.AppendLine("-- tech tree (node: level/max, state)");
        List<string> line = new List<string>();
        foreach (abstractNode n in scene.techTree.allNodes)
        {
            if (n == null) continue;
            // The state is hidden, open or locked; "max" is added only for a node with maxLevel
            // above 0 that has reached it.
            string state = n.isHidden ? "hidden" : n.unlocked() ? "open" : "locked";
            if (n.maxLevel > 0 && n.level >= n.maxLevel) state += " max";
            if (n.selected) state += " selected";
            line.Add(n.name + " " + n.level + "/" + n.maxLevel + " " + state);
            // Four nodes go on each line, and the remainder is flushed after the loop.
            if (line.Count == 4) { s.AppendLine("  " + string.Join(" | ", line)); line.Clear(); }
        }
        if (line.Count > 0) s.AppendLine("  " + string.Join(" | ", line));
    }

    // the slots that are open and their runes
    void ShowRunePage(StringBuilder s)
    {
        s.AppendLine("-- rune page (slot: rune)");
        List<string> line = new List<string>();
        foreach (runeSlot slot in scene.runePage.allRuneSlots)
        {
            if (!slot.gameObject.activeInHierarchy) continue;
            rune r = slot.placedRune;
            // An empty slot prints "-"; a filled one prints the rune's name from the spoils atlas
            // and its level, such as "L2".
            line.Add("slot:" + slot.slotNumber + " " + (r == null ? "-" : ((description)runicsAtlas.spoilsTextAtlas[r.runedata.runeSpoilID]).name + " L" + r.runedata.level));
        }
        s.AppendLine("  " + string.Join(" | ", line));
    }

    void ShowBoard(StringBuilder s)
    {
        gameManager gm = scene.gm;
        s.AppendLine("-- board (wave " + waveManager.waveNumber + ")");
        Grids(s, "friendly", gm.friendlyGrids);
        Grids(s, "spec", gm.specGrids);
        Grids(s, "enemy", gm.enemyGrids);
        s.AppendLine("shop:");
        if (gm.shopGrids != null)
            for (int i = 0; i < gm.shopGrids.GetLength(0); i++)
            {
                // Shop cells that are not a shopGrid are skipped.
                shopGrid g = gm.shopGrids[i, 0] as shopGrid;
                if (g == null) continue;
                s.AppendLine("  shop:" + i + " " + F(g.transform.position) + " " + (g.inSlotItem != null ? Occupant(g.inSlotItem) : "-")
                    + "  " + (g.priceText != null ? g.priceText.text : ""));
            }
        s.AppendLine("special:");
        if (gm.specialGrids != null)
            for (int i = 0; i < gm.specialGrids.Count; i++)
            {
                baseGrid g = gm.specialGrids[i];
                if (g == null) continue;
                s.AppendLine("  special:" + i + " " + g.GetType().Name + " " + F(g.transform.position) + " " + Occupant(g.placedObject));
            }
        s.AppendLine("enemies:");
        foreach (Enemy e in gm.enemiesList)
            if (e != null) s.AppendLine("  type " + e.type + " row " + e.row + " hp " + F(e.currentHealth) + "/" + F(e.health) + " at " + F(e.transform.position) + (e.isBoss ? " boss" : ""));
        if (scene.battleFrontObject.activeInHierarchy) s.AppendLine("battle front: defence " + F(scene.battleFront.defence));
    }

    // a grid set: its size and corner, then every grid that holds something or a mine
    void Grids(StringBuilder s, string name, baseGrid[,] grids)
    {
        if (grids == null) return;
        int empty = 0;
        StringBuilder lines = new StringBuilder();
        // Rows go from the highest j down to 0, and columns left to right within each row.
        for (int j = grids.GetLength(1) - 1; j >= 0; j--)
            for (int i = 0; i < grids.GetLength(0); i++)
            {
                baseGrid g = grids[i, j];
                if (g == null) continue;
                // A cell with nothing placed and mineType below 0 only adds to the empty count;
                // mine types print from 1, so mineType 0 shows as "mine1".
                if (g.placedObject == null && g.mineType < 0) { empty++; continue; }
                lines.AppendLine("  " + name + ":" + i + "," + j + " " + F(g.transform.position) + " " + Occupant(g.placedObject)
                    + (g.mineType >= 0 ? " mine" + (g.mineType + 1) : ""));
            }
        // The header needs the empty count, so cell lines are gathered first and appended after
        // it.
        baseGrid first = grids[0, 0];
        s.AppendLine(name + " " + grids.GetLength(0) + "x" + grids.GetLength(1) + " from " + (first != null ? F(first.transform.position) : "?")
            + ", " + SceneBuilder.gridSize + " apart, " + empty + " empty:");
        s.Append(lines);
    }

    static string Occupant(placeableObject p)
    {
        if (p == null) return "-";
        runic r = p as runic;
        if (r != null)
        {
            string max;
            // If getMaxHealth throws, the health field is printed instead, so one runic cannot
            // break the report.
            try { max = F(r.getMaxHealth()); } catch (Exception) { max = F(r.health); }
            return r.runicID + " *" + r.star + " hp " + F(r.currentHealth) + "/" + max + " mana " + F(r.currentMana) + "/" + F(r.maxMana)
                + (r.equipped1 != null ? " [" + r.equipped1.equipmentID + " " + r.equipped1.level + "]" : "") + (r.isdead ? " dead" : "");
        }
        abstractEquipment e = p as abstractEquipment;
        if (e != null) return "equipment " + e.equipmentID + " " + e.level;
        rune u = p as rune;
        if (u != null) return "rune";
        // Any other placeable prints its object name.
        return p.name;
    }
}
