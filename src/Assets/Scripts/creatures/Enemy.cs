/*
 * Runs one enemy in battle. initialize sets its stats from enemyData.types, scaled by the wave,
 * and registers it in gameManager.enemiesList. Update then walks it left along its row and lets it
 * attack whatever stops it, while endOfSecond, called each second from outside, ticks its powers.
 * The powers list shapes damage dealt and taken, speed, whether it may act, and which new powers
 * it accepts. Damage flows through takeDamage to loseHealth, which reports to the player and the
 * source runic; death pays the reward and destroys the object. initialize must run before Update
 * so the data, row and spawn position are set.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class Enemy : MonoBehaviour, creature
{
    public int type;

    public int row;

    public float attack;

    /// <summary>
    /// health is the maximum set by initialize; currentHealth falls from it, and heal never raises
    /// it above it.
    /// </summary>
    public float health;

    public float currentHealth;

    // grid cells walked per second
    public float speed;

    /// <summary>
    /// Attacks per second; attackReady waits 1 / attackSpeed seconds between hits.
    /// </summary>
    public float attackSpeed = 1;

    public bool isBoss;

    /// <summary>
    /// Multiplies only the cash reward in death, not a boss's soul reward.
    /// </summary>
    public float rewardMult = 1;

    public ArrayList powers = new ArrayList();

    /// <summary>
    /// Powers waiting to leave. endOfSecond removes them after its loop over powers, since an
    /// ArrayList can't change while foreach walks it.
    /// </summary>
    public ArrayList powersToRemove = new ArrayList();

    /// <summary>
    /// While set, the enemy ignores its row's targets and goes for this puppet.
    /// </summary>
    public puppet tauntedBy;

    public SpriteRenderer enemyImage;

    public enemyData enemydata;

    // the health bar prefab, and the bar this enemy shows once hurt
    public GameObject healthBar;

    public healthBarManager maintainedHealthBar;

    // the floating number shown for each hit
    public GameObject damageText;

    private float nextAttack;

    /// <summary>
    /// The x where initialize found it, and the furthest right knockback can push it.
    /// </summary>
    private float spawnX;

    private gameManager gamemanager;

    private playerManager playermanager;

    void Awake()
    {
        // Found by object name, so the scene must hold objects named gameManager and
        // implicitPlayer.
        gamemanager = GameObject.Find("gameManager").GetComponent<gameManager>();
        playermanager = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
    }

    // a new enemy of a type on a row, with its wave's pace and strength, joins the battle
    public void initialize(int type, int row, float pace, float strength)
    {
        this.type = type;
        this.row = row;
        enemydata = enemyData.types[type];
        // strength is in percent and pace in tenths: base health 200 at strength 150 gives 300,
        // and base speed 1.2 at pace 10 stays 1.2.
        health = enemydata.health * strength / 100;
        currentHealth = health;
        attack = enemydata.attack * strength / 100;
        speed = enemydata.speed * pace / 10;
        isBoss = enemydata.isBoss;
        enemyImage.sprite = Resources.Load("enemies/" + enemydata.sprite, typeof(Sprite)) as Sprite;
        // Scales x and y by the type's multiplier on top of the current scale, leaving z alone.
        transform.localScale = new Vector3(transform.localScale.x * enemydata.scaleMult, transform.localScale.y * enemydata.scaleMult, transform.localScale.z);
        spawnX = transform.position.x;
        // Registering puts it in enemiesList, which uiManager.enemyPanelActivate reads; death
        // removes it.
        gamemanager.enemiesList.Add(this);
        gamemanager.onEnemySpawn(this);
    }

    // walks left along its row, stopping to hit the battle front or the first runic in the way; a taunting puppet comes first
    void Update()
    {
        // Nothing happens outside battle, or while any power takes its availability away.
        if (!gameManager.inBattle || !getAvailability())
        {
            return;
        }
        baseGrid first = gamemanager.friendlyGrids[0, row];
        // Every distance below is measured in widths of the row's first cell.
        float cell = first.gridWidght;
        // A taunted enemy closes to within half a cell of the puppet, then attacks it at its
        // attack rate. It returns early, so it picks no other target and cannot end the game.
        if (tauntedBy != null)
        {
            if (utils.distanceFrom(transform.position, tauntedBy.transform.position) > cell / 2)
            {
                moveTo(tauntedBy.transform.position, cell);
            }
            else if (attackReady())
            {
                tauntedBy.takeDamage(this, calculateDamageDealt(attack));
            }
            return;
        }

        // it stops a cell before what it hits
        float stopX = first.transform.position.x - cell;
        runic blocker = null;
        // The battle front lies one cell right of the red line's column. It holds the enemy only
        // while the red line is effective and the enemy has not already passed it, allowing 0.01
        // for float error.
        float frontX = gamemanager.friendlyGrids[gamemanager.theRedLine.position, row].transform.position.x + cell;
        if (gamemanager.theRedLine.getEffectivity() && frontX <= transform.position.x + 0.01f)
        {
            stopX = frontX;
        }
        else
        {
            // Otherwise the columns are scanned from the highest index down, and the first valid
            // runic at least a cell left of the enemy becomes the blocker. With none, stopX stays
            // a cell left of column 0.
            for (int i = gamemanager.friendlyGrids.GetLength(0) - 1; i >= 0; i--)
            {
                baseGrid g = gamemanager.friendlyGrids[i, row];
                if (g.placedObject is runic && ((runic)g.placedObject).getValidity() && g.transform.position.x + cell <= transform.position.x + 0.01f)
                {
                    blocker = (runic)g.placedObject;
                    stopX = g.transform.position.x + cell;
                    break;
                }
            }
        }

        // It also moves while off its row's height, so it is pulled onto the row's y before it may
        // attack.
        if (transform.position.x > stopX + 0.01f || Mathf.Abs(transform.position.y - first.transform.position.y) > 0.01f)
        {
            moveTo(new Vector3(stopX, first.transform.position.y, transform.position.z), cell);
        }
        else if (attackReady())
        {
            if (blocker != null)
            {
                blocker.loseHealth(calculateDamageDealt(attack), this);
            }
            else
            {
                // With no runic blocking, hits go to the red line on this row.
                gamemanager.theRedLine.getAttacked(calculateDamageDealt(attack), row);
            }
        }

        // With column 0 at x 0 and a cell of 1, the fallback stop is -1, and passing -0.5 ends the
        // game.
        if (transform.position.x < first.transform.position.x - cell / 2)
        {
            gamemanager.onGameEnd();
        }
    }

    private void moveTo(Vector3 target, float cell)
    {
        // The step is speed in cells per second times cell width times frame time, e.g. 2 × 1.5 ×
        // 0.02 = 0.06 units; z is kept, so only x and y change.
        Vector3 to = Vector3.MoveTowards(transform.position, target, calcMovement() * cell * Time.deltaTime);
        to.z = transform.position.z;
        transform.position = to;
    }

    private bool attackReady()
    {
        // nextAttack starts at 0, so the first check passes at once. Each pass books the next
        // slot, e.g. attackSpeed 2 allows one hit every 0.5 s, so a true result must be spent on
        // an attack.
        if (nextAttack < Time.time)
        {
            nextAttack = Time.time + 1 / attackSpeed;
            return true;
        }
        return false;
    }

    // outgoing damage modified by powers (weak, blinded)
    public float calculateDamageDealt(float damage)
    {
        // Each power takes the result of the one before, in the order the powers were added.
        foreach (power p in powers)
        {
            damage = p.calculateDamageDealt(damage);
        }
        return damage;
    }

    // the speed the powers leave (freeze slows)
    public float calcMovement()
    {
        float movement = speed;
        foreach (power p in powers)
        {
            movement = p.calcMovementMult(movement);
        }
        return movement;
    }

    // pushed back towards where it came from by amount tenths of a grid cell; bosses only by a strong push
    public void applyKnockBack(float amount, bool strong)
    {
        if (isBoss && !strong)
        {
            return;
        }
        float cell = gamemanager.friendlyGrids[0, row].gridWidght;
        // amount counts tenths of a cell: 5 with a cell of 1.2 pushes 0.6 right, but never past
        // spawnX.
        transform.position = new Vector3(Mathf.Min(transform.position.x + amount / 10 * cell, spawnX), transform.position.y, transform.position.z);
    }

    public void taunted(puppet p)
    {
        tauntedBy = p;
    }

    public void addPowerToRemove(power p)
    {
        powersToRemove.Add(p);
    }

    public void applyPower(power p)
    {
        applyPower(p, true);
    }

    // the powers it has may change or refuse p; told: the skills of p's source hear that they laid it on this enemy
    public void applyPower(power p, bool told)
    {
        // Each held power may change p or turn it into null; null refuses it entirely, before any
        // skill hears of it.
        foreach (power q in powers)
        {
            p = q.modifyAppliedPower(p);
        }
        if (p == null)
        {
            return;
        }
        // told = false lets a caller apply a power without the source's skills reacting to it.
        if (told && p.source != null)
        {
            foreach (skill s in p.source.getSkills())
            {
                s.onAppliedPowerTo(p, this);
            }
        }
        foreach (power q in powers)
        {
            // A power with the same id stacks into the one already held; p itself is then neither
            // added nor given this owner.
            if (q.id == p.id)
            {
                q.stackPower(p);
                updateHealthBar();
                return;
            }
        }
        powers.Add(p);
        p.owner = this;
        updateHealthBar();
    }

    public bool hasPower(string pid)
    {
        foreach (power p in powers)
        {
            if (p.id == pid) return true;
        }
        return false;
    }

    public bool getAvailability()
    {
        bool availability = true;
        // All powers must allow it; with no powers the enemy is available.
        foreach (power p in powers)
        {
            availability = availability && p.getAvailability();
        }
        return availability;
    }

    // triggers every second: the powers tick and the expired ones go
    public void endOfSecond()
    {
        foreach (power p in powers)
        {
            p.triggerEndOfSecond();
        }
        foreach (power p in powersToRemove)
        {
            powers.Remove(p);
            Destroy(p);
        }
        powersToRemove.Clear();
        updateHealthBar();
    }

    public float getMaxHealth()
    {
        return health;
    }

    public void heal(float amount)
    {
        // Healing is capped at the maximum, e.g. 280 of 300 healed by 50 gives 300.
        currentHealth = Mathf.Min(currentHealth + amount, health);
        updateHealthBar();
    }

    public void delayLoseHealth(float amount, float seconds, runic source = null, bool isPercentage = false)
    {
        StartCoroutine(loseHealthAfter(amount, seconds, source, isPercentage));
    }

    public IEnumerator loseHealthAfter(float amount, float seconds, runic source, bool isPercentage)
    {
        yield return new WaitForSeconds(seconds);
        // The delayed loss skips the powers' calculateDamageTaken and is never critical. A
        // percentage is of maximum health, so 10 of 300 is 30. Unity stops the coroutine if the
        // enemy is destroyed first.
        loseHealth(isPercentage ? this.health * amount / 100 : amount, source, false);
    }

    public void takeDamage(float amount)
    {
        takeDamage(amount, null);
    }

    // percentage: amount is a share in percent of its maximum health
    public void takeDamage(float amount, runic source, bool percentage = false, bool isCritical = false)
    {
        if (percentage)
        {
            // 10 percent of a 300 maximum becomes 30 before the powers adjust it; a result below
            // zero is raised to 0.
            amount = health * amount / 100;
        }
        foreach (power p in powers)
        {
            amount = p.calculateDamageTaken(amount, source);
        }
        loseHealth(Mathf.Max(amount, 0), source, isCritical);
    }

    public void loseHealth(float amount, runic source, bool isCritical)
    {
        // A dead enemy ignores further hits, so two hits in one frame cannot run death twice.
        if (currentHealth <= 0)
        {
            return;
        }
        // Overkill is cut off: with 20 health left, a hit of 50 counts as 20 for the player, the
        // source and the shown number.
        amount = Mathf.Min(amount, currentHealth);
        currentHealth -= amount;
        playermanager.OnDamageDealt(amount);
        if (source != null)
        {
            source.onDamageDealt(amount);
        }
        showNumber(amount, isCritical);
        if (currentHealth <= 0)
        {
            death(source);
        }
        else
        {
            updateHealthBar();
        }
    }

    private void showNumber(float amount, bool isCritical)
    {
        // The number appears one unit above the enemy and slightly offset on z, red for a critical
        // hit, and is destroyed after one second.
        GameObject numberObject = Instantiate(damageText, transform.position + new Vector3(0, 1, -0.5f), Quaternion.identity);
        TextMeshProUGUI text = numberObject.GetComponent<TextMeshProUGUI>();
        text.text = utils.floatToStr(amount);
        text.color = isCritical ? Color.red : Color.white;
        Destroy(numberObject, 1);
    }

    private void updateHealthBar()
    {
        // The bar is created on the first call with health below maximum, as a child so it follows
        // the enemy. After that, every call updates it with the health share and the powers.
        if (maintainedHealthBar == null)
        {
            if (currentHealth >= health)
            {
                return;
            }
            maintainedHealthBar = Instantiate(healthBar, transform.position + new Vector3(0, 1, 0), Quaternion.identity, transform).GetComponent<healthBarManager>();
        }
        maintainedHealthBar.setHealthBar(currentHealth / health, powers);
    }

    // leaves the battle, tells its source and the player's kinds of the source, pays its reward and may drop a spoil
    public void death(runic source)
    {
        // Leaving enemiesList first means nothing called below finds it there.
        gamemanager.enemiesList.Remove(this);
        foreach (power p in powers)
        {
            p.triggerOnDeath();
        }
        if (source != null)
        {
            source.onTakeDown(isBoss);
            // The source's class and race kinds are looked up by kindID in the player's kindsList;
            // null entries are skipped, so only kinds found there hear of the takedown.
            List<abstractKind> kinds = source.getRunicClass();
            kinds.AddRange(source.getRunicRace());
            foreach (abstractKind k in kinds)
            {
                abstractKind owned = (abstractKind)playermanager.kindsList[k.kindID];
                if (owned != null)
                {
                    owned.onTakeDown(isBoss);
                }
            }
        }
        // Cash pays reward × rewardMult through the reward multipliers, with the second argument
        // true. A boss also pays souls from the base reward alone, without rewardMult.
        gamemanager.giveCash(gamemanager.getRewardMultiplier(enemydata.reward * rewardMult, true));
        if (isBoss)
        {
            gamemanager.giveSoul(gamemanager.getRewardMultiplier(enemydata.reward));
        }
        // The take-down is reported with the current wave number before a spoil may drop, and
        // Destroy comes last.
        gamemanager.onTakeDown(isBoss, waveManager.waveNumber);
        if (gamemanager.decideIfHasSpoil())
        {
            gamemanager.gainSpoil(1);
        }
        Destroy(gameObject);
    }
}
