namespace Game
{
    public class MovingParticle
    {
        public short type;
        public int ticks;
        
        public float x, z;

        public float vx, vz;

        public MovingParticle(int x, int z, float vx, float vz, int ticks, short type)
        {
            Initialise(x, z, vx, vz, ticks, type);
        }

        /// <summary>
        /// Public so a particle can be reused. The start position is given in whole units but
        /// stored as a float.
        /// </summary>
        public void Initialise(int x, int z, float vx, float vz, int ticks, short type)
        {
            this.x = x; this.z = z;

            this.vx = vx; this.vz = vz;

            this.ticks = ticks;

            this.type = type;
        }   
    }
}
