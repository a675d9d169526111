/*
 * Backpack entry for a rune that links the rune data back to itself, draws its icon and toggles
 * the rune's selection in the uiManager when the right mouse button is released over it. Hover
 * state comes from pointer enter and exit events and is checked each frame in Update.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

public class runeItem : spoilItem, IPointerEnterHandler, IPointerExitHandler
{
    public runeData runeData;
    public Sprite runeItemImage;
    public uiManager ui;

    /// <summary>
    /// Local mirror of whether uiManager holds this rune as selected; only selectOrUnselect changes
    /// it.
    /// </summary>
    public bool selected;
    public bool hovered;
    // Start is called before the first frame update
    void Start()
    {
        if(ui == null)
        {
            // Looked up on the object named gameManager when it is not assigned in the inspector.
            ui = GameObject.Find("gameManager").GetComponent<uiManager>();
        }
    }   

    // Update is called once per frame
    void Update()
    {
        // GetMouseButtonUp(1) is true only on the frame the right button is released, so one click
        // toggles once.
        if(Input.GetMouseButtonUp(1) && hovered)
        {
            selectOrUnselect();
        }   
    }
    public void collect()
    {
    }
    public Sprite getSpoilSprite()
    {
        return runeData.getRuneSprite();
    }
    public override void setItem(runeData data)
    {
        runeData = data;
        // The back-reference lets the rune data reach the item that shows it.
        runeData.ownerItem = this;
        resetItemInfo();
    }
    public override void resetItemInfo()
    {
        holder.generateIcon(runeData);
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        hovered = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        hovered = false;
    }

    public void selectOrUnselect()
    {
        // Flips the flag and sends uiManager the matching select or unselect call, so the two stay
        // in step.
        if(selected)
        {
            selected = false;
            ui.unselectRuneData(runeData);
        }
        else
        {
            selected = true;
            ui.selectRuneData(runeData);
        }
    }
}
