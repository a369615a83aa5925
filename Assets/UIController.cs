/*
 * Runs the gameplay scene. Start scales and resets the panels, spawns the plane chosen in the menu
 * through the static playerIndex and playerHealth, links enemies and the joystick to it, and
 * restores the stored sound setting. Lives, score, high score and pause state live here. Button
 * handlers and other scripts change them, such as ContinueScript, which calls CreateObject to
 * respawn and OnGameOver when lives run out. Scene changes go through Application.LoadLevel.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class UIController : MonoBehaviour
{
    /// <summary>
    /// Static, so the value set in the menu survives the scene load; 1, 2 or 3 selects the matching
    /// prefab.
    /// </summary>
    [NonSerialized]
    public static int playerIndex = 1;
    /// <summary>
    /// AddLife and SubLife keep this between 0 and 3.
    /// </summary>
    [HideInInspector]
    public int lives = 2;
    [SerializeField]
    public GameObject Player;
    [SerializeField]
    private GameObject PlayerPrefab1;
    [SerializeField]
    private GameObject PlayerPrefab2;
    [SerializeField]
    private GameObject PlayerPrefab3;
    [SerializeField]
    public GameObject PlayerObject;
    [SerializeField]
    private GameObject PanelControl;
    [SerializeField]
    private GameObject PanelJoyStick;
    [SerializeField]
    private GameObject PanelLifeText;
    [SerializeField]
    private GameObject PanelGameOver;
    [SerializeField]
    private GameObject PanelPause;
    [SerializeField]
    private GameObject YourScoreLabel;
    [SerializeField]
    private GameObject PauseButton;
    [SerializeField]
    private GameObject EnemyBase;
    [SerializeField]
    private GameObject HighScoreLabel;
    [SerializeField]
    public ObvaZo.VJoy.VirtualJoystick joyStick;
    [SerializeField]
    private GameObject lifeText;
    [SerializeField]
    private GameObject soundButton;
    [SerializeField]
    private Texture soundOn;
    [SerializeField]
    private Texture soundOff;
    private bool isSoundOn;
    public int playerScore;
    public int playerHighScore;
    [NonSerialized]
    public static float bonusTime;
    [NonSerialized]
    public static int playerHealth = 5;

    public virtual void Start()
    {
        this.playerScore = 0;
        this.SetScalse();
        this.PanelGameOver.SetActive(false);
        this.PanelControl.SetActive(true);
        this.PanelJoyStick.SetActive(true);
        this.PanelPause.SetActive(false);
        // The spawn must come before the lines that read PlayerObject and look up the Player tag.
        this.CreateObject();
        this.UpdateLifeNumber();
        enemyBase enemyBaseComponent = (enemyBase)this.EnemyBase.GetComponent(typeof(enemyBase));
        enemyBaseComponent.enabled = true;
        enemy.follow = true;
        bigEnemy.playerAirplane = GameObject.FindWithTag("Player");
        player player = (player)this.PlayerObject.GetComponent(typeof(player));
        player.joyStick = this.joyStick;
        if (this.soundButton != null)
        {
            float volume;
            // Volume is stored as text under this key, and text that does not parse means full
            // volume. Only exactly 1 counts as sound on, although any other stored value is still
            // applied as the volume.
            if (!float.TryParse(PlayerPrefs.GetString("HeliFight"), out volume))
            {
                volume = 1f;
            }
            AudioListener.volume = volume;
            this.isSoundOn = volume == 1f;
            Texture texture = !this.isSoundOn ? this.soundOff : this.soundOn;
            ((UITexture)this.soundButton.GetComponent(typeof(UITexture))).mainTexture = texture;
        }
    }

    public virtual void SetScalse()
    {
        // Both axes use the geometric mean of the 480x320 ratios so panels keep their proportions:
        // 1024x768 gives 2.13 and 2.4, and sqrt(5.12) ≈ 2.26 is used for both.
        float scaleX = Screen.width / 480f;
        float scaleY = Screen.height / 320f;
        scaleX = Mathf.Sqrt(scaleX * scaleY);
        scaleY = scaleX;
        Vector3 localScale = this.PanelControl.transform.localScale;
        this.PanelControl.transform.localScale = new Vector3(localScale.x * scaleX, localScale.y * scaleY, localScale.z);
        localScale = this.PanelLifeText.transform.localScale;
        this.PanelLifeText.transform.localScale = new Vector3(localScale.x * scaleX, localScale.y * scaleY, localScale.z);
        localScale = this.PanelGameOver.transform.localScale;
        this.PanelGameOver.transform.localScale = new Vector3(localScale.x * scaleX, localScale.y * scaleY, localScale.z);
        localScale = this.PanelPause.transform.localScale;
        this.PanelPause.transform.localScale = new Vector3(localScale.x * scaleX, localScale.y * scaleY, localScale.z);
    }

    public virtual void OnSoundButtonClick()
    {
        this.isSoundOn = !this.isSoundOn;
        // Toggling only ever produces 0 or 1, which Start reads back from the saved string.
        AudioListener.volume = !this.isSoundOn ? 0f : 1f;
        Texture texture = !this.isSoundOn ? this.soundOff : this.soundOn;
        ((UITexture) this.soundButton.GetComponent(typeof(UITexture))).mainTexture = texture;
        PlayerPrefs.SetString("HeliFight", AudioListener.volume.ToString());
    }

    public virtual void UpdateLifeNumber()
    {
        ((UILabel) this.lifeText.GetComponent(typeof(UILabel))).text = this.lives.ToString();
    }

    public virtual void CreateObject()
    {
        bonusTime = 0f;
        // Any other index leaves the Player reference that was already assigned.
        switch (playerIndex)
        {
            case 1:
                    this.Player = this.PlayerPrefab1;
                break;
            case 2:
                this.Player = this.PlayerPrefab2;
                break;
            case 3:
                this.Player = this.PlayerPrefab3;
                break;
        }
        // Every spawn starts at (-2, 3.5, 0) with no rotation; this method does not remove the
        // previous PlayerObject.
        this.PlayerObject = Instantiate(this.Player, new Vector3(-2f, 3.5f, 0f), Quaternion.identity) as GameObject;
        ((player) this.PlayerObject.transform.GetComponent(typeof(player))).bulletResistance = playerHealth;
        this.PanelControl.SetActive(true);
        this.PanelJoyStick.SetActive(true);
    }

    public virtual void AddLife()
    {
        // Lives cap at 3, and any gain beyond that is dropped.
        if (this.lives < 3)
        {
            this.lives++;
            this.UpdateLifeNumber();
        }
    }

    public virtual void SubLife()
    {
        if (this.lives > 0)
        {
            this.lives--;
            this.UpdateLifeNumber();
            // The coroutine yields once, so the control panels are hidden on the next frame rather
            // than immediately.
            this.StartCoroutine(this.IEDisableControls());
        }
    }

    public virtual IEnumerator IEDisableControls()
    {
        yield return typeof(WaitForEndOfFrame);
        this.PanelControl.SetActive(false);
        this.PanelJoyStick.SetActive(false);
    }

    public virtual void FireOnButtonClick()
    {
        if (this.PlayerObject)
        {
            ((player) this.PlayerObject.GetComponent(typeof(player))).isFireOn = true;
        }
    }

    public virtual void RocketOnButtonClick()
    {
        if (this.PlayerObject)
        {
            ((player) this.PlayerObject.GetComponent(typeof(player))).isRocketOn = true;
        }
    }

    public virtual void OnGameOver()
    {
        MasterCenter_IOS.Instance.ShowAdmobAds();
        this.PanelGameOver.SetActive(true);
        this.SetHighScore();
    }

    public virtual void SetHighScore()
    {
        this.GetHighScore();
        // The stored best is replaced only when the score is strictly higher, and only then is it
        // saved and published; a tie leaves both untouched.
        if (this.playerHighScore < this.playerScore)
        {
            this.playerHighScore = this.playerScore;
            PlayerPrefs.SetInt("airfighterhighscore", this.playerScore);
            MasterCenter_IOS.Instance.Leaderboard_Publish(this.playerHighScore);
        }
        ((UILabel) this.YourScoreLabel.GetComponent(typeof(UILabel))).text = "Your Score " + this.playerScore;
        ((UILabel) this.HighScoreLabel.GetComponent(typeof(UILabel))).text = "High Score " + this.playerHighScore;
    }

    public virtual void GetHighScore()
    {
        // A missing key reads as 0, so the first finished game with a positive score becomes the
        // high score.
        this.playerHighScore = PlayerPrefs.GetInt("airfighterhighscore");
    }

    public virtual void OnReStart()
    {
        Application.LoadLevel("Gameplay");
    }

    public virtual void OnMainMenu()
    {
        Application.LoadLevel("Menu");
    }

    public virtual void OnMoreGames()
    {
        MasterCenter_IOS.Instance.ShowMoreGames();
    }

    public virtual void GameCenter()
    {
        MasterCenter_IOS.Instance.Leaderboard_ShowLeaderboard();
    }
    

    public virtual void RateGameClick()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.helicopterfight");
    }

    /// <summary>
    /// Pausing deactivates the player, the controls and the enemy base instead of changing the time
    /// scale; GameResume reverses each of these steps.
    /// </summary>
    public virtual void GamePause()
    {
        MasterCenter_IOS.Instance.ShowCBAds();
        if (this.PlayerObject) this.PlayerObject.SetActive(false);
        this.PanelPause.SetActive(true);
        this.PauseButton.SetActive(false);
        this.PanelJoyStick.SetActive(false);
        this.PanelControl.SetActive(false);
        ((enemyBase) this.EnemyBase.GetComponent(typeof(enemyBase))).enabled = false;
    }

    public virtual void GameResume()
    {
        if (this.PlayerObject) this.PlayerObject.SetActive(true);
        this.PanelPause.SetActive(false);
        this.PauseButton.SetActive(true);
        this.PanelJoyStick.SetActive(true);
        this.PanelControl.SetActive(true);
        ((enemyBase) this.EnemyBase.GetComponent(typeof(enemyBase))).enabled = true;
    }

    public virtual void Update()
    {
        bonusTime += Time.deltaTime;
    }
}
