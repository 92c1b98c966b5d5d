/*
 * Runs the round flow of a Unity bank-queue game. Awake restores the saved total money and the ads
 * choice from PlayerPrefs. Start wires scene objects, rolls the round's payout and starts
 * BeginGame, which shows the splash or title and queues the people and the player at the teller.
 * While a round runs, Update ticks a clock once a second and drains the payout; after a win it
 * moves the payout into the total a chunk per frame. Static flags such as inGame, chequeCashed,
 * lost, difficulty and playedIntro survive scene reloads, and the button handlers reset chosen
 * ones before reloading TestScene1.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.Advertisements;              // add this to import the Advertisements functionality.

public class GameManager : MonoBehaviour
{
    // ##################### GLOBAL VARIABLES #####################

    // Button vars 
    public Sprite pauseOn;
    public Sprite pauseOff;
    public Sprite audioOn;
    public Sprite audioOff;
    /// <summary>
    /// Static, so the mute choice survives reloads; pausing forces the volume to 0, so every resume
    /// or reload sets AudioListener.volume again from this flag.
    /// </summary>
    public static bool soundOn = true;
    /// <summary>
    /// Cleared by HitRemoveAdsButton; LoseGameCor counts losses toward an ad only while this is
    /// true.
    /// </summary>
    public bool showAds = true;

    // Public utility variables
    public static bool playedJalbevel;
    /// <summary>
    /// Stays true while BeginGame is still queueing people, and Update ignores the start-round
    /// input until it clears.
    /// </summary>
    public bool onIntro = true;
    public static bool playedIntro;
    /// <summary>
    /// Instance copies that Update refreshes from the static flags every frame; nothing in this
    /// class reads them back.
    /// </summary>
    public bool _playedJalbevel;
    public float minutesTime = 9f;
    public static bool gamePaused;
    public static bool chequeCashed;
    public bool _chequeCashed;
    public static bool inGame;
    public bool _inGame;
    public static bool lost;
    public bool _lost;
    bool onOptions;

    // How many people
    public static int difficulty;
    /// <summary>
    /// Found by name in Start before BeginGame starts, because BeginGame adds people to its
    /// pooledInLine list.
    /// </summary>
    TellerScript tellerScript;

    // Next week button
    GameObject nextWeekButton;

    // Total game time
    public static float totalTime;
    public float dayTime;

    // Refundum
    public static int totalMoney;
    /// <summary>
    /// Seconds left until the next clock tick, counted down by Time.deltaTime, so a pause that sets
    /// timeScale to 0 also freezes the clock and the drain.
    /// </summary>
    public float moneyTimer = 1f;
    /// <summary>
    /// This round's payout: rolled in Start, reduced each tick while the player can move, then
    /// moved into totalMoney after a win.
    /// </summary>
    public int potentialMoney;
    Text moneyText;
    Text totalMoneyText;
    Text plusMoneyText;

    // Clock vars
    AudioSource clockAudio;
    Transform minuteHand;
    Transform hourHand;
    /// <summary>
    /// Minute-hand step from 0 to 11, each step worth 30 degrees.
    /// </summary>
    int minutes;
    public float secondsTime;
    public float _secondsTime;

    // After winning
    bool addMoney;

    // ADD AD
    // How Many Random Ads
    public static int randAdMax = 2;
    /// <summary>
    /// Losses counted since the last ad; static, so the count carries over scene reloads.
    /// </summary>
    public static int randAdCount;

    public static bool removedAds;

    // Google Stuff
    public static bool showLeaderboard;
    private string leaderboard = GPGSIds.leaderboard_total_money_leaderboard;

    /// <summary>
    /// Sign-in and sign-out buttons; the auth handlers keep one of them active and hide the other.
    /// </summary>
    GameObject loginObj;
    GameObject logoutObj;

    // ##################### END OF GLOBAL VARIABLES #####################


    void Awake()
    {
        // The Play Games platform is activated before any Social call; HitSignInButton activates
        // it again before authenticating.
        GooglePlayGames.PlayGamesPlatform.Activate();

        // HIDE ADS KEY
        if (PlayerPrefs.HasKey("HideAds"))
        {
            // Only the presence of the HideAds key is checked. The handler reapplies the
            // donate-screen changes, so DonateButton, DonateWordsText and DonateWords must be
            // active when Awake runs, because GameObject.Find returns only active objects.
            HitRemoveAdsButton();
        }

        else
        {
            showAds = true;
        }

        // TOTAL MONEY
        if (!PlayerPrefs.HasKey("TotalMoney"))
        {
            PlayerPrefs.SetInt("TotalMoney", 0);
        }

        // Awake runs on every scene load, so the static total is reloaded from the value that
        // ShowNextWeekButton saved.
        totalMoney = PlayerPrefs.GetInt("TotalMoney");
    }

    void Start()
    {
        // Beginning of game things
        tellerScript = GameObject.Find("TELLER").GetComponent<TellerScript>();
        // Kept in a field while it is still active, because after SetActive(false) GameObject.Find
        // could no longer locate it.
        nextWeekButton = GameObject.Find("GoNextWeekButton").gameObject;
        nextWeekButton.SetActive(false);
        minuteHand = GameObject.Find("MinuteHand").transform;
        hourHand = GameObject.Find("HourHand").transform;
        clockAudio = minuteHand.GetComponent<AudioSource>();
        // BeginGame runs right away up to its first yield. PlaySplash calls HitSignInButton only
        // after a one-second wait, so loginObj and logoutObj, which are assigned at the end of
        // Start, are set by then.
        StartCoroutine(BeginGame());
        // Cleared on every load so Update's start-round input is accepted again.
        chequeCashed = false;
        inGame = false;

        // Refundum stuff
        potentialMoney = UnityEngine.Random.Range(250, 600);
        // The int Range excludes its upper bound, so the base is 250 to 599, scaled by 1 +
        // difficulty. For example, a roll of 400 at difficulty 2 gives 400 + 800 = 1200.
        potentialMoney = potentialMoney + potentialMoney * difficulty;
        moneyText = GameObject.Find("MoneyText").GetComponent<Text>();
        moneyText.text = "$" + potentialMoney;
        GameObject.Find("BalanceText").GetComponent<Text>().text = "$" + totalMoney;
        totalMoneyText = GameObject.Find("TotalMoneyText").GetComponent<Text>();
        plusMoneyText = GameObject.Find("PlusMoneyText").GetComponent<Text>();

        // Clock stuff
        minutes = UnityEngine.Random.Range(1, 5);
        // A negative z angle turns the hand clockwise, and twelve 30-degree steps make a full
        // turn.
        minuteHand.transform.eulerAngles = new Vector3(0, 0, -30 * minutes);


        // Remove Ads Boolean
        if (PlayerPrefs.GetInt("RemovedAds") == 1)
        {
            removedAds = true;
        }

        else
        {
            removedAds = false;
        }

        // Google Leaderboard
        if (showLeaderboard == false)
        {
            GameObject.Find("LeaderboardButton").gameObject.SetActive(false);
        }

        // Sign In Button
        loginObj = GameObject.Find("SignInButton").gameObject;
        logoutObj = GameObject.Find("SignOutButton").gameObject;

    }


    /// <summary>
    /// Shows the splash overlay for one second, hides it and starts sign-in, then 0.25 seconds
    /// later starts the title music and sets playedJalbevel, which lets Update accept input.
    /// </summary>
    IEnumerator PlaySplash()
    {
        GameObject.Find("JalbeVelBlack").GetComponent<Animator>().SetBool("Hidden", false);
        yield return new WaitForSeconds(1f);
        GameObject.Find("JalbeVelBlack").GetComponent<Animator>().SetBool("Hidden", true);
        HitSignInButton();
        yield return new WaitForSeconds(0.25f);
        GameObject.Find("TITLESCREEN").GetComponent<AudioSource>().Play();
        playedJalbevel = true;

    }

    public void HitSignInButton()
    {
        GooglePlayGames.PlayGamesPlatform.Activate();
        // Authentication is asynchronous, so the button swap happens in the callback, whenever it
        // arrives.
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Debug.Log("You've successfully logged in!");

                loginObj.SetActive(false);
                logoutObj.SetActive(true);

            }

            else
            {
                Debug.Log("Login failed..");

                loginObj.SetActive(true);
                logoutObj.SetActive(false);
            }
        });
    }

    public void HitLogoutButton()
    {
        // Sign-out swaps the buttons at once without waiting for any result.
        GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
        loginObj.SetActive(true);
        logoutObj.SetActive(false);
    }


    IEnumerator BeginGame()
    {

        // The splash plays once per app run because the flag is static and survives scene reloads;
        // PlaySplash sets it after roughly 1.25 seconds.
        if (!playedJalbevel)
        {
            StartCoroutine(PlaySplash());
            GameObject.Find("JalbeVelBlack").GetComponent<Animator>().SetBool("Hidden", false);
        }

        else if (playedJalbevel && !playedIntro)
        {
            // Runs after a retry or next-day reload, which cleared playedIntro: PlaySplash will
            // not run again, so the title music is restarted here.
            GameObject.Find("TITLESCREEN").GetComponent<AudioSource>().Play();
        }

            onIntro = true;

        // playedIntro is cleared only by the retry and next-day buttons. A next-week reload keeps
        // it true, so the title is skipped, the BLACK animation plays and the round starts without
        // a tap.
        if (!playedIntro)
        {
            GameObject.Find("TITLESCREEN").GetComponent<Animator>().SetBool("Hidden", false);
        }

        else
        {
            GameObject.Find("TITLESCREEN").GetComponent<Animator>().SetBool("Hidden", true);

            if (!onOptions)
            {
                GameObject.Find("BLACK").GetComponent<Animator>().SetTrigger("PlayAnim");
                GameObject.Find("HourHand").GetComponent<AudioSource>().Play();
            }
        }

        yield return new WaitForSeconds(.1f);
        // The four people and then the player are added 0.1 seconds apart, so the player is always
        // last in the list before MovePeople arranges the line.
        tellerScript.pooledInLine.Add(GameObject.Find("PERSON").gameObject);
        yield return new WaitForSeconds(.1f);
        tellerScript.pooledInLine.Add(GameObject.Find("PERSON (1)").gameObject);
        yield return new WaitForSeconds(.1f);
        tellerScript.pooledInLine.Add(GameObject.Find("PERSON (2)").gameObject);
        yield return new WaitForSeconds(.1f);
        tellerScript.pooledInLine.Add(GameObject.Find("PERSON (3)").gameObject);
        yield return new WaitForSeconds(.1f);
        tellerScript.pooledInLine.Add(GameObject.Find("PLAYER").gameObject);
        yield return new WaitForSeconds(.1f);
        tellerScript.MovePeople();


        // Cleared about 0.6 seconds after Start, which is when the start-round input in Update
        // begins to work.
        onIntro = false;

        if (playedIntro)
        {
            // Only a reload with playedIntro already true starts the round on its own; it is set
            // just below, so the first run waits for input.
            StartCoroutine(DelayPlayerMovement());
        }

        playedIntro = true;

    }


    void Update()
    {
        _inGame = inGame;
        _chequeCashed = chequeCashed;
        _playedJalbevel = playedJalbevel;
        _lost = lost;

        if (inGame)
        {
            // Clock Stuff
            if (moneyTimer <= 0)
            {
                moneyTimer = 1f;
                clockAudio.Play();
                minutes++;

                if (minutes == 12)
                {
                    minutes = 0;
                    // Subtracting 30 degrees turns the hour hand one hour clockwise each time the
                    // minute hand completes a turn.
                    hourHand.transform.eulerAngles -= new Vector3(0, 0, 30f);

                }

                minuteHand.transform.eulerAngles = new Vector3(0, 0, -30 * minutes);

                // REFUNDUM
                if (PlayerController.canMove && doneTutorial)
                {
                    potentialMoney -= (1 + (1 * difficulty));
                }

            }

            else
            {
                moneyTimer -= Time.deltaTime;
            }

            moneyText.text = "$" + potentialMoney;
        }

        

        // Cheque Stuff
        if (addMoney)
        {
            // Set once ShowNextWeekButton has run after a win. Each frame moves the largest
            // repdigit that fits: 245 goes 134, 23, 12, 1, 0 over five frames, transferring
            // 111+111+11+11+1. Because 1 is taken whenever at least 1 remains, the payout ends at
            // exactly 0. A payout drained to 0 or below transfers nothing.
            if (potentialMoney > 0)
            {
                if (potentialMoney >= 111111111)
                {
                    potentialMoney -= 111111111;
                    totalMoney += 111111111;
                }

                else if (potentialMoney >= 11111111)
                {
                    potentialMoney -= 11111111;
                    totalMoney += 11111111;
                }

                else if (potentialMoney >= 1111111)
                {
                    potentialMoney -= 1111111;
                    totalMoney += 1111111;
                }

                else if (potentialMoney >= 111111)
                {
                    potentialMoney -= 111111;
                    totalMoney += 111111;
                }

                else if (potentialMoney >= 11111)
                {
                    potentialMoney -= 11111;
                    totalMoney += 11111;
                }

                else if (potentialMoney >= 1111)
                {
                    potentialMoney -= 1111;
                    totalMoney += 1111;
                }

                else if (potentialMoney >= 111)
                {
                    potentialMoney -= 111;
                    totalMoney += 111;
                }

                else if (potentialMoney >= 11)
                {
                    potentialMoney -= 11;
                    totalMoney += 11;
                }

                else if (potentialMoney >= 1)
                {
                    potentialMoney -= 1;
                    totalMoney += 1;
                }

                totalMoneyText.text = "" + totalMoney;
                plusMoneyText.text = "" + potentialMoney;
            }
        }

        // MOVE THE BLACK BIT
        if (Input.GetMouseButtonUp(0) || Input.GetButtonDown("Horizontal") || Input.GetKeyDown("space") || Input.GetKeyDown("return"))
        {

            if (playedJalbevel)
            {

                if (!onIntro)
                {

                    if (!inGame)
                    {

                        if (!chequeCashed)
                        {

                            // The ray comes from the mouse position even for key presses. A hit on
                            // an object whose name contains "Button" is ignored, so only taps on
                            // other objects or on nothing start the round.
                            Ray ray = GameObject.Find("Main Camera").GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                            RaycastHit hit;

                            if (Physics.Raycast(ray, out hit))
                            {

                                if (hit.transform.name.Contains("Button"))
                                {
                                    // Do nothing because of button

                                }

                                else
                                {
                                    if (!onOptions)
                                    {
                                        GameObject.Find("BLACK").GetComponent<Animator>().SetTrigger("PlayAnim");
                                        print(1);
                                    }
                                    StartCoroutine(DelayPlayerMovement());
                                }

                            }

                            else
                            {
                                // A ray that hits nothing starts the round the same way as a hit
                                // on a non-button object.
                                if (!onOptions)
                                {
                                    GameObject.Find("BLACK").GetComponent<Animator>().SetTrigger("PlayAnim");
                                    print(1);
                                }
                                StartCoroutine(DelayPlayerMovement());
                            }

                        }

                    }

                }

            }

        }
    }

    /// <summary>
    /// After 0.1 seconds, and only if the options screen is not open, this marks the round as
    /// running, hides the title and swaps the title music for the HourHand clock audio unless that
    /// is already playing. The player may move 0.2 seconds later, and that also lets Update start
    /// draining the payout.
    /// </summary>
    IEnumerator DelayPlayerMovement()
    {
        yield return new WaitForSeconds(.1f);

        // Checked after the wait, so opening options within that 0.1 seconds stops the round from
        // starting.
        if (!onOptions)
        {
            inGame = true;
            GameObject.Find("TITLESCREEN").GetComponent<Animator>().SetBool("Hidden", true);

            if (!GameObject.Find("HourHand").GetComponent<AudioSource>().isPlaying)
            {
                GameObject.Find("TITLESCREEN").GetComponent<AudioSource>().Stop();
                GameObject.Find("HourHand").GetComponent<AudioSource>().Play();
            }

            yield return new WaitForSeconds(.2f);

            PlayerController.canMove = true;


            // Audio Voice
            GameObject.Find("PLAYER").GetComponent<AudioScript>().PlaySound("really");
        }
    }

    public void LoseGame()  // send me to menu
    {
        lost = true;
        // The streak resets on a loss, so the next reload rolls an unscaled payout.
        difficulty = 0;
        GameObject.Find("_SCENE").GetComponent<SpawnerScript>().canSpawn = false;
        StartCoroutine(LoseGameCor());
    }

    /// <summary>
    /// Freezes the player, shows the lose screen after one second and, after another second,
    /// handles the ad count and lose sound. The next-week button appears 0.4 seconds later.
    /// </summary>
    IEnumerator LoseGameCor()
    {
        PlayerController.canMove = false;

        yield return new WaitForSeconds(1f);

        // New lose screen
        GameObject.Find("LOSE SCREEN").GetComponent<Animator>().SetBool("Hidden", false);

        yield return new WaitForSeconds(1f);

        if (showAds)
        {
            // Tracing from randAdMax 2: the first loss counts to 1; the second counts to 2, which
            // shows an ad and rolls a new limit of 1 or 2. The lose sound plays on each of those
            // losses.
            if (randAdCount < randAdMax)
            {
                randAdCount++;
                GameObject.Find("PLAYER").GetComponent<AudioScript>().PlaySound("lose");
            }

            if (randAdCount == randAdMax)
            {
                // The int overload excludes the upper bound, so this picks 1 or 2.
                randAdMax = UnityEngine.Random.Range(1, 3);       // How many losses it takes to view the ad
                randAdCount = 0;
                ShowAd();
            }

        }

        else
        {
            GameObject.Find("PLAYER").GetComponent<AudioScript>().PlaySound("lose");
        }

        yield return new WaitForSeconds(.4f);

        // HitNextWeekButton reloads with lost cleared; difficulty is already 0 from LoseGame.
        nextWeekButton.SetActive(true);
    }

    public void DoEndShit()
    {
        // Called on a win. Clearing inGame stops the clock and drain in Update, and chequeCashed
        // blocks the start-round input until the next reload. difficulty rises for that reload.
        PlayerController.canMove = false; // stop the player 
        inGame = false;
        difficulty++;
        chequeCashed = true;
        // The cast truncates, so a dayTime of 73.9 stores 73.
        totalTime = (int)dayTime;
        GameObject.Find("_SCENE").GetComponent<SpawnerScript>().canSpawn = false;             // Stop the npcs

        GameObject.Find("WIN SCREEN").GetComponent<Animator>().SetBool("Hidden", false);
        StartCoroutine(ShowNextWeekButton());
    }

    /// <summary>
    /// Shows the current total and payout, waits 1.25 seconds, then saves the total plus the payout
    /// and reports it as a score. It then sets addMoney, which starts Update's transfer. For
    /// example, 5000 + 1200 saves 6200, and the transfer counts the shown total up to 6200.
    /// </summary>
    IEnumerator ShowNextWeekButton()
    {
        totalMoneyText.text = "" + totalMoney;
        plusMoneyText.text = "" + potentialMoney;

        yield return new WaitForSeconds(1.25f);

        GameObject.Find("PLAYER").GetComponent<AudioScript>().PlaySound("win");

        int totalToSave = (totalMoney + potentialMoney);

        // Saved before the transfer starts, so the stored total does not depend on the count-up
        // finishing before a reload.
        PlayerPrefs.SetInt("TotalMoney", totalToSave);            // (total + potential)

        addMoney = true;

        ChangeLeaderboardScore(totalToSave);

        nextWeekButton.SetActive(true);
    }

    void ChangeLeaderboardScore(int newScore)
    {
        // ReportScore answers asynchronously. Success sets showLeaderboard, which keeps the
        // leaderboard button visible on later loads and lets HitLeaderboardButton open the UI.
        Social.ReportScore(newScore, leaderboard, (bool success) =>
        {
            if (success)
            {
                Debug.Log("You've successfully logged in!");
                showLeaderboard = true;

            }

            else
            {
                Debug.Log("Login failed..");
            }
        });
    }

    void ShowLeaderboardUI()
    {
        Social.ShowLeaderboardUI();
    }

    // ################# BUTTONS ###################

    public void HitNextWeekButton()
    {
        // difficulty and playedIntro are kept, so the reload skips the title, starts on its own
        // and rolls a bigger payout with a faster drain.
        lost = false;
        chequeCashed = false;
        // Pausing may have set timeScale to 0 and muted audio, so both are restored before the
        // reload.
        Time.timeScale = 1f;

        if (soundOn)
        {
            AudioListener.volume = 1f;
        }

        else if (!soundOn)
        {
            AudioListener.volume = 0f;
        }

        SceneManager.LoadScene("TestScene1");
    }

    /// <summary>
    /// Clears the streak and intro flags so the reload shows the title screen again and rolls an
    /// unscaled payout.
    /// </summary>
    public void HitNextDayButton()
    {
        lost = false;
        inGame = false;
        onIntro = false;
        playedIntro = false;
        chequeCashed = false;
        difficulty = 0;
        Time.timeScale = 1f;

        if (soundOn)
        {
            AudioListener.volume = 1f;
        }

        else if (!soundOn)
        {
            AudioListener.volume = 0f;
        }

        SceneManager.LoadScene("TestScene1");
    }

    public void HitPauseButton()
    {
        // Pausing works only after the tutorial is done. A pause sets timeScale to 0, which stops
        // the clock, the drain and every WaitForSeconds coroutine.
        if (doneTutorial)
        {
            if (!gamePaused)
            {

                // The tutorial clock box is told to hide only if it is in its show state right
                // now.
                if (GameObject.Find("BoxPause").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("TutClockShowANIM"))
                {
                    GameObject.Find("BoxPause").GetComponent<Animator>().SetTrigger("Hide");
                }

                GameObject.Find("PauseButton").GetComponent<Image>().sprite = pauseOn;
                GameObject.Find("PauseButton").GetComponent<Animator>().SetBool("Paused", true);
                gamePaused = true;

                Time.timeScale = 0;
                AudioListener.volume = 0f;

                // The streak counts the current day, so difficulty 2 shows "3 day streak!".
                int dayToShow = 1 + difficulty;
                GameObject.Find("StreakTotalText").GetComponent<Text>().text = dayToShow + " day streak!";
                GameObject.Find("StreakTotalText").GetComponent<Animator>().SetBool("Hidden", false);

            }

            else if (gamePaused)
            {
                GameObject.Find("PauseButton").GetComponent<Image>().sprite = pauseOff;
                GameObject.Find("PauseButton").GetComponent<Animator>().SetBool("Paused", false);
                gamePaused = false;

                Time.timeScale = 1;

                if (soundOn)
                {
                    AudioListener.volume = 1f;
                }

                else if (!soundOn)
                {
                    AudioListener.volume = 0f;
                }

                GameObject.Find("StreakTotalText").GetComponent<Animator>().SetBool("Hidden", true);

            }

        }
    }

    /// <summary>
    /// Clears every round flag, including gamePaused, so the reload starts from the title with no
    /// streak.
    /// </summary>
    public void HitRetryButton()
    {
        lost = false;
        inGame = false;
        onIntro = false;
        playedIntro = false;
        chequeCashed = false;
        difficulty = 0;
        gamePaused = false;
        Time.timeScale = 1;

        if (soundOn)
        {
            AudioListener.volume = 1f;
        }

        else if (!soundOn)
        {
            AudioListener.volume = 0f;
        }

        SceneManager.LoadScene("TestScene1");
    }

    public void HitAudioButton()
    {
        // The choice lives only in the static field, so it lasts across reloads but not across app
        // runs.
        if (soundOn)
        {
            soundOn = false;
            GameObject.Find("AudioButton").GetComponent<Image>().sprite = audioOff;
            AudioListener.volume = 0f;
        }

        else if (!soundOn)
        {
            soundOn = true;
            GameObject.Find("AudioButton").GetComponent<Image>().sprite = audioOn;
            AudioListener.volume = 1f;
        }
    }

    public void HitQuitButton()
    {
        Application.Quit();
    }

    // Advertisement stuff
    public void ShowAd()
    {
        // If no ad is ready, nothing is shown, and the loss counter has already been reset.
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }

    // Options Button
    public void HitOptionsButton()
    {
        HitSignInButton();
        // Anchored at 0,0 the options panel is on screen; HitBackButton moves it back out to x
        // 1400.
        GameObject.Find("OPTIONSCREEN").GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
        GameObject.Find("TITLESCREEN").GetComponent<Animator>().SetBool("Hidden", true);

        // Dont move player if on these 2
        onOptions = true;
    }

    // Remove ads
    public void HitRemoveAdsButton()
    {
        showAds = false;

        // Awake checks only that the key exists; the stored text is not read.
        PlayerPrefs.SetString("HideAds", "HideDemAds");

        GameObject.Find("DonateButton").GetComponent<Button>().interactable = false;
        GameObject.Find("DonateWordsText").GetComponent<Text>().text = "Thank You.";

        GameObject.Find("DonateWords").GetComponent<Text>().text = "Enjoy\nThe Game.";
    }

    // Hit back button
    public void HitBackButton()
    {
        GameObject.Find("OPTIONSCREEN").GetComponent<RectTransform>().anchoredPosition = new Vector2(1400f, 0f);
        GameObject.Find("TITLESCREEN").GetComponent<Animator>().SetBool("Hidden", false);
        // onOptions stays true for 0.2 seconds, beyond the 0.1-second check in
        // DelayPlayerMovement, so the back tap does not also start a round.
        StartCoroutine(OnOptionsHide());
    }

    IEnumerator OnOptionsHide()
    {
        yield return new WaitForSeconds(0.2f);
        onOptions = false;
    }

    // Leaderboard stuff

    public void HitLeaderboardButton()
    {
        print("LEADERBOARD");
        HitSignInButton();

        // Sign-in is asynchronous, so this depends on an earlier successful score report, not on
        // the sign-in just requested.
        if (showLeaderboard == true)
        {
            ShowLeaderboardUI();
        }
    }

    // TUTORIAL!!! WOO!!!!
    public static bool doneTutorial;

    /// <summary>
    /// Clearing doneTutorial turns off pausing and the payout drain until the tutorial finishes
    /// again. The tutorial restarts through the TutorialScript on this same object.
    /// </summary>
    public void HitTutorialButton()
    {
        doneTutorial = false;
        GameObject.Find("TutorialButton").GetComponent<Button>().interactable = false;
        GameObject.Find("TutorialButtonText").GetComponent<Text>().enabled = false;

        GetComponent<TutorialScript>().RetryTutorial();
    }

}
