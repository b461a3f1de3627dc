/*
 * Drives the level-selection screen: it shows the saved coin total, enables the level buttons up
 * to the saved unlock limit and disables the rest. Choosing a level saves it as LEVELID and, after
 * a realtime delay behind the loading overlay, opens car selection; Play goes there keeping the
 * current LEVELID, and Back returns to the main menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Levels : MonoBehaviour {
    public GameObject Loading;
    public Button[] LevelButton;
    public Text TotalCoins;
    private int UnLockedLevelID;

    public float LoadingTime = 1;
    public int LevelID = 1;

    // Use this for initialization
    void Start() {
        TotalCoins.text = PlayerPrefs.GetInt(Constants.COINS, 500).ToString();

        UnLockedLevelID = PlayerPrefs.GetInt(Constants.UNLOCKEDLEVELID, 1);
        LevelID = UnLockedLevelID;
        print("CURRENTLEVEL, MAXUNLOCKEDLEVEL " + PlayerPrefs.GetInt(Constants.LEVELID, 1) + ", " + UnLockedLevelID);

        UnlockLevels(UnLockedLevelID, LevelButton);
    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// The argument is the 1-based level number that GamePlay later uses to pick the level object.
    /// </summary>
    public void ButtonClick_SelectLevel(int LevelID) {
        PlayerPrefs.SetInt(Constants.LEVELID, LevelID);
        StartCoroutine(LoadNextScreen());
    }

    public void ButtonClick_Play() {
        StartCoroutine(LoadNextScreen());
    }

    public void ButtonClick_Back() {
        StartCoroutine(LoadNextScreen("MainMenu"));
    }

    /// <summary>
    /// The limit counts buttons from the start: with limit 3 and ten buttons, indices 0 to 2 become
    /// interactable and 3 to 9 do not. The limit must not exceed LevelButton.Length, or the first
    /// loop indexes past the array.
    /// </summary>
    private void UnlockLevels(int UnLockedLevelID, Button[] LevelButton) {
        int i = 0;
        for (i = 0; i < UnLockedLevelID; i++) {
            LevelButton[i].interactable = true;
        }
        // This continues from where the first loop stopped, so every button past the limit gets
        // disabled.
        for (; i < LevelButton.Length; i++) {
            LevelButton[i].interactable = false;
        }


    }


    /// <summary>
    /// Without an argument the target is "CarSelection"; only Back passes another scene name.
    /// </summary>
    private IEnumerator LoadNextScreen(string SceneName = "CarSelection") {
        Loading.gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(LoadingTime);
        SceneManager.LoadScene(SceneName);
    }
}
