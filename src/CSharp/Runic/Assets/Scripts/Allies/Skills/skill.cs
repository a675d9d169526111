/*
 * Base component for a unit's skill. It holds tables with one value per skill level, reads its
 * name and description template from runicsAtlas.skillsTextAtlas by skillID, and offers virtual
 * hooks for activation, damage, healing, stats and timed enchants that subclasses override. Init
 * runs this class's Start, then the subclass's own Start by reflection. setLevel rescales the stat
 * tables and re-renders the description text. mine converts grid mining progress into whole units
 * handed to the player manager, and applyGridEffects pushes stat bonuses to friendly grids around
 * the owner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class skill : MonoBehaviour, visible
{
    public runic Owner;
    public int level = 1;
    /// <summary>
    /// Each of these arrays has one entry per level 1 to 4 and is read as array[level - 1].
    /// </summary>
    protected float[] damageAmount = new float[4];
    protected float[] damageBonus = new float[4];
    protected float[] healAmount = new float[4];
    protected float[] healBonus = new float[4];
    protected float[] xAmount = new float[4];
    protected float[] yAmount = new float[4];
    /// <summary>
    /// Six stat slots indexed by statSlot, each read by its own getter. The multipliers default to
    /// 1.
    /// </summary>
    protected float[] statsBonus = new float[6];
    protected float[] statsMult = new float[6] { 1, 1, 1, 1, 1, 1 };
    protected float[] specialAttackGrantee = new float[6];
    protected float[] baseStatsBonus, baseAttackGrantee;   // the level 1 values that setLevel scales
    protected float specialBulletSpeed = 10;
    public float mineReq = 100;
    public string skillID = "";
    public string skillName = "";
    public string skillDescription = "";
    public SkillTriggerType type;
    /// <summary>
    /// Each row holds two ints that are combined with the owner's grid position by
    /// utils.calculateEffectGrid. The default 0x0 array makes applyGridEffects do nothing.
    /// </summary>
    public int[,] gridEffects = new int[0, 0];
    public float manaReq = -1;

    public GameObject implicitplayer;
    protected playerManager playermanager;
    protected gameManager gamemanager;
    public bool hasStatsBonus = false;
    public bool hasAttackGrantees = false;
    protected float minePower = 0;
    protected float mineProgress = 0;
    public GameObject Icon;
    public Sprite skillImage;

    /// <summary>
    /// Set by startEnchant and cleared by endEnchant. Subclasses branch on it, for example to stop
    /// gaining marks.
    /// </summary>
    public bool isEnchanting = false;
    /// <summary>
    /// Start here is public and non-virtual, so a subclass's private Start would not run on its
    /// own. The reflection call finds it and runs it after the base setup. The subclasses shown
    /// call base.Start again at the end, which re-parses the description with their own level
    /// tables in place.
    /// </summary>
    public virtual void Init()
    {
        Start();
        if (GetType() != typeof(skill))
        {
            GetType().GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);
        }
    }
    public void Start()
    {
        // An unknown skillID falls back to using the ID as the name with an empty description. An
        // empty ID therefore also skips the image load below.
        if (runicsAtlas.skillsTextAtlas.ContainsKey(skillID))
        {
            skillName = ((description)(runicsAtlas.skillsTextAtlas[skillID])).name;
            parseDescription();
        }
        else
        {
            skillName = skillID;
            skillDescription = "";
        }

        // Both objects are found by scene name, so they must exist when Start runs.
        implicitplayer = GameObject.Find("implicitPlayer");
        playermanager = implicitplayer.GetComponent<playerManager>();
        gamemanager = GameObject.Find("gameManager").GetComponent<gameManager>();

        if (skillName != "")
        {
            skillImage = Resources.Load("skillsImages/" + skillID, typeof(Sprite)) as Sprite;
        }
        
    }
   
    // Update is called once per frame
    void Update()
    {
        
    }

    public virtual void triggerEndOfSec()
    {
       
    }

    public virtual void triggerEndOfWave()
    {

    }

    public virtual void triggerStatsBonus(float[] runicStats)
    {
        
    }

    public virtual void activate()
    {

    }
    
    public virtual bool getAvailability()
    {
        return true;
    }

    public virtual float getAttackBonus()
    {
        return statsBonus[(int)statSlot.atk];
    }

    public virtual float getAttackMult()
    {
        return statsMult[(int)statSlot.atk];
    }

    public virtual float getArmorBonus()
    {
        return statsBonus[(int)statSlot.armor];
    }

    public virtual float getArmorMult()
    {
        return statsMult[(int)statSlot.armor];
    }

    public virtual float getHealthBonus()
    {
        return statsBonus[(int)statSlot.health];
    }

    public virtual float getHealthMult()
    {
        return statsMult[(int)statSlot.health];
    }

    public virtual float getRangeBonus()
    {
        return statsBonus[(int)statSlot.range];
    }

    public virtual float getRangeMult()
    {
        return statsMult[(int)statSlot.range];
    }

    public virtual float getAttackSpeedBonus()
    {
        return statsBonus[(int)statSlot.attackSpeed];
    }

    public virtual float getAttackSpeedMult()
    {
        return statsMult[(int)statSlot.attackSpeed];
    }

    public virtual float[] getAttackGranteeBonus()
    {
        return specialAttackGrantee;
    }

    public void upgrade()
    {
        level++;
    }

    /// <summary>
    /// The argument is clamped to 1..4: 7 becomes 4, and 0 or a negative value becomes 1.
    /// </summary>
    public virtual void setLevel(int level)
    {
        
        if (level > 4)
        {
            level = 4;
        }
        else if (level <= 0)
        {
            level = 1;
        }
        this.level = level;

        if (hasStatsBonus)
        {
            // The first call keeps the current array as the base. Because statsBonus is then
            // replaced by new arrays, later calls scale from the same base and never compound.
            baseStatsBonus = baseStatsBonus ?? statsBonus;
            // Slots 0 to 2 double with each level, while slots 3 to 5 grow linearly. At level 3 a
            // base of 10 gives 40 in slot 0 and 30 in slot 3.
            statsBonus = new float[] { 
                baseStatsBonus[0] * Mathf.Pow(2, level - 1), 
                baseStatsBonus[1] * Mathf.Pow(2, level - 1), 
                baseStatsBonus[2] * Mathf.Pow(2, level - 1),
                baseStatsBonus[3] * (level - 0),
                baseStatsBonus[4] * (level - 0),
                baseStatsBonus[5] * (level - 0)
            };
        }

        if (hasAttackGrantees)
        {
            baseAttackGrantee = baseAttackGrantee ?? specialAttackGrantee;
            // Slots 2 and 3 gain level - 1 unless their base is zero, which stays zero. A base of
            // 1 gives 4 at level 4, while the other slots stay at their base values.
            specialAttackGrantee = new float[] 
            { 
                baseAttackGrantee[0], 
                baseAttackGrantee[1], 
                baseAttackGrantee[2]==0f?0:baseAttackGrantee[2] + level - 1, 
                baseAttackGrantee[3] == 0f ? 0 :baseAttackGrantee[3] + level - 1,
                baseAttackGrantee[4],
                baseAttackGrantee[5]
            };
     
        }

        // Re-render the text so the red highlight moves to the new level.
        parseDescription();
    }

    public GameObject getIcon(Vector3 targetPosition, Transform parent)
    {
        // The prefab is reloaded on every call, and each call creates a new icon under the given
        // parent.
        Icon = Resources.Load("UIResources/icon") as GameObject;

        GameObject skillIcon = Instantiate(Icon, targetPosition, Quaternion.identity, parent);

        
        skillIcon.GetComponent<iconManager>().setIconInfo(this);
        return skillIcon;
    }

    /// <summary>
    /// Does nothing while minePower is 0 or the owner is not on a grid with a mine type of 0 or
    /// more.
    /// </summary>
    public void mine()
    {
        if (minePower == 0)
        {
            return;
        }

        if (Owner.placedgrid != null && Owner.placedgrid.mineType >= 0)
        {
            // Progress accumulates and only whole multiples of mineReq are sent, with the
            // remainder kept. With minePower 3, efficiency 1 and mineReq 100, each call adds 30,
            // so the fourth call reaches 120, sends 1 and keeps 20.
            mineProgress += minePower * 10f * playermanager.miningEfficiency;
            float toSend = Mathf.Floor(mineProgress / mineReq);
            mineProgress %= mineReq;
            if (toSend > 0)
            {
                playermanager.getMines(Owner.placedgrid.mineType, toSend);
                // The floating text uses a rich-text sprite tag whose tint comes from
                // runic.qualityColorStrings at the mine type index.
                generateText("+", utils.floatToStr(toSend, true, true, false), "<sprite=\"mine" + (Owner.placedgrid.mineType+1).ToString() + "\" index=0 color=\"" + runic.qualityColorStrings[Owner.placedgrid.mineType] + "\">", Color.white, 1f);
            }
        }
    }

    public float getSpecialBulletSpeed()
    {
        return specialBulletSpeed;
    }

    public virtual void generateText(string prefix, string content, string postfix, Color color, float stayTime)
    {
        Owner.generateAnimatedText(prefix, content,postfix, color, stayTime);
    }

    public virtual void onTakeDown()
    {

    }

    public virtual float calculateDamageTaken(float damage)
    {
        return damage;
    }

    public virtual void onEnemySpawn(Enemy e)
    {

    }

    public virtual List<power> getPowerInAttack()
    {
        return new List<power>();
    }

    public virtual attackmodifier editModifier(attackmodifier modifier)
    {
        foreach (power p in getPowerInAttack())
        {
            modifier.powerApplied.Add(p);
        }
        return modifier;
    }

    /// <summary>
    /// magnitude is passed through to applyStatsBonusToGrid. Only a magnitude of 1 also tints the
    /// grid.
    /// </summary>
    public virtual void applyGridEffects(int magnitude)
    {
        for (int n = 0; n < gridEffects.GetLength(0); n++)
        {
            int[] gridEffect = new int[] { gridEffects[n, 0], gridEffects[n, 1] };
            int[] runicPos = new int[] { Owner.placedgrid.x, Owner.placedgrid.y };
            int[] targetPlace = utils.calculateEffectGrid(gridEffect, runicPos);
            // A -1 in either coordinate skips that entry.
            if (targetPlace[0] != -1 && targetPlace[1] != -1)
            {
                applyStatsBonusToGrid(gamemanager.friendlyGrids[targetPlace[0], targetPlace[1]], magnitude, gridEffect[0]);
                if (magnitude == 1)
                {
                    gamemanager.friendlyGrids[targetPlace[0], targetPlace[1]].tempSetGridColor(Color.blue, 1);
                }
                // Makes the occupant of the target grid rebuild its stats after the bonus changes.
                if (gamemanager.friendlyGrids[targetPlace[0], targetPlace[1]].placedObject != null)
                {
                    gamemanager.friendlyGrids[targetPlace[0], targetPlace[1]].placedObject.resetBaseStats();
                }
            }
        }
    }

    public virtual void applyStatsBonusToGrid(baseGrid g, int magnitude, int x)
    {

    }

    public virtual bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.white);
    }

    /// <summary>
    /// Joins values with "/" and wraps the one for the given level in red. For {4,5,6,7} at level 2
    /// the result is 4/&lt;color=#ff0000&gt;5&lt;/color&gt;/6/7. The default level 0 highlights
    /// nothing.
    /// </summary>
    public string parseArray(float[] arr, int level = 0, float mult = 1)
    {
        string text = "";
        for (int i = 0; i < arr.Length; i++)
        {
            if (i != 0)
            {
                text += "/";
            }

            if (i == (level-1))
            {
                text += "<color=#ff0000>";
            }

            text += (arr[i] * mult).ToString();

            if (i == (level - 1))
            {
                text += "</color>";
            }
        }

        return text;
    }

    public void parseDescription()
    {
        if (!runicsAtlas.skillsTextAtlas.ContainsKey(skillID)) { return; }
        // The raw template is reloaded every time, because earlier replacements have removed the
        // tokens.
        skillDescription = ((description)runicsAtlas.skillsTextAtlas[skillID]).full_description;

        if (skillDescription.Contains("!X!"))
        {
            skillDescription = skillDescription.Replace("!X!", parseArray(xAmount, level));
        }

        if (skillDescription.Contains("!Y!"))
        {
            skillDescription = skillDescription.Replace("!Y!", parseArray(yAmount, level));
        }

        if (skillDescription.Contains("!D!"))
        {
            // The !D! and !H! values are multiplied by 100, so a bonus of 3 reads as 300.
            skillDescription = skillDescription.Replace("!D!", parseArray(damageBonus, level, 100));
        }

        if (skillDescription.Contains("!H!"))
        {
            skillDescription = skillDescription.Replace("!H!", parseArray(healBonus, level, 100));
        }
    }

    public virtual float calculateElementVitalityDecayAmount(float amount)
    {
        return amount;
    }

    public virtual bool getAccessibility()
    {
        return true;
    }

    public virtual void furtherEnchant(float amount)
    {
        
    }

    /// <summary>
    /// Each call starts its own timer, and endEnchant runs when that timer's seconds have passed.
    /// endEnchant is virtual, so subclass cleanup runs too.
    /// </summary>
    public virtual void startEnchant(float time)
    {
        isEnchanting = true;
        StartCoroutine(enchant(time));
    }

    IEnumerator enchant(float time)
    {
        yield return new WaitForSeconds(time);
        endEnchant();
    }

    public virtual void endEnchant()
    {
        isEnchanting = false;
    }

    public virtual float calculateDamageDealt(float damage)
    {
        return damage;
    }

    public virtual void onHealed(float amount)
    {
        
    }

    public virtual void onAppliedToRunic()
    {
        
    }

    public virtual void onAppliedPowerTo(power p, creature c)
    {
        
    }

}
