/*
 * Holds a rock's float position and velocity, its angle, spin rate and health; the constructor
 * forwards to Initialise so one method sets every field.
 */
namespace Startron.RockBlaster
{
	internal class Rock
	{
		public int angle;
		public int rotationalVelocity;
		public int health;
		public float x;
		public float y;
		public float vx;
		public float vy;

		public Rock( int x, int y, float vx, float vy, int angle, int rotationalVelocity, int health )
		{
			Initialise( x, y, vx, vy, angle, rotationalVelocity, health );
		}

		public void Initialise( int x, int y, float vx, float vy, int angle, int rotationalVelocity, int health )
		{
			// Positions arrive as ints but are stored as floats, matching vx and vy.
			this.x = x;
			this.y = y;
			this.vx = vx;
			this.vy = vy;
			this.angle = angle;
			this.rotationalVelocity = rotationalVelocity;
			this.health = health;
		}
	}
}
