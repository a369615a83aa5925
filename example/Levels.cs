/*
 * Builds the Menu and Gameplay levels in code and registers each builder with Host under the level
 * name that Program passes to Application.LoadLevel. Each builder creates its scene objects and
 * prefabs, then fills the scripts' references: public fields are assigned directly and other
 * fields are set by name through Set. Prefab and Box make collider objects, Child hangs named
 * children off a parent at a local offset, and HiddenText and HiddenButton make disabled GUI
 * objects. Program reads planeX and MenuScreenPoint to click a Menu aircraft where this code drew
 * it.
 */
using System;
using System.Reflection;
using ObvaZo.VJoy;
using UnityEngine;

/// <summary>
/// The two levels of the build list, made in code as the engine would load them from the scene
/// files: the objects, names, tags, components, colliders, rigidbodies and serialized references
/// that the scripts look up or read. Art and sound are blank placeholders.
/// </summary>
public static class Levels
{
    /// <summary>Where the Menu camera stands, looking along +z at the three aircraft.</summary>
    public static readonly Vector3 menuCamera = new Vector3(0f, 0f, -10f);
    /// <summary>
    /// x of plane1 to plane3 in Menu; Program indexes it with the chosen aircraft minus one, so
    /// aircraft 1 to 3 map to -4, 0 and 4, and the click lands on the box built at that x.
    /// </summary>
    public static readonly float[] planeX = { -4f, 0f, 4f };

    public static void Register()
    {
        // These names must match the strings passed to Application.LoadLevel; Program loads "Menu"
        // first.
        Host.AddLevel("Menu", Menu);
        Host.AddLevel("Gameplay", Gameplay);
    }

    /// <summary>The screen point (pixels from the bottom left) where the Menu camera shows a world point.</summary>
    public static Vector3 MenuScreenPoint(Vector3 world)
    {
        // Projects with a vertical view angle of 60 degrees (half-angle pi/6), with the width
        // scaled by the aspect ratio. For plane3 at (4,0,0) on a 960x640 screen: distance 10,
        // aspect 1.5, 4/(10*0.577*1.5) = 0.462, so x = 480*1.462 ≈ 702 and y = 320.
        float tan = (float)Math.Tan(Math.PI / 6), distance = world.z - menuCamera.z;
        float aspect = (float)Screen.width / Screen.height;
        return new Vector3(Screen.width * 0.5f * (1 + (world.x - menuCamera.x) / (distance * tan * aspect)),
            Screen.height * 0.5f * (1 + (world.y - menuCamera.y) / (distance * tan)), 0f);
    }

    static void Menu()
    {
        Camera("Main Camera", menuCamera);
        Transform[] planes = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            // Solid 2x1x1 boxes that spin with Rotate; the array keeps their transforms for
            // MenuControl's plane1 to plane3 fields.
            GameObject plane = Box("plane" + (i + 1), new Vector3(planeX[i], 0f, 0f), new Vector3(2f, 1f, 1f), false);
            plane.AddComponent<Rotate>();
            planes[i] = plane.transform;
        }
        GameObject panelControl = new GameObject("PanelControl");
        Child(panelControl, "Label").AddComponent<UILabel>().text = "Start";
        Child(panelControl, "Button");
        GameObject panelInfo = new GameObject("PanelInfo");
        // Every string passed to Set, including damagaBar as spelled, must name a field exactly:
        // otherwise GetField returns null and SetValue throws.
        MenuControl menu = new GameObject("MenuControl").AddComponent<MenuControl>();
        Set(menu, "plane1", planes[0]);
        Set(menu, "plane2", planes[1]);
        Set(menu, "plane3", planes[2]);
        Set(menu, "healthBar", Child(panelInfo, "healthBar").AddComponent<UISlider>().transform);
        Set(menu, "damagaBar", Child(panelInfo, "damagaBar").AddComponent<UISlider>().transform);
        Set(menu, "PanelControl", panelControl.transform);
        Set(menu, "PanelInfo", panelInfo.transform);
    }

    static void Gameplay()
    {
        // Stands at height 2.5, the same height as enemyBase and the centres of both destroyers.
        Camera("Main Camera", new Vector3(0f, 2.5f, -6f));
        GameObject enemyBullet = Prefab("enemyBullet", "enemyBullet", new Vector3(0.2f, 0.2f, 0.2f), true);
        enemyBullet.AddComponent<enemyBullet>();
        GameObject sparks = Host.MakePrefab("sparks");
        GameObject explosion = Host.MakePrefab("explosion");
        GameObject explosionSound = Host.MakePrefab("explosionSound");
        explosionSound.AddComponent<AudioSource>().clip = Host.MakeClip("explosion", 1.5f);
        explosionSound.AddComponent<explosionSound>();

        // enemyScript is kept so the loop below can hand the five bonus prefabs to its fields of
        // the same names; only the plain enemy gets them, not bigEnemy.
        GameObject enemyPrefab = Prefab("enemy", "enemy", new Vector3(1f, 0.6f, 2f), false);
        enemy enemyScript = enemyPrefab.AddComponent<enemy>();
        EnemyParts(enemyScript, enemyBullet, sparks, explosionSound, explosion);
        foreach (string bonus in new[] { "rocketBonus", "bulletSpeedBonus", "capsuleBonus", "healthBonus", "lifeBonus" })
        {
            // Each bonus prefab's name, tag and target field all use the same string.
            GameObject bonusPrefab = Prefab(bonus, bonus, new Vector3(0.5f, 0.5f, 2f), true);
            bonusPrefab.AddComponent<addForce>();
            Set(enemyScript, bonus, bonusPrefab);
        }

        GameObject bigEnemyPrefab = Prefab("bigEnemy", "bigEnemy", new Vector3(2f, 1.2f, 2f), false);
        EnemyParts(bigEnemyPrefab.AddComponent<bigEnemy>(), enemyBullet, sparks, explosionSound, explosion);

        GameObject bullet = Prefab("bullet", "bullet", new Vector3(0.2f, 0.2f, 0.2f), true);
        bullet.AddComponent<playerBullet>();
        GameObject rocket = Prefab("rocket", "rocket", new Vector3(0.4f, 0.15f, 0.15f), false);
        Child(rocket, "SmokeTrail").AddComponent<ParticleEmitter>();

        GameObject enemyBaseObject = new GameObject("enemyBase");
        // Enemies spawn at this x (4.5), which lies between the destroyers built below. Their
        // 2-wide boxes span -7 to -5 and 7 to 9, so a new enemy starts inside neither.
        enemyBaseObject.transform.position = new Vector3(4.5f, 2.5f, 0f);
        enemyBase attack = enemyBaseObject.AddComponent<enemyBase>();
        attack.enemy = enemyPrefab;
        attack.bigEnemy = bigEnemyPrefab;
        // While disabled, enemyBase.Update does not run and no enemy is sent until the component
        // is enabled. UIController receives this object through its EnemyBase field below.
        attack.enabled = false;

        GameObject scores = new GameObject("scores");
        scores.AddComponent<GUIText>().text = "Score 0";
        scores.AddComponent<gui>();
        HiddenText("CountDown").AddComponent<countDown>();
        HiddenText("CountDown2").AddComponent<countDown2>();
        HiddenButton("nextLevel", 0.3f).AddComponent<nextLevel>();
        Box("objectDestroyerLeft", new Vector3(-6f, 2.5f, 0f), new Vector3(2f, 20f, 20f), true).AddComponent<objectDestroyer>();
        Box("objectDestroyerRight", new Vector3(8f, 2.5f, 0f), new Vector3(2f, 20f, 20f), true).AddComponent<objectDestroyer>();

        VirtualJoystick.AnalogPad pad = new VirtualJoystick.AnalogPad();
        pad.tag = "Move";
        pad.drawMode = VJDrawMode.AlwaysShow;
        pad.positionOrigin = VJOrigin.BottomLeft;
        pad.anchorPoint = VJAnchorPoint.BottomLeft;
        // A 160-pixel square, 20 pixels in from the bottom-left corner, as positionOrigin and
        // anchorPoint select; both textures are blank.
        pad.analogPadDrawArea = new Rect(20f, 20f, 160f, 160f);
        pad.analogPadFrame = new Texture2D(128, 128);
        pad.analogPadLever = new Texture2D(64, 64);
        VirtualJoystick joyStick = new GameObject("VirtualJoystick").AddComponent<VirtualJoystick>();
        joyStick.analogPads = new[] { pad };
        joyStick.buttons = new VirtualJoystick.Button[0];
        joyStick.toggles = new VirtualJoystick.Toggle[0];

        GameObject root = new GameObject("UI Root");
        // Program finds UIController with FindWithTag("menu"), so this tag must stay on the root.
        root.tag = "menu";
        UIController ui = root.AddComponent<UIController>();
        GameObject panelLifeText = Child(root, "PanelLifeText");
        GameObject panelGameOver = Child(root, "PanelGameOver");
        GameObject panelPause = Child(root, "PanelPause");
        Set(ui, "PanelControl", Child(root, "PanelControl"));
        Set(ui, "PanelJoyStick", Child(root, "PanelJoyStick"));
        Set(ui, "PanelLifeText", panelLifeText);
        Set(ui, "PanelGameOver", panelGameOver);
        Set(ui, "PanelPause", panelPause);
        Set(ui, "YourScoreLabel", Child(panelGameOver, "YourScoreLabel").AddComponent<UILabel>().gameObject);
        Set(ui, "HighScoreLabel", Child(panelGameOver, "HighScoreLabel").AddComponent<UILabel>().gameObject);
        Set(ui, "PauseButton", Child(root, "PauseButton"));
        Set(ui, "EnemyBase", enemyBaseObject);
        Set(ui, "lifeText", Child(panelLifeText, "lifeText").AddComponent<UILabel>().gameObject);
        Set(ui, "soundButton", Child(panelPause, "soundButton").AddComponent<UITexture>().gameObject);
        Set(ui, "soundOn", new Texture2D(64, 64));
        Set(ui, "soundOff", new Texture2D(64, 64));
        // PlayerPrefab1 to PlayerPrefab3 each get their own Aircraft build, but all three share
        // the same bullet, rocket, explosion, sound and sparks prefabs.
        for (int i = 1; i <= 3; i++) Set(ui, "PlayerPrefab" + i, Aircraft("Aircraft" + i, bullet, rocket, explosion, explosionSound, sparks));
        ui.joyStick = joyStick;

        // Centred at half the screen height, which is the screen centre Program clicks whenever
        // Continue's texture is enabled; nextLevel sits lower, at 0.3.
        GameObject continueButton = HiddenButton("Continue", 0.5f);
        continueButton.AddComponent<ContinueScript>().uiControl = ui;
    }

    static GameObject Aircraft(string name, GameObject bullet, GameObject rocket, GameObject explosion, GameObject explosionSound, GameObject sparks)
    {
        // Flying, the aircraft is turned -90 degrees about y: its local -z points along world +x.
        GameObject aircraft = Prefab(name, "Player", new Vector3(1f, 0.5f, 1f), false);
        aircraft.AddComponent<AudioSource>();
        player script = aircraft.AddComponent<player>();
        script.bullet = bullet;
        // With the turn noted above, -0.8 in z puts bulletPlace 0.8 ahead along world +x and 0.1
        // below the centre.
        script.bulletPlace = Child(aircraft, "bulletPlace", new Vector3(0f, -0.1f, -0.8f)).transform;
        script.rocket = rocket;
        script.explosionPrefab = explosion;
        script.explosionSound = explosionSound;
        script.sparks = sparks;
        script.lifeBar = Child(aircraft, "lifeBar", new Vector3(0f, 0.5f, 0f));
        // The four rocket places form two pairs mirrored across x.
        script.rocketPlace1 = Child(aircraft, "rocketPlace1", new Vector3(0.3f, -0.2f, -0.2f)).transform;
        script.rocketPlace2 = Child(aircraft, "rocketPlace2", new Vector3(-0.3f, -0.2f, -0.2f)).transform;
        script.rocketPlace3 = Child(aircraft, "rocketPlace3", new Vector3(0.5f, -0.2f, 0f)).transform;
        script.rocketPlace4 = Child(aircraft, "rocketPlace4", new Vector3(-0.5f, -0.2f, 0f)).transform;
        script.bulletSound = Host.MakeClip("shot", 0.2f);
        script.rocketSound = Host.MakeClip("rocket", 0.5f);
        script.powerUp = Host.MakeClip("powerUp", 0.5f);
        script.impact = Host.MakeClip("impact", 0.2f);
        // The shield's 2x1.5x2 trigger box is larger than the aircraft's 1x0.5x1 collider on every
        // axis, so it encloses the aircraft.
        GameObject shield = Child(aircraft, "capsule");
        Collider shieldCollider = shield.AddComponent<Collider>();
        shieldCollider.size = new Vector3(2f, 1.5f, 2f);
        shieldCollider.isTrigger = true;
        shield.AddComponent<AudioSource>();
        capsule capsuleScript = shield.AddComponent<capsule>();
        capsuleScript.sparks = sparks;
        capsuleScript.collisionSound = Host.MakeClip("shield", 0.2f);
        return aircraft;
    }

    /// <summary>An enemy's sound source, its bulletPlace ahead of it on the left, its lifeBar and the prefabs it uses.</summary>
    static void EnemyParts(MonoBehaviour foe, GameObject enemyBullet, GameObject sparks, GameObject explosionSound, GameObject explosion)
    {
        // Takes a MonoBehaviour and sets fields by name so that enemy and bigEnemy, which are
        // different types, can share one routine as long as their field names match.
        GameObject enemyObject = foe.gameObject;
        enemyObject.AddComponent<AudioSource>();
        // Reads the collider that Prefab added, so the object must be built by Prefab first. With
        // size.x of 1 the enemy's bulletPlace sits at -0.8; with 2, bigEnemy's sits at -1.6.
        Set(foe, "bulletPlace", Child(enemyObject, "bulletPlace", new Vector3(-0.8f * enemyObject.GetComponent<Collider>().size.x, 0f, 0f)).transform);
        Set(foe, "lifeBar", Child(enemyObject, "lifeBar", new Vector3(0f, 0.6f, 0f)));
        Set(foe, "bullet", enemyBullet);
        Set(foe, "sparks", sparks);
        Set(foe, "explosionSound", explosionSound);
        Set(foe, "explosionPrefab", explosion);
        Set(foe, "bulletSound", Host.MakeClip("enemyShot", 0.2f));
        Set(foe, "impact", Host.MakeClip("impact", 0.2f));
    }

    static void Camera(string name, Vector3 position)
    {
        GameObject camera = new GameObject(name);
        // MainCamera is the tag that Unity's Camera.main searches for.
        camera.tag = "MainCamera";
        camera.transform.position = position;
        camera.AddComponent<Camera>();
    }

    /// <summary>A prefab with a tag, a rigidbody and a box collider.</summary>
    static GameObject Prefab(string name, string tag, Vector3 size, bool trigger)
    {
        GameObject prefab = Host.MakePrefab(name);
        prefab.tag = tag;
        // Every prefab gets a Rigidbody; scene objects made by Box do not.
        prefab.AddComponent<Rigidbody>();
        Collider collider = prefab.AddComponent<Collider>();
        collider.size = size;
        collider.isTrigger = trigger;
        return prefab;
    }

    static GameObject Box(string name, Vector3 position, Vector3 size, bool trigger)
    {
        GameObject box = new GameObject(name);
        box.transform.position = position;
        Collider collider = box.AddComponent<Collider>();
        collider.size = size;
        collider.isTrigger = trigger;
        return box;
    }

    static GameObject HiddenText(string name)
    {
        GUIText text = new GameObject(name).AddComponent<GUIText>();
        text.enabled = false;
        return text.gameObject;
    }

    /// <summary>A hidden 128x64 GUITexture centred at half the screen's width and the given height.</summary>
    static GameObject HiddenButton(string name, float y)
    {
        GameObject button = new GameObject(name);
        // A GUITexture's position is in viewport units from 0 to 1. The pixelInset below shifts
        // the texture by half its 128x64 size so it is centred on that point.
        button.transform.position = new Vector3(0.5f, y, 0f);
        GUITexture texture = button.AddComponent<GUITexture>();
        texture.texture = new Texture2D(128, 64);
        texture.pixelInset = new Rect(-64f, -32f, 128f, 64f);
        texture.enabled = false;
        return button;
    }

    static GameObject Child(GameObject parent, string name) { return Child(parent, name, Vector3.zero); }

    static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        GameObject child = new GameObject(name);
        // The parent is set before localPosition because Unity's parent setter keeps the world
        // position. In the other order, the offset would be taken as a world position.
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        return child;
    }

    /// <summary>Sets a serialized field by name, private or not, as the engine's loader does.</summary>
    static void Set(object target, string field, object value)
    {
        // GetType returns the runtime type, and with these flags private fields declared on a base
        // class are not found.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
