/*
 * Displays a runic's stats, bars, skill, equipment, frame and kind icons. updateDisplayByRunic
 * stores the live runic, and Update then re-reads its stats and bars every frame, so changes
 * during play appear without further calls. updateDisplay(runicData) and loseSelected clear that
 * reference, so static data stays as drawn.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class runicDisplayManager : displayManager
{
    public Image frame;
    public Image icon;
    public TextMeshProUGUI attack;
    public TextMeshProUGUI health;
    public TextMeshProUGUI armor;
    public TextMeshProUGUI attackSpeed;
    public TextMeshProUGUI range;
    public TextMeshProUGUI mana;
    public TextMeshProUGUI runicName;
    public TextMeshProUGUI level;
    public TextMeshProUGUI xp;
    public TextMeshProUGUI speed;
    public TextMeshProUGUI criticalChance;
    public healthBarManager healthBar;
    public healthBarManager Manabar;
    public healthBarManager xpBar;
    runic selectedRunic;
    public iconHolder skillIconHolder;
    public iconHolder equipmentIconHolder;
    public iconHolder[] kindsIconHolder;

    // Use this for initialization  
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (selectedRunic != null)
        {
            updateStats(selectedRunic);
            updateBars(selectedRunic);
        }
    }

    public override void updateDisplay(runic r)
    {
        updateDisplayByRunic(r);
    }

    public override void updateDisplay(runicData r)
    {
        // Cleared first so Update does not overwrite these base values with a previously selected
        // runic's live stats.
        selectedRunic = null;
        icon.sprite = r.image;
        attack.text = r.baseAttack.ToString();
        armor.text = r.baseArmor.ToString();
        attackSpeed.text = r.baseAttackSpeed.ToString();
        range.text = r.range.ToString();
        runicName.text = r.runicID.ToString();
        Sprite skillIcon = Resources.Load("skillsImages/" + r.skillName, typeof(Sprite)) as Sprite; //load the picture with type of Sprite
        skillIconHolder.generateIcon(skillIcon);
        // runicData always uses frame 1; tier 1 maps to qualityColors[0].
        frame.sprite = Resources.Load("runicFrames/" + 1, typeof(Sprite)) as Sprite;
        frame.color = runic.qualityColors[r.tier - 1];
    }

    public void updateDisplayByRunic(runic r)
    {
        icon.sprite = r.objectImage.GetComponent<SpriteRenderer>().sprite;
        selectedRunic = r;
        updateStats(r);
        runicName.text = r.runicName.ToString();
        updateBars(r);
        if (r.inherentSkill != null)
        {
            skillIconHolder.generateIcon(r.inherentSkill);
        }
        if (r.equipped1 != null)
        {
            equipmentIconHolder.gameObject.SetActive(true);
            equipmentIconHolder.generateIcon(r.equipped1);
        }
        else
        {
            equipmentIconHolder.gameObject.SetActive(false);
        }
        // The frame index is the star count capped at 4, so star 6 loads runicFrames/4; the colour
        // index is tier minus one.
        frame.sprite = Resources.Load("runicFrames/" + Mathf.Min(r.star, 4), typeof(Sprite)) as Sprite;
        frame.color = runic.qualityColors[r.tier - 1];

        // All kind holders are hidden, then classes and then races fill consecutive slots from 0;
        // two classes and two races show both classes and the first race, because slot 3 is
        // dropped.
        int i = 0;
        foreach (iconHolder holder in kindsIconHolder)
        {
            holder.gameObject.SetActive(false);
        }
        foreach (abstractKind kind in r.getRunicClass())
        {
            generateKindIcon(i, kind);
            i++;
        }
        foreach (abstractKind kind in r.getRunicRace())
        {
            generateKindIcon(i, kind);
            i++;
        }
    }

    public void generateKindIcon(int count, abstractKind kind)
    {
        // Kinds only get slots 0 to 2; any further kinds are skipped.
        if (count > 2)
        {
            return;
        }
        kindsIconHolder[count].gameObject.SetActive(true);
        kindsIconHolder[count].generateIcon(kind);
    }
    public void loseSelected()
    {
        selectedRunic = null;
    }

    public void updateBars(runic r)
    {
        Manabar.setHealthBar(r.currentMana / r.maxMana);
        healthBar.setHealthBar(r.currentHealth / r.health, r.powers, true);
        mana.text = utils.floatToStr(r.currentMana, true, true, false) + "/" + utils.floatToStr(r.maxMana, true, true, false);
        health.text = utils.floatToStr(r.currentHealth, true, true, false) + "/" + utils.floatToStr(r.health, true, true, false);
        // Shows progress within the current level: currentXP 150, baseXP 100 and requiredXP 200
        // give (150-100)/(200-100) = 0.5.
        xpBar.setHealthBar((r.currentXP - r.baseXP) / (r.requiredXP - r.baseXP));
        xp.text = utils.floatToStr(r.currentXP, true, true, false) + "/" + utils.floatToStr(r.requiredXP, true, true, false);
        level.text = "LV: " + utils.floatToStr(r.level, true, true, false);
    }

    public void updateStats(runic r)
    {
        attack.text = utils.floatToStr(r.attack, true, true, false);
        armor.text = utils.floatToStr(r.armor, true, true, false);
        attackSpeed.text = utils.floatToStr(r.attackSpeed, true, false, false);
        range.text = r.range.ToString();
        // speed and criticalChance may be left unassigned in a layout, so they are checked first;
        // the crit value comes from the first specialAttackChance entry.
        if (speed != null)
        {
            speed.text = "+ " + utils.floatToStr(r.haste, true, false, false) + "%";
        }
        if (criticalChance != null)
        {
            criticalChance.text = utils.floatToStr(r.specialAttackChance[0], true, true, false) + "%";
        }

    }
}
