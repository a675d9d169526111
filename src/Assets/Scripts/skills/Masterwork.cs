using UnityEngine;

public class Masterwork : skill
{
    private void Awake()
    {
        float[] mp = { 100f, 200f, 300f, 400f };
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
    public override void triggerEndOfWave()
    {
        mine();
    }
}
