/*
 * Elemental race kind whose vitality is kept in the player manager's elementVitality, and every
 * read and write here goes through that value. setVitality also refreshes the subtext handed over
 * by needSubText, and endOfSecond scales vitality by the manager's decay amount on each call. The
 * current vitality is also reported as the skill boost amount.
 */
using UnityEngine;
using TMPro;

public class Elemental : abstractKind
{
    public float vitality;
    public static int[] vitalityBuffThresholds = new int[] { 60, 200, 750 };
    public float vitalityMax = 50f;
    public float vitalityPowerup = 25f;
    public TextMeshProUGUI subText;

    protected void Awake()
    {
        kindtype = kindType.raceKind;
        kindID = "Elemental";
        threshold = new int[] { 3, 6, 8 };
        xAmount = new float[] { 1f, 2f, 3f, 4f };
        base.Awake();
    }
    public override float getSkillBoostAmount()
    {
        return playermanager.elementVitality;
    }
    public float getVitality()
    {
        return playermanager.elementVitality;
    }
    public void increaseVitality(float amount)
    {
        setVitality(amount + playermanager.elementVitality);
    }
    public void setVitality(float amount)
    {
        playermanager.setElementVitality(amount);
        // subText stays null until needSubText is called, so vitality can change before any text
        // is shown.
        if (subText != null)
        {
            subText.text = utils.floatToStr(playermanager.elementVitality, true, true, false);
        }
    }
    public override bool needSubText(TextMeshProUGUI subText)
    {
        // Keeps the text field so later setVitality calls can update it; returning true asks the
        // icon to show it.
        this.subText = subText;
        this.subText.text = "";
        return true;
    }
    public override void endOfSecond()
    {
        // If the decay amount is 0.9, a vitality of 100 becomes 90 after one call.
        setVitality(playermanager.elementVitality * playermanager.calculateElementVitalityDecayAmount());
    }
}
