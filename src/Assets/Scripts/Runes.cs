using System;
using UnityEngine;


[System.Serializable]
public class runeData: visible
{
    //how many entries does the rune have
    public int numEntries;
    public runeKind kind;
    public float energy;
    public int level;
    // how many times was this rune equipped in total
    public int equipped;
    public rune owner;
    public playerManager playermanager = null;
    public uiManager uimanager = null;
    // where is this item from visually
    public runeItem ownerItem;

    //what rune number does this rune have buffed by how much
    public float[] buff = new float[18];
    // what item spoil calculator decides as equivalent to this rune
    public string runeSpoilID = "";

    /// <summary>
    /// Looks up the scene objects named "implicitPlayer" and "gameManager", so a rune can only be
    /// built while both exist in the scene. Energy is set first so the level is ready before any
    /// buffs are rolled.
    /// </summary>
    public runeData(float score = 1000, bool toInitialize = true)
    {
        this.setEnergy(score);
        if (toInitialize) { this.initializeRuneData(); }
        this.playermanager = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
        this.uimanager = GameObject.Find("gameManager").GetComponent<uiManager>();
    }

    public void initializeRuneData()
    {
        // Integer Random.Range excludes its upper bound, so kind is 0 to 2 and numEntries is 1 to
        // 3.
        this.kind = (runeKind)UnityEngine.Random.Range(0, 3);
        this.numEntries = UnityEngine.Random.Range(1, 4);
        for (int entry = 0; entry < this.numEntries; entry++)
        {
            int buffStart = 0;
            int buffEnd = 0;
            if(this.kind == runeKind.Creativity)
            {
                buffStart = 0;
                buffEnd = 5;
                runeSpoilID = "rune1";
            }
            else if(this.kind == runeKind.Resolution)
            {
                buffStart = 6;
                buffEnd = 9;
                runeSpoilID = "rune2";
            }
            else if(this.kind == runeKind.Wisdom)
            {
                buffStart = 11;
                buffEnd = 17;
                runeSpoilID = "rune3";
            }
            // The end index is exclusive: Creativity rolls 0 to 4, Resolution 6 to 8 and Wisdom 11
            // to 16.
            int buffIndex = UnityEngine.Random.Range(buffStart, buffEnd);
            gameManager.authorizePrint(buffStart.ToString() + " " + buffEnd.ToString() + " " + buffIndex.ToString());
            // 6/numEntries is integer division, giving 6, 3 or 2 per entry for 1, 2 or 3 entries.
            // An index rolled twice adds up in the same slot.
            this.buff[buffIndex] += 6/this.numEntries * runePageBuffs.buffCoefficient[buffIndex];
        }
    }

    //gain energy as calculated in ui
    public void gainEnergy(float amount)
    {
        this.setEnergy(this.energy+amount);
    }

    // set energy and calculate rune level
    public void setEnergy(float energy)
    {
        this.energy = energy;
        this.calcLevel();
    }

    // calculate level based on remaining energy
    public void calcLevel()
    {
        // Any energy below 1000 counts as level 0.
        if (this.energy < 1000) { this.level = 0; return; }
        // The cast truncates, so energy of base^(n+2) up to just below base^(n+3) gives level n.
        this.level = (int)Mathf.Log(this.energy, playerManager.runeLevelBase) - 2;
    }

    // instantiated the item icon or false if non existent
    public GameObject getIcon(Vector3 targetPosition, Transform parent)
    {
        // icons are instantiated inside the parent transform
        GameObject icon = gameManager.authorizeInstantiate(Resources.Load("UIResources/icon") as GameObject, targetPosition, Quaternion.identity, parent);
        icon.GetComponent<iconManager>().setIconInfo(this);
        return icon;
    }


    public string parseRuneDescription(int specifiedSmallTextSize = 20)
    {
        string ret = "";
        // The header shows the level and then current energy over the energy needed for the next
        // level.
        ret += "<size="+ specifiedSmallTextSize.ToString() + ">L "+ this.level.ToString()+ "     "+utils.floatToStr(this.energy,true,true,false)+"/"+utils.floatToStr(this.getNextLevelReq(), true, true, false) + "</size>";
        ret += "\n";
        for(int i = 0; i < this.buff.Length; i++)
        {
            // Only nonzero buffs that have a text entry are listed. Atlas keys are the buff index
            // as a string.
            if(this.buff[i] != 0 && runicsAtlas.runeEntriesTextAtlas.ContainsKey(i.ToString()))
            {
                description d = (description)runicsAtlas.runeEntriesTextAtlas[i.ToString()];
                ret += d.name +"+ "+ this.getStatsBonus(i).ToString() + d.simple_description + "\n";
            }
        }
        return ret;
    }

    public Sprite getRuneSprite()
    {
        return Resources.Load("spoilImages/rune", typeof(Sprite)) as Sprite;
    }

    // get the cost for the next level
    public float getNextLevelReq()
    {
        // This is base^(level+3), the lowest energy at which calcLevel returns level+1.
        return Mathf.Pow(playerManager.runeLevelBase, this.level + 3);
    }

    // get the color of the rune based on its type
    public Color getRuneColor()
    {
        if(this.kind == runeKind.Creativity)
        {
            return Color.red;
        }
        else if (this.kind == runeKind.Resolution)
        {
            return Color.green;
        }
        else if (this.kind == runeKind.Wisdom)
        {
            return Color.blue;
        }
        return Color.white;
    }

    // get the numerical effect of a certain trait of a rune
    public float getStatsBonus(int index)
    {
        // technically speaking should not happen, but still considered due to REASONS(TM)(c)(r)
        if(index < 0 || index >= this.buff.Length) { return 0;  }
        float num = this.buff[index];
        // Levels 0 and 1 use the raw buff. From level 2 on it is multiplied by the level, so a 3
        // at level 4 gives 12.
        if (this.level > 1) { num *= this.level; }
        return num;
    }

    // calculate the cost for the next level
    public float calcUpgradeCost()
    {
        return this.getNextLevelReq() - this.energy;
    }

    // calculate the energy gain if a rune is shattered
    public float calcShatterGain(float ratio = 0.8f)
    {
        return this.energy * ratio;
    }

    public bool canBeUpgraded()
    {
        return this.playermanager.canAffordRuneEnergy(this.calcUpgradeCost());
    }

    public void shatter(float ratio = 0.8f)
    {
        // Both references are looked up again by name when either is missing, because both are
        // used below.
        if(this.playermanager == null || this.uimanager == null)
        {
            this.playermanager = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
            this.uimanager = GameObject.Find("gameManager").GetComponent<uiManager>();
        }
        // With the default ratio, 1000 energy returns 800 to the player.
        float energyGain = this.calcShatterGain(ratio);
        this.playermanager.getRuneEnergy(energyGain);
        this.playermanager.loseRune(this);
        this.uimanager.unselectRune(this.owner);
        uimanager.enableRunePage(this.playermanager);
    }

    public void upgrade()
    {
        if (this.playermanager == null || this.uimanager == null)
        {
            this.playermanager = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
            this.uimanager = GameObject.Find("gameManager").GetComponent<uiManager>();
        }
        // If the player can't afford it, nothing is charged and nothing changes.
        if (!this.canBeUpgraded()) return;
        this.playermanager.getRuneEnergy(-1 * this.calcUpgradeCost());
        // Energy is set exactly to the threshold so it matches the level incremented on the next
        // line.
        this.energy = this.getNextLevelReq();
        this.level++;
        if (this.ownerItem != null)
        {
            this.ownerItem.resetItemInfo();
        }
        // Saves right away, so the spent energy and the new level are stored together.
        this.playermanager.savePlayerData(false);
    }
}
