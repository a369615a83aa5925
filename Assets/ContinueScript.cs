/*
 * Offers a continue after death: Death calls OnGameOver when no lives remain, otherwise shows this
 * GUI texture, and tapping the texture respawns the player and re-links enemies and the joystick
 * to it.
 */
using System;
using UnityEngine;


[Serializable]
public class ContinueScript : MonoBehaviour
{
    public GameObject Player;
    public GameObject PlayerPrefab1;
    public GameObject PlayerPrefab2;
    public GameObject PlayerPrefab3;
    public UIController uiControl;

    public virtual void Death()
    {
        if (uiControl.lives <= 0)
        {
            uiControl.OnGameOver();
        }
        else
        {
            this.guiTexture.enabled = true;
        }
    }

    public virtual void OnMouseDown()
    {
        // CreateObject must run first because it replaces uiControl.PlayerObject, which the last
        // lines read.
        uiControl.CreateObject();
        enemyBase enemyBaseComponent = (enemyBase) GameObject.Find("enemyBase").GetComponent(typeof(enemyBase));
        enemyBaseComponent.enabled = true;
        enemy.follow = true;
        bigEnemy.playerAirplane = GameObject.FindWithTag("Player");
        this.guiTexture.enabled = false;
        player player = (player) uiControl.PlayerObject.GetComponent(typeof(player));
        player.joyStick = uiControl.joyStick;
    }
}
