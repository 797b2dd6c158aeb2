/*
 * Drives the running game from typed commands and reports its state back as text. Run splits a
 * line into a verb and its arguments. It acts through Tap, Drag, Wait or a direct write to a
 * Slider or Dropdown, then advances one frame with Engine.Frame. Every lookup goes through Find,
 * which only searches what OnScreen keeps: objects whose enclosing panels all count as visible
 * under Visible. Screen prints each kept object through Describe, followed by the cameras, player,
 * rifle and enemy aim angles. Shown gives the short panel-and-dialog list that Program compares
 * between commands.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Assets.Scripts.SniperCity;
using Assets.Scripts.SniperCity.Behaviour.Managers;
using Assets.Scripts.SniperCity.Behaviour.UI.Base;
using Assets.Scripts.SniperCity.Controllers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Play
{
    /// <summary>
    /// The player's side of the host: turns typed commands into touches and frames, and tells
    /// what is on screen.
    /// </summary>
    public static class Commands
    {
        /// <summary>
        /// Runs one command line, then a frame (wait runs its own). False on quit.
        /// </summary>
        public static bool Run(string line)
        {
            // Splits on single spaces, and rest is everything after the first word. For example,
            // "tap Play 2" gives a = [tap, Play, 2] and rest = "Play 2". Two spaces in a row
            // produce an empty word.
            string[] a = line.Trim().Split(' ');
            string rest = a.Length > 1 ? line.Trim().Substring(a[0].Length + 1) : "";
            int n;
            switch (a[0])
            {
                case "tap":
                    // A trailing number is taken as the count only when there are at least three
                    // words. So "tap Play 2" taps the second "Play", while "tap 3" looks for an
                    // object named or showing "3".
                    bool counted = a.Length > 2 && int.TryParse(a[a.Length - 1], out n);
                    Tap(counted ? rest.Substring(0, rest.LastIndexOf(' ')) : rest, counted ? int.Parse(a[a.Length - 1]) : 1);
                    break;
                case "slide":
                    // The name is a single word here. A missing argument throws, and Program
                    // catches that and prints it as an error.
                    Find<Slider>(a[1], 1).value = Number(a[2]);
                    break;
                case "pick":
                    Find<Dropdown>(a[1], 1).value = int.Parse(a[2]);
                    break;
                case "drag":
                    Drag(Number(a[1]), Number(a[2]));
                    break;
                case "wait":
                    Wait(int.Parse(a[1]));
                    // Returns before the shared frame below, because Wait has already run exactly
                    // the requested number of frames.
                    return true;
                case "enemy-shoot":
                    ControllerGame.GetInstance().EnemyShoot(Number(a[1]));
                    break;
                case "load":
                    // Looks up the object whose path ends in "Loader"; Scenes builds one only in
                    // the Menu scene.
                    Find<Loader>("Loader", 1).LoadLevel(int.Parse(a[1]));
                    break;
                case "screen":
                    // Returns without a frame, so looking at the screen never advances the game.
                    Console.Write(Screen());
                    return true;
                case "quit":
                    return false;
                // Program passes an empty line on its first pass, so this case just runs one frame
                // after the Menu scene loads.
                case "":
                    break;
                default:
                    // An unknown verb prints the usage and runs no frame.
                    Console.WriteLine("commands: tap NAME [N], slide NAME VALUE, pick NAME INDEX, drag DX DY, wait N, enemy-shoot DAMAGE, load N, screen, quit");
                    return true;
            }
            // A single frame lets the effects of the command run before Program reads Shown.
            Engine.Frame();
            return true;
        }

        /// <summary>
        /// A count of zero or less runs no frames.
        /// </summary>
        public static void Wait(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame();
            }
        }

        /// <summary>
        /// A touch on the Button or Toggle of the n-th object on screen named by the end of its
        /// path or by the text it shows; a non-interactable one ignores it.
        /// </summary>
        public static void Tap(string name, int n = 1)
        {
            Selectable s = Find<Selectable>(name, n);
            // Reports the locked object and returns without throwing, so a script of commands can
            // go on.
            if (!s.interactable)
            {
                Console.WriteLine("not interactable: " + name);
            }
            else if (s is Button)
            {
                ((Button)s).onClick.Invoke();
            }
            else if (s is Toggle)
            {
                Toggle t = (Toggle)s;
                // A toggle in a ToggleGroup is always set on, as a tap on a radio choice would do;
                // an ungrouped one flips. For example, an ungrouped toggle that is on becomes off.
                t.isOn = t.group != null || !t.isOn;
            }
        }

        public static void Drag(float dx, float dy)
        {
            // The empty name matches every on-screen object, so the first one with an IDragHandler
            // gets the drag. In the Game scene that is the Joystick, which adds the delta to its
            // Position.
            Find<IDragHandler>("", 1).OnDrag(new PointerEventData { delta = new Vector2(dx, dy) });
        }

        public static T Find<T>(string name, int n)
        {
            // An object matches when its slash path ends with the name or its shown text equals
            // it. Objects lacking a T are dropped before counting, and n is 1-based. For example,
            // n = 2 skips the first match; with n of 0 or less, Skip skips nothing.
            T found = OnScreen().Where(g => name == "" || Path(g).EndsWith(name) || Shows(g) == name)
                .Select(g => g.GetComponent<T>()).Where(c => c != null).Skip(n - 1).FirstOrDefault();
            if (found == null)
            {
                throw new ArgumentException("nothing on screen called " + name);
            }
            return found;
        }

        /// <summary>
        /// The panels and the dialog on screen, one line each.
        /// </summary>
        public static List<string> Shown()
        {
            // Each line carries the panel's Type. Program prints only the lines that were not
            // there after the previous command.
            List<string> shown = Visible<UnityPanel>().Select(p => "panel: " + p.Type).ToList();
            // The dialog counts only while its Dialog child is active in the hierarchy, not merely
            // while the ModalDialog component exists.
            if (ModalDialog.Instance != null && ModalDialog.Instance.Dialog.activeInHierarchy)
            {
                // Rich-text tags are stripped and line breaks become " / ", so the dialog fits on
                // one output line.
                shown.Add("dialog: " + Plain(ModalDialog.Instance.Header.text) + " | " + Plain(ModalDialog.Instance.Label.text).Replace("\n", " / ")
                    + " [" + Plain(ModalDialog.Instance.Button1Text.text) + "]");
            }
            return shown;
        }

        /// <summary>
        /// Every panel on screen with what it shows, the view and the living enemies.
        /// </summary>
        public static string Screen()
        {
            StringBuilder s = new StringBuilder();
            foreach (GameObject g in OnScreen())
            {
                // Objects for which Describe finds nothing to say return null and are left out.
                string line = Describe(g);
                if (line != null)
                {
                    s.AppendLine(Path(g) + ":" + line);
                }
            }
            // Only enabled cameras are listed; Scenes builds the bullet camera disabled.
            foreach (Camera c in UnityEngine.Object.FindObjectsOfType<Camera>().Where(c => c.enabled))
            {
                s.AppendLine(string.Format("camera {0}: fov {1:F1}, size {2:F1}, mask {3}", c.name, c.fieldOfView, c.orthographicSize, c.cullingMask));
            }
            PlayerManager player = UnityEngine.Object.FindObjectOfType<PlayerManager>();
            if (player != null)
            {
                Vector3 f = player.transform.forward;
                // Yaw and pitch are in degrees, from the player's forward vector.
                s.AppendLine(string.Format("player: health {0}, yaw {1:F1}, pitch {2:F1}", player.Health, Yaw(f), Pitch(f)));
            }
            WeaponsManager weapons = UnityEngine.Object.FindObjectOfType<WeaponsManager>();
            // The rifle line is skipped while WeaponsManager holds no current Weapon.
            if (weapons != null && weapons.Weapon != null)
            {
                s.AppendLine(string.Format("rifle: {0}, cage {1}, ammo {2}, damage {3}", weapons.Weapon.Id, weapons.Weapon.CurrentCage, weapons.Weapon.Ammo, weapons.Weapon.Damage));
            }
            Camera view = Camera.main;
            // Each HealthElement gets one line, keyed by its instance id, with the angles to its
            // parts appended when there is a main camera.
            foreach (HealthElement e in UnityEngine.Object.FindObjectsOfType<HealthElement>())
            {
                s.Append(string.Format("enemy {0}: health {1}", e.GetInstanceID(), e.Health));
                if (view != null)
                {
                    // Walks the enemy's direct children, which Scenes builds as Body and Head,
                    // each carrying a Damageable.
                    foreach (Damageable part in Children(e.gameObject).Select(c => c.GetComponent<Damageable>()))
                    {
                        Vector3 to = part.transform.position - view.transform.position;
                        Vector3 f = view.transform.forward;
                        // Wraps the yaw difference into [-180, 180). For example, a target at 170
                        // with the view at -170 gives (340 + 540) % 360 - 180 = -20, a 20 degree
                        // turn rather than 340. The +540 keeps the % operand positive.
                        float yaw = (Yaw(to) - Yaw(f) + 540f) % 360f - 180f;
                        // Pitch needs no wrapping, since each pitch lies in [-90, 90].
                        float pitch = Pitch(to) - Pitch(f);
                        float sensitivity = Config.GetInstance().Settings.Sensitivity;
                        // The drag figures are the angles divided by the configured Sensitivity,
                        // printed as the drag DX DY to try. A Sensitivity of zero gives
                        // infinities.
                        s.Append(string.Format(", {0} yaw {1:F2} pitch {2:F2} (drag {3:F2} {4:F2})", part.name.ToLower(), yaw, pitch, yaw / sensitivity, pitch / sensitivity));
                    }
                }
                s.AppendLine();
            }
            return s.ToString();
        }

        /// <summary>
        /// Collects comma-separated facts about one object, or returns null when none apply.
        /// </summary>
        private static string Describe(GameObject g)
        {
            List<string> parts = new List<string>();
            Text text = g.GetComponent<Text>();
            Selectable selectable = g.GetComponent<Selectable>();
            // For a Toggle, adds on or off and the names of its active children that carry no
            // Text. For level toggles, those are badges such as Finished or Good.
            if (g.GetComponent<Toggle>() != null || g.GetComponent<Button>() != null)
            {
                string label = Shows(g);
                parts.Add((g.GetComponent<Toggle>() != null ? "toggle" : "button") + (label == null ? "" : " \"" + label + "\""));
                Toggle t = g.GetComponent<Toggle>();
                if (t != null)
                {
                    parts.Add(t.isOn ? "on" : "off");
                    parts.AddRange(Children(g).Where(c => c.activeSelf && c.GetComponent<Text>() == null).Select(c => c.name));
                }
            }
            else if (text != null && !(g.transform.parent != null && g.transform.parent.GetComponent<Selectable>() != null))
            {
                parts.Add("\"" + Plain(text.text).Replace("\n", " / ") + "\"");
            }
            if (selectable != null && !selectable.interactable)
            {
                parts.Add("locked");
            }
            if (g.GetComponent<Slider>() != null)
            {
                Slider slider = g.GetComponent<Slider>();
                parts.Add(string.Format("slider {0:F2} of {1:F2}..{2:F2}", slider.value, slider.minValue, slider.maxValue));
            }
            if (g.GetComponent<Dropdown>() != null)
            {
                parts.Add("dropdown " + g.GetComponent<Dropdown>().value);
            }
            Image image = g.GetComponent<Image>();
            if (image != null)
            {
                parts.Add(string.Format("image {0}, alpha {1:F2}", image.sprite == null ? "none" : image.sprite.name, image.canvasRenderer.GetAlpha()));
            }
            // Marks a bare object with no Behaviour and no children, such as a star badge, so it
            // still appears. Badges directly under a Toggle are skipped here, because the toggle
            // already names them.
            if (g.GetComponent<Behaviour>() == null && Children(g).Count == 0 && (g.transform.parent == null || g.transform.parent.GetComponent<Toggle>() == null))
            {
                parts.Add("shown");
            }
            RectTransform r = g.GetComponent<RectTransform>();
            // The position appears only when it is off the anchor, as for controls that Scenes
            // places.
            if (r != null && (r.anchoredPosition.x != 0f || r.anchoredPosition.y != 0f))
            {
                parts.Add(string.Format("at {0} anchored {1}", r.anchoredPosition, r.anchorMin));
            }
            // The leading space follows the colon that Screen puts after the path.
            return parts.Count == 0 ? null : " " + string.Join(", ", parts);
        }

        private static List<GameObject> Children(GameObject g)
        {
            // Direct children only, in transform order.
            return Enumerable.Range(0, g.transform.childCount).Select(i => g.transform.GetChild(i).gameObject).ToList();
        }

        /// <summary>
        /// Active objects outside any panel, or inside panels that are open: a panel with an
        /// Animator shows only while its "Open" bool is set.
        /// </summary>
        private static List<GameObject> OnScreen()
        {
            // Computes the visible panels once, so each object is checked against a set.
            HashSet<UnityPanel> visible = new HashSet<UnityPanel>(Visible<UnityPanel>());
            // All is true for an object with no panel above it, so objects outside any panel are
            // kept.
            return UnityEngine.Object.FindObjectsOfType<RectTransform>().Select(t => t.gameObject)
                .Where(g => Panels(g.transform).All(visible.Contains)).ToList();
        }

        private static IEnumerable<UnityPanel> Panels(Transform t)
        {
            // Starts at the object itself, so a panel's own object is judged by its own
            // visibility.
            for (; t != null; t = t.parent)
            {
                if (t.GetComponent<UnityPanel>() != null)
                {
                    yield return t.GetComponent<UnityPanel>();
                }
            }
        }

        private static List<T> Visible<T>() where T : Component
        {
            // A component without an Animator always counts as visible. This is the case for the
            // panels Scenes builds with animated false.
            return UnityEngine.Object.FindObjectsOfType<T>()
                .Where(p => p.GetComponent<Animator>() == null || p.GetComponent<Animator>().GetBool("Open")).ToList();
        }

        private static string Path(GameObject g)
        {
            // Builds the path from the root, for example "Canvas/MenuPanel/Play".
            return g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;
        }

        /// <summary>
        /// The text that an object shows: its own, or its first child's.
        /// </summary>
        private static string Shows(GameObject g)
        {
            // GetComponentInChildren checks the object itself before its children, and gives null
            // when there is no Text at all.
            Text t = g.GetComponentInChildren<Text>();
            return t == null ? null : Plain(t.text);
        }

        private static string Plain(string text)
        {
            // Removes anything between angle brackets, and turns null into an empty string. For
            // example, "<b>PLAY</b>" becomes "PLAY".
            return Regex.Replace(text ?? "", "<[^>]*>", "");
        }

        private static float Yaw(Vector3 v)
        {
            // 0 degrees looks along +z and 90 along +x.
            return (float)(Math.Atan2(v.x, v.z) * 180.0 / Math.PI);
        }

        private static float Pitch(Vector3 v)
        {
            // The angle above the horizontal plane, from -90 straight down to 90 straight up.
            return (float)(Math.Atan2(v.y, Math.Sqrt(v.x * v.x + v.z * v.z)) * 180.0 / Math.PI);
        }

        private static float Number(string s)
        {
            // The invariant culture makes "0.5" parse the same way on any system locale.
            return float.Parse(s, CultureInfo.InvariantCulture);
        }
    }
}
