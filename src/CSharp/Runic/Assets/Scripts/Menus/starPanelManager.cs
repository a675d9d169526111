/*
 * Shows a rating by giving the first N star images the full sprite and the rest the empty one.
 */
using UnityEngine;
using UnityEngine.UI;

public class starPanelManager : MonoBehaviour
{
    public Image[] stars;
    public Sprite emptyStar, fullStar;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The amount is clamped to 0..stars.Length. With 5 stars, 3 fills the first three, 7 fills all
    /// five, and -2 leaves all empty.
    /// </summary>
    public void updateStars(int amount)
    {
        int actualAmount = 0;
        if (amount < 0)
        {
            actualAmount = 0;
        }
        else if (amount > stars.Length)
        {
            actualAmount = stars.Length;
        }
        else
        {
            actualAmount = amount;
        }

        for (int i = 0; i < stars.Length; i++)
        {
            if (i < actualAmount)
            {
                stars[i].sprite = fullStar;
            }
            else
            {
                stars[i].sprite = emptyStar;
            }
        }
    }
}
