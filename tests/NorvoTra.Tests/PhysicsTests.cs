using System;
using System.Linq;
using FarseerGames.FarseerPhysics;
using Microsoft.Xna.Framework;
using NorvoTra.Game;
using NorvoTra.System;
using Xunit;

namespace NorvoTra.Tests
{
  /// <summary>
  /// Collisions, contacts and springs of the physics stand-in (stubs/FarseerPhysics) as the game's
  /// objects use them in a level, stepped in GameplayScreen's order (run under Xvfb).
  /// </summary>
  [Collection("Gameplay")]
  public class PhysicsTests : LevelTestBase, IClassFixture<GameFixture>
  {
    // A clear stretch of level 1, away from the base and its grinders.
    static readonly Vector2 Spot = new Vector2(500, 500);

    public PhysicsTests(GameFixture fixture) : base(fixture.Game)
    {
      GameProjectileManager.Instance.ClearProjectiles();
    }

    /// <summary>
    /// A warped-in enemy that then stands still (AI off), so only collisions change its health.
    /// </summary>
    GameEnemyGumDrop StillEnemy(Vector2 position)
    {
      GameEnemyGumDrop enemy = Spawn<GameEnemyGumDrop>(position);
      GameEnemyManager.Instance.IsAIEnabled = false;
      return enemy;
    }

    [Fact]
    public void PlayerBulletThatHitsAnEnemy_ExplodesAndTheEnemyLosesItsDamage()
    {
      Vector2 at = Spot;
      GameEnemyGumDrop enemy = StillEnemy(at);
      int health = enemy.Health;

      GameProjectileObject bullet = GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileBullet), at - new Vector2(150, 0), at);
      Run(500);

      // Both handlers run for the pair: the bullet's explodes it, the enemy's takes the damage.
      Assert.False(bullet.Active);
      Assert.Equal(health - bullet.Damage, enemy.Health);
    }

    [Fact]
    public void GumDropBulletsShareACollisionGroup_AndPassThroughEachOther()
    {
      Vector2 at = Spot;
      GameProjectileObject left = GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileGumDropBullet), at - new Vector2(100, 0), at + new Vector2(100, 0));
      GameProjectileObject right = GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileGumDropBullet), at + new Vector2(100, 0), at - new Vector2(100, 0));

      // Within their 400 ms life they cross; a collision would explode both.
      Run(250);

      Assert.True(left.Active && right.Active);
      Assert.True(left.GetPosition().X > right.GetPosition().X);
    }

    [Fact]
    public void GumDropLinkedByAGumDropBullet_IsTowedBehindTheShipOnItsSpring()
    {
      Vector2 ship = Spot;
      GamePlayer.Instance.Body.Position = ship;
      GamePlayer.Instance.Body.LinearVelocity = Vector2.Zero;
      GameGumDrop drop = GameGumDropManager.Instance.AddGumDrop(ship + new Vector2(0, 350), GumDropType.Small);
      Run(300);
      GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileGumDropBullet), ship, drop.GetPosition());
      Run(400);
      Assert.True(drop.IsLinked);

      Vector2 start = drop.GetPosition();
      for (int i = 0; i < 60; i++)
      {
        GamePlayer.Instance.Body.ApplyForce(new Vector2(0, -1000));
        Run(Frame);
      }

      // The ship flew about 400 px away; the spring (rest length 100) pulled the drop along.
      Assert.True(start.Y - drop.GetPosition().Y > 200);
      Assert.True(Vector2.Distance(drop.GetPosition(), GamePlayer.Instance.GetPosition()) < 200);
    }

    [Theory]
    [InlineData(1300f, true)]
    [InlineData(100f, false)]
    public void GumDropThrownIntoAnEnemy_DealsSmashDamageOnlyWhenFast(float speed, bool smash)
    {
      Vector2 at = Spot;
      GameEnemyGumDrop enemy = StillEnemy(at);
      GameGumDrop drop = GameGumDropManager.Instance.AddGumDrop(at - new Vector2(200, 0), GumDropType.Large);
      Run(300);
      int health = enemy.Health;

      drop.SetPosition(at - new Vector2(120, 0));
      drop.SetLinearVelocity(new Vector2(speed, 0));
      Run(1500);

      // Penetration in the step of impact grows with speed; the enemy takes 80 per pixel past 1.5.
      Assert.Equal(smash, health - enemy.Health > 100);
    }
  }
}
