#region File Description

//-----------------------------------------------------------------------------
// GamePlayer.cs
//
// This is the source file for GamePlayer.cs
//-----------------------------------------------------------------------------

#endregion File Description

namespace NorvoTra.Game
{
    #region Using Statements

    using global::System;
    using global::System.Collections.Generic;
    using FarseerGames.FarseerPhysics; // defines the PhysicsSimulator
    using FarseerGames.FarseerPhysics.Collisions; // defines the Geom
    using FarseerGames.FarseerPhysics.Dynamics; // defines the Body
    using FarseerGames.FarseerPhysics.Factories;  // defines the BodyFactory and GeomFactory
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using NorvoTra.System;
    #endregion Using Statements

  /// <summary>
  /// This is the derived class that creates our Player object.
  /// </summary>
  internal class GamePlayer : GameObject
  {
    #region Fields

    /// <summary>
    /// Our singleton instance.
    /// </summary>
    private static readonly GamePlayer instance = new GamePlayer();

    /// <summary>
    /// Our collision geometry object
    /// </summary>
    private Geom geom;

    /// <summary>
    /// Our main reference to the current content manager
    /// </summary>
    private ContentManager content;

    /// <summary>
    /// Our main reference to the current input
    /// </summary>
    private GameInputManager input;

    /// <summary>
    /// Our main reference to the currently running simulator object.
    /// </summary>
    private PhysicsSimulator physicsSimulator;

    /// <summary>
    /// Our reference to the thruster particle emitter
    /// </summary>
    private ParticleEmitter particleEmitter;

    /// <summary>
    /// Time keeper for the main weapon control
    /// </summary>
    private TimePair mainWeaponShotFrequency = new TimePair(1*1000);

    /// <summary>
    /// Time keeper for the secondary weapon control
    /// </summary>
    private TimePair secondaryWeaponShotFrequency = new TimePair(500);

    /// <summary>
    /// Time keeper for the launch delay
    /// </summary>
    private TimePair launchTime = new TimePair(1*1000);

    /// <summary>
    /// Time keeper for the invulnerablity status after a player hit
    /// </summary>
    private TimePair hitTime = new TimePair(500);

    /// <summary>
    /// Time keeper for the missile weapon control
    /// </summary>
    private TimePair missileWeaponShotFrequency = new TimePair(1*1000);

    /// <summary>
    /// Modifies the player's forward speed
    /// </summary>
    private float speedModifier = 1f;

    /// <summary>
    /// The player's maximum health
    /// </summary>
    private int maxHealth = 150;

    /// <summary>
    /// The amount of debris that that player currently has.  This will be will be aggregated
    /// at the end of the level.
    /// </summary>
    private int debrisCount;

    /// <summary>
    /// Queue players collection delayed collection time to collect debris.
    /// </summary>
    private int debrisCountQueue;

    /// <summary>
    /// The starting position of the player
    /// </summary>
    private Vector2 startPosition = new Vector2(512, 384);

    /// <summary>
    /// A vector that points to the center of the screen.
    /// </summary>
    private Vector2 screenCenter;

    /// <summary>
    /// The angle of the joystick in radians
    /// </summary>
    private float angleOfJoyStick;

    /// <summary>
    /// The maximum forward speed
    /// </summary>
    private float maxSpeed = 1000;

    /// <summary>
    /// Time object that represents the amount of time played by the user for each game instance.
    /// </summary>
    private TimeSpan totalTimePlayed;

    /// <summary>
    /// Determines only if the particle effects are drawn (thrusters)
    /// </summary>
    private bool playerInitiatedMovement;

    /// <summary>
    /// True player has control of the unit
    /// </summary>
    private bool enableControls = true;
    
    /// <summary>
    /// True if the player can not be killed.
    /// </summary>
    private bool invulnerable;

    /// <summary>
    /// True player is able to do something.  During the initial preview of the battle area, the player can't move.
    /// </summary>
    private bool playerHasControl;

    /// <summary>
    /// True player is being launched.
    /// </summary>
    private bool playerLaunching;

    /// <summary>
    /// True player is collecting debris
    /// </summary>
    private bool isCollectingDebris;

    /// <summary>
    /// Players scale, used to draw the player
    /// </summary>
    private float playerScale = 1f;

    /// <summary>
    /// Player's color, used to draw the player
    /// </summary>
    private Color playerColor = Color.White;

    /// <summary>
    /// The bullet the player will be getting later.
    /// </summary>
    private GameProjectileBullet bullet;

    /// <summary>
    /// True player was just hit with something.   We make the color red when we
    /// do this for a little bit.
    /// </summary>
    private bool playerHit;

    /// <summary>
    /// To draw player, only draw if visible
    /// </summary>
    private bool isVisible = true;

    /// <summary>
    /// The point at which the player is going, used to calculate player's turning 
    /// relative to the mouse or controller position.
    /// </summary>
    private Vector2 playerTarget;

    /// <summary>
    /// The angle from the player towards the target
    /// </summary>
    protected float rotationRadians = 0;

    /// <summary>
    /// The change in rotation towards the target
    /// </summary>
    protected float deltaRotation = 0;

    /// <summary>
    /// The smash powerup, used for collecting gumdrops
    /// </summary>
    private GamePowerUpSmash smash;

    private TimePair smashTime = new TimePair(1000);
		
    /// <summary>
    /// Particle manager instance
    /// </summary>
    private ParticleManager particleManager = ParticleManager.Instance;
    #endregion Fields
    #region Properties
    /// <summary>
    /// Get the singleton instance of GamePlayer
    /// </summary>
    public static GamePlayer Instance
    {
      get { return instance; }
    }
    
    /// <summary>
    /// The player's maximum health.
    /// </summary>
    public int MaxHealth 
    { 
      get {return maxHealth;} 
    }

    /// <summary>
    /// The total time the player has played.
    /// </summary>
    public TimeSpan TotalTimePlayed
    {
      get { return totalTimePlayed; }
    }

    /// <summary>
    /// True if player is collecting debris.
    /// </summary>
    public bool IsCollectingDebris
    {
      get { return isCollectingDebris; }
    }

    /// <summary>
    /// Used to keep track of how much debris the player has.
    /// </summary>
    /// <returns></returns>
    public int GetDebrisCount()
    {
      return debrisCount;
    }

    /// <summary>
    /// Used to add debris delayed count.
    /// <param name="value">The amount to add to the count.</param>
    /// </summary>
    public void AddDebrisCount(int value)
    {
      debrisCountQueue = debrisCountQueue + value;
    }

    /// <summary>
    /// This is used to set the point to rotate towards (aim point)
    /// </summary>
    public Vector2 PlayerTarget
    {
      get { return playerTarget; }
      set { playerTarget = value;  }
    }
    
    /// <summary>
    /// field for this class, this handles keeping track of the Health
    /// and the resulting death if we run out of health.
    /// </summary>
    /// 
    public override int Health
    {
      get
      {
        return health;
      }
      set
      {         
        if (invulnerable == true)
          return;
        
        if (this.health > value)
        {
          GameScoreManager.Instance.DamageReceived(this.health - value);
          PlayerHit();
        }
        health = value;

        if (this.health > (maxHealth))
          health = maxHealth;
        }
    }

    /// <summary>
    /// The scale used to draw the player
    /// </summary>
    public float Scale
    {
      get { return playerScale; }
      set { playerScale = value; }
    }

    /// <summary>
    /// The physics body for this class
    /// </summary>
    public Body PlayerBody
    {
      get { return body; }
      set { body = value; }
    }

    /// <summary>
    /// The collision geometry object for this class
    /// </summary>
    public Geom PlayerGeom
    {
      get { return geom; }
      set { geom = value; }
    }

    /// <summary>
    /// Properties for easy access to the parent's body.Position
    /// </summary>
    public Vector2 Position
    {
      get { return body.Position;  }
      set { body.Position = value; }
    }
    #endregion Properties

    #region Methods
    /// <summary>
    /// Gets the current rotation of our body
    /// </summary>
    public override float GetRotation()
    {
      return body.Rotation;
    }

    /// <summary>
    /// Pulses the powerups that are linked to the player
    /// </summary>
    private void UpdatePowerUps(GameTime gameTime)
    {
      foreach (GamePowerUp gumdrop in GameGumDropManager.Instance.GetListOfLinkedPowerUps())
        gumdrop.PowerUpOverTime();

    }

    /// <summary>
    /// Applies a given force to our body
    /// </summary>
    public override void ApplyForce(Vector2 force)
    {
      body.ApplyForce(force);
    }

    /// <summary>
    /// Creates the body and the geometry from the player's texture.
    /// </summary>
    public void CreateBodyandGeomWith2DTextureGeom(PhysicsSimulator physicsSimulator)
    {
      uint[] data = new uint[box.Width * box.Height];

      box.GetData(data);
      FarseerGames.FarseerPhysics.Collisions.Vertices verts = Vertices.CreatePolygon(data, box.Width, box.Height);
      body = BodyFactory.Instance.CreatePolygonBody(physicsSimulator, verts, 100);
      geom = GeomFactory.Instance.CreatePolygonGeom(physicsSimulator, body, verts, 0);
    }

    /// <summary>
    /// Initializes the secondary weapon
    /// </summary>
    private void FireSecondaryWeapon(GameTime gameTime)
    {
      if (!secondaryWeaponShotFrequency.IsTriggered(true))
        return;

      Vector2 target = body.Position + (GetVectorFromRadian(body.Rotation) * 100f);
      GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileGumDropBullet), body.Position, target);

      AudioManager.Instance.Play("GD_Energy_Whip");
    }

    /// <summary>
    /// Initializes the primary (main) weapon.  This is the magical SMASHHH
    /// attack, were you move a repesentation of the player, the smash powerup,
    /// aligned with the player until the SMASH aspect is engaing.
    /// </summary>
		private void FireMainWeapon(GameTime gameTime)
		{
			smash.MoveSmash(Instance.GetPosition());
		}

    /// <summary>
    /// Handles player input for the forward thruster
    /// </summary>
    private void SingleThruster()
    {
      Vector2 movementTransform = Vector2.Zero;

      // Convert the orgritation angle (radians) of the player body into a vector
      movementTransform = GetVectorFromRadian(body.Rotation);

      // Apply the movement vector as force to the body
      ApplyForce(movementTransform * speedModifier * maxSpeed);

      // True to draw thrusters
      playerInitiatedMovement = true;
    }

    /// <summary>
    /// Handles the event where the player pressed the up button (wasd)
    /// </summary>
    private void MoveUp()
    {
      Vector2 movementTransform = Vector2.Zero;

      movementTransform.X = 0;
      movementTransform.Y = -1; // Positive value for Y points you towards the ground in xbox land

      // Apply the movement vector as force to the body
      ApplyForce(movementTransform * speedModifier * maxSpeed);

      // True to draw thrusters
      playerInitiatedMovement = true;
    }

    /// <summary>
    /// Handles the event where the player pressed the down button (wasd)
    /// </summary>
    private void MoveDown()
    {
      Vector2 movementTransform = Vector2.Zero;

      movementTransform.X = 0;
      movementTransform.Y = 1; // Picks up from top going towards the ground, downwards

      // Apply the movement vector as force to the body
      ApplyForce(movementTransform * speedModifier * maxSpeed);

      // True to draw thrusters
      playerInitiatedMovement = true;
    }

    /// <summary>
    /// Handles the event where the player pressed the left button (wasd)
    /// </summary>
    private void MoveLeft()
    {
      Vector2 movementTransform = Vector2.Zero;

      movementTransform.X = -1;
      movementTransform.Y = 0;

      // Apply the movement vector as force to the body
      ApplyForce(movementTransform * speedModifier * maxSpeed);

      // True to draw thrusters
      playerInitiatedMovement = true;
    }

    /// <summary>
    /// Handles the event where the player pressed the right button (wasd)
    /// </summary>
    private void MoveRight()
    {
      Vector2 movementTransform = Vector2.Zero;

      movementTransform.X = 1;
      movementTransform.Y = 0;

      // Apply the movement vector as force to the body
      ApplyForce(movementTransform * speedModifier * maxSpeed);

      // True to draw thrusters
      playerInitiatedMovement = true;
    }

    /// <summary>
    /// Breaks all current links
    /// </summary>
    public void ReleaseAllLinks()
    {
      GameGumDropManager.Instance.UnlinkAllGumDrops();
      GameEnemyManager.Instance.UnlinkAllEnemies();
      GameBase.Instance.Unlink();
      GameProjectileManager.Instance.UnlinkAllProjectiles();
    }

    /// <summary>
    /// The below two instances of GamePad control first treats the 
    /// player's position in relevant coordinates, and the instant control
    /// just sets the target as an absolute.  There are some other differences
    /// between the control set, but also is similar in implementation.
    /// </summary>
    private void RelativeGamePadControl()
    {
      // Calculate the absolute for the joy stick, then
      // determine the angle and the relative position for the
      // the player's rotation.
      Vector2 pos = GamePad.GetState(PlayerIndex.One).ThumbSticks.Right;
      pos.X = pos.X * 5;
      pos.Y = pos.Y * - 5;
      GameInputManager.Instance.ContollerCursorPosition += pos;

      // Calculate the distance between ControllerCursorPosition and screenCenter
      // If there is a way off the reticle, then correct it.
      float distance =  (Vector2.Distance(screenCenter, GameInputManager.Instance.ContollerCursorPosition));
      
      if (distance >= 100)
      {
        Vector2 correctionPos = GameInputManager.Instance.ContollerCursorPosition - screenCenter;
        correctionPos.Normalize();
        correctionPos = correctionPos * (distance - 100);
        GameInputManager.Instance.ContollerCursorPosition -= correctionPos;
      }

      // We use this to draw if we shoot out a line.
      playerTarget = (screenCenter - GameInputManager.Instance.ContollerCursorPosition);

      // Turn the player (rotate)
      float rotation = (float)GetRadianBetween2Vectors(GameInputManager.Instance.ContollerCursorPosition, screenCenter);
      playerTarget = body.Position + (GetVectorFromRadian(rotation) * -100f);
      TurnTo(playerTarget);
    }

    /// <summary>
    /// This is the quick control method.  Basically, you move the joystick to the selected angle,
    /// and it'll turn quickly.
    /// </summary>
    private void InstantGamePadControl()
    {
      Vector2 pos = GamePad.GetState(PlayerIndex.One).ThumbSticks.Right;
      pos.Normalize();

      if (pos.X >= 0 || pos.X <= 0 || pos.Y >= 0 || pos.Y <= 0)
      {
        angleOfJoyStick = (float) Math.Acos(pos.Y);
        if (pos.X < 0)
          angleOfJoyStick = -angleOfJoyStick;
        angleOfJoyStick = angleOfJoyStick - MathHelper.ToRadians(90f);
      }
      playerTarget = body.Position + (GetVectorFromRadian(angleOfJoyStick) * 100f);
      TurnTo(playerTarget);
    }

    /// <summary>
    /// Player control using the controller: the left stick moves the player, the right stick aims,
    /// the triggers fire the primary/secondary weapons.
    /// </summary>
    private void GamePadControl(GameTime gametime)
    {
      RelativeGamePadControl();
      // Handle breaking of links
      if (input.Input.CurrentGamePadState.IsButtonDown(Buttons.B) &&
          input.Input.LastGamePadState.IsButtonUp(Buttons.B))
        ReleaseAllLinks();

      // Cycle the base orders
      if (input.Input.CurrentGamePadState.IsButtonDown(Buttons.A) &&
          input.Input.LastGamePadState.IsButtonUp(Buttons.A))
        GameBase.Instance.CycleBaseOrders();

      // Right hand trigger:  Pews the secondary array (right gun)
      if (input.Input.CurrentGamePadState.Triggers.Right >= .2)
      {
        FireSecondaryWeapon(gametime);
      }

      // Left hand trigger : Pews the main array (left gun))
      if (input.Input.CurrentGamePadState.Triggers.Left >= .2)
      {
        FireMainWeapon(gametime);
      }

      // Left stick: moves the player
      if (input.Input.CurrentGamePadState.ThumbSticks.Left.Y > 0)
        MoveUp();
      if (input.Input.CurrentGamePadState.ThumbSticks.Left.Y < 0)
        MoveDown();
      if (input.Input.CurrentGamePadState.ThumbSticks.Left.X < 0)
        MoveLeft();
      if (input.Input.CurrentGamePadState.ThumbSticks.Left.X > 0)
        MoveRight();
    }

    /// <summary>
    /// Player control using the Mouse/Keyboard.  The player turns towards the mouse position,
    /// the mouse buttons fire the weapons and the keyboard moves the player and breaks links.
    /// </summary>
    private void MouseKeyboardControl(GameTime gametime)
    {
      // Turn towards the mouse position.
      Vector2 pos = new Vector2((float)input.Input.CurrentMouseState.X , (float)input.Input.CurrentMouseState.Y);
      float rotation = (float)GetRadianBetween2Vectors(pos, screenCenter);
      playerTarget = body.Position + (GetVectorFromRadian(rotation) * -100f);
      TurnTo(playerTarget);

      // Smash with the right button
      if (input.Input.CurrentMouseState.RightButton == ButtonState.Pressed)
        FireMainWeapon(gametime);

      // Fire the secondary weapon with the left button
      if (input.Input.CurrentMouseState.LeftButton == ButtonState.Pressed)
        FireSecondaryWeapon(gametime);

      // Break links
      if (input.Input.CurrentKeyboardState.IsKeyDown(Keys.Space))
        ReleaseAllLinks();

      // Make the base walk
      if (input.Input.CurrentKeyboardState.IsKeyDown(Keys.E) &&
          input.Input.LastKeyboardState.IsKeyUp(Keys.E))
        GameBase.Instance.CycleBaseOrders();

      // wasd stuff for movement
      if (input.Input.CurrentKeyboardState.IsKeyDown(Keys.W))
      {
        MoveUp();
      }
      if (input.Input.CurrentKeyboardState.IsKeyDown(Keys.S))
      {
        MoveDown();
      }
      if (input.Input.CurrentKeyboardState.IsKeyDown(Keys.A))
      {
        MoveLeft();
      }
      if (input.Input.CurrentKeyboardState.IsKeyDown(Keys.D))
      {
        MoveRight();
      }
    }

    /// <summary>
    /// Orients the player to face the current target, turning at most 10 degrees per call.
    /// </summary>
    private void TurnTo(Vector2 target)
    {
      rotationRadians = (float)GetRadianBetween2Vectors(body.Position, target);
      deltaRotation = MathHelper.WrapAngle(rotationRadians - body.Rotation);
      body.Rotation += MathHelper.Clamp(deltaRotation, -MathHelper.ToRadians(10), MathHelper.ToRadians(10));
    }

    /// <summary>
    /// Marks the player as hit and plays the hit sound.
    /// </summary>
    private void PlayerHit()
    {
      playerHit = true;

      // Make a hit sound
      AudioManager.Instance.Play("GD_Hit");
    }

    /// <summary>
    /// Execute collision code for GamePlayer
    /// </summary>
    public override bool Collide(Geom geometry1, Geom geometry2, ContactList contactList)
    {
      // Check if the geometry is an enemy ship projectile and if the turn coat flag
      // is on. Decrease health by the damage value of the projectile otherwise.
      if (geometry2.Tag != null && geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectEnemy))
      {
        // If the projectile did not turn coat.
        if (((GameProjectileObjectEnemy)geometry2.Tag).TurnCoat == false)
        {
          Health = Health - ((GameObject)geometry2.Tag).Damage;
          return true;
        }
      }
      else
      {
        // Types below are those which the player can smash into.
        if (geometry2.Tag != null && (geometry2.Tag.GetType() == typeof(GameGumDrop) || geometry2.Tag.GetType() == typeof(GamePowerUp) 
          || (geometry2.Tag.GetType() == typeof(GameEnemyObject))))
        {
          float collisionMag = 0;

          foreach (Contact contact in contactList)
          {
            // Only count contacts deeper than -2.
            if (contact.Separation < -2)
            {
              collisionMag += -contact.Separation;
            }
          }

          // See what we get when smashed.
          if (collisionMag != 0 && smashTime.IsTriggered(true))
          {
            particleManager.AddParticleExplosion(body.Position, ExplosionType.Big, 1000, Color.White);

            ((GameObject)geometry2.Tag).Health = ((GameObject)geometry2.Tag).Health -  (int)((1 * collisionMag));
            Health = Health - (int)((1 * collisionMag));
          }
        }
      }

      // Return value must be true, or stuff like the playerObject will go through walls
      return true;
    }

    /// <summary>
    /// Sets the current position of our geometry
    /// </summary>
    public override void SetPosition(Vector2 position)
    {
      body.Position = position;
    }

    /// <summary>
    /// Sets the current velocity of the body of our geometry.  This is used to initialize the launch velocity.
    /// </summary>
    /// <param name="velocity">The value assigned to the linear velocity.</param>
    public override void SetLinearVelocity(Vector2 velocity)
    {
      body.LinearVelocity = velocity;
    }

    /// <summary>
    /// Currently we don't use this, and our cleanup is done in the base
    /// class's version of this method.
    /// </summary>
    public override void Destroy()
    {
    }

    /// <summary>
    /// We are not concerned with differences in collision group here.
    /// </summary>
    public override void CollisionGroup(int collisionGroup)
    {
    }
    
    /// <summary>
    /// Gets the current position of our geometry
    /// </summary>
    /// <returns></returns>
    public override Vector2 GetPosition()
    {
      return body.Position;
    }

    /// <summary>
    /// Loads the player texture and sets up the body and the geometry
    /// </summary>
    /// <param name="physicsSimulator">The simulator the player lives in</param>
    /// <param name="content">The content manager used to load the texture</param>
    public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
    {
      box = content.Load<Texture2D>("Player/player");
      screenCenter.X = ResolutionManager.Instance.GraphicsDevice.PresentationParameters.BackBufferWidth / 2;
      screenCenter.Y = ResolutionManager.Instance.GraphicsDevice.PresentationParameters.BackBufferHeight / 2;

      input = GameInputManager.Instance;
      this.content = content;
      this.physicsSimulator = physicsSimulator;

      CreateBodyandGeomWith2DTextureGeom(physicsSimulator);

      // Set the beginning position to the start position.
      body.Position = startPosition;

      body.LinearDragCoefficient = 2f;
      body.RotationalDragCoefficient = 2f;
      body.IgnoreGravity = true;
      body.Mass = 1.0f;

      // Setup collision for the geometry
      geom.CollisionResponseEnabled = true;
      geom.CollisionGroup = 1;
      geom.OnCollision += new Geom.CollisionEventHandler(Collide);
      geom.Tag = this;

      // Initialize Health
      Health = maxHealth;

      debrisCount = 0;
      debrisCountQueue = 0;
    }

    /// <summary>
    /// Stops all player control.
    /// </summary>
    public void DisableControls()
    {
      enableControls = false;
    }

    /// <summary>
    /// Enables all player control.
    /// </summary>
    public void EnableControls()
    {
      enableControls = true;
    }

    /// <summary>
    /// Disable all player input, and makes them invisible.
    /// </summary>
    public void DisablePlayer()
    {
      DisableControls();
      ReleaseAllLinks();
      body.Enabled = false;
      IsDeployed = false;
      body.ResetDynamics();
      body.LinearVelocity = Vector2.Zero;
      playerHasControl = false;
      playerLaunching = false;
      isVisible = false;

      if (particleEmitter != null)
        particleEmitter.Active = false;
    }

    /// <summary>
    /// Resets the player at the base and enables it, ready to be launched.
    /// </summary>
    public void EnablePlayer()
    {
      DisableControls();
      body.Enabled = true;
      Active = true;
      IsDeployed = true;
      playerInitiatedMovement = false;
      body.LinearVelocity = Vector2.Zero;
      body.AngularVelocity = 0;
      health = maxHealth;
      playerLaunching = true;
      geom.CollisionGroup = 1;
      totalTimePlayed = new TimeSpan();
      playerScale = 1;
      GameInputManager.Instance.ContollerCursorPosition = screenCenter;

      body.Position = GameBase.Instance.GetPosition();
      particleEmitter = particleManager.AddParticleEmitter(new ParticleEmitterLinePlayer(this, new Vector2(-15,-2)));
      particleEmitter.SpewInterval = 25;
      particleEmitter.IsSpewing = false;

      Vector2 pos = (body.Position);
      pos.X -= 10;
      pos.Y -= 1;
      smash = (GamePowerUpSmash)GameGumDropManager.Instance.AddPowerUp(pos, new GamePowerUpSmash());
    }

    /// <summary>
    /// Makes the smash gumdrop power up reattach to the player.
    /// </summary>
    private void RecallSmash()
    {
      if (smash == null || !smash.Active)
        return;

      smash.MoveSmash(body.Position);
    }

    /// <summary>
    /// Launches the player to the right and enables the controls, the
    /// reticule and the smash power up.
    /// </summary>
    public void LaunchPlayer()
    {
      EnableControls();
      body.LinearVelocity = new Vector2(500, 0);
      GameInputManager.Instance.ContollerCursorPosition = screenCenter;
      isVisible = true;
      Reticule.Instance.IsVisible = true;
      smash.ConnectToPlayer();
    }

    /// <summary>
    /// Enables the player controlled gun based on a time delay.  Since
    /// the player is flying off the screen due to initial velocity,
    /// there isn't too much time for him, but he can shoot a little bit
    /// before the main weapon system is engaged.
    /// </summary>
    private void ProcessPlayerLaunch(GameTime gameTime)
    {
      // If launch time elapsed, let the player take over.
      launchTime.Update(gameTime);
      if (launchTime.IsTriggered(true) && playerLaunching)
      {
        // I guess it would only be important to reset
        // these values if we had entered the launch
        // process.
        playerHasControl= true;
        playerLaunching = false;
      }
    }

    /// <summary>
    /// Placeholder for testing cheats.
    /// </summary>
    private void Cheats()
    {
    }

    /// <summary>
    /// Processes the various hit points with the player.  Right now this goes to
    /// zero and results in a death for this player.
    /// </summary>
    private void UpdateHealth()
    {
      // If the player is invulnerable, just return, we don't touch anything here.
      if (invulnerable == true)
      {
        FontManager.Instance.DisplayDebugText("Player is invulnerable");  
        return;
      }

      // Check health
      if(Health <= 0 && Active)
      {
        Health = 0;
        Explode();
      }
    }

    /// <summary>
    /// Explode the player!
    /// </summary>
    private void Explode()
    {
      particleManager.AddParticleExplosion(body.Position, ExplosionType.Enemy, 600, Color.Blue);
      particleManager.AddParticleExplosion(body.Position, ExplosionType.SuperExplosion, 1200, Color.Red);
      GameGumDropManager.Instance.AddGumDropExplosion(body.Position, 100);
      Camera.Instance.Shake(1000, 4);
      DisablePlayer();
      Active = false;
    }

    /// <summary>
    /// This process the what happens when the player is hit.  Right now player
    /// is drawn red for a period of time.
    /// </summary>
    private void ProcessPlayerGettingHit(GameTime gameTime)
    {
      smashTime.Update(gameTime);

      if (playerHit)
      {
        hitTime.Update(gameTime);
        playerColor = Color.Red;
        if (hitTime.IsTriggered(true))
        {
          playerColor = Color.White;
          playerHit = false;
        }
      }
    }

    /// <summary>
    /// Turns the thruster particles on while the player moves under its own power.
    /// </summary>
    private void Particles()
    {
      particleEmitter.IsSpewing = false;
      if (playerInitiatedMovement)
        particleEmitter.IsSpewing = true;

      playerInitiatedMovement = false;
    }

    /// <summary>
    /// Main update method of the object, this handles all necessary updating
    /// of elements thay may need control over this.
    /// </summary>
    /// <param name="gameTime"></param>
    public override void Update(GameTime gameTime)
    {
      mainWeaponShotFrequency.Update(gameTime);
      missileWeaponShotFrequency.Update(gameTime);
      secondaryWeaponShotFrequency.Update(gameTime);

      UpdatePowerUps(gameTime);

      Cheats();

      // Collect debris.
      if (debrisCountQueue > 0)
      {
        debrisCount++;
        debrisCountQueue--;
      }
      
      // Get the amount of time that has passed
      totalTimePlayed = totalTimePlayed.Add(gameTime.ElapsedGameTime);

      // ProcessPlayerLaunch is used to initially display the player's intro.
      ProcessPlayerLaunch(gameTime);
      UpdateHealth();
      ProcessPlayerGettingHit(gameTime);
      if (Active && playerHasControl && enableControls)
      {
        // Handle movement
        if (GameInputManager.Instance.InputType == InputType.KeyboardMouse)
          MouseKeyboardControl(gameTime);
        else if (GameInputManager.Instance.InputType == InputType.Controller)
          GamePadControl(gameTime);

        Particles();
      }

      // Follow the player with the camera.
      if (Active)
      {
        Camera.Instance.Position = body.Position;
      }
    }
    
    /// <summary>
    /// Draws the player
    /// </summary>
    /// <param name="spriteBatch"></param>
    public override void Draw(SpriteBatch spriteBatch)
    {
      if (!Active || !isVisible)
        return;

      spriteBatch.Draw(box, body.Position, null, playerColor, body.Rotation, new Vector2(box.Width / 2, box.Height / 2), playerScale, SpriteEffects.None, 0);
    }
    #endregion Methods
  }
}
