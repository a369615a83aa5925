using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Does the engine host's part: loads Menu, clicks the chosen aircraft and presses Start, then plays
/// Gameplay at 60 frames a second with the Mouse axes, Fire1, Fire2 now and then, and a click on
/// Continue where it shows. Usage: example [aircraft 1-3] [seconds].
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int aircraft = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 1;
        float seconds = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 30f;
        Host.SetScreen(960, 640);
        Levels.Register();
        Application.LoadLevel("Menu");
        Host.RunFrame();

        Click(Levels.MenuScreenPoint(new Vector3(Levels.planeX[aircraft - 1], 0f, 0f)));
        ((MenuControl)GameObject.Find("MenuControl").GetComponent(typeof(MenuControl))).StartGame();
        Host.RunFrame();

        UIController ui = (UIController)GameObject.FindWithTag("menu").GetComponent(typeof(UIController));
        for (int frame = 0; frame < seconds * 60; frame++)
        {
            Host.SetAxis("Mouse X", 0.5f * (float)Math.Sin(frame / 90.0));
            Host.SetAxis("Mouse Y", 1.5f * (float)Math.Sin(frame / 40.0));
            Host.SetButton("Fire1", true);
            Host.SetButton("Fire2", frame % 180 < 2);
            GUITexture continueButton = (GUITexture)GameObject.Find("Continue").GetComponent(typeof(GUITexture));
            if (continueButton.enabled)
                Click(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f));
            else
                Host.RunFrame();
        }
        Console.WriteLine("Score {0}, lives {1}, high score {2}", ui.playerScore, ui.lives, PlayerPrefs.GetInt("airfighterhighscore"));
    }

    /// <summary>Presses and lets go mouse button 0 at a screen point, one frame each.</summary>
    static void Click(Vector3 point)
    {
        Host.SetMouse(point.x, point.y);
        Host.SetMouseButton(true);
        Host.RunFrame();
        Host.SetMouseButton(false);
        Host.RunFrame();
    }
}
