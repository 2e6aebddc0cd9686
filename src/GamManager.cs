/*
 * Runs one level of play. Awake activates the level object picked by MenuMain.currentLevel. Start
 * sets the kill target and any time bonus, and Update counts down the timer, shows the
 * PlayerHealth kill counter and checks for a win, a timeout or a player death. The CallOnce flag
 * lets only the first of these outcomes take effect, and each outcome schedules a result panel
 * through Invoke, followed by an interstitial ad. Progress and coins are kept in PlayerPrefs, and
 * Update reapplies the Sound preference to every audio source on each frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GamManager : MonoBehaviour
{
	/// <summary>
	/// Whatever is assigned here is overwritten in Awake by the child of level that matches the
	/// current level.
	/// </summary>
	public GameObject levelsParent;
    public GameObject level;
    /// <summary>
    /// next() sets this to true just before loading scene 1, and Start sets it back to false.
    /// </summary>
    public static bool isNext;
    /// <summary>
    /// Kill target, compared for equality with PlayerHealth.instance.counter. It stays 0 for any
    /// currentLevel outside 1 to 10.
    /// </summary>
    int DinoToKill;
    /// <summary>
    /// CallOnce blocks all outcome checks after the first one. TimeAdd makes a level's time bonus
    /// apply once. genrate makes the spawn repeat start only once.
    /// </summary>
    bool isLevelComplete, isLevelFailed, CallOnce, TimeAdd, genrate;
    public static GamManager instance;
    public GameObject completePanel, FailPanel, Pusepanal, DinoContPanal, playerPos, Player, SwitchGunPanal,TimeShow,HeedShoot;
    public Text DinoCount, Coins, Timer;
    /// <summary>
    /// Reward for this level. It is added to TotalCoins once, when the level is won.
    /// </summary>
    int LevalCoins;
    public GameObject[] Animals, DinoPosition;
    /// <summary>
    /// The timer counts TimeLeft down only while it is above 1. When headshoot is 1, Head is
    /// queued, and Head sets it to 2.
    /// </summary>
    public float TimeLeft,headshoot;
    float Minutes,Seconds;
    public GameObject stopPoint;
    public GameObject levelLoadFadeObj;
    /// <summary>
    /// Collects every AudioSource seen so far. SoundManager removes duplicates and destroyed
    /// entries from it on each frame.
    /// </summary>
    public List<AudioSource> RFPSAS = new List<AudioSource>();
    void Awake()
    {
        // Children of level are indexed from 0 while currentLevel starts at 1, so level 3
        // activates child index 2.
        levelsParent = level.transform.GetChild (MenuMain.currentLevel - 1).gameObject;
		levelsParent.SetActive (true);
    }
    void Start()
    {
        AdsManager.Instance.HideBanner ();
        TimeAdd = genrate = false;
            DinoContPanal.SetActive(true);
        // Kill targets: 5 for levels 1 and 9, 6 for level 2, 10 for levels 3 and 6, 5 for level 4
        // plus 20 seconds, 9 for level 7 plus 20 seconds, 15 for levels 5 and 10, and 13 for level
        // 8.
        if (MenuMain.currentLevel == 1 || MenuMain.currentLevel == 9)
        {
            DinoToKill = 5;
        }
        else if (MenuMain.currentLevel == 2)
        {
            DinoToKill = 6;
        }
        else if (MenuMain.currentLevel == 3 || MenuMain.currentLevel == 6)
        {
            DinoToKill = 10;
        }
        else if (MenuMain.currentLevel == 4)
        {
            // Only the timed levels 4 and 7 show the stop point and the timer panel.
            stopPoint.SetActive(true);
            DinoToKill = 5;
                if (!TimeAdd)
                {
                    TimeLeft += 20f;
                    TimeAdd = true;
                }
                TimeShow.SetActive(true);
        }
        else if (MenuMain.currentLevel == 7)
        {
            if (!TimeAdd) { TimeLeft += 20f; TimeAdd = true; }
            stopPoint.SetActive(true);
            DinoToKill = 9;
            TimeShow.SetActive(true);
        }
        else if (MenuMain.currentLevel == 5 || MenuMain.currentLevel == 10)
        {
            DinoToKill = 15;
        }
        else if (MenuMain.currentLevel == 8)
        {
            DinoToKill = 13;
        }
        instance = this;
        isNext = false;
        // Because && binds tighter than ||, this is true for level 4 with any gun, or for level 7
        // when SelectedGun is not 5. The gun switch panel then appears at 4 seconds and GunNotice
        // hides it at 8 seconds.
        if(MenuMain.currentLevel==4 || MenuMain.currentLevel==7 && MenuMain.SelectedGun!=5)
        {
            Invoke("ChangeGunPanel", 4f);
            Invoke("GunNotice",8f);
        }
        isLevelComplete = isLevelFailed = CallOnce = false;
        completePanel.SetActive(false);
        FailPanel.SetActive(false);
        Pusepanal.SetActive(false);
        // The player is moved to the object tagged playerPos, so each scene needs one.
        playerPos = GameObject.FindGameObjectWithTag("playerPos");
        Player.transform.position = playerPos.transform.position;
    }
    void Update()
    {
        // This runs every frame, so animals spawned later also pick up the current mute setting.
        SoundManager();
        // While headshoot is 1, each frame queues another Head call for 1.5 seconds later. The
        // first Head call to run sets it to 2, and no more calls are queued after that.
        if (headshoot == 1)
        {
            Invoke("Head", 1.5f);
        }
            // The spawn repeat starts on the first frame: first spawn after 10 seconds, then one
            // every 10 seconds.
            if (genrate == false) { InvokeRepeating("AnimalGenrate", 10f, 10f); genrate = true; }
        // For example, TimeLeft 125.4 gives Minutes 2 and Seconds 5, shown as "02:05". Once
        // TimeLeft is 1 or less, pending AnimalGenrate repeats are cancelled, so spawning
        // continues only while TimeLeft stays above 1.
        if (TimeLeft > 1)
            {
                TimeLeft -= Time.deltaTime;
                Minutes = Mathf.Floor(TimeLeft / 60);
                Seconds = Mathf.Floor(TimeLeft % 60);
                Timer.text = Minutes.ToString("00") + ":" + Seconds.ToString("00");
            }
            else
            {
                CancelInvoke("AnimalGenrate");
            }
            
        // Shows kills against the target, for example "3 / 10".
        DinoCount.text = PlayerHealth.instance.counter.ToString() + " / " + DinoToKill.ToString();

        //level1 
        if (MenuMain.currentLevel == 1 && PlayerHealth.instance.counter== DinoToKill && CallOnce == false && isLevelFailed == false)
        {
            isLevelComplete = true;
            CallOnce = true;
            // Rewards: 100 for levels 1 to 5, 200 for level 6, 300 for level 7, 500 for level 8,
            // 1000 for level 9 and 1500 for level 10.
            LevalCoins += 100;
            if (PlayerPrefs.GetInt("LevelsCompleted") <= MenuMain.currentLevel)
            {
                PlayerPrefs.SetInt("LevelsCompleted", PlayerPrefs.GetInt("LevelsCompleted") + 1);
            }
            Invoke("Panals", 6f);
            PlayerPrefs.SetInt("level1", 2);
            // TotalCoins is read, increased by this level's reward, written back and shown.
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + LevalCoins);
            Coins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
        }
        //level2
        if (MenuMain.currentLevel == 2 && PlayerHealth.instance.counter == DinoToKill && CallOnce == false && isLevelFailed == false)
        {
            isLevelComplete = true;
            CallOnce = true;
            if (PlayerPrefs.GetInt("LevelsCompleted") <= MenuMain.currentLevel)
            {
                PlayerPrefs.SetInt("LevelsCompleted", PlayerPrefs.GetInt("LevelsCompleted") + 1);
            }
            Invoke("Panals", 6f);
            LevalCoins += 100;
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + LevalCoins);
            Coins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
        }
        //level3
        if (MenuMain.currentLevel == 3 && PlayerHealth.instance.counter == DinoToKill && CallOnce == false && isLevelFailed == false)
        {
            isLevelComplete = true;
            CallOnce = true;
            if (PlayerPrefs.GetInt("LevelsCompleted") <= MenuMain.currentLevel)
            {
                PlayerPrefs.SetInt("LevelsCompleted", PlayerPrefs.GetInt("LevelsCompleted") + 1);
            }
            Invoke("Panals", 6f);
            LevalCoins += 100;
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + LevalCoins);
            Coins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
        }
        //level4
        if (MenuMain.currentLevel == 4)
        {
            // Timeout on level 4: once TimeLeft drops to 1 or less before any other outcome, the
            // player's hitPoints go to 0, a black fade starts and the fail panel opens 4 seconds
            // later. isLevelFailed is not set here; CallOnce alone stops the later checks.
            if (TimeLeft <= 1 && CallOnce==false)
            {
                    CallOnce = true;
                FPSPlayer.instanse.hitPoints = 0;
                Invoke("FailPanal", 4f);
                Instantiate (levelLoadFadeObj).GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 4f, false);
            }
            // The win check runs after the timeout check, so on the frame the timer runs out, the
            // timeout wins.
            if (PlayerHealth.instance.counter == DinoToKill && CallOnce == false && isLevelFailed == false)
            {
                isLevelComplete = true;
                CallOnce = true;
                if (PlayerPrefs.GetInt("LevelsCompleted") <= MenuMain.currentLevel)
                {
                    PlayerPrefs.SetInt("LevelsCompleted", PlayerPrefs.GetInt("LevelsCompleted") + 1);
                }
                Invoke("Panals", 6f);
                LevalCoins += 100;
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + LevalCoins);
                Coins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            }
        }
        //level5
        if (MenuMain.currentLevel == 5 && PlayerHealth.instance.counter == DinoToKill && CallOnce == false && isLevelFailed == false)
        {
            isLevelComplete = true;
            CallOnce = true;
            if (PlayerPrefs.GetInt("LevelsCompleted") <= MenuMain.currentLevel)
            {
                PlayerPrefs.SetInt("LevelsCompleted", PlayerPrefs.GetInt("LevelsCompleted") + 1);
            }
            Invoke("Panals", 6f);
            LevalCoins += 100;
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + LevalCoins);
            Coins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
        }
        //level6
        if (MenuMain.currentLevel == 6 && PlayerHealth.instance.counter == DinoToKill && CallOnce == false && isLevelFailed == false)
        {
            isLevelComplete = true;
            CallOnce = true;
            if (PlayerPrefs.GetInt("LevelsCompleted") <= MenuMain.currentLevel)
            {
                PlayerPrefs.SetInt("LevelsCompleted", PlayerPrefs.GetInt("LevelsCompleted") + 1);
            }
            Invoke("Panals", 6f);
            LevalCoins += 200;
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + LevalCoins);
            Coins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
        }
        //level7
        if (MenuMain.currentLevel == 7)
        {
            // Level 7 uses the same timeout and win order as level 4, with a target of 9 kills.
            if (TimeLeft <= 1 && CallOnce == false)
            {
                CallOnce = true;
                FPSPlayer.instanse.hitPoints = 0;
                Invoke("FailPanal", 4f);
                Instantiate (levelLoadFadeObj).GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 4f, false);
            }
            if (PlayerHealth.instance.counter == DinoToKill && CallOnce == false && isLevelFailed == false)
            {
                isLevelComplete = true;
                CallOnce = true;
                if (PlayerPrefs.GetInt("LevelsCompleted") <= MenuMain.currentLevel)
                {
                    PlayerPrefs.SetInt("LevelsCompleted", PlayerPrefs.GetInt("LevelsCompleted") + 1);
                }
                Invoke("Panals", 6f);
                LevalCoins += 300;
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + LevalCoins);
                Coins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            }
        }
        //level8
        if (MenuMain.currentLevel == 8 && PlayerHealth.instance.counter == DinoToKill && CallOnce == false && isLevelFailed == false)
        {
            isLevelComplete = true;
            CallOnce = true;
            if (PlayerPrefs.GetInt("LevelsCompleted") <= MenuMain.currentLevel)
            {
                PlayerPrefs.SetInt("LevelsCompleted", PlayerPrefs.GetInt("LevelsCompleted") + 1);
            }
            Invoke("Panals", 6f);
            LevalCoins += 500;
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + LevalCoins);
            Coins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
        }
        //level9
        if (MenuMain.currentLevel == 9 && PlayerHealth.instance.counter == DinoToKill && CallOnce == false && isLevelFailed == false)
        {
            isLevelComplete = true;
            CallOnce = true;
            if (PlayerPrefs.GetInt("LevelsCompleted") <= MenuMain.currentLevel)
            {
                PlayerPrefs.SetInt("LevelsCompleted", PlayerPrefs.GetInt("LevelsCompleted") + 1);
            }
            Invoke("Panals", 6f);
            LevalCoins += 1000;
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + LevalCoins);
            Coins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
        }
        //level10
        if (MenuMain.currentLevel == 10 && PlayerHealth.instance.counter == DinoToKill && CallOnce == false && isLevelFailed == false)
        {
            isLevelComplete = true;
            CallOnce = true;
            // Level 10 writes LevelsCompleted as 10 directly instead of incrementing it.
            PlayerPrefs.SetInt("LevelsCompleted",10);
            Invoke("Panals", 6f);
            LevalCoins += 1500;
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + LevalCoins);
            Coins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
        }
        // die rises in PlayerHealth.Fail once the health bar is empty. The first frame it is at
        // least 1, with no outcome yet, fails the level the same way a timeout does.
        if (PlayerHealth.instance.die >= 1 && CallOnce == false && isLevelComplete == false)
        {
            isLevelFailed = true;
            CallOnce = true;
            FPSPlayer.instanse.hitPoints = 0;
            Invoke("FailPanal", 4f);
            Instantiate (levelLoadFadeObj).GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 4f, false);
        }
    }
    public void Restart()
    {
        // Reloads the scene that is currently running.
        Application.LoadLevel(Application.loadedLevel);
    }
    void ChangeGunPanel()
    {
        SwitchGunPanal.SetActive(true);
    }
    public void next()
    {
        isNext = true;
        Application.LoadLevel(1);
    }
    /// <summary>
    /// The panels are hidden and the level object is reactivated before loading scene 1 and
    /// requesting an interstitial.
    /// </summary>
    public void Home()
    {
        FailPanel.SetActive (false);
        completePanel.SetActive (false);
        levelsParent.SetActive (true);
        Application.LoadLevel(1);
        AdsManager.Instance.ShowInterstitial ();
    }
    public void Puse()
    {
        Pusepanal.SetActive(true);
        DinoContPanal.SetActive(false);
        // With timeScale 0, Time.deltaTime is 0, so the countdown and any movement based on
        // deltaTime stop until Resume sets it back to 1.
        Time.timeScale = 0;
    }
    public void Resume()
    {
        // Resume turns back on the kill-count panel that Puse hid.
        Pusepanal.SetActive(false);
        DinoContPanal.SetActive(true);
        Time.timeScale = 1;
    }
    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
    }
    /// <summary>
    /// Runs 6 seconds after a win. It swaps the timer and counter for the complete panel, and the
    /// ad follows 1 second later.
    /// </summary>
    void Panals()
    {
        TimeShow.SetActive(false); //show or not timer panel
        completePanel.SetActive (true);
        DinoContPanal.SetActive(false);
        Invoke ("AdShow", 1f);
    }
    void FailPanal()
    {
		TimeShow.SetActive(false);
		FailPanel.SetActive (true);
		DinoContPanal.SetActive(false);
		Invoke ("AdShow", 1f);
    }
    void AdShow()
    {
        AdsManager.Instance.ShowInterstitial ();
    }
    public void GunNotice()
    {
        SwitchGunPanal.SetActive(false);
    }
    /// <summary>
    /// Spawns one random animal per call, depending on the level. Levels 1, 4 and 9 spawn nothing
    /// here.
    /// </summary>
    void AnimalGenrate()
    {
        if (MenuMain.currentLevel == 3 || MenuMain.currentLevel == 6)
        {
            // Random.Range with integers excludes its maximum, so spawn points 4 to 7 are used and
            // DinoPosition needs at least 8 entries. The first spawn on levels 3 and 6 adds 40
            // seconds.
            Instantiate(Animals[UnityEngine.Random.Range(0, Animals.Length)], DinoPosition[UnityEngine.Random.Range(4, 8)].transform.position, Quaternion.identity);
            if (TimeAdd == false) { TimeLeft += 40f; TimeAdd = true; }
        }
        if (MenuMain.currentLevel == 2 || MenuMain.currentLevel == 7)
        {
            Instantiate(Animals[UnityEngine.Random.Range(0, Animals.Length)], DinoPosition[UnityEngine.Random.Range(0, DinoPosition.Length)].transform.position, Quaternion.identity);
        }
        if (MenuMain.currentLevel == 5 || MenuMain.currentLevel == 10 || MenuMain.currentLevel == 8)
        {
            // Animals on levels 5, 8 and 10 are spawned already attacking, so every prefab in
            // Animals needs a Petrolling component. The first spawn adds 70 seconds.
            GameObject Animal = Instantiate(Animals[UnityEngine.Random.Range(0, Animals.Length)], DinoPosition[UnityEngine.Random.Range(0, DinoPosition.Length)].transform.position, Quaternion.identity);
            Animal.GetComponent<Petrolling>().attack = true;
            if (TimeAdd == false) { TimeLeft += 70f; TimeAdd = true; }
        }
    }
    public void Head()
    {
        HeedShoot.SetActive (false);
        headshoot = 2;
    }
    /// <summary>
    /// Adds every AudioSource in the scene, drops duplicates and destroyed sources, then applies
    /// the Sound setting. A value of 0, which is also what a missing key reads as, mutes all of
    /// them; any other value unmutes them.
    /// </summary>
    void SoundManager()
    {
        RFPSAS.AddRange(FindObjectsOfType<AudioSource>());
        RFPSAS = RFPSAS.Distinct().ToList();
        RFPSAS = RFPSAS.Where(item => item != null).ToList();
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            foreach (AudioSource item in RFPSAS)
            {
                item.mute = true;
            }
        }
        else
        {
            foreach (AudioSource item in RFPSAS)
            {
                item.mute = false;
            }
        }
    }
}
