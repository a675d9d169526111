/*
 * Shows a narrative text panel, hides it on a left mouse release once a delay has passed, then
 * tells the player to advance its narrative. updateText opens the panel and starts the delay
 * coroutine that allows dismissal again; setFalse closes the panel and calls player.narrativeStep.
 */
using System.Collections;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class narratorManager : MonoBehaviour
{
    public TextMeshProUGUI narrativeText;
    public playerManager player;
    public bool canSetFalse = false;

    public Image continueImage;
    public Sprite mouse;
    public Sprite wait;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonUp(0) && canSetFalse)
        {
            setFalse();
        }
    }

    public void setFalse()
    {
        this.gameObject.SetActive(false);
        player.narrativeStep();
    }

    /// <summary>
    /// canClick only picks the continue sprite; when the panel can be dismissed is set by waitTime
    /// alone.
    /// </summary>
    public void updateText(string text, float waitTime = 2, bool canClick = true)
    {
        if (text != "")
        {
            this.gameObject.SetActive(true);
            canSetFalse = false;
            narrativeText.text = text;
            StartCoroutine(allowSetFalseAfter(waitTime));
        }
        else
        {
            this.gameObject.SetActive(false);
        }

        if (canClick)
        {
            continueImage.sprite = mouse;
        }
        else
        {
            continueImage.sprite = wait;
        }
    }


    IEnumerator allowSetFalseAfter(float waitTime)
    {
        // A waitTime of -1 leaves canSetFalse false, so only a direct setFalse call closes the
        // panel.
        if (waitTime!=-1)
        {
            yield return new WaitForSeconds(waitTime);
            canSetFalse = true;
        }
    }
}
