/*
 * Draws a fill-bar health display in which values above 1 appear as stacked layers of color, and
 * can rebuild a row of power indicator images below it.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class healthBarManager : MonoBehaviour
{
    public Image healthBar;
    public Image healthBarBG;
    public Color healthBarBaseColor;
    public Color BGBaseColor;
    private Color[] colorStacks = new Color[] { Color.green, new Color32(255,0,211,128), new Color32(0,255,14,128), Color.yellow, new Color(1f, 0.49803922f, 0f, 128f / 255f) };
    public GameObject powersIndicator;
    public GameObject powersIndicateImage;
    public List<GameObject> allPowerIndicateImages = new List<GameObject>();
    private void Awake()
    {
        healthBarBaseColor = healthBar.color;
        BGBaseColor = healthBarBG.color;
        // Slot 0 becomes the bar's inspector color, so a single full layer over the base uses that
        // color as its background.
        colorStacks[0] = healthBarBaseColor;
    }
    // Update is called once per frame
    void Update()
    {

    }
    public void setHealthBar(float percentage)
    {
        if (percentage <= 1)
        {
            healthBar.fillAmount = percentage;
            healthBar.color = healthBarBaseColor;
            healthBarBG.color = BGBaseColor;
        }
        else
        {
            // Above 1, the fill shows the fractional part and the integer part picks the colors:
            // 2.3 fills 30% in colorStacks[2] over colorStacks[1]. An exact 2.0 shows a full bar
            // in colorStacks[1] over colorStacks[0] rather than an empty one.
            healthBar.fillAmount = percentage % 1.0f;
            if (percentage % 1.0f == 0)
            {
                healthBar.fillAmount = 1f;
                percentage--;
            }
            int index = (int)percentage;
            // Capped at 4, the last slot, so values above 4 show colorStacks[4] over
            // colorStacks[3].
            if (index > 4)
                index = 4;
            healthBarBG.color = colorStacks[index -1];
            healthBar.color = colorStacks[index];


        }
    }
    public void setHealthBar(float percentage, ArrayList powers, bool showStacks = false)
    {
        setHealthBar(percentage);
        // Old indicators are destroyed and the list emptied before rebuilding, so each call shows
        // exactly the given powers.
        foreach (GameObject go in allPowerIndicateImages)
        {
            Destroy(go.gameObject);
        }
        allPowerIndicateImages.Clear();

        foreach (power p in powers)
        {
            GameObject go = Instantiate(powersIndicateImage, powersIndicator.transform);
            allPowerIndicateImages.Add(go);
            go.GetComponent<Image>().sprite = p.powerSprite;
            go.GetComponent<Image>().color = p.getPowerIndicatorColor();
            // Each indicator prefab needs a child named stacks that carries a TextMeshProUGUI.
            var stackobject =go.transform.Find("stacks").gameObject;
            if (showStacks)
            {
                stackobject.SetActive(true);
                stackobject.GetComponent<TextMeshProUGUI>().text = utils.floatToStr(p.stacks, true, true, false);
            }    
            else
                stackobject.SetActive(false);
        }
    }

    public void setBarColor(Color color)
    {
        healthBar.color = color;
        // Also changes the color that later calls with values up to 1 restore; colorStacks[0]
        // keeps the color captured in Awake.
        healthBarBaseColor = color;
    }
}
