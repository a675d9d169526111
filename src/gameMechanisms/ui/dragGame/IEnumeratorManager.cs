/*
 * Scene object whose static instance hosts coroutines for plain classes; instance is null until
 * Start runs.
 */
using UnityEngine;

public class IEnumeratorManager : MonoBehaviour
{
    public static IEnumeratorManager instance;
    private void Start()
    {
        instance = this;
    }
}
