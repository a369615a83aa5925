/*
 * Drives a large enemy that slides left, follows the player's height once it is ahead of the
 * player and in range, and fires at random intervals. Start finds the player and the UIController.
 * Update moves and shoots each frame. Rocket collisions and bullet triggers lower bulletResistance
 * and shrink lifeBar. A bullet that arrives when resistance is already zero or less adds score and
 * calls Explosion, which removes the enemy.
 */
using System;
using UnityEngine;

[Serializable]
public class bigEnemy : MonoBehaviour
{
    public GameObject bullet;

    public Transform bulletPlace;

    public GameObject sparks;

    /// <summary>
    /// Base gap between shots in seconds. Update adds Random.value, so with 2 each shot comes 2 to
    /// 3 seconds after the last.
    /// </summary>
    public float shootingRandomTime;
    /// <summary>
    /// Hit points. From 4, bullets take it down to 0 and the fifth bullet explodes the enemy. A
    /// rocket subtracts 3 and can push it below zero.
    /// </summary>
    public int bulletResistance;
    public float YSpeed;
    public int XSpeed;
    /// <summary>
    /// Static, so every instance shares the object found by the most recent Start.
    /// </summary>
    [NonSerialized]
    public static GameObject playerAirplane;

    public AudioClip bulletSound;
    public AudioClip impact;
    private UIController uiControl;
    [SerializeField]
    private GameObject explosionPrefab;
    public GameObject explosionSound;
    public GameObject lifeBar;
    /// <summary>
    /// Shared by all instances; while it is false, height following stops.
    /// </summary>
    [NonSerialized]
    public static bool follow = true;

    private float yVelocity;
    private float timer;
    private bool Enabled;
    public bigEnemy()
    {
        shootingRandomTime = 2f;
        bulletResistance = 4;
        YSpeed = 0.8f;
        XSpeed = 70;
        Enabled = true;
    }

    public virtual void Start()
    {
        playerAirplane = GameObject.FindWithTag("Player");
        uiControl = (UIController)GameObject.FindWithTag("menu").GetComponent(typeof(UIController));
    }

    public virtual void Update()
    {
        //Tank Translation
        rigidbody.velocity = Vector3.right * -XSpeed * Time.deltaTime;

        // Past x 1.2 the speed drops to 1. At 60 fps the leftward velocity then falls from about
        // 70*0.0167=1.17 to 0.017, and the enemy nearly stops.
        if (transform.position.x < 1.2f) XSpeed = 1;

        //FollowAirplane
        timer += Time.deltaTime;

        // Following needs the player, the follow flag, and the enemy right of the player but left
        // of x 2.6. SmoothDamp eases y toward the player over about YSpeed seconds, keeping
        // yVelocity between frames.
        if (playerAirplane &&
            follow &&
            transform.position.x > playerAirplane.transform.position.x &&
            transform.position.x < 2.6f)
        {
            float ySmooth = Mathf.SmoothDamp(
                transform.position.y,
                playerAirplane.transform.position.y,
                ref yVelocity, YSpeed);

            transform.position = new Vector3(
                transform.position.x,
                ySmooth,
                transform.position.z);
        }


        //Tanks Shooting
        if (timer >= shootingRandomTime + UnityEngine.Random.value)
        {
            audio.PlayOneShot(bulletSound);
            Instantiate(bullet, bulletPlace.position, bulletPlace.rotation);
            // Random.value is drawn again at each frame's check, and the reset starts a new
            // interval.
            timer = 0;
        }
    }

    public virtual void OnCollisionEnter(Collision @object)
    {
        // Rockets never explode this enemy. Each one awards 20, subtracts 3 resistance and shrinks
        // the bar by 0.03.
        if (@object.gameObject.tag == "rocket")
        {
            GUIText scores = (GUIText)GameObject.Find("scores").GetComponent(typeof(GUIText));
            Destroy(@object.gameObject);
            Instantiate(explosionPrefab, @object.transform.position, Quaternion.identity);
            uiControl.playerScore = uiControl.playerScore + 20;
            scores.text = "Score " + uiControl.playerScore;
            Instantiate(this.explosionSound, transform.position, Quaternion.identity);
            bulletResistance -= 3;
            lifeBar.transform.localScale = lifeBar.transform.localScale - new Vector3(0.03f, 0, 0);
        }
    }

    /// <summary>
    /// Leaves sound and blast objects at the current position, enables the GUITexture on the object
    /// named nextLevel, then destroys this enemy.
    /// </summary>
    public virtual void Explosion()
    {
        Instantiate(this.explosionSound, transform.position, Quaternion.identity);
        Instantiate(explosionPrefab, transform.position, Quaternion.identity);
        ((GUITexture)GameObject.Find("nextLevel").GetComponent(typeof(GUITexture))).enabled = true;
        Destroy(gameObject);
    }

    public virtual void OnTriggerEnter(Collider @object)
    {
        if (@object.gameObject.tag == "bullet")
        {
            Destroy(@object.gameObject);
            audio.PlayOneShot(impact);
            Instantiate(sparks, @object.transform.position, Quaternion.identity);
            // Resistance is checked before it is lowered, so the bullet that arrives at zero or
            // below is the lethal one.
            if (bulletResistance <= 0)
            {
                GUIText scores = (GUIText)GameObject.Find("scores").GetComponent(typeof(GUIText));
                uiControl.playerScore = uiControl.playerScore + 20;
                scores.text = "Score " + uiControl.playerScore;
                Explosion();
            }
            else
            {
                bulletResistance--;
                lifeBar.transform.localScale = lifeBar.transform.localScale - new Vector3(0.02f, 0, 0);
            }
        }
    }
}
