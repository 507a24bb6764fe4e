/*
 * Tests for the example game, each starting from a fresh host: xUnit makes a new instance per
 * test, so the constructor's Host.Start runs before every one. Steps go through Host.Run, whose
 * returned status text is matched for scene, player positions, pages, HUD values and playing
 * clips. Objects are reached through the Singleton instances and FindObjectsOfType. Parallel runs
 * are turned off because the tests share static state: the singletons, EventMgr and Console.Out,
 * which Logged swaps.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts at the loading scene of the example and drives it with the example's commands.
public class GameTests
{
    public GameTests() => Host.Start();

    static string Run(string command) => Host.Run(command);

    /// <summary>
    /// Read through the singleton on every use rather than stored, so these follow whichever
    /// PlayerMgr instance is current, as after Host.Start.
    /// </summary>
    static GameObject P1 => Singleton<PlayerMgr>.Instance.m_pPlayer1;

    static GameObject P2 => Singleton<PlayerMgr>.Instance.m_pPlayer2;

    static ObjectPooler Pool => Singleton<ObjectPooler>.Instance;

    static PlayerPropComponent Prop(GameObject player) => player.GetComponent<PlayerPropComponent>();

    static T[] All<T>() where T : Object => Object.FindObjectsOfType<T>();

    /// <summary>
    /// The cast to Vector2 drops z, so only x and y are compared, within 0.001.
    /// </summary>
    static bool Near(Vector3 a, Vector3 b) => ((Vector2)(a - b)).magnitude < 1e-3f;

    static void StartRound()
    {
        // These are the same three commands as J2, which checks the round they start: P1 at (-1,
        // 0) and P2 at (1, 0).
        Run("2");
        Run("click StartGame");
        Run("1");
    }

    // A dirt piece on the player, with the player's health nearly gone.
    static void Kill(GameObject player)
    {
        // In J10, contact with a piece takes 0.5 health over Run("10"), so a health of 0.01 is
        // gone on the first contact.
        Prop(player).m_fHp = 0.01f;
        Pool.SpawnFromPool(EPoolObjType.Dirty, player.transform.position, new Vector3());
    }

    static string Logged(Func<string> act)
    {
        // Console.Out is global, so the old writer is put back after the action. The action's
        // result is ignored; it is a Func<string> so that an assignment such as J1's can be its
        // body.
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        act();
        Console.SetOut(console);
        return log.ToString();
    }

    [Fact]
    public void J1_LaunchShowsEnterPage()
    {
        string status = null;
        // The status is captured through the lambda so that both the logged text and the returned
        // status come from one run.
        Assert.Contains("Enemy received event: Enemy UnitId1", Logged(() => status = Run("1")));
        Assert.Contains("pages EnterPage |", status);
    }

    [Fact]
    public void J2_StartGameBeginsARound()
    {
        Run("2");
        Run("click StartGame");
        string status = Run("1");
        Assert.Contains("GameScenes | P1 (-1.00, 0.00) P2 (1.00, 0.00)", status);
        // The click's sound is stopped before the music starts.
        Assert.EndsWith("pages UIPlayer | clips BGM", status);
        // The speed, power and maximum power set here per player are the numbers behind J4's
        // movement and J3's HUD ratios.
        Assert.Equal((5f, 80f, 80f), (Prop(P1).m_fSpeed, Prop(P1).m_fPower, Prop(P1).m_fMaxPower));
        Assert.Equal((3f, 100f, 100f), (Prop(P2).m_fSpeed, Prop(P2).m_fPower, Prop(P2).m_fMaxPower));
    }

    [Fact]
    public void J3_HudFollowsHealthAndPower()
    {
        StartRound();
        Prop(P1).m_fHp = 40;
        // Keypad1 spends one shot of P2's power, so 99 of 100 shows as Power2 0.99. P1's 40 health
        // shows as Hp1 0.40, and its untouched 80 of 80 power shows as 1.00.
        Run("Keypad1 1");
        Assert.Contains("HUD Hp1 0.40 Power1 1.00 Hp2 1.00 Power2 0.99 |", Run("1"));
    }

    [Fact]
    public void J4_MoveAndAim()
    {
        StartRound();
        // In the same ten runs, P1 goes from -1 to 0 and P2 from 1 to 0.4. Those distances of 1
        // and 0.6 are in the ratio of their speeds, 5 and 3.
        Run("D 10");
        Run("LeftArrow 10");
        Assert.Contains("P1 (0.00, 0.00) P2 (0.40, 0.00)", Run("1"));
        // The sign of localScale.x shows facing: D turns P1 right and LeftArrow turns P2 left.
        Assert.Equal((1f, -1f), (P1.transform.localScale.x, P2.transform.localScale.x));
        var move = P1.GetComponent<PlayerMoveComponent>();
        Run("A 2");
        Assert.Equal((PlayerShootVector.left, -1f), (move.shootVector, P1.transform.localScale.x));
        Run("W 1");
        Assert.Equal(PlayerShootVector.up, move.shootVector);
        // Aiming up hides the gun and leaves it at NormalPos; aiming down, below, moves it to
        // DownPos.
        Assert.True(!move.gunObj.activeSelf && Near(P1.transform.Find("NormalPos").position, move.gunObj.transform.position));
        Run("S 1");
        Assert.Equal(PlayerShootVector.dowm, move.shootVector);
        Assert.True(Near(P1.transform.Find("DownPos").position, move.gunObj.transform.position));
    }

    [Fact]
    public void J5_ShootTakesPowerAndKeepsTheCooldown()
    {
        StartRound();
        PlayerPropComponent prop = Prop(P1);
        Run("J 1");
        Bullet bullet = Assert.Single(All<Bullet>());
        // One shot costs one power, taking 80 to 79.
        Assert.Equal(79, prop.m_fPower);
        // Rotating the x axis by the bullet's rotation gives its tilt. A y part under sin 16°
        // means it is turned less than 16 degrees from horizontal.
        Assert.True(Math.Abs((bullet.transform.rotation * new Vector3(1, 0, 0)).y) < Math.Sin(16 * Mathf.Deg2Rad));
        Assert.InRange(bullet.transform.localScale.x, 0.5f, 1.5f);
        // 0.2 s before the second shot, then 0.1 s.
        Run("J 9");
        Assert.Equal(79, prop.m_fPower);
        Run("J 2");
        Assert.Equal(78, prop.m_fPower);
        Run("J 3");
        Assert.Equal(78, prop.m_fPower);
        Run("J 3");
        Assert.Equal(77, prop.m_fPower);
        // With no power no bullet comes, but the cooldown still starts.
        Run("6");
        prop.m_fPower = 0;
        int bullets = All<Bullet>().Length;
        Run("J 1");
        Assert.Equal((0f, bullets), (prop.m_fPower, All<Bullet>().Length));
        // Fired right after the empty attempt, this shot falls inside the cooldown that attempt
        // started, so the 5 power is kept.
        prop.m_fPower = 5;
        Run("J 1");
        Assert.Equal(5, prop.m_fPower);
    }

    [Fact]
    public void J6_BulletsHurtFlyTheirRangeStopAtWallsAndReturn()
    {
        StartRound();
        GameObject piece = Pool.SpawnFromPool(EPoolObjType.Dirty, new Vector3(3, 0), new Vector3());
        // A scale of 4 widens the piece's box, so the bullet fired right from P1 passes through
        // it.
        piece.transform.localScale = new Vector3(4, 4, 1);
        piece.GetComponent<DirtyPathEnemy>().m_fHp = 15;
        Run("J 1");
        Bullet bullet = All<Bullet>().Single();
        Run("140");
        // Health drops from 15 to 5, so one hit does 10. The bullet is not spent on the hit: it
        // ends 7.9 to 12.5 units from the origin, past the piece.
        Assert.Equal(5, piece.GetComponent<DirtyPathEnemy>().m_fHp);
        Assert.False(bullet.gameObject.activeSelf);
        Assert.InRange(((Vector2)bullet.transform.position).magnitude, 7.9f, 12.5f);
        // Reused, it flies afresh until the top wall.
        Run("W 1");
        Run("J 1");
        // Assert.Same shows that the pool hands out the inactive bullet again rather than making
        // another.
        Assert.Same(bullet, All<Bullet>().Single());
        Run("80");
        Assert.False(bullet.gameObject.activeSelf);
        // Aimed up, it stops at the top wall, between y 6 and 6.6.
        Assert.InRange(bullet.transform.position.y, 6f, 6.6f);
    }

    [Fact]
    public void J7_SourcesSpreadGrowHurtAndDie()
    {
        StartRound();
        DirtyEnemy[] sources = All<DirtyEnemy>();
        // Four waves of six and the wanderer's piece.
        Assert.Contains("sources 4 dirt 25 ", Run("150"));
        // Each source must be in the Dirty_Attack state, compared by hash because fullPathHash is
        // an int.
        Assert.All(sources, s => Assert.Equal(Animator.StringToHash("Dirty_Attack"), s.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).fullPathHash));
        Run("360");
        // After 360 more runs, the second source has grown to index 8 and range 2.5.
        Assert.Equal((8, 2.5f), (sources[1].m_fIndex, sources[1].m_fRange));
        sources[0].Hurt(10);
        Assert.Equal(Animator.StringToHash("Hurt"), sources[0].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).fullPathHash);
        sources[0].Hurt(1000);
        Assert.False(sources[0].GetComponent<BoxCollider2D>().enabled);
        // These values are checked with no run in between, so the first source's death changes the
        // second one at once: health 220, index 12, range 5.5 and scale 1.4.
        Assert.Equal((220f, 12, 5.5f, 1.4f), (sources[1].m_fHp, sources[1].m_fIndex, sources[1].m_fRange, sources[1].transform.localScale.x));
        // The collider is off at once, but the source has left the count only by 30 runs later.
        Assert.Contains("sources 3 ", Run("30"));
        // The test uses == null rather than is null, because a destroyed engine object compares
        // equal to null through Object's equality while the reference itself remains.
        Assert.True(sources[0] == null);
    }

    [Fact]
    public void J8_DeadPiecesGoBackToThePool()
    {
        StartRound();
        Run("150");
        DirtyPathEnemy piece = All<DirtyPathEnemy>()[0];
        // Damage of 100 matches the full health of 100 seen below, so the piece dies and goes back
        // to the pool inactive.
        piece.Hurt(100);
        Assert.False(piece.gameObject.activeSelf);
        // The pool hands the same object out again, and spawning restores its health to 100.
        Assert.Same(piece.gameObject, Pool.SpawnFromPool(EPoolObjType.Dirty, new Vector3(), new Vector3()));
        // It comes back with its health whole.
        Assert.Equal(100, piece.m_fHp);
    }

    [Fact]
    public void J9_WandererWalksAndTurnsOffWalls()
    {
        StartRound();
        Npc npc = All<Npc>().Single();
        Vector2 velocity = npc.GetComponent<Rigidbody2D>().velocity;
        // The speed is 1 to three decimals, but the direction is not fixed, so the facing check
        // follows the sign of x: moving right means localScale.x is -1.
        Assert.Equal(1, velocity.magnitude, 3);
        Assert.Equal(velocity.x > 0 ? -1 : 1, npc.transform.localScale.x);
        // velocity is a copied struct, so it still holds the first value after one run at x 13.2
        // has turned the body back.
        npc.transform.position = new Vector3(13.2f, 0);
        Run("1");
        Assert.True(Near(velocity * -1, npc.GetComponent<Rigidbody2D>().velocity));
    }

    [Fact]
    public void J10_ContactHurtsAndTheStationRefills()
    {
        StartRound();
        PlayerPropComponent prop = Prop(P1);
        GameObject piece = Pool.SpawnFromPool(EPoolObjType.Dirty, P1.transform.position, new Vector3());
        // Ten runs in contact turn P1 red and take 0.5 health. Rounding to three places absorbs
        // float error in the sum.
        Run("10");
        Assert.Equal((Color.red, 99.5f), (P1.GetComponent<SpriteRenderer>().color, (float)Math.Round(prop.m_fHp, 3)));
        piece.GetComponent<DirtyPathEnemy>().Hurt(100);
        // With the piece dead, two runs restore white and the health stays at 99.5.
        Run("2");
        Assert.Equal((Color.white, 99.5f), (P1.GetComponent<SpriteRenderer>().color, (float)Math.Round(prop.m_fHp, 3)));
        prop.m_fPower = 70;
        // At (0, 4), power rises by 1 in ten runs. After 200 more it stops at the 80 maximum
        // instead of passing it.
        P1.transform.position = new Vector3(0, 4);
        Run("10");
        Assert.Equal(71, prop.m_fPower, 3);
        Run("200");
        Assert.InRange(prop.m_fPower, 80, 80.1f);
        // At full power on the station, contact still hurts.
        Pool.SpawnFromPool(EPoolObjType.Dirty, P1.transform.position, new Vector3());
        Run("10");
        // A second ten runs of contact take another 0.5, from 99.5 to 99.
        Assert.Equal((Color.red, 99f), (P1.GetComponent<SpriteRenderer>().color, (float)Math.Round(prop.m_fHp, 3)));
    }

    [Fact]
    public void J11_LastSourceDeathWins()
    {
        StartRound();
        DirtyEnemy[] sources = All<DirtyEnemy>();
        // Every source but the first is killed, and SucPage must wait for the last one.
        foreach (DirtyEnemy source in sources.Skip(1))
        {
            source.Hurt(10000);
        }
        Assert.DoesNotContain("SucPage", Run("1"));
        sources[0].Hurt(10000);
        Assert.Contains("sources 0 ", Run("30"));
        // After the last death, 30 runs empty the count and one more run shows SucPage.
        Assert.Contains("SucPage", Run("1"));
        Assert.Contains("| LoadScenes |", Run("click ReturnLoad"));
    }

    [Fact]
    public void J12_LosingEndsTheRoundAndANewRoundCountsAgain()
    {
        StartRound();
        Kill(P1);
        string status = Run("30");
        // A dead P1 shows as a dash and GameFail plays after BGM, while one death alone brings no
        // EndPage.
        Assert.Contains("P1 - P2 (1.00, 0.00)", status);
        Assert.EndsWith("clips BGM GameFail", status);
        Assert.DoesNotContain("EndPage", status);
        Kill(P2);
        status = Run("110");
        // With both players dead, EndPage appears and the clip list is empty.
        Assert.Contains("EndPage", status);
        Assert.EndsWith("clips ", status);
        Run("click ReturnLoad");
        Assert.Contains("| LoadScenes |", Run("2"));
        Assert.Contains("EnterPage", Run("1"));
        // After going back through LoadScenes and EnterPage, one death again brings GameFail
        // without EndPage, so the earlier round's count is not carried over.
        StartRound();
        Kill(P1);
        status = Run("30");
        Assert.EndsWith("clips BGM GameFail", status);
        Assert.DoesNotContain("EndPage", status);
    }

    [Fact]
    public void J13_EscapeShowsSettingsAndContinueHidesThem()
    {
        StartRound();
        Assert.Contains("SettingPage", Run("Escape 1"));
        Assert.DoesNotContain("SettingPage", Run("click Continue"));
    }

    [Fact]
    public void J14_ButtonsSoundAndAnimate()
    {
        StartRound();
        Run("Escape 2");
        Animation anim = All<Button>().Single(b => b.gameObject.name == "Continue").GetComponent<Animation>();
        Assert.EndsWith("clips BGM ButtonClick", Run("click Continue"));
        Assert.True(anim.isPlaying);
        // A click while it plays does not restart it.
        Run("Escape 3");
        Run("click Continue");
        Run("Escape 3");
        // Six runs after the first click the animation has ended, although the second click came
        // only three runs before.
        Assert.False(anim.isPlaying);
        // Without its Animation a button logs and still sounds.
        var plain = new GameObject("Plain");
        plain.AddComponent<Button>();
        plain.AddComponent<BtnClickAnim>();
        plain.AddComponent<BtnClickAudio>();
        // The missing-component message goes to the console rather than into the status, so it is
        // read through Logged.
        Assert.Contains("组件缺失", Logged(() => Run("1")));
        Assert.EndsWith("ButtonClick", Run("click Plain"));
    }

    [Fact]
    public void PoolNeverHandsOutADestroyedObject()
    {
        StartRound();
        // This piece is put back with AddFromPool and is still in the pool when Host.Start
        // replaces the scene. The next spawn must not return it, even though it has been
        // destroyed.
        GameObject old = Pool.SpawnFromPool(EPoolObjType.Dirty, new Vector3(), new Vector3());
        Pool.AddFromPool(EPoolObjType.Dirty, old);
        Host.Start();
        GameObject piece = Pool.SpawnFromPool(EPoolObjType.Dirty, new Vector3(), new Vector3());
        Assert.True(old == null && piece != null);
    }

    [Fact]
    public void UnsubscribingDuringAPublishKeepsTheOtherHandlers()
    {
        int calls = 0;
        Action<EnemyHitEventArgs> once = null;
        // once removes itself from inside its own call during the first publish.
        once = e => { calls++; EventMgr.Unsubscribe(once); };
        Action<EnemyHitEventArgs> always = e => calls += 10;
        EventMgr.Subscribe(once);
        EventMgr.Subscribe(always);
        EventMgr.Publish(new EnemyHitEventArgs(2));
        EventMgr.Publish(new EnemyHitEventArgs(2));
        // Removing always leaves the static EventMgr without this test's handlers for later tests.
        EventMgr.Unsubscribe(always);
        // The first publish adds 1 + 10 and the second only 10 from always, giving 21. A handler
        // skipped or run twice after the removal would change the sum.
        Assert.Equal(21, calls);
    }
}
