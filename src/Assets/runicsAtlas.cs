/*
 * Central game-data registry built in Awake. It loads description text, kind instances, UI
 * strings, runic definitions from runics.xlsx and level rows from levels.xlsx, then builds
 * equipment entries and the power pools. Each runic is filed four ways: by ID in atlas, in load
 * order in library, by tier in runicLibraryByTier, and by class or race name in the static
 * runicLibraryByKind. Many tables are static, so every instance shares them and entries are only
 * ever added; Hashtable.Add throws on a key that is already present. Start then fills the static
 * spoil pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System;

public class runicsAtlas : MonoBehaviour
{
    /// <summary>
    /// Maps a runic ID to its runicData; getRunicDataByID reads from it.
    /// </summary>
    public Hashtable atlas = new Hashtable();
    public static Hashtable enemyTextAtlas = new Hashtable();
    public Hashtable runicTextAtlas = new Hashtable();
    public static Hashtable skillsTextAtlas = new Hashtable();
    public Hashtable nodeTextAtlas = new Hashtable();
    public Hashtable kindsTextAtlas = new Hashtable();
    public Hashtable equipmentsTextAtlas = new Hashtable();
    public List<equipmentData> allEquipmentsLibrary = new List<equipmentData>();
    public static Hashtable spoilsTextAtlas = new Hashtable();
    public static Hashtable runeEntriesTextAtlas = new Hashtable();
    /// <summary>
    /// Runic IDs in the order they were read from the sheet.
    /// </summary>
    public List<string> stringDict = new List<string>();
    public List<runicData> library = new List<runicData>();
    /// <summary>
    /// Five lists, one per tier at index tier-1, created at the start of Awake before any runic is
    /// filed.
    /// </summary>
    public List<List<runicData>> runicLibraryByTier = new List<List<runicData>>();
    public static List<spoilData> allSpoilsPool = new List<spoilData>();
    [SerializeField]
    public abstractKind k;
    public static Hashtable abilityTextAtlas = new Hashtable();
    [SerializeField]
    public List<levelData> allLevelDatas = new List<levelData>();

    /// <summary>
    /// Maps a class or race name to a List&lt;runicData&gt; that is kept sorted by tier and then
    /// ID.
    /// </summary>
    public static Hashtable runicLibraryByKind = new Hashtable();
    /// <summary>
    /// Maps a kind name to its abstractKind instance and is filled by loadKindsAtlas. runicsInfo
    /// resolves a runic's class and race names through it.
    /// </summary>
    public Hashtable kindsAtlas = new Hashtable();

    public static List<power> positivePowers = new List<power>();
    public static List<power> negativePowers = new List<power>();
    public static string[] UITextAtlas;
    public static string[] narrativeTextAtlas;

    void Awake()
    {
        // Only tiers 1 to 5 have a list, so any other tier value fails at the runicLibraryByTier
        // index below.
        for (int i = 0; i < 5; i++){
            runicLibraryByTier.Add(new List<runicData>());
        }
        // Text is loaded first because the equipment loop below reads equipmentsTextAtlas.
        loadGameText();
        loadKindsAtlas();
        loadUIText();
        List<List<string>> list = utils.loadData("runics.xlsx");
        initializeLevelData(utils.loadData("levels.xlsx"));

        int iterator = 0;
        string ID = "";
        List<string> race = new List<string>();
        List<string> classes = new List<string>();
        string skillName = "";
        // A header row has "RunicID" in cell 0, the ID in cell 1 and the tier in cell 3. From cell
        // 4 on, each "Class", "Race" or "Skill" label is followed by its value, and the runic's
        // stats row sits two rows below the header.
        while (iterator < list.Count)
        {
            if (list[iterator].Count > 1){
                if (list[iterator][0] == "RunicID") {
                    int tier = int.Parse(list[iterator][3]);
                    ID = list[iterator][1];
                    for (int i = 4; i < list[iterator].Count; i++){
                        if (list[iterator][i] == "Class"){
                            classes.Add(list[iterator][i+1]);
                        }
                        if (list[iterator][i] == "Race"){
                            race.Add(list[iterator][i+1]);
                        }
                        if (list[iterator][i] == "Skill"){
                            skillName = list[iterator][i+1];
                        }
                    }
                    // This jumps to the stats row, and the iterator++ at the end of the loop then
                    // moves past it.
                    iterator+=2;
                    // The extra slot gives a six-value row room for the tier at index 6. A seventh
                    // value in the row would be overwritten by the tier.
                    float[] stats = new float[list[iterator].Count+1];
                    
                    for (int i = 0; i < list[iterator].Count; i++)
                    {
                        stats[i] = float.Parse(list[iterator][i]);
                    }
                    stats[6] = tier;
                    
                    stringDict.Add(ID);
                    runicData current = ScriptableObject.CreateInstance<runicData>();
                    current.setRunicByInfo(ID, stats, classes.ToArray(), race.ToArray(), skillName);
                    atlas.Add(ID,current);
                    library.Add(current);
                    // For example, a tier 2 runic goes into runicLibraryByTier[1].
                    runicLibraryByTier[current.tier-1].Add(current);

                    // Sorting after each add keeps every kind list ordered by runicData.CompareTo:
                    // tier first, then ID.
                    foreach (string item in classes)
                    {
                        if (!runicLibraryByKind.ContainsKey(item)){
                            runicLibraryByKind.Add(item, new List<runicData>());
                        }
                        ((List<runicData>)runicLibraryByKind[item]).Add(current);
                        ((List<runicData>)runicLibraryByKind[item]).Sort();
                    }
                    foreach (string item in race)
                    {
                        if (!runicLibraryByKind.ContainsKey(item)){
                            runicLibraryByKind.Add(item, new List<runicData>());
                        }
                        ((List<runicData>)runicLibraryByKind[item]).Add(current);
                        ((List<runicData>)runicLibraryByKind[item]).Sort();
                    }
                    // Fresh lists let the next header row start with no classes, races or skill.
                    // The arrays already handed over were separate copies made by ToArray.
                    race = new List<string>();
                    classes = new List<string>();
                    skillName = "";
                }
            }
        
            iterator++;
        }

        //generating equipments
        foreach (string item in equipmentsTextAtlas.Keys)
        {
            print(item);
            // Hashtable key order is not defined, so the order of allEquipmentsLibrary does not
            // follow the text file. Each entry passes the description key as both of its first two
            // arguments.
            description d = (description)equipmentsTextAtlas[item];
            equipmentData newEquipment = new equipmentData(d.key, d.key,false);
            allEquipmentsLibrary.Add(newEquipment);
        }

        loadPowerPool();
    }

    void Start()
    {
        // Nine spoil kinds are added, all with amount 0: soul, rune energy, five mines tinted with
        // quality colours 0 to 4, enemy shard and time flask.
        allSpoilsPool.Add(new spoilData(spoilKind.soul,0, Color.white));
        allSpoilsPool.Add(new spoilData(spoilKind.runeEnergy,0, Color.white));
        for (int i = 0; i < 5; i++){
            // Enum.Parse needs spoilKind members named mine1 to mine5. For example, i = 0 gives
            // mine1 with quality colour 0.
            allSpoilsPool.Add(new spoilData( (spoilKind)Enum.Parse(typeof(spoilKind),"mine"+(i+1).ToString()),0, runic.qualityColors[i]));
        }
        allSpoilsPool.Add(new spoilData(spoilKind.enemyShard,0, Color.white));
        allSpoilsPool.Add(new spoilData(spoilKind.timeFlask,0, Color.white));
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Fills the static pools with one instance each of six positive and ten negative powers; each
    /// call appends another full set.
    /// </summary>
    public void loadPowerPool()
    {
        //positive
        positivePowers.Add(ScriptableObject.CreateInstance<absorb>());
        positivePowers.Add(ScriptableObject.CreateInstance<regen>());
        positivePowers.Add(ScriptableObject.CreateInstance<eternity>());
        positivePowers.Add(ScriptableObject.CreateInstance<focus>());
        positivePowers.Add(ScriptableObject.CreateInstance<armor>());
        positivePowers.Add(ScriptableObject.CreateInstance<thorns>());
        //negative
        negativePowers.Add(ScriptableObject.CreateInstance<Bleed>());
        negativePowers.Add(ScriptableObject.CreateInstance<blinded>());
        negativePowers.Add(ScriptableObject.CreateInstance<burn>());
        negativePowers.Add(ScriptableObject.CreateInstance<enslave>());
        negativePowers.Add(ScriptableObject.CreateInstance<freeze>());
        negativePowers.Add(ScriptableObject.CreateInstance<overcast>());
        negativePowers.Add(ScriptableObject.CreateInstance<poison>());
        negativePowers.Add(ScriptableObject.CreateInstance<stun>());
        negativePowers.Add(ScriptableObject.CreateInstance<vulnerable>());
        negativePowers.Add(ScriptableObject.CreateInstance<weak>());
    }

    /// <summary>
    /// Each row becomes one levelData, in row order. Cell 1 is the XP to the next level and cells 2
    /// to 6 are the five chances; cell 0 is not read. float.Parse throws on any non-numeric cell in
    /// those positions.
    /// </summary>
    public void initializeLevelData(List<List<string>> rows){
        for (int i = 0; i < rows.Count; i++)
        {
            float xpToNext = float.Parse(rows[i][1]);
            float[] chance = new float[5];
            for (int j = 2; j < 7; j++){
                chance[j-2] = float.Parse(rows[i][j]);
            }
            allLevelDatas.Add(new levelData(chance,xpToNext));
        }
    }

    /// <summary>
    /// An unknown ID is logged and returns null, so callers must check the result.
    /// </summary>
    public runicData getRunicDataByID(string runicID)
    {
        if (atlas.ContainsKey(runicID)){
            return (runicData) atlas[runicID];
        }
        else{
            Debug.Log("error: can't fing runic ID: "+runicID);
            return null;
        }
    }

    /// <summary>
    /// The same JSON text is parsed twice, once for each string array.
    /// </summary>
    public void loadUIText(){
        string txt = utils.ReadJsonData("UItextCNS.json");
        UITextAtlas = JsonUtility.FromJson<uiStrings>(txt).uiString;
        narrativeTextAtlas = JsonUtility.FromJson<uiStrings>(txt).narrativeString;
        
    }
    /// <summary>
    /// Each description is filed under its key. A repeated key within one section makes
    /// Hashtable.Add throw.
    /// </summary>
    public void loadGameText(){
        textSet t = JsonUtility.FromJson<textSet>(utils.ReadJsonData("textCNS.json"));
        foreach (var item in t.runic_descriptions)
        {
            runicTextAtlas.Add(item.key, item);
        }
        foreach (var item in t.skills_descriptions)
        {
            skillsTextAtlas.Add(item.key, item);
        }
        foreach (var item in t.node_descriptions)
        {
            nodeTextAtlas.Add(item.key, item);
        }
        foreach (var item in t.kinds_descriptions)
        {
            kindsTextAtlas.Add(item.key, item);
        }
        foreach (var item in t.ability_descriptions)
        {
            abilityTextAtlas.Add(item.key, item);
        }
        foreach (var item in t.equipment_descriptions)
        {
            equipmentsTextAtlas.Add(item.key, item);
        }
        foreach (var item in t.enemy_descriptions)
        {
            enemyTextAtlas.Add(item.key, item);
        }
        foreach (var item in t.item_descriptions)
        {
            spoilsTextAtlas.Add(item.key, item);
        }
        foreach (var item in t.rune_entries_descriptions)
        {
            runeEntriesTextAtlas.Add(item.key, item);
        }
    }

    /// <summary>
    /// The keys are the class and race names used in the runics sheet. runicsInfo looks names up
    /// here, and a name with no match gives null.
    /// </summary>
    public void loadKindsAtlas(){
        kindsAtlas.Add("Assassin",ScriptableObject.CreateInstance<Assassin>());
        kindsAtlas.Add("Craftman",ScriptableObject.CreateInstance<Craftman>());
        kindsAtlas.Add("Judger",ScriptableObject.CreateInstance<Judger>());
        kindsAtlas.Add("Knight",ScriptableObject.CreateInstance<Knight>());
        kindsAtlas.Add("Mage",ScriptableObject.CreateInstance<Mage>());
        kindsAtlas.Add("Marksman",ScriptableObject.CreateInstance<Marksman>());
        kindsAtlas.Add("Priest",ScriptableObject.CreateInstance<Priest>());
        kindsAtlas.Add("Warlock",ScriptableObject.CreateInstance<Warlock>());
        kindsAtlas.Add("Warrior",ScriptableObject.CreateInstance<Warrior>());

        kindsAtlas.Add("Beast",ScriptableObject.CreateInstance<Beast>());
        kindsAtlas.Add("Dark",ScriptableObject.CreateInstance<Dark>());
        kindsAtlas.Add("Dragon",ScriptableObject.CreateInstance<Dragon>());
        kindsAtlas.Add("Elemental",ScriptableObject.CreateInstance<Elemental>());
        kindsAtlas.Add("Human",ScriptableObject.CreateInstance<Human>());
        kindsAtlas.Add("Mech",ScriptableObject.CreateInstance<Mech>());
        kindsAtlas.Add("Ocean",ScriptableObject.CreateInstance<Ocean>());
        kindsAtlas.Add("Transcendence",ScriptableObject.CreateInstance<Transcendence>());
        kindsAtlas.Add("Undead",ScriptableObject.CreateInstance<Undead>());
    }

    /// <summary>
    /// Returns the shared sorted list itself, or null for a kind that no loaded runic has.
    /// </summary>
    public static List<runicData> getAllRunicsOfAKind(string kindID){
        return (List<runicData>) runicLibraryByKind[kindID];
    }
}
