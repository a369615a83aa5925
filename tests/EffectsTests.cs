/*
 * Builds the objects a scene would hold for scripts that no level contains, then runs frames and
 * checks the results. Each test calls Host.Reset, creates its objects inside Host.Build, and moves
 * time on with Game.Frames, Game.Seconds and Game.Click, which count 60 frames a second. Results
 * are read back through GameObject.Find, component fields and null checks on objects that should
 * have been destroyed.
 */
using UnityEngine;
using Xunit;

/// <summary>Scripts that no level holds, on objects made as a scene would hold them.</summary>
public class EffectsTests
{
    /// <summary>
    /// Makes a unit box, since Collider.size defaults to one, with no Rigidbody. Such a box only
    /// enters pair checks with a body that has one, so the destroyer trigger waits for the moving
    /// stone.
    /// </summary>
    static GameObject Body(string name, Vector3 position, bool trigger)
    {
        GameObject body = new GameObject(name);
        body.transform.position = position;
        body.AddComponent<Collider>().isTrigger = trigger;
        return body;
    }

    [Fact]
    public void SoundEndsItsObjectDestroyerTakesWhatEntersGuiStylesAndTexturesSwapUnderThePointer()
    {
        Host.Reset();
        Texture2D normal = new Texture2D(8, 8), over = new Texture2D(8, 8);
        GameObject sound = null, mover = null, button = null;
        gui style = null;
        Host.Build(() =>
        {
            sound = new GameObject("explosionSound");
            // The 0.5 s clip falls between the two checks below: the object is still there at 0.3
            // s and is expected gone by 0.6 s.
            sound.AddComponent<AudioSource>().clip = Host.MakeClip("boom", 0.5f);
            sound.AddComponent<explosionSound>();
            Body("destroyer", Vector3.zero, true).AddComponent<objectDestroyer>();
            mover = Body("stone", new Vector3(3f, 0f, 0f), false);
            // At -10 a second the stone moves 0.2 per 0.02 s physics step. The unit boxes overlap
            // once its x drops below 1, which is about ten steps (0.2 s of physics time) from x 3,
            // before the 0.3 s check.
            mover.AddComponent<Rigidbody>().velocity = new Vector3(-10f, 0f, 0f);
            style = new GameObject("scores").AddComponent<gui>();
            style.gameObject.AddComponent<GUIText>();
            style.fontSize = 20;
            style.fontColor = new Color(1f, 0f, 0f, 1f);
            button = new GameObject("button");
            button.transform.position = new Vector3(0.5f, 0.5f, 0f);
            GUITexture texture = button.AddComponent<GUITexture>();
            texture.pixelInset = new Rect(-20f, -20f, 40f, 40f);
            texture.texture = normal;
            changeTexture swap = button.AddComponent<changeTexture>();
            swap.normalTexture = normal;
            swap.overTexture = over;
        });
        Game.Seconds(0.3f);
        Assert.NotNull(GameObject.Find("explosionSound"));
        Assert.True(mover == null);
        GUIText text = (GUIText)style.GetComponent(typeof(GUIText));
        Assert.Equal(20, text.fontSize);
        // The red fontColor (1, 0, 0) is expected to reach the GUIText material, so its green part
        // reads 0.
        Assert.Equal(0f, text.material.color.g);
        Game.Seconds(0.3f);
        Assert.Null(GameObject.Find("explosionSound"));

        // (480, 320) is the centre of a 960 by 640 screen, the size these tests' click points
        // assume. There the button's rect spans 460 to 500 by 300 to 340 (0.5 of the screen plus
        // the -20 inset, 40 wide), so the pointer is over it, while (10, 10) lies outside.
        Host.SetMouse(480f, 320f);
        Host.RunFrame();
        Assert.Same(over, button.GetComponent<GUITexture>().texture);
        Host.SetMouse(10f, 10f);
        Host.RunFrame();
        Assert.Same(normal, button.GetComponent<GUITexture>().texture);
    }

    [Fact]
    public void TerrainScrollsAndLoopsCameraFollowsWithDampingRingSpins()
    {
        Host.Reset();
        TerrainControl terrain = null;
        GameObject target = null, ring = null;
        Transform camera = null;
        Host.Build(() =>
        {
            terrain = new GameObject("terrain").AddComponent<TerrainControl>();
            terrain.terrainSide1 = new GameObject("terrainSide1").transform;
            terrain.terrainSide1.position = new Vector3(5f, 0f, 0f);
            terrain.terrainSide2 = new GameObject("terrainSide2").transform;
            terrain.terrainSide2.position = new Vector3(-10f, 0f, 0f);
            target = new GameObject("target");
            camera = new GameObject("camera").AddComponent<SmoothFollow>().transform;
            ((SmoothFollow)camera.GetComponent(typeof(SmoothFollow))).target = target.transform;
            ring = new GameObject("ring");
            ring.AddComponent<RingRotate>();
        });
        Game.Frames(15);
        Assert.Equal(-5f, terrain.transform.position.x, 2);
        // Each frame the camera closes 1/30 of the height still left to 5. After 15 frames it has
        // covered 1 - (29/30)^15, about 0.399 of the way, so y is about 1.99.
        Assert.Equal(5 * (1 - System.Math.Pow(29.0 / 30.0, 15)), camera.position.y, 3);
        Assert.Equal(-10f, camera.position.z, 3);
        Game.Frames(30);
        // The terrain was at -5 after 15 frames and was moving left, so it can only be back inside
        // -1..5 at frame 45 by jumping back, which is the loop under test.
        Assert.InRange(terrain.transform.position.x, -1f, 5f);
        Game.Frames(15);
        Assert.Equal(5f, ring.transform.eulerAngles.z, 2);
        Game.Seconds(5f);
        Assert.Equal(5f, camera.position.y, 2);
        // Settled at height 5 and 10 behind the target, the camera looks down at atan(5 / 10),
        // about 26.57 degrees.
        Assert.Equal(26.57f, camera.eulerAngles.x, 1);
    }

    [Fact]
    public void ConstraintsCancelLockedAxesAndAClickLaunchesAMissileThatDestroysAnEnemy()
    {
        Host.Reset();
        Rigidbody constrained = null;
        GameObject launcher = null, target = null;
        Host.Build(() =>
        {
            GameObject box = new GameObject("box");
            box.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
            constrained = box.AddComponent<Rigidbody>();
            constrained.velocity = new Vector3(1f, 2f, 3f);
            box.AddComponent<ConstrainMotion>().zMotion = false;

            GameObject explosion = Host.MakePrefab("explosion");
            GameObject missile = Host.MakePrefab("missile");
            missile.AddComponent<Rigidbody>();
            missile.AddComponent<Collider>();
            missile.AddComponent<MissileTrajectory>().explosion = explosion;
            launcher = Body("launcher", new Vector3(0f, 50f, 0f), false);
            launcher.AddComponent<MissileLauncher>().missile = missile;
            target = Body("target", new Vector3(0f, 48f, 16f), false);
            target.tag = "enemy";
        });
        Game.Frames(2);
        // zMotion = false cancels motion along the body's local z. After the 90 degree turn about
        // y that axis is world x, so (1, 2, 3) becomes (0, 2, 3), and the world z part survives.
        Assert.Equal(new Vector3(0f, 2f, 3f).ToString(), constrained.velocity.ToString());

        Game.Click(new Vector3(10f, 10f, 0f));
        GameObject missileCopy = GameObject.Find("missile(Clone)");
        Assert.Equal(48f, missileCopy.transform.position.y, 3);
        Assert.InRange(missileCopy.transform.position.z, 10f, 10.3f);
        Game.Seconds(1f);
        // Within a second the missile has reached the enemy and both are destroyed. That leaves an
        // explosion copy, which is gone two seconds later.
        Assert.True(target == null && missileCopy == null);
        Assert.NotNull(GameObject.Find("explosion(Clone)"));
        Game.Seconds(2f);
        Assert.Null(GameObject.Find("explosion(Clone)"));
    }
}
