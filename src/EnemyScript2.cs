/*
 * Moves an enemy back and forth between edges from the PotentialProfile when movementAllowed is
 * set and, every intervalTime seconds, stops it and switches on the Ray sprite and collider for
 * shootTime. An electron-tagged collision, unless an energy shield blocks it, cancels the shot and
 * runs ShockPeriod, which lowers health and the shared battery bar, then either drops and fades
 * the enemy or restores its motion after 1.5 seconds. temp_vel carries the velocity that both
 * coroutines restore.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyScript2 : MonoBehaviour
{
    BatteryFill healthBar;
    public float health;
    public float damageValue;
    FadeObjectInOut fadeHandler;
    GameObject robot, roboTop, measurerEnemy, ray, enemyBottom, enemyTop;
    RoboController robotC;
    PotentialProfile pp;
    Rigidbody2D rb;
    Vector2 temp_vel;
    float speed, t, intervalTime, shootTime;
    bool isShooting;
    public bool movementAllowed;
    public Sprite MainSprite,EnemyShock;
    public bool energyShield;
    public float energyShieldValue;
    bool shocked;

    void Start()
    {
        healthBar = GameObject.Find("BatteryFill").GetComponent<BatteryFill>();
        fadeHandler = GameObject.Find("FadeHandler").GetComponent<FadeObjectInOut>();
        pp = GameObject.Find("PotentialProfileObj").GetComponent<PotentialProfile>();
        enemyBottom = GameObject.Find("EnemySideBottom");
        enemyTop = GameObject.Find("EnemySideTop");
        ray = GameObject.Find("Ray");
        rb = GetComponent<Rigidbody2D>();
        // Negative speed starts movement to the left; a shot comes every 3 seconds and lasts 2.
        speed = -1;
        temp_vel = new Vector2(speed,0);
        intervalTime = 3f;
        shootTime = 2f;
        isShooting = false;
        healthBar.capacity = health;
        robot = GameObject.Find("Robot");
        roboTop = GameObject.Find("RoboTop");
        robotC = robot.GetComponent<RoboController>();
        MainSprite = GetComponent<SpriteRenderer>().sprite;
        if(movementAllowed) rb.velocity = new Vector2(speed,0);
        t = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        // t stops at intervalTime; EnemyShoot and ShockPeriod reset it to restart the wait.
        if(t < intervalTime) t += Time.deltaTime;
        if(t >= intervalTime && !isShooting && !shocked) StartCoroutine("EnemyShoot");
        if(movementAllowed)
        {
          // Bounces between pp.xmin+1 and pp.xmax by reversing x velocity and clamping position,
          // so with xmin 0 the left edge is x 1.
          if(transform.position.x < pp.xmin+1)
          {
              rb.velocity = new Vector2(-rb.velocity.x,0);
              transform.position = new Vector2(pp.xmin+1, transform.position.y);
          }
          if(transform.position.x > pp.xmax)
          {
              rb.velocity = new Vector2(-rb.velocity.x,0);
              transform.position = new Vector2(pp.xmax, transform.position.y);
          }
          // temp_vel is what shots and shocks restore, so a zero value is replaced with the
          // default speed.
          if(temp_vel.x == 0)
          {
              temp_vel = new Vector2(speed,0);
          }
        }
    }

    private void OnCollisionEnter2D(Collision2D coll) {
        if(coll.gameObject.tag == "electron")
        {
            if(energyShield)
            {
              // With a shield, the hit needs the energy level index E at or above
              // energyShieldValue; otherwise the electron is left and nothing happens.
              bool t = GameObject.Find("EnergyLevelsObj").GetComponent<EnergyLevels>().E >= energyShieldValue;

              if(t)
              {
                  Destroy(coll.gameObject);
                  StopCoroutine("EnemyShoot");
                  StartCoroutine("ShockPeriod");
              }
            }
            else
            {
                Destroy(coll.gameObject);
                StopCoroutine("EnemyShoot");
                StartCoroutine("ShockPeriod");
            }
        }
    }

    IEnumerator ShockPeriod()
    {
        // Turning the ray off and clearing isShooting here covers a shot stopped midway by
        // StopCoroutine.
        ray.GetComponent<SpriteRenderer>().enabled = false;
        ray.GetComponent<PolygonCollider2D>().enabled = false;
        isShooting = false;
        shocked = true;

        damageValue = 1;
        health = health - damageValue;
        rb.velocity = new Vector2(0, 0);
        healthBar.changeBatteryFill(damageValue);
        GetComponent<SpriteRenderer>().sprite = EnemyShock;
        enemyBottom.SetActive(false);
        enemyTop.SetActive(false);
        GetComponent<SpriteRenderer>().enabled = true;
        // At zero health the enemy drops and spins while FadeOut is started on EnemyBot2, and it
        // is deactivated 2 seconds later.
        if(health <= 0){
            health = 0;
            rb.velocity = new Vector2(0,-3f);
            rb.angularVelocity = -50;
            t = 0;
            StopCoroutine("EnemyShoot");
            Debug.Log(rb.velocity);
            fadeHandler.FadeOut(GameObject.Find("EnemyBot2"), 2f);
            yield return new WaitForSeconds(2f);
            gameObject.SetActive(false);
        }
        else{
            yield return new WaitForSeconds(1.5f);
            t = 0;
            // Resumes with temp_vel: the velocity saved when the last shot began, or (-1, 0) if
            // none has.
            rb.velocity = temp_vel;
            GetComponent<SpriteRenderer>().sprite = MainSprite;
            GetComponent<SpriteRenderer>().enabled = false;
            enemyBottom.SetActive(true);
            enemyTop.SetActive(true);

            shocked = false;
        }
    }

    IEnumerator EnemyShoot()
    {
        isShooting = true;
        // Saves the current velocity so it can be restored after the shot or after a shock.
        temp_vel = rb.velocity;
        rb.velocity = new Vector2(0,0);
        ray.GetComponent<SpriteRenderer>().enabled = true;
        ray.GetComponent<PolygonCollider2D>().enabled = true;
        yield return new WaitForSeconds(shootTime);
        ray.GetComponent<SpriteRenderer>().enabled = false;
        ray.GetComponent<PolygonCollider2D>().enabled = false;
        t = 0f;
        rb.velocity = temp_vel;
        isShooting = false;
        yield return null;
    }
}
