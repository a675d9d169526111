using TMPro;
using UnityEngine;

public class battleFront : MonoBehaviour
{
    public gameManager gm;
    public float defence;
    public int position = 4;  // the front line is always 4
    
    public TextMeshProUGUI defenceText;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    
    /// <summary>
    /// Reactivate first, because setDefence hides the front whenever defence reaches zero. An empty
    /// front can then be recharged.
    /// </summary>
    public void rechargeDefence(float amount)
    {
        gameObject.SetActive(true);
        amount = calculateRechargeAmount(amount);
        print("setdefence: " + defence.ToString() + " " + amount.ToString());
        setDefence(defence + amount);
        
    }
    
    /// <summary>
    /// Returns amount scaled down by current defence, so higher defence gains less per recharge.
    /// Example: f = 10, d = 20 gives 10 / (1 + ln 2), about 5.9.
    /// </summary>
    public float calculateRechargeAmount(float amount)
    {
        // the adjusted defence would increase slower than the original amount
        
        
        //adjusted = f/(1+ln(1+d/(2f)))

        if (defence <= 0)
        {
            print(amount);
            return amount;
        }
        
        print((amount) / (1+Mathf.Log(1+((defence)/(amount*2)))));
        return ((amount) / (1+Mathf.Log(1+((defence)/(amount*2)))));
        
    }
    
    public void setDefence(float amount)
    {
        // Negative results clamp to zero. Dropping to zero hides the front.
        if (amount < 0)
            defence = 0;
        else
            defence = amount;
        
        defenceText.text = utils.floatToStr(defence);
        
        if (defence <= 0)
            gameObject.SetActive(false);
        
    }
    
    public void getAttacked(float amount, int rowAt)
    {
        setDefence(defence - amount);
    }
    
    public bool getEffectivity()
    {
        if (defence <= 0)
            return false;
        
        return true;
    }
    
    
}
