using UnityEngine;

public class Coins : MonoBehaviour
{
    private static int min = 2;
    private static int max = 10;

    private int Spd;

    void Start()
    {
        // Random.Range with int arguments excludes max, so the speed starts at 2 to 9 and each
        // SpeedUp shifts that range up by one.
        Spd = Random.Range(min, max);

        //把 Aspect Ratio 代入 a
        var a = Camera.main.aspect;
        //把 Orthographic Size 代入 o
        var o = Camera.main.orthographicSize;
        //腳色 X 離開左邊螢幕之前
        //重設初始位置往右移動 1 單位
        var positionX = Random.Range(-a * o + 1, a * o - 1);

        // The visible top edge is y = o, so spawning at o + 3 starts the coin off screen.
        transform.position = new Vector3(positionX, o + 3, 0);
    }

    void Update()
    {
        if (General.IsGameOver())
        {
            return;
        }
        //把 Orthographic Size 代入 o
        var o = Camera.main.orthographicSize;
        // Once it passes the bottom edge at -o, the coin is removed.
        if (transform.position.y < -o)
        {
            Destroy(gameObject);
        }

        transform.Translate(Vector3.down * Spd * Time.deltaTime);
    }

    public static void SpeedUp()
    {
        min = min +1;
        max = max + 1;
    }

    public static void Reset()
    {
        min = 2;
        max = 10;
    }
}
