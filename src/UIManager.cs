/*
 * Runs the in-game HUD and menus. Awake hides the stats panel and, in the "Game" scene, the pause
 * menu, then picks the four skill button icons from the player object's name. Update re-reads the
 * tagged Player's PlayerGrow stats into the panel texts every frame and recomputes the level-up
 * cost. The button handlers pause and resume through Time.timeScale, reset the run, save progress
 * to PlayerPrefs and spend power and money to raise the level. Every object is looked up by tag on
 * each call, so the tagged Player, MainCamera, EnemyManager and Wuqi objects must exist when these
 * run.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Photon.Pun;

public class UIManager : MonoBehaviour
{
    public GameObject PauseMenu;
    public Text SaveTips;
    public Button attack, skill1, skill2, super;


    [Header("普攻图标")]
    public Sprite[] ack;
    [Header("技能1图标")]
    public Sprite[] sk1;
    [Header("技能2图标")]
    public Sprite[] sk2;
    [Header("必杀图标")]
    public Sprite[] sup;


    [Header("角色面板")]
    public GameObject PlayerData;
    public Image PlayerImage;
    public Sprite[] PlayerSprite;
    public Text HPdata, ACKdata, FYLdata;
    public Text HPbase, ACKbase, FYLbase;
    [Header("角色等阶")]
    public Text Level;
    /// <summary>
    /// Update rewrites both costs every frame, and LevelUp reads them, so LevelUp always uses the
    /// cost for the current level.
    /// </summary>
    public int NeedPower, NeedMoney;
    private void Awake()
    {
        PlayerData.SetActive(false);
        if (SceneManager.GetActiveScene().name == "Game")
        {
            PauseMenu.SetActive(false);
            // Only the names ZXB and ZDL change the icons, to index 0 and index 1. Any other name
            // keeps the sprites set in the Inspector.
            if (GameObject.FindGameObjectWithTag("Player").name == "ZXB")
            {
                attack.image.sprite = ack[0];
                skill1.image.sprite = sk1[0];
                skill2.image.sprite = sk2[0];
                super.image.sprite = sup[0];
            }
            if (GameObject.FindGameObjectWithTag("Player").name == "ZDL")
            {
                attack.image.sprite = ack[1];
                skill1.image.sprite = sk1[1];
                skill2.image.sprite = sk2[1];
                super.image.sprite = sup[1];
            }

        }
    }
    private void Update()
    {
        HPdata.text = "生命值：" + GameObject.FindWithTag("Player").GetComponent<PlayerGrow>().HP_max;
        ACKdata.text = "攻击力：" + GameObject.FindWithTag("Player").GetComponent<PlayerGrow>().ACK;
        FYLdata.text = "防御力：" + GameObject.FindWithTag("Player").GetComponent<PlayerGrow>().Fang;
        HPbase.text = "生命成长：" + GameObject.FindWithTag("Player").GetComponent<PlayerGrow>().HP_base;
        ACKbase.text = "攻击成长：" + GameObject.FindWithTag("Player").GetComponent<PlayerGrow>().ACK_base;
        FYLbase.text = "防御成长：" + GameObject.FindWithTag("Player").GetComponent<PlayerGrow>().Fang_base;
        // The cost scales with the next level. At level 3, NeedPower is (3 + 1) * 10 = 40 and
        // NeedMoney is (3 + 1) * 25 = 100.
        NeedPower = (GameObject.FindWithTag("Player").GetComponent<PlayerGrow>().PlayerLevel + 1) * 10;
        NeedMoney = (GameObject.FindWithTag("Player").GetComponent<PlayerGrow>().PlayerLevel + 1) * 25;
        Level.text = GameObject.FindWithTag("Player").GetComponent<PlayerGrow>().PlayerLevel.ToString();




    }
    public void OpenPlayerData()
    {
        int i = 0;
        PlayerData.SetActive(true);
        // Maps the saved "Player" string to a PlayerSprite index from 0 to 7. An unmatched or
        // missing key leaves i at 0, so PlayerSprite needs eight entries for every name to show.
        if (PlayerPrefs.GetString("Player") == "ZYF")
        {
            i = 0;
        }
        if (PlayerPrefs.GetString("Player") == "ZXX")
        {
            i = 1;
        }
        if (PlayerPrefs.GetString("Player") == "ZYD")
        {
            i = 2;
        }
        if (PlayerPrefs.GetString("Player") == "ZXB")
        {
            i = 3;
        }
        if (PlayerPrefs.GetString("Player") == "ZDL")
        {
            i = 4;
        }
        if (PlayerPrefs.GetString("Player") == "ZGL")
        {
            i = 5;
        }
        if (PlayerPrefs.GetString("Player") == "ZDC")
        {
            i = 6;
        }
        if (PlayerPrefs.GetString("Player") == "ZSQ")
        {
            i = 7;
        }
        PlayerImage.sprite = PlayerSprite[i];
    }
    public void CloasePlayerData()
    {
        PlayerData.SetActive(false);
    }
    public void Quit()
    {
        Application.Quit();
    }
    public void Pause()
    {

        PauseMenu.SetActive(true);//菜单页面开启
        // A timeScale of 0 freezes Time.deltaTime-driven logic, such as the spawn timer in create,
        // until Back sets it to 1. Clearing SaveTips keeps an earlier save message from showing on
        // the reopened menu.
        Time.timeScale = 0;
        SaveTips.text = null;
    }
    public void Back()
    {
        PauseMenu.SetActive(false);
        Time.timeScale = 1;
    }
    public void Menu()
    {
        // Regame ends with Back, which puts timeScale back to 1 before GameHall loads.
        Regame();
        SceneManager.LoadScene("GameHall");
    }
    public void Regame()
    {
        // Init_Create sets the enemy count to 0 and re-enables spawning. This matches the enemies
        // destroyed just before it runs.
        if (GameObject.FindGameObjectWithTag("Boss"))
        {
            GameObject.FindGameObjectWithTag("Boss").GetComponent<BossBehavior>().Init_Boss();
        }



        GameObject[] enemys = GameObject.FindGameObjectsWithTag("enemy");
        foreach (GameObject target in enemys)
        {
            Destroy(target);
        }
        GameObject.FindGameObjectWithTag("Wuqi").GetComponent<SkillManager>().Init_Attack();
        GameObject.FindGameObjectWithTag("EnemyManager").GetComponent<create>().Init_Create();
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerGrow>().Init_Player();
        Back();
    }
    public void Save()
    {
        // Level and the three stats go to PlayerPrefs here. The map index, the money and the
        // remaining player data are saved by their own components.
        PlayerPrefs.SetInt("Level", GameObject.FindWithTag("Player").GetComponent<PlayerGrow>().PlayerLevel);
        PlayerPrefs.SetFloat("HP_max", GameObject.FindWithTag("Player").GetComponent<PlayerGrow>().HP_max);
        PlayerPrefs.SetFloat("ACK", GameObject.FindWithTag("Player").GetComponent<PlayerGrow>().ACK);
        PlayerPrefs.SetFloat("Fang", GameObject.FindWithTag("Player").GetComponent<PlayerGrow>().Fang);
        GameObject.FindWithTag("EnemyManager").GetComponent<create>().SaveMap();
        GameObject.FindWithTag("MainCamera").GetComponent<MoneyManager>().SaveMoney();
        SaveTips.text = "保存成功！";

        GameObject.FindWithTag("Player").GetComponent<PlayerDataSaveAndLoad>().PlayerDataSave();
        
    }
    public void LevelUp()
    {
        // Level is capped at 15. The upgrade only happens when both resources cover the costs from
        // Update, and otherwise nothing changes. At level 3 with HP_base 2 and ACK_base 1, the
        // player pays 40 power and 100 money and gains 60 max HP and 5 attack.
        if (GameObject.FindWithTag("Player").GetComponent<PlayerGrow>().PlayerLevel < 15)
        {
            if (GameObject.FindWithTag("MainCamera").GetComponent<MoneyManager>().power >= NeedPower&& GameObject.FindWithTag("MainCamera").GetComponent<MoneyManager>().money >= NeedMoney)
            {
                GameObject.FindWithTag("MainCamera").GetComponent<MoneyManager>().power -= NeedPower;
                GameObject.FindWithTag("MainCamera").GetComponent<MoneyManager>().money -= NeedMoney;
                GameObject.FindWithTag("Player").GetComponent<PlayerGrow>().PlayerLevel += 1;
                GameObject.FindWithTag("Player").GetComponent<PlayerGrow>().HP_max += 30 * GameObject.FindWithTag("Player").GetComponent<PlayerGrow>().HP_base;
                GameObject.FindWithTag("Player").GetComponent<PlayerGrow>().ACK += 5 * GameObject.FindWithTag("Player").GetComponent<PlayerGrow>().ACK_base;
                GameObject.FindWithTag("Player").GetComponent<PlayerGrow>().Fang += 5 * GameObject.FindWithTag("Player").GetComponent<PlayerGrow>().Fang_base;
            }
        }
    }
}
