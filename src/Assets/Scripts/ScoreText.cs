/*
 * Drives a Text label that shows the running score, or the saved high score when the scene has a
 * HighScore-tagged object. Add increments the score and saves it to PlayerPrefs when it beats the
 * stored best. In scenes with a GameOver-tagged sprite, that sprite and the button start hidden
 * and appear once General reports game over. The saved high score is deleted when the application
 * quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScoreText : MonoBehaviour
{
    private string SText;
    private int Score;
    private GameObject GOText;
    private bool CanGO;
    public Button MYButton;

    void Start()
    {
        // This fixes the label prefix once, and Update keeps only the text before the colon.
        if (GameObject.FindGameObjectWithTag("HighScore")) 
            SText = "High Score:0";
        else
            SText = "Score:0";
        GetComponent<Text>().text = SText;
        if (GameObject.FindGameObjectWithTag("GameOver"))
        {
            CanGO = true;
            GOText = GameObject.FindGameObjectWithTag("GameOver");
            GOText.transform.position = new Vector3(0, 0, 0);
            GOText.GetComponent<SpriteRenderer>().enabled = false;
            MYButton.GetComponent<GoToSceen>().TurnOff();
        }
    }

    void Update()
    {
        Text s = GetComponent<Text>();
        // "Score:0" splits into "Score" and "0". The second part is replaced by the live value
        // each frame.
        string[] StringSP = SText.Split(':');
        if (GameObject.FindGameObjectWithTag("HighScore"))
            StringSP[1] = "" + PlayerPrefs.GetInt("HighScore");
        else
            StringSP[1] = "" + Score;
        s.text = StringSP[0] + ":" + StringSP[1];

        if (CanGO)
        {

            var spriteRenderer = GOText.GetComponent<SpriteRenderer>();
            if (General.IsGameOver())
            {
                spriteRenderer.enabled = true;
                MYButton.GetComponent<GoToSceen>().TurnOn();
            }           
        }
    }
    
    public void Add()
    {
        Score = Score + 1;
        HighScore();
    }
    /// <summary>
    /// With 3 stored and Score at 4, the stored value becomes 4. A missing key counts as 0.
    /// </summary>
    private void HighScore()
    {
        // 0為歷史最高分的預設值，關閉遊戲後分數會清空。
        if (Score > PlayerPrefs.GetInt("HighScore", 0))
            PlayerPrefs.SetInt("HighScore", Score);
    }
    private void OnApplicationQuit()
    {
        PlayerPrefs.DeleteKey("HighScore");
    }
}
