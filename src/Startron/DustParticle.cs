/*
 * Holds one dust particle's position, velocity, tick count and colour; the constructor hands off
 * to Initialise, so an existing particle can be given new values without a new object.
 */
namespace Startron
{
    public class DustParticle
    {
        public short colour;
        public int ticks;
        
        public float x, y;

        public float vx, vy;

        public DustParticle(int x, int y, float vx, float vy, int ticks, short colour)
        {
            Initialise(x, y, vx, vy, ticks, colour);
        }

        public void Initialise(int x, int y, float vx, float vy, int ticks, short colour)
        {
            // The start position comes in whole cells but is kept as floats.
            this.x = x; this.y = y;

            this.vx = vx; this.vy = vy;

            this.ticks = ticks;

            this.colour = colour;
        }   
    }
}
