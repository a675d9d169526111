/*
 * Runes are draggable placeable objects that sit in the slots of a rune page, and the page adds up
 * the stat bonuses of the runes in its enabled slots. On Start a rune takes its runeData, or
 * creates one, and tints its icon by kind. When released over the page it snaps to the nearest
 * active slot that is empty or under the mouse; if there is none it is destroyed. Slots keep a
 * link to their rune, write their slotNumber into runedata.equipped and have the player data saved
 * on each placement and removal. runePage switches slots on by the unlocked count and rebuilds a
 * runePageBuffs total for the UI.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TMPro;

public class rune : placeableObject
{
    public runeSlot placedRuneSlot;
    public GameObject runeHalo;
    [SerializeField]
    public runeData runedata;

    public void Start()
    {
        base.Start();
        // The base Start runs first, so the rune's data is set up only after the placeable object
        // is ready.
        initializeRune();
    }

    /// <summary>
    /// get the bonus provided by this rune at given stats
    /// </summary>
    /// <param name="index"> 1 = atk, 2 = def, 3 = hp flat, 4 = hp %, 5 = cooldown reduc, 6 = crit, 7 = dodge, 8 = crit dmg, 9 = regen, 10 = cost reduc, 11 = drawn gain, 12 = barrier, 13 = lifesteal flat, 14 = lifesteal %, 15 = resolution, 16 = wisdom, 17 = enery, 18 = upgrade cost reduc</param>
    /// <returns></returns>
    public float getStatsBonus(int index)
    {
        // updateBuffs calls this with indices 0 through 17, one for each entry of its 18-slot
        // array.
        return runedata.getStatsBonus(index);
    }
    public void initializeRune()
    {
        // Missing data, or data with no entries, is replaced by a freshly built runeData, so the
        // later calls never see null.
        if (runedata == null || runedata.numEntries == 0)
        {
            runedata = new runeData(1000f, true);
        }
        // The level is recomputed before anything reads runedata.level. Kinds other than the three
        // listed keep their current icon color.
        runedata.calcLevel();
        if (runedata.kind == runeKind.Offensive)
        {
            iconImage.GetComponent<SpriteRenderer>().color = Color.red;
        }
        else if (runedata.kind == runeKind.Resolution)
        {
            iconImage.GetComponent<SpriteRenderer>().color = Color.green;
        }
        else if (runedata.kind == runeKind.Wisdom)
        {
            iconImage.GetComponent<SpriteRenderer>().color = Color.blue;
        }
        // Links the data back to this object so code that holds only the runeData can reach the
        // scene rune.
        runedata.owner = this;
    }

    /// <summary>
    /// automatically called when this rune is equipped, to save player document
    /// </summary>
    public void onEquippedToSlot()
    {
        if (playermanager == null)
        {
            playermanager = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
        }
        playermanager.savePlayerData(false);
    }

    /// <summary>
    /// automatically called when this rune is unequipped. normally when removed from a page, save player data
    /// </summary>
    public void onLeftSlot()
    {
        if (playermanager == null)
        {
            playermanager = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
        }
        playermanager.savePlayerData(false);
    }

    public void shatter(float ratio = 0.8f)
    {
        // The gain is computed before loseRune and Destroy, because those remove the rune and its
        // data from the player.
        float gain = calcShatterGain(ratio);
        playermanager.getRuneEnergy(gain);
        playermanager.loseRune(runedata);
        uimanager.unselectRune(this);
        Destroy(gameObject);
    }

    public float calcShatterGain(float ratio = 0.8f)
    {
        return runedata.calcShatterGain(ratio);
    }
    public override void endDragging()
    {
        // Shift at mouse-down sets forceShift, so the drag returns the rune to the owned-runes
        // list instead of placing it.
        if (forceShift)
        {
            putBack();
            return;
        }
        Vector3 mousePos = utils.mouse2World(theCamera, Input.mousePosition);
        // Inside the shop or library the method stops here, so the drag flags below are not reset
        // on this path.
        if (inShopOrLibrary)
        {
            return;
        }
        //judge for a available slot
        float minDistance = 100000;
        runeSlot closestSlot = null;
        List<runeSlot> placableSlots = playermanager.ownedRunePage.allRuneSlots;
        if (placableSlots != null)
        {
            for (int i = 0; i < placableSlots.Count; i++)
            {
                if (placableSlots[i].gameObject.activeSelf)
                {
                    float calcedDistance = utils.distanceFrom(transform.position, placableSlots[i].transform.position);
                    if (calcedDistance < minDistance)
                    {
                        // An occupied slot is a candidate only for a real or forced drag whose
                        // mouse point lies on that slot; acceptRune then swaps the old rune out.
                        // For example, with slots at distances 2 (empty) and 1 (occupied, mouse
                        // not on it), the empty slot at distance 2 wins.
                        if (placableSlots[i].placedRune == null || ((dragged || forceDragging) && placableSlots[i].isOnSlot(mousePos)))
                        {
                            minDistance = calcedDistance;
                            closestSlot = placableSlots[i];
                        }
                    }
                }
            }
        }
        if (closestSlot != null)
        {
            gamemanager.isDraggingObject = false;
            closestSlot.acceptRune(this);
        }
        else
        {
            // No slot qualified, so the dropped rune is removed from the scene.
            draggedOutSuccessful = false;
            Destroy(gameObject);
        }
        gamemanager.isForceDragging = false;
        isdragging = false;
        dragged = false;
        forceDragging = false;
        forceShift = false;
        // The z value is reset from the drag height back to the page layer.
        transform.position = new Vector3(transform.position.x, transform.position.y, -0.2f);
        uimanager.enableRunePage(playermanager);
    }
    protected virtual void OnMouseDown()
    {
        // Another forced drag is in progress, so this click is ignored.
        if (gamemanager.isForceDragging)
        {
            return;
        }
        mousePos = Input.mousePosition;
        oriScreenPos = theCamera.WorldToScreenPoint(new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, draggingAltitude));
        if (placedRuneSlot != null)
        {
            // The rune leaves its slot before the drag starts, so while dragging, its old slot
            // counts as empty.
            placedRuneSlot.loseRune(this);
        }
        placedRuneSlot = null;
        if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
        {
            forceShift = true;
        }
        startDragging();
    }
    public override void selectOrUnselect()
    {
        // The state is read first because the loop below also unselects this rune when it is
        // placed, which would lose the toggle.
        bool oriSelectedState = selected;
        foreach (runeSlot slot in playermanager.ownedRunePage.allRuneSlots)
        {
            if (slot.placedRune != null)
            {
                slot.placedRune.unselect();
            }
        }
        if (!oriSelectedState)
        {
            select();
        }
        else
        {
            unselect();
        }
    }
    public override void unselect()
    {
        base.unselect();
        uimanager.unselectRune(this);
    }
    public override void select()
    {
        base.select();
        uimanager.selectRune(this);
    }
    public void OnMouseOver()
    {
        hovered = true;
        // A selected rune keeps its halo state, so hovering over it or leaving it has no effect.
        if (!selected)
        {
            runeHalo.SetActive(true);
        }
    }
    public void OnMouseExit()
    {
        hovered = false;
        if (!selected)
        {
            runeHalo.SetActive(false);
        }
    }
    /// <summary>
    /// force this rune put back to the repossitory
    /// </summary>
    public void putBack()
    {
        // equipped 0 marks the rune as unplaced before it returns to the owned-runes display and
        // this scene object is destroyed.
        runedata.equipped = 0;
        uimanager.ownedRunesDisplayPanel.getItem(runedata, true, false);
        if (placedRuneSlot != null)
        {
            placedRuneSlot.loseRune(this);
        }
        uimanager.unselectRune(this);
        Destroy(gameObject);
    }
    public bool canBeUpgraded()
    {
        return playermanager.canAffordRuneEnergy(calcUpgradeCost());
    }
    public float calcUpgradeCost()
    {
        return runedata.calcUpgradeCost();
    }
    public void upgrade()
    {
        if (!canBeUpgraded())
        {
            return;
        }
        // The cost is taken away by passing a negative amount to getRuneEnergy.
        playermanager.getRuneEnergy(-1.0f * calcUpgradeCost());
        // The next level requirement is read while level still has its old value, then level goes
        // up by one.
        runedata.energy = runedata.getNextLevelReq();
        runedata.level += 1;
        playermanager.savePlayerData(false);
        uimanager.selectRune(this);
    }
}
public class runeSlot : MonoBehaviour
{
    public rune placedRune;
    public int slotNumber = 1;
    public bool canGiveBuff = true;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public bool isOnSlot(Vector3 pos)
    {
        // Only x and y are checked, each within 1 unit of the slot centre. For a slot at (0,0),
        // the point (0.5, 1.2) fails on y.
        if (Mathf.Abs(pos.x - transform.position.x) > 1)
        {
            return false;
        }
        if (Mathf.Abs(pos.y - this.transform.position.y) > 1)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// put a rune on this slot
    /// </summary>
    /// <param name="r"></param>
    public void acceptRune(rune r)
    {
        if (placedRune != null)
        {
            // The rune already here is released and put into forced dragging, which makes room for
            // r.
            placedRune.ForceDragged();
            loseRune(placedRune);
        }
        r.transform.position = this.transform.position;
        placedRune = r;
        r.placedRuneSlot = this;
        r.gameObject.transform.SetParent(this.transform);
        // The slot number is stored in equipped so the saved data records which slot holds the
        // rune, and onEquippedToSlot then saves.
        r.runedata.equipped = slotNumber;
        r.onEquippedToSlot();
    }
    public void loseRune(rune r)
    {
        // The slot reference is cleared only if r is the rune it holds, but r's own slot fields
        // are reset and saved in every case.
        if (placedRune == r)
        {
            placedRune = null;
        }
        r.runedata.equipped = 0;
        r.placedRuneSlot = null;
        r.onLeftSlot();
    }
    public Vector3 distanceVector(Vector3 point)
    {
        // Points from the given point toward the slot, with z set to 0 so only the distance on the
        // plane counts.
        Vector3 res = transform.position - point;
        res.z = 0;
        return res;
    }
}
public class runePage : MonoBehaviour
{
    public List<runeSlot> allRuneSlots;
    public runePageBuffs allRuneBuff;
    public uiManager ui;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void updateBuff()
    {
        // The buff container is created the first time it is needed, then filled from the current
        // slots and shown in the UI.
        if (allRuneBuff == null)
        {
            allRuneBuff = new runePageBuffs();
        }
        allRuneBuff.updateBuffs(allRuneSlots);
        ui.updateRuneBuffDisplay(allRuneBuff);
    }
    public void resetUnlockedSlots(int unlocked)
    {
        for (int i = 0; i < allRuneSlots.Count; i++)
        {
            // The first unlocked slots in list order are turned on and give buffs. For example,
            // unlocked = 3 with 5 slots turns on indices 0 to 2 and turns off 3 and 4; 0 or less
            // turns off every slot.
            if (unlocked > i)
            {
                allRuneSlots[i].gameObject.SetActive(true);
                allRuneSlots[i].canGiveBuff = true;
            }
            else
            {
                allRuneSlots[i].gameObject.SetActive(false);
                allRuneSlots[i].canGiveBuff = false;
            }
        }
    }
}
public class runePageBuffs
{
    public static float[] buffCoefficient = {
        1.0f, 0.5f, 0.5f, 1.5f, 0.25f, 0.0f, 1.0f, 1.5f, 0.2f, //1~9
        0.0f, 0.0f, 0.5f, 0.5f, 2.0f, 2.0f, 1.0f, 2.0f, 0.0f //10~18
    };
    public float[] buffs = new float[18];
    public runePageBuffs()
    {
        
    }

    /// <summary>
    /// The given array is stored by reference, not copied.
    /// </summary>
    public runePageBuffs(float[] buffs)
    {
        this.buffs = buffs;
    }
    public void updateBuffs(List<runeSlot> slots)
    {
        // A new zeroed array replaces the old one, so each call starts from nothing and leaves any
        // array passed to the constructor untouched.
        buffs = new float[18];
        foreach (runeSlot slot in slots)
        {
            // Empty slots and slots that may not give buffs add nothing, so the total counts only
            // runes in enabled slots.
            if (slot.placedRune != null && slot.canGiveBuff)
            {
                for (int i = 0; i < buffs.Length; i++)
                {
                    buffs[i] += slot.placedRune.getStatsBonus(i);
                }
            }
        }
    }
}
