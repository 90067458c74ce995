/*
 * Particle with a float position and velocity, remaining ticks and a type. Initialise is public so
 * that an existing particle can be refilled in place.
 */
namespace Game {
	class GravityParticle {
		public short type;
		public int ticks;
		public float x, z, vx, vz;

		public GravityParticle(int x, int z, float vx, float vz, int ticks, short type) {
			Initialise(x, z, vx, vz, ticks, type);
		}
		public void Initialise(int x, int z, float vx, float vz, int ticks, short type) {
			this.x = x;
			this.z = z;
			this.vx = vx;
			this.vz = vz;
			this.ticks = ticks;
			this.type = type;
		}
	}
}
