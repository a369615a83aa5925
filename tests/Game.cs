using System;
using System.Reflection;
using UnityEngine;

/// <summary>Plays the levels of example/ as a player would: clicks, buttons, axes and frames.</summary>
static class Game
{
    public static MenuControl Menu()
    {
        Host.Reset();
        Levels.Register();
        Application.LoadLevel(0);
        Host.RunFrame();
        return Find<MenuControl>("MenuControl");
    }

    /// <summary>Chooses the aircraft in the Menu, presses Start and runs until Gameplay has started.</summary>
    public static UIController Gameplay(int aircraft)
    {
        Menu();
        Click(Levels.MenuScreenPoint(new Vector3(Levels.planeX[aircraft - 1], 0f, 0f)));
        Find<MenuControl>("MenuControl").StartGame();
        Frames(2);
        return Find<UIController>("UI Root");
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Host.RunFrame();
    }

    public static void Seconds(float seconds) { Frames((int)Math.Round(seconds * 60)); }

    public static void Click(Vector3 point)
    {
        Host.SetMouse(point.x, point.y);
        Host.SetMouseButton(true);
        Host.RunFrame();
        Host.SetMouseButton(false);
        Host.RunFrame();
    }

    public static void Press(string button)
    {
        Host.SetButton(button, true);
        Host.RunFrame();
        Host.SetButton(button, false);
        Host.RunFrame();
    }

    public static T Find<T>(string name) where T : Component { return (T)GameObject.Find(name).GetComponent(typeof(T)); }

    public static player Player()
    {
        GameObject aircraft = GameObject.FindWithTag("Player");
        return aircraft ? (player)aircraft.GetComponent(typeof(player)) : null;
    }

    public static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }

    /// <summary>Reads a serialized field, private or not, as the inspector shows it.</summary>
    public static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
    }

    public static GameObject Spawn(GameObject prefab, Vector3 position)
    {
        return (GameObject)UnityEngine.Object.Instantiate(prefab, position, Quaternion.identity);
    }

    /// <summary>Spawns a prefab on the target and runs two frames, so a physics step has seen it.</summary>
    public static void Hit(GameObject target, GameObject prefab)
    {
        Spawn(prefab, target.transform.position);
        Frames(2);
    }

    /// <summary>Runs frames until the scene holds an object with the tag, at most the seconds given.</summary>
    public static GameObject WaitFor(string tag, float seconds)
    {
        for (int i = 0; i < seconds * 60 && !GameObject.FindWithTag(tag); i++) Host.RunFrame();
        return GameObject.FindWithTag(tag);
    }
}
