/*
 * Drives the aircraft selection menu. Awake scales the panels to the screen, records each plane's
 * starting rotation and preselects plane 1. Each frame, a single touch on mobile or a left click
 * elsewhere is raycast into the scene. A hit on a plane collider spins that plane, resets the
 * other two and writes its stats into static fields of UIController and enemy. Those statics
 * survive the level load in StartGame, so the gameplay scene uses the chosen plane, health and
 * damage, and the two bars show the stats as fractions.
 */
using System;
using UnityEngine;


[Serializable]
public class MenuControl : MonoBehaviour
{
    private Ray touchRay;
    private RaycastHit touchHit;
    private Camera inputCamera;
    [SerializeField]
    private Transform plane1;
    [SerializeField]
    private Transform plane2;
    [SerializeField]
    private Transform plane3;
    [SerializeField]
    private Transform healthBar;
    [SerializeField]
    private Transform damagaBar;
    [SerializeField]
    private Transform PanelControl;
    [SerializeField]
    private Transform PanelInfo;
    private Quaternion StartRotation1;
    private Quaternion StartRotation2;
    private Quaternion StartRotation3;
    public int playerHealth = 7;
    private float scaleX;
    private float scaleY;

    public virtual void Awake()
    {
        // Scale factors are relative to a 480x320 reference, so on a 960x640 screen both are 2 and
        // the panels double in size; x and y are scaled independently here, unlike
        // UIController.SetScalse.
        this.scaleX = Screen.width / 480f;
        this.scaleY = Screen.height / 320f;
        Vector3 localScale = this.PanelControl.transform.localScale;
        this.PanelControl.transform.localScale = new Vector3(localScale.x * this.scaleX, localScale.y * this.scaleY, localScale.z);
        localScale = this.PanelInfo.transform.localScale;
        this.PanelInfo.transform.localScale = new Vector3(localScale.x * this.scaleX, localScale.y * this.scaleY, localScale.z);
        // Saved so that a deselected plane can be snapped back to its starting pose after its
        // Rotate component has spun it.
        this.StartRotation1 = this.plane1.rotation;
        this.StartRotation2 = this.plane2.rotation;
        this.StartRotation3 = this.plane3.rotation;
        // These defaults match the plane1 selection below, so starting without a tap plays plane 1
        // with health 3 and damage 3.
        UIController.playerIndex = 1;
        UIController.playerHealth = 3;
        enemy.playerDamage = 3;
        this.UpdateInforBars();
        ((Rotate) this.plane1.GetComponent(typeof(Rotate))).enabled = true;
        ((Rotate) this.plane2.GetComponent(typeof(Rotate))).enabled = false;
        ((Rotate) this.plane3.GetComponent(typeof(Rotate))).enabled = false;
        // Only the touch branch uses inputCamera, and it falls back to the main camera when none
        // is assigned.
        if (!this.inputCamera)
        {
            this.inputCamera = Camera.main;
        }
    }

    public virtual void Start()
    {
        MasterCenter_IOS.Instance.ShowCBAds();
    }

    public virtual void StartGame()
    {
        // Swaps the button for a loading label before the level load begins.
        UILabel label = (UILabel) this.PanelControl.FindChild("Label").GetComponent("UILabel");
        label.text = "Loading ....";
        this.PanelControl.FindChild("Button").gameObject.SetActive(false);
        Application.LoadLevel("Gameplay");
    }

    public virtual void Update()
    {
        this.UpdateTouchInput();
    }

    private void UpdateInforBars()
    {
        // Each bar shows a fraction of that stat's largest value, which is health 10 for plane 3
        // and damage 3 for plane 1; plane 2 gives 5/10 = 0.5 and 2/3 ≈ 0.67.
        float healthValue = UIController.playerHealth / 10f;
        ((UISlider) this.healthBar.GetComponent(typeof(UISlider))).value = healthValue;
        float damageValue = enemy.playerDamage / 3f;
        ((UISlider) this.damagaBar.GetComponent(typeof(UISlider))).value = damageValue;
        Debug.Log("A" + UIController.playerHealth);
    }

    public virtual void UpdateTouchInput()
    {
        // Android and iPhone read touches, and every other platform reads the mouse; both branches
        // apply the same selection table.
        if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer))
        {
            // Only a single-finger touch in its Began phase selects, so multi-touch and moved or
            // held touches are ignored.
            if (Input.touchCount == 1)
            {
                Touch touch = Input.GetTouch(0);
                if (touch.phase == TouchPhase.Began)
                {
                    this.touchRay = this.inputCamera.ScreenPointToRay(touch.position);
                    if (Physics.Raycast(this.touchRay, out this.touchHit))
                    {
                        // Selection matches the hit GameObject's name, so the colliders must be
                        // named exactly plane1, plane2 and plane3.
                        string name = this.touchHit.collider.name;
                        // The selection table is: plane1 gives index 1, health 3, damage 3; plane2
                        // gives 2, 5, 2; plane3 gives 3, 10, 1. More health always pairs with less
                        // damage.
                        if (name == "plane1")
                        {
                            ((Rotate) this.plane1.GetComponent(typeof(Rotate))).enabled = true;
                            ((Rotate) this.plane2.GetComponent(typeof(Rotate))).enabled = false;
                            this.plane2.rotation = this.StartRotation2;
                            ((Rotate) this.plane3.GetComponent(typeof(Rotate))).enabled = false;
                            this.plane3.rotation = this.StartRotation3;
                            UIController.playerIndex = 1;
                            UIController.playerHealth = 3;
                            enemy.playerDamage = 3;
                        }
                        else if (name == "plane2")
                        {
                            ((Rotate) this.plane1.GetComponent(typeof(Rotate))).enabled = false;
                            this.plane1.rotation = this.StartRotation1;
                            ((Rotate) this.plane2.GetComponent(typeof(Rotate))).enabled = true;
                            ((Rotate) this.plane3.GetComponent(typeof(Rotate))).enabled = false;
                            this.plane3.rotation = this.StartRotation3;
                            UIController.playerIndex = 2;
                            UIController.playerHealth = 5;
                            enemy.playerDamage = 2;
                        }
                        else if (name == "plane3")
                        {
                            ((Rotate) this.plane1.GetComponent(typeof(Rotate))).enabled = false;
                            this.plane1.rotation = this.StartRotation1;
                            ((Rotate) this.plane2.GetComponent(typeof(Rotate))).enabled = false;
                            this.plane2.rotation = this.StartRotation2;
                            ((Rotate) this.plane3.GetComponent(typeof(Rotate))).enabled = true;
                            UIController.playerIndex = 3;
                            UIController.playerHealth = 10;
                            enemy.playerDamage = 1;
                        }
                        // This runs on any raycast hit, including one on an unrelated collider, in
                        // which case the bars redraw the unchanged values.
                        this.UpdateInforBars();
                    }
                }
            }
        }
        else if (Input.GetMouseButtonDown(0))
        {
            // The mouse branch casts from Camera.main regardless of inputCamera.
            this.touchRay = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(this.touchRay, out this.touchHit))
            {
                string clickedName = this.touchHit.collider.name;
                if (clickedName == "plane1")
                {
                    ((Rotate) this.plane1.GetComponent(typeof(Rotate))).enabled = true;
                    ((Rotate) this.plane2.GetComponent(typeof(Rotate))).enabled = false;
                    this.plane2.rotation = this.StartRotation2;
                    ((Rotate) this.plane3.GetComponent(typeof(Rotate))).enabled = false;
                    this.plane3.rotation = this.StartRotation3;
                    UIController.playerIndex = 1;
                    UIController.playerHealth = 3;
                    enemy.playerDamage = 3;
                }
                else if (clickedName == "plane2")
                {
                    ((Rotate) this.plane1.GetComponent(typeof(Rotate))).enabled = false;
                    this.plane1.rotation = this.StartRotation1;
                    ((Rotate) this.plane2.GetComponent(typeof(Rotate))).enabled = true;
                    ((Rotate) this.plane3.GetComponent(typeof(Rotate))).enabled = false;
                    this.plane3.rotation = this.StartRotation3;
                    UIController.playerIndex = 2;
                    UIController.playerHealth = 5;
                    enemy.playerDamage = 2;
                }
                else if (clickedName == "plane3")
                {
                    ((Rotate) this.plane1.GetComponent(typeof(Rotate))).enabled = false;
                    this.plane1.rotation = this.StartRotation1;
                    ((Rotate) this.plane2.GetComponent(typeof(Rotate))).enabled = false;
                    this.plane2.rotation = this.StartRotation2;
                    ((Rotate) this.plane3.GetComponent(typeof(Rotate))).enabled = true;
                    UIController.playerIndex = 3;
                    UIController.playerHealth = 10;
                    enemy.playerDamage = 1;
                }
                this.UpdateInforBars();
            }
        }
    }
}
