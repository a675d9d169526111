using UnityEngine;

// Dragon's ability: the board (backGround) turns golden and, while it is, rewards are raised;
// coroutineHandler.goldenBoardActivation turns it black again after yAmount[0] seconds
public class goldenBoard : abstractAbility
{
    public bool activated;
    public GameObject backGround;
    public float[] yAmount = new float[1];              // [0]: the seconds the current cast lasts
    public float[] seconds = { 10f, 12f, 15f };          // by level, raised by the node's y amount

    private coroutineHandler handler;
    private Coroutine activation;

    protected void Awake()
    {
        abilityID = "Golden Board";
        cooldown = new float[] { 40f, 35f, 30f };
        xAmount = new float[] { 50f, 100f, 150f };    // percent more reward while golden
        base.Awake();
        backGround = GameObject.Find("backGround");
        handler = gamemanager.GetComponent<coroutineHandler>();
    }

    public override void cast()
    {
        // Casting while still golden restarts the timer rather than stacking, so only one
        // activation coroutine runs.
        if (activated)
        {
            handler.StopCoroutine(activation);
        }
        // For example, level 2 with a node y amount of 3 lasts 12 + 3 = 15 seconds.
        yAmount[0] = seconds[skillLevel - 1] + abilityBonusData.yAmount;
        activated = true;
        backGround.GetComponent<Renderer>().material.color = Color.yellow;
        activation = handler.StartCoroutine(handler.goldenBoardActivation(this));
    }

    public override float getRewardMultiplier(float m)
    {
        if (activated)
        {
            // For example, an amount of 100 doubles m: m * (1 + 100 / 100).
            return m * (1 + getAmount() / 100);
        }
        return m;
    }

    public override void onDeactivate()
    {
        base.onDeactivate();
        // The timer is stopped and the board turned black only if it is golden at that moment.
        if (activated)
        {
            handler.StopCoroutine(activation);
            backGround.GetComponent<Renderer>().material.color = Color.black;
            activated = false;
        }
    }
}
