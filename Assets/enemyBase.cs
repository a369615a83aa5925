using System;
using UnityEngine;

/// <summary>
/// The enemy attack. While enabled it sends an enemy in at its own x and a random height in the
/// aircraft's range once per interval; after count enemies it sends the boss once, and the attack
/// has ended. Disabling it (death, pause) holds the attack until it is enabled again.
/// </summary>
[Serializable]
public class enemyBase : MonoBehaviour
{
    public GameObject enemy;
    public GameObject bigEnemy;
    public float interval;
    public int count;
    private float timer;
    private int sent;
    public enemyBase()
    {
        interval = 3f;
        count = 10;
    }

    public virtual void Update()
    {
        // The boss is the last one sent; nothing comes after it.
        if (sent > count) return;
        timer += Time.deltaTime;
        if (timer >= interval)
        {
            Vector3 position = new Vector3(transform.position.x, UnityEngine.Random.Range(1.4f, 3.5f), 0f);
            Instantiate(sent < count ? enemy : bigEnemy, position, Quaternion.identity);
            sent++;
            timer = 0;
        }
    }
}
