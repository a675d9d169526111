/*
 * Fills a runic detail panel from a runicData: portrait, tier-coloured frame, name and short
 * description, up to three kind icons, and an icon for the runic's skill. The atlas is found by
 * object name on first use, and kind names are resolved through its kindsAtlas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class runicsInfo : MonoBehaviour
{
    public Image runicImage; 
    public TextMeshProUGUI runicName, simpleDescription;
    public iconHolder skillIconHolder;
    public iconHolder[] kindsIconHolder;
    public runicsAtlas atlas;
    public skill holdSkill;
    public Image bgImage;
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void initializeByRunicData(runicData r){
        if (atlas == null){
            // The atlas is looked up lazily so the panel still works when none was assigned in the
            // inspector.
            atlas = GameObject.Find("atlasManager").GetComponent<runicsAtlas>();
        }
        runicImage.sprite = Resources.Load("runicResources/"+r.runicID, typeof(Sprite)) as Sprite;
        // Tier 1 uses quality colour 0.
        bgImage.color = runic.qualityColors[r.tier-1];
        bgImage.sprite = Resources.Load("runicFrames/1", typeof(Sprite)) as Sprite;
        // Without a text entry, the name and description labels keep whatever they showed before.
        if (atlas.runicTextAtlas.ContainsKey(r.runicID)){
            runicName.text = ((description)atlas.runicTextAtlas[r.runicID]).name;
            simpleDescription.text = ((description)atlas.runicTextAtlas[r.runicID]).simple_description;
        }
        int count = 0;
        //hide icons first
        foreach (iconHolder item in kindsIconHolder)
        {
            // Every holder is hidden first, so kind icons from a previously shown runic do not
            // remain.
            item.gameObject.SetActive(false);
        }
        // Classes take the first holders and races follow. A runic with two classes and two races
        // shows both classes and only the first race.
        foreach (var item in getRunicClass(r))
        {
            generateKindIcon(count,item);
            count++;
        }
        foreach (var item in getRunicRace(r))
        {
            generateKindIcon(count,item);
            count++;
        }
        // If the skill prefab is missing, holdSkill and the skill icon are left as they were.
        skill s = Resources.Load<skill>("skillsPrefab/"+r.skillName);
        if (s!=null){
            // Each call creates a new skill object under this panel. Its ID is set before Init
            // runs and before its icon is built.
            holdSkill = Instantiate(s,this.transform.position,Quaternion.identity,this.transform);
            holdSkill.skillID = r.skillName;
            holdSkill.Init();
            skillIconHolder.generateIcon(holdSkill).GetComponent<iconManager>().enableTitle(holdSkill);
        }
    }

    IEnumerator generateSkillIconAfterDelay(){
        yield return new WaitForSeconds(0.01f);
        skillIconHolder.generateIcon(holdSkill);
    }

    public void generateKindIcon(int count, abstractKind kind){
        // Only three holders exist, so indices above 2 are ignored.
        if (count > 2){return;}
        kindsIconHolder[count].gameObject.SetActive(true);
        kindsIconHolder[count].generateIcon(kind);
    }
    public List<abstractKind> getRunicClass(runicData r){
        List<abstractKind> list = new List<abstractKind>();
        foreach (string item in r.runicClass)
        {
            // A name missing from kindsAtlas adds a null entry to the list.
            abstractKind kind = (abstractKind)atlas.kindsAtlas[item];
            list.Add(kind);
        }
        return list;
    }

    public List<abstractKind> getRunicRace(runicData r){
        List<abstractKind> list = new List<abstractKind>();
        foreach (string item in r.runicRace)
        {
            abstractKind kind = (abstractKind)atlas.kindsAtlas[item];
            list.Add(kind);
        }
        return list;
    }
}
