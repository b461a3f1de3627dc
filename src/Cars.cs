/*
 * Runs the car showroom, where the player steps through car models, sees each one's price, name
 * and spec bars, buys one with coins saved in PlayerPrefs, or earns coins from a rewarded ad.
 * CurrentCar is the shared cursor: a 1-based number that indexes PlayerCars, Prices and the name
 * list after subtracting one. Every step calls IsCarBought, which decides whether the buy panel or
 * the play button is offered. Play and Back both go through LoadScreen, which hides the cars,
 * waits, then loads the named scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class Cars : MonoBehaviour
{
    public GameObject Loading;

    public GameObject[] PlayerCars;
    public GameObject PlayerCarsParent;

    public GameObject PanelLessCoins;
    public GameObject PanelNotAvailable;
    public GameObject PanelCongrats;
    public GameObject BuyPanel;


    public Image Spec1, Spec2, Spec3, Spec4;

    public Button PlayBtn;
    public Button NextBtn;
    public Button PreviousBtn;

    public Text TotalCoins;
    public Text CarPrice;
    public Text CarName;

    /// <summary>
    /// Indexed in parallel with PlayerCars by CurrentCar - 1, so it needs at least as many entries
    /// as there are car objects.
    /// </summary>
    private string[] PlayerCarsName = { "Viper", "Roamer", "Phantom", "Paladin", "Warrior", "The Hunter", "Twister", "Crusader", "The Guardian" };


    public float LoadingTime = 2f;


    /// <summary>
    /// Overwritten with PlayerCars.Length in Initialize, so the array length is what actually
    /// bounds browsing.
    /// </summary>
    private int TotalCars = Constants.TOTALCARS;
    /// <summary>
    /// Starts at 1 so CurrentCar - 1 is a valid index; for example CurrentCar 3 shows
    /// PlayerCars[2], Prices[2] and the third name.
    /// </summary>
    private int CurrentCar = 1;

    private int totalCoins;

    /// <summary>
    /// Filled by Initialize with Prices[i] = Constants.getPrice(i + 1), matching the 1-based car
    /// numbers.
    /// </summary>
    private int[] Prices;
    void Start()
    {

    }
    void Update()
    {

    }
    /// <summary>
    /// Runs every time the object is enabled, so reopening the showroom starts back at the first
    /// car.
    /// </summary>
    void OnEnable()
    {
        Initialize();
    }
    
    public void BtnClick_Buy()
    {
        int price = Constants.getPrice(CurrentCar);
        totalCoins = PlayerPrefs.GetInt(Constants.COINS, 500);
        // Coins default to 500 when none are saved, and a price equal to the coins is still
        // accepted, since only price > totalCoins is refused.
        if (price > totalCoins)
        {
            PlayerCarsParent.SetActive(false);
            PanelLessCoins.SetActive(true);
        }
        else
        {
            // This BUYCAR flag is what later makes IsCarBought treat the car as owned; for example
            // a price of 300 with 500 coins leaves 200 stored.
            PlayerPrefs.SetInt(Constants.BUYCAR + CurrentCar, 1);
            PlayerPrefs.SetInt(Constants.PLAYERCARID, CurrentCar);
            totalCoins = PlayerPrefs.GetInt(Constants.COINS, 500);
            totalCoins = totalCoins - price;
            PlayerPrefs.SetInt(Constants.COINS, totalCoins);
            TotalCoins.text = totalCoins.ToString();
            BuyPanel.SetActive(false);
            PlayBtn.interactable = true;
        }
    }
    public void BtnClick_Next()
    {
        // With 9 cars and CurrentCar 8, the step goes to 9 and, since 10 > 9, Next is disabled at
        // the last car.
        if (CurrentCar + 1 <= TotalCars)
        {

            PlayerCars[CurrentCar - 1].SetActive(false);
            CurrentCar++;
            PlayerCars[CurrentCar - 1].SetActive(true);
            CarPrice.text = Prices[CurrentCar - 1].ToString();
            CarName.text = this.PlayerCarsName[CurrentCar - 1];

            PreviousBtn.interactable = true;
            if (CurrentCar + 1 > TotalCars)
            {
                NextBtn.interactable = false;
            }
            IsCarBought();
            SetImageFillRate(CurrentCar);
        }
    }
    public void BtnClick_Previous()
    {
        // Mirrors BtnClick_Next: reaching car 1 disables Previous, since 0 < 1.
        if (CurrentCar - 1 >= 1)
        {
            PlayerCars[CurrentCar - 1].SetActive(false);
            CurrentCar--;
            PlayerCars[CurrentCar - 1].SetActive(true);
            CarPrice.text = Prices[CurrentCar - 1].ToString();
            CarName.text = this.PlayerCarsName[CurrentCar - 1];

            NextBtn.interactable = true;
            if (CurrentCar - 1 < 1)
            {
                PreviousBtn.interactable = false;
            }
            IsCarBought();
            SetImageFillRate(CurrentCar);
        }
    }
    public void BtnClick_WatchVideo()
    {
        // Providers are tried in a fixed order and only the first available one is shown; each
        // reports back through RewardCoins.
        if (MyAds.instance.IsAdmobRewardedVideoAvailable())
        {
            MyAds.instance.AdmobRewardedVideoWithCallBack(RewardCoins);
        }
        else if (MyAds.instance.IsUnityRewardedVideoAvailable())
        {
            MyAds.instance.UnityAdsRewardedVideoWithCallBack(RewardCoins);
        }
        else if (MyAds.instance.IsChartboostRewardedAvailable())
        {
            MyAds.instance.ChartboostRewardedVideoWithCallBack(RewardCoins);
        }
        else
        {
            PlayerCarsParent.SetActive(false);
            PanelNotAvailable.SetActive(true);
        }
    }
    void RewardCoins(bool completed)
    {
        if (completed)
        {
            // Reads the saved total rather than the field, so the reward adds to the latest stored
            // coins; an unfinished ad grants nothing.
            totalCoins = PlayerPrefs.GetInt(Constants.COINS, 500) + Constants.REWARDCOINS;
            PlayerPrefs.SetInt(Constants.COINS, totalCoins);
            TotalCoins.text = totalCoins.ToString();
            PlayerCarsParent.SetActive(false);
            PanelCongrats.SetActive(true);
        }
    }
    public void BtnClick_ClosePopups()
    {
        PanelLessCoins.SetActive(false);
        PanelNotAvailable.SetActive(false);
        PanelCongrats.SetActive(false);
        // Brings back the car view that each popup hid when it opened.
        PlayerCarsParent.SetActive(true);
    }
    public void ButtonClick_Play()
    {
        Loading.gameObject.SetActive(true);
        StartCoroutine(LoadScreen("GamePlay"));
    }
    public void ButtonClick_Back()
    {
        PlayerCars[CurrentCar - 1].SetActive(false);
        StartCoroutine(LoadScreen("LevelSelection"));
    }

    private void Initialize()
    {
        TotalCars = PlayerCars.Length;

        PlayerCars[CurrentCar - 1].SetActive(false);
        CurrentCar = PlayerPrefs.GetInt(Constants.PLAYERCARID, 1);
        CurrentCar = 1;
        totalCoins = PlayerPrefs.GetInt(Constants.COINS, 500);
        TotalCoins.text = totalCoins.ToString();

        PlayerCarsParent.SetActive(true);

        Prices = new int[PlayerCars.Length];

        for (int i = 0; i < PlayerCars.Length; i++)
        {
            Prices[i] = Constants.getPrice(i + 1);
        }

        // Shows the first car, after hiding the one browsed to before.
        PlayerCars[0].SetActive(true);
        CarPrice.text = Constants.getPrice(1).ToString();
        CarName.text = this.PlayerCarsName[0];
        PreviousBtn.interactable = false;
        NextBtn.interactable = true;
        IsCarBought();

        SetImageFillRate(CurrentCar);

    }

    private void IsCarBought()
    {
        // A missing key reads as 0, so a car that was never bought shows the buy panel.
        int Buy = PlayerPrefs.GetInt(Constants.BUYCAR + CurrentCar, 0);
        if (Buy == 1)
        {
            BuyPanel.SetActive(false);
            PlayBtn.interactable = true;
            // An owned car also becomes the saved selection, so just browsing onto it changes
            // which car PLAYERCARID names.
            PlayerPrefs.SetInt(Constants.PLAYERCARID, CurrentCar);

        }
        else
        {
            BuyPanel.SetActive(true);
            PlayBtn.interactable = false;
        }

    }

    /// <summary>
    /// index is the 1-based car number; values outside 1 to 7 match no case and leave the bars as
    /// the previous car set them.
    /// </summary>
    private void SetImageFillRate(int index)
    {
        //  Hardcoded values for image fill
        switch (index)
        {
            case 1:
                {
                    Spec1.fillAmount = 0.2f;
                    Spec2.fillAmount = 0.5f;
                    Spec3.fillAmount = 0.3f;
                    Spec4.fillAmount = 0.4f;
                    break;
                }
            case 2:
                {
                    Spec1.fillAmount = 0.3f;
                    Spec2.fillAmount = 0.4f;
                    Spec3.fillAmount = 0.2f;
                    Spec4.fillAmount = 0.7f;
                    break;
                }
            case 3:
                {
                    Spec1.fillAmount = 0.6f;
                    Spec2.fillAmount = 0.6f;
                    Spec3.fillAmount = 0.3f;
                    Spec4.fillAmount = 0.5f;
                    break;
                }
            case 4:
                {
                    Spec1.fillAmount = 0.4f;
                    Spec2.fillAmount = 0.8f;
                    Spec3.fillAmount = 0.5f;
                    Spec4.fillAmount = 0.6f;
                    break;
                }
            case 5:
                {
                    Spec1.fillAmount = 1f;
                    Spec2.fillAmount = 0.9f;
                    Spec3.fillAmount = 0.7f;
                    Spec4.fillAmount = 0.5f;
                    break;
                }
            case 6:
                {
                    Spec1.fillAmount = 0.3f;
                    Spec2.fillAmount = 0.4f;
                    Spec3.fillAmount = 0.2f;
                    Spec4.fillAmount = 0.7f;
                    break;
                }
            case 7:
                {
                    Spec1.fillAmount = 0.6f;
                    Spec2.fillAmount = 0.6f;
                    Spec3.fillAmount = 0.3f;
                    Spec4.fillAmount = 0.5f;
                    break;
                }
        }
    }

    IEnumerator LoadScreen(string SceneName)
    {
        PlayerCarsParent.SetActive(false);
        // WaitForSecondsRealtime counts real seconds, so the delay holds even when Time.timeScale
        // is paused or slowed.
        yield return new WaitForSecondsRealtime(LoadingTime);
        UnityEngine.SceneManagement.SceneManager.LoadScene(SceneName);

    }
}
