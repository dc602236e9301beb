/*
 * Runs the single player base: a texture-shaped physics body that warps in, launches the player,
 * moves under standing orders, dispenses power-ups, takes damage, and warps out with the player
 * once the level is won. EnableBase resets state and calls Deploy. Update then drives WarpInUpdate
 * until the body is enabled and the player launched. From then on the deployed-only steps (health,
 * power-ups, grinders, movement, wall avoidance) run each frame. PlayerWin fires when the player
 * docks after a win; it starts WarpOutUpdate, which shrinks base and player and ends in
 * DisableBase. Initialize must run first, since it loads the texture and creates the body and geom
 * everything else uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Controllers;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework.Input;
using NorvoTra.System;
using NorvoTra.Data;

namespace NorvoTra.Game
{
    class GameBase : GameObject
    {
        /// <summary>
        /// Created during type initialization; every caller shares this one base through Instance.
        /// </summary>
        static readonly GameBase instance = new GameBase(); 

        ParticleManager particleManager = ParticleManager.Instance;

        Geom geom; 
        ContentManager content;
        GameInputManager input;
        PhysicsSimulator physicsSimulator;
        GameObject targetObject;
        /// <summary>
        /// Only the turrets' Scale and CanFire are driven from here, during warp-in and warp-out;
        /// the list itself is supplied through TurretList.
        /// </summary>
        List<GameTurret> turrets = new List<GameTurret>(); 
         
        //Position/Layout
        bool invulnerable = false;
        /// <summary>
        /// Set only at the end of warp-out, after base and player are disabled; EnableBase clears
        /// it.
        /// </summary>
        bool playerWon = false;
        float rotationRadians;
        Vector2 startPosition = new Vector2(0, 0);
        Vector2 target;
        float deltaRotation;
        /// <summary>
        /// Force magnitude per axis, used both for travel toward the target and, multiplied by 1.5,
        /// for pushing away from walls.
        /// </summary>
        float movementSpeed = 1000;
        /// <summary>
        /// Spacing between queued power-up spawns, so a backlog comes out one trigger at a time
        /// instead of all at once.
        /// </summary>
        TimePair powerUpDeploymentTime = new TimePair(1000);

        int maxHealth = 400;
        #region Initialization

        public GameBase()
        {
        }

        #endregion
        #region Helper methods

        #endregion

        #region Getters/Setters

        public static GameBase Instance { get { return instance; } }
        public bool IsLinked { get { return isLinked; } set { isLinked = value; } }
        public int PowerUpReleaseCount { get { return powerUpReleaseCount; } set { powerUpReleaseCount = value; } }
        public List<GameTurret> TurretList { get {return turrets;} set { turrets = value;} }
        public int MaxHealth { get { return maxHealth; } }
        public override int Health
        {
            get { return health; }
            set {
                
                // A drop in health reports the difference to the score manager and raises the hit
                // flag before the invulnerability check. An invulnerable base therefore still
                // flashes and still scores damage while its health stays put. Increases are capped
                // at maxHealth. Example: from 400, setting 350 reports 50 damage and stores 350,
                // while setting 500 stores 400.
                if (health > value)
                {
                    GameScoreManager.Instance.DamageReceived(health - value);
                    BaseHit();
                }
                
                if (invulnerable)
                    return;
                health = value;
                if (health > maxHealth)
                    health = maxHealth;
            }
        }
        public bool PlayerWon { get { return playerWon; } set { playerWon = value; } }
        public Body BaseBody { get { return body; } set { body = value; } }
        public Geom BaseGeom { get { return geom; } set { geom = value; } }

        public override void SetPosition(Vector2 position)
        {
            body.Position = position;
        }

        public override float GetRotation()
        {
            return body.Rotation;
        }

        public override void SetLinearVelocity(Vector2 velocity)
        {
            body.LinearVelocity = velocity;
        }

        public override void Destroy()
        {
        }

        public override void CollisionGroup(int collisionGroup)
        {
        }

        public override Vector2 GetPosition()
        {
            return body.Position;
        }

        public BaseOrders BaseOrders { get { return baseOrders; } }

        /// <summary>
        /// Read-and-clear: returns true once after UpdatePowerUpDispensing raises the flag, then
        /// false until it is raised again. Several raises between two polls collapse into a single
        /// true.
        /// </summary>
        public bool IsPowerUpDeployed()
        {
            if (gumDropDeployed)
            {
                gumDropDeployed = false;
                return true;
            }
            return false;
        }

        bool baseHit = false;

        /// <summary>
        /// Read-and-clear like IsPowerUpDeployed. ProcessGettingHit reads and clears the same flag,
        /// so whichever runs first consumes the hit.
        /// </summary>
        public bool IsBaseHit()
        {
            if (baseHit)
            {
                baseHit = false;
                return true;
            }
            return false;
        }
        protected void BaseHit() { baseHit = true; }
        

        #endregion

        #region Update stuff

        TimePair messageSinceLastTimeAttacked = new TimePair(60000);

        /// <summary>
        /// While a hit is pending the base is tinted red and hitTime counts. When it triggers, the
        /// tint returns to white and the flag clears, giving a short flash per hit.
        /// </summary>
        protected void ProcessGettingHit(GameTime gameTime)
        {
            if (baseHit)
            {
                hitTime.Update(gameTime);
                baseColor = Color.Red;
                if (hitTime.IsTriggered(true))
                {
                    baseColor = Color.White;
                    baseHit = false;
                }
            }
        }
        /// <summary>
        /// Both start at zero, so the base is invisible until warp-in ramps them up; Draw uses
        /// both, and turrets and grinders copy scale.
        /// </summary>
        float scale = 0f;
        byte visibilityAlpha = 0;

        public bool IsPlayerInDockingAreaOfBase()
        {
            // Docking radius is a fixed 40 units between the base and player positions.
            if (Vector2.Distance(body.Position, GamePlayer.Instance.GetPosition()) < 40)
            {
                return true;
            }
            return false;
        }
        public void Deploy()
        {
            // The isDeploying guard keeps repeated calls from restarting the warp or spawning
            // extra explosions; WarpInUpdate clears it once deployment completes.
            if (!isDeploying)
            {
                isDeploying = true;
                ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Warp, 1000, Color.White);
            }
        }
        private void PlayerWin()
        {
            // Requires a won level, a deployed base and no warp-out already under way, so it acts
            // once per win even though Update calls it on every docked frame. It parks the player
            // on the base, removes control and physics, drops all links and resets warpTime so
            // WarpOutUpdate counts from the start.
            if (GameLevelManager.Instance.PlayerWon && !isLeaving && isDeployed)
            {
                isLeaving = true;
                ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Warp, 1000, Color.White);
                GamePlayer.Instance.PlayerBody.Position = body.Position;
                GamePlayer.Instance.DisableControls();
                GamePlayer.Instance.Body.Enabled = false;
                GamePlayer.Instance.ReleaseAllLinks();
                warpTime.Reset();
            }
        }
        bool isDeploying;
        bool isLeaving;
        bool launchPlayer = false;
        public void WarpInUpdate(GameTime gameTime)
        {
            // Each warp-in frame adds 0.02 to scale and 2 to alpha. From zero, scale reaches 1
            // after 50 frames and alpha reaches 255 after 128; whichever is still short snaps to
            // full when warpTime triggers.
            if (isDeploying && !IsDeployed)
            {
                warpTime.Update(gameTime);
                scale = Math.Min(scale + 0.02f, 1f);
                visibilityAlpha = (byte)Math.Min(visibilityAlpha + 2, 255);

                // Body and geom stay disabled until this point, so nothing collides with a
                // half-materialized base; setting launchPlayer starts the second countdown.
                if (warpTime.IsTriggered(true))
                {
                    if (body != null)
                    {
                        body.Enabled = true;
                        geom.CollisionEnabled = true;
                        launchPlayer = true;
                        isDeploying = false;
                        isDeployed = true;
                        visibilityAlpha = 255;
                        scale = 1f;
                    }
                }
                foreach (GameTurret turret in turrets)
                {
                    turret.Scale = scale;
                }
            }
            // Sits outside the deploying check so the launch countdown keeps running after
            // deployment. When launchTime triggers, the player is launched and the orders switch
            // from Stop to Harvest.
            if (launchPlayer)
            {
                launchTime.Update(gameTime);
                if (launchTime.IsTriggered(true))
                {
                    launchPlayer = false;
                    GamePlayer.Instance.LaunchPlayer();
                    baseOrders = BaseOrders.Harvest;
                }
            }
        }
        public void WarpOutUpdate(GameTime gameTime)
        {
            // Mirror of warp-in, gated on isLeaving from PlayerWin: scale and alpha shrink by the
            // same steps, and the player's scale is tied to the base's so both vanish together.
            if (isLeaving && IsDeployed)
            {
                warpTime.Update(gameTime);
                scale = Math.Max(scale - 0.02f, 0f);
                visibilityAlpha = (byte)Math.Max(visibilityAlpha - 2, 0);
                GamePlayer.Instance.Scale = scale;
                // Ends the level: base and player are disabled and playerWon is raised for whoever
                // polls PlayerWon.
                if (warpTime.IsTriggered(true))
                {
                    if (body != null)
                    {
                        body.Enabled = false;
                        geom.CollisionEnabled = false;
                        isDeployed = false;
                        visibilityAlpha = 0;
                        scale = 0f;
                        this.DisableBase();
                        GamePlayer.Instance.DisablePlayer();
                        playerWon = true;
                    }
                    ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Warp, 500, Color.White);
                }
                // On every warp-out frame the turrets shrink with the base and are kept from
                // firing.
                foreach (GameTurret turret in turrets)
                {
                    turret.Scale = scale;
                    turret.CanFire = false;
                }
            }
        }

        public void CycleBaseOrders()
        {
            // Clearing the target makes UpdateBaseMovement pick a new one under the new order on
            // its next run. TotalNumber is the modulus, so stepping past the last order wraps back
            // to the first.
            targetObject = null;
            baseOrders = (BaseOrders)(((int)baseOrders + 1) % (int)BaseOrders.TotalNumber);
        }

        /// <summary>
        /// Needs box already loaded: its pixels are read as packed 32-bit values and traced into a
        /// polygon, and the same vertices shape both the body (mass 45) and its collision geom.
        /// </summary>
        public void CreateBodyandGeomWith2DTextureGeom(PhysicsSimulator physicsSimulator)
        {
            uint[] texturedata = new uint[box.Width * box.Height];
            box.GetData<uint>(texturedata);

            Vertices texturevertices = Vertices.CreatePolygon(texturedata, box.Width, box.Height);

            body = BodyFactory.Instance.CreatePolygonBody(physicsSimulator, texturevertices, 45);

            geom = GeomFactory.Instance.CreatePolygonGeom(physicsSimulator, body, texturevertices, 0);
        }

        int powerUpReleaseCount = 0;
        int powerUpDeploymentCount = 0;
        TimePair powerUpReleaseTime = new TimePair(30000);

        private void UpdatePowerUpDispensing(GameTime gameTime)
        {
            // The zero checks short-circuit ahead of the modulo, so a release count of 0 cannot
            // divide by zero and an empty debris count never matches. Example: a release count of
            // 20 and 40 debris give 40 % 20 == 0, which queues one power-up and adds 5 debris.
            if (GamePlayer.Instance.GetDebrisCount() != 0&&powerUpReleaseCount != 0&&GamePlayer.Instance.GetDebrisCount() % powerUpReleaseCount == 0)
            {
                GamePlayer.Instance.AddDebrisCount(5);
                powerUpDeploymentCount++;
                gumDropDeployed = true;
            }
            // Separately, while the release count is nonzero, one power-up is queued each time the
            // 30000 release timer triggers.
            if (PowerUpReleaseCount != 0)
            {
                powerUpReleaseTime.Update(gameTime);
                if (powerUpReleaseTime.IsTriggered(true))
                {
                    powerUpDeploymentCount++;
                    gumDropDeployed = true;
                }
            }
            // Queued power-ups are spawned at the base one per powerUpDeploymentTime trigger, so a
            // count of 3 takes three triggers to empty.
            if (powerUpDeploymentCount > 0)
            {
                powerUpDeploymentTime.Update(gameTime);
                if (powerUpDeploymentTime.IsTriggered(true))
                {                    
                    GameGumDropManager.Instance.AddRandomPowerUp(body.Position);
                    powerUpDeploymentCount--;
                }
            }
        }
        private void UpdateHealth()
        {
            // F2 toggles invulnerability only on the frame the key goes down. Comparing current
            // and last keyboard state keeps a held key from flipping it every frame.
            if (input.Input.CurrentKeyboardState.IsKeyDown(Keys.F2) &&
                                !input.Input.LastKeyboardState.IsKeyDown(Keys.F2))
            {
                if (invulnerable)
                    invulnerable = false;
                else
                    invulnerable = true;
            }
            if (invulnerable)
            {
                FontManager.Instance.DisplayDebugText("Base is invulnerable");
            }

            // Active is cleared at the end of this block, so the death effects run only once.
            if ((Health <= 0) && Active)
            {
                // Goes through the Health setter, which leaves health unchanged while
                // invulnerable.
                Health = 0;

                Random rand = new Random();                
                
                    for (int iCount = 0; iCount < 10; iCount++) 
                    {
                        Vector2 pos = body.Position;
                        // The upper bound of rand.Next is exclusive, so explosions land within
                        // half the texture size of the centre; the integer halves truncate for odd
                        // sizes.
                        pos.X += rand.Next(-box.Width / 2, box.Width / 2);
                        pos.Y += rand.Next(-box.Height / 2, box.Height / 2);
                        ParticleManager.Instance.AddParticleExplosion(pos, ExplosionType.Enemy, 600, Color.White);
                    }

                    // Gum drops burst from the base, given the player's current debris count.
                    GameGumDropManager.Instance.AddGumDropExplosion(GameBase.Instance.GetPosition(), GamePlayer.Instance.GetDebrisCount());
                    Camera.Instance.Shake(1000, 8);
                
                
                DisableBase();
                Active = false;
            }
        }
        TimePair moveTicker = new TimePair(2000);
        BaseOrders baseOrders = BaseOrders.Stop;
        float holdDistance = 100;

        private void AvoidWalls()
        {
            // The level is treated as centred on the origin, so each wall lies at half the level
            // size, and within 150 of it the base is pushed back inward. Example: a level 2000
            // wide puts the right trigger at X >= 850, giving a force of -1000 * 1.5 = -1500 on X.
            float avoidBaseOfWallsDistanceFromBorder = 150;
            Vector2 direction;
            direction = Vector2.Zero;

            if (Body.Position.X >= GameLevelManager.Instance.MapDetails.LevelSize.X / 2f - avoidBaseOfWallsDistanceFromBorder)
            {
                direction.X -= movementSpeed;
            }

            if (Body.Position.X <= -GameLevelManager.Instance.MapDetails.LevelSize.X / 2f + avoidBaseOfWallsDistanceFromBorder)
            {
                direction.X += movementSpeed;
            }

            if (Body.Position.Y >= GameLevelManager.Instance.MapDetails.LevelSize.Y / 2f - avoidBaseOfWallsDistanceFromBorder)
            {
                direction.Y -= movementSpeed;
            }

            if (Body.Position.Y <= -GameLevelManager.Instance.MapDetails.LevelSize.Y / 2f + avoidBaseOfWallsDistanceFromBorder)
            {
                direction.Y += movementSpeed;
            }
            // Near any wall the target switches to the player until the next order reselection
            // replaces it.
            if (direction.X != 0 || direction.Y != 0)
            {
                targetObject = GamePlayer.Instance;
            }

            ApplyForce(direction * 1.5f);
        }
        private void AvoidEnemies()
        {
            float distance;
            float detectionRadius = 600;

            GameEnemyObject enemy = GameEnemyManager.Instance.FindNearestEnemy(body.Position, null, out distance);
            if (enemy != null && distance<detectionRadius)
            {
                
                rotationRadians = (float)GetRadianBetween2Vectors(body.Position, enemy.GetPosition());
                ApplyForce(GetVectorFromRadian(rotationRadians) * movementSpeed);
            }

        }

        public override bool Collide(Geom geometry1, Geom geometry2, FarseerGames.FarseerPhysics.Collisions.ContactList contactList)
        {
            // Returning false cancels Farseer's collision response for that contact. BaseType
            // compares only the immediate parent class, so these checks match direct subclasses of
            // GameProjectileObjectEnemy and GamePowerUp, and GameBaseGrinder exactly.
            if (geometry2.Tag != null && geometry2.Tag.GetType().BaseType== typeof(GameProjectileObjectEnemy))
            {
                // Turncoat projectiles pass through harmlessly. Others subtract their Damage
                // through the Health setter, which handles scoring and the hit flash.
                if (!(geometry2.Tag as GameProjectileObjectEnemy).TurnCoat)
                {
                    Health -= (geometry2.Tag as GameObject).Damage;
                    return true;
                }
                return false;
            }
            else if (geometry2.Tag != null && (geometry2.Tag.GetType().BaseType == typeof(GamePowerUp) || 
                geometry2.Tag.GetType()==typeof(GameBaseGrinder)))
            {
                return false;
            }
            return true;
        }

        #endregion 

        #region Initialization
        
        GameLink gameLink = new GameLink();
        protected bool isLinked = false;
        private bool baseCanMove = true;
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            // Order matters here. The texture is loaded before the body and geom are traced from
            // it. The collision handler and Tag are set last, so Collide is wired to a complete
            // geom, and other objects' collision code can identify the base through Tag.
            input = GameInputManager.Instance;
            
            this.content = content;
            this.physicsSimulator = physicsSimulator;
            box = content.Load<Texture2D>("Player/Base");

            CreateBodyandGeomWith2DTextureGeom(physicsSimulator);
            body.LinearDragCoefficient = 15.5f;
            body.RotationalDragCoefficient = 40;

            body.IgnoreGravity = true;
            body.Mass = 45;

            geom.CollisionResponseEnabled = true;
            // In Farseer, geoms that share a nonzero collision group do not collide with one
            // another.
            geom.CollisionGroup = 1;

            gameLink.Initialize(physicsSimulator, content);
            geom.OnCollision += Collide;
            geom.Tag = this;
        }
        TimePair hitTime = new TimePair(200);
        Color baseColor = Color.White;
        public override void Draw(SpriteBatch spriteBatch)
        {
            // The tint's alpha is replaced with visibilityAlpha for the warp fade, and the origin
            // is the texture centre so the sprite rotates about the body position.
            if (Active)
            {
                DrawGrinders(spriteBatch);
                spriteBatch.Draw(box, body.Position, null, new Color(baseColor.R,
                    baseColor.G, baseColor.B, visibilityAlpha), body.Rotation, new Vector2(box.Width / 2, box.Height / 2), scale, SpriteEffects.None, 0f);
                if (isLinked)
                {
                    gameLink.Draw(spriteBatch);
                }
            }
        }
        
        #endregion
        #region Base Movement

        public override void ApplyForce(Vector2 force)
        {
            body.ApplyForce(force);
        }
        bool gumDropDeployed = false;
        private void UpdateBaseMovement(GameTime gameTime)
        {

            //Check to see if it's time to change orders again
            moveTicker.Update(gameTime);

            // Orders are re-applied when the target is missing or inactive, when the base is
            // stopped, or each time the 2000 moveTicker triggers. Under Stop this happens every
            // frame, but no force is applied.
            if ((targetObject == null || !targetObject.Active) || 
                (!baseCanMove)|| moveTicker.IsTriggered(true))
            {
                //target the forlorn object
                switch (baseOrders)
                {
                    
                    // Each order also sets how close the base settles: 50 from the nearest
                    // deployed enemy, 100 from the player, and 0 from the nearest harvestable gum
                    // drop.
                    case BaseOrders.Attack:
                        targetObject = GameEnemyManager.Instance.FindNearestEnemy(body.Position);     
                        baseCanMove = true;
                        holdDistance = 50;
                        break;
                    case BaseOrders.Follow:
                        targetObject = GamePlayer.Instance;
                        baseCanMove = true;
                        holdDistance = 100;
                        break;
                    case BaseOrders.Harvest:
                        targetObject = GameGumDropManager.Instance.FindNearestHarvestableGumDrop(body.Position);
                        baseCanMove = true;
                        holdDistance = 0;
                        break;
                    case BaseOrders.Stop:
                        baseCanMove = false;
                        holdDistance = 0;
                        break;
                }
               
            }
            // When an order finds nothing, the player becomes the fallback target.
            if (targetObject == null)
            {
                targetObject = GamePlayer.Instance;
            }
            if (targetObject != null&&baseCanMove)
            {
                target = targetObject.GetPosition();
                rotationRadians = (float)GetRadianBetween2Vectors(body.Position, target);
                // WrapAngle keeps the difference within plus or minus pi so the base turns the
                // short way, and the clamp limits each call to rotationSpeed. Example: a target 90
                // degrees off at 0.65 degrees per frame takes about 139 frames to face.
                deltaRotation = MathHelper.WrapAngle(rotationRadians - body.Rotation);
                body.Rotation += MathHelper.Clamp(deltaRotation, -rotationSpeed, rotationSpeed);

                if (Vector2.Distance(target, body.Position) > holdDistance)
                {
                    // Thrust follows the current facing, not the target direction, so the base
                    // arcs in while it is still turning.
                    ApplyForce(GetVectorFromRadian(body.Rotation) * movementSpeed);
                }                
            }
        }

        #endregion 
        #region Update
        TimePair warpTime = new TimePair(1500);
        TimePair launchTime = new TimePair(1000);

        /// <summary>
        /// 0.65 degrees per frame expressed in radians, about 0.0113.
        /// </summary>
        private float rotationSpeed = MathHelper.ToRadians(0.65f);
        public override void Update(GameTime gameTime)
        {
            // Warp, link, hit-flash, unlink and win checks run even before deployment, because
            // they move the base into and out of the deployed state. The early return keeps
            // health, power-ups, grinders and movement off until WarpInUpdate sets isDeployed.
            messageSinceLastTimeAttacked.Update(gameTime);
            WarpInUpdate(gameTime);
            WarpOutUpdate(gameTime);

            gameLink.Update(gameTime);
            
            ProcessGettingHit(gameTime);
            //Check to see if the link has broken
            if (!GamePlayer.Instance.Active || (!GamePlayer.Instance.IsDeployed&&isLinked))
            {
                // The link breaks when the player is inactive, or has left the deployed state
                // while still linked.
                Unlink();
            }

            if (GameLevelManager.Instance.PlayerWon && IsPlayerInDockingAreaOfBase())
            {
                PlayerWin();
            }
            
            if (!isDeployed)   return;
            
            UpdateHealth();
            UpdatePowerUpDispensing(gameTime);
            UpdateGrinders(gameTime);
            UpdateBaseMovement(gameTime);
            // Runs after order-driven movement, so its push is applied on top of that force in the
            // same frame.
            AvoidWalls();
        }

        
        #endregion
        #region Player Link Stuff

        public void Unlink()
        {
            gameLink.Unlink();            
            isLinked = false;
        }

        #endregion

        #region Base Grinders

        /// <summary>
        /// Rebuilt by CreateGrinders on each EnableBase. DestroyGrinders tears the grinders down
        /// but keeps the references until the next rebuild.
        /// </summary>
        List<GameBaseGrinder> grinders = new List<GameBaseGrinder>();

        public void CreateGrinders()
        {
            // Offsets are added in world axes without applying body.Rotation, so the layout
            // matches the base's pose at the moment this runs. Each grinder is joined to the body,
            // and the two in each pair get opposite GrindLeft values; physicsSimulator and content
            // must already be set by Initialize.
            grinders.Clear();

            //front
            GameBaseGrinder grinder = new GameBaseGrinder();
            grinder.Initialize(physicsSimulator, content);
            grinder.SetPosition(new Vector2(body.Position.X+52, body.Position.Y- 23));
            grinder.ConntecToBody(body);
            grinder.GrindLeft = true;
            grinders.Add(grinder);

            grinder = new GameBaseGrinder();
            grinder.Initialize(physicsSimulator, content);
            grinder.SetPosition(new Vector2(body.Position.X + 80, body.Position.Y - 48));
            grinder.ConntecToBody(body);
            grinder.GrindLeft = false;
            grinders.Add(grinder);

            //back
            
            grinder = new GameBaseGrinder();
            grinder.Initialize(physicsSimulator, content);
            grinder.SetPosition(new Vector2(body.Position.X + 52, body.Position.Y + 23));
            grinder.ConntecToBody(body);
            grinder.GrindLeft = false;
            grinders.Add(grinder);

            grinder = new GameBaseGrinder();
            grinder.Initialize(physicsSimulator, content);
            grinder.SetPosition(new Vector2(body.Position.X + 80, body.Position.Y + 50));
            grinder.ConntecToBody(body);
            grinder.GrindLeft = true;
            grinders.Add(grinder);
        }
        public void DestroyGrinders()
        {
            foreach (GameBaseGrinder grinder in grinders)
            {
                grinder.CleanDestroy();
            }
        }
        public void UpdateGrinders(GameTime gameTime)
        {
            foreach (GameBaseGrinder grinder in grinders)
                grinder.Update(gameTime);
        }
        public void DrawGrinders(SpriteBatch spriteBatch)
        {
            foreach (GameBaseGrinder grinder in grinders)
            {
                grinder.Draw(spriteBatch);
                // Scale is copied after drawing, so a grinder shows the previous frame's scale.
                grinder.Scale = scale;
            }
        }

        public void DisableBase()
        {
            // Halts and disables the body, leaves the deployed state, breaks the player link and
            // destroys the grinders; used both on death and at the end of warp-out.
            body.Enabled = false;
            body.LinearVelocity = Vector2.Zero;
            IsDeployed = false;
            this.Unlink();
            DestroyGrinders();
        }

        public void EnableBase()
        {
            // Resets for a fresh run and starts warp-in. Health is written straight to the field
            // as maxHealth, bypassing the setter's scoring and clamp. Scale goes to 0 so the base
            // grows from nothing, orders go to Stop until the launch sets Harvest, and
            // powerUpReleaseTime is reset. CreateGrinders runs last so the grinders attach to the
            // enabled body.
            body.Enabled = true;
            // Gives the body a small initial spin.
            body.ApplyAngularImpulse(1f);
            baseColor = Color.White;
            Active = true;            
            health = maxHealth;
            scale = 0f;
            isLeaving = false;
            playerWon = false;
            launchPlayer = false;
            baseOrders = BaseOrders.Stop;
            messageSinceLastTimeAttacked.CurrentTime = messageSinceLastTimeAttacked.MaxTime;
            powerUpReleaseTime.Reset();
            this.Deploy();

            CreateGrinders();
        }
        #endregion 
    }
}
