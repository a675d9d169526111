/*
 * UI tile that shows one game object (skill, runic, equipment, kind, ability, rune or spoil) with
 * an image, an optional title and subtext, and a popup shown on hover. Each setIconInfo overload
 * loads a display prefab from Resources, instantiates it as a child, fills it with that object's
 * name and description, then hides it. On pointer enter the popup is shown and moved by
 * shiftHoveredFrame. On first use that method runs initializeHoveredFrame, which scales the popup
 * to the screen width and, for a kind, fills it with small icons of that kind's runics.
 * OnMouseOver and OnMouseExit give the same show and hide for hovering over a collider.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using UnityEngine.EventSystems;

public class iconManager : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Image icon;
    public TextMeshProUGUI title;
    public TextMeshProUGUI description;
    public TextMeshProUGUI subtext;
    public GameObject hoveredFrame;
    public GameObject targetHoveredFrame;
    /// <summary>
    /// When false, pointer enter shows no popup; the nested runic icons in a kind popup are set
    /// this way.
    /// </summary>
    public bool interactable = true;
    /// <summary>
    /// When false, the popup stays where it was instantiated, at the icon's position.
    /// </summary>
    public bool hoveredFrameNeedsShift = true;
    /// <summary>
    /// Set by initializeHoveredFrame, so the screen scaling and the runic icon list happen only
    /// once per popup.
    /// </summary>
    public bool initialized = false;

    public bool hovered = false;

    /// <summary>
    /// Set only by the abstractKind overload and cleared by the runicData overload;
    /// initializeHoveredFrame adds the runic list only when it is set.
    /// </summary>
    [SerializeField]
    public abstractKind kind;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void enableTitle(skill s)
    {
        title.gameObject.SetActive(true);
        title.text = s.skillName;
    }

    public void setIconInfo(skill s)
    {
        targetHoveredFrame = Resources.Load("UIResources/displays/TextDisplay") as GameObject;
        hoveredFrame = Instantiate(targetHoveredFrame, transform.position, Quaternion.identity);
        // Passing true keeps the popup's world position while making it a child, so it follows the
        // icon.
        hoveredFrame.transform.SetParent(transform, true);
        icon.sprite = s.skillImage;
        hoveredFrame.GetComponent<textDisplay>().updateDisplay(s.skillName, s.skillDescription);
        hoveredFrame.SetActive(false);
        subtext.gameObject.SetActive(false);
    }

    public void setIconInfo(runic r)
    {
        targetHoveredFrame = Resources.Load("UIResources/displays/RunicsDisplay") as GameObject;
        hoveredFrame = Instantiate(targetHoveredFrame, transform.position, Quaternion.identity);
        hoveredFrame.transform.SetParent(transform, true);
        // The sprite comes from the SpriteRenderer on the runic's objectImage.
        icon.sprite = r.objectImage.GetComponent<SpriteRenderer>().sprite;
        hoveredFrame.GetComponent<runicDisplayManager>().updateDisplayByRunic(r);
        hoveredFrame.SetActive(false);
        subtext.gameObject.SetActive(false);
    }
    public void setIconInfo(runicData r)
    {
        // Clearing kind keeps initializeHoveredFrame from listing kind runics in this popup.
        kind = null;
        targetHoveredFrame = Resources.Load("UIResources/displays/RunicsDisplay") as GameObject;
        hoveredFrame = Instantiate(targetHoveredFrame, transform.position, Quaternion.identity);
        hoveredFrame.transform.SetParent(transform, true);
        icon.sprite = r.image;
        hoveredFrame.GetComponent<runicDisplayManager>().updateDisplay(r);
        hoveredFrame.SetActive(false);
        subtext.gameObject.SetActive(false);
    }
    public void setIconInfo(equipmentData e)
    {
        targetHoveredFrame = Resources.Load("UIResources/displays/TextDisplay") as GameObject;
        hoveredFrame = Instantiate(targetHoveredFrame, transform.position, Quaternion.identity);
        hoveredFrame.transform.SetParent(transform, true);
        // Each of x and y is multiplied by 0.066 / 0.12 / 0.9, about 0.611, shrinking the text
        // popup for equipment; z is left as it is.
        hoveredFrame.transform.localScale = new Vector3(hoveredFrame.transform.localScale.x * 0.066f / 0.12f / 0.9f, hoveredFrame.transform.localScale.y * 0.066f / 0.12f / 0.9f, hoveredFrame.transform.localScale.z);
        // Equipment taken from a runic gets its sprite from runicResources, other equipment from
        // equipmentImages, both named by e.id.
        if (e.isFromRunic)
        {
            icon.sprite = Resources.Load("runicResources/" + e.id, typeof(Sprite)) as Sprite;
        }
        else
        {
            icon.sprite = Resources.Load("equipmentImages/" + e.id, typeof(Sprite)) as Sprite;
        }

        // Appends a single 'I' to the skill title.
        hoveredFrame.GetComponent<textDisplay>().updateDisplay(e.getSkillTitle() + 'I', e.getSkillSimpleDescription());
        hoveredFrame.SetActive(false);
        subtext.gameObject.SetActive(false);
    }
    public void setIconInfo(abstractEquipment e)
    {
        targetHoveredFrame = Resources.Load("UIResources/displays/TextDisplay") as GameObject;
        hoveredFrame = Instantiate(targetHoveredFrame, transform.position, Quaternion.identity);
        hoveredFrame.transform.SetParent(transform, true);
        icon.sprite = e.equipmentSprite.sprite;
        // new String('I', e.level) repeats the letter once per level, so level 3 shows "III" and
        // level 0 adds nothing.
        hoveredFrame.GetComponent<textDisplay>().updateDisplay(e.appliedSkill.skillName + new String('I', e.level), e.appliedSkill.skillDescription);
        hoveredFrame.SetActive(false);
        subtext.gameObject.SetActive(false);
    }
    public void setIconInfo(abstractKind k)
    {
        // Called before parseDescription builds the popup text and before the count and threshold
        // title is built.
        k.addBonusToXY();
        this.kind = k;
        targetHoveredFrame = Resources.Load("UIResources/displays/TextDisplay") as GameObject;
        hoveredFrame = Instantiate(targetHoveredFrame, transform.position, Quaternion.identity);
        hoveredFrame.transform.SetParent(transform, true);
        icon.sprite = k.kindImage;
        hoveredFrame.GetComponent<textDisplay>().updateDisplay(k.kindName, k.parseDescription());
        hoveredFrame.SetActive(false);
        title.gameObject.SetActive(true);
        title.text = k.kindName;
        // With a count of 0 the title is the plain name. Otherwise "[count]" and a size-12
        // threshold string follow; the whole title is blue when the kind is activated, and only
        // the threshold is blue when it is not. Example: name Knight, count 3, not activated gives
        // Knight[3] followed by the blue threshold text.
        if(k.getCount() != 0)
        {
            if (k.activated())
            {
                title.text = "<color=#0000ff>" + title.text + "[" + k.getCount().ToString() + "]" + "<size=12>" + k.getKindThresholdString() + "</size></color>";
            }
            else
            {
                title.text = title.text + "[" + k.getCount().ToString() + "]" + "<color=#0000ff><size=12>" + k.getKindThresholdString() + "</size></color>";
            }
        }
        // The kind decides whether the subtext shows, and it may keep the text field to update
        // later.
        subtext.gameObject.SetActive(k.needSubText(subtext));
    }

    public void setIconInfo(abstractAbility a)
    {
        targetHoveredFrame = Resources.Load("UIResources/displays/TextDisplay") as GameObject;
        hoveredFrame = Instantiate(targetHoveredFrame, transform.position, Quaternion.identity);
        hoveredFrame.transform.SetParent(transform, true);
        icon.sprite = a.abilityImage;
        hoveredFrame.GetComponent<textDisplay>().updateDisplay(a.abilityName, a.parseDescription());
        hoveredFrame.SetActive(false);
        title.gameObject.SetActive(true);
        // The title shows the ability's current cooldown followed by " S".
        title.text = utils.floatToStr(a.currentCooldown, true,true,false) + " S";   
        subtext.gameObject.SetActive(false);
    }
    public void setIconInfo(runeData rd)
    {
        targetHoveredFrame = Resources.Load("UIResources/displays/TextDisplay") as GameObject;
        hoveredFrame = Instantiate(targetHoveredFrame, transform.position, Quaternion.identity);
        hoveredFrame.transform.SetParent(transform, true);
        // The name comes from runicsAtlas.spoilsTextAtlas by the rune's spoil ID and the body from
        // parseRuneDescription(20); the subtext is left as it was.
        hoveredFrame.GetComponent<textDisplay>().updateDisplay(((description)runicsAtlas.spoilsTextAtlas[rd.runeSpoilID]).name, rd.parseRuneDescription(20));
        hoveredFrame.SetActive(false);
        icon.sprite = rd.getRuneSprite();
        icon.color = rd.getRuneColor();
    }
    public void setIconInfo(spoilData sd)
    {
        targetHoveredFrame = Resources.Load("UIResources/displays/TextDisplay") as GameObject;
        hoveredFrame = Instantiate(targetHoveredFrame, transform.position, Quaternion.identity);
        hoveredFrame.transform.SetParent(transform, true);
        hoveredFrame.GetComponent<textDisplay>().updateDisplay(sd.spoilDescriptions.name, sd.spoilDescriptions.simple_description);
        hoveredFrame.SetActive(false);
        icon.sprite = sd.getSpoilSprite();
        // Both the sprite and its tint come from the spoil, and the subtext shows the spoil's
        // quantity.
        icon.color = sd.spoilImageColor;
        subtext.gameObject.SetActive(true);
        subtext.text = utils.floatToStr(sd.quantity, true, true, false);
    }

    /// <summary>
    /// Unity calls this every frame the mouse is over the object's collider; the null check covers
    /// tiles that have no popup yet.
    /// </summary>
    public void OnMouseOver()
    {
        hovered = true;
        if(hoveredFrame != null)
        {
            hoveredFrame.SetActive(true);
        }
    }
    public void OnMouseExit()
    {
        hovered = false;
        if(hoveredFrame != null)
        {
            hoveredFrame.SetActive(false);
        }
    }
    /// <summary>
    /// Expects a setIconInfo overload to have created hoveredFrame before the first hover.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        if(interactable)
        {
            hoveredFrame.SetActive(true);

            shiftHoveredFrame();
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Hides the popup even when interactable is false.
        hoveredFrame.SetActive(false);
    }

    public void initializeHoveredFrame()
    {
        // Scales the popup by screen width over 1700: at 1700 pixels wide it stays the same, at
        // 850 pixels it halves.
        hoveredFrame.transform.localScale = new Vector3(hoveredFrame.transform.localScale.x * Screen.width / 1700, hoveredFrame.transform.localScale.y * Screen.width / 1700, hoveredFrame.transform.localScale.z);
        initialized = true;
        if(kind != null)
        {
            GameObject iconPrefab = Resources.Load("UIResources/icon") as GameObject;
            // For a kind tile, every runic of that kind gets a small icon under the popup's
            // "Holder" child.
            List<runicData> kindRunics = runicsAtlas.getAllRunicsOfAKind(kind.kindID);
            GameObject display = hoveredFrame.gameObject.transform.Find("Holder").gameObject;
            foreach(runicData r in kindRunics)
            {
                GameObject runicIcon = Instantiate(iconPrefab, hoveredFrame.transform.position, Quaternion.identity);
                runicIcon.GetComponent<iconManager>().kind = null;
                // Being non-interactable with kind null, each nested icon shows no popup and lists
                // no runics of its own.
                runicIcon.GetComponent<iconManager>().interactable = false;
                runicIcon.transform.SetParent(display.transform);
                // Nested icons are 0.3 times their prefab scale on x and y.
                runicIcon.transform.localScale = new Vector3(runicIcon.transform.localScale.x * 0.3f, runicIcon.transform.localScale.y * 0.3f, runicIcon.transform.localScale.z);
                runicIcon.GetComponent<iconManager>().setIconInfo(r);
                // The title is hidden after setIconInfo, so only the image shows.
                runicIcon.GetComponent<iconManager>().title.gameObject.SetActive(false);
                // Runics listed in the kind's uniqueRunicIDs are tinted blue.
                if(kind.uniqueRunicIDs.Contains(r.runicID))
                {
                    runicIcon.GetComponent<iconManager>().icon.color = Color.blue;
                }
            }
        }
    }

    public void shiftHoveredFrame()
    {
        // The first hover runs the one-time sizing before any position is measured, because the
        // offsets below use the popup's scale.
        if (!initialized)
            initializeHoveredFrame();
        Vector3 mousePos = Input.mousePosition;
        RectTransform hoveredFrameRectTransform = hoveredFrame.transform.GetComponent<RectTransform>();
        RectTransform thisRectTransform = transform.GetComponent<RectTransform>();
        // The popup goes to the side of the icon that faces the screen centre: with the mouse on
        // the right half it goes left, and with the mouse on the upper half it goes below.
        if (hoveredFrameNeedsShift)
        {
            if(mousePos.x > Screen.width / 2)
            {
                // The offset is half the popup's scaled width plus half the icon's scaled width,
                // so their edges meet; a 200-wide popup and a 100-wide icon, both at scale 1, give
                // -150. A duration of 0 with SetUpdate(true) makes the move instant and
                // independent of Time.timeScale.
                hoveredFrame.transform.DOLocalMoveX(-hoveredFrameRectTransform.rect.width * hoveredFrame.transform.localScale.x / 2 - thisRectTransform.rect.width * transform.localScale.x / 2, 0).SetUpdate(true);
            }
            else
            {
                hoveredFrame.transform.DOLocalMoveX(hoveredFrameRectTransform.rect.width * hoveredFrame.transform.localScale.x / 2 + thisRectTransform.rect.width * transform.localScale.x / 2, 0).SetUpdate(true);
            }
            if(mousePos.y > Screen.height / 2)
            {
                hoveredFrame.transform.DOLocalMoveY(-hoveredFrameRectTransform.rect.height * hoveredFrame.transform.localScale.y / 2 - thisRectTransform.rect.height * transform.localScale.y / 2, 0).SetUpdate(true);
            }
            else
            {
                hoveredFrame.transform.DOLocalMoveY(hoveredFrameRectTransform.rect.height * hoveredFrame.transform.localScale.y / 2 + thisRectTransform.rect.height * transform.localScale.y / 2, 0).SetUpdate(true);
            }
        }
    }
}
