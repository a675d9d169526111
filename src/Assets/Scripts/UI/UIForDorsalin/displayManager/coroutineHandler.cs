using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class coroutineHandler : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Waits yAmount[0] seconds, then blackens the board's background and clears activated. It has
    /// to be started with StartCoroutine.
    /// </summary>
    public IEnumerator goldenBoardActivation(goldenBoard selfboard)
    {
        yield return new WaitForSeconds(selfboard.yAmount[0]);
        selfboard.backGround.GetComponent<Renderer>().material.color = Color.black;
        selfboard.activated = false;
    }
}
