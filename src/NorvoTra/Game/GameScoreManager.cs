using Microsoft.Xna.Framework;

namespace NorvoTra.Game
{
    /// <summary>
    /// Score and end-of-level figures of the level being played. GameLevelManager resets it when
    /// a level loads.
    /// </summary>
    class GameScoreManager
    {
        #region Declarations

        static readonly GameScoreManager instance = new GameScoreManager();

        int score;
        int damageReceived;
        int shotsHit;
        int shotsMissed;
        float defensePercentage = 1f;

        #endregion

        #region Properties

        public static GameScoreManager Instance { get { return instance; } }

        public int Score
        {
            get { return score; }
            set { score = value; }
        }

        /// <summary>
        /// Share (0..1) of the base's and the ship's health kept through the level, worked out
        /// by CalculateGrades.
        /// </summary>
        public float DefensePercentage { get { return defensePercentage; } }

        #endregion

        #region Methods

        public void Reset()
        {
            score = 0;
            damageReceived = 0;
            shotsHit = 0;
            shotsMissed = 0;
            defensePercentage = 1f;
        }

        /// <summary>
        /// Health lost by the base or the ship.
        /// </summary>
        public void DamageReceived(int amount)
        {
            damageReceived += amount;
        }

        public void ShotHit()
        {
            shotsHit++;
        }

        public void ShotMiss()
        {
            shotsMissed++;
        }

        /// <summary>
        /// Works out the level's grades when it is complete: the defence percentage is the damage
        /// received measured against the base's and the ship's full health.
        /// </summary>
        public void CalculateGrades()
        {
            float maxDamage = GameBase.Instance.MaxHealth + GamePlayer.Instance.MaxHealth;
            defensePercentage = MathHelper.Clamp(1f - damageReceived / maxDamage, 0f, 1f);
        }

        #endregion
    }
}
