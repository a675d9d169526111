using UnityEngine;

public class waveManager : MonoBehaviour
{
    public static int waveNumber;

    public void gameStart(int difficulty, bool p2) { throw new System.NotImplementedException(); }
    public void gameEnd() { throw new System.NotImplementedException(); }
    public void waveStart(waveSpecifier spec) { throw new System.NotImplementedException(); }
}
