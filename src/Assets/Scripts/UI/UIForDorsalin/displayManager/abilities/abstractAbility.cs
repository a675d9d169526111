using System.Collections.Generic;
using UnityEngine;

// an ability that a race kind grants at its first threshold (playerManager.addAllPotentialAbilities makes one of each);
// an active one counts its cooldown down each second of battle and casts at 0, a passive one only changes rewards
public class abstractAbility : ScriptableObject
{
    public string abilityID;            // the key of its AbilityBonusData and of runicsAtlas.abilityTextAtlas
    public string abilityName;
    public Sprite abilityImage;
    public abilityCastType casttype;

    public float[] cooldown = new float[3];          // seconds between casts, by level (none for a passive one)
    public float currentCooldown;
    public int skillLevel;
    public float[] xAmount;                         // the ability's amount, by level

    public AbilityBonusData abilityBonusData;
    public bool switchedOn;

    public gameManager gamemanager;

    /// <summary>
    /// Subclasses set abilityID before calling this, because the name and the sprite are both
    /// looked up by that key.
    /// </summary>
    protected void Awake()
    {
        gamemanager = GameObject.Find("gameManager").GetComponent<gameManager>();
        abilityName = ((description)runicsAtlas.abilityTextAtlas[abilityID]).name;
        abilityImage = Resources.Load("abilities/" + abilityID, typeof(Sprite)) as Sprite;
    }

    public void setAbilityData(AbilityBonusData data)
    {
        abilityBonusData = data;
        skillLevel = data.kindLevel;
    }

    /// <summary>
    /// Only the first call while switched off starts the countdown. A repeat call while on leaves
    /// the running countdown alone.
    /// </summary>
    public void onGainedAbility()
    {
        if (!switchedOn)
        {
            switchedOn = true;
            currentCooldown = getCooldown();
        }
    }

    public virtual void onDeactivate()
    {
        switchedOn = false;
    }

    public void reset()
    {
        currentCooldown = getCooldown();
    }

    public void doCoolDown(float seconds)
    {
        if (casttype == abilityCastType.passive)
        {
            return;
        }
        // One call casts at most once, and the countdown resets to the full cooldown, so the
        // overshoot is dropped. For example, with 1 second left and seconds 3, it casts and
        // restarts at 40, not 38.
        currentCooldown -= seconds;
        if (currentCooldown <= 0)
        {
            cast();
            currentCooldown = getCooldown();
            // the tutorial's step that waits for the awakened Ocean's Tidal Call
            playerManager player = gamemanager.playermanager;
            if (abilityID == "Tidal Call" && !player.doneTutorial && player.tutorialState == 62 + gameManager.statusPrefix)
            {
                player.narrativeStep();
            }
        }
        // The ability icons are redrawn on every tick of an active ability, whether or not it
        // cast.
        gamemanager.GetComponent<uiManager>().updateAbilityDisplayer(gamemanager.playermanager.ownedAbilities);
    }

    public virtual void cast()
    {
    }

    public virtual float getRewardMultiplier(float m)
    {
        return m;
    }

    public float getCooldown()
    {
        // Level 0 reads the first entry, so an ability not yet levelled still has a cooldown.
        // Levels run from 1 to cooldown.Length.
        return cooldown[Mathf.Max(skillLevel, 1) - 1];
    }

    // the amount at the current level, raised by the kind's node
    public float getAmount()
    {
        // Unlike getCooldown, there is no clamp here, so skillLevel must be at least 1. For
        // example, level 2 of {50, 100, 150} with multiplier 1.2 gives 120.
        return xAmount[skillLevel - 1] * getMultiplier();
    }

    public virtual float getMultiplier()
    {
        return abilityBonusData.multiplier;
    }

    // every enemy on the field, in a list of its own (a cast may kill some)
    public List<Enemy> allEnemies()
    {
        return gamemanager.pickRandomEnemies(gamemanager.enemiesList.Count, Vector3.zero, 999f, null);
    }

    public string parseDescription()
    {
        string text = ((description)runicsAtlas.abilityTextAtlas[abilityID]).full_description;
        return text.Replace("!X!", parseArray(xAmount, skillLevel, getMultiplier()));
    }

    /// <summary>
    /// Joins the values with "/" and colours the one at level (counted from 1) red. Level 0 marks
    /// none. For example, {50, 100, 150} at level 2 gives
    /// 50/&lt;color=#ff0000&gt;100&lt;/color&gt;/150.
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

            if (i == (level - 1))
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
}
