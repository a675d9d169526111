using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Draggable equipment that carries one skill. Copies of the same equipment stack up to maxLevel,
/// and mana fills until the skill fires.
/// </summary>
public class abstractEquipment : placeableObject,visible
{   
    public string equipmentID = "";
    public skill appliedSkill;
    public string appliedSkillID = "";
    public runic owner;
    public float maxMana = -1;
    public float currentMana = 0;
    public int level = 1;
    public int maxLevel = 4;
    public bool equippedToRunic = false;
    public SpriteRenderer equipmentSprite;
    public Vector3 StartPosition = new Vector3(0, 0, 0);
    public bool fromRunic = false;
    public equipmentData ed;
    public textDisplay hoveredFrame;
    public bool hoveredFrameNeedsReset = true;
    public Image manaRing;


    // Start is called before the first frame update
    public void Start()
    {
        draggingAltitude = -0.4f;

        // This must run before the loading below, because it sets equipmentID, appliedSkillID and
        // level.
        if (ed != null)
        {
            applyEquipmentData(ed);
        }
       

        if (equipmentID != "")
        {
            if (fromRunic)
            {
                equipmentSprite.sprite = Resources.Load("runicResources/" + equipmentID, typeof(Sprite)) as Sprite;
            }
            else
            {
                print("equipmentImages/" + equipmentID);
                equipmentSprite.sprite = Resources.Load("equipmentImages/" + equipmentID, typeof(Sprite)) as Sprite;

            }
        }

        // The skill is parented to this object so it moves with it. Its level is set from the
        // possibly data-driven level.
        skill s = Resources.Load<skill>("skillsPrefab/" + appliedSkillID);
        if (s != null)
        { 
            appliedSkill = Instantiate(s, transform.position, Quaternion.identity,transform);
            appliedSkill.skillID = appliedSkillID;
            appliedSkill.setLevel(level);
        }


        base.Start();
    }
    // Update is called once per frame
    public void Update()
    {
        
        // While equipped, the base drag update is skipped and the object follows its runic parent.
        if (!equippedToRunic)
            base.Update();

        
        // Equipment exists only during battle and is destroyed once inBattle is false.
        if (!gameManager.inBattle)
        {
            Destroy(gameObject);

        }



        if (hovered && !isdragging && !forceDragging)
        {
            hoveredFrame.gameObject.SetActive(true);
            // Text and position are set once per hover, not every frame.
            if (hoveredFrameNeedsReset)
            {
                initializeHoveredFrame();
                shiftHoveredFrame();
                hoveredFrameNeedsReset = false;
            }

        }
        else
        {
            hoveredFrame.gameObject.SetActive(false);
            hoveredFrameNeedsReset = true;
        }

    }

    public void initializeHoveredFrame()
    {
        hoveredFrame.updateDisplay(appliedSkill.skillName, appliedSkill.skillDescription);
        hoveredFrame.GetComponentInParent<Canvas>().sortingLayerName = "UI";
        
    }
    public void shiftHoveredFrame()
    {
        Vector3 mousePosition = Input.mousePosition;
        // The frame is pushed toward the screen centre. On the right half it moves left by 6; on
        // the top half it moves down by 2.
        if (mousePosition.x > Screen.width / 2)
        {
            // A zero-duration tween with SetUpdate(true) moves at once and ignores timeScale.
            hoveredFrame.transform.DOLocalMoveX(-6, 0).SetUpdate(true);

        }
        else
        {
            hoveredFrame.transform.DOLocalMoveX(6, 0).SetUpdate(true);

        }

        if (mousePosition.y > Screen.height / 2)
        {
            hoveredFrame.transform.DOLocalMoveY(-2, 0).SetUpdate(true);

        }
        else
        {
            hoveredFrame.transform.DOLocalMoveY(4, 0).SetUpdate(true);

        }
    }

    public void applyEquipmentData(equipmentData ed)
    {
        appliedSkillID = ed.skillid;
        equipmentID = ed.id;
        fromRunic = ed.isFromRunic;
        level = ed.level;
        // A manaReq of -1 means no requirement, so maxMana keeps its current value.
        if (ed.manaReq != -1)
        {
            maxMana = ed.manaReq;
        }
    }

    public void regenMana(float amount)
    {

        // A maxMana of -1 marks equipment that never charges. Dead owners gain no mana either.
        if (appliedSkill != null && !owner.isdead && maxMana != -1)
        {
            // While the skill is enchanting, mana feeds the enchant instead of the bar.
            if (appliedSkill.isEnchanting)
            {
                appliedSkill.furtherEnchant(amount);
                return;
            }
            currentMana += amount;

            if (currentMana >= maxMana)
            {
                // Mana is clamped before firing. If the owner is not valid, useSkill returns early
                // and mana stays full, so the skill tries again on the next regen.
                currentMana = maxMana;
                useSkill();
            }

            updateManaBar();
        }

    }

    public void useSkill()
    {
        if (!owner.getValidity())
        {
            return;
        }
        loseMana();
        if (appliedSkill != null)
        {
            appliedSkill.activate();
        }
    }
    public void loseMana()
    {
        currentMana = 0;
        updateManaBar();
    }
    public void updateManaBar()
    {

        // Passive or mana-less equipment shows an empty ring, which also avoids dividing by -1.
        if (appliedSkill.type == SkillTriggerType.passive || maxMana == -1)
        {
            manaRing.fillAmount = 0;
            return;
        }

        manaRing.fillAmount = currentMana / maxMana;
    }

    public bool tryStack(abstractEquipment e)
    {
        // A duplicate with the same id merges into this one. It is destroyed and the level rises
        // by one, only while below maxLevel.
        if (e.equipmentID == equipmentID && level<maxLevel)
        {
            level += 1;
            Destroy(e.gameObject);
            // The skill level is kept in step because skills index their arrays at level-1. The
            // hover text is rebuilt on the next hover.
            appliedSkill.setLevel(level);
            hoveredFrameNeedsReset = true;
            return true;
        }
        return false;
    }

    public override void startDragging()
    {
        if (equippedToRunic)
        {
            return;
        }
        StartPosition = transform.position;
        base.startDragging();
    }
    public void equipToRunic(runic r)
    {
        owner = r;
        if (appliedSkill != null)
        { 
            appliedSkill.Owner = r;
        }
        equippedToRunic = true;
        // Scale is 1 while on a runic and 2 when loose.
        transform.localScale = new Vector3(1, 1, 1);
        transform.SetParent(r.transform,true);
    }
    public void unEquipped()
    {
        transform.SetParent(null);
        equippedToRunic = false;
        transform.localScale = new Vector3(2, 2, 1);
        transform.Translate(new Vector3(-1, -1, 0));
    }
    public override void endDragging()
    {
        if (equippedToRunic)
        {
            return;
        }
        Vector3 mousePosition = utils.mouse2World(theCamera, Input.mousePosition);
        if (inShopOrLibrary)
        {
            return;
        }

        // Picks the nearest occupied cell under the mouse across both grid sets. A spec cell
        // replaces a friendly one only if it is nearer.
        float minDistance = 100000;
        baseGrid closestGrid = null;
        if (gamemanager.friendlyGrids != null)
        {
            for (int i = 0; i < gamemanager.friendlyGrids.GetLength(0); i++)
            {
                for (int j = 0; j < gamemanager.friendlyGrids.GetLength(1); j++)
                {
                    float currentDistance = gamemanager.friendlyGrids[i, j].distanceFrom(transform.position);
                    if (currentDistance < minDistance && gamemanager.friendlyGrids[i, j].placedObject != null
                        && gamemanager.friendlyGrids[i, j].isOnGrid(mousePosition))
                    {
                        minDistance = currentDistance;
                        closestGrid = gamemanager.friendlyGrids[i, j];
                    }
                }
            }
        }

        if (gamemanager.specGrids != null)
        {
            for (int i = 0; i < gamemanager.specGrids.GetLength(0); i++)
            {
                for (int j = 0; j < gamemanager.specGrids.GetLength(1); j++)
                {
                    float currentDistance = gamemanager.specGrids[i, j].distanceFrom(transform.position);
                    if (currentDistance < minDistance && gamemanager.specGrids[i, j].placedObject != null
                        && gamemanager.specGrids[i, j].isOnGrid(mousePosition))
                    {
                        minDistance = currentDistance;
                        closestGrid = gamemanager.specGrids[i, j];
                    }
                }
            }
        }

       

       
        runic r;
        // Drops land only on a runic. If equip refuses, the position is left as it is.
        if (closestGrid != null && closestGrid.placedObject.TryGetComponent<runic>(out r))
        {

            if (r.equip(this))
            {
                // The equipment sits at the runic's lower-left, at z -0.4 to match
                // draggingAltitude.
                transform.position = new Vector3(r.transform.position.x - 1.12f, r.transform.position.y - 1.12f, -.4f);
            }
        }
        // Drag flags are cleared even when no runic accepts, but not on the early returns above.
        isdragging = false;
        dragged = false;
        forceDragging = false;



    }

    public GameObject getIcon(Vector3 targetPosition,Transform parent)
    {
        GameObject obj;
        obj = Instantiate((Resources.Load("UIResources/icon") as GameObject), targetPosition, Quaternion.identity,parent);
        obj.GetComponent<iconManager>().setIconInfo(this);
        return obj;
    }




}
public class equipmentData : ScriptableObject, visible {


    public bool isFromRunic;
    public string id = "";
    public string skillid = "";
    public int level = 1;
    public int manaReq = -1;

    public GameObject getIcon(Vector3 targetPosition, Transform parent)
    {
        GameObject obj;
        obj = Instantiate((Resources.Load("UIResources/icon") as GameObject), targetPosition, Quaternion.identity, parent);
        obj.GetComponent<iconManager>().setIconInfo(this);
        return obj;
    }

    public string getSkillTitle()
    {
        // skillid must be a key in skillsTextAtlas.
        return ((description)runicsAtlas.skillsTextAtlas[skillid]).name;
    }
    public string getSkillSimpleDescription()
    {
        return ((description)runicsAtlas.skillsTextAtlas[skillid]).simple_description;
    }

    public equipmentData(string id, string skillid, bool isFromRunic = false, int level = 1, int manaReq = -1)
    {
        this.id = id;
        this.skillid = skillid;
        this.isFromRunic = isFromRunic;
        this.level = level;
        this.manaReq = manaReq;
    }
}
