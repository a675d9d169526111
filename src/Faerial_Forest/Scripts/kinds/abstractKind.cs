/*
 * Base data object for a race or class kind. It counts members, turns that count into a level
 * through the ascending threshold array, and keeps x and y value arrays that per-level effects
 * index with kindLevel - 1. Awake snapshots the subclass's starting arrays, finds the player and
 * rune atlas, loads the display name, description and sprite, and links the tech-tree node with
 * the same name. After counts change, calculateKindLevel sets the level and rebuilds x and y from
 * the snapshot plus the node's bonuses, and parseDescription writes those values into the
 * description text. The virtual hooks return neutral values that subclasses override.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class abstractKind : ScriptableObject, visible, IComparable<abstractKind>
{
    /// <summary>
    /// 0 means no threshold is met; 1 to threshold.Length selects entry kindLevel - 1 of the value
    /// arrays.
    /// </summary>
    public int kindLevel = 0;
    /// <summary>
    /// Raised only by incrementCount; nothing here lowers it.
    /// </summary>
    protected int Count;
    public float[] xAmount = new float[3];
    public float[] yAmount = new float[3];
    /// <summary>
    /// Unmodified copies taken in Awake, so each addBonusToXY starts again from them instead of
    /// stacking node bonuses.
    /// </summary>
    public float[] baseXAmount = new float[3];
    public float[] baseYAmount = new float[3];
    public int[] threshold = new int[3] { 3, 6, 9 };

    public Sprite kindImage;
    public string kindName;
    public string kindID;
    public string simpleDescription;
    public string fullDescription;

    public kindType kindtype;

    public runicsAtlas atlas;

    public playerManager playermanager;

    public subRootNode relatedKindNode;
    public AbilityBonusData abilityBonusData;

    public HashSet<string> uniqueRunicIDs = new HashSet<string>();

    public float xDescriptionMult = 1;
    public float yDescriptionMult = 1;

    public virtual GameObject getIcon(Vector3 targetPosition, Transform parent)
    {
        GameObject kindIcon = Instantiate(Resources.Load("UIResources/icon") as GameObject, parent);
        // Together the two steps scale x and y by 8 / 7.5 (about 1.067) and set z to 1.
        kindIcon.transform.localScale = new Vector3(kindIcon.transform.localScale.x * 8, kindIcon.transform.localScale.y * 8, kindIcon.transform.localScale.z);
        kindIcon.transform.localScale = new Vector3(kindIcon.transform.localScale.x / 7.5f, kindIcon.transform.localScale.y / 7.5f, 1);
        kindIcon.GetComponent<iconManager>().setIconInfo(this);

        return kindIcon;
    }

    protected void Awake()
    {
        // Subclasses fill xAmount and yAmount before calling base.Awake, so the clones capture
        // their values.
        baseXAmount = (float[])xAmount.Clone();
        baseYAmount = (float[])yAmount.Clone();

        playermanager = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
        atlas = GameObject.Find("atlasManager").GetComponent<runicsAtlas>();

        if (atlas == null)
        {
            gameManager.authorizePrint("atlas is null.");
            // Returning here leaves the name, description, sprite and tech-tree node unset.
            return;
        }

        //　获取kind的中文信息
        description kindDescription = (description)atlas.kindsTextAtlas[kindID];
        kindName = kindDescription.name;
        simpleDescription = kindDescription.simple_description;

        if (kindtype == kindType.classKind)
        {
            // For example, a race kind with kindID Undead loads the sprite at kinds/Races/Undead.
            kindImage = Resources.Load("kinds/Classes/" + kindID, typeof(Sprite)) as Sprite;
        }
        else
        {
            kindImage = Resources.Load("kinds/Races/" + kindID, typeof(Sprite)) as Sprite;
        }

        // Only a direct child of the owned tech tree named kindID counts; without one,
        // relatedKindNode stays null and no node bonus is ever added.
        if (playermanager.ownedTechTree.gameObject.transform.Find(kindID) != null)
        {
            GameObject nodeObject = playermanager.ownedTechTree.gameObject.transform.Find(kindID).gameObject;
            relatedKindNode = nodeObject.GetComponent<subRootNode>();
        }
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public abstractKind makecopy()
    {
        return utils.DeepCopy(this);
    }

    public virtual float calculateOverhealAmount(float multiplier)
    {
        return multiplier;
    }

    public virtual float getStatsBonus(int statIndex) // statIndex 0 is representing strength, 1 represents dexterity, 2 represents intelligence.
    {
        return 0;
    }

    public virtual float getStatsMult(int statIndex)
    {
        return 1;
    }

    public virtual float[] calcSpecialAttackChance(float[] specialAttackChance)
    {
        return specialAttackChance;
    }

    public virtual float[] calcSpecialAttackFactor(float[] specialAttackFactor)   
    {
        return specialAttackFactor;
    }

    public virtual void calculateKindLevel()
    {
        int TempKindLevel = 0;
        // Example with thresholds 3, 6, 9 and Count 7: 7 ≥ 3 gives 1, 7 ≥ 6 gives 2, 7 < 9 stops,
        // so the level is 2; the break means later thresholds are ignored once one is missed.
        for (int i = 0; i < threshold.Length; i++)
        {
            if (Count < threshold[i])
                break;
            TempKindLevel = i + 1;
        }
        kindLevel = TempKindLevel;

        addBonusToXY();
    }

    /// <summary>
    /// The same node x amount is added to every x entry and the node y amount to every y entry; for
    /// example, base x 1.5 with node x 0.5 becomes 2.
    /// </summary>
    public void addBonusToXY()
    {
        for (int i = 0; i < baseXAmount.Length; i++)
        {
            xAmount[i] = baseXAmount[i];
            if (relatedKindNode != null)
            {
                xAmount[i] += relatedKindNode.getXAmount();
            }
        }
        for (int i = 0; i < baseYAmount.Length; i++)
        {
            yAmount[i] = baseYAmount[i] * 1;

            float yBonus = 0;

            if (relatedKindNode != null)
            {
                yBonus += relatedKindNode.getYAmount();
            }

            yAmount[i] += yBonus;
        }
    }



    public virtual float getSkillBoostAmount()
    {
        return 0;
    }


    public virtual void onDamageDealt(float amount, runic dealer = null)
    {

    }

    public virtual void onAttackDealt(runic dealer = null)
    {

    }

    public virtual void onDamageTaken(float amount)
    {

    }

    public virtual float calculateDamageTaken(float amount)
    {
        return amount;

    }


    public virtual void onTakeDown(bool isBoss)
    {

    }

    public void incrementCount()
    {
        // Does not update kindLevel; calculateKindLevel has to run afterwards.
        Count += 1;
    }
    public int getCount()
    {
        return Count;
    }

    //returns simple description parsed with numbers from xAmount, yAmount, yBaseAmount.
    public string parseDescription()
    {
        // !X!, !Y! and !Y=LV! match only with a space on each side, and those spaces are replaced
        // too; !Y=LV! shows base y values without the node bonus.
        return simpleDescription.Replace("!AMOUNT!", getKindThresholdString(true))
            .Replace(" !X! ", parseArray(xAmount, kindLevel, xDescriptionMult))
            .Replace(" !Y! ", parseArray(yAmount, kindLevel, yDescriptionMult))
            .Replace(" !Y=LV! ", parseArray(baseYAmount, kindLevel, yDescriptionMult));
    }

    public virtual string getKindThresholdString(bool addHighlight = false)
    {
        string ret = "";
        for (int i = 0; i < threshold.Length; i++)
        {
            if (i != 0)
            {
                ret += "/";
            }

            // With thresholds 2, 4, 6 at level 2 this builds 2/<color=#ff0000>4</color>/6; at
            // level 0 nothing is highlighted.
            if (addHighlight && i == kindLevel - 1)
            {
                ret += "<color=#ff0000>";
            }
            ret += threshold[i];
            if (addHighlight && i == kindLevel - 1)
            {
                ret += "</color>";
            }
        }
        return ret;
    }

    public string parseArray(float[] arr, int level = 0, float mult = 1)
    {
        string ret = "";
        for (int i = 0; i < arr.Length; i++)
        {
            if (i != 0)
            {
                ret += "/";
            }


            if (i == level - 1)
            {
                ret += "<color=#ff0000>";
            }

            // Each entry is scaled by mult, so Undead's 0.2 shows as 20.
            ret += (arr[i] * mult);

            if (i == level - 1)
            {
                ret += "</color>";
            }
        }

        return ret;
    }


    public virtual AbilityBonusData getCorrespondingAbilityData()
    {
        return null;
    }

    public virtual float[] calcGlobalStatsBonus(float[] stats)          //void unless the corresponding kind has additional global stats data by in this function.         
    {
        return stats;
    }

    public virtual float[] calcGlobalStatsMult(float[] stats)
    {
        return stats;
    }

    public virtual bool needSubText(TextMeshProUGUI subText)
    {
        return false;
    }
    public virtual void endOfSecond()
    {

    }

    public virtual float getHaste()
    {
        return 0;
    }

    public virtual bool activated()
    {
        return kindLevel >= 1;
    }

    /// <summary>
    /// Sorts in descending order: activated kinds first, then higher count, then higher level, then
    /// kindID in reverse string order.
    /// </summary>
    public int CompareTo(abstractKind other)
    {
        if(activated() != other.activated())
        {
            return -activated().CompareTo(other.activated());
        }
        else if(getCount() != other.getCount())
        {
            return -getCount().CompareTo(other.getCount());
        }
        else if(kindLevel != other.kindLevel)
        {
            return -kindLevel.CompareTo(other.kindLevel);
        }

        return -kindID.CompareTo(other.kindID);
    }


    public virtual bool canMergeBy2(runic r)
    {
        return false;
    }

}
