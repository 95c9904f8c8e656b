/*
 * Builds fixed pools of columns and collectible items in Start and recycles them in turn while
 * GameControl.gameStart is true. The column prefab depends on GameControl.worldno, and every item
 * begins inactive. Every spawnRate seconds, Update moves the next column to spawnXPosition at a
 * height from randomController. Past the check thresholds, it also sets the column's two children
 * to fixed heights that sit closer together. Update may then place one item ahead of the column at
 * the same height. Bird deactivates items it collects and, when a life is lost, parks the columns
 * and deactivates the cookie and crystal pools.
 */
using UnityEngine;

public class ColumnPool : MonoBehaviour {


	public GameObject heavencol;						
	public GameObject icecol;
	public GameObject hellcol;
    public GameObject cookie;
    public GameObject crystal;

    public GameObject bundleCookies1;
    public GameObject bundleCookies2;
    public GameObject bundleCookies3;
    public GameObject bundleCookies4;

    public GameObject bundleCrystal1;
    public GameObject bundleCrystal2;
    public GameObject bundleCrystal3;
    public GameObject bundleCrystal4;

    public GameObject[] columns;						
	/// <summary>
	/// Size of every pool built in Start. The column index wraps at this value, while the item
	/// indices wrap at 5.
	/// </summary>
	public int columnPoolSize = 10;					
	/// <summary>
	/// Seconds between column spawns, as measured by timeSinceLastSpawned.
	/// </summary>
	public float spawnRate = 1;                    
	public float itemspawnRate = 5;
	/// <summary>
	/// Bounds for column heights; float Random.Range includes both ends.
	/// </summary>
	public float columnMin = -1.25f;					
	public float columnMax = 2;					
                      
	public GameObject[] cookies;						
    public GameObject[] crystals;

    public GameObject[] bcookies1;
    public GameObject[] bcrystals1;
    public GameObject[] bcookies2;
    public GameObject[] bcrystals2;
    public GameObject[] bcookies3;
    public GameObject[] bcrystals3;
    public GameObject[] bcookies4;
    public GameObject[] bcrystals4;

    private int currentColumn;							
	private int currentCookie;
    private int currentCrystal;

    private int currentcookibundle1;
    private int currentcookibundle2;
    private int currentcookibundle3;
    private int currentcookibundle4;
   
    private int currentcrystalbundle1;
    private int currentcrystalbundle2;
    private int currentcrystalbundle3;
    private int currentcrystalbundle4;


    /// <summary>
    /// Position where new pool objects are instantiated.
    /// </summary>
    private Vector2 objectPoolPosition = new Vector2(-15, -25);
    private Vector2 objectPoolPositionpower = new Vector2(-15, -25);
    public float timeSinceLastSpawned;
	float spawnXPosition = 5f;
	float itemspawnXPosition = 5f;
	float itemspawnTime = 7;

	/// <summary>
	/// Scores are compared with &gt;, so a score equal to a threshold stays in the lower tier.
	/// </summary>
	public float check1 = 12;
	public float check2 = 24;
	public float check3 = 36;
	public float check4 = 50;


    [Header("Dratetec")]
    private float height;
    /// <summary>
    /// Starts at 0, so a first height between 0 and 1 already counts as a repeat.
    /// </summary>
    private float oldNumber;

    void Start ()
	{
		timeSinceLastSpawned = 0f;

		// The arrays are replaced here, so anything assigned to them in the inspector is
		// discarded.
		columns = new GameObject[columnPoolSize];          
		crystals = new GameObject[columnPoolSize];
        cookies = new GameObject[columnPoolSize];

        bcookies1 = new GameObject[columnPoolSize];
        bcrystals1 = new GameObject[columnPoolSize];
        bcookies2 = new GameObject[columnPoolSize];
        bcrystals2 = new GameObject[columnPoolSize];
        bcookies3 = new GameObject[columnPoolSize];
        bcrystals3 = new GameObject[columnPoolSize];
        bcookies4 = new GameObject[columnPoolSize];
        bcrystals4 = new GameObject[columnPoolSize];

        for (int i = 0; i < columnPoolSize; i++) 
		{
            // worldno 0 builds heaven columns, 1 builds ice columns, and any other value builds
            // hell columns.
            if (GameControl.worldno == 0)
            {
                columns[i] = Instantiate(heavencol, objectPoolPosition, Quaternion.identity);
            }
            else if (GameControl.worldno == 1)
            {
                columns[i] = Instantiate(icecol, objectPoolPosition, Quaternion.identity);
            }
            else
            {
                columns[i] = Instantiate(hellcol, objectPoolPosition, Quaternion.identity);
            }
            
			cookies[i] = Instantiate(cookie, objectPoolPositionpower, Quaternion.identity);	
            crystals[i] = Instantiate(crystal, objectPoolPositionpower, Quaternion.identity);
            bcookies1[i] = Instantiate(bundleCookies1, objectPoolPositionpower, Quaternion.identity);
            bcookies2[i] = Instantiate(bundleCookies2, objectPoolPositionpower, Quaternion.identity);
            bcookies3[i] = Instantiate(bundleCookies3, objectPoolPositionpower, Quaternion.identity);
            bcookies4[i] = Instantiate(bundleCookies4, objectPoolPositionpower, Quaternion.identity);
            bcrystals1[i] = Instantiate(bundleCrystal1, objectPoolPositionpower, Quaternion.identity);
            bcrystals2[i] = Instantiate(bundleCrystal2, objectPoolPositionpower, Quaternion.identity);
            bcrystals3[i] = Instantiate(bundleCrystal3, objectPoolPositionpower, Quaternion.identity);
            bcrystals4[i] = Instantiate(bundleCrystal4, objectPoolPositionpower, Quaternion.identity);

            
            // Items start inactive; columns stay active and are only parked.
            cookies[i].SetActive(false);
            crystals[i].SetActive(false);
            bcookies1[i].SetActive(false);
            bcookies2[i].SetActive(false);
            bcookies3[i].SetActive(false);
            bcookies4[i].SetActive(false);
            
            bcrystals1[i].SetActive(false);
            bcrystals2[i].SetActive(false);
            bcrystals3[i].SetActive(false);
            bcrystals4[i].SetActive(false);
        }
    }

    float randomController(float min, float max)
    {
        // With bounds -1.25 and 2, the heights 1.3 then 1.8 both floor to 1 and count as a repeat,
        // while -0.4 floors to -1 and doesn't match 0.
        height = Random.Range(min, max);

        // A repeat of the previous integer part triggers another draw. The value kept and returned
        // is still this call's height, and oldNumber is overwritten after the inner call.
        if (Mathf.Floor(height) == Mathf.Floor(oldNumber))
        {
            randomController(min, max);
        }
        oldNumber = height;
        return height;
    }

    void Update ()
	{
        // Returning before the timers advance means a pause keeps the elapsed time, and spawning
        // resumes from it after StartAgain.
        if(GameControl.instance.gameStart == false)
        {
            return;
        }
        timeSinceLastSpawned += Time.deltaTime;
		itemspawnTime -= Time.deltaTime;
        if (GameControl.instance.gameOver == false && timeSinceLastSpawned >= spawnRate) 
		{
			// Setting the timer to 0 rather than subtracting spawnRate drops any overshoot from
			// the frame.
			timeSinceLastSpawned = 0;

			float spawnYPosition = randomController(columnMin, columnMax);
			columns[currentColumn].transform.position = new Vector2(spawnXPosition, spawnYPosition);
            // The children get fixed world heights after the parent is placed, so in these tiers
            // they don't follow spawnYPosition. The span between them is 7.7 here, then 7.85 and
            // 8.0 in the lower tiers.
            if(GameControl.instance.score > check3)
            {
                columns[currentColumn].transform.GetChild(0).position = new Vector2(columns[currentColumn].transform.position.x, 4.05f);
                columns[currentColumn].transform.GetChild(1).position = new Vector2(columns[currentColumn].transform.position.x, -3.65f);
                objectPoolPositionpower = new Vector2(-2, -5);
            }
            else if (GameControl.instance.score > check2)
            {
                columns[currentColumn].transform.GetChild(0).position = new Vector2(columns[currentColumn].transform.position.x, 4.15f);
                columns[currentColumn].transform.GetChild(1).position = new Vector2(columns[currentColumn].transform.position.x, -3.7f);
                objectPoolPositionpower = new Vector2(-9, -12);
            }
            else if(GameControl.instance.score > check1)
            {
                columns[currentColumn].transform.GetChild(0).position = new Vector2(columns[currentColumn].transform.position.x, 4.25f);
                columns[currentColumn].transform.GetChild(1).position = new Vector2(columns[currentColumn].transform.position.x, -3.75f);
                objectPoolPositionpower = new Vector2(-12, -17);
            }

			// With 10 columns and a spawnRate of 1, each column is reused every 10 spawns.
			currentColumn++;
			if (currentColumn >= columnPoolSize) 
			{
				currentColumn = 0;
			}

			// The item goes ahead of the new column. At a score of 12 or less, x falls between 6.1
			// and 10.1; higher tiers narrow the upper bound.
			float offset = spawnXPosition;
            if(GameControl.instance.score > check3)
            {
                offset += Random.Range(1.1f, 3.1f);
            }
            else if(GameControl.instance.score > check2)
            {
                offset += Random.Range(1.1f, 4.1f);
            }
            else if(GameControl.instance.score > check1)
            {
                offset += Random.Range(1.1f, 4.5f);
            }
            else {
                offset += Random.Range(1.1f, 5.1f);
            }

			// The integer Random.Range excludes its top, so the draw is 0 to 6. A 4 places a
			// crystal three times in four, a 6 places a bundle half the time, and 0, 1, 2, 3 or 5
			// place a cookie.
			int itemDraw = Random.Range(0, 7); 

			if (itemDraw == 4) {
				int ran = Random.Range (0, 4);

				if (ran == 0) {
					// The return skips only the item; the column is already placed and its index
					// already advanced.
					return;
				}

				crystals[currentCrystal].transform.position = new Vector2(offset, spawnYPosition);
				crystals[currentCrystal].SetActive (true);
				currentCrystal++;
				// Cycles 0 to 4, so only the first five pooled crystals are ever placed.
				if (currentCrystal >= 5) {
					currentCrystal = 0;
				}
			} else if (itemDraw == 6) {
				//bundle

				int ran = Random.Range (1, 9);

				int val = Random.Range (0, 2);
				if (val != 0) {
					return;
				}

				if (ran == 1) {
					bcookies1 [currentcookibundle1].transform.position = new Vector2 (offset, spawnYPosition);
					bcookies1 [currentcookibundle1].SetActive (true);
					currentcookibundle1++;
					if (currentcookibundle1 >= 5) {
						currentcookibundle1 = 0;
					}

				} else if (ran == 2) {
					bcookies2 [currentcookibundle2].transform.position = new Vector2 (offset, spawnYPosition);
					bcookies2 [currentcookibundle2].SetActive (true);
					currentcookibundle2++;
					if (currentcookibundle2 >= 5) {
						currentcookibundle2 = 0;
					}

				} else if (ran == 3) {
					bcookies3 [currentcookibundle3].transform.position = new Vector2 (offset, spawnYPosition);
					bcookies3 [currentcookibundle3].SetActive (true);
					currentcookibundle3++;
					if (currentcookibundle3 >= 5) {
						currentcookibundle3 = 0;
					}

				} else if (ran == 4) {
					bcookies4 [currentcookibundle4].transform.position = new Vector2 (offset, spawnYPosition);
					bcookies4 [currentcookibundle4].SetActive (true);
					currentcookibundle4++;
					if (currentcookibundle4 >= 5) {
						currentcookibundle4 = 0;
					}

				} else if (ran == 5) {
					bcrystals1 [currentcrystalbundle1].transform.position = new Vector2 (offset, spawnYPosition);
					bcrystals1 [currentcrystalbundle1].SetActive (true);
					currentcrystalbundle1++;
					if (currentcrystalbundle1 >= 5) {
						currentcrystalbundle1 = 0;
					}

				} else if (ran == 6) {
					bcrystals2 [currentcrystalbundle2].transform.position = new Vector2 (offset, spawnYPosition);
					bcrystals2 [currentcrystalbundle2].SetActive (true);
					currentcrystalbundle2++;
					if (currentcrystalbundle2 >= 5) {
						currentcrystalbundle2 = 0;
					}

				} else if (ran == 7) {
					bcrystals3 [currentcrystalbundle3].transform.position = new Vector2 (offset, spawnYPosition);
					bcrystals3 [currentcrystalbundle3].SetActive (true);
					currentcrystalbundle3++;
					if (currentcrystalbundle3 >= 5) {
						currentcrystalbundle3 = 0;
					}

				} else {
					bcrystals4 [currentcrystalbundle4].transform.position = new Vector2 (offset, spawnYPosition);
					bcrystals4 [currentcrystalbundle4].SetActive (true);
					currentcrystalbundle4++;
					if (currentcrystalbundle4 >= 5) {
						currentcrystalbundle4 = 0;
					}

				}

			} else {
				// Index cycles 0 to 4, like the other item pools.
				cookies [currentCookie].transform.position = new Vector2 (offset, spawnYPosition);
				cookies [currentCookie].SetActive (true);
				currentCookie++;
				if (currentCookie >= 5) {
					currentCookie = 0;
				}
			}


		}

	}

}
