/*
 * Runs a regular enemy that drifts left, randomly turns height following on or off each second,
 * and fires at random intervals. Bullets, by collision or trigger, lower bulletResistance by the
 * shared playerDamage and shrink lifeBar. A rocket collision, or a bullet once resistance is zero
 * or less, adds score through AddPlayerScore and calls Explosion. Explosion may drop one of five
 * bonus prefabs, gated by the static UIController.bonusTime, before destroying the enemy.
 */
using System;
using UnityEngine;

[Serializable]
public class enemy : MonoBehaviour
{
    public GameObject bullet;

    public Transform bulletPlace;

    public GameObject sparks;

    [SerializeField]
    private GameObject explosionPrefab;
    public GameObject explosionSound;
    public GameObject lifeBar;
    public float shootingRandomTime;
    public int bulletResistance;
    public float YSpeed;
    public int XSpeed;
    [SerializeField]
    private GameObject rocketBonus;
    [SerializeField]
    private GameObject bulletSpeedBonus;
    [SerializeField]
    private GameObject capsuleBonus;
    [SerializeField]
    private GameObject healthBonus;
    [SerializeField]
    private GameObject lifeBonus;
    /// <summary>
    /// Upper bound, not included, for the bonus roll. Only results 0 to 4 drop a bonus, so with 15
    /// the chance is 5 in 15.
    /// </summary>
    private int randomRange;
    public AudioClip bulletSound;

    public AudioClip impact;

    /// <summary>
    /// Shared by every enemy, so changing it changes what each bullet removes from all of them.
    /// </summary>
    [NonSerialized]
    public static int playerDamage = 1;

    private GameObject Player;
    private UIController uiControl;
    [NonSerialized]
    public static bool follow = true;

    private float yVelocity;
    private float timer;
    /// <summary>
    /// Kept apart from timer, which resets every second for the follow toggle, so shooting keeps
    /// its own interval.
    /// </summary>
    private float shootingTimer;
    private bool Enabled;
    public enemy()
    {
        shootingRandomTime = 2f;
        bulletResistance = 4;
        YSpeed = 0.8f;
        XSpeed = 30;
        randomRange = 15;
        // Starting value for SmoothDamp's velocity, which each call then updates.
        yVelocity = 0.1f;
        Enabled = true;
    }

    public virtual void Start()
    {
        Player = GameObject.FindWithTag("Player");
        uiControl = (UIController)GameObject.FindWithTag("menu").GetComponent(typeof(UIController));
    }

    public virtual void Update()
    {
        //Tank Translation
        rigidbody.velocity = Vector3.right * -XSpeed * Time.deltaTime;

        //FollowAirplane
        timer += Time.deltaTime;

        shootingTimer += Time.deltaTime;

        // Once a second, a Random.value that rounds to 0 turns following off and one that rounds
        // to 1 turns it on, at about even odds.
        if (timer >= 1)
        {
            if (Mathf.Round(UnityEngine.Random.value) < 1) Enabled = false;
            else Enabled = true;


            timer = 0;
        }

        // Following also needs the player, the shared follow flag, and the enemy right of the
        // player but left of x 2.6.
        if (Player && follow && Enabled &&
            transform.position.x > Player.transform.position.x &&
            transform.position.x < 2.6f)
        {
            float ySmooth = Mathf.SmoothDamp(transform.position.y, Player.transform.position.y, ref yVelocity, YSpeed);

            transform.position = new Vector3(transform.position.x, ySmooth, transform.position.z);
        }

        //Tanks Shooting
        if (shootingTimer >= shootingRandomTime + UnityEngine.Random.value)
        {
            // Fires once shootingTimer passes shootingRandomTime plus a new Random.value, so with
            // 2 the shots come 2 to 3 seconds apart.
            audio.PlayOneShot(bulletSound);
            Instantiate(bullet, bulletPlace.position, bulletPlace.rotation);
            shootingTimer = 0;
        }
    }

    public virtual void OnCollisionEnter(Collision @object)
    {
        // A rocket kills outright, whatever the resistance.
        if (@object.gameObject.tag == "rocket")
        {
            AddPlayerScore();

            Destroy(@object.gameObject);
            Explosion();
        }

        if (@object.gameObject.tag == "bullet")
        {
            Destroy(@object.gameObject);
            audio.PlayOneShot(impact);
            Instantiate(sparks, @object.transform.position, Quaternion.identity);

            // With resistance 4 and playerDamage 1, four hits take it to 0 and the bar loses 0.4
            // in x. The fifth hit explodes the enemy.
            if (bulletResistance <= 0)
            {
                AddPlayerScore();

                Explosion();
            }
            else
            {
                bulletResistance = bulletResistance - playerDamage;
                lifeBar.transform.localScale = lifeBar.transform.localScale - new Vector3(0.1f, 0, 0);
            }
        }
    }

    public virtual void Explosion()
    {
        Instantiate(this.explosionSound, transform.position, Quaternion.identity);
        Instantiate(explosionPrefab, transform.position, Quaternion.identity);

        // A bonus can drop only once bonusTime exceeds 15. Any drop resets it to 0, so the next
        // drop needs it back above 15.
        if (UIController.bonusTime > 15)
        {
            int bonus = UnityEngine.Random.Range(0, randomRange);
            if (bonus == 0)
            {
                UIController.bonusTime = 0;
                // Each bonus appears at the enemy's position, turned 180 degrees about z.
                Instantiate(capsuleBonus, transform.position, Quaternion.Euler(0f, 0f, 180f));
            }
            if (bonus == 1)
            {
                UIController.bonusTime = 0;
                Instantiate(bulletSpeedBonus, transform.position, Quaternion.Euler(0f, 0f, 180f));
            }
            if (bonus == 2)
            {
                UIController.bonusTime = 0;
                Instantiate(rocketBonus, transform.position, Quaternion.Euler(0f, 0f, 180f));
            }
            if (bonus == 3)
            {
                UIController.bonusTime = 0;
                Instantiate(healthBonus, transform.position, Quaternion.Euler(0f, 0f, 180f));
            }

            if (bonus == 4)
            {
                UIController.bonusTime = 0;
                Instantiate(lifeBonus, transform.position, Quaternion.Euler(0f, 0f, 180f));
            }
        }
        // Removes the enemy after the effects and any bonus have been placed.
        Destroy(gameObject);
    }

    /// <summary>
    /// Adds 10 and rewrites the GUIText named scores, but only while uiControl.PlayerObject is set;
    /// otherwise the kill gives nothing.
    /// </summary>
    public virtual void AddPlayerScore()
    {
        if (uiControl.PlayerObject != null)
        {
            GUIText scores = (GUIText)GameObject.Find("scores").GetComponent(typeof(GUIText));
            uiControl.playerScore = uiControl.playerScore + 10;
            scores.text = "Score " + uiControl.playerScore;
        }
    }

    /// <summary>
    /// Same bullet handling as the collision path, for contacts reported as triggers.
    /// </summary>
    public virtual void OnTriggerEnter(Collider @object)
    {
        if (@object.gameObject.tag == "bullet")
        {
            Destroy(@object.gameObject);

            audio.PlayOneShot(impact);
            Instantiate(sparks, @object.transform.position, Quaternion.identity);
            if (bulletResistance <= 0)
            {
                AddPlayerScore();

                Explosion();
            }
            else
            {
                bulletResistance = bulletResistance - playerDamage;
                lifeBar.transform.localScale = lifeBar.transform.localScale - new Vector3(0.1f, 0, 0);
            }
        }
    }
}
