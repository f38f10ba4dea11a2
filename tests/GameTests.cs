/*
 * Checks the game scripts against the scene that Program.BuildGame makes, driving time only
 * through Engine.Frame. Scene, time, Application and PlayerPrefs are static and shared, so the
 * assembly attribute runs the tests one at a time. Each test starts from Game, which wipes the
 * save and resets the time scale so that no earlier test leaks in.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs of the five scripts, through the start's Game scene and the real game classes.
/// </summary>
public class GameTests
{
    private static UIManager Game(string character = "ZXB", string mode = "LevelMode")
    {
        // Without this, MoneyManager and PlayerDataSaveAndLoad would load an earlier test's save
        // in their Start.
        PlayerPrefs.DeleteAll();
        // Pause tests leave timeScale at 0, which would stop every later Wait.
        Time.timeScale = 1;
        PlayerPrefs.SetString("Player", character);
        PlayerPrefs.SetString("GameMode", mode);
        UIManager ui = Program.BuildGame();
        Engine.Frame(0);
        return ui;
    }

    private static void Wait(float seconds)
    {
        // Rounds up to whole frames: Wait(0.5) runs 4 frames and Wait(0.3) runs 3.
        for (float t = 0; t < seconds; t += Program.FrameSeconds)
        {
            Engine.Frame(Program.FrameSeconds);
        }
    }

    private static T Find<T>(string tag)
    {
        return GameObject.FindWithTag(tag).GetComponent<T>();
    }

    private static Enemy Spawn(float x, float hp)
    {
        // The template is inactive, but its clone is active, so the clone is counted, found and
        // hit. It also carries the template's reward of 5 money and 2 power.
        Enemy enemy = Object.Instantiate(Find<create>("EnemyManager").m_Enemy, new Vector3(x, 0, 0), Quaternion.identity).GetComponent<Enemy>();
        enemy.HP = hp;
        return enemy;
    }

    private static int Enemies()
    {
        return GameObject.FindGameObjectsWithTag("enemy").Length;
    }

    [Fact]
    public void SplashShowsTheMenuAtOnceAndGoesAfterThreeSeconds()
    {
        spash splash = Program.Splash();
        Engine.Frame(0);
        Assert.True(splash.Menu.activeSelf && !Screen.fullScreen);
        // 23 frames bring the splash to 2.875 s, still alive; the next frame reaches 3 s and
        // destroys it.
        Wait(2.875f);
        Assert.True(splash);
        Engine.Frame(Program.FrameSeconds);
        Assert.False(splash);
    }

    [Theory]
    [InlineData("ZXB", "J_ZXB U_ZXB I_ZXB Super_ZXB")]
    [InlineData("ZDL", "J_ZDL U_ZDL I_ZDL Super_ZDL")]
    [InlineData("ZYF", "attack skill1 skill2 super")]
    public void EnteringTheGameHidesThePanelsAndSetsTheIcons(string character, string icons)
    {
        UIManager ui = Game(character);
        Assert.False(ui.PauseMenu.activeSelf || ui.PlayerData.activeSelf);
        Assert.Equal(icons, string.Join(" ", new[] { ui.attack, ui.skill1, ui.skill2, ui.super }.Select(b => b.image.sprite.name)));
    }

    [Fact]
    public void StatsPanelShowsTheStatsAndTheNextLevelsPrice()
    {
        UIManager ui = Game();
        Find<PlayerGrow>("Player").PlayerLevel = 3;
        // Another frame runs before the texts are read, so they reflect level 3. The expected
        // price at that level is 40 power and 100 money.
        Engine.Frame(0);
        Assert.Equal(("生命值：100", "攻击成长：1", "3", 40, 100), (ui.HPdata.text, ui.ACKbase.text, ui.Level.text, ui.NeedPower, ui.NeedMoney));
    }

    [Theory]
    [InlineData("ZDL", "ZDL")]
    [InlineData("Nobody", "ZYF")]
    public void PlayerDataShowsTheStoredCharactersPortrait(string character, string portrait)
    {
        UIManager ui = Game(character);
        ui.OpenPlayerData();
        Assert.Equal((true, portrait), (ui.PlayerData.activeSelf, ui.PlayerImage.sprite.name));
        ui.CloasePlayerData();
        Assert.False(ui.PlayerData.activeSelf);
    }

    [Fact]
    public void PauseFreezesTimeAndClearsTheTipUntilBack()
    {
        UIManager ui = Game();
        ui.Save();
        ui.Pause();
        // Ten paused seconds spawn nothing. After Back, two seconds bring exactly one enemy at the
        // 2 s interval.
        Wait(10);
        Assert.Equal((true, null, 0), (ui.PauseMenu.activeSelf, ui.SaveTips.text, Enemies()));
        ui.Back();
        Wait(2);
        Assert.Equal((false, 1), (ui.PauseMenu.activeSelf, Enemies()));
    }

    [Theory]
    [InlineData(1, 50, 20, 2)]
    [InlineData(1, 49, 20, 1)]
    [InlineData(1, 50, 19, 1)]
    [InlineData(15, 1000, 1000, 15)]
    public void LevelUpSpendsThePriceOnlyWhenBothCoverItBelowTheCap(int level, int money, int power, int newLevel)
    {
        UIManager ui = Game();
        PlayerGrow grow = Find<PlayerGrow>("Player");
        MoneyManager wallet = Find<MoneyManager>("MainCamera");
        (grow.PlayerLevel, wallet.money, wallet.power) = (level, money, power);
        Engine.Frame(0);
        ui.LevelUp();
        int paid = newLevel - level;
        Assert.Equal((newLevel, 100f + 60 * paid, 10f + 5 * paid, 5f + 5 * paid, money - 50 * paid, power - 20 * paid), (grow.PlayerLevel, grow.HP_max, grow.ACK, grow.Fang, wallet.money, wallet.power));
    }

    [Fact]
    public void SaveBringsEverythingBackWhenTheGameIsBuiltAgain()
    {
        UIManager ui = Game();
        PlayerGrow grow = Find<PlayerGrow>("Player");
        MoneyManager wallet = Find<MoneyManager>("MainCamera");
        (grow.PlayerLevel, grow.HP_max, grow.ACK, grow.Fang, grow.HuntCount, wallet.money, wallet.power) = (4, 190, 25.5f, 20, 12, 7, 3);
        Find<create>("EnemyManager").nowMapNumber = 2;
        ui.Save();
        Assert.Equal("保存成功！", ui.SaveTips.text);
        // Rebuilding sets the default stats again, so equal values after the next frame prove
        // Start loaded the save, the map number included.
        Program.BuildGame();
        Engine.Frame(0);
        (grow, wallet) = (Find<PlayerGrow>("Player"), Find<MoneyManager>("MainCamera"));
        Assert.Equal((4, 190f, 25.5f, 20f, 12, 7, 3, 2), (grow.PlayerLevel, grow.HP_max, grow.ACK, grow.Fang, grow.HuntCount, wallet.money, wallet.power, Find<create>("EnemyManager").nowMapNumber));
    }

    [Fact]
    public void AttackKillsEnemiesInRangeOnlyAndWaitsOutItsCooldown()
    {
        UseSkill buttons = Game().GetComponent<UseSkill>();
        // The player is at x 0 with range 10, so the enemy at 5 is hit and the one at 30 is not.
        Enemy near = Spawn(5, 20), far = Spawn(30, 10);
        buttons.J();
        // Blocked by the 0.5 s cooldown, so near keeps 20 − 10 = 10 HP.
        buttons.J();
        Assert.Equal((10f, 10f), (near.HP, far.HP));
        Wait(0.5f);
        buttons.J();
        // Destroy takes effect at the end of a frame, so this frame is needed before near reads as
        // false.
        Engine.Frame(0);
        Assert.Equal((false, true), ((bool)near, (bool)far));
        Assert.Equal((1, 5, 2), (Find<PlayerGrow>("Player").HuntCount, Find<MoneyManager>("MainCamera").money, Find<MoneyManager>("MainCamera").power));
    }

    [Theory]
    [InlineData("ZDL", 20, 30)]
    [InlineData("ZXB", 0, 5)]
    public void DashMovesThePlayerExceptForZXBWhoseButtonHits(string character, float x, float hp)
    {
        UseSkill buttons = Game(character).GetComponent<UseSkill>();
        Enemy enemy = Spawn(5, 30);
        buttons.I();
        Assert.Equal((x, hp), (GameObject.FindWithTag("Player").transform.position.x, enemy.HP));
    }

    [Fact]
    public void SpawnerGivesAnEnemyEveryTwoSecondsNearAPointUpToTheMaxOnOneMap()
    {
        Game();
        create spawner = Find<create>("EnemyManager");
        spawner.m_EnemyMax = 3;
        // At x 200 no enemy appears for ten seconds. Back at 0, the first enemy comes at exactly 2
        // s and the count stops at the max of 3.
        GameObject.FindWithTag("Player").transform.position = new Vector3(200, 0, 0);
        Wait(10);
        Assert.Equal(0, Enemies());
        GameObject.FindWithTag("Player").transform.position = new Vector3(0, 0, 0);
        Wait(1.875f);
        Assert.Equal(0, Enemies());
        Wait(0.125f);
        Assert.Equal(1, Enemies());
        Wait(10);
        Assert.Equal(3, Enemies());
        spawner.nowMapNumber = 5;
        Engine.Frame(0);
        // Map number 5 is expected to leave only Map0 active.
        Assert.Equal(new[] { 0 }, Enumerable.Range(0, 5).Where(i => spawner.Map[i].activeSelf));
    }

    [Theory]
    [InlineData("LevelMode", true)]
    [InlineData("EndlessMode", true)]
    [InlineData("", false)]
    public void BossComesAtFiftyKillsEvenAtTheSpawnCapAndItsDeathShowsLevelManager(string mode, bool shown)
    {
        UIManager ui = Game("ZXB", mode);
        create spawner = Find<create>("EnemyManager");
        // Fifty kills bring the boss even with the spawner at its cap, and the spawner stops. A
        // boss at 1 HP dies to one J. LevelManager then appears only for a non-empty mode.
        spawner.m_EnemyCount = spawner.m_EnemyMax;
        Find<PlayerGrow>("Player").HuntCount = 50;
        Engine.Frame(0);
        Assert.Equal((true, false), ((bool)GameObject.FindWithTag("Boss"), spawner.isActive));
        Find<Enemy>("Boss").HP = 1;
        ui.GetComponent<UseSkill>().J();
        Wait(0.25f);
        Assert.Equal((false, shown), ((bool)GameObject.FindWithTag("Boss"), spawner.LevelManager.activeSelf));
    }

    [Fact]
    public void RegameClearsTheFieldAndResetsTheRound()
    {
        UIManager ui = Game();
        create spawner = Find<create>("EnemyManager");
        Find<PlayerGrow>("Player").HuntCount = 50;
        Wait(0.25f);
        Spawn(30, 10);
        spawner.m_EnemyCount = 5;
        // This J hits the boss, 200 → 190, and starts J's cooldown just before Regame.
        ui.GetComponent<UseSkill>().J();
        ui.Pause();
        ui.Regame();
        Engine.Frame(0);
        Assert.Equal((0, 200f, 0, 0, true, 1f), (Enemies(), Find<Enemy>("Boss").HP, Find<PlayerGrow>("Player").HuntCount, spawner.m_EnemyCount, spawner.isActive, Time.timeScale));
        ui.GetComponent<UseSkill>().J();
        // A second J right away still lands, so Regame also cleared the cooldowns; the boss goes
        // 200 → 190 again.
        Assert.Equal(190f, Find<Enemy>("Boss").HP);
    }

    [Fact]
    public void MenuLoadsTheHallAfterTheResetAndQuitEndsTheGame()
    {
        UIManager ui = Game();
        PlayerGrow grow = Find<PlayerGrow>("Player");
        grow.HuntCount = 7;
        ui.Pause();
        ui.Quit();
        ui.Menu();
        // The destroyed PlayerGrow is still readable here, so its count shows the reset that Menu
        // made before loading GameHall.
        Assert.Equal((0, 1f, "GameHall", false, true), (grow.HuntCount, Time.timeScale, SceneManager.GetActiveScene().name, (bool)ui, Application.quitRequested));
    }
}
