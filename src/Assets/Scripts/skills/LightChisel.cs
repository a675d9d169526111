using UnityEngine;

public class LightChisel : skill
{
    
    private void Awake()
    {
        float[] mp = { 50f, 100f, 150f, 200f};
        xAmount = mp;
        minePower = xAmount[level];
        Start();
    }
    private void Update()
    {
        
    }

    public override void setLevel(int level)
    {
        base.setLevel(level);
        minePower = xAmount[level - 1];
    }
    public override void onTakeDown()
    {
        mine();
    }
}
