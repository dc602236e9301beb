using System.Linq;
using Microsoft.Xna.Framework;

namespace NorvoTra.System
{
	/// <summary>
	/// This class allos you to easily manage updates based on time.
	/// </summary>
	public class TimePair
	{
		bool active = true;
		int 
			current,
			max;

		/// <summary>
		/// Use this to turn off/on item from updating.  This could
		/// be used if you don't want a pachinko ball clined a certain
		/// ball from falling for example.
		/// </summary>
		public bool Active
		{
			get { return active; }
			set { active = value; }
		}

		/// <summary>
		/// Current time
		/// </summary>
		public int CurrentTime
		{
			get { return current; }
			set { current = value; }
		}

		/// <summary>
		/// Max time by default and maybe to be used by you
		/// </summary>
		public int MaxTime
		{
			get { return max; }
			set { max = value; }
		}

		/// <summary>
		/// Contructor
		/// </summary>
		/// <param name="max"></param>
		/// <param name="current"></param>
		public TimePair(int max, int current)
		{
			this.current = current;
			this.max = max;
		}

		/// <summary>
		/// Contrctor
		/// </summary>
		/// <param name="max"></param>
		public TimePair(int max)
		{
			this.current = 0;
			this.max = max;
		}

		/// <summary>
		/// Update the time
		/// </summary>
		/// <param name="time"></param>
		public void Update(GameTime time)
		{
			//-- Active if in pool
			if (!active) { return; }

			current += time.ElapsedGameTime.Milliseconds;
		}

		/// <summary>
		/// Update the time by an operation
		/// </summary>
		/// <param name="time">op to update time by</param>
		public void Update(int time)
		{
			//-- Active if in pool
			if (!active) { return; }

			current += time;
		}

		/// <summary>
		/// Check to see if we've elapsed our max time.
		/// </summary>
		/// <param name="reset">reset our current time back to 0</param>
		/// <returns></returns>
		public bool IsTriggered(bool reset)
		{
			//-- Don't trigger if no max time is defined
			if (max == 0) { return false; }

			//-- Check if we are past max
			if (current >= max)
			{
				if (reset) { current = 0; }

				return true;
			}

			return false;
		}

		/// <summary>
		/// Reset the current equals zero quickly.
		/// </summary>
		public void Reset()
		{
			current = 0;
		}
	}
}
