/*
 * Drives a live level in the shared GameFixture game through the LevelTestBase helpers Run, Spawn
 * and Frame, then inspects the singleton managers' lists to check what enemies, turrets, shots,
 * power-ups and particles did. Most tests place objects, advance time in frame-sized steps, and
 * compare shot headings taken from body velocities using the angle helpers here. Private manager
 * fields are read by reflection where no public list exists. Because the managers are process-wide
 * instances, several tests clear projectiles or switch enemy AI off first, so that other shots or
 * moving enemies do not disturb the measurements.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using NorvoTra.Game;
using NorvoTra.System;
using Xunit;

namespace NorvoTra.Tests
{
  /// <summary>
  /// The weapons, enemies and power-ups of a running level, set up and stepped through the
  /// game's managers in GameplayScreen's order.
  /// </summary>
  [Collection("Gameplay")]
  public class GameplayTests : LevelTestBase, IClassFixture<GameFixture>
  {
    /// <summary>
    /// The base class gets the fixture's single shared game, so every test acts on the same game
    /// instance.
    /// </summary>
    public GameplayTests(GameFixture fixture) : base(fixture.Game)
    {
    }

    /// <summary>
    /// Only active projectiles count, so inactive ones still held in the list are ignored; OfType
    /// also admits subclasses of T.
    /// </summary>
    static T[] Shots<T>()
    {
      return GameProjectileManager.Instance.ProjectileList.Where(p => p.Active).OfType<T>().ToArray();
    }

    /// <summary>
    /// Runs until a shot of type T is in flight.
    /// </summary>
    T[] RunUntilShot<T>(int milliseconds)
    {
      // Stops in the first frame where any T is active, or once the time budget is spent.
      for (int time = 0; time < milliseconds && Shots<T>().Length == 0; time += Frame)
        Run(Frame);
      // May return an empty array if no shot appeared, so callers assert on the count.
      return Shots<T>();
    }

    /// <summary>
    /// Direction of travel in radians, taken from the body's velocity; a body at rest gives
    /// Atan2(0, 0), which is 0.
    /// </summary>
    static float Heading(GameObject shot)
    {
      return (float)Math.Atan2(shot.Body.LinearVelocity.Y, shot.Body.LinearVelocity.X);
    }

    static float DegreesBetween(float a, float b)
    {
      // WrapAngle brings the difference into -pi..pi before the absolute value is taken, so
      // headings of 179 and -179 degrees are 2 degrees apart, not 358.
      return Math.Abs(MathHelper.ToDegrees(MathHelper.WrapAngle(a - b)));
    }

    static IList Field(object owner, string name)
    {
      // Reads a private instance field by name; if the field is renamed, GetField returns null and
      // the test throws a NullReferenceException instead of failing an assertion.
      return (IList)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    [Fact]
    public void EveryEnemyClassWarpsInAndOpensFire()
    {
      // The classes the allowed-units lists may name (GameEnemyLoaderProcedural makes them by name),
      // in a ring around the ship.
      GameEnemyObject[] enemies = typeof(GameEnemyObject).Assembly.GetTypes()
        .Where(type => type.BaseType == typeof(GameEnemyObject))
        .Select((type, i) =>
        {
          // Only direct subclasses of GameEnemyObject are taken, and each is built with its
          // parameterless constructor.
          GameEnemyObject enemy = (GameEnemyObject)Activator.CreateInstance(type);
          // The index doubles as the angle in radians: enemy 0 sits at (500, 0) from the ship and
          // enemy 1 at about (270, 421), so the enemies spread round the ring without knowing
          // their count.
          GameEnemyManager.Instance.AddEnemy(enemy, GamePlayer.Instance.GetPosition() + 500 * new Vector2((float)Math.Cos(i), (float)Math.Sin(i)), 0);
          return enemy;
        }).ToArray();
      // After three seconds every enemy must be deployed, but only one enemy projectile is
      // required in total, not one per class.
      Run(3000);

      Assert.All(enemies, enemy => Assert.True(enemy.IsDeployed, enemy.GetType().Name));
      Assert.NotEmpty(Shots<GameProjectileObjectEnemy>());
    }

    [Fact]
    public void SprayTurretFiresAFanOfFiveEnemyBulletsAfterItsFireOffset()
    {
      // This enemy, 300 units below the ship, only serves as the turret's host.
      GameEnemyGumDrop host = Spawn<GameEnemyGumDrop>(GamePlayer.Instance.GetPosition() + new Vector2(0, 300));
      // Fire offset 1500 of the 2000 ms fire timer: the first spray comes 500 ms after mounting.
      GameTurretManager.Instance.AddTurret(new GameTurretEnemySprayBullet(1500), host, Vector2.Zero);

      // 400 ms is before the first spray at 500 ms, so nothing may be in flight yet; the 300 ms
      // window that follows spans it.
      Run(400);
      Assert.Empty(Shots<GameProjectileEnemyBullet>());
      GameProjectileEnemyBullet[] fan = RunUntilShot<GameProjectileEnemyBullet>(300);

      // The fan's five bullets must lie 10 degrees apart in list order, compared after rounding to
      // one decimal place, so 40 degrees end to end.
      Assert.Equal(5, fan.Length);
      for (int i = 1; i < 5; i++)
        Assert.Equal(10, DegreesBetween(Heading(fan[i]), Heading(fan[i - 1])), 1);
    }

    [Fact]
    public void CollectorBloomsARingOfEightOrbsWhenTheShipIsNear()
    {
      Spawn<GameEnemyCollector>(GamePlayer.Instance.GetPosition() + new Vector2(300, 0));

      // Waits up to four seconds for the collector to bloom.
      GameProjectileEnemyOrb[] ring = RunUntilShot<GameProjectileEnemyOrb>(4000);

      Assert.Equal(8, ring.Length);
      // Headings are sorted, so list order is not relied on; eight gaps of 45 degrees make the
      // full circle, and the wrap from last to first is not checked.
      float[] headings = ring.Select(Heading).OrderBy(h => h).ToArray();
      for (int i = 1; i < 8; i++)
        Assert.Equal(45, DegreesBetween(headings[i], headings[i - 1]), 1);
    }

    [Fact]
    public void LinkedBlasterFiresBaseBulletsThatHurtTheNearestEnemy()
    {
      Vector2 at = GamePlayer.Instance.GetPosition() + new Vector2(0, 100);
      GameEnemyGumDrop enemy = Spawn<GameEnemyGumDrop>(at + new Vector2(250, 0));
      // The enemy's health before any shot, compared once the blaster has fired.
      int health = enemy.Health;
      GamePowerUp blaster = GameGumDropManager.Instance.AddPowerUp(at, new GamePowerUpAttack());

      // While unlinked, the power-up must fire nothing in half a second.
      Run(500);
      Assert.Empty(Shots<GameProjectileBaseBullet>());

      blaster.ConnectToPlayer();
      // Single requires exactly one base bullet to be in flight in the first frame one appears.
      GameProjectileBaseBullet bullet = RunUntilShot<GameProjectileBaseBullet>(500).Single();
      // Angle from the bullet to the enemy; the bullet's heading must lie within 5 degrees of it.
      float toEnemy = (float)Math.Atan2(enemy.GetPosition().Y - bullet.GetPosition().Y, enemy.GetPosition().X - bullet.GetPosition().X);
      Assert.True(DegreesBetween(Heading(bullet), toEnemy) < 5);

      Run(1000);
      // The second after the first shot must lower the enemy's health.
      Assert.True(enemy.Health < health);
    }

    [Fact]
    public void BaseMissileTurretSendsSwarmMissilesAfterTheNearestEnemy()
    {
      // Behind the base, so the missile turret turns away from the grinders at its nose.
      GameEnemyGumDrop enemy = Spawn<GameEnemyGumDrop>(GameBase.Instance.GetPosition() + new Vector2(-600, 0));
      // Six seconds for the base to launch; among the missiles in flight, the one nearest the base
      // is followed.
      Run(6000);
      GameProjectileSwarmMissle missile = Shots<GameProjectileSwarmMissle>()
        .OrderBy(m => Vector2.Distance(m.GetPosition(), GameBase.Instance.GetPosition())).First();

      // The enemy jumps aside; each 750 ms the missile turns after it, up to 15 degrees off.
      enemy.SetPosition(GameBase.Instance.GetPosition() + new Vector2(-300, 500));
      // 800 ms spans at least one 750 ms turn, and the 20-degree bound leaves 5 degrees above the
      // 15-degree turn limit.
      Run(800);

      Vector2 toEnemy = enemy.GetPosition() - missile.GetPosition();
      Assert.True(DegreesBetween(Heading(missile), (float)Math.Atan2(toEnemy.Y, toEnemy.X)) <= 20);
    }

    [Fact]
    public void EnemyMissileHomesOnTheBaseUntilReversed()
    {
      // Away from the ship, which launches along +X.
      Spawn<GameEnemyMissileFrigate>(GameBase.Instance.GetPosition() + new Vector2(0, 900));
      // AI is switched off after the spawn, yet the frigate must still fire within the three
      // seconds below.
      GameEnemyManager.Instance.IsAIEnabled = false;

      // It leaves along the turret's facing and turns towards the base every 500 ms.
      GameProjectileEnemyMissile missile = RunUntilShot<GameProjectileEnemyMissile>(3000).First();
      // Two more seconds, which is four 500 ms turns, before the heading must be within 5 degrees
      // of the line to the base.
      Run(2000);
      Vector2 toBase = GameBase.Instance.GetPosition() - missile.GetPosition();
      Assert.True(DegreesBetween(Heading(missile), (float)Math.Atan2(toBase.Y, toBase.X)) < 5);

      // Its twin from the paired turret flies alongside; a reversed shot explodes on a hostile one.
      foreach (GameProjectileEnemyMissile shot in Shots<GameProjectileEnemyMissile>())
        shot.DoTurnCoat();
      // 600 ms after every missile is reversed, this one must head within 10 degrees of the enemy
      // nearest to it.
      Run(600);
      GameEnemyObject nearest = GameEnemyManager.Instance.FindNearestEnemy(missile.GetPosition());
      Vector2 toEnemy = nearest.GetPosition() - missile.GetPosition();
      Assert.True(DegreesBetween(Heading(missile), (float)Math.Atan2(toEnemy.Y, toEnemy.X)) < 10);
    }

    [Fact]
    public void ShotgunVolley_ScattersEachPelletAboutTheLineToTheTarget()
    {
      // The shotgun is built, placed and fired by hand, with no host or manager update.
      GameTurretEnemyShotgun shotgun = new GameTurretEnemyShotgun();
      Vector2 at = new Vector2(500, 500);
      shotgun.SetPosition(at);

      // Ten volleys because the pellet spread varies; clearing first leaves only the current
      // volley's pellets.
      for (int volley = 0; volley < 10; volley++)
      {
        GameProjectileManager.Instance.ClearProjectiles();
        // The target lies 300 units to the right, so the line to it has heading 0, and each of the
        // 3 pellets must be within 45 degrees of it.
        shotgun.FireTowards(at + new Vector2(300, 0));
        GameProjectileEnemyShotgun[] pellets = Shots<GameProjectileEnemyShotgun>();
        Assert.Equal(3, pellets.Length);
        Assert.All(pellets, pellet => Assert.True(DegreesBetween(Heading(pellet), 0) <= 45));
      }
    }

    [Fact]
    public void BaseTurrets_SitTheirOffsetAwayFromTheBase_AlsoWhenItIsUnturned()
    {
      // Rotation 0 is the unturned case the test name covers.
      GameBase.Instance.Body.Rotation = 0;
      // One turret-manager update places the turrets; (-35, -20) lies sqrt(1225 + 400), about
      // 40.3, from the centre and rounds to 40.
      GameTurretManager.Instance.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(Frame)));

      // Mounted at (0,70), (0,30), (-35,-20), (35,-20) and (0,-55).
      Assert.Equal(new[] { 70, 30, 40, 40, 55 },
        GameBase.Instance.TurretList.Select(t => (int)Math.Round(Vector2.Distance(t.GetPosition(), GameBase.Instance.GetPosition()))));
    }

    [Fact]
    public void NearestSearches_CountTheFirstListedAndNeverTheIgnored()
    {
      GameEnemyGumDrop enemy = Spawn<GameEnemyGumDrop>(new Vector2(500, 500));
      // The only enemy is passed as the one to ignore, so a search from the origin must find none.
      Assert.Null(GameEnemyManager.Instance.FindNearestEnemy(Vector2.Zero, enemy, out float _));

      // The only shot of its side is the first in the list.
      Vector2 from = new Vector2(-500, 500);
      // Once for each side: a player bullet is checked with the player search and an enemy bullet
      // with the enemy search.
      foreach (Type shot in new[] { typeof(GameProjectileBullet), typeof(GameProjectileEnemyBullet) })
      {
        GameProjectileManager.Instance.ClearProjectiles();
        // After clearing, this shot is the only one and the first in the list; it is placed 100
        // units from the search point.
        GameProjectileManager.Instance.AddProjectile(shot, from + new Vector2(0, 100), from + new Vector2(0, 200));
        float distance;
        if (shot == typeof(GameProjectileBullet))
          GameProjectileManager.Instance.FindNearestPlayerProjectile(from, out distance);
        else
          GameProjectileManager.Instance.FindNearestEnemyProjectile(from, out distance);
        // The distance is compared after rounding to a whole number.
        Assert.Equal(101, distance, 0);
      }
    }

    [Fact]
    public void HomingShotsFiredWithNoEnemyAbout_TurnOnTheFirstToAppear()
    {
      // Clears earlier shots so only the two added below are in flight.
      GameProjectileManager.Instance.ClearProjectiles();
      Vector2 at = new Vector2(-500, 500);
      // A player missile fired straight up while no enemy is present.
      GameProjectileObject missile = GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileMissile), at, at + new Vector2(0, -100));
      GameProjectileObjectEnemy reversed = (GameProjectileObjectEnemy)GameProjectileManager.Instance.AddProjectile(
        typeof(GameProjectileEnemySwarmMissle), at + new Vector2(100, 0), at + new Vector2(100, -100));
      // The enemy swarm missile is reversed to the player's side before any enemy exists.
      reversed.DoTurnCoat();
      // 100 ms with nothing to home on.
      Run(100);

      // The enemy appears 600 units to the right only now, and its AI is switched off after it
      // spawns.
      GameEnemyGumDrop enemy = Spawn<GameEnemyGumDrop>(at + new Vector2(600, 0));
      GameEnemyManager.Instance.IsAIEnabled = false;
      Run(800);

      foreach (GameProjectileObject shot in new[] { missile, reversed })
      {
        Vector2 toEnemy = enemy.GetPosition() - shot.GetPosition();
        // After 800 ms each shot must head within 20 degrees of the enemy; the type name labels a
        // failure.
        Assert.True(DegreesBetween(Heading(shot), (float)Math.Atan2(toEnemy.Y, toEnemy.X)) <= 20, shot.GetType().Name);
      }
    }

    [Fact]
    public void SwarmMissileTakenFromThePoolAgain_FliesItsFullLife()
    {
      GameProjectileManager.Instance.ClearProjectiles();
      Vector2 at = new Vector2(-900, -900);
      GameProjectileObject first = GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileEnemySwarmMissle), at, at + new Vector2(100, 0));
      // The first missile flies 3000 ms before it is exploded.
      Run(3000);
      first.Explode();
      // One frame passes before the next add, which must hand back this same object.
      Run(Frame);

      GameProjectileObject again = GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileEnemySwarmMissle), at, at + new Vector2(100, 0));
      Assert.Same(first, again);
      // Another 2500 ms must still find it active, so a reused missile must not carry over the
      // 3000 ms it already flew.
      Run(2500);
      Assert.True(again.Active);
    }

    [Fact]
    public void CowardKilledInALevel_AddsItsValueToTheScoreOnce()
    {
      GameEnemyCoward coward = Spawn<GameEnemyCoward>(GamePlayer.Instance.GetPosition() + new Vector2(300, 0));
      // Score before the kill; the check after it is exact, so scoring the coward twice would give
      // 800 instead of 400.
      int score = GameScoreManager.Instance.Score;

      coward.Health = 0;
      // Only the enemy manager runs, for one frame, after Health is set to 0.
      GameEnemyManager.Instance.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(Frame)));

      // Value 40 times 10, unlinked.
      Assert.Equal(score + 400, GameScoreManager.Instance.Score);
    }

    [Fact]
    public void LinkedGravityPowerUpPullsEnemiesIn()
    {
      // The base's link turret would tow the enemy.
      GameTurretManager.Instance.TurretsCanFire(false);
      Vector2 at = GamePlayer.Instance.GetPosition() + new Vector2(0, 100);
      GameEnemyGumDrop enemy = Spawn<GameEnemyGumDrop>(at + new Vector2(200, 0));
      GamePowerUp gravity = GameGumDropManager.Instance.AddPowerUp(at, new GamePowerUpGravity());

      Run(500);
      float unlinked = Vector2.Distance(enemy.GetPosition(), gravity.GetPosition());
      // Compared to five decimal places, so before linking the enemy must not have moved at all.
      Assert.Equal(200, unlinked, 5);

      gravity.ConnectToPlayer();
      Run(1000);
      // Once linked, one second must pull the enemy in by more than 10 units.
      Assert.True(Vector2.Distance(enemy.GetPosition(), gravity.GetPosition()) < unlinked - 10);
    }

    [Fact]
    public void ShipTrailChainsLineSegmentsWhileSpewingAndBreaksWhenItStops()
    {
      // The single line emitter in the manager's private emitters list, together with the private
      // particles list, both read by reflection.
      ParticleEmitter trail = Field(ParticleManager.Instance, "emitters").OfType<ParticleEmitterLinePlayer>().Single();
      IList particles = Field(ParticleManager.Instance, "particles");
      GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(Frame));

      trail.IsSpewing = true;
      // Four updates while spewing must leave two line particles, the second chained to the first
      // through PreviousParticle.
      for (int i = 0; i < 4; i++)
        ParticleManager.Instance.Update(frame);
      ParticleLinePlayer[] line = particles.OfType<ParticleLinePlayer>().ToArray();
      Assert.Equal(2, line.Length);
      Assert.Same(line[0], line[1].PreviousParticle);

      // Two updates without spewing, then two with it: the newest line particle must begin a new
      // chain with no previous particle.
      trail.IsSpewing = false;
      ParticleManager.Instance.Update(frame);
      ParticleManager.Instance.Update(frame);
      trail.IsSpewing = true;
      ParticleManager.Instance.Update(frame);
      ParticleManager.Instance.Update(frame);
      Assert.Null(particles.OfType<ParticleLinePlayer>().Last().PreviousParticle);
    }
  }
}
