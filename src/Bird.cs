/*
 * Runs the player's flapping body and its lives. Update holds the body at its starting x and turns
 * each click into an upward push. Collision callbacks decide, in this order, whether a hit is
 * soaked up by the shield, passed through as a trigger, ignored, turned into a one-time continue
 * offer, or costs a life. Trigger contacts add to InGameData's cookie and crystal counts and
 * deactivate the item. The continue offer freezes time and the body until UseCrystal or a finished
 * video reaches GoOn, or until Decline ends the run; a lost life clears ColumnPool's field and
 * sets GameControl.gameStart false until StartAgain runs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;


public class Bird : MonoBehaviour
{
    public float upForce;
    public bool isDead;

    public Animator anim;
    public Rigidbody2D rb2d;

    /// <summary>
    /// Public statics shared by every Bird. Start clears them, so a power still active when a run
    /// ends doesn't carry over to a new Bird.
    /// </summary>
    public static bool power1;
    public static bool power2;
    public static bool power3;

    /// <summary>
    /// Lives left. The continue offer opens on a hit that finds this at 1, and the life-losing path
    /// clamps it at 0.
    /// </summary>
    public int hp = 1;
    /// <summary>
    /// Set while a contact persists outside power 2. It makes the next collision entry switch the
    /// collider to a trigger instead of costing a life, until OnCollisionExit2D clears it.
    /// </summary>
    private bool colFix;

    /// <summary>
    /// Limits the continue offer to once per Bird, because OnCollisionEnter2D sets it and nothing
    /// here resets it.
    /// </summary>
    public bool adshown;
    public GameObject adPanel;
    public GameObject hitObject;
    public GameObject crybutton;
    public GameObject watchbutton;
    /// <summary>
    /// Captured in Start; Update puts x back to this each frame, so contacts can't push the body
    /// sideways.
    /// </summary>
    public float startXpos;

    public GameObject coockieBurst;
    public GameObject crystalBurst;
    public GameObject lostLifeEffect;

    public GameObject startAgainPanel;

    Renderer shield1;
    Renderer shield2;
    AudioManager am;

    /// <summary>
    /// Counts flaps while InGameData reports a first login; the fifth flap calls FirstPlay(1).
    /// </summary>
    private int tapcount;
    public GameObject tapobject;
    /// <summary>
    /// Set after a life is lost and cleared on collision exit. While it is set, further collision
    /// entries return early, so overlapping contacts cost only one life.
    /// </summary>
    bool killed;

    private void Awake()
    {
        // Child 2 is the object that power 3 switches on. Its first two children's renderers move
        // to the Foreground layer with orders 1 and 2, so the second draws over the first.
        shield1 = gameObject.transform.GetChild(2).gameObject.transform.GetChild(0).GetComponent<Renderer>();
        shield1.sortingLayerName = "Foreground";
        shield1.sortingOrder = 1;

        shield2 = gameObject.transform.GetChild(2).gameObject.transform.GetChild(1).GetComponent<Renderer>();
        shield2.sortingLayerName = "Foreground";
        shield2.sortingOrder = 2;
    }
    // Use this for initialization
    void Start()
    {
        power1 = false;
        power2 = false;
        power3 = false;

        anim = GetComponent<Animator>();
        rb2d = GetComponent<Rigidbody2D>();

        // Both checks run in turn, so premium's 3 replaces freelife's 2 when both are set.
        if (InGameData.freelife)
        {
            hp = 2;
        }
        if (InGameData.premium)
        {
            hp = 3;
        }
        startXpos = transform.position.x;
        am = GameObject.Find("Audio").GetComponent<AudioManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // A hit can shift x; snapping it back every frame keeps the body in one column of the
        // screen.
        if (transform.position.x != startXpos)
        {
            transform.position = new Vector2(startXpos, transform.position.y);
        }
        // A flap needs the body alive, a press this frame, and a dynamic body. The body is
        // kinematic during the continue offer and after a lost life. The game must also not be
        // paused.
        if (isDead == false && Input.GetMouseButtonDown(0) && rb2d.isKinematic == false && GameControl.instance.gamePause == false)
        {
            if (InGameData.isFirstLogin())
            {
                // Each tutorial flap hides the hint and brings it back 0.4 s later through
                // ActiveDeactiveTap.
                StartCoroutine("ActiveDeactiveTap");
                tapcount++;
                if (tapcount > 4)
                {
                    InGameData.FirstPlay(1);
                    tapobject.SetActive(false);
                }
            }
            else
            {
                tapobject.SetActive(false);
            }

            anim.SetTrigger("Flap");
            // Zeroing velocity first makes every flap equal: a body falling fast and one at rest
            // get the same climb from upForce.
            rb2d.velocity = Vector2.zero;
            rb2d.AddForce(new Vector2(0, upForce));
        }

    }

    /// <summary>
    /// Hides the tap hint briefly. WaitForSeconds uses scaled time, and the hint returns only if
    /// the body is still alive.
    /// </summary>
    IEnumerator ActiveDeactiveTap()
    {
        tapobject.SetActive(false);
        yield return new WaitForSeconds(0.4f);
        if (isDead == false)
        {
            tapobject.SetActive(true);
        }
    }

    /// <summary>
    /// Values other than 1 to 3 do nothing. A stored power is spent only when that power isn't
    /// already active and its InGameData count is above 0. Powers 1 and 2 last 15 s; power 3 lasts
    /// until the next collision.
    /// </summary>
    public void SetPowerUp(int power)
    {
        if (power == 1)
        {
            if (!power1)
            {
                if (InGameData.power1 > 0)
                {
                    InGameData.power1--;
                    StartCoroutine(PowerOne());
                }
            }
        }
        else if (power == 2)
        {
            if (!power2)
            {
                if (InGameData.power2 > 0)
                {
                    InGameData.power2--;
                    StartCoroutine(PowerTwo());
                }
            }
        }
        else if (power == 3)
        {
            if (!power3)
            {
                if (InGameData.power3 > 0)
                {
                    InGameData.power3--;
                    power3 = true;
                    gameObject.transform.GetChild(2).gameObject.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// Making the collider a trigger stops solid collision callbacks, so obstacles pass through for
    /// 15 s while child 0 is shown. The wait uses scaled time, so it stops while timeScale is 0.
    /// </summary>
    IEnumerator PowerOne()
    {
        power1 = true;
        GetComponent<Collider2D>().isTrigger = true;
        gameObject.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(15);
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
        GetComponent<Collider2D>().isTrigger = false;
        power1 = false;
    }

    /// <summary>
    /// Works like PowerOne with child 1. OnCollisionEnter2D and OnCollisionStay2D also check
    /// power2.
    /// </summary>
    IEnumerator PowerTwo()
    {
        power2 = true;
        GetComponent<Collider2D>().isTrigger = true;
        gameObject.transform.GetChild(1).gameObject.SetActive(true);
        yield return new WaitForSeconds(15);
        gameObject.transform.GetChild(1).gameObject.SetActive(false);
        GetComponent<Collider2D>().isTrigger = false;
        power2 = false;
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        Debug.LogError("Collider");
        am.PlayEffects("collide");

        // The shield absorbs exactly one hit and is used up, before any other rule applies.
        if (power3)
        {
            power3 = false;
            gameObject.transform.GetChild(2).gameObject.SetActive(false);
            return;
        }

        // Turning the collider into a trigger lets the body slide out of a contact it is stuck in.
        // If colFix caused this, OnCollisionExit2D makes the collider solid again.
        if (power2 || colFix)
        {
            GetComponent<Collider2D>().isTrigger = true;
            return;
        }
        if (killed)
        {
            return;
        }

        // The offer appears only on the last life and only once. hp stays at 1, so after the
        // player goes on, the next hit takes the life-losing path and ends the run.
        if (adshown == false && hp == 1)
        {
            adPanel.SetActive(true);
            tapobject.SetActive(false);
            GameControl.instance.pauseObj.SetActive(false);
            // The crystal button needs at least one crystal; the video button needs a non-premium
            // player and a ready rewarded video.
            crybutton.GetComponent<Button>().interactable = InGameData.cystals > 0;

            if (!InGameData.premium)
            {
                watchbutton.GetComponent<Button>().interactable = Advertisement.IsReady("rewardedVideo");
            }
            else
            {
                watchbutton.GetComponent<Button>().interactable = false;
            }
            // Kept so that GoOn can move the obstacle that was hit out of the way.
            hitObject = other.gameObject;
            adshown = true;
            rb2d.bodyType = RigidbodyType2D.Kinematic;
            GameControl.instance.gamePause = true;
            // A timeScale of 0 together with a kinematic body freezes play until GoOn or Decline
            // restores it.
            Time.timeScale = 0f;
            return;
        }
        rb2d.velocity = Vector2.zero;
        hp--;
        // The decremented hp picks the bar to show. For example, premium starts at 3: the first
        // hit leaves 2 and shows hb1, and the second leaves 1 and shows hb2. A third hit then
        // opens the offer, and a hit after that leaves 0 and shows hb3.
        if (hp == 2)
        {
            GameControl.instance.hb1.SetActive(true);
        }
        else if (hp == 1)
        {
            GameControl.instance.hb2.SetActive(true);
        }
        else
        {
            GameControl.instance.hb3.SetActive(true);
        }
        StartCoroutine(lostLife());

        Debug.Log("hp " + hp);
        tapobject.SetActive(false);
        killed = true;
        // Reaching 0 marks the body dead, which blocks flaps and hint blinks, and tells
        // GameControl.
        if (hp <= 0)
        {
            hp = 0;
            isDead = true;
            tapobject.SetActive(false);
            anim.SetTrigger("Die");
            GameControl.instance.BirdDied();
        }
    }
    void OnCollisionStay2D(Collision2D collision)
    {
        // Any lasting contact outside power 2 arms colFix, so a re-entry while still overlapping
        // doesn't take a life.
        if (power2 == false)
            colFix = true;
    }
    void OnCollisionExit2D(Collision2D collision)
    {
        if (colFix)
        {
            GetComponent<Collider2D>().isTrigger = false;
            colFix = false;
        }
        if (killed)
        {
            killed = false;
        }
    }
    /// <summary>
    /// Each tag adds a fixed amount: Cookie 1, BCookies5/10/15/20 add 5, 10, 15 or 20 cookies,
    /// Crystal 1, and BCry2 to BCry5 add 2 to 5 crystals. Deactivating the item frees it for
    /// ColumnPool to reuse.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Cookie"))
        {
            Debug.Log("Cookie collected");
            StartCoroutine(burstEffect(coockieBurst, collision.gameObject.transform));
            InGameData.cookies += 1;
            Debug.Log("cc" + InGameData.cookies);
            am.PlayEffects("cookie");
            collision.gameObject.SetActive(false);
        }
        else if (collision.gameObject.CompareTag("Crystal"))
        {
            StartCoroutine(burstEffect(crystalBurst, collision.gameObject.transform));
            InGameData.cystals += 1;
            am.PlayEffects("crystal");
            collision.gameObject.SetActive(false);
        }
        else if (collision.gameObject.CompareTag("BCookies5"))
        {
            StartCoroutine(burstEffect(coockieBurst, collision.gameObject.transform));
            InGameData.cookies += 5;
            am.PlayEffects("cookie");
            collision.gameObject.SetActive(false);
        }
        else if (collision.gameObject.CompareTag("BCookies10"))
        {
            StartCoroutine(burstEffect(coockieBurst, collision.gameObject.transform));
            InGameData.cookies += 10;
            am.PlayEffects("cookie");
            collision.gameObject.SetActive(false);
        }
        else if (collision.gameObject.CompareTag("BCookies15"))
        {
            StartCoroutine(burstEffect(coockieBurst, collision.gameObject.transform));
            InGameData.cookies += 15;
            am.PlayEffects("cookie");
            collision.gameObject.SetActive(false);
        }
        else if (collision.gameObject.CompareTag("BCookies20"))
        {
            StartCoroutine(burstEffect(coockieBurst, collision.gameObject.transform));
            InGameData.cookies += 20;
            am.PlayEffects("cookie");
            collision.gameObject.SetActive(false);
        }
        else if (collision.gameObject.CompareTag("BCry2"))
        {
            StartCoroutine(burstEffect(crystalBurst, collision.gameObject.transform));
            InGameData.cystals += 2;
            am.PlayEffects("crystal");
            collision.gameObject.SetActive(false);
        }
        else if (collision.gameObject.CompareTag("BCry3"))
        {
            StartCoroutine(burstEffect(crystalBurst, collision.gameObject.transform));
            InGameData.cystals += 3;
            am.PlayEffects("crystal");
            collision.gameObject.SetActive(false);
        }
        else if (collision.gameObject.CompareTag("BCry4"))
        {
            StartCoroutine(burstEffect(crystalBurst, collision.gameObject.transform));
            InGameData.cystals += 4;
            am.PlayEffects("crystal");
            collision.gameObject.SetActive(false);
        }
        else if (collision.gameObject.CompareTag("BCry5"))
        {
            StartCoroutine(burstEffect(crystalBurst, collision.gameObject.transform));
            InGameData.cystals += 5;
            am.PlayEffects("crystal");
            collision.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// One shared effect object per item type is moved to the item, shown, and hidden 1.5 s later
    /// in scaled time.
    /// </summary>
    IEnumerator burstEffect(GameObject effect, Transform objectPos)
    {
        effect.transform.position = objectPos.position;
        Debug.Log("Effcts: " + effect.transform.position);
        effect.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        effect.SetActive(false);
    }

    IEnumerator lostLife()
    {
        GameObject columnPool = GameObject.Find("GameControl");

        // Every pooled column is parked at (-26, -16), and pooled cookies and crystals are
        // deactivated, so play resumes on an empty field.
        for (int i = 0; i < columnPool.GetComponent<ColumnPool>().columns.Length; i++)
        {
            columnPool.GetComponent<ColumnPool>().columns[i].transform.position = new Vector2(-26, -16);
        }
        for (int i = 0; i < columnPool.GetComponent<ColumnPool>().crystals.Length; i++)
        {
            columnPool.GetComponent<ColumnPool>().crystals[i].SetActive(false);
        }
        for (int i = 0; i < columnPool.GetComponent<ColumnPool>().cookies.Length; i++)
        {
            columnPool.GetComponent<ColumnPool>().cookies[i].SetActive(false);
        }

        lostLifeEffect.transform.position = transform.position;
        lostLifeEffect.SetActive(true);
        // A layer of -1 with normalized time 0 restarts the LifeLost clip from its first frame
        // each time.
        lostLifeEffect.GetComponent<Animator>().Play("LifeLost", -1, 0);


        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        // Setting gameStart false halts ColumnPool.Update's timers and spawning until StartAgain
        // sets it true.
        GameControl.instance.gameStart = false;
        yield return new WaitForSeconds(0.5f);
        lostLifeEffect.SetActive(false);
        startAgainPanel.SetActive(true);
    }
    /// <summary>
    /// The start-again panel's button undoes what lostLife did, and ColumnPool spawns again.
    /// </summary>
    public void StartAgain()
    {
        startAgainPanel.SetActive(false);
        gameObject.GetComponent<SpriteRenderer>().enabled = true;
        gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        GameControl.instance.gameStart = true;
    }

    /// <summary>
    /// The continue offer's crystal button: one crystal buys going on.
    /// </summary>
    public void UseCrystal()
    {
        // The crystal button was enabled only when the count was above 0.
        InGameData.cystals--;
        InGameData.SaveDataForUseCrystal();
        GoOn();
    }

    /// <summary>
    /// The continue offer's video button: going on once the rewarded video has finished.
    /// </summary>
    public void WatchVideo()
    {
        Advertisement.Show("rewardedVideo", new ShowOptions
        {
            resultCallback = (result) =>
            {
                // Only a finished video goes on; a skipped or failed one leaves the offer open and
                // time frozen.
                if (result == ShowResult.Finished)
                {
                    GoOn();
                }
            }
        });
    }

    /// <summary>
    /// Undoes the freeze of the continue offer and moves the column that was hit out of the way.
    /// </summary>
    void GoOn()
    {
        adPanel.SetActive(false);
        Time.timeScale = 1f;
        rb2d.bodyType = RigidbodyType2D.Dynamic;
        GameControl.instance.gamePause = false;
        GameControl.instance.pauseObj.SetActive(true);
        // Same park position that lostLife uses for columns.
        hitObject.transform.position = new Vector2(-26, -16);
    }

    /// <summary>
    /// Declining the continue offer ends the run as the loss of the last life does.
    /// </summary>
    public void Decline()
    {
        adPanel.SetActive(false);
        Time.timeScale = 1f;
        // hp goes straight to 0 whatever it was, and hb3 shows as on the last life-losing hit.
        hp = 0;
        isDead = true;
        GameControl.instance.hb3.SetActive(true);
        anim.SetTrigger("Die");
        GameControl.instance.BirdDied();
    }

    IEnumerator pauseGame()
    {
        yield return new WaitForSeconds(0.5f);
        Time.timeScale = 0f;
    }
}
