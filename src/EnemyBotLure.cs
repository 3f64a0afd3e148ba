/*
 * Drives one enemy whose bottom part carries the physics and whose top sprite is moved onto it
 * every frame; parts are found by name in Start and the rest of setup waits for the first Update.
 * Unless shocked or stunned, a free enemy chases the nearest player within range, while a
 * platform-stuck enemy patrols its platform and fires through ShootRoutine and Shoot every few
 * seconds. Damage checks armor energy against the current energy level and runs ShockPeriod on a
 * hit or ShockFail otherwise. The shocked, stun, teleporting and isShooting flags link Update with
 * these coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyBotLure : MonoBehaviour
{
    BatteryFill healthBar;
    /// <summary>
    /// The starting value also names the sprite folder loaded on the first Update, and the meter
    /// shows entry health-1, so that folder needs at least health sprites.
    /// </summary>
    public int health;
    public int damageValue;
    FadeObjectInOut fadeHandler;
    GameObject robot, roboTop, measurerEnemy, ray, enemyBottom, enemyTop;
    PotentialProfile pp;
    Rigidbody2D rb;
    Vector2 temp_vel;
    /// <summary>
    /// enemyTopHeightDiff is the top's height above the bottom, measured in Start and raised by
    /// 0.05 for an armored enemy.
    /// </summary>
    float t, intervalTime, shootTime, enemyTopHeightDiff;
    public bool isShooting;
    public Sprite MainSprite,TopSprite,BottomSprite,EnemyShock;
    Sprite ArmorSpriteDefault, ProtectedSpriteDefault, ArmorSpiteTop, ProtectedSpriteTop, ArmorSpriteBottom, ProtectedSpriteBottom, EnemyStunArmor, EnemyStunProtected;
    GameObject Armor;
    /// <summary>
    /// shocked and stun both freeze movement and shooting in Update; shockFail is raised only while
    /// ShockFail shows the protected sprites.
    /// </summary>
    public bool shocked, stun, shockFail;
    /// <summary>
    /// dirFacing is only ever set to -1 or 1 here and decides the top sprite's flip, the patrol
    /// direction and the bullet's side and heading; armorEnergy is compared with the current energy
    /// level in Damage.
    /// </summary>
    public float range, speed, dirFacing, armorEnergy, stunPeriod;
    GameObject targetBottom;
    EnergyLevels el;
    SpriteRenderer srEnemyTop, srEnemyBottom, healthSprite;
    GameObject roboBottom;
    Sprite[] healthMeters;
    bool lateStart;
    /// <summary>
    /// platformStuck switches from chasing to patrolling a platform, shooting, and teleporting
    /// after a hit.
    /// </summary>
    public bool platformStuck, shooter;
    GameObject bullet;
    GameObject[] platforms;
    /// <summary>
    /// Platform whose LineRenderer bounds limit the patrol; a platform-stuck enemy must start
    /// touching a platform so this is set on the first Update.
    /// </summary>
    GameObject touchPlatform;
    float shoot_t, shootGapTime, shootChargeTime;
    bool teleporting;

    void Start()
    {
        // Every lookup here is by object name or tag, so the scene must contain these objects when
        // Start runs.
        fadeHandler = GameObject.Find("FadeHandler").GetComponent<FadeObjectInOut>();
        roboBottom = GameObject.Find("RoboBottom");
        enemyBottom = GameObject.Find("EnemySideBottomCollider");
        enemyTop = GameObject.Find("EnemySideTop");
        // Offset taken from the scene layout; for example a top at y 1.2 and a bottom at y 0.7
        // give 0.5, used every frame to seat the top.
        enemyTopHeightDiff = enemyTop.transform.position.y - enemyBottom.transform.position.y;
        srEnemyTop = enemyTop.GetComponent<SpriteRenderer>();
        srEnemyBottom = enemyBottom.GetComponent<SpriteRenderer>();
        Armor = transform.FindDeepChild("Armor").gameObject;
        ArmorSpriteDefault = enemyTop.GetComponent<SpriteRenderer>().sprite;
        ProtectedSpriteDefault = enemyBottom.GetComponent<SpriteRenderer>().sprite;
        ArmorSpiteTop = Resources.Load<Sprite>("EnemyTopArmor");
        ArmorSpriteBottom = Resources.Load<Sprite>("EnemyBottomArmor");
        ProtectedSpriteTop = Resources.Load<Sprite>("EnemyTopProtected");
        ProtectedSpriteBottom = Resources.Load<Sprite>("EnemyBottomProtected");
        EnemyStunArmor = Resources.Load<Sprite>("EnemyStunArmor");
        EnemyStunProtected = Resources.Load<Sprite>("EnemyStunProtected");
        
        lateStart = true;
        shockFail = false;
        el = GameObject.Find("EnergyLevelsObj").GetComponent<EnergyLevels>();
        rb = GetComponent<Rigidbody2D>();
        robot = GameObject.Find("Robot");
        roboTop = GameObject.Find("RoboTop");
        
        MainSprite = GetComponent<SpriteRenderer>().sprite;
        
        t = 0f;
        shoot_t = 0f;
        shootGapTime = 4f;
        shootChargeTime = 1f;

        teleporting = false;
        platforms = GameObject.FindGameObjectsWithTag("Platform");
        if(stunPeriod == 0) stunPeriod = 1.5f;
        isShooting = false;
    }

    void Update()
    {
        if(lateStart)
        {
            healthSprite = GameObject.Find("EnemyHealthMeter").GetComponent<SpriteRenderer>();
            // For example health 3 loads the folder Enemy Health Meter/3 and shows the sprite at
            // index 2.
            healthMeters = Resources.LoadAll<Sprite>("Enemy Health Meter/" + health);
            healthSprite.sprite = healthMeters[health-1];
            GameObject.Find("Armor Value").GetComponent<TextMesh>().text = armorEnergy + " eV";
            // Any nonzero armor swaps in the armored top, bottom and stun sprites and lifts the
            // top by 0.05.
            if(armorEnergy != 0)
            {
                enemyTop.transform.position = new Vector3(enemyTop.transform.position.x, enemyTop.transform.position.y);
                enemyTop.GetComponent<SpriteRenderer>().sprite = ArmorSpiteTop;
                enemyBottom.GetComponent<SpriteRenderer>().sprite = ArmorSpriteBottom;
                GameObject.Find("EnemyStunObject").GetComponent<SpriteRenderer>().sprite = EnemyStunArmor;
                enemyTopHeightDiff += 0.05f;
            }
            if(platformStuck)
            {
                // Takes the first platform in the list whose collider touches the bottom collider;
                // if none touches, touchPlatform stays unset.
                foreach(GameObject platform in platforms)
                {
                    if(platform.GetComponent<Collider2D>().IsTouching(enemyBottom.GetComponent<Collider2D>()))
                    {
                        touchPlatform = platform;
                        break;
                    }
                }
            }
            lateStart = false;
        }

        enemyTop.transform.rotation = Quaternion.identity;
        targetBottom = FindClosestPlayer();
        if(!shocked && !stun)
        {
            if(!platformStuck)
            {
                // Chase uses only the horizontal gap: target x 5, bottom x 2, range 4 and speed
                // 1.5 give a gap of 3, so x velocity becomes 1.5 with vertical velocity kept.
                // Mathf.Sign returns 1 for a gap of 0.
                if(Mathf.Abs(targetBottom.transform.position.x-enemyBottom.transform.position.x) <= range)
                {
                    float sign_t = Mathf.Sign(targetBottom.transform.position.x-enemyBottom.transform.position.x);
                    float temp_x = sign_t*speed;
                    enemyBottom.GetComponent<Rigidbody2D>().velocity = new Vector2(temp_x, enemyBottom.GetComponent<Rigidbody2D>().velocity.y);
                    if(sign_t < 0) dirFacing = -1;
                    else if(sign_t > 0) dirFacing = 1;
                }
                else
                {
                    enemyBottom.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                }
            }
            else
            {
                enemyBottom.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            }
        }
        else
        {
            enemyBottom.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        }
        // Runs after the chase block, so the patrol velocity set here overrides the zeroing above
        // in the same frame.
        if(platformStuck && !teleporting && !stun && !shocked)
        {
            // Once the gap time is reached the enemy is held still each frame; isShooting keeps
            // ShootRoutine from starting again until it resets shoot_t.
            if(shoot_t >= shootGapTime)
            {
                enemyBottom.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                if(!isShooting)
                {
                    StartCoroutine(ShootRoutine());
                }
            }
            else
            {
                // Patrol turns 0.5 beyond each end of the platform's line at half speed; for
                // bounds -2 to 3 it turns at -2.5 and 3.5.
                float temp_val1 = touchPlatform.GetComponent<LineRenderer>().bounds.min.x - 0.5f;
                float temp_val2 = touchPlatform.GetComponent<LineRenderer>().bounds.max.x + 0.5f;
                if(enemyBottom.transform.position.x <= temp_val1)
                {
                    dirFacing = 1;
                }
                if(enemyBottom.transform.position.x >= temp_val2)
                {
                    dirFacing = -1;
                }
                float temp_f = dirFacing * speed * 0.5f;
                enemyBottom.GetComponent<Rigidbody2D>().velocity = new Vector2(temp_f, enemyBottom.GetComponent<Rigidbody2D>().velocity.y);
            }
            shoot_t += Time.deltaTime;
        }

        // Both branches seat the top at the same spot; only the flip differs, and any dirFacing
        // other than -1 faces right.
        if(dirFacing == -1)
        {
            srEnemyTop.flipX = true;
            enemyTop.transform.position = new Vector3(enemyBottom.transform.position.x, enemyBottom.transform.position.y + enemyTopHeightDiff);
        }
        else
        {
            srEnemyTop.flipX = false;
            enemyTop.transform.position = new Vector3(enemyBottom.transform.position.x, enemyBottom.transform.position.y + enemyTopHeightDiff);
        }
    }

    /// <summary>
    /// A hit needs armorEnergy at or below the current level's energy: armor 2 against energy 3
    /// runs ShockPeriod and hides the armor and its label, while armor 4 runs ShockFail.
    /// </summary>
    public void Damage()
    {
        damageValue = 1;
        if(armorEnergy <= el.energy_set[el.E])
        {
            StartCoroutine(ShockPeriod());
            Armor.GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("Armor Value").GetComponent<TextMesh>().text = string.Empty;
        }
        else
        {
            StartCoroutine(ShockFail());
        }
    }

    /// <summary>
    /// Shows the protected sprites, or the protected stun sprite while stunned, for the
    /// Measurements display time, then puts the armored sprites back.
    /// </summary>
    public IEnumerator ShockFail()
    {
        shockFail = true;
        if(!stun)
        {
            enemyTop.GetComponent<SpriteRenderer>().sprite = ProtectedSpriteTop;
            enemyBottom.GetComponent<SpriteRenderer>().sprite = ProtectedSpriteBottom;
        }
        else
        {
            GameObject.Find("EnemyStunObject").GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("EnemyStunObject").GetComponent<SpriteRenderer>().sprite = EnemyStunProtected;
        }
        
        yield return new WaitForSeconds(GameObject.Find("Measurements").GetComponent<Measurements>().displayTime);
        if(!stun)
        {
            enemyTop.GetComponent<SpriteRenderer>().sprite = ArmorSpiteTop;
            enemyBottom.GetComponent<SpriteRenderer>().sprite = ArmorSpriteBottom;
        }
        else
        {
            GameObject.Find("EnemyStunObject").GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("EnemyStunObject").GetComponent<SpriteRenderer>().sprite = EnemyStunArmor;
        }
        shockFail = false;
    }
    
    /// <summary>
    /// Lowers health, hides the enemy and turns off its physics and collider so no further hits
    /// land during the shock.
    /// </summary>
    public IEnumerator ShockPeriod()
    {
        shocked = true;
        health = health - damageValue;
        // Meter index is health-1, so remaining health 2 shows index 1; at zero the meter sprite
        // is cleared.
        if(health > 0)
        {
            healthSprite.sprite = healthMeters[health-1];
        }
        else
        {
            healthSprite.sprite = null;
        }
        GameObject.Find("EnemyShockObject").GetComponent<SpriteRenderer>().enabled = true;
        enemyBottom.GetComponent<Rigidbody2D>().simulated = false;
        enemyBottom.GetComponent<Collider2D>().enabled = false;
        enemyBottom.GetComponent<SpriteRenderer>().enabled = false;
        enemyTop.GetComponent<SpriteRenderer>().enabled = false;
        GameObject.Find("EnemyStunObject").GetComponent<SpriteRenderer>().enabled = false;

        StopCoroutine(StunPeriod());
        
        
        // At zero health FadeOut is started on the EnemyBotLure object and this object is
        // deactivated 2 seconds later; otherwise the body returns after 1 second.
        if(health <= 0){
            health = 0;
            fadeHandler.FadeOut(GameObject.Find("EnemyBotLure"), 2f);
            yield return new WaitForSeconds(2f);
            gameObject.SetActive(false);
        }
        else{
            yield return new WaitForSeconds(1f);
            t = 0;
            enemyBottom.GetComponent<Rigidbody2D>().simulated = true;
            enemyBottom.GetComponent<Collider2D>().enabled = true;
            enemyBottom.GetComponent<SpriteRenderer>().enabled = true;
            enemyTop.GetComponent<SpriteRenderer>().enabled = true;

            GameObject.Find("EnemyShockObject").GetComponent<SpriteRenderer>().enabled = false;
            shocked = false;
        }

        if(platformStuck)
        {
            teleporting = true;
            enemyBottom.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            enemyBottom.GetComponent<Rigidbody2D>().simulated = false;
            enemyBottom.GetComponent<SpriteRenderer>().enabled = false;
            enemyTop.GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("EnemyStunObject").GetComponent<SpriteRenderer>().enabled = true;
            yield return new WaitForSeconds(1f);
            // Picks the platform with the lowest probability not above 1, ties going to the later
            // one, so 0.4, 0.2, 0.2 picks the third; the target is the centre of its line bounds.
            // With none at or below 1 the enemy keeps its x and platform.
            float minProb = 1;
            float targetX = enemyBottom.transform.position.x;
            foreach(GameObject platform in platforms)
            {
                float temp_t = platform.GetComponent<PlatformScript>().probability;
                if(temp_t <= minProb)
                {
                    Bounds temp_b = platform.GetComponent<LineRenderer>().bounds;
                    minProb = temp_t;
                    targetX = (temp_b.min.x + temp_b.max.x)/2;
                    touchPlatform = platform;
                }
            }
            StartCoroutine(Teleport(targetX));
        }
    }

    /// <summary>
    /// For stunPeriod seconds the body sprites are hidden and the stun sprite and dizzy star
    /// animation shown; the stun flag keeps Update from moving or shooting meanwhile.
    /// </summary>
    public IEnumerator StunPeriod()
    {
        stun = true;
        enemyBottom.GetComponent<SpriteRenderer>().enabled = false;
        enemyTop.GetComponent<SpriteRenderer>().enabled = false;
        GameObject.Find("EnemyShockObject").GetComponent<SpriteRenderer>().enabled = false;
        GameObject.Find("EnemyStunObject").GetComponent<SpriteRenderer>().enabled = true;
        GameObject.Find("DizzyStars").GetComponent<Animator>().SetBool("stun",true);
        GameObject.Find("DizzyStars").GetComponent<SpriteRenderer>().enabled = true;
        yield return new WaitForSeconds(stunPeriod);
        GameObject.Find("DizzyStars").GetComponent<Animator>().SetBool("stun",false);
        GameObject.Find("DizzyStars").GetComponent<SpriteRenderer>().enabled = false;
        GameObject.Find("EnemyStunObject").GetComponent<SpriteRenderer>().enabled = false;
        stun = false;
        enemyBottom.GetComponent<SpriteRenderer>().enabled = true;
        enemyTop.GetComponent<SpriteRenderer>().enabled = true;
    }

    /// <summary>
    /// Compares only horizontal distance to each Player's RoboBottom descendant; ties go to the
    /// later player, and one more than 1000 units away is never chosen, leaving null.
    /// </summary>
    GameObject FindClosestPlayer()
    {
        GameObject closest = null;
        float distance = 1000f;
        foreach(GameObject go in GameObject.FindGameObjectsWithTag("Player"))
        {
            Transform temp_p;
            temp_p = go.transform.FindDeepChild("RoboBottom");
            GameObject t1 = temp_p.gameObject;
            Vector3 diff = t1.transform.position - enemyBottom.transform.position;
            float curDist = Mathf.Abs(diff.x);
            if(curDist <= distance)
            {
                distance = curDist;
                closest = t1;
            }
        }
        return closest;
    }

    /// <summary>
    /// isShooting is set first so Update does not start a second routine; resetting shoot_t at the
    /// end starts the next 4-second gap.
    /// </summary>
    public IEnumerator ShootRoutine()
    {
        isShooting = true;
        enemyBottom.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        yield return new WaitForSeconds(shootChargeTime);
        Shoot();
        yield return new WaitForSeconds(1f);
        isShooting = false;
        shoot_t = 0f;
    }

    /// <summary>
    /// The bullet spawns 0.15 above the top, 0.45 to the left or 0.30 to the right; for dirFacing
    /// -1 at top x 4 it starts at x 3.55 with x velocity -2.5.
    /// </summary>
    public void Shoot()
    {
        float temp_x;
        if(dirFacing == -1)
        {
            temp_x = enemyTop.transform.position.x - 0.45f;
        }
        else
        {
            temp_x = enemyTop.transform.position.x + 0.30f;
        }
        bullet = Instantiate(Resources.Load<GameObject>("Bullet"),new Vector2(temp_x,enemyTop.transform.position.y + 0.15f),Quaternion.identity);
        bullet.name = "Bullet";
        bullet.GetComponent<Rigidbody2D>().velocity = new Vector2(dirFacing*2.5f,0f);
    }

    /// <summary>
    /// Waits 0.6 seconds after starting each fade; only x changes, so the enemy keeps its height.
    /// Finishing clears teleporting, resets shoot_t and restores physics and sprites.
    /// </summary>
    public IEnumerator Teleport(float x)
    {
        fadeHandler.FadeOut(gameObject,0.5f);
        yield return new WaitForSeconds(0.6f);
        enemyBottom.transform.position = new Vector2(x,enemyBottom.transform.position.y);
        fadeHandler.FadeIn(gameObject);
        yield return new WaitForSeconds(0.6f);
        teleporting = false;
        shoot_t = 0;
        enemyBottom.GetComponent<Rigidbody2D>().simulated = true;

        GameObject.Find("EnemyStunObject").GetComponent<SpriteRenderer>().enabled = false;
        enemyBottom.GetComponent<SpriteRenderer>().enabled = true;
        enemyTop.GetComponent<SpriteRenderer>().enabled = true;

    }
}
