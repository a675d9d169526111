/*
 * Describes one spoil reward: its kind, amount, tint and text from runicsAtlas.spoilsTextAtlas.
 * The constructor fixes a per-kind default amount that byDefaultQuantity scales by spoilLevel.
 * isInPool decides from player progress whether the kind can be offered at all. variation maps
 * mine spoils to a crystal spoil of matching number, and the sprite is loaded lazily and cached.
 */
using UnityEngine;

public class spoilData : ScriptableObject, visible
{
    public float quantity;
    public spoilKind spoilKind;
    public Sprite spoilItemImage;
    public description spoilDescriptions;
    public float defaultQuantity;
    public Color spoilImageColor = Color.white;
    public int spoilLevel = 0;
    


    public string spoilID = "";

    public spoilData(spoilKind kind, float quantity, Color imageColor)
    {
        this.spoilKind = kind;
        this.quantity = quantity;
        this.spoilImageColor = imageColor;
        // The ID is the enum member's name and serves as the key for both the text atlas and the
        // sprite path.
        spoilID = spoilKind.GetName(typeof(spoilKind), this.spoilKind);


        spoilDescriptions = (description)runicsAtlas.spoilsTextAtlas[spoilID];

        if (this.spoilKind == global::spoilKind.soul)
        {
            defaultQuantity = 20;
        }
        else if (this.spoilKind == global::spoilKind.runeEnergy)
        {
            defaultQuantity = 100;
        }
        else if (this.spoilKind == global::spoilKind.enemyShard)
        {
            defaultQuantity = 5;
        }
        else if (this.spoilKind >= global::spoilKind.crystal1 && this.spoilKind <= global::spoilKind.crystal5)
        {
            defaultQuantity = 10;
        }
        else
        {
            defaultQuantity = 1;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public GameObject getIcon(Vector3 targetPosition, Transform parent)
    {
        GameObject iconPrefab = Resources.Load("UIResources/icon") as GameObject;

        GameObject spoilIcon = Instantiate(iconPrefab, targetPosition, Quaternion.identity, parent);

        
        spoilIcon.GetComponent<iconManager>().setIconInfo(this);
        return spoilIcon;
    }

    public Sprite getSpoilSprite()
    {
        if (this.spoilItemImage == null)
        {
            this.spoilItemImage = Resources.Load("spoilImages/" + spoilID, typeof(Sprite)) as Sprite;
        }
        return spoilItemImage;
    }

    /// <summary>
    /// Level 0 or below gives 80% of the default, level 1 gives the default, and each further level
    /// adds 20%. For a soul default of 20: level 0 gives 16, and level 3 gives 20 * 1.4 = 28. Kinds
    /// with a default of 1 stay at 1 above level 1.
    /// </summary>
    public void byDefaultQuantity()
    {
        if (spoilLevel <= 0)
        {
            this.quantity = defaultQuantity * 0.8f;
        }
        else if (spoilLevel == 1)
        {
            this.quantity = defaultQuantity;
        }
        else
        {
            if (defaultQuantity == 1)
            {
                this.quantity = 1;
            }
            else
            {
                this.quantity = defaultQuantity * (1 + (spoilLevel - 1) * 0.2f);
            }
        }
    }

    /// <summary>
    /// Soul follows the flag, and mineN needs a mining ability of at least N, so mine3 appears only
    /// from ability 3. Unlisted kinds, including the crystals, always return false.
    /// </summary>
    public bool isInPool(playerManager player, bool canIncludeSoul = true)
    {
        if (this.spoilKind == global::spoilKind.soul)
        {
            return canIncludeSoul;
        }
        else if (this.spoilKind == global::spoilKind.mine1)
        {
            return player.getMiningAbility() >= 1;
        }
        else if (this.spoilKind == global::spoilKind.mine2)
        {
            return player.getMiningAbility() >= 2;
        }
        else if (this.spoilKind == global::spoilKind.mine3)
        {
            return player.getMiningAbility() >= 3;
        }
        else if (this.spoilKind == global::spoilKind.mine4)
        {
            return player.getMiningAbility() >= 4;
        }
        else if (this.spoilKind == global::spoilKind.mine5)
        {
            return player.getMiningAbility() >= 5;
        }
        else if (this.spoilKind == global::spoilKind.runeEnergy)
        {
            return player.unlockedRunes;
        }
        else if (this.spoilKind == global::spoilKind.enemyShard)
        {
            return player.unlockedShards;
        }
        else if (this.spoilKind == global::spoilKind.timeFlask)
        {
            return player.unlockedTimeFlask;
        }
        else
        {
            return false;
        }
    }

    public spoilData variation()
    {
        if (this.spoilKind >= spoilKind.mine1 && this.spoilKind <= spoilKind.mine5)
        {
            // Builds the name "crystal" plus the mine kind's integer value and parses it, with a
            // quantity of 0 and a colour from qualityColors at that value - 1. Non-mine kinds
            // return this same instance rather than a copy.
            return new spoilData((spoilKind)System.Enum.Parse(typeof(spoilKind), "crystal" + ((int)this.spoilKind).ToString()),0, runic.qualityColors[(int)this.spoilKind-1]);
        }
        return this;
    }
}
