// Bullets, bonus drops and the boss, played through their scripts on the Unity stand-in.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : SceneTest
{
    /// <summary>
    /// Kept encoded. Each use passes it through EncryptManager.decode, and the decoded path serves
    /// both as the Resources asset and as the pool that PoolUtils.Spawn draws from.
    /// </summary>
    const string Pool = "IRoBQjMECBoOFw==";

    // The pooled bullet as Resources holds it: inactive, with its 22 sprites and 9 colliders.
    static BulletController Fire(Vector3 at)
    {
        // The template goes into Resources only when nothing is there yet, so repeated Fire calls
        // within a test share one template and one pool.
        if (Resources.Load<GameObject>(EncryptManager.decode(Pool)) == null)
        {
            GameObject go = Hidden();
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<Rigidbody2D>();
            var b = go.AddComponent<BulletController>();
            b.imageBull = Enumerable.Range(0, 22).Select(i => new Sprite()).ToArray();
            // All nine colliders sit on the one object and start disabled, so a test can see which
            // collider a set call turns on.
            b.coll = Enumerable.Range(0, 9).Select(i => go.AddComponent<Collider2D>()).ToArray();
            foreach (var c in b.coll)
                c.enabled = false;
            // PutResource takes the template out of the scene, so Fragments never counts it.
            UnityHost.PutResource(EncryptManager.decode(Pool), go);
        }
        // Spawn can hand back a despawned bullet instead of a new one; the homing test and the
        // splitting test both check that reuse.
        return PoolUtils.Spawn<BulletController>(EncryptManager.decode(Pool), at, Quaternion.identity);
    }

    static BulletController[] Fragments(BulletController of)
    {
        // This relies on FindObjectsOfType returning only active objects, so fragments drop out of
        // the count once they are despawned.
        return Object.FindObjectsOfType<BulletController>().Where(b => b != of).ToArray();
    }

    static GameObject EnemyBullet(string tag = "Ebull", string layer = "Enemy")
    {
        var go = new GameObject("EnemyBullet") { tag = tag, layer = LayerMask.NameToLayer(layer) };
        go.AddComponent<Collider2D>();
        return go;
    }

    [Fact]
    public void HomingBulletTurnsToItsTargetThenLeavesTheScreenAndIsReused()
    {
        var target = new GameObject("Target");
        target.transform.position = new Vector3(3, 0);
        BulletController bullet = Fire(Vector3.zero);
        // With a target given, the bullet shows the last sprite (index 21) and turns on the last
        // collider (index 8).
        bullet.setBullet(10, 4, target.transform);
        Assert.Same(bullet.imageBull[21], bullet.GetComponent<SpriteRenderer>().sprite);
        Assert.True(bullet.coll[8].enabled);
        // The bullet starts 3 units from the target and must end within 1 unit of it.
        Run(1, 0.05f);
        Assert.True((bullet.transform.position - target.transform.position).magnitude < 1);

        // With its target hidden, the bullet flies on until it leaves the screen; there it is
        // despawned and its collider is turned off again.
        target.SetActive(false);
        Run(2, 0.05f);
        Assert.False(bullet.gameObject.activeSelf);
        Assert.False(bullet.coll[8].enabled);
        // The next Fire returns this same object, and the y of 2 shows that Spawn moved it.
        Assert.Same(bullet, Fire(new Vector3(1, 2)));
        Assert.Equal(2, bullet.transform.position.y);
    }

    [Fact]
    public void BulletSplitsOnAnEnemyBulletAndItsFragmentsAreRemovedOnTime()
    {
        BulletController bullet = Fire(new Vector3(1, 1));
        bullet.setBull(3, 2, 40, 6, null, 8);
        Assert.Same(bullet.imageBull[3], bullet.GetComponent<SpriteRenderer>().sprite);
        Assert.True(bullet.coll[2].enabled);
        Assert.Equal(3, bullet.GetComponent<Rigidbody2D>().velocity.y);

        UnityHost.Touch(bullet.gameObject, EnemyBullet());
        BulletController[] parts = Fragments(bullet);
        // Eight fragments are spread 360 / 8 = 45 degrees apart, starting at 0. Each has damage 5,
        // which is the 40 given shared eight ways, and shows sprite 15.
        Assert.Equal(new float[] { 0, 45, 90, 135, 180, 225, 270, 315 }, parts.Select(f => f.transform.eulerAngles.z).OrderBy(z => z));
        Assert.All(parts, f => Assert.Equal(5, f.dmg));
        Assert.All(parts, f => Assert.Same(f.imageBull[15], f.GetComponent<SpriteRenderer>().sprite));

        // The fragments survive the first 0.1 s and are all despawned by 0.3 s.
        Run(0.1f, 0.1f);
        Assert.Equal(8, Fragments(bullet).Length);
        Run(0.2f, 0.1f);
        Assert.Empty(Fragments(bullet));
        // The fragments came from the same pool, so a new Fire returns one of them.
        Assert.Contains(Fire(Vector3.zero), parts);
    }

    /// <summary>
    /// Types 1 to 7 split into 6, types 8 to 14 into 8 and types 15 to 19 into 10; types 0 and 20
    /// fall outside these ranges and do not split.
    /// </summary>
    [Theory]
    [InlineData(1, 6)]
    [InlineData(7, 6)]
    [InlineData(8, 8)]
    [InlineData(14, 8)]
    [InlineData(15, 10)]
    [InlineData(19, 10)]
    [InlineData(0, 0)]
    [InlineData(20, 0)]
    public void SplitCountFollowsTheBulletType(int type, int fragments)
    {
        BulletController bullet = Fire(Vector3.zero);
        bullet.setBull(0, 0, 30, 6, null, type);
        UnityHost.Touch(bullet.gameObject, EnemyBullet());
        Assert.Equal(fragments, Fragments(bullet).Length);
    }

    /// <summary>
    /// A split needs all three of the Ebull tag, the Enemy layer and the Playing state; each row
    /// breaks one of them.
    /// </summary>
    [Theory]
    [InlineData("Ebull", "Default", GameManager.State.Playing)]
    [InlineData("Untagged", "Enemy", GameManager.State.Playing)]
    [InlineData("Ebull", "Enemy", GameManager.State.Win)]
    public void NoSplitOnOtherContactsOrOutOfPlay(string tag, string layer, GameManager.State state)
    {
        BulletController bullet = Fire(Vector3.zero);
        bullet.setBull(0, 0, 30, 6, null, 8);
        GameManager.state = state;
        UnityHost.Touch(bullet.gameObject, EnemyBullet(tag, layer));
        Assert.Empty(Fragments(bullet));
    }

    /// <summary>
    /// Seen from the bullet at (2, 2), a target to the right gives -90, above gives 0, to the left
    /// -270 and below -180; with no target the angle is 0.
    /// </summary>
    [Theory]
    [InlineData(1, 0, -90)]
    [InlineData(0, 1, 0)]
    [InlineData(-1, 0, -270)]
    [InlineData(0, -1, -180)]
    public void AngleToTargetIsCountedClockwiseFromUpAndNegated(float dx, float dy, float z)
    {
        BulletController bullet = Fire(new Vector3(2, 2));
        var target = new GameObject("Target");
        target.transform.position = new Vector3(2 + dx, 2 + dy);
        Assert.Equal(z, bullet.GetZangleFromTwoPosition(bullet.transform, target.transform), 3);
        Assert.Equal(0, bullet.GetZangleFromTwoPosition(bullet.transform, null));
    }

    /// <summary>
    /// Wrapping goes by whole turns: 800 - 720 gives 80 and -90 + 360 gives 270, but 360 is kept as
    /// it is while -720 gives 0.
    /// </summary>
    [Theory]
    [InlineData(-90, 270)]
    [InlineData(-720, 0)]
    [InlineData(360, 360)]
    [InlineData(800, 80)]
    public void AnglesWrapIntoOneTurn(float angle, float wrapped)
    {
        Assert.Equal(wrapped, Fire(Vector3.zero).Get360Angle(angle));
    }

    [Fact]
    public void BulletGroupIsDestroyedOnceItHasNoBullets()
    {
        var group = Make<BulletAutoRelease>();
        var child = new GameObject("Bullet");
        child.transform.SetParent(group.transform);
        Run(0.25f);
        Assert.True(group != null);
        Object.Destroy(child);
        Run(0.25f);
        // A destroyed group compares equal to null through Unity's overloaded ==, and that is what
        // this assert checks.
        Assert.True(group == null);
    }

    [Fact]
    public void PooledBulletGroupIsHiddenOnceNoBulletShowsAndShowsThemAllWhenReused()
    {
        // With bull set, the group is hidden rather than destroyed once none of its bullets is
        // active.
        var group = Make<BulletAutoRelease>(a => a.bull = true);
        var bullets = new[] { new GameObject("A"), new GameObject("B") };
        foreach (var b in bullets) b.transform.SetParent(group.transform);
        bullets[0].SetActive(false);
        Run(0.25f);
        Assert.True(group.gameObject.activeSelf);
        bullets[1].SetActive(false);
        Run(0.25f);
        Assert.False(group.gameObject.activeSelf);
        group.gameObject.SetActive(true);
        // Re-enabling the group turns every bullet back on, so a reused group starts full.
        Assert.All(bullets, b => Assert.True(b.activeSelf));
    }

    // The play scene as a bonus drop needs it: the game manager and the tagged player.
    static void BonusScene(bool boss = false, int levelBull = 0, int typeBull = 0)
    {
        Make<GameManager>(g => g.bossCampaign = boss);
        Make<PlayerController>(p =>
        {
            p.tag = EncryptManager.decode("MwMMVwYa");
            p.levelBull = levelBull;
            p.typeBull = typeBull;
        });
    }

    static BonusController Bonus()
    {
        return Make<BonusController>(b =>
        {
            b.gameObject.AddComponent<SpriteRenderer>();
            // Nine sprites, one for each bonus type 0 to 8; a bonus shows sprites[type].
            b.sprites = Enumerable.Range(0, 9).Select(i => new Sprite()).ToArray();
            b.speed = 4;
        });
    }

    [Fact]
    public void BonusFallsWhilePlayingAndIsDespawnedBelowTheScreen()
    {
        BonusScene();
        BonusController bonus = Bonus();
        Assert.Same(bonus.sprites[bonus.type], bonus.GetComponent<SpriteRenderer>().sprite);
        Run(1);
        Assert.Equal(-4, bonus.transform.position.y, 3);
        GameManager.state = GameManager.State.Win;
        Run(1);
        Assert.Equal(-4, bonus.transform.position.y, 3);
        GameManager.state = GameManager.State.Playing;
        // From y -4 the bonus falls to -9 in 1.25 s and is still shown; at -10 it is despawned, so
        // the cut lies between those two heights.
        Run(1.25f);
        Assert.True(bonus.gameObject.activeSelf);
        Run(0.25f);
        Assert.False(bonus.gameObject.activeSelf);
    }

    [Fact]
    public void BonusWithoutPlayerIsDespawnedAtOnce()
    {
        Make<GameManager>();
        // With no PlayerController in the scene, the bonus despawns as soon as it is built.
        Assert.False(Bonus().gameObject.activeSelf);
    }

    // Ship 4 is owned under its hidden key; the others under "SpaceShip" and their number.
    [Theory]
    [InlineData("", false, 0, 2, new[] { 0, 1, 7 })]
    [InlineData("", true, 0, 0, new[] { 1, 2 })]
    [InlineData("4", false, 0, 0, new[] { 1, 2, 3, 7 })]
    [InlineData("57", false, 0, 0, new[] { 1, 2, 4, 6, 7 })]
    [InlineData("567", false, 9, 0, new[] { 1, 2, 4, 5, 6 })]
    public void BonusTypeComesFromTheShipsOwned(string ships, bool boss, int levelBull, int typeBull, int[] types)
    {
        foreach (char n in ships)
            PlayerPrefs.SetInt(n == '4' ? EncryptManager.decode("MB8MTQY7AQobUQ==") : "SpaceShip" + n, 1);
        BonusScene(boss, levelBull, typeBull);
        BonusController bonus = Bonus();
        var seen = new SortedSet<int>();
        // Each disable and enable draws a new type, and 300 draws make it very unlikely that an
        // allowed type goes unseen.
        for (int i = 0; i < 300; i++)
        {
            bonus.gameObject.SetActive(false);
            bonus.gameObject.SetActive(true);
            seen.Add(bonus.type);
        }
        Assert.Equal(types, seen);
    }

    [Fact]
    public void SuperPowerDropsAboutHalfAndMakesTheRestTypeSevenOrEightForGood()
    {
        BonusScene();
        var kept = new List<BonusController>();
        for (int i = 0; i < 40; i++)
        {
            BonusController bonus = Bonus();
            bonus.SuperPower();
            if (bonus.gameObject.activeSelf)
                kept.Add(bonus);
        }
        // Keeping between 10 and 30 of 40 accepts a drop rate near one half.
        Assert.InRange(kept.Count, 10, 30);
        Assert.Equal(new[] { 7, 8 }, kept.Select(b => b.type).Distinct().OrderBy(t => t));
        foreach (BonusController bonus in kept)
        {
            int type = bonus.type;
            bonus.gameObject.SetActive(false);
            bonus.gameObject.SetActive(true);
            // The type set by SuperPower survives a disable and enable, and the sprite follows it.
            Assert.Equal(type, bonus.type);
            Assert.Same(bonus.sprites[type], bonus.GetComponent<SpriteRenderer>().sprite);
        }
    }

    [Fact]
    public void BossFliesInSweepsLeftAndRightAndWinsTheLevelWhenDestroyed()
    {
        var start = new GameObject("StartPoint");
        start.transform.position = new Vector3(1, 3);
        BossMove boss = Make<BossMove>(m =>
        {
            m.startPoint = start.transform;
            m.coutMove = 2;
            m.transform.position = new Vector3(1, 10);
            // BossCampain rides on the boss, so destroying the boss sets the Win state.
            m.gameObject.AddComponent<BossCampain>();
        });
        Run(1);
        Assert.InRange(boss.transform.position.y, 3.1f, 9.9f);
        // After flying in, the boss sweeps right to 3, left to -1 and back again, two units each
        // side of the start x of 1, and stays at y 3.
        float[] sweep = { 1, 3, -1, 1, 3 };
        // The waits match a steady 2 units per 3 s: 2 units take 3 s and 4 units take 6 s. The
        // first 2.25 s finishes the flight in to (1, 3).
        float[] after = { 2.25f, 3, 6, 3, 3 };
        for (int i = 0; i < sweep.Length; i++)
        {
            Run(after[i]);
            Assert.Equal(sweep[i], boss.transform.position.x, 3);
            Assert.Equal(3, boss.transform.position.y, 3);
        }
        Object.Destroy(boss.gameObject);
        Assert.Equal(GameManager.State.Win, GameManager.state);
        // A boss still alive when the player leaves the scene is no win.
        GameManager.state = GameManager.State.Playing;
        Make<BossCampain>();
        UnityEngine.SceneManagement.SceneManager.LoadScene(EncryptManager.decode("KwAASw=="));
        Assert.Equal(GameManager.State.Playing, GameManager.state);
    }
}
