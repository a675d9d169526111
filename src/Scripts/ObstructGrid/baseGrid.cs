/*
 * Holds one board cell: its size, what sits on it, its hover highlight and the stat multipliers it
 * gives to whatever is placed there. Awake finds the player manager object. Start records the
 * cell's position and base color and draws a mine marker when mineType is 0 to 4. The mouse
 * handlers swap the material color between yellow and that base color. acceptObject snaps an
 * object to the cell, evicting any current occupant through the overridable loseObject; on valid
 * cells it applies grid effects and population changes, which loseObject undoes. Subclasses
 * override these two methods to sell, buy or gate objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class baseGrid : MonoBehaviour
{
    public float gridWidght;
    public float girdHeight;
    public bool isHinder;
    public Color color;
    public Color baseColor;
    public Action OnClick;
    public Action OnHover;
    public Action OnExit;
    public int mineType = -1;
    public bool isValidGrid = true;
    public bool selected;
    public bool isHovered;
    public Vector3 anchor;
    /// <summary>
    /// The object snapped here, or null; acceptObject sets it together with the object's
    /// placedgrid.
    /// </summary>
    public placeableObject placedObject;
    public Sprite mineImage;
    public GameObject mineOnGrid;
    public GameObject maintainedMineOnGrid;
    private Color[] qualityColors = new Color[] { Color.green, Color.red, Color.blue, Color.yellow, new Color32(255, 127, 0, 255) };
    /// <summary>
    /// Multipliers start at 1, so an untouched cell leaves stats unchanged.
    /// </summary>
    public float[] statsBonus = new float[] { 1, 1, 1, 1, 1, 1};
    public bool canPlace = true;
    public bool isShopGrid = false;
    public playerManager playermanager;
    public int x, y;
    public void Awake()
    {
        // Looks up the scene object named implicitPlayer; acceptObject repeats this lookup if the
        // field is still null.
        playermanager = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
    }
    protected void Start()
    {
        anchor = gameObject.transform.position;
        if(mineType > -1 && mineType < 5)
        {
            // mineType 0 loads textableImages/mine1, so the file number is one above the type; the
            // same type picks the tint from runic.qualityColors.
            mineImage = Resources.Load("textableImages/mine" + (mineType + 1).ToString(), typeof(Sprite)) as Sprite;
            maintainedMineOnGrid = Instantiate(mineOnGrid, gameObject.transform);
            foreach (SpriteRenderer sr in maintainedMineOnGrid.GetComponentsInChildren<SpriteRenderer>())
            {
                sr.sprite = mineImage;
                sr.color = runic.qualityColors[mineType];
            }
        }
        if (isValidGrid)
        {
            // This tint must come before baseColor is read below, so a valid cell falls back to
            // this green, not the prefab color, after a hover.
            setGridColor(new Color(0f, 0.2549019607843137f, 0f));
        }
        baseColor = gameObject.GetComponent<MeshRenderer>().material.color;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void setGridColor(Color color)
    {
        gameObject.GetComponent<MeshRenderer>().material.color = color;
    }
    public void tempSetGridColor(Color color, float time)
    {
        gameObject.GetComponent<MeshRenderer>().material.color = color;
        // Restores baseColor, not whatever color was shown before this call; overlapping calls
        // each restore when their own timer ends.
        StartCoroutine(setColorBack(time));

    }

    IEnumerator setColorBack(float time)
    {
        yield return new WaitForSeconds(time);
        gameObject.GetComponent<MeshRenderer>().material.color = baseColor;
    }

    public void selectOrUnselect()
    {
        // Only flips the flag; the color changes when the mouse next enters or leaves the cell.
        selected = !selected;
    }
    private void OnMouseDown()
    {
    }

    private void OnMouseOver()
    {
        // Skips the highlight while the pointer is over UI, so cells under menus stay unlit.
        if (EventSystem.current.IsPointerOverGameObject())
        {
            return;
        }
        isHovered = true;
        // Selected cells keep their color on hover and on exit.
        if (!selected)
        {
            setGridColor(Color.yellow);
        }

            
    }

    private void OnMouseExit()
    {
        isHovered = false;
        if(!selected)
             setGridColor(baseColor);
    }

    public Vector3 distanceVector(Vector3 point)
    {
        // Offset from the point to the cell center; translating an object by it moves the object
        // onto the cell in x and y.
        Vector3 ret =  (transform.position - point);
        ret.z = 0; // make sure that the distance in the z axis is ignored when we translate. 
        return ret;
    }

    public float distanceFrom(Vector3 point)
    {
        // Unlike distanceVector, this includes the z difference.
        return (transform.position - point).magnitude;
    }


    public virtual void acceptObject(placeableObject po)
    {
        if (placedObject == null)
            po.transform.Translate(distanceVector(po.transform.position)); // move them so that their position is the same as the one of this grid.
        else
        {
            // The current occupant is forced into a drag and evicted through the virtual
            // loseObject, so a subclass's rules run before the new object takes the cell.
            placedObject.ForceDragged();
            loseObject(placedObject); // force other object to leave if one is already here.
            po.transform.Translate(distanceVector(po.transform.position)); // move them so that their position is the same as the one of this grid.
        }
        placedObject = po;
        po.placedgrid = this;
        if(playermanager == null)
            playermanager = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
        // Shop cells do not trigger the kinds recount.
        if (!isShopGrid)
            playermanager.updateKindsList();
        if (isValidGrid)
        {
            // Only valid cells give grid effects and count toward population; loseObject reverses
            // both with -1, so the two must stay paired.
            po.applyGridEffects(1);
            po.resetBaseStats();
            playermanager.shiftCurrentPopulation(1);
            if (!playermanager.doneTutorial)
            {
                // Tutorial checks compare against states shifted by gameManager.statusPrefix; each
                // one advances the narrative when both its state and its condition match.
                if (playermanager.tutorialState == 8 + gameManager.statusPrefix && playermanager.currentPopulation == 2)
                {
                    playermanager.narrativeStep();
                }
                if (playermanager.tutorialState == 48 + gameManager.statusPrefix && po is runic && ((runic)po).runicID == "Lightning Elemental")
                {
                    playermanager.narrativeStep();
                }
                if (playermanager.tutorialState == 60 + gameManager.statusPrefix && ((abstractKind)playermanager.kindsList["Ocean"]).kindLevel >= 1)
                {
                    playermanager.narrativeStep();
                }
            }
        }
        // During battle, any placement resets stats on every owned runic, not only on po.
        if (gameManager.inBattle)
        {
            foreach (runic rc in playermanager.ownedRunics)
            {
                rc.resetAllStats();
            }
        }
    }

    public virtual bool loseObject(placeableObject po) // basically remove child
    {
        // Only the current occupant is undone; any other object gets true without the cell
        // changing. Subclasses return false to refuse the removal.
        if (po.Equals(placedObject))
        {
            if(isValidGrid)
            {
                po.applyGridEffects(-1);
                playermanager.shiftCurrentPopulation(-1);
            }
            placedObject = null;
        }
        return true;
    }

    public bool isOnGrid(Vector3 pos)
    {
        // Bounds are inclusive half-extents and z is ignored; with gridWidght 3.5, points up to
        // 1.75 from the center in x still count.
        if (Mathf.Abs(pos.x - transform.position.x) > gridWidght / 2f)
            return false;
        if (Mathf.Abs(pos.y - transform.position.y) > girdHeight / 2f)
            return false;
        return true;

    }

    public void editStatsBonus(float[] delta, int magnitude)
    {
        // Loops over the shorter array, so a short delta changes only the first slots, and
        // magnitude -1 undoes an earlier call with 1. For example, delta {0.2} with magnitude 1
        // raises statsBonus[0] from 1 to 1.2, so calcAttackMult(10) returns 12.
        for(int i = 0; i < Mathf.Min(delta.Length, statsBonus.Length); i++)
        {
            statsBonus[i] += delta[i] * magnitude;
        }
    }
    /// <summary>
    /// Each calc method multiplies by one slot: attack 0, armor 1, health 2, range 3, attack speed
    /// 4.
    /// </summary>
    public float calcAttackMult(float attack)
    {
        return attack * statsBonus[0];
    }
    public float calcArmorMult(float armor)
    {
        return armor * statsBonus[1];
    }
    public float calcHealthMult(float health)
    {
        return health * statsBonus[2];
    }
    public float calcRangeMult(float range)
    {
        return range * statsBonus[3];
    }
    public float calcAttackSpeedMult(float atsp)
    {
        return atsp * statsBonus[4];
    }

}
