/*
 * Spawns enemies and the boss, and keeps exactly one of five map objects active. Start restores
 * the map index from "MapNum" and collects the CreatePoint objects. While isActive is set, Update
 * picks a random point and counts a timer down, spawning an enemy when the point lies within 75
 * units of the player and the count is below m_EnemyMax. When HuntCount reaches 50 and no Boss
 * exists, it spawns the boss and stops spawning. Once the boss is gone, LevelManager is shown.
 * Init_Create resumes spawning, and SaveMap persists the index.
 */
using UnityEngine;
using Photon.Pun;
using Photon.Pun.Demo.PunBasics;
using Photon.Realtime;
public class create : MonoBehaviour
{
    public GameObject LevelManager;
    public GameObject[] Map;
    /// <summary>
    /// Selects the Map entry from 0 to 4, and MapChange wraps values above 4 to 0. Map needs at
    /// least five entries.
    /// </summary>
    public int nowMapNumber;
    private GameObject m_Player;
    private GameObject[] CreatePoints;
    private float m_Distance;
    public Transform m_Enemy;
    /// <summary>
    /// Incremented on each spawn and reset to 0 only by Init_Create within this class.
    /// </summary>
    public int m_EnemyCount;
    public int m_EnemyMax;
    public float m_EnemyTime;
    public GameObject boss;
    public bool isActive;
    public void Init_Create()
    {
        m_EnemyCount = 0;
        isActive = true;

    }




    void Start()
    {
        if (PlayerPrefs.HasKey("MapNum"))
        {

            nowMapNumber = PlayerPrefs.GetInt("MapNum");
        }
        else
        {
            nowMapNumber = 0;
        }
        isActive = true;
        CreatePoints = GameObject.FindGameObjectsWithTag("CreatePoint");


    }

    // Update is called once per frame
    void Update()
    {
        m_Player = GameObject.FindGameObjectWithTag("Player");
        MapChange();
        if (isActive)
        {
            // A new random point is drawn every frame, so the 75-unit check applies to a different
            // point each frame. The timer only ticks in frames whose point passes that check.
            GameObject MonstersPoint = CreatePoints[Random.Range(0, CreatePoints.Length)];
            PlayerGrow playerGrow = GameObject.FindWithTag("Player").GetComponent<PlayerGrow>();
            m_Distance = Vector3.Distance(MonstersPoint.transform.position, m_Player.transform.position);
            if (m_Distance <= 75 && m_EnemyCount < m_EnemyMax)
            {
                m_EnemyTime -= Time.deltaTime;
                if (m_EnemyTime <= 0)
                {
                    // After a spawn, the next one needs 2 seconds of qualifying frames. At 60 fps
                    // with every frame qualifying, that is about 120 frames.
                    m_EnemyTime = 2;
                    Instantiate(m_Enemy, MonstersPoint.transform.position,
                         Quaternion.identity).GetComponent<Enemy>();
                    m_EnemyCount++;
                }
            }




            if (!GameObject.FindWithTag("Boss"))
            {
                if (playerGrow.HuntCount >= 50)
                {
                   
                    // Clearing isActive stops enemy spawning and sends later frames to the else
                    // branch, which waits for the boss to be removed.
                    Instantiate(boss, new Vector3(-2.4f, -2.45f, 0), Quaternion.identity);
                    isActive = false;

                }
            }
        }
        else
        {


            // When no Boss exists and HuntCount is still at least 50, both named game modes show
            // LevelManager. Any other mode shows nothing.
            if (!GameObject.FindWithTag("Boss"))
            {
                PlayerGrow playerGrow = GameObject.FindWithTag("Player").GetComponent<PlayerGrow>();

                if (playerGrow.HuntCount >= 50)
                {
                    if (PlayerPrefs.GetString("GameMode") == "EndlessMode")
                    {
                        LevelManager.SetActive(true);
                    }
                    if (PlayerPrefs.GetString("GameMode") == "LevelMode")
                    {
                        LevelManager.SetActive(true);
                    }
                }
                
            }
        }
        

    }
    public void SaveMap()
    {
        PlayerPrefs.SetInt("MapNum", nowMapNumber);
    }
    public void MapChange()
    {
        // Wraps an index past the last map, so 5 becomes 0. A negative index matches no case and
        // leaves the maps unchanged.
        if (nowMapNumber > 4) { nowMapNumber = 0; }
        switch (nowMapNumber)
        {
            case 0:
                {
                    Map[0].SetActive(true);
                    Map[1].SetActive(false);
                    Map[2].SetActive(false);
                    Map[3].SetActive(false);
                    Map[4].SetActive(false);

                }
                break;
            case 1:
                {
                    Map[0].SetActive(false);
                    Map[1].SetActive(true);
                    Map[2].SetActive(false);
                    Map[3].SetActive(false);
                    Map[4].SetActive(false);

                }
                break;
            case 2:
                {
                    Map[0].SetActive(false);
                    Map[1].SetActive(false);
                    Map[2].SetActive(true);
                    Map[3].SetActive(false);
                    Map[4].SetActive(false);

                }
                break;
            case 3:
                {
                    Map[0].SetActive(false);
                    Map[1].SetActive(false);
                    Map[2].SetActive(false);
                    Map[3].SetActive(true);
                    Map[4].SetActive(false);

                }
                break;
            case 4:
                {
                    Map[0].SetActive(false);
                    Map[1].SetActive(false);
                    Map[2].SetActive(false);
                    Map[3].SetActive(false);
                    Map[4].SetActive(true);

                }
                break;
        }
    }


}
