// One test for each job of the game, through the example's scenes, the stand-in's frames and the
// input names the example feeds; then the rules the jobs rest on. The engine's state is shared, so
// the tests run one at a time.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a fresh instance for every test, so this constructor runs before each one and every
/// test starts from the same state.
/// </summary>
public class GameTests
{
    /// <summary>
    /// The chest flags are static fields on Player, so they are cleared by hand before the engine
    /// is reset, the game is started and one step is played.
    /// </summary>
    public GameTests()
    {
        Player.chestOpen = Player.doChestText = false;
        Engine.Reset();
        Game.Start();
        Game.Play("1");
    }

    /// <summary>
    /// These lookups run GameObject.Find on every read, so after a scene load they return whatever
    /// object now carries the name.
    /// </summary>
    static Player P => GameObject.Find("Player").GetComponent<Player>();
    static GameManager Manager => GameObject.Find("EventSystem").GetComponent<GameManager>();
    static string SceneName => SceneManager.GetActiveScene().name;
    static CameraControl Cam => GameObject.Find("Main Camera").GetComponent<CameraControl>();
    /// <summary>
    /// The head is reached through the golden chest's ItemF rather than found by its own name.
    /// </summary>
    static GameObject LightningHead => GameObject.Find("Chest Golden").GetComponent<ItemF>().Head;

    // Ready's five enemies, from the left.
    static Enemy[] Enemies => Physics2D.OverlapBoxAll(new Vector2(0, -1.5f), new Vector2(100, 4), 0)
        .Where(c => c.tag == "Enemy").Select(c => c.GetComponent<Enemy>()).ToArray();

    /// <summary>
    /// Each string goes to Game.Play in order. The step counts and input names in these strings
    /// drive the game, and the expected values in the tests assume each step is 1/60 s.
    /// </summary>
    static void Play(params string[] lines)
    {
        foreach (var line in lines) Game.Play(line);
    }

    /// <summary>
    /// Places the object at y -1.5 and z -1. The jump test expects the player to settle back at y
    /// -1.5 after landing.
    /// </summary>
    static void Place(Component c, float x) => c.transform.position = new Vector3(x, -1.5f, -1);

    /// <summary>
    /// Turning the head on stands in for opening the chest. The player then goes to x -11, the spot
    /// the chest test also uses, and presses Item.
    /// </summary>
    static void PickUpLightning()
    {
        LightningHead.SetActive(true);
        Place(P, -11);
        Play("Item");
    }

    /// <summary>
    /// The player starts at -7.5. After 30 steps at 3.5 per second the expected x is -7.5 + 30 ×
    /// 3.5 / 60 = -5.75. The x of transform.right then shows which way the player faces.
    /// </summary>
    [Fact]
    public void HorizontalMovesAndTurnsThePlayer()
    {
        Play("30 Horizontal=1");
        Assert.Equal(-7.5f + 30 * 3.5f / 60, P.transform.position.x, 3);
        Assert.True(P.GetComponent<Animator>().GetBool("isWalk"));
        Assert.Equal(1, P.transform.right.x, 3);
        Play("Horizontal=-1");
        Assert.Equal(-1, P.transform.right.x, 3);
        // With no axis held for a step, the walk flag is expected to drop.
        Play("1");
        Assert.False(P.GetComponent<Animator>().GetBool("isWalk"));
    }

    /// <summary>
    /// The first 30 steps let the player land. After that, two jumps each set y velocity to 9, a
    /// third in the air does not, and after landing two jumps work again.
    /// </summary>
    [Fact]
    public void JumpTwiceInTheAirThenTwiceAgainAfterLanding()
    {
        var body = P.GetComponent<Rigidbody2D>();
        Play("30", "Jump");
        Assert.Equal(9, body.velocity.y);
        Play("10", "Jump");
        Assert.Equal(9, body.velocity.y);
        Assert.True(P.GetComponent<Animator>().GetBool("isJump"));
        Play("10", "Jump");
        Assert.True(body.velocity.y < 9);
        Play("180");
        Assert.Equal(-1.5f, P.transform.position.y, 1);
        Assert.False(P.GetComponent<Animator>().GetBool("isJump"));
        Play("Jump", "10", "Jump");
        Assert.Equal(9, body.velocity.y);
    }

    /// <summary>
    /// During a dash, gravity is off, speed is 7 and damage leaves HP at 100. A second dash
    /// straight after the tail ends is refused; 40 steps later it works, so the cooldown ends
    /// between those two points.
    /// </summary>
    [Fact]
    public void DashSlidesWithoutGravityOrDamage()
    {
        var body = P.GetComponent<Rigidbody2D>();
        Play("30", "Horizontal=1 Dash");
        Assert.Equal(0, body.gravityScale);
        Assert.Equal(7, body.velocity.x);
        Assert.True(P.DashTail.activeSelf);
        P.TakePlayerDamage(30);
        Assert.Equal(100, P.curHP);
        Play("35");
        Assert.False(P.DashTail.activeSelf);
        Play("Horizontal=-1 Dash");
        Assert.NotEqual(-7, body.velocity.x);
        Play("40", "Horizontal=-1 Dash");
        Assert.Equal(-7, body.velocity.x);
    }

    /// <summary>
    /// Enemies start at 3 HP. A second attack 10 steps later lands no hit, but one 30 steps after
    /// the first hits both enemies again.
    /// </summary>
    [Fact]
    public void AttackHitsEachEnemyInTheBoxOncePerCooldown()
    {
        var enemies = Enemies;
        Place(enemies[0], -6);
        Place(enemies[1], -5.5f);
        Play("Attack");
        Assert.Equal(2, enemies[0].HP);
        Assert.Equal(2, enemies[1].HP);
        Play("10", "Attack");
        Assert.Equal(2, enemies[0].HP);
        Play("20", "Attack");
        Assert.Equal(1, enemies[0].HP);
        Assert.Equal(1, enemies[1].HP);
    }

    /// <summary>
    /// After 40 steps the first enemy is down to 1 HP and a Boom exists. Within 30 more steps it is
    /// dead and no fireball is left.
    /// </summary>
    [Fact]
    public void SkillAFiresTwoFireballsThatHitAnEnemy()
    {
        var enemy = Enemies[0];
        Play("SkillA", "40");
        Assert.Equal(1, enemy.HP);
        Assert.NotNull(GameObject.Find("Boom(Clone)"));
        Play("30");
        Assert.True(enemy.isDie);
        Assert.Null(GameObject.Find("fireball(Clone)"));
    }

    /// <summary>
    /// Fired left from the start, the fireball makes a Boom. Fired right from x 10, it still exists
    /// after 30 steps and is gone 60 later. A press straight after is refused; one 90 steps later
    /// fires.
    /// </summary>
    [Fact]
    public void FireballsMeetGroundOrVanishAndWaitForTheirCooldown()
    {
        Play("Horizontal=-1", "SkillA", "45");
        Assert.NotNull(GameObject.Find("Boom(Clone)"));
        Place(P, 10);
        Play("Horizontal=1", "150", "SkillA", "30");
        Assert.NotNull(GameObject.Find("fireball(Clone)"));
        Play("60");
        Assert.Null(GameObject.Find("fireball(Clone)"));
        Play("SkillA");
        Assert.Null(GameObject.Find("fireball(Clone)"));
        Play("90", "SkillA");
        Assert.NotNull(GameObject.Find("fireball(Clone)"));
    }

    /// <summary>
    /// One press heals 5 and shows the potion. The potion hides within 65 steps. A press then is
    /// ignored, but one after 540 more works: 65 + 540 = 605 steps, just past ten seconds of 600.
    /// </summary>
    [Fact]
    public void SkillSShowsThePotionAndHealsFiveOncePerTenSeconds()
    {
        P.curHP = 50;
        Play("SkillS");
        Assert.Equal(55, P.curHP);
        Assert.True(P.Potion.activeSelf);
        Play("65");
        Assert.False(P.Potion.activeSelf);
        Play("SkillS");
        Assert.Equal(55, P.curHP);
        Play("540", "SkillS");
        Assert.Equal(60, P.curHP);
    }

    /// <summary>
    /// 98 + 5 would be 103; the test expects 100.
    /// </summary>
    [Fact]
    public void HealIsHeldAt100()
    {
        P.curHP = 98;
        Play("SkillS");
        Assert.Equal(100, P.curHP);
    }

    /// <summary>
    /// Assert.False(head) relies on the object's bool conversion, which the test expects to be
    /// false once the picked-up head is gone.
    /// </summary>
    [Fact]
    public void ItemNextToTheLightningHeadTakesIt()
    {
        var head = LightningHead;
        PickUpLightning();
        Assert.Equal(2, P.AllSkill);
        Assert.True(P.setSkill[1]);
        Assert.True(P.SubHeadUI[1].activeSelf);
        Assert.False(head);
    }

    /// <summary>
    /// With only one head, Space keeps skill 0. After switching to head 1, a press 60 steps later
    /// is refused, while one after 900 more (15 s) switches back.
    /// </summary>
    [Fact]
    public void SpaceSwitchesHeadsOncePer15Seconds()
    {
        Play("Space");
        Assert.Equal(0, P.selectSkill);
        PickUpLightning();
        Play("Space");
        Assert.Equal(1, P.selectSkill);
        Assert.True(P.HeadEffect[1].activeSelf && P.HeadUI[1].activeSelf && P.SubHeadUI[0].activeSelf);
        Assert.False(P.HeadEffect[0].activeSelf || P.HeadUI[0].activeSelf || P.SubHeadUI[1].activeSelf);
        Play("60", "Space");
        Assert.Equal(1, P.selectSkill);
        Play("900", "Space");
        Assert.Equal(0, P.selectSkill);
        Assert.True(P.HeadUI[0].activeSelf && P.SubHeadUI[1].activeSelf);
    }

    /// <summary>
    /// Only the enemy at -10 is hit at once; the one at -9 keeps 3 HP. The zone doubles damage to 2
    /// and speed to 7, and hits again within 30 steps. By 311 steps, past five seconds of 300, both
    /// stats are back and a new SkillA does not relight the zone.
    /// </summary>
    [Fact]
    public void LightningSkillAChargesTheZoneForFiveSeconds()
    {
        var enemies = Enemies;
        PickUpLightning();
        Play("Space");
        Place(enemies[0], -10);
        Place(enemies[1], -9);
        Play("SkillA", "1");
        Assert.True(P.Lightning.activeSelf);
        Assert.Equal(2, P.AttackDamge);
        Assert.Equal(7, P.maxSpeed);
        Assert.Null(GameObject.Find("fireball(Clone)"));
        Assert.Equal(2, enemies[0].HP);
        Assert.Equal(3, enemies[1].HP);
        Play("30");
        Assert.Equal(1, enemies[0].HP);
        Play("280");
        Assert.False(P.Lightning.activeSelf);
        Assert.Equal(1, P.AttackDamge);
        Assert.Equal(3.5f, P.maxSpeed);
        Play("SkillA");
        Assert.False(P.Lightning.activeSelf);
    }

    /// <summary>
    /// Both enemies, at -10 and -8, die from one slice, and HP stays 50, unlike the fire head's
    /// heal. A press 245 steps after use is refused; one 305 steps after is accepted.
    /// </summary>
    [Fact]
    public void LightningSkillSSlicesEveryEnemyInTheBox()
    {
        var enemies = Enemies;
        PickUpLightning();
        Play("Space");
        P.curHP = 50;
        Place(enemies[0], -10);
        Place(enemies[1], -8);
        Play("SkillS");
        Assert.True(P.LightningSlice.activeSelf);
        Assert.True(enemies[0].isDie && enemies[1].isDie);
        Assert.Equal(50, P.curHP);
        Play("45");
        Assert.False(P.LightningSlice.activeSelf);
        Play("200", "SkillS");
        Assert.False(P.LightningSlice.activeSelf);
        Play("60", "SkillS");
        Assert.True(P.LightningSlice.activeSelf);
    }

    /// <summary>
    /// With 4 kills, Item and 60 steps change nothing. With 5 the chest opens, and the head shows
    /// within 33 steps.
    /// </summary>
    [Fact]
    public void GoldenChestOpensOnlyWithFiveKills()
    {
        Manager.EnemyCount = 4;
        Place(P, -11);
        Play("Item", "60");
        Assert.False(Player.chestOpen);
        Assert.False(LightningHead.activeSelf);
        Manager.EnemyCount = 5;
        Play("Item", "1");
        Assert.True(Player.chestOpen);
        Assert.True(GameObject.Find("Chest Golden").GetComponent<Animator>().GetBool("isOpenChest"));
        Play("32");
        Assert.True(LightningHead.activeSelf);
    }

    /// <summary>
    /// The first 40 steps match the time the fade test takes to clear the screen. At x 11 with 2
    /// kills the scene stays Ready. With 3, the fade is past half within 30 steps and Lv1 is loaded
    /// 20 later, with the player at x 0 and the camera bounds centred at 23, 66 wide.
    /// </summary>
    [Fact]
    public void GateOneTakesThePlayerToLv1WithThreeKills()
    {
        Play("40");
        Manager.EnemyCount = 2;
        Place(P, 11);
        Play("Item", "60");
        Assert.Equal("Ready", SceneName);
        Assert.True(new[] { "Chest Golden", "Gate 0", "Gate 2" }.All(n => GameObject.Find(n).GetComponent<ItemF>().FText.activeSelf));
        Manager.EnemyCount = 3;
        Play("Item", "30");
        Assert.True(GameObject.Find("FadeOut").GetComponent<Image>().color.a > 0.5f);
        Play("20");
        Assert.Equal("Lv1", SceneName);
        Assert.Equal(0, P.transform.position.x, 3);
        Assert.Equal(23, Cam.center.x);
        Assert.Equal(66, Cam.size.x);
    }

    /// <summary>
    /// The gate at x 9 loads Tutorial with no kills set. Walking left then puts the camera centre
    /// at 16.2. In Tutorial, the gate at x 13 needs 5 kills and leads to Lv2.
    /// </summary>
    [Fact]
    public void GatesWaitForTheirKills()
    {
        Play("40");
        Place(P, 9);
        Play("Item", "30 Horizontal=-1", "30");
        Assert.Equal("Tutorial", SceneName);
        Assert.Equal(16.2f, Cam.center.x);
        Manager.EnemyCount = 4;
        Place(P, 13);
        Play("40", "Item", "60");
        Assert.Equal("Tutorial", SceneName);
        Manager.EnemyCount = 5;
        Play("Item", "60");
        Assert.Equal("Lv2", SceneName);
    }

    /// <summary>
    /// P is expected to restore the start position, full HP, one skill with head 0, a closed chest
    /// and the Ready camera bounds.
    /// </summary>
    [Fact]
    public void PResetsThePlayerAndTheChest()
    {
        PickUpLightning();
        Play("Space");
        P.curHP = 40;
        Player.chestOpen = true;
        Cam.center = new Vector2(23, -9);
        Play("P");
        Assert.Equal(new Vector3(0, -1, -1), P.transform.position);
        Assert.Equal(100, P.curHP);
        Assert.Equal(0, P.selectSkill);
        Assert.Equal(1, P.AllSkill);
        Assert.True(P.HeadUI[0].activeSelf && !P.HeadUI[1].activeSelf && !P.SubHeadUI[1].activeSelf);
        Assert.False(Player.chestOpen);
        Assert.Equal(new Vector2(0, -1), Cam.center);
        Assert.Equal(new Vector2(28, 18), Cam.size);
    }

    [Fact]
    public void NumberKeysLoadTheLevels()
    {
        Play("Alpha0");
        Assert.Equal("Tutorial", SceneName);
        Play("Alpha1");
        Assert.Equal("Lv1", SceneName);
        Play("Alpha2");
        Assert.Equal("Lv2", SceneName);
    }

    /// <summary>
    /// Enemy direction 1 pushes the player toward +x. A second hit before 30 steps is ignored.
    /// After 62 steps a hit lands again and, with direction -1, pushes toward -x.
    /// </summary>
    [Fact]
    public void DamagePushesThePlayerAwayAndWaitsASecond()
    {
        Play("40");
        var enemy = GameObject.Find("Enemy").GetComponent<Animator>();
        enemy.SetFloat("Direction", 1);
        float x = P.transform.position.x;
        P.TakePlayerDamage(10);
        Play("1");
        Assert.Equal(90, P.curHP);
        Assert.True(P.transform.position.x > x);
        P.TakePlayerDamage(10);
        Assert.Equal(90, P.curHP);
        Play("30");
        Assert.Equal("90 / 100", P.HPText.text);
        Assert.Equal(0.9f, P.HPBar.value, 2);
        enemy.SetFloat("Direction", -1);
        x = P.transform.position.x;
        Play("31");
        P.TakePlayerDamage(10);
        Play("1");
        Assert.Equal(80, P.curHP);
        Assert.True(P.transform.position.x < x);
    }

    /// <summary>
    /// The player is red after one step, the fade passes half after 30 more, and GameOver loads
    /// after 35 further steps.
    /// </summary>
    [Fact]
    public void DeathTurnsRedFadesAndLoadsGameOver()
    {
        Play("40");
        P.TakePlayerDamage(100);
        Play("1");
        Assert.Equal(Color.red, P.GetComponent<SpriteRenderer>().color);
        Play("30");
        Assert.True(GameObject.Find("FadeOut").GetComponent<Image>().color.a > 0.5f);
        Play("35");
        Assert.Equal("GameOver", SceneName);
    }

    /// <summary>
    /// R brings back Ready with full HP and the start x of -7.5.
    /// </summary>
    [Fact]
    public void RAtGameOverResetsThePlayerInReady()
    {
        P.TakePlayerDamage(100);
        Play("70");
        Assert.Equal("GameOver", SceneName);
        Play("R");
        Assert.Equal("Ready", SceneName);
        Assert.Equal(100, P.curHP);
        Assert.Equal(-7.5f, P.transform.position.x);
    }

    /// <summary>
    /// The boss dies from 40 damage and the kill count jumps to 100. The button is still hidden 30
    /// steps later and shown by 65.
    /// </summary>
    [Fact]
    public void KillingTheBossClearsTheStage()
    {
        Play("Alpha2", "1");
        GameObject.Find("Enemy").GetComponent<Enemy>().TakeDamage(40);
        Assert.Equal(100, Manager.EnemyCount);
        Play("30");
        Assert.False(Manager.Button.activeSelf);
        Play("35");
        Assert.True(Manager.Button.activeSelf);
        P.curHP = 50;
        Play("R");
        Assert.Equal("Ready", SceneName);
        Assert.Equal(100, P.curHP);
    }

    [Fact]
    public void ClickingButtonFadesAndLoadsReady()
    {
        Play("Alpha2", "1");
        GameObject.Find("Enemy").GetComponent<Enemy>().TakeDamage(40);
        Play("65");
        var manager = Manager;
        var button = manager.Button;
        Play("Click", "20");
        Assert.True(manager.image.color.a > 0.5f);
        Play("20");
        Assert.False(button.activeSelf);
        Assert.Equal("Ready", SceneName);
    }

    /// <summary>
    /// The damage text shows the amount, rises and fades, and is gone within 126 steps. Once the
    /// enemy is dead, a further hit leaves the kill count at 1.
    /// </summary>
    [Fact]
    public void AHitShowsDamageAndADeathCountsOnce()
    {
        var enemy = Enemies[0];
        enemy.TakeDamage(1);
        Assert.Equal(2, enemy.HP);
        var text = GameObject.Find("DamageText(Clone)");
        Play("1");
        Assert.Equal("1", text.GetComponent<TextMeshPro>().text);
        float y = text.transform.position.y;
        Play("30");
        Assert.True(text.transform.position.y > y);
        Assert.True(text.GetComponent<TextMeshPro>().color.a < 1);
        Play("95");
        Assert.False(text);
        enemy.TakeDamage(2);
        Assert.True(enemy.isDie);
        Assert.Equal(1, Manager.EnemyCount);
        enemy.TakeDamage(1);
        Assert.Equal(1, Manager.EnemyCount);
    }

    [Fact]
    public void IdleEnemyFollowsAPlayerWithinReach()
    {
        var enemy = Enemies[0].GetComponent<Animator>();
        Play("30");
        Assert.False(enemy.GetBool("isFollow"));
        Play("20 Horizontal=1");
        Assert.True(enemy.GetBool("isFollow"));
    }

    /// <summary>
    /// A drop of 1.5 over 30 steps is 3 per second. The chase stops at -4, 2.5 from the player at
    /// -6.5. A dead enemy no longer moves, and the next enemy comes left past -1.
    /// </summary>
    [Fact]
    public void EnemyChasesToTwoAndAHalfAndStopsOnceDead()
    {
        var enemy = Enemies[0];
        Place(P, -6.5f);
        Play("2");
        float x = enemy.transform.position.x;
        Play("30");
        Assert.Equal(x - 1.5f, enemy.transform.position.x, 2);
        Assert.Equal(-1, enemy.GetComponent<Animator>().GetFloat("Direction"));
        Play("60");
        Assert.Equal(-4, enemy.transform.position.x, 1);
        enemy.TakeDamage(3);
        Place(P, -12);
        Play("30");
        Assert.Equal(-4, enemy.transform.position.x, 1);
        Place(P, -4);
        Play("30");
        Assert.True(Enemies[1].transform.position.x < -1);
    }

    /// <summary>
    /// The range fits a two-second delay counted down for 35 steps: 2 − 35/60 ≈ 1.42.
    /// </summary>
    [Fact]
    public void ReadyEnemyAttacksThenWaitsForItsCooldown()
    {
        var enemy = Enemies[0];
        Place(P, -4);
        Play("3");
        Assert.True(enemy.atkDelay <= 0);
        Play("35");
        Assert.InRange(enemy.atkDelay, 1.4f, 1.99f);
        Assert.True(enemy.GetComponent<Animator>().GetBool("isFollow"));
        enemy.TakeDamage(3);
        Play("240");
        Assert.True(Enemies[1].atkDelay > 0);
    }

    /// <summary>
    /// isBack is set by hand. The enemy walks home at 3 per second, from 3 to 1.5 in 30 steps. The
    /// loop plays up to 120 single steps until the flag clears, ending near x -1.
    /// </summary>
    [Fact]
    public void BackWalksTheEnemyHome()
    {
        var enemy = Enemies[0];
        var animator = enemy.GetComponent<Animator>();
        Place(P, -4);
        Play("3");
        Place(enemy, 3);
        Place(P, -12);
        animator.SetBool("isBack", true);
        Play("30");
        Assert.Equal(1.5f, enemy.transform.position.x, 2);
        for (int i = 0; i < 120 && animator.GetBool("isBack"); i++) Play("1");
        Assert.False(animator.GetBool("isBack"));
        Assert.InRange(enemy.transform.position.x, -1.05f, -0.99f);
    }

    /// <summary>
    /// Standing at x 1.5, the player is unhurt for the first 130 steps and loses 30 within the next
    /// 30. The hit box sits at local x -1.5 and stays there. The spell is inactive 40 steps later.
    /// </summary>
    [Fact]
    public void BossSpellHitsThePlayerInItsBox()
    {
        Play("Alpha2");
        Place(P, 1.5f);
        Play("10");
        var paturn = GameObject.Find("BossPaturn");
        Assert.NotNull(paturn);
        Play("120");
        Assert.Equal(100, P.curHP);
        Play("30");
        Assert.Equal(70, P.curHP);
        Assert.Equal(-1.5f, paturn.GetComponent<BossSpell>().boxpos.localPosition.x);
        Play("1");
        Assert.Equal(-1.5f, paturn.GetComponent<BossSpell>().boxpos.localPosition.x);
        Play("40");
        Assert.False(paturn.activeSelf);
    }

    /// <summary>
    /// 20 of the boss's 40 HP leaves the bar at half after 60 steps.
    /// </summary>
    [Fact]
    public void BossBarFollowsTheBossHP()
    {
        Play("Alpha2", "2");
        GameObject.Find("Enemy").GetComponent<Enemy>().TakeDamage(20);
        Play("60");
        Assert.Equal(0.5f, GameObject.Find("BossBar").GetComponent<Slider>().value, 2);
    }

    /// <summary>
    /// The Ready bounds run from x -14, and half the view width is 5 × 1920 / 1080 ≈ 8.89, so the
    /// camera stops at -14 + 8.89 ≈ -5.11. After 120 steps right, it tracks the player exactly.
    /// </summary>
    [Fact]
    public void CameraFollowsThePlayerInsideItsBounds()
    {
        Play("1");
        var cam = GameObject.Find("Main Camera").transform;
        Assert.Equal(-(14 - 5 * 1920 / 1080f), cam.position.x, 3);
        Assert.Equal(-1.5f, cam.position.y, 2);
        Assert.Equal(-10, cam.position.z);
        Play("120 Horizontal=1");
        Assert.Equal(P.transform.position.x, cam.position.x, 3);
    }

    /// <summary>
    /// The screen starts black at alpha 1 and clears within 40 steps. FadeIn brings it back to full
    /// within another 40.
    /// </summary>
    [Fact]
    public void FadeOutClearsTheScreenAndFadeInBlacksItOut()
    {
        var image = GameObject.Find("FadeOut").GetComponent<Image>();
        Assert.Equal(1, image.color.a);
        Play("40");
        Assert.True(image.color.a <= 0);
        GameObject.Find("FadeOut").GetComponent<FadeOut>().FadeIn();
        Play("40");
        Assert.True(image.color.a >= 1);
    }

    /// <summary>
    /// All three icons are near full right after use. After 180 steps (3 s), the 0.75–0.85 range of
    /// the last icon fits a 15-second cooldown: 1 − 3/15 = 0.8.
    /// </summary>
    [Fact]
    public void CooldownIconsFillAndDrain()
    {
        PickUpLightning();
        Play("SkillA SkillS Space");
        var icons = new[] { "Colltime", "Colltime_2", "Colltime_3" }.Select(n => GameObject.Find(n).GetComponent<Image>()).ToArray();
        Assert.All(icons, i => Assert.InRange(i.fillAmount, 0.9f, 1));
        Play("180");
        Assert.Equal(0, icons[0].fillAmount);
        Assert.InRange(icons[1].fillAmount, 0.6f, 0.75f);
        Assert.InRange(icons[2].fillAmount, 0.75f, 0.85f);
    }

    [Fact]
    public void BoomIsGoneAfterItsTime()
    {
        Play("SkillA", "45");
        var boom = GameObject.Find("Boom(Clone)");
        Assert.NotNull(boom);
        Play("32");
        Assert.False(boom);
    }

    /// <summary>
    /// A second object carrying the keep component is gone after one step. The original player
    /// survives the load to Lv1 as the same object.
    /// </summary>
    [Fact]
    public void KeptObjectsSurviveLoadsAndALaterCopyGoes()
    {
        var player = GameObject.Find("Player");
        var copy = new GameObject("Game");
        copy.AddComponent<DontDestroyOnLoad>();
        Play("1");
        Assert.False(copy);
        Play("Alpha1");
        Assert.Same(player, GameObject.Find("Player"));
    }

    /// <summary>
    /// One second of 60 steps at 10 degrees a second should turn transform.right to sin 10° on y.
    /// </summary>
    [Fact]
    public void HeadSpinsTenDegreesASecond()
    {
        LightningHead.SetActive(true);
        Play("60");
        Assert.Equal(System.MathF.Sin(10 * System.MathF.PI / 180), LightningHead.transform.right.y, 3);
    }
}
