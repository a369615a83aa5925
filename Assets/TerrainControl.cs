/*
 * Scrolls a terrain piece along negative x, and once its x is no longer greater than
 * terrainSide2's x, snaps it to terrainSide1's position to loop the scenery.
 */
using System;
using UnityEngine;

[Serializable]
public class TerrainControl : MonoBehaviour
{
    private float xVelocity = 20f;
    public Transform terrainSide1;
    public Transform terrainSide2;
    public float XSpeed;

    public TerrainControl()
    {
       XSpeed = 10;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (base.transform.position.x > this.terrainSide2.position.x)
        {
            Vector3 position = base.transform.position;
            position = new Vector3(position.x - this.XSpeed, position.y, position.z);
            // The target is XSpeed units to the left, but MoveTowards caps each step at 20 units
            // per second, so XSpeed only limits how far one step can go.
            base.transform.position = Vector3.MoveTowards(base.transform.position, position, Time.deltaTime * this.xVelocity);
        }
        else
        {
            base.transform.position = this.terrainSide1.position;
        }
    }
}
