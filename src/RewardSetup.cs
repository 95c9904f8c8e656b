/*
 * Runs a seven-step daily reward cycle. The step index is stored under "HourRewards" and the next
 * claim time under "RewardHour" as a DateTime binary string. Awake loads the step, and
 * SetHourlyReward shows either the claimable reward name or a countdown. Update repaints the gift
 * overlays, and while countTimer is set, RewardTimeToUI refreshes the countdown and reopens
 * claiming when it ends. ClaimReward grants the current step through GiveReward, which saves via
 * InGameData, then sets the next claim 24 hours ahead and advances the step, wrapping after 6.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

using System;
public class RewardSetup : MonoBehaviour
{
    public Text RewardInfo;
    public Text MainReward;
    public Text[] RewDays;
    /// <summary>
    /// day is the current step, 0 to 6, and indexes the gift arrays and the reward table.
    /// </summary>
    int n, day;

    public int hours;
    public bool canClaim;
    public bool countTimer;
    public DateTime LastDate;
    public DateTime CurDate;
    public DateTime RewardTime;
    /// <summary>
    /// Binary DateTime of the next claim, kept so the countdown can be rebuilt every frame.
    /// </summary>
    private long tempTime;
    public Image[] giftOverImgs;
    public Button[] giftButtons;
    public Sprite[] overlays;
    public Text rewardText;
    private AudioSource ad;
    void Awake()
    {
        day = PlayerPrefs.GetInt("HourRewards");

        SetHourlyReward();

        ad = GetComponent<AudioSource>();
    }

    void Update()
    {
        // For day > 0, earlier steps get overlays[2], the current one overlays[1] and later ones
        // overlays[0]; every other button is disabled. giftOverImgs needs an entry for each step.
        if (day > 0)
        {
            for (int i = 0; i < giftOverImgs.Length; i++)
            {
                giftOverImgs[i].sprite = overlays[0];
                if(i != day)
                {
                    giftButtons[i].enabled = false;
                }
            }

            //reach prev 
            for (int i = 0; i < day; i++)
            {
                giftOverImgs[i].sprite = overlays[2];
                
            }
            //current
            giftOverImgs[day].sprite = overlays[1];
            giftOverImgs[day].enabled = true;
        }
        else
        {
            for (int i = 0; i < giftOverImgs.Length; i++)
            {
                giftOverImgs[i].sprite = overlays[0];
                
            }
            giftOverImgs[0].sprite = overlays[1];

        }
        RewardTimeToUI();
    }

    void SetHourlyReward()
    {
        Debug.Log(PlayerPrefs.GetInt("HourRewards").ToString());

        // Step 0 with no stored time means nothing has been claimed yet, so claiming opens at
        // once.
        if (day == 0 && PlayerPrefs.GetString("RewardHour") == string.Empty)
        {
            RewardInfo.text = "Today you will get " + GetRewardInfo();
            MainReward.text = "Today you will get " + GetRewardInfo();
            canClaim = true;
        }
        else
        {
            DateTime now = System.DateTime.Now.ToLocalTime();
            Debug.Log("RH" + PlayerPrefs.GetString("RewardHour"));
            // Assumes RewardHour holds a value written by ClaimReward.
            tempTime = System.Convert.ToInt64(PlayerPrefs.GetString("RewardHour"));
            RewardTime = DateTime.FromBinary(tempTime);

            // Positive while the next claim is in the future, negative once it has passed.
            TimeSpan timeInterval = RewardTime.Subtract(now);
            
            Debug.Log(timeInterval.Hours + ":" + timeInterval.Minutes + ":" + timeInterval.Seconds);

            // Example: a claim time 30 hours past gives TotalHours -30, with Minutes and Seconds
            // at zero or below, so the streak resets to step 0.
            if (timeInterval.TotalHours <= -24 &&  timeInterval.Minutes <= 0 &&timeInterval.Seconds <= 0)
            {

                PlayerPrefs.SetInt("HourRewards", 0);
                day = 0;
            }

            // All components of a negative span are zero or negative, so any claim time that has
            // passed opens claiming.
            if (timeInterval.Hours <= 0 && timeInterval.Minutes <= 0 && timeInterval.Seconds <= 0)
            {
                RewardInfo.text = "Today you will get " + GetRewardInfo();
                MainReward.text = "Today you will get " + GetRewardInfo();
                
                canClaim = true;
            }
            else
            {
                // Shows the countdown unpadded, for example 5:3:9.
                RewardInfo.text = timeInterval.Hours+":"+timeInterval.Minutes + ":" + timeInterval.Seconds;
                MainReward.text = timeInterval.Hours + ":" + timeInterval.Minutes + ":" + timeInterval.Seconds;
                countTimer = true;
            }
            Debug.Log("sd");
        }
    }

    void RewardTimeToUI()
    {
        if (countTimer)
        {
            DateTime now = System.DateTime.Now.ToLocalTime();
            RewardTime = DateTime.FromBinary(tempTime);
            TimeSpan timeInterval = RewardTime.Subtract(now);
            // The same expiry test as in SetHourlyReward, rerun every frame while counting.
            if (timeInterval.Hours <= 0 && timeInterval.Minutes <= 0 && timeInterval.Seconds <= 0)
            {
                giftOverImgs[day].sprite = overlays[1];
                RewardInfo.text = "Today you will get " + GetRewardInfo();
                MainReward.text = "Today you will get " + GetRewardInfo();
                
                canClaim = true;
                countTimer = false;
            }
            else
            {
                RewardInfo.text = timeInterval.Hours + ":" + timeInterval.Minutes + ":" + timeInterval.Seconds;
                MainReward.text = timeInterval.Hours + ":" + timeInterval.Minutes + ":" + timeInterval.Seconds;
                canClaim = false;
            }

        }
    }

    /// <summary>
    /// Reward names must stay aligned with the amounts in GiveReward; a step outside 0 to 6 yields
    /// an empty string.
    /// </summary>
    string GetRewardInfo()
    {
        string rewardInfo = string.Empty;
        if (day == 0)
        {
            rewardInfo = "50 Cookies";
        }
        else if (day==1)
        {
            rewardInfo = "Thunderbolt";
        }
        else if (day==2)
        {
            rewardInfo = "75 Cookies";
        }
        else if (day==3)
        {
            rewardInfo = "Magnet";
        }
        else if (day == 4)
        {
            rewardInfo = "90 Cookies";
        }
        else if (day == 5)
        {
            rewardInfo = "Shield";
        }
        else if (day == 6)
        {
            rewardInfo = "25 Crystals";
        }


        return rewardInfo;
    }
    public void ClaimReward()
    {
        print(day);
        print("in side claim");
        // Step 0 moves to 1 directly; later steps increment and wrap, so claiming at step 6 stores
        // 0.
        if(day == 0)
        {
            if (canClaim)
            {
                GiveReward();
                RewardTime = System.DateTime.Now.AddHours(24);
                PlayerPrefs.SetString("RewardHour", RewardTime.ToBinary().ToString());
                PlayerPrefs.SetInt("HourRewards", 1);
                day = PlayerPrefs.GetInt("HourRewards");
                Debug.Log(PlayerPrefs.GetInt("HourRewards").ToString());
                ad.Play();
            }
        }else if(day>0 && canClaim)
        {
            GiveReward();
            RewardTime = System.DateTime.Now.AddHours(24);
            PlayerPrefs.SetString("RewardHour", RewardTime.ToBinary().ToString());
            day += 1;
            if (day > 6)
            {
                day = 0;
            }
            PlayerPrefs.SetInt("HourRewards", day);
            day = PlayerPrefs.GetInt("HourRewards");
            Debug.Log(PlayerPrefs.GetInt("HourRewards").ToString());
            ad.Play();
        }
        // Reloads the stored claim time into tempTime so RewardTimeToUI counts down to the new
        // value.
        tempTime = System.Convert.ToInt64(PlayerPrefs.GetString("RewardHour"));
        
    }
    /// <summary>
    /// Grants by current step; power1, power2 and power3 each gain one on steps 1, 3 and 5.
    /// </summary>
    void GiveReward()
    {
        if (day == 0)
        {
            InGameData.cookies += 50;
        }
        else if (day == 1)
        {
            InGameData.power1 +=1;
        }
        else if (day == 2)
        {
            InGameData.cookies += 75;
        }
        else if (day == 3)
        {
            InGameData.power2 += 1;
        }
        else if (day == 4)
        {
            InGameData.cookies += 90;
        }
        else if (day == 5)
        {
            InGameData.power3 += 1;
        }
        else if (day == 6)
        {
            InGameData.cystals += 25;
        }
        InGameData.SaveData();
        // Locks claiming and starts the countdown; ClaimReward then writes the new claim time.
        canClaim = false;
        countTimer = true;
    }
}
