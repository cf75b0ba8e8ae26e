/*
 * Fits the play area to the camera at scene start by stretching the wall-tagged objects to full
 * screen height, pinning two of them to the screen edges, moving the score label and placing the
 * player beside the left wall. Every frame it adds elapsed time to Timer, and when Timer passes
 * Mark it moves Mark ten seconds on and raises the static speeds of Player, Coins and Spikes.
 * Other scripts read and set the static game-over flag through IsGameOver and NowGameOver. While
 * that flag is set, each Update zeroes Timer and restores all three speeds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class General : MonoBehaviour
{
    private float Timer = 0;
    public int Mark = 5;
    public GameObject Canvas;
    private static GameObject Score;
    private static GameObject[] Walls;
    private static bool GameOver = false;

    void Start()
    {
        //調整遊戲畫面(牆)
        GameOver = false;
        Walls = GameObject.FindGameObjectsWithTag("Wall");
        float CameraSize = Camera.main.orthographicSize;
        float CameraRatio = Camera.main.aspect;
        for (int i = 0; i < Walls.Length; i++)
        {
            Walls[i].transform.localScale = new Vector3(1, CameraSize * 2, 0);
        }
        // Walls[0] becomes the right wall, inset by half a wall width. With size 5 and aspect 1.6,
        // x = 8 - 0.5 = 7.5, and Walls[1] mirrors this at -7.5. Walls[1]'s width equals Walls[0]'s
        // because the loop gave every wall an x scale of 1.
        Walls[0].transform.position = new Vector3(CameraSize * CameraRatio - Walls[1].transform.localScale.x / 2, 0, 0);
        Walls[1].transform.position = new Vector3(-CameraSize * CameraRatio + Walls[1].transform.localScale.x / 2, 0, 0);

        //調整遊戲畫面(修改分數位置)
        float CanvasPositionY = Canvas.transform.position.y;
        float CanvasPositionX = Canvas.transform.position.x;
        // A Score-tagged label wins over a HighScore-tagged one, so a scene with both moves the
        // running score.
        if (GameObject.FindGameObjectWithTag("Score"))
        {
            Score = GameObject.FindGameObjectWithTag("Score");
        }
        else if (GameObject.FindGameObjectWithTag("HighScore"))
        {
            Score = GameObject.FindGameObjectWithTag("HighScore");
        }
        Score.transform.position = new Vector3(CanvasPositionX / 3, CanvasPositionY * 1.75f, 0);

        //調整遊戲畫面(主人物初始位置)
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        // The player starts one wall width right of the left wall's centre. Its y is the bottom
        // edge plus its own height.
        player.transform.position = new Vector3(Walls[1].transform.position.x + Walls[1].transform.localScale.x, -CameraSize + player.transform.localScale.y, 0);

    }
    void Update()
    {
        Timer += Time.deltaTime;
        // With Mark at 5, speed-ups happen at 5, 15, 25 seconds and so on.
        if(Timer > Mark)
        {
            Mark += 10;
            SpeedUp();
        }
        //重置
        if (GameOver)
        {
            // Only Timer is cleared here, and Mark keeps its advanced value.
            Reset();
            Player.Reset();
            Coins.Reset();
            Spikes.Reset();
        }
    }

    public static GameObject ReturnWalls(int i)
    {
        return Walls[i];
    }
    public static GameObject ReturnScore()
    {
        return Score;
    }

    public static void NowGameOver()
    {
        GameOver = true;
    }
    public static bool IsGameOver()
    {
        return GameOver;
    }

    private void SpeedUp() //加速
    {
        Player.SpeedUp();
        Coins.SpeedUp();
        Spikes.SpeedUp();
    }
    public void Reset()
    {
        Timer = 0;
    }
}
