/*
 * Holds one bullet's direction, position and remaining tick count; the constructor delegates to
 * Initialise, which resets ticks to 20.
 */
namespace Startron.RockBlaster
{
	internal class Bullet
	{
		public byte dir;
		public int x;
		public int y;
		public int ticks;

		public Bullet( byte dir, int x, int y )
		{
			Initialise( dir, x, y );
		}

		public void Initialise( byte dir, int x, int y )
		{
			this.dir = dir;
			this.x = x;
			this.y = y;
			ticks = 20;
		}
	}
}
