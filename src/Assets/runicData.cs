/*
 * ScriptableObject describing one runic type: base stats, tier, class and race names, skill name,
 * portrait and icon prefab. setRunicByInfo reads a seven-slot stats array in the same order that
 * getRunicStatsInfo writes it back. CompareTo orders runics by tier and then by ID, which is the
 * order runicsAtlas keeps its kind lists in.
 */
using UnityEngine;

public class runicData : ScriptableObject, visible, System.IComparable<runicData>
{
    public string runicID;
    public float baseAttack = 1, baseArmor, baseHealth = 10, baseAttackSpeed = .5f;
    public float maxMana = -1;
    public float range = 1;
    public int tier = 1;
    public string[] runicRace = {};
    public string[] runicClass = {};
    public Sprite image;
    public string skillName;
    public GameObject Icon;

    void Start()
    {

    }

    void Update()
    {

    }

    public void setRunicByInfo(string runicID, float[] runicStats, 
                            string[] classes, string[] races, string skillName)
    {
        // The icon prefab and ID are set before the length check, so they are kept even when the
        // stats array is rejected.
        Icon = Resources.Load("UIResources/icon") as GameObject;
        this.runicID = runicID;
        // Slots 0 to 6 are read, so an array with fewer than seven values is logged and the
        // default stats stay in place.
        if (runicStats.Length <= 6){
            Debug.Log("error: stats length not enough.");
            return;
        }
        baseAttack = runicStats[0];
        baseArmor = runicStats[1];
        baseHealth = runicStats[2];
        // Range is truncated to a whole number, so 2.7 becomes 2.
        range = (int)runicStats[3];
        baseAttackSpeed = runicStats[4];
        maxMana = runicStats[5];
        tier = (int)runicStats[6];
        image = Resources.Load("runicResources/"+runicID, typeof(Sprite)) as Sprite;
        
        runicClass = classes;
        runicRace = races;
        this.skillName = skillName;
    }

    public float[] getRunicStatsInfo()
    {
        return new float[]{baseAttack, baseArmor, baseHealth, range,baseAttackSpeed,maxMana,tier};
    }

    public GameObject getIcon(Vector3 targetPosition, Transform parent)
    {
        if (Icon == null){
            // If no icon prefab was loaded, no icon is created and the caller gets null.
            return null;
        }
        GameObject icon = Instantiate(Icon,targetPosition, Quaternion.identity, parent);
        icon.GetComponent<iconManager>().setIconInfo(this);
        return icon;
    }

    public int CompareTo(runicData other) {
        if (this.tier != other.tier){
            return this.tier.CompareTo(other.tier);
        }
        else{
            return this.runicID.CompareTo(other.runicID);
        }
        
    }
}
