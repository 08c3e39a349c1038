/*
 * Drives the player tank: each frame it reads axis input to turn the tank and move it along one
 * axis at a time, and it fires a bullet when none of its bullets is in the scene. When an enemy
 * bullet hits, it spawns an explosion, hides the tank and sends it back to its start position for
 * half a second, and takes away a life. A hit during the invincibility window is ignored.
 * setInvincible opens that window, which Update checks against the time, and attaches a shield
 * object that removes itself. OnCollisionEnter and the PlayerRespawn coroutine share the
 * noCollision and movementAllowed flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{
    public GameObject PlayerBullets;
    public float maxSpeed = 1f;

    /// <summary>
    /// Holds one of "up", "down", "left" or "right". Fire copies it into each bullet, and the
    /// bullet uses it to choose its velocity.
    /// </summary>
    public string facingDir = "up";

    public int playerLives = 3;

    public Vector3 startingPos;

    /// <summary>
    /// Number of seconds invincibility lasts, counted from stopTime.
    /// </summary>
    public float timeInvincible = 5f;

    private bool isInvincible;

    private float stopTime;

    /// <summary>
    /// Cleared on a hit and set again only at the end of PlayerRespawn, so further hits during the
    /// half-second respawn are ignored.
    /// </summary>
    public bool noCollision = true;
    private bool movementAllowed = true;

    public int score;

    public GameObject ShieldGO;
    public GameObject TankExplosionGO;

    // Start is called before the first frame update
    void Start()
    {
        // Captured once at start. Each respawn puts the tank back here.
        startingPos = transform.position;
        playerLives = 3;
        score = 0;
    }
    void Update()
    {
        Debug.Log(playerLives);
        if (movementAllowed == true)
        {
            float move = Input.GetAxis("Horizontal");

            if (move < 0)
            {
                // The X angle stays at 90 for every heading, and only the Y angle changes: -90
                // left, 90 right, 180 down, 0 up.
                transform.eulerAngles = new Vector3(90, -90, 0);
                facingDir = "left";
            }
            else if (move > 0)
            {
                transform.eulerAngles = new Vector3(90, 90, 0);
                facingDir = "right";
            }
            // Speed scales with the axis value. For example, an input of 0.5 with maxSpeed 1 gives
            // 0.5 units per second along X.
            GetComponent<Rigidbody>().velocity = new Vector3(move * maxSpeed, 0, 0);


            // Vertical input is read only when there is no horizontal input, so the tank never
            // moves diagonally; this velocity overwrites the horizontal one set above.
            if (Input.GetAxisRaw("Horizontal") == 0)
            {
                float moveY = Input.GetAxis("Vertical");

                if (moveY < 0)
                {
                    transform.eulerAngles = new Vector3(90, 180, 0);
                    facingDir = "down";
                }
                else if (moveY > 0)
                {
                    transform.eulerAngles = new Vector3(90, 0, 0);
                    facingDir = "up";
                }

                GetComponent<Rigidbody>().velocity = new Vector3(0, 0, moveY * maxSpeed);
            }

            if (Input.GetButtonDown("Fire1"))
            {
                // Instantiated copies get the "(Clone)" suffix, so only one bullet from a prefab
                // with this name can exist at a time.
                if (GameObject.Find("tankkiAmmus(Clone)") == null)
                {
                    Fire();
                }
            }
        }

        if (isInvincible)
        {
            Debug.Log("updatessa invincible");
            // For example, with stopTime 10 and timeInvincible 5, the window closes on the first
            // frame after time 15.
            if(Time.time > (stopTime + timeInvincible))
            {
                isInvincible = false;
                Debug.Log("setattu falseksi");
            }
        }
    }

    void Fire()
    {
        GameObject Bullets =
        (GameObject)Instantiate(PlayerBullets, transform.position, transform.rotation);

        AudioSource playerSound = GetComponent<AudioSource>();
        playerSound.Play();

        // The bullet's Start does nothing and its Update reads direction, so setting it right
        // after Instantiate takes effect before the bullet first moves.
        Bullets.GetComponent<PlayerBullets>().direction = facingDir;
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "vihuAmmus" && noCollision == true)
        {
            if (isInvincible)
            {
                Debug.Log("collisionissa invincible");
                // Returns before noCollision or playerLives are touched, so an invincible hit
                // costs nothing.
                return;
            }
            noCollision = false;
            playTankExplosion();
            StartCoroutine("PlayerRespawn");
            playerLives -= 1;
            if (playerLives <= 0)
            {
                // StartCoroutine has already run PlayerRespawn up to its wait. Stopping it here
                // leaves the renderer, the collider and movement switched off, and noCollision
                // false, once lives reach zero.
                StopCoroutine("PlayerRespawn");
            }
        }
    }

    public void addPoints(int amount)
    {
        score += amount;
    }

    IEnumerator PlayerRespawn()
    {
        movementAllowed = false;
        GetComponent<Renderer>().enabled = false;
        GetComponent<BoxCollider>().enabled = false;
        // The tank is moved while its collider is off, so the teleport cannot cause a collision.
        transform.position = startingPos;

        yield return new WaitForSeconds(.5f);

        //block removali ja input enable
        transform.position = startingPos;
        GetComponent<Renderer>().enabled = true;
        GetComponent<BoxCollider>().enabled = true;
        movementAllowed = true;
        noCollision = true;
        yield return null;
    }

    public void setInvincible()
    {
        Debug.Log("setting invincible ");
        isInvincible = true;
        stopTime = Time.time;
        playShield();
    }

    void playShield()
    {
        GameObject shield = Instantiate(ShieldGO);
        // Parenting makes the shield follow the tank.
        shield.transform.SetParent(transform);
        shield.transform.position = transform.position;
        // DestroyShield removes the shield after 15 seconds, whatever timeInvincible is set to.
        shield.GetComponent<ShieldDestroyer>().SendMessage("DestroyShield");
    }

    void playTankExplosion()
    {
        GameObject explosion = GameObject.Instantiate(TankExplosionGO);
        explosion.transform.position = transform.position;
        // Translate works in the explosion's own axes by default, so the 12-unit shift depends on
        // the prefab's rotation.
        explosion.transform.Translate(0f, 0f, -12f);
    }
}
