/*
 * Wires MYButton so a click loads the scene named in GoTo, and lets other scripts hide or show
 * this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GoToSceen : MonoBehaviour
{
    public Button MYButton;
    public string GoTo;
    
    void Start()
    {
        MYButton.GetComponent<Button>().onClick.AddListener(TaskOnClick);
    }
    void TaskOnClick()
    {
        SceneManager.LoadScene(GoTo);
    }
    public void TurnOff()
    {
        gameObject.SetActive(false);
    }
    public void TurnOn()
    {
        gameObject.SetActive(true);
    }
}
