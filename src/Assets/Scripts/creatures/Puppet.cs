/*
 * Drives a summoned ally that finds the nearest enemy, walks to it and hits it on a timer while
 * taunting the enemies around it. Each frame, Update either searches for a target, moves closer or
 * calls attackAttempt. Damage dealt and taken passes through every held power in list order.
 * Powers queue themselves for removal, and endOfSecond purges that queue and adds a health drain
 * that grows over time. Start must run first, because it caches the game manager that
 * findFocusTarget, attackAttempt and death rely on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class puppet : MonoBehaviour, creature
{

    public float attack = 10;

    public float health = 10;


    public float currentHealth = 10;

    public float attackSpeed = 1;

    public float moveSpeed = 1;

    public ArrayList powers = new ArrayList();

    public ArrayList powersToRemove = new ArrayList();

    public float tauntDistance = 5.25f;

    /// <summary>
    /// Time.time at which the next hit is allowed; it starts at 0, so the first attackAttempt hits
    /// at once.
    /// </summary>
    private float nextAttack;

    public Enemy attacking;

    public int surviveTime = 0;

    public Enemy focusTarget;

    private GameObject gm;

    private gameManager gamemanager;

    public runic Owner;


    // the current health bar that is active on game
    [SerializeField]
    public GameObject healthBar;

    //the current health bar that is maintained by this puppet
    public healthBarManager maintainedHealthBar;

    public SpriteRenderer puppetSprite;

    // Start is called before the first frame update
    void Start()
    {
        // Registering in the manager's puppet list here is undone in death.
        gm = GameObject.Find("gameManager");
        gamemanager = gm.GetComponent<gameManager>();
        gamemanager.puppetsList.Add(this);
        this.currentHealth = this.health;
    }

    // Update is called once per frame
    void Update()
    {
        // With no target the frame is spent searching, and if no enemy is found the search repeats
        // on the next frame.
        if(this.focusTarget == null)
        {
            findFocusTarget();
        }
        else
        {
            if(this.attacking != null)
            {
                this.attackAttempt(this.attacking);
            }

            else
            {
                Vector3 target = Vector3.MoveTowards(transform.position, focusTarget.transform.position, this.moveSpeed * Time.deltaTime);
                // z is forced to a fixed depth on every step instead of following the target's z.
                target.z = -0.3f;
                transform.position = target;
            }
        }
        // Within 0.5 units the focus target becomes the attack target, so the next frame attacks
        // instead of moving.
        if (this.focusTarget != null && this.attacking == null && utils.distanceFrom(gameObject.transform.position,this.focusTarget.gameObject.transform.position) < 0.5f)
        {
            this.attacking = this.focusTarget;
        }
    }

    public void delayLoseHealth(float amount, float seconds, runic source = null, bool isPercentage = false)
    {
        StartCoroutine(loseHealthAfter(amount, seconds, source));
    }

    public IEnumerator loseHealthAfter(float amount, float seconds, runic source = null)
    {
        yield return new WaitForSeconds(seconds);
        this.loseHealth(amount);
    }

    public void findFocusTarget()
    {
        ArrayList enemies = gamemanager.enemiesList;
        // Starting at 999 means an enemy 999 or more units away is never chosen.
        float closestMag = 999;
        Enemy closestEnemy = null;
        for (int i = 0; i < enemies.Count; i++)
        {
            float mag = utils.distanceFrom(((Enemy)enemies[i]).transform.position, this.gameObject.transform.position);
            if (mag < closestMag)
            {
                closestMag = mag;
                closestEnemy = (Enemy)enemies[i];
            }
        }
        // the closest enemy becomes the target the puppet moves towards
        if (closestEnemy != null)
        {
            this.focusTarget = closestEnemy;
        }
    }

    /// <summary>
    /// Powers reach this through removePower; removal waits for removeExpiredPowers because
    /// removing from powers inside one of the foreach loops over it would throw.
    /// </summary>
    public void addPowerToRemove(power p)
    {
        powersToRemove.Add(p);
    }

    public void applyPower(power p)
    {
        // Nothing here merges with a power of the same id; the owner link is what lets the power
        // queue its own removal.
        powers.Add(p);
        p.owner = this;
    }
    
    //triggers every second, the puppet also loses more health the longer it survives
    public void endOfSecond()
    {
        foreach(power p in this.powers)
        {
            p.triggerEndOfSecond();
        }
        removeExpiredPowers();
        this.surviveTime++;
        // The drain grows linearly: on the 5th call with health 10 the puppet loses 5 * 10 / 1000
        // = 0.05 after 0.1 seconds.
        StartCoroutine(loseHealthAfter(this.surviveTime * this.health / 1000, 0.1f));
    }

    public bool getAvailability()
    {
        // One power returning false, such as stun, blocks attacking; with no powers the result is
        // true.
        bool availability = true;
        foreach(power p in this.powers)
        {
            availability = availability && p.getAvailability();
        }
        return availability;
    }

    public ArrayList getPower()
    {
        // The live list is returned, so a caller that changes it changes the puppet's powers.
        return (this.powers);
    }

    public bool hasPower(string pid)
    {
        foreach (power p in this.powers)
        {
            if (p.id == pid) return true;
        }
        return false;
    }

    public void heal(float amount)
    {
        if (this.currentHealth == health) return;
        // Clamped to the maximum: with health 10 and currentHealth 8, heal(5) gives 10.
        currentHealth = Mathf.Min(currentHealth + amount, this.health);
    }

    public void removeExpiredPowers()
    {
        // Each queued power is taken out of powers and destroyed; the queue is then cleared so
        // nothing is removed twice.
        foreach(power p in this.powersToRemove)
        {
            powers.Remove(p);
            Destroy(p);
        }
        powersToRemove.Clear();
    }

    public void takeDamage(float amount)
    {
        this.takeDamage(null, amount);
    }

    // calculate damage with source and take damage
    public void takeDamage(Enemy source, float amount)
    {
        // Powers apply in the order they were added, so the result depends on that order; clamping
        // at 0 keeps a power from turning damage into healing.
        amount = this.calculateDamageTaken(amount, source);
        this.loseHealth(Mathf.Max(amount, 0), null);
    }

    public void loseHealth(float amount, runic source = null)
    {
        this.currentHealth -= amount;
        if (currentHealth <= 0)
        {
            currentHealth = 0;
            this.death();
        }
        else
        {
            if (maintainedHealthBar == null)
            {
                // The bar is created only on the first hit that does not kill, one unit above the
                // puppet and parented to it; with 6 of 10 health it is set to 0.6.
                GameObject maintainedHealthBarObj = Instantiate(this.healthBar, transform.position + new Vector3(0, 1, 0), Quaternion.identity, this.transform);
                this.maintainedHealthBar = maintainedHealthBarObj.GetComponent<healthBarManager>();
                this.maintainedHealthBar.setHealthBar(this.currentHealth/this.health);
            }
            else
            {
                this.maintainedHealthBar.setHealthBar(this.currentHealth / this.health);
            }
        }
    }

    public void death()
    {
        this.gamemanager.puppetsList.Remove(this);
        Destroy(this.gameObject);
    }

    
    //will this entity take damage from attacks
    public bool getValidity()
    {
        return true;
    }

    public float getMaxHealth()
    {
        return this.health;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Touching any collider tagged Enemy replaces the attack target, even when it is not the
        // focus target.
        if(other.tag == "Enemy")
        {
            this.attacking = other.GetComponent<Enemy>();
        }
    }

    //calculate outgoing damage modified by powers
    public float calculateDamageDealt(float damage)
    {
        foreach (power p in this.powers)
        {
            damage = p.calculateDamageDealt(damage);
        }
        return damage;
    }

    //calculate incoming damage modified by powers
    public float calculateDamageTaken(float damage, Enemy source = null)
    {
        foreach (power p in this.powers)
        {
            damage = p.calculateDamageTaken(damage, source);
        }
        return damage;
    }

    public void attackAttempt(Enemy e)
    {
        if (this.getAvailability())
        {
            //set the next attack time based on the puppet's attack speed and time
            if (this.nextAttack < Time.time)
            {
                // The interval is 1 / attackSpeed, so attackSpeed 2 allows one hit every 0.5
                // seconds.
                this.nextAttack = Time.time + (1 / this.attackSpeed);
                float damage = this.calculateDamageDealt(this.attack);
                e.takeDamage(damage, this.Owner, false, false);
                // The struck enemy is taunted here, and again by the loop below if it stands
                // within tauntDistance.
                e.taunted(this);
                //taunt in target area
                ArrayList enemies = gamemanager.enemiesList;
                for (int i = 0; i < enemies.Count; i++)
                {
                    if (utils.distanceFrom(((Enemy)enemies[i]).transform.position, this.gameObject.transform.position) < this.tauntDistance)
                    {
                        ((Enemy)enemies[i]).taunted(this);
                    }
                }
            }
        }
    }

    public bool getAccessibility()
    {
        bool accessibility = true;
        foreach (power p in this.powers)
        {
            // One power returning false, such as intangible, makes the whole puppet inaccessible.
            accessibility &= p.getAccessibility();
        }
        return accessibility;
    }
}
