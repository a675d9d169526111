using System.Collections;
using UnityEngine;

public class waveManager : MonoBehaviour
{
    // the current wave, from 1
    public static int waveNumber;

    // the enemy prefab
    public Enemy enemy;

    // seconds of rest before each wave that follows on its own
    private float breakTime = 5;

    private int difficulty;

    private gameManager gamemanager;

    private Coroutine running;

    void Awake()
    {
        gamemanager = gameObject.GetComponent<gameManager>();
    }

    // automatic: the generated waves follow one another; otherwise (the tutorial) each wave is started by waveStart
    public void gameStart(int difficulty, bool automatic)
    {
        this.difficulty = difficulty;
        waveNumber = 1;
        if (automatic)
        {
            running = StartCoroutine(wavesInARow());
        }
    }

    public void gameEnd()
    {
        if (running != null)
        {
            StopCoroutine(running);
            running = null;
        }
    }

    // spawns the wave spec lays out, or the generated wave for waveNumber when spec is null
    public void waveStart(waveSpecifier spec)
    {
        running = StartCoroutine(tutorialWave(spec));
    }

    // the tutorial's laid-out waves move it on in gameManager.endOfWave; the generated ones of its last steps
    // move it on here, and once the last one has ended it the waves follow one another
    IEnumerator tutorialWave(waveSpecifier spec)
    {
        yield return wave(spec);
        playerManager player = gamemanager.playermanager;
        if (spec == null && !player.doneTutorial)
        {
            player.narrativeStep();
            if (player.doneTutorial)
            {
                yield return wavesInARow();
            }
        }
    }

    IEnumerator wavesInARow()
    {
        while (true)
        {
            yield return new WaitForSeconds(breakTime);
            yield return wave(null);
        }
    }

    // the wave ends when all of it has spawned and none is left
    IEnumerator wave(waveSpecifier spec)
    {
        if (spec == null)
        {
            spec = generateWave();
        }
        float waited = 0;
        for (int i = 0; i < spec.enemyTypes.Length; i++)
        {
            if (spec.spawnTimes[i] > waited)
            {
                yield return new WaitForSeconds(spec.spawnTimes[i] - waited);
                waited = spec.spawnTimes[i];
            }
            spawn(spec.enemyTypes[i], spec.rows[i], spec.pace, spec.strength);
        }
        while (gamemanager.enemiesList.Count > 0)
        {
            yield return null;
        }
        waveNumber++;
        gamemanager.endOfWave();
    }

    // more and stronger enemies as waves and difficulty rise; every tenth wave ends with the boss (the last type)
    waveSpecifier generateWave()
    {
        int count = Mathf.Min(4 + waveNumber + difficulty, 30);
        bool boss = waveNumber % 10 == 0;
        int size = boss ? count + 1 : count;
        int[] types = new int[size];
        int[] times = new int[size];
        int[] rows = new int[size];
        for (int i = 0; i < size; i++)
        {
            types[i] = Random.Range(0, enemyData.types.Length - 1);
            times[i] = 1 + 2 * i;
            rows[i] = Random.Range(0, 5);
        }
        if (boss)
        {
            types[count] = enemyData.types.Length - 1;
            rows[count] = 2;
        }
        float pace = 4 + difficulty + waveNumber / 10f;
        float strength = (10 + 10 * waveNumber) * (1 + difficulty) / 2f;
        return new waveSpecifier(pace, strength, types, times, rows);
    }

    // an enemy enters at the right edge of the enemy grid, on its row
    void spawn(int type, int row, float pace, float strength)
    {
        baseGrid g = gamemanager.enemyGrids[gamemanager.enemyGrids.GetLength(0) - 1, row];
        Vector3 position = new Vector3(g.transform.position.x + g.gridWidght / 2, g.transform.position.y, -0.3f);
        Enemy e = Instantiate(enemy, position, Quaternion.identity);
        e.initialize(type, row, pace, strength);
    }
}
