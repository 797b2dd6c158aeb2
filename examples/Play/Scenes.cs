/*
 * Constructs the Menu, Game and Loading scenes in code and registers each builder with Engine
 * under a scene index. Each builder creates GameObjects with the components the game scripts look
 * for, then sets their public fields by hand. The Menu and Game builders lay panels on a Canvas,
 * give buttons child labels, register prefab templates, and add a modal dialog. Game also gets the
 * player, five rifles, an enemy with hit colliders and thirty level spawners. The helpers in the
 * Parts region fix conventions that Commands relies on. Every UI node gets a RectTransform, each
 * panel is named after its type, and panels that open and close carry an Animator with an Open
 * bool.
 */
using System;
using System.Linq;
using Assets.Scripts.SniperCity;
using Assets.Scripts.SniperCity.Behaviour.Managers;
using Assets.Scripts.SniperCity.Behaviour.UI;
using Assets.Scripts.SniperCity.Behaviour.UI.Managers;
using Assets.Scripts.SniperCity.Behaviour.UI.Panels;
using Assets.Scripts.SniperCity.Behaviour.Weapons;
using Assets.Scripts.SniperCity.Behaviour.Weapons.Base;
using RAIN.Entities;
using UnityEngine;
using UnityEngine.UI;
using UiItem = Assets.Scripts.SniperCity.Behaviour.UI.Item;
using UiLevel = Assets.Scripts.SniperCity.Behaviour.UI.Level;

namespace Play
{
    /// <summary>
    /// Builds the game's scenes in the editor's place: the objects that the scripts find or hold,
    /// with their public fields set as the scenes hold them.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Indices 0 to 2 pair with names; Program starts the game by loading "Menu" by name.
        /// </summary>
        public static void Register()
        {
            Engine.RegisterScene(0, "Menu", BuildMenu);
            Engine.RegisterScene(1, "Game", BuildGame);
            Engine.RegisterScene(2, "Loading", BuildLoading);
        }

        #region Menu

        private static void BuildMenu()
        {
            // The MainCamera tag lets Camera.main, which Screen reads, find this camera.
            GameObject camera = Node("Main Camera", null, typeof(Camera), typeof(PixelDensityCamera));
            camera.tag = "MainCamera";
            Transform canvas = Node("Canvas", null, typeof(RectTransform)).transform;
            // The name "Loader" is what the load command searches for.
            Ui<Loader>("Loader", canvas);

            MenuPanelsManager manager = Ui<MenuPanelsManager>("MenuPanelsManager", canvas);
            // The manager's sound effects play from an AudioSource on its own object.
            manager.FX = manager.gameObject.AddComponent<AudioSource>();
            manager.Tap = Clip("tap");

            // The menu bar gets no Animator, so Commands always treats it as visible while the
            // scene is loaded.
            MenuPanel menu = Panel<MenuPanel>(canvas, false);
            menu.GameName = Label("GameName", menu.transform, "");
            menu.Play = Btn("Play", menu.transform, "PLAY");
            menu.Settings = Btn("Settings", menu.transform, "SETTINGS");
            menu.Store = Btn("Store", menu.transform, "STORE");
            menu.More = Btn("More", menu.transform, "MORE");
            menu.Exit = Btn("Exit", menu.transform, "EXIT");

            MainPanel main = Panel<MainPanel>(canvas, true);
            main.Info = Btn("Info", main.transform, "INFO");
            main.Money = Label("Money", main.transform, "");

            LevelPanel levels = Panel<LevelPanel>(canvas, true);
            levels.Back = Btn("Back", levels.transform, "BACK");
            levels.Play = Btn("Play", levels.transform, "PLAY");
            // The toggle group on the level panel makes tapping a level toggle select it rather
            // than flip it.
            levels.Group = levels.gameObject.AddComponent<ToggleGroup>();
            // One container of size 30, the same count as the level spawners BuildGame makes.
            levels.Containers = new[] { Container("Levels", levels.transform, 30) };
            // The level row is a template handed to Engine.MakePrefab, with its toggle, label and
            // star badges attached below.
            GameObject level = Prefab("Level");
            UiLevel l = level.AddComponent<UiLevel>();
            l.Toggle = level.AddComponent<Toggle>();
            l.Lable = Label("Lable", level.transform, "");
            // The badges are bare RectTransform nodes. Screen lists the active ones by name on the
            // level toggle's line.
            l.Unfinished = Badge("Unfinished", level.transform);
            l.Finished = Badge("Finished", level.transform);
            l.Good = Badge("Good", level.transform);
            l.Excellent = Badge("Excellent", level.transform);
            levels.Level = level;

            SettingsPanel settings = Panel<SettingsPanel>(canvas, true);
            settings.Sensitivity = Ui<Slider>("Sensitivity", settings.transform);
            settings.Hand = Ui<Dropdown>("Hand", settings.transform);
            settings.Apply = Btn("Apply", settings.transform, "APPLY");

            StorePanel store = Panel<StorePanel>(canvas, true);
            store.Icon = Ui<Image>("Icon", store.transform);
            store.Preview = Ui<Image>("Preview", store.transform);
            store.Money = Label("Money", store.transform, "");
            store.Price = Label("Price", store.transform, "");
            store.Equip = Btn("Equip", store.transform, "EQUIP");
            // The store takes an array of containers; a single one of size 5 holds the five
            // rifles.
            store.Container = new[] { Container("Rifles", store.transform, 5) };
            GameObject item = Prefab("Item");
            UiItem i = item.AddComponent<UiItem>();
            // The whole item is the Button, with its Label as a child, so the item can be tapped
            // by the label's text.
            i.Preview = item.AddComponent<Button>();
            i.Label = Label("Label", item.transform, "");
            store.Item = item;

            PreClosePanel preClose = Panel<PreClosePanel>(canvas, true);
            preClose.Yes = Btn("Yes", preClose.transform, "YES");
            preClose.No = Btn("No", preClose.transform, "NO");
            preClose.Rate = Btn("Rate", preClose.transform, "RATE");

            // Both the Menu and Game scenes end with their own ModalDialog on the canvas.
            Dialog(canvas);
        }

        #endregion

        #region Game

        private static void BuildGame()
        {
            // Names the layer once; both hit colliders and the LayerToHit mask use it.
            int enemyLayer = LayerMask.NameToLayer("Enemy");

            PlayerManager player = Node("Player", null, typeof(PlayerManager)).GetComponent<PlayerManager>();
            Node("AI", player.transform, typeof(EntityRig));
            // The camera is a child of the player and the gun a child of the camera, so both
            // follow the player's transform.
            GameObject camera = Node("Main Camera", player.transform, typeof(Camera));
            camera.tag = "MainCamera";
            Transform gun = Node("Gun", camera.transform).transform;
            // In camera space this puts the gun 0.2 right, 0.2 down and 0.5 ahead.
            gun.localPosition = new Vector3(0.2f, -0.2f, 0.5f);

            WeaponsManager weapons = Node("Weapons", null, typeof(WeaponsManager)).GetComponent<WeaponsManager>();
            weapons.ParentWeapons = Node("ParentWeapons", weapons.transform).transform;
            weapons.Position = gun;
            // Each entry is cage, ammo, damage, whether the Reload state exists, then the zoom
            // levels. For example, M24 has cage 5, ammo 20, damage 50, no reload state and zooms
            // 40, 20 and 10. Cheytac is the only one with four zooms.
            weapons.Weapons = new Weapon[]
            {
                Rifle<M24>(weapons.ParentWeapons, 5, 20, 50, false, 40, 20, 10),
                Rifle<AWP>(weapons.ParentWeapons, 5, 25, 60, true, 35, 15, 8),
                Rifle<Bor>(weapons.ParentWeapons, 5, 30, 70, false, 30, 12, 6),
                Rifle<Barrett>(weapons.ParentWeapons, 10, 30, 80, true, 30, 10, 5),
                Rifle<Cheytac>(weapons.ParentWeapons, 7, 35, 100, true, 25, 10, 4, 2)
            };
            weapons.ShowLayer = "Weapon";
            weapons.HideLayer = "Hidden";
            weapons.Blood = Node("Blood", null, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
            // A bit mask with only the enemy layer's bit set.
            weapons.LayerToHit = 1 << enemyLayer;
            CameraPresent present = Node("Bullet Camera", null, typeof(Camera), typeof(CameraPresent)).GetComponent<CameraPresent>();
            // The bullet camera starts disabled, so Screen leaves it out of the camera list.
            present.GetComponent<Camera>().enabled = false;
            weapons.HeadshotHandler = Node("Bullet", null, typeof(HeadshotHandler)).GetComponent<HeadshotHandler>();
            weapons.HeadshotHandler.PresentCamera = present;
            weapons.HeadshotHandler.GunPosition = gun;
            weapons.HeadshotHandler.speed = 40f;

            // The enemy template has no RectTransform, so OnScreen, which starts from
            // RectTransforms, never lists enemies as UI.
            GameObject enemy = Prefab("Enemy", false);
            HealthElement health = enemy.AddComponent<HealthElement>();
            // The body box is 1.6 high and centred at 0.8, so it spans the ground up to 1.6.
            GameObject body = Node("Body", enemy.transform, typeof(BoxCollider), typeof(DamageBody));
            body.layer = enemyLayer;
            body.transform.localPosition = new Vector3(0f, 0.8f, 0f);
            body.GetComponent<BoxCollider>().size = new Vector3(0.6f, 1.6f, 0.4f);
            body.GetComponent<DamageBody>().healthElement = health;
            // The head sphere is centred at 1.8 with radius 0.15, so it spans 1.65 to 1.95, just
            // above the body. Both colliders feed the same HealthElement.
            GameObject head = Node("Head", enemy.transform, typeof(SphereCollider), typeof(DamageHead));
            head.layer = enemyLayer;
            head.transform.localPosition = new Vector3(0f, 1.8f, 0f);
            head.GetComponent<SphereCollider>().radius = 0.15f;
            head.GetComponent<DamageHead>().healthElement = health;

            // Each level: the player on a roof, one to three enemies ahead, further on each level.
            LevelManager levels = Node("Levels", null, typeof(LevelManager)).GetComponent<LevelManager>();
            // Thirty levels, matching the size of the Menu's level container.
            levels.Levels = new LevelSpawner[30];
            for (int n = 0; n < 30; n++)
            {
                Transform spot = Node("Level " + (n + 1), levels.transform).transform;
                Transform sniper = Node("Sniper", spot).transform;
                // The sniper stands 3 units above the level's origin.
                sniper.localPosition = new Vector3(0f, 3f, 0f);
                // The enemy count cycles 1, 2, 3: level 1 has one, level 2 two, level 3 three,
                // level 4 one again.
                int count = 1 + n % 3;
                levels.Levels[n] = new LevelSpawner
                {
                    Sniper = sniper,
                    Spawners = Enumerable.Range(0, count).Select(k =>
                    {
                        Spawner s = Node("Spawner", spot, typeof(Spawner)).GetComponent<Spawner>();
                        // Spreads spawners 8 apart around x = 0, and sets distance at 20 + n. For
                        // example, three give x = -8, 0, 8 and two give -4, 4. Level 1 is at z =
                        // 20 and level 30 at z = 49.
                        s.transform.localPosition = new Vector3((k - (count - 1) / 2f) * 8f, 0f, 20f + n);
                        // Turned 180 degrees about y, so the spawners face back along -z toward
                        // the sniper.
                        s.transform.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
                        // Every spawner of every level shares the one enemy template.
                        s.Enemy = enemy;
                        return s;
                    }).ToArray()
                };
            }

            Transform canvas = Node("Canvas", null, typeof(RectTransform)).transform;
            GamePanelsManager manager = Ui<GamePanelsManager>("GamePanelsManager", canvas);
            manager.FX = manager.gameObject.AddComponent<AudioSource>();
            manager.Tap = Clip("tap");
            manager.Win = Clip("win");
            manager.Lose = Clip("lose");
            manager.Congratulation = Clip("congratulation");

            GamePanel game = Panel<GamePanel>(canvas, false);
            game.Radar = Ui<Radar>("Radar", game.transform);
            game.Radar.Blip = Prefab("Blip");
            game.Radar.Blip.AddComponent<Image>();
            game.Joystick = Ui<Joystick>("Joystick", game.transform);
            // Anchored at the bottom-left corner and placed 250 right and 250 up from it.
            Place(game.Joystick, Vector2.zero, 250f, 250f);
            game.Scope = Ui<Scope>("Scope", game.transform);
            game.Scope.Zoom = Ui<Slider>("Zoom", game.Scope.transform);
            // Anchored at the middle of the right edge and placed 150 to its left.
            Place(game.Scope.Zoom, new Vector2(1f, 0.5f), -150f, 0f);
            // The scope starts inactive, including its zoom slider.
            game.Scope.gameObject.SetActive(false);
            game.Health = Ui<Slider>("Health", game.transform);
            // The health bar starts full.
            game.Health.value = 1f;
            game.Pause = Btn("Pause", game.transform, "PAUSE");
            game.Aim = Btn("Aim", game.transform, "AIM");
            // Aim and Fire share the bottom-right anchor, 200 in from the edge, with Aim 200 above
            // Fire.
            Place(game.Aim, Vector2.right, -200f, 400f);
            game.Fire = Btn("Fire", game.transform, "FIRE");
            Place(game.Fire, Vector2.right, -200f, 200f);
            // The button is named Select but shows "WEAPONS", so either word finds it.
            game.Select = Btn("Select", game.transform, "WEAPONS");
            game.Crosshair = Ui<Image>("Crosshair", game.transform);
            game.Icon = Ui<Image>("Icon", game.transform);
            game.Ammo = Label("Ammo", game.transform, "");

            PausePanel pause = Panel<PausePanel>(canvas, false);
            pause.Menu = Btn("Menu", pause.transform, "MENU");
            pause.Resume = Btn("Resume", pause.transform, "RESUME");
            pause.Replay = Btn("Replay", pause.transform, "REPLAY");

            WinPanel win = Panel<WinPanel>(canvas, false);
            win.Menu = Btn("Menu", win.transform, "MENU");
            win.Replay = Btn("Replay", win.transform, "REPLAY");
            win.Next = Btn("Next", win.transform, "NEXT");
            win.Stars = Stars(win.transform);
            win.Reward = Label("Reward", win.transform, "");

            LosePanel lose = Panel<LosePanel>(canvas, false);
            lose.Menu = Btn("Menu", lose.transform, "MENU");
            lose.Replay = Btn("Replay", lose.transform, "REPLAY");

            OutOfAmmoPanel outOfAmmo = Panel<OutOfAmmoPanel>(canvas, false);
            outOfAmmo.Menu = Btn("Menu", outOfAmmo.transform, "MENU");
            outOfAmmo.Replay = Btn("Replay", outOfAmmo.transform, "REPLAY");

            CompletePanel complete = Panel<CompletePanel>(canvas, false);
            complete.Menu = Btn("Menu", complete.transform, "MENU");
            complete.More = Btn("More", complete.transform, "MORE");
            complete.Stars = Stars(complete.transform);
            complete.Reward = Label("Reward", complete.transform, "");

            SelectWeaponPanel select = Panel<SelectWeaponPanel>(canvas, false);
            select.Money = Label("Money", select.transform, "");
            select.ClosePanel = Btn("Close", select.transform, "CLOSE");
            select.Container = Container("Rifles", select.transform, 5);
            GameObject row = Prefab("WeaponItem");
            WeaponItem w = row.AddComponent<WeaponItem>();
            w.Icon = Ui<Image>("Icon", row.transform);
            w.Price = Label("Price", row.transform, "");
            // The equip label starts empty, and EquipText is the Text child that Btn made.
            w.Equip = Btn("Equip", row.transform, "");
            w.EquipText = w.Equip.GetComponentInChildren<Text>();
            select.WeaponItem = row;

            Dialog(canvas);

            // Last, so the rifles have loaded their cages when it reads them in Awake.
            GameManager gameManager = Node("GameManager", null, typeof(GameManager)).GetComponent<GameManager>();
            gameManager.PlayerManager = player;
            gameManager.WeaponsManager = weapons;
            gameManager.GamePanelsManager = manager;
            gameManager.LevelManager = levels;
        }

        /// <summary>
        /// Builds one rifle under the given parent. The rifle's type name becomes its object name
        /// and the prefix of its clip names.
        /// </summary>
        private static Weapon Rifle<T>(Transform parent, int cage, int ammo, float damage, bool reload, params int[] zoom) where T : Weapon
        {
            string name = typeof(T).Name;
            T w = Node(name, parent).AddComponent<T>();
            w.Cage = cage;
            w.Ammo = ammo;
            w.Damage = damage;
            w.BoltSpeed = 2f;
            w.ReloadSpeed = 1f;
            w.Multiplicity = zoom;
            w.Anim = w.gameObject.AddComponent<Animator>();
            // Every rifle's Animator has Shoot and Bolt; only those built with reload set also get
            // Reload.
            w.Anim.parameters = (reload ? new[] { "Shoot", "Bolt", "Reload" } : new[] { "Shoot", "Bolt" })
                .Select(p => new AnimatorControllerParameter { name = p }).ToArray();
            w.AudioSource = w.gameObject.AddComponent<AudioSource>();
            // Clip names carry the rifle's name, for example "AWP shot".
            w.ShootAudio = Clip(name + " shot");
            w.BoltAudio = Clip(name + " bolt");
            w.ReloadAudio = Clip(name + " reload");
            w.ZoomInAudio = Clip("zoom in");
            w.ZoomOutAudio = Clip("zoom out");
            w.WeaponCamera = Node("Camera", w.transform, typeof(Camera)).GetComponent<Camera>();
            // The weapon camera renders only the "Weapon" layer, the same name WeaponsManager gets
            // as ShowLayer.
            w.WeaponCamera.cullingMask = 1 << LayerMask.NameToLayer("Weapon");
            return w;
        }

        private static Stars Stars(Transform parent)
        {
            // A Stars object with three badge children, used by both the Win and Complete panels.
            Stars stars = Ui<Stars>("Stars", parent);
            stars.Finished = Badge("Finished", stars.transform);
            stars.Good = Badge("Good", stars.transform);
            stars.Excellent = Badge("Excellent", stars.transform);
            return stars;
        }

        #endregion

        #region Loading

        private static void BuildLoading()
        {
            // The manager is a root with its visuals under it, since it alone outlives the scene.
            LoadingScreenManger manager = Node("LoadingScreen", null, typeof(RectTransform)).AddComponent<LoadingScreenManger>();
            Message message = Ui<Message>("Message", manager.transform);
            // The Text sits on the Message object itself rather than on a child.
            message.Text = message.gameObject.AddComponent<Text>();
            Beginning beginning = Ui<Beginning>("Beginning", manager.transform);
            beginning.Icon = Ui<Image>("Icon", beginning.transform);
            Done done = Ui<Done>("Done", manager.transform);
            done.Icon = Ui<Image>("Icon", done.transform);
            Progress progress = Ui<Progress>("Progress", manager.transform);
            progress.Slider = progress.gameObject.AddComponent<Slider>();
            Overlay overlay = Ui<Overlay>("Overlay", manager.transform);
            overlay.FadeOverlay = overlay.gameObject.AddComponent<Image>();
            manager.VisualizeLabel = message;
            manager.BeginningIcon = beginning;
            manager.DoneIcon = done;
            manager.Progress = progress;
            manager.Overlay = overlay;
        }

        #endregion

        #region Parts

        private static GameObject Node(string name, Transform parent, params Type[] components)
        {
            // With a null parent the object stays a scene root.
            GameObject g = new GameObject(name, components);
            if (parent != null)
            {
                // Passing false keeps the new object's local position, rotation and scale as they
                // are, instead of adjusting them to preserve a world pose.
                g.transform.SetParent(parent, false);
            }
            return g;
        }

        private static GameObject Badge(string name, Transform parent)
        {
            // A badge is only a RectTransform, so Describe reports it as "shown" while it is
            // active.
            return Node(name, parent, typeof(RectTransform));
        }

        private static T Ui<T>(string name, Transform parent) where T : Component
        {
            // Every UI node gets a RectTransform, which is what makes it visible to Commands'
            // OnScreen.
            return Node(name, parent, typeof(RectTransform)).AddComponent<T>();
        }

        private static GameObject Prefab(string name, bool ui = true)
        {
            // UI templates get a RectTransform; the enemy template is built without one.
            GameObject g = ui ? Node(name, null, typeof(RectTransform)) : Node(name, null);
            Engine.MakePrefab(g);
            return g;
        }

        /// <summary>
        /// Every panel but the menu bar carries an Animator with the "Open" bool.
        /// </summary>
        private static T Panel<T>(Transform canvas, bool animated) where T : Component
        {
            // Naming the panel after its type yields paths such as "Canvas/SettingsPanel/Apply".
            T panel = Ui<T>(typeof(T).Name, canvas);
            if (animated)
            {
                // The Animator has only the Open bool. Commands counts the panel as hidden until
                // that bool reads true.
                panel.gameObject.AddComponent<Animator>().parameters = new[] { new AnimatorControllerParameter { name = "Open" } };
            }
            return panel;
        }

        private static Text Label(string name, Transform parent, string text)
        {
            Text t = Ui<Text>(name, parent);
            t.text = text;
            return t;
        }

        private static Button Btn(string name, Transform parent, string label)
        {
            Button b = Ui<Button>(name, parent);
            // The label is a child named "Text", which Shows reads, so a button can be tapped by
            // its text, such as "PLAY".
            Label("Text", b.transform, label);
            return b;
        }

        private static Container Container(string name, Transform parent, int size)
        {
            Container c = Ui<Container>(name, parent);
            c.Size = size;
            return c;
        }

        private static void Place(Component c, Vector2 anchor, float x, float y)
        {
            // Equal min and max anchors pin the element to one point, and anchoredPosition offsets
            // it from there.
            RectTransform r = c.GetComponent<RectTransform>();
            r.anchorMin = anchor;
            r.anchorMax = anchor;
            r.anchoredPosition = new Vector2(x, y);
        }

        private static AudioClip Clip(string name)
        {
            // The clip has a name and nothing else.
            return new AudioClip { name = name };
        }

        private static void Dialog(Transform canvas)
        {
            ModalDialog dialog = Ui<ModalDialog>("ModalDialog", canvas);
            // The visuals sit under a separate Dialog child, whose active state is what Shown
            // checks.
            dialog.Dialog = Node("Dialog", dialog.transform, typeof(RectTransform));
            dialog.Header = Label("Header", dialog.Dialog.transform, "");
            dialog.Label = Label("Label", dialog.Dialog.transform, "");
            dialog.Button1 = Btn("Button1", dialog.Dialog.transform, "");
            // Button1Text is the child Text that Btn created.
            dialog.Button1Text = dialog.Button1.GetComponentInChildren<Text>();
        }

        #endregion
    }
}
