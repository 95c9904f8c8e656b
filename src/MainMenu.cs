/*
 * Drives the main menu. It wires the audio setting buttons to an AudioManager, switches panels
 * with matching music, unlocks world buttons by highscore and loads the game scene. Every frame,
 * Update syncs the toggle sprites to AudioManager's static bgmoff and sfxoff flags and restyles
 * the unlocked world buttons. LoadGame repeats the highscore gates, so a locked world cannot be
 * entered even if its button is clicked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class MainMenu : MonoBehaviour
{
    public Texture2D maskTexture;
    public GameObject[] Panels;
    public GameObject loading;
    public Image[] SettingToggle;
    public Sprite[] Toggles;
    public AudioManager am;
    public Button icebut, hellbut;

    // Start is called before the first frame update
    void Start()
    {
        // Looked up by name; if no "Audio" object exists, am keeps its inspector value and the
        // toggles keep their existing listeners.
        if (GameObject.Find("Audio"))
        {
            am = GameObject.Find("Audio").GetComponent<AudioManager>();
            // Removing listeners first prevents duplicate handlers stacking on these buttons.
            SettingToggle[0].GetComponent<Button>().onClick.RemoveAllListeners();
            SettingToggle[0].GetComponent<Button>().onClick.AddListener(() => {
                am.TogBGM();
            });
            SettingToggle[1].GetComponent<Button>().onClick.RemoveAllListeners();
            SettingToggle[1].GetComponent<Button>().onClick.AddListener(() => {
                am.TogSFX();
            });
            SettingToggle[2].GetComponent<Button>().onClick.RemoveAllListeners();
            SettingToggle[2].GetComponent<Button>().onClick.AddListener(() => {
                am.TogBoth();
            });
            am.SetBGM(0);
        }

    }

    // Update is called once per frame
    void Update()
    {
        SoundSetting();
        // The thresholds 100 and 200 mirror those in LoadGame, so changing one requires changing
        // the other.
        if(InGameData.highscore >= 100)
        {
            icebut.GetComponent<Image>().color = Color.white;
            icebut.GetComponentInChildren<Text>().text = string.Empty;
        }
        if (InGameData.highscore >= 200)
        {
            hellbut.GetComponent<Image>().color = Color.white;
            hellbut.GetComponentInChildren<Text>().text = string.Empty;
        }
    }

    public void OpenPanel(int panel)
    {

        // Returning from panel 1 to panel 0 restores menu music; opening panel 1 switches to track
        // 4.
        if (Panels[1].activeSelf && panel == 0) {
            am.SetBGM(0);
        }
        if (panel == 1)
        {
            am.SetBGM(4);
        }
        // Hides every panel, then shows the requested one, leaving just that panel active.
        for (int i = 0; i < Panels.Length; i++)
        {
            Panels[i].SetActive(false);
        }
        Panels[panel].SetActive(true);
        am.PlayUIEffect("click");
    }
    public void LoadGame(int world)
    {

        if(world == 1 && InGameData.highscore < 100)
        {
            return;
        }
        if(world == 2 && InGameData.highscore < 200)
        {
            return;
        }
        // The static worldno carries the chosen world into scene "1".
        GameControl.worldno = world;
        SceneManager.LoadScene("1");
    }

    /// <summary>
    /// Toggles[0] and [1] are the on and off sprites for the single buttons 0 and 1; Toggles[2] and
    /// [3] are the on and off sprites for the combined button 2.
    /// </summary>
    private void SoundSetting()
    {
        if (AudioManager.bgmoff)
        {
            if (SettingToggle[0].sprite != Toggles[1])
            {
                SettingToggle[0].sprite = Toggles[1];
            }
            if (SettingToggle[2].sprite != Toggles[3])
            {
                SettingToggle[2].sprite = Toggles[3];
            }
        }
        else
        {
            if (SettingToggle[0].sprite != Toggles[0])
            {
                SettingToggle[0].sprite = Toggles[0];
            }
            if (SettingToggle[2].sprite != Toggles[2])
            {
                SettingToggle[2].sprite = Toggles[2];
            }
        }
        // The combined toggle shows off when either sound is off; it returns to on only when both
        // are on, which the bgmoff check in the else branch enforces.
        if (AudioManager.sfxoff)
        {
            if (SettingToggle[1].sprite != Toggles[1])
            {
                SettingToggle[1].sprite = Toggles[1];
            }
            if (SettingToggle[2].sprite != Toggles[3])
            {
                SettingToggle[2].sprite = Toggles[3];
            }
        }
        else
        {
            if (SettingToggle[1].sprite != Toggles[0])
            {
                SettingToggle[1].sprite = Toggles[0];
            }
            if (!AudioManager.bgmoff && SettingToggle[2].sprite != Toggles[2])
            {
                SettingToggle[2].sprite = Toggles[2];
            }
        }
    }
}
