// The abilities' part of the scene (issue 8): the board that the Golden Board ability turns golden, found by name
// ("backGround", a black quad behind the grids, its colour on a MeshRenderer's material). The coroutineHandler that
// ends it sits on the "gameManager" object (built in SceneBuilder.cs).
using UnityEngine;

public partial class SceneBuilder
{
    public GameObject backGroundObject;    // goldenBoard.backGround

    partial void BuildAbilities()
    {
        backGroundObject = Obj("backGround", null, typeof(MeshRenderer));
        backGroundObject.transform.position = new Vector3(0, 0, 1);
        backGroundObject.GetComponent<Renderer>().material.color = Color.black;
    }
}
