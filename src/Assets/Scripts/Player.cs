/*
 * Moves the player between the two walls that General exposes. A Fire1 press flips direction, and
 * it counts only while the player rests against a wall. The player then rolls across, moving and
 * spinning each frame until its edge reaches the other wall, where it is set upright beside that
 * wall. Touching a coin destroys it and adds a point to the score label. Touching a spike sets the
 * game-over flag. Speed is static and shared by every Player, raised by General's timer and
 * restored by Reset.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour
{
    private static int Spd = 10;
    private bool GoRight;
    private bool CanMove;

    void Start()
    {
        GoRight = false;
        CanMove = false;
    }

    void Update()
    {
        //把 Orthographic Size 代入 o
        var o = Camera.main.orthographicSize;
        if (General.IsGameOver())
        {
            return;
        }
        //如果電腦輸入空白鍵
        if (Input.GetButtonDown("Fire1") && CanMove)
            GoRight = !GoRight;

        //如果 GoRight 是 true
        if (GoRight)
        {
            //如果腳色右邊座標比螢幕右牆左邊座標小
            if (transform.position.x  + transform.localScale.x / 2 < General.ReturnWalls(0).transform.position.x - General.ReturnWalls(0).transform.localScale.x/2)
            {
                // CanMove stays false during the roll, so presses mid-crossing are ignored.
                CanMove = false;
                transform.Translate(Spd * Time.deltaTime, 0, 0);
                // The spin is Spd*2 degrees per frame and is not scaled by deltaTime. At the
                // starting Spd of 10 that is 20 degrees each frame.
                transform.Rotate(0, 0, Spd*2);
            }
            else
            {
                CanMove = true;
                transform.rotation = Quaternion.Euler(0, 0, 0);
                // Snaps one full wall width inside the right wall's centre, resting at the bottom
                // edge plus its own height.
                transform.position = new Vector3(General.ReturnWalls(0).transform.position.x - General.ReturnWalls(0).transform.localScale.x, -o + transform.localScale.y, 0);
            }
        }
        //如果 GoRight 是 false
        if (!GoRight)
        {
            //如果腳色左邊座標比螢幕左牆左邊座標大
            if (transform.position.x - transform.localScale.x / 2 > General.ReturnWalls(1).transform.position.x + General.ReturnWalls(1).transform.localScale.x/2)
            {
                CanMove = false;
                transform.Translate(-Spd * Time.deltaTime, 0, 0);
                transform.Rotate(0, 0, -Spd*2);
            }
            else
            {
                CanMove = true;
                transform.rotation = Quaternion.Euler(0, 0, 0);
                transform.position = new Vector3(General.ReturnWalls(1).transform.position.x + General.ReturnWalls(1).transform.localScale.x, -o + transform.localScale.y, 0);
            }
        }

    }

    void OnTriggerEnter(Collider other)
    {
        //碰撞
        if (other.gameObject.tag == "Coins")
        {
            Destroy(other.gameObject);
            // The point goes to the ScoreText on the label that General found at start.
            General.ReturnScore().GetComponent<ScoreText>().Add();
        }
        else
        if (other.gameObject.tag == "Spikes")
        {
            General.NowGameOver();
        }
    }
    public static void SpeedUp()
    {
        // Speed runs 10, 12, 14 and so on, one step per timer mark.
        Spd = Spd + 2;       
        print("Player Speed:"+Spd);
    }
    public static void Reset()
    {
        Spd = 10;
    }
}
