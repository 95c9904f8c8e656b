using UnityEngine;
using UnityEngine.SceneManagement;

public class GameControl : MonoBehaviour
{
    public static GameControl instance;
    // The world picked in the main menu: 0 heaven, 1 ice, 2 hell.
    public static int worldno;

    public bool gameStart;
    public bool gameOver;
    public bool gamePause;
    public int score;

    public GameObject pauseObj;
    public GameObject hb1;
    public GameObject hb2;
    public GameObject hb3;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        gameStart = true;
    }

    public void BirdScored()
    {
        if (gameOver)
        {
            return;
        }
        score++;
    }

    /// <summary>
    /// The run ends; a new highscore is kept and saved with the rest of the data, and the player
    /// goes back to the main menu.
    /// </summary>
    public void BirdDied()
    {
        gameOver = true;
        if (score > InGameData.highscore)
        {
            InGameData.highscore = score;
        }
        InGameData.SaveData();
        SceneManager.LoadScene("MainMenu");
    }

    // The pause button (pauseObj) pauses the run and resumes it.
    public void PauseGame()
    {
        gamePause = !gamePause;
        Time.timeScale = gamePause ? 0f : 1f;
    }
}
