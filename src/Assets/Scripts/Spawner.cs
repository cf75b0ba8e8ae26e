/*
 * Creates a copy of Spawn at this position right away, then another each time a random countdown
 * runs out. It stops spawning while the game is over.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public int min = 1, max = 5;
    public GameObject Spawn;
    private float Timer;
    void Start()
    {
        Instantiate(Spawn, transform.position, transform.rotation);
        // The int overload excludes max, so 1 and 5 give 1 to 4 seconds.
        Timer = Random.Range(min, max);
    }

    void Update()
    {
        if (General.IsGameOver())
        {
            return;
        }
        Timer -= Time.deltaTime;

        if (Timer < 0)
        {
            Instantiate(Spawn, transform.position, transform.rotation);
            Timer = Random.Range(min, max);
        }
    }
}
