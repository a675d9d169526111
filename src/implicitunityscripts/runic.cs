/*
 * A board unit that takes its base stats and kinds from the atlas, scales them by star, level,
 * player bonuses, skills and grid, and shoots the nearest enemy on a cooldown in Update. Start
 * loads the data and the skill, then resetAllStats computes the stats, and any later change to
 * level, star or equipment calls it again. Every attack passes canAttack first, spawns a bullet,
 * hit-box or healing bullet, and may add mana, which fires the inherent skill once full. Damage
 * taken runs through powers, skills, player, kinds and armor. Powers queued by addPowerToRemove go
 * in endOfSecond, and endOfWave revives and refills the unit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

// the unit on the board: the shop sells it, the grids hold it, it shoots the enemies, casts its skill and levels up
public class runic : placeableObject, creature
{
    // the five quality colours (tiers, mines, crystals) and their rich-text strings
    public static Color[] qualityColors = new Color[] { Color.green, Color.red, Color.blue, Color.yellow, new Color32(255, 127, 0, 255) };
    /// <summary>
    /// Rich-text forms of the colours, in the same order as qualityColors.
    /// </summary>
    public static string[] qualityColorStrings = new string[] { "#00FF00", "#FF0000", "#0000FF", "#FFEB04", "#FF7F00" };
    public string runicID;
    public string runicName;
    /// <summary>
    /// Starts at 1 and only checkLevel raises it; each level above 1 adds a tenth of the base to
    /// attack, armor and health in resetBaseStats.
    /// </summary>
    public int level = 1;
    public float range;
    public float attack;
    public float armor;
    public float attackSpeed;
    public float haste;
    /// <summary>
    /// Max health after all bonuses; when stats are recomputed, currentHealth keeps its share of
    /// it.
    /// </summary>
    public float health;
    public float currentHealth;
    public float currentMana;
    public float maxMana;
    public float currentXP;
    public float baseXP;
    /// <summary>
    /// The total XP that reaches the next level, with baseXP the threshold just passed; currentXP
    /// is never lowered, so the thresholds add up (100, then 300, then 600).
    /// </summary>
    public float requiredXP = 100;
    public bool isdead;
    /// <summary>
    /// One-element arrays that resetAllStats replaces with the player's results, started from a
    /// chance of 0 and a factor of 150.
    /// </summary>
    public float[] specialAttackChance = new float[1];
    private float[] specialAttackFactor = new float[1];
    /// <summary>
    /// Held powers, at most one per id. Removal is queued in powersToRemove and done in endOfSecond
    /// after its loops, since changing an ArrayList inside a foreach over it throws.
    /// </summary>
    public ArrayList powers = new ArrayList();
    private ArrayList powersToRemove = new ArrayList();
    /// <summary>
    /// Null when Resources has no skill prefab of the data's skill name.
    /// </summary>
    public skill inherentSkill;
    /// <summary>
    /// The single equipment slot; its appliedSkill joins getSkills after the inherent one.
    /// </summary>
    public abstractEquipment equipped1;

    // the prefabs it spawns
    public GameObject bulletPrefab;
    public GameObject healBulletPrefab;
    public GameObject targetlessBulletPrefab;
    public GameObject hitBoxPrefab;
    public GameObject equipmentPrefab;
    public GameObject animatedTextPrefab;
    public GameObject healthBarPrefab;
    /// <summary>
    /// Created only once updateHealthBar first has something to show, then reused.
    /// </summary>
    public healthBarManager maintainedHealthBar;

    /// <summary>
    /// Set by getData, so getData has to run before the text and kind atlases are read.
    /// </summary>
    private runicsAtlas theAtlas;
    private runicData runicdata;
    /// <summary>
    /// Time.time of the next allowed plain attack; at 0 the first attack can come at once.
    /// </summary>
    private float nextAttack;

    void Start()
    {
        // getData runs before theAtlas is read on the next line, because it is what sets theAtlas.
        base.Start();
        runicData d = getData();
        runicName = ((description)theAtlas.runicTextAtlas[runicID]).name;
        objectImage.GetComponent<SpriteRenderer>().sprite = d.image;
        skill s = Resources.Load<skill>("skillsPrefab/" + d.skillName);
        if (s != null)
        {
            // Parented to the runic so that it moves with it; its level follows the star.
            inherentSkill = Instantiate(s, transform.position, Quaternion.identity, transform);
            inherentSkill.skillID = d.skillName;
            inherentSkill.Owner = this;
            inherentSkill.setLevel(star);
        }
        // Does nothing while playermanager is still null.
        resetAllStats();
    }

    // attacks the nearest enemy in range every 1 / attackSpeed seconds (haste: percent faster)
    void Update()
    {
        base.Update();
        // The cooldown is checked after canAttack, so a runic that cannot attack never spends it.
        if (!canAttack() || Time.time < nextAttack)
        {
            return;
        }
        GameObject target = findTarget(false, true);
        if (target != null)
        {
            // The cooldown starts only when a target is found, so a shot follows as soon as an
            // enemy comes into range. With attackSpeed 2 and haste 50 it is 1 / (2 × 1.5) ≈ 0.33
            // s.
            nextAttack = Time.time + 1 / (attackSpeed * (1 + haste / 100));
            // A plain attack gives 10 mana.
            attackAction(attack, getAttackModifier(), target, true, false, false, getBulletEffect(), 10);
        }
    }

    /// <summary>
    /// Cached after the first call, which also finds the atlas and copies the data's tier onto the
    /// runic.
    /// </summary>
    runicData getData()
    {
        if (runicdata == null)
        {
            theAtlas = GameObject.Find("atlasManager").GetComponent<runicsAtlas>();
            runicdata = theAtlas.getRunicDataByID(runicID);
            tier = runicdata.tier;
        }
        return runicdata;
    }

    /// <summary>
    /// Class ids first, then race ids.
    /// </summary>
    string[] getKindIDs()
    {
        return getData().runicClass.Concat(getData().runicRace).ToArray();
    }

    List<abstractKind> getKinds(string[] ids)
    {
        List<abstractKind> kinds = new List<abstractKind>();
        foreach (string id in ids)
        {
            kinds.Add((abstractKind)theAtlas.kindsAtlas[id]);
        }
        return kinds;
    }

    public List<abstractKind> getRunicClass()
    {
        return getKinds(getData().runicClass);
    }

    public List<abstractKind> getRunicRace()
    {
        return getKinds(getData().runicRace);
    }

    // the player's kinds this runic belongs to, with their levels
    List<abstractKind> getActiveKinds()
    {
        List<abstractKind> kinds = new List<abstractKind>();
        foreach (string id in getKindIDs())
        {
            // Kinds the player does not hold are skipped, so the result can be shorter than
            // getKindIDs.
            if (playermanager.kindsList.ContainsKey(id))
            {
                kinds.Add((abstractKind)playermanager.kindsList[id]);
            }
        }
        return kinds;
    }

    // its own skill and the one of its equipment
    public List<skill> getSkills()
    {
        List<skill> skills = new List<skill>();
        if (inherentSkill != null)
        {
            skills.Add(inherentSkill);
        }
        if (equipped1 != null && equipped1.appliedSkill != null)
        {
            skills.Add(equipped1.appliedSkill);
        }
        return skills;
    }

    // ---- stats ----

    public override void resetBaseStats()
    {
        if (playermanager == null)
        {
            return; // not started yet: Start computes them
        }
        // Indices 0 to 5 are attack, armor, health, range, attack speed and mana, as the array
        // below reads them.
        float[] baseStats = getData().getRunicStatsInfo();
        string[] kinds = getKindIDs();
        // Only attack, armor and health grow. At star 1 and level 3 grow is 1 × (1 + 2/10) = 1.2;
        // each star above 1 multiplies it by starUpMult.
        float grow = Mathf.Pow(starUpMult, star - 1) * (1 + (level - 1) / 10f);
        // On the first run health is still 0 and the share is 1. At 50/100 the runic is at half
        // health, so if health becomes 200, currentHealth becomes 100.
        float healthShare = health > 0 ? currentHealth / health : 1;
        // Same order as statSlot's indices, with mana at 5; mana takes only the player's bonus.
        float[] stats = new float[]
        {
            calcStat(baseStats[0] * grow, kinds, playermanager.calcAttackBonus, playermanager.calcAttackMult, s => s.getAttackBonus(), s => s.getAttackMult(), v => placedgrid.calcAttackMult(v)),
            calcStat(baseStats[1] * grow, kinds, playermanager.calcArmorBonus, playermanager.calcArmorMult, s => s.getArmorBonus(), s => s.getArmorMult(), v => placedgrid.calcArmorMult(v)),
            calcStat(baseStats[2] * grow, kinds, playermanager.calcHealthBonus, playermanager.calcHealthMult, s => s.getHealthBonus(), s => s.getHealthMult(), v => placedgrid.calcHealthMult(v)),
            calcStat(baseStats[3], kinds, playermanager.calcRangeBonus, playermanager.calcRangeMult, s => s.getRangeBonus(), s => s.getRangeMult(), v => placedgrid.calcRangeMult(v)),
            calcStat(baseStats[4], kinds, playermanager.calcAttackSpeedBonus, playermanager.calcAttackSpeedMult, s => s.getAttackSpeedBonus(), s => s.getAttackSpeedMult(), v => placedgrid.calcAttackSpeedMult(v)),
            playermanager.calcManaBonus(baseStats[5], kinds)
        };
        // Each skill gets the finished array; what it holds afterwards is what is read back below.
        foreach (skill s in getSkills())
        {
            s.triggerStatsBonus(stats);
        }
        attack = stats[0];
        armor = stats[1];
        health = stats[2];
        range = stats[3];
        attackSpeed = stats[4];
        maxMana = stats[5];
        currentHealth = health * healthShare;
    }

    /// <summary>
    /// The player's flat bonus comes first, then its multiplier starting from 1, then each skill's
    /// flat bonus is added and its multiplier multiplied in, then the product, then the grid.
    /// Example: value 10 with a bonus giving 12, a multiplier of 1.5, and a skill with +3 and ×2
    /// gives (12 + 3) × 3 = 45.
    /// </summary>
    float calcStat(float value, string[] kinds, Func<float, string[], float> bonus, Func<float, string[], float> mult,
        Func<skill, float> skillBonus, Func<skill, float> skillMult, Func<float, float> gridMult)
    {
        value = bonus(value, kinds);
        float m = mult(1, kinds);
        foreach (skill s in getSkills())
        {
            value += skillBonus(s);
            m *= skillMult(s);
        }
        value *= m;
        // Off any grid there is no grid multiplier.
        return placedgrid == null ? value : gridMult(value);
    }

    // the base stats and what the other runics on the board give through the kinds
    public void resetAllStats()
    {
        if (playermanager == null)
        {
            return;
        }
        resetBaseStats();
        string[] kinds = getKindIDs();
        // Fresh start arrays on every call, so the player's calculation never builds on the last
        // result.
        specialAttackChance = playermanager.calcSpecialAttackChance(new float[] { 0 }, kinds);
        specialAttackFactor = playermanager.calcSpecialAttackFactor(new float[] { 150 }, kinds);
        haste = playermanager.getHasteBonus(kinds);
    }

    public override void applyGridEffects(int magnitude)
    {
        if (inherentSkill != null)
        {
            // Only the inherent skill gets the grid effect, not the equipment's.
            inherentSkill.applyGridEffects(magnitude);
        }
    }

    /// <summary>
    /// Called after the star changes: the skill level follows the new star before the stats are
    /// recomputed.
    /// </summary>
    public void resetStarsByStar()
    {
        if (inherentSkill != null)
        {
            inherentSkill.setLevel(star);
        }
        resetAllStats();
    }

    public float getSkillBoost()
    {
        // The sum over the player's active kinds; 0 when it has none.
        float boost = 0;
        foreach (abstractKind k in getActiveKinds())
        {
            boost += k.getSkillBoostAmount();
        }
        return boost;
    }

    // ---- fighting ----

    // on the board, not on the bench, the shop or the crafting grids
    bool onBoard()
    {
        return placedgrid != null && placedgrid.isValidGrid;
    }

    // on a valid grid of a running battle, alive, and no power or skill holds it back
    bool canAttack()
    {
        if (!gameManager.inBattle || isdead || !onBoard())
        {
            return false;
        }
        // Any single power or skill reporting unavailable blocks every kind of attack.
        foreach (power p in powers)
        {
            if (!p.getAvailability()) return false;
        }
        foreach (skill s in getSkills())
        {
            if (!s.getAvailability()) return false;
        }
        return true;
    }

    // the nearest enemy, or the friendly runic with the lowest share of health; range counts grid cells
    GameObject findTarget(bool isHealing, bool inRange)
    {
        // Reach in world units, range cells times the cell width; placedgrid is read only when
        // inRange, and callers check canAttack (which needs a grid) first.
        float reach = inRange ? range * placedgrid.gridWidght : 999f;
        GameObject found = null;
        float best = 999f;
        if (isHealing)
        {
            // Any runic below 2 qualifies, and shares above 1 can happen through overheal. The
            // lowest share wins, so 30/100 beats 80/100, and on a tie the first found stays.
            best = 2f;
            foreach (runic r in playermanager.ownedRunics)
            {
                if (!r.isdead && r.placedgrid != null && r.placedgrid.isValidGrid && r.currentHealth / r.health < best
                    && utils.distanceFrom(r.transform.position, transform.position) <= reach)
                {
                    best = r.currentHealth / r.health;
                    found = r.gameObject;
                }
            }
            return found;
        }
        // Nearest enemy within reach; on equal distances the first in enemiesList is kept.
        foreach (Enemy e in gamemanager.enemiesList)
        {
            float distance = utils.distanceFrom(e.transform.position, transform.position);
            if (distance <= reach && distance < best)
            {
                best = distance;
                found = e.gameObject;
            }
        }
        return found;
    }

    bulletEffect getBulletEffect()
    {
        List<skill> skills = getSkills();
        // The last skill's effect is used, which is the equipment's when it has a skill.
        return skills.Count == 0 ? null : skills[skills.Count - 1].getBulletEffect();
    }

    /// <summary>
    /// Powers first, then skills, each one getting the previous result.
    /// </summary>
    float calculateDamageDealt(float damage)
    {
        foreach (power p in powers)
        {
            damage = p.calculateDamageDealt(damage);
        }
        foreach (skill s in getSkills())
        {
            damage = s.calculateDamageDealt(damage);
        }
        return damage;
    }

    public attackmodifier getAttackModifier()
    {
        attackmodifier modifier = new attackmodifier();
        // Cloned so that editing the modifier leaves the runic's own arrays untouched.
        modifier.specialAttackChance = (float[])specialAttackChance.Clone();
        modifier.specialAttackFactor = (float[])specialAttackFactor.Clone();
        foreach (skill s in getSkills())
        {
            float[] grantees = s.getAttackGranteeBonus();
            for (int i = 0; i < grantees.Length; i++)
            {
                // Grantee bonuses are added per index, and the modifier is then replaced by
                // whatever editModifier returns.
                modifier.specialAttackGrantee[i] += grantees[i];
            }
            modifier = s.editModifier(modifier);
        }
        return modifier;
    }

    // one bullet at target, or at the nearest enemy (in range when inRange) when none is given, or a healing
    // bullet at the friendly runic that needs it most; ignoreOthers: it hits nothing on its way; manaGained: the
    // mana the attack gives (the plain attack's); tells whether it fired
    public bool attackAction(float damage, attackmodifier modifier, GameObject target, bool inRange, bool ignoreOthers, bool isHealing, bulletEffect effect, int manaGained = 0)
    {
        if (!canAttack())
        {
            return false;
        }
        if (target == null)
        {
            target = findTarget(isHealing, inRange);
        }
        else if (inRange && utils.distanceFrom(target.transform.position, transform.position) > range * placedgrid.gridWidght)
        {
            // A given target out of range means no shot at all, rather than a search for another.
            return false;
        }
        if (target == null)
        {
            return false;
        }
        if (isHealing)
        {
            // Healing bullets carry the raw amount, without calculateDamageDealt and without the
            // kinds' onAttackDealt.
            healBullet h = Instantiate(healBulletPrefab, transform.position, Quaternion.identity).GetComponent<healBullet>();
            h.source = this;
            h.target = target;
            h.damage = damage;
            h.setAttackModifier(modifier);
            h.setBulletEffect(effect);
        }
        else
        {
            bullet b = Instantiate(bulletPrefab, transform.position, Quaternion.identity).GetComponent<bullet>();
            b.source = this;
            b.target = target;
            b.damage = calculateDamageDealt(damage);
            b.ignoreOthers = ignoreOthers;
            b.setAttackModifier(modifier);
            b.setBulletEffect(effect);
            foreach (abstractKind k in getActiveKinds())
            {
                k.onAttackDealt(this);
            }
        }
        // Mana comes only after a shot; with the default of 0 regenMana returns at once.
        regenMana(manaGained);
        return true;
    }

    // one bullet at each of up to count enemies within range
    public void doMultiAttack(float damage, attackmodifier modifier, int count, float range, bool canBeBoss, bool ignoreOthers, bulletEffect effect)
    {
        foreach (Enemy e in gamemanager.pickRandomEnemies(count, transform.position, range, null, canBeBoss))
        {
            // Each target gets its own copy of the modifier. The range check is off because
            // pickRandomEnemies already gets the range, and no mana is gained.
            attackAction(damage, modifier.makecopy(), e.gameObject, false, ignoreOthers, false, effect);
        }
    }

    // a bullet flying at angle (radians, 0 = towards the enemies) that hits what it meets
    public void targetlessAttack(float damage, float speed, float angle, attackmodifier modifier, bool canPierce, bulletEffect effect)
    {
        if (!canAttack())
        {
            return;
        }
        targetlessBullet b = Instantiate(targetlessBulletPrefab, transform.position, Quaternion.identity).GetComponent<targetlessBullet>();
        b.source = this;
        b.damage = calculateDamageDealt(damage);
        b.defaultSpeed = speed;
        b.angle = angle;
        b.canPierce = canPierce;
        // The modifier's scaleMult scales the bullet's size.
        b.transform.localScale = b.transform.localScale * modifier.scaleMult;
        b.setAttackModifier(modifier);
        b.setBulletEffect(effect);
    }

    // a damage hit-box of range around the runic (shifted by offset)
    public void hitboxAttack(float damage, Vector3 offset, float range, attackmodifier modifier, bulletEffect effect = null)
    {
        if (!canAttack())
        {
            return;
        }
        damageHitBox h = Instantiate(hitBoxPrefab, transform.position + offset, Quaternion.identity).GetComponent<damageHitBox>();
        h.source = this;
        h.damage = calculateDamageDealt(damage);
        h.range = range;
        h.setAttackModifier(modifier);
        h.setBulletEffect(effect);
    }

    // the enemy it hit lost amount of health (the enemy tells its source)
    public void onDamageDealt(float amount)
    {
        // Example: 50 damage gives 5 XP before the player's modifiers.
        gainXP(amount / 10);
        foreach (abstractKind k in getActiveKinds())
        {
            k.onDamageDealt(amount, this);
        }
    }

    // the enemy it hit died (the enemy tells its source)
    public void onTakeDown(bool isBoss)
    {
        // A boss gives 100 XP, anything else 10.
        gainXP(isBoss ? 100 : 10);
        foreach (skill s in getSkills())
        {
            s.onTakeDown();
        }
    }

    // ---- mana ----

    public void regenMana(float amount)
    {
        if (isdead || amount <= 0 || !onBoard())
        {
            return;
        }
        if (equipped1 != null)
        {
            // The equipment gets the mana even when the inherent skill is passive or missing.
            equipped1.regenMana(amount);
        }
        if (inherentSkill == null || inherentSkill.type == SkillTriggerType.passive)
        {
            return;
        }
        if (inherentSkill.isEnchanting)
        {
            // While enchanting, all mana goes to furtherEnchant and currentMana stays as it is.
            inherentSkill.furtherEnchant(amount);
            return;
        }
        currentMana += amount;
        if (currentMana >= maxMana)
        {
            // Any overflow is lost: with maxMana 50, 45 + 10 = 55 resets to 0 and the skill
            // activates.
            currentMana = 0;
            inherentSkill.activate();
        }
    }

    // ---- powers ----

    public void applyPower(power p)
    {
        foreach (power q in powers)
        {
            // Each held power, in order, may change the incoming one; a null result drops it.
            p = q.modifyAppliedPower(p);
        }
        if (p == null)
        {
            return;
        }
        if (p.source != null)
        {
            // The source's skills hear of the power before it stacks or is added.
            foreach (skill s in p.source.getSkills())
            {
                s.onAppliedPowerTo(p, this);
            }
        }
        power same = findPowerByStr(p.id);
        // One entry per id: the same id stacks onto the power already held, and a new one is added
        // with this runic as owner.
        if (same != null)
        {
            same.stackPower(p);
        }
        else
        {
            powers.Add(p);
            p.owner = this;
        }
        updateHealthBar();
    }

    public void addPowerToRemove(power p)
    {
        powersToRemove.Add(p);
    }

    public bool hasPower(string pid)
    {
        return findPowerByStr(pid) != null;
    }

    public power findPowerByStr(string pid)
    {
        foreach (power p in powers)
        {
            if (p.id == pid) return p;
        }
        return null;
    }

    public void removePowerByStr(string pid)
    {
        // Removes at once, not queued, so it must not run inside a loop over powers.
        powers.Remove(findPowerByStr(pid));
        updateHealthBar();
    }

    // false when dead or when a power or skill keeps it from being reached
    public bool getValidity()
    {
        if (isdead)
        {
            return false;
        }
        foreach (power p in powers)
        {
            if (!p.getAccessibility()) return false;
        }
        foreach (skill s in getSkills())
        {
            if (!s.getAccessibility()) return false;
        }
        return true;
    }

    public void endOfSecond()
    {
        // Powers tick even off the board, skills only on it.
        foreach (power p in powers)
        {
            p.triggerEndOfSecond();
        }
        if (onBoard())
        {
            foreach (skill s in getSkills())
            {
                s.triggerEndOfSec();
            }
        }
        // Queued powers are removed and destroyed only after both loops are done.
        foreach (power p in powersToRemove)
        {
            powers.Remove(p);
            Destroy(p);
        }
        powersToRemove.Clear();
        updateHealthBar();
    }

    // ---- health ----

    public void heal(float amount)
    {
        if (isdead)
        {
            return;
        }
        // Capped at health × overHealMax: with health 100, overHealMax 1.5 and 140 now, healing 20
        // gives 150. onHealed still gets the full 20 asked for.
        currentHealth = Mathf.Min(currentHealth + amount, health * playermanager.overHealMax);
        foreach (skill s in getSkills())
        {
            s.onHealed(amount);
        }
        updateHealthBar();
    }

    public void takeDamage(float amount)
    {
        loseHealth(amount, null);
    }

    // the powers, skills, runes, kinds and armor lessen the damage; at 0 it is dead until the wave ends
    public void loseHealth(float amount, Enemy source)
    {
        if (isdead)
        {
            return;
        }
        foreach (power p in powers)
        {
            // Powers, then skills, then the player, then the kinds, each working on the result of
            // the one before.
            amount = p.calculateDamageTaken(amount, source);
        }
        foreach (skill s in getSkills())
        {
            amount = s.calculateDamageTaken(amount);
        }
        amount = playermanager.calculateDamageRunicsTaken(amount);
        List<abstractKind> kinds = getActiveKinds();
        foreach (abstractKind k in kinds)
        {
            amount = k.calculateDamageTaken(amount);
        }
        // Armor 50 multiplies by 100 / 150, so 30 damage becomes 20.
        amount *= 100 / (100 + armor);
        foreach (abstractKind k in kinds)
        {
            // The kinds hear of the amount after armor, which is what is taken off.
            k.onDamageTaken(amount);
        }
        currentHealth -= amount;
        if (currentHealth <= 0)
        {
            currentHealth = 0;
            currentMana = 0;
            // Health and mana go to 0, and only endOfWave clears isdead.
            isdead = true;
        }
        updateHealthBar();
    }

    public void delayLoseHealth(float amount, float seconds, runic source = null, bool isPercentage = false)
    {
        // A coroutine on this runic does the loss later, so it is lost if the object is destroyed
        // first.
        StartCoroutine(loseHealthAfter(amount, seconds, isPercentage));
    }

    IEnumerator loseHealthAfter(float amount, float seconds, bool isPercentage)
    {
        yield return new WaitForSeconds(seconds);
        // The percentage is taken from max health when the loss lands: 10 with isPercentage on 300
        // health is 30.
        loseHealth(isPercentage ? this.health * amount / 100 : amount, null);
    }

    public float getMaxHealth()
    {
        return health;
    }

    void updateHealthBar()
    {
        if (maintainedHealthBar == null)
        {
            // No bar is made while the runic is at full health with no powers; once made, the bar
            // is kept and updated.
            if (currentHealth >= health && powers.Count == 0)
            {
                return;
            }
            maintainedHealthBar = Instantiate(healthBarPrefab, transform.position + new Vector3(0, 1.3f, 0), Quaternion.identity, transform).GetComponent<healthBarManager>();
        }
        maintainedHealthBar.setHealthBar(currentHealth / health, powers);
    }

    // ---- waves ----

    public void endOfWave()
    {
        // Revives the runic and refills its health, before powers and skills run their end of
        // wave.
        isdead = false;
        currentHealth = health;
        foreach (power p in powers)
        {
            p.endOfWave();
        }
        foreach (skill s in getSkills())
        {
            s.triggerEndOfWave();
        }
        updateHealthBar();
    }

    public void onEnemySpawn(Enemy e)
    {
        foreach (skill s in getSkills())
        {
            s.onEnemySpawn(e);
        }
    }

    // ---- XP, level and stars ----

    void gainXP(float xp)
    {
        // The XP is scaled by runicUpgradeHaste, then by the player's per-kind calculation.
        currentXP += playermanager.calcRunicXPGained(xp * playermanager.runicUpgradeHaste, getKindIDs());
        checkLevel();
    }

    // each level needs 100 XP more than the one before
    void checkLevel()
    {
        int oldLevel = level;
        // One gain can pass several levels. From level 1, with requiredXP 100 and 350 XP, the
        // runic reaches level 2 (next threshold 100 + 200 = 300), then level 3 (300 + 300 = 600),
        // and stops there.
        while (currentXP >= requiredXP)
        {
            level++;
            baseXP = requiredXP;
            requiredXP = baseXP + 100 * level;
        }
        // Stats are recomputed only when the level has changed.
        if (level != oldLevel)
        {
            resetAllStats();
        }
    }

    // takes ratio of the other's XP; the other is used up
    public void absorbXP(runic other, float ratio, bool xpWarning)
    {
        float xp = other.currentXP * ratio;
        currentXP += xp;
        if (xpWarning)
        {
            generateAnimatedText("+", utils.floatToStr(xp), " XP", Color.cyan, 1f);
        }
        // The other runic is removed before this one levels up from the new XP.
        other.remove();
        checkLevel();
    }

    public bool isEquivalent(runic other)
    {
        // Same id and star, and never itself.
        return other != this && other.runicID == runicID && other.star == star;
    }

    public bool isEquivalent(string runicID, int star)
    {
        return this.runicID == runicID && this.star == star;
    }

    public bool canMergeBy2()
    {
        foreach (abstractKind k in getActiveKinds())
        {
            // True as soon as any active kind allows a merge by two.
            if (k.canMergeBy2(this)) return true;
        }
        return false;
    }

    // ---- equipment ----

    // the same equipment stacks onto the one it holds, another replaces it
    public bool equip(abstractEquipment e)
    {
        // Stacking onto the held equipment only needs the stats recomputed.
        if (equipped1 != null && equipped1.tryStack(e))
        {
            resetAllStats();
            return true;
        }
        // The same equipment that does not stack is refused, and the held one stays.
        if (equipped1 != null && equipped1.equipmentID == e.equipmentID)
        {
            return false;
        }
        if (equipped1 != null)
        {
            // The old equipment is unequipped before the new one takes the slot.
            equipped1.unEquipped();
        }
        equipped1 = e;
        e.equipToRunic(this);
        if (e.appliedSkill != null)
        {
            e.appliedSkill.onAppliedToRunic();
        }
        resetAllStats();
        return true;
    }

    // becomes an equipment carrying its skill at position
    public void sacrificeToEquipment(Vector3 position, bool inShopOrLibrary)
    {
        abstractEquipment e = Instantiate(equipmentPrefab, position, Quaternion.identity).GetComponent<abstractEquipment>();
        // The equipment carries the runic's id and skill name, its star as the level, and maxMana
        // cut to an int as the mana need.
        e.ed = new equipmentData(runicID, getData().skillName, isFromRunic: true, level: star, manaReq: (int)maxMana);
        e.inShopOrLibrary = inShopOrLibrary;
        // The runic goes only after the equipment has been created.
        remove();
    }

    // ---- selection, texts, removal ----

    public override void select()
    {
        base.select();
        uimanager.selectedRunic = this;
        uimanager.runicPanelActivate();
    }

    public override void unselect()
    {
        base.unselect();
        // Only clears the panel when this runic is still the selected one, so unselecting another
        // runic leaves the panel alone.
        if (uimanager.selectedRunic == this)
        {
            uimanager.selectedRunic = null;
            uimanager.runicPanelActivate();
        }
    }

    public void generateAnimatedText(string prefix, string content, string postfix, Color color, float stayTime)
    {
        GameObject textObject = Instantiate(animatedTextPrefab, transform.position + new Vector3(0, 1, -0.5f), Quaternion.identity);
        TextMeshProUGUI text = textObject.GetComponent<TextMeshProUGUI>();
        text.text = prefix + content + postfix;
        text.color = color;
        // The text removes itself after stayTime seconds.
        Destroy(textObject, stayTime);
    }

    public override void remove()
    {
        // Taken out of the owned list and its grid before the base removal runs.
        playermanager.ownedRunics.Remove(this);
        if (placedgrid != null)
        {
            placedgrid.loseObject(this);
        }
        base.remove();
    }
}
