/*
 * Runs the whole menu flow as a page state machine: UIpage picks which block of Update runs each
 * frame, and that block switches its own panel on and the others off, swaps the music clip and
 * reads the arrow, Z and X keys. The blocks are separate if statements checked in order 0 to 7, so
 * a page set in one block can run in a later block during the same frame. For that reason some Z
 * presses start DisableKeyInput, a short lock that keeps one press from acting on two pages.
 * Choosing a difficulty moves to the game page and starts the enemy's barrage coroutine by name,
 * or hands the start to a waiting coroutine while the enemy is inactive. No code in this class
 * sets pages 2 or 3; they are reached only through SetUIPage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Root panel of the start menu. ColorStart to ColorExit below are its highlights, in StartPage
    /// order 0 to 4, and Update shows exactly one at a time.
    /// </summary>
    public GameObject StartUI;
    public GameObject ColorStart;
    public GameObject ColorStory;
    public GameObject ColorManual;
    public GameObject ColorCredit;
    public GameObject ColorExit;

    public GameObject GameUI;

    public GameObject ClearUI;

    public GameObject GameOverUI;

    public GameObject StoryUI;

    public GameObject ManualUI;

    public GameObject CreditUI;

    public GameObject DifficultyUI;
    /// <summary>
    /// Highlights on the difficulty page for Difficulty 0 to 3, in this order; one is active at a
    /// time.
    /// </summary>
    public GameObject EasyBack;
    public GameObject NormalBack;
    public GameObject HardBack;
    public GameObject UltimateBack;
    /// <summary>
    /// Cursor highlights for the win screen's two choices (ClearPage 0 and 1); the GameOver pair
    /// below does the same for GameOverPage.
    /// </summary>
    public GameObject StartScreenBack;
    public GameObject ExitBack;
    public GameObject GameOverStartScreenBack;
    public GameObject GameOverExitBack;
    /// <summary>
    /// Switched on only while page 1 is shown and off on every other page.
    /// </summary>
    public GameObject Player;
    public GameObject Enemy;
    /// <summary>
    /// Used to start the barrage and item coroutines, and to call the reset methods when the win or
    /// game over screen returns to the start menu.
    /// </summary>
    public enemy enemy;
    public PlayerCtrl playerCtrl;
    public AttributeUI attributeUI;
    public HeartUI heartUI;
    public ItemGenerator itemGenerator;

    /// <summary>
    /// Current page: 0 start menu, 1 game, 2 win, 3 game over, 4 story, 5 difficulty, 6 manual, 7
    /// credits. A value outside 0 to 7 matches no block in Update, so panels stay as they were and
    /// input is ignored.
    /// </summary>
    private int UIpage = 0;

    /// <summary>
    /// Start menu cursor, kept in 0 to 4 by the wrap logic in Update. It is not reset when the page
    /// is left, so the cursor reappears where it was.
    /// </summary>
    private int StartPage = 0;

    /// <summary>
    /// Win screen cursor: 0 returns to the start menu, 1 quits. It is kept between visits.
    /// </summary>
    private int ClearPage = 0;

    /// <summary>
    /// Same as ClearPage, for the game over screen.
    /// </summary>
    private int GameOverPage = 0;

    /// <summary>
    /// Shared by the start, win and difficulty menus. Moving the cursor on one page therefore also
    /// delays the next step of a held arrow on another.
    /// </summary>
    private float lastCheckTime = 0;

    /// <summary>
    /// Starts at 1 and is never reset, so the difficulty page reopens on the last choice.
    /// </summary>
    private int Difficulty = 1;

    //the selected difficulty
    /*0 = easy
    1= normal
    2= hard
    3= ultimate*/

    private float disableKeyInputTime = 0.3f; // Adjust the delay time as needed.
    /// <summary>
    /// False for disableKeyInputTime seconds after DisableKeyInput starts. Some Z actions check it,
    /// so a press cannot also act on the page it just opened.
    /// </summary>
    private bool keyInputEnabled = true;

    private float lastCheckTimeDifficulty;
    private float lastCheckTimeStart = 0;
    /// <summary>
    /// Taken from this GameObject in Start. Pages 0 to 3 read it every frame, so without an
    /// AudioSource here those pages throw.
    /// </summary>
    private AudioSource audioSource;
    /// <summary>
    /// clip1 plays on the start menu, clip2 in the game and on game over, clip3 on the win screen.
    /// Pages 4 to 7 leave the current clip playing.
    /// </summary>
    public AudioClip clip1;
    public AudioClip clip2;
    public AudioClip clip3;

    

    /// <summary>
    /// Plays clip1 before the first Update runs. Update's check then finds clip1 already set and
    /// does not restart it.
    /// </summary>
    void Start()
    {
        // Get the Audio Source component attached to the UIManager GameObject
        audioSource = GetComponent<AudioSource>();
        audioSource.clip = clip1;
        audioSource.Play();

    }


    // Update is called once per frame
    void Update()
    {


        // Start menu. The panel toggles below run on every frame of this page, not only on entry.
        if (UIpage == 0)
        {
            //shows the start menu
            if (audioSource.clip != clip1)
            {
                // The clip is set and played only when it changes, so the track is not restarted
                // each frame.
                audioSource.clip = clip1;
                audioSource.Play();
            }
            

            // A new press moves the cursor at once; a held arrow then steps once per 0.125 s, about 8
            // times a second instead of once per frame.
            if (Time.time - lastCheckTime > 0.125f || Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.UpArrow))
            {
                // Reset whenever the gate opens, even with no arrow held. A held arrow therefore
                // takes its next step a full 0.125 s after the press.
                lastCheckTime = Time.time;

                if (Input.GetKey(KeyCode.DownArrow))
                {
                    StartPage++;
                    // Wraps down past the last item: 4 + 1 = 5, and 5 % 5 = 0, back to the first
                    // item.
                    StartPage = StartPage % 5;
                }


                if (Input.GetKey(KeyCode.UpArrow))
                {
                    StartPage--;
                    // C# % keeps the sign of the left side, so -1 % 5 is -1; the negative case
                    // adds 5 instead: 0 - 1 = -1, and -1 + 5 = 4, the Exit item. Holding both
                    // arrows steps down and then up in the same pass, leaving the cursor where it
                    // was.
                    if (StartPage >= 0)
                    {
                        StartPage = StartPage % 5;
                    }
                    else
                    {
                        StartPage = StartPage + 5;
                    }
                }
            }

            // Uses GetKey, so a Z still held when this page appears also opens the difficulty
            // page. keyInputEnabled blocks this during the lock started when the win or game over
            // screen returns here.
            if (StartPage == 0 && Input.GetKey(KeyCode.Z) && keyInputEnabled)
            {
                UIpage = 5;
            }

            if (StartPage == 1 && Input.GetKey(KeyCode.Z))
            {
                UIpage = 4;
            }

            // X moves the cursor to Exit rather than going back; the next Z then quits.
            if (Input.GetKeyDown(KeyCode.X))
            {
                StartPage = 4;
            }



            StartUI.SetActive(true);
            if (StartPage == 0)
            {
                ColorStart.SetActive(true);
                ColorStory.SetActive(false);
                ColorManual.SetActive(false);
                ColorCredit.SetActive(false);
                ColorExit.SetActive(false);
                // On the first frame of a Z press this also starts the lock. StartCoroutine runs
                // DisableKeyInput up to its first yield at once, so keyInputEnabled is already
                // false when the difficulty block runs later in this same Update, and the press
                // does not also choose a difficulty.
                if (Input.GetKeyDown(KeyCode.Z))
                {
                    UIpage = 5;
                    StartCoroutine(DisableKeyInput());
                }
            }
            if (StartPage == 1)
            {
                ColorStart.SetActive(false);
                ColorStory.SetActive(true);
                ColorManual.SetActive(false);
                ColorCredit.SetActive(false);
                ColorExit.SetActive(false);
                if (Input.GetKeyDown(KeyCode.Z))
                {
                    UIpage = 4;
                    StartCoroutine(DisableKeyInput());
                }

            }
            if (StartPage == 2)
            {
                ColorStart.SetActive(false);
                ColorStory.SetActive(false);
                ColorManual.SetActive(true);
                ColorCredit.SetActive(false);
                ColorExit.SetActive(false);
                if (Input.GetKeyDown(KeyCode.Z))
                {
                    UIpage = 6;
                    StartCoroutine(DisableKeyInput());
                }

            }
            if (StartPage == 3)
            {
                ColorStart.SetActive(false);
                ColorStory.SetActive(false);
                ColorManual.SetActive(false);
                ColorCredit.SetActive(true);
                ColorExit.SetActive(false);
                if (Input.GetKeyDown(KeyCode.Z))
                {
                    UIpage = 7;
                    StartCoroutine(DisableKeyInput());
                }

            }
            if (StartPage == 4)
            {
                ColorStart.SetActive(false);
                ColorStory.SetActive(false);
                ColorManual.SetActive(false);
                ColorCredit.SetActive(false);
                ColorExit.SetActive(true);
                if (Input.GetKeyDown(KeyCode.Z))
                {
                    // Application.Quit has no effect in the Unity editor, only in a built player.
                    Application.Quit();
                }
            }
            // Hides every other panel and the player and enemy, so only the start menu shows,
            // whichever page came before.
            GameUI.SetActive(false);
            ClearUI.SetActive(false);
            GameOverUI.SetActive(false);
            StoryUI.SetActive(false);
            DifficultyUI.SetActive(false);
            Player.SetActive(false);
            Enemy.SetActive(false);
            ManualUI.SetActive(false);
            CreditUI.SetActive(false);
        }

        // Game page. Player and Enemy are activated here, one frame after a difficulty is chosen,
        // because this block comes before the difficulty block in Update.
        if (UIpage == 1)
        {
            if (audioSource.clip != clip2)
            {
                audioSource.clip = clip2;
                audioSource.Play();
            }

            //shows the game

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Escape quits the application directly; this page offers no way back to the menu.
                Application.Quit();
            }

            StartUI.SetActive(false);
            GameUI.SetActive(true);
            ClearUI.SetActive(false);
            GameOverUI.SetActive(false);
            StoryUI.SetActive(false);
            DifficultyUI.SetActive(false);
            Player.SetActive(true);
            Enemy.SetActive(true);
            ManualUI.SetActive(false);
            CreditUI.SetActive(false);
        }

        // Win screen. Its cursor steps with the same throttle as the start menu but wraps over two
        // items.
        if (UIpage == 2)
        {
            if (audioSource.clip != clip3)
            {
                audioSource.clip = clip3;
                audioSource.Play();
            }

            //shows the win screen
            StartUI.SetActive(false);
            GameUI.SetActive(false);
            ClearUI.SetActive(true);
            GameOverUI.SetActive(false);
            StoryUI.SetActive(false);
            DifficultyUI.SetActive(false);
            Player.SetActive(false);
            Enemy.SetActive(false);
            ManualUI.SetActive(false);
            CreditUI.SetActive(false);



            if (Time.time - lastCheckTime > 0.125f || Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.UpArrow))
            {
                lastCheckTime = Time.time;

                if (Input.GetKey(KeyCode.DownArrow))
                {
                    ClearPage++;
                    ClearPage = ClearPage % 2;
                    Debug.Log(ClearPage);
                }


                if (Input.GetKey(KeyCode.UpArrow))
                {
                    ClearPage--;
                    Debug.Log(ClearPage);
                    if (ClearPage >= 0)
                    {
                        ClearPage = ClearPage % 2;
                    }
                    else
                    {
                        // -1 + 2 = 1, so moving up from the first item selects Exit.
                        ClearPage = ClearPage + 2;
                    }
                }
            }
            if (ClearPage == 0)
            {
                StartScreenBack.SetActive(true);
                ExitBack.SetActive(false);
                if (Input.GetKeyDown(KeyCode.Z) && keyInputEnabled)
                {
                    UIpage = 0;
                    // Resets the player, enemy, attribute and heart components before returning.
                    // The start page runs on the next frame, and the lock keeps a still-held Z
                    // from opening the difficulty page through the GetKey check there.
                    playerCtrl.Reset();
                    enemy.EnemyReset();
                    attributeUI.IconReset();
                    heartUI.HeartReset();
                    StartCoroutine(DisableKeyInput());
                }

            }
            if (ClearPage == 1)
            {
                StartScreenBack.SetActive(false);
                ExitBack.SetActive(true);
                if (Input.GetKeyDown(KeyCode.Z))
                {
                    Application.Quit();
                }

            }
        }
        // Game over screen. Unlike the other menus, its cursor moves only on new presses and does
        // not repeat while an arrow is held.
        if (UIpage == 3)
        {
            if (audioSource.clip != clip2)
            {
                audioSource.clip = clip2;
                audioSource.Play();
            }
            //game over screen where the player presses start again or exit
            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                GameOverPage++;
                GameOverPage = GameOverPage % 2;
                Debug.Log(GameOverPage);
            }


            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                GameOverPage--;
                Debug.Log(GameOverPage);
                if (GameOverPage >= 0)
                {
                    GameOverPage = GameOverPage % 2;
                }
                else
                {
                    GameOverPage = GameOverPage + 2;
                }
            }

            if (GameOverPage == 0)
            {
                GameOverStartScreenBack.SetActive(true);
                GameOverExitBack.SetActive(false);
                if (Input.GetKeyDown(KeyCode.Z) && keyInputEnabled)
                {
                    UIpage = 0;
                    // Same reset sequence and lock as the win screen.
                    playerCtrl.Reset();
                    enemy.EnemyReset();
                    attributeUI.IconReset();
                    heartUI.HeartReset();
                    StartCoroutine(DisableKeyInput());
                }

            }
            if (GameOverPage == 1)
            {
                GameOverStartScreenBack.SetActive(false);
                GameOverExitBack.SetActive(true);
                if (Input.GetKeyDown(KeyCode.Z))
                {
                    Application.Quit();
                }

            }
            StartUI.SetActive(false);
            GameUI.SetActive(false);
            ClearUI.SetActive(false);
            GameOverUI.SetActive(true);
            StoryUI.SetActive(false);
            DifficultyUI.SetActive(false);
            Player.SetActive(false);
            Enemy.SetActive(false);
            ManualUI.SetActive(false);
            CreditUI.SetActive(false);
        }

        // Story page. Holding X returns to the start menu, and the music is left unchanged.
        if (UIpage == 4)
        {
            //shows a little description of te game
            StartUI.SetActive(false);
            GameUI.SetActive(false);
            ClearUI.SetActive(false);
            GameOverUI.SetActive(false);
            StoryUI.SetActive(true);
            DifficultyUI.SetActive(false);
            Player.SetActive(false);
            Enemy.SetActive(false);
            ManualUI.SetActive(false);
            CreditUI.SetActive(false);

            if (Input.GetKey(KeyCode.X))
            {
                UIpage = 0;
            }
        }

        if(UIpage == 5)
        {
            StartUI.SetActive(false);
            GameUI.SetActive(false);
            ClearUI.SetActive(false);
            GameOverUI.SetActive(false);
            StoryUI.SetActive(false);
            DifficultyUI.SetActive(true);
            Player.SetActive(false);
            Enemy.SetActive(false);
            ManualUI.SetActive(false);
            CreditUI.SetActive(false);
            if (Input.GetKey(KeyCode.X))
            {
                UIpage = 0;
            }

            






            // Same throttle as the start menu; here the right and left arrows act like down and
            // up.
            if (Time.time - lastCheckTime > 0.125f || Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.RightArrow)
                || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.LeftArrow))
            {
                lastCheckTime = Time.time;

                if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.RightArrow))
                {
                    Difficulty++;
                    // Wraps over four levels: 3 + 1 = 4, and 4 % 4 = 0 (easy).
                    Difficulty = Difficulty % 4;
                    Debug.Log(Difficulty);
                }


                if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.LeftArrow))
                {
                    Difficulty--;
                    Debug.Log(Difficulty);
                    if (Difficulty >= 0)
                    {
                        Difficulty = Difficulty % 4;
                    }
                    else
                    {
                        // 0 - 1 = -1, and -1 + 4 = 3 (ultimate).
                        Difficulty = Difficulty + 4;
                    }
                }
            }

            if (Difficulty == 0)
            {
                EasyBack.SetActive(true);
                NormalBack.SetActive(false);
                HardBack.SetActive(false);
                UltimateBack.SetActive(false);
                // The lock check makes the Z press that opened this page from the start menu do
                // nothing here.
                if (keyInputEnabled && Input.GetKeyDown(KeyCode.Z))
                {
                    Debug.Log("easy");
                    UIpage = 1;

                    // Unity does not start coroutines on an inactive object. When enemy's object
                    // is inactive, the start is handed to a coroutine on this manager that waits
                    // for the object to be activated.
                    GameObject enemyGameObject = enemy.gameObject;
                    if (enemyGameObject.activeSelf)
                    {
                        // The coroutine is named by a string, so the name must exactly match a
                        // method on the enemy component; a mismatch shows up only at run time.
                        enemy.StartCoroutine("BarrageEasyCoroutine");
                    }
                    else
                    {
                        StartCoroutine(CheckEnemyActiveEasy(enemyGameObject));
                    }

                    // Only the easy branch starts item generation, using the same wait-if-inactive
                    // pattern as the enemy.
                    GameObject itemGeneratorGameObject = itemGenerator.gameObject;
                    if (itemGeneratorGameObject.activeSelf)
                    {
                        itemGenerator.StartCoroutine("GenerateItem");
                    }
                    else
                    {
                        StartCoroutine(CheckItemGenActiveEasy(itemGeneratorGameObject));
                    }

                    
                }

            }
            // Normal, hard and ultimate repeat the easy branch with their own barrage coroutine
            // and without the item generator.
            if (Difficulty == 1)
            {
                EasyBack.SetActive(false);
                NormalBack.SetActive(true);
                HardBack.SetActive(false);
                UltimateBack.SetActive(false);
                if (keyInputEnabled && Input.GetKeyDown(KeyCode.Z))
                {
                    Debug.Log("normal");
                    UIpage = 1;

                    GameObject enemyGameObject = enemy.gameObject;
                    if (enemyGameObject.activeSelf)
            {
                enemy.StartCoroutine("BarrageNormalCoroutine");
            }
            else
            {
                StartCoroutine(CheckEnemyActiveNormal(enemyGameObject));
            }
            
                }

            }
            if (Difficulty == 2)
            {
                EasyBack.SetActive(false);
                NormalBack.SetActive(false);
                HardBack.SetActive(true);
                UltimateBack.SetActive(false);
                if (keyInputEnabled && Input.GetKeyDown(KeyCode.Z))
                {
                    Debug.Log("hard");
                    UIpage = 1;

                    GameObject enemyGameObject = enemy.gameObject;
                    if (enemyGameObject.activeSelf)
            {
                enemy.StartCoroutine("BarrageHardCoroutine");
            }
            else
            {
                StartCoroutine(CheckEnemyActiveHard(enemyGameObject));
            }
            
                }

            }
            if (Difficulty == 3)
            {
                EasyBack.SetActive(false);
                NormalBack.SetActive(false);
                HardBack.SetActive(false);
                UltimateBack.SetActive(true);
                if (keyInputEnabled && Input.GetKeyDown(KeyCode.Z))
                {
                    Debug.Log("ultimate");
                    UIpage = 1;

                    GameObject enemyGameObject = enemy.gameObject;
                            if (enemyGameObject.activeSelf)
            {
                enemy.StartCoroutine("BarrageUltimateCoroutine");
            }
            else
            {
                StartCoroutine(CheckEnemyActiveUltimate(enemyGameObject));
            }
                }

            }

        }
        // Manual page. Like story and credits, it returns to the start menu while X is held.
        if (UIpage == 6)
        {
            StartUI.SetActive(false);
            GameUI.SetActive(false);
            ClearUI.SetActive(false);
            GameOverUI.SetActive(false);
            StoryUI.SetActive(false);
            DifficultyUI.SetActive(false);
            Player.SetActive(false);
            Enemy.SetActive(false);
            ManualUI.SetActive(true);
            CreditUI.SetActive(false);
            if (Input.GetKey(KeyCode.X))
            {
                UIpage = 0;
            }

        }

        // Credits page, with the same X return as the manual page.
        if (UIpage == 7)
        {
            StartUI.SetActive(false);
            GameUI.SetActive(false);
            ClearUI.SetActive(false);
            GameOverUI.SetActive(false);
            StoryUI.SetActive(false);
            DifficultyUI.SetActive(false);
            Player.SetActive(false);
            Enemy.SetActive(false);
            ManualUI.SetActive(false);
            CreditUI.SetActive(true);
            if (Input.GetKey(KeyCode.X))
            {
                UIpage = 0;
            }

        }


    }


    /// <summary>
    /// Sets the page without any range check. Update applies it on its next run.
    /// </summary>
    public void SetUIPage(int page)
    {
        UIpage = page;
    }


       /// <summary>
       /// Clears keyInputEnabled, waits disableKeyInputTime seconds of scaled game time, then sets
       /// it again. If a second lock starts while one is running, the first one re-enables input
       /// when its own wait ends.
       /// </summary>
       IEnumerator DisableKeyInput()
    {
        keyInputEnabled = false;
        yield return new WaitForSeconds(disableKeyInputTime);
        keyInputEnabled = true;
    }

/// <summary>
/// Checks once per frame until the object becomes active, then starts the easy barrage on the
/// enemy. It has no time limit, and it ends early if this manager's GameObject is deactivated or
/// destroyed.
/// </summary>
private IEnumerator CheckEnemyActiveEasy(GameObject enemyGameObject)
{
    while (enemyGameObject.activeSelf == false)
    {
        yield return null;
    }
    enemy.StartCoroutine("BarrageEasyCoroutine");
}

/// <summary>
/// Same wait for the item generator's object, then starts its item coroutine by name.
/// </summary>
private IEnumerator CheckItemGenActiveEasy(GameObject itemGeneratorGameObject)
{
    while (itemGeneratorGameObject.activeSelf == false)
    {
        yield return null;
    }
    itemGenerator.StartCoroutine("GenerateItem");
}

/// <summary>
/// Same wait as the easy version, then starts the normal barrage.
/// </summary>
private IEnumerator CheckEnemyActiveNormal(GameObject enemyGameObject)
{
    while (enemyGameObject.activeSelf == false)
    {
        yield return null;
    }
    enemy.StartCoroutine("BarrageNormalCoroutine");
}

/// <summary>
/// Same wait, then starts the hard barrage.
/// </summary>
private IEnumerator CheckEnemyActiveHard(GameObject enemyGameObject)
{
    while (enemyGameObject.activeSelf == false)
    {
        yield return null;
    }
    enemy.StartCoroutine("BarrageHardCoroutine");
}

/// <summary>
/// Same wait, then starts the ultimate barrage.
/// </summary>
private IEnumerator CheckEnemyActiveUltimate(GameObject enemyGameObject)
{
    while (enemyGameObject.activeSelf == false)
    {
        yield return null;
    }
    enemy.StartCoroutine("BarrageUltimateCoroutine");
}


}
