/*
 * Drives a falling hazard whose speed is chosen at spawn. It removes itself once below the screen.
 * Each spike is 4 to 6 units wide and starts three units above the top edge, near the left or
 * right side. The shared speed range moves up through SpeedUp and returns to 2 to 10 through
 * Reset.
 */
using UnityEngine;

public class Spikes : MonoBehaviour
{
    private static int min = 2;
    private static int max = 10;

    private int Spd;

    void Start()
    {
        // The int overload excludes max, so speeds start at 2 to 9.
        Spd = Random.Range(min, max);

        //把 Aspect Ratio 代入 a
        var a = Camera.main.aspect;
        //把 Orthographic Size 代入 o
        var o = Camera.main.orthographicSize;
        // AorB is 0 to 3: values 2 and 3 choose the left side, 0 and 1 the right, an even split.
        int AorB =Random.Range(0,4);
        int Length = Random.Range(4, 7);
        transform.localScale = new Vector3(1, 1, 1);
        if (AorB > 1)
        {
            // With aspect 1.6 and size 5, x = -8 + 1.6 = -6.4 and y = 8.
            transform.position = new Vector3(-a * o + a, o + 3, 0);
            transform.localScale = new Vector3(Length, 1, 1);
        }
        else
        {
            transform.position = new Vector3(a * o - a, o + 3, 0);
            transform.localScale = new Vector3(Length, 1, 1);
        }
    }

    void Update()
    {
        if (General.IsGameOver())
        {
            return;
        }
        //把 Orthographic Size 代入 o
        var o = Camera.main.orthographicSize;
        // The spike is removed once its centre passes the bottom edge, and it still moves once
        // more in that frame.
        if (transform.position.y < -o)
        {
            Destroy(gameObject);
        }

        transform.Translate(Vector3.down * Spd * Time.deltaTime);
    }
    public static void SpeedUp()
    {
        min = min + 1;
        max = max + 1;
    }

    public static void Reset()
    {
        min = 2;
        max = 10;
    }
}
