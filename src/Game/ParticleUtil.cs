/*
 * Drives two fixed pools of particles held in GameState. Ship particles step one cell per tick in
 * one of eight compass directions, while gravity particles carry a float velocity and a type. Both
 * pools work as rings of 256: an emit writes at the current cursor, reusing the object there
 * through Initialise or creating one on first use, then advances the cursor and wraps it to 0, so
 * the 257th emit overwrites the first. A particle is live while its ticks are above 0, and Reset
 * ends every particle by zeroing its ticks. Explode, Dig, Eject and EjectBinary are patterns built
 * on the two emit methods.
 */
using System;

namespace Game
{

    class ParticleUtil
    {

        private static readonly Random random;

        static ParticleUtil()
        {
            random = new Random();
        }

        public static void ProcessShipParticle(ShipParticle particle)
        {
            // Null or expired particles are left untouched.
            if (particle != null && particle.ticks > 0)
            {
                // Direction 0 moves toward smaller z and the codes turn clockwise: 2 is +x, 4 is
                // +z, 6 is -x, and the odd codes are the diagonals between them. Any other code
                // does not move the particle, but it still loses a tick.
                switch (particle.dir)
                {
                    case 0:
                        {
                            particle.z -= 1;
                            break;
                        }
                    case 1:
                        {
                            particle.x += 1;
                            particle.z -= 1;
                            break;
                        }
                    case 2:
                        {
                            particle.x += 1;
                            break;
                        }
                    case 3:
                        {
                            particle.x += 1;
                            particle.z += 1;
                            break;
                        }
                    case 4:
                        {
                            particle.z += 1;
                            break;
                        }
                    case 5:
                        {
                            particle.x -= 1;
                            particle.z += 1;
                            break;
                        }
                    case 6:
                        {
                            particle.x -= 1;
                            break;
                        }
                    case 7:
                        {
                            particle.x -= 1;
                            particle.z -= 1;
                            break;
                        }
                }
                particle.ticks--;
            }
        }

        public static void Reset()
        {
            foreach (var particle in GameState.shipParticles)
            {
                if (particle != null)
                {
                    particle.ticks = 0;
                }
            }
            foreach (var particle in GameState.gravityParticles)
            {
                if (particle != null)
                {
                    particle.ticks = 0;
                }
            }
        }

        public static void EmitShipParticle(byte dir, int x, int z, int ticks,
            short colour)
        {
            if (GameState.shipParticles[GameState.lastShipParticle] == null)
            {
                GameState.shipParticles[GameState.lastShipParticle] =
                    new ShipParticle(dir, x, z, ticks, colour);
            }
            else
            {
                GameState.shipParticles[GameState.lastShipParticle].Initialise(
                    dir, x, z, ticks, colour);
            }
            GameState.lastShipParticle++;
            if (GameState.lastShipParticle >= 256)
            {
                 GameState.lastShipParticle = 0;
            }
        }

        public static void EmitGravityParticle(int x, int z, float vx, float vz,
            int ticks, short type)
        {            
            if (GameState.gravityParticles[GameState.lastGravityParticle] == null)
            {
                GameState.gravityParticles[GameState.lastGravityParticle] =
                    new GravityParticle(x, z, vx, vz, ticks, type);
            }
            else
            {
                GameState.gravityParticles[GameState.lastGravityParticle].
                    Initialise(x, z, vx, vz, ticks, type);
            }
            GameState.lastGravityParticle++;
            if (GameState.lastGravityParticle >= 256)
            {
                 GameState.lastGravityParticle = 0;
            }
        }

        public static void Explode(int x, int z, short colour)
        {
            for (byte dir = 0; dir < 8; dir++)
            {
                // Straight directions live 2 to 11 ticks and diagonals 2 to 6, so the burst
                // reaches further along the axes.
                EmitShipParticle(dir, x, z,
                    2 + random.Next(dir % 2 == 0 ? 10 : 5), colour);
            }
        }

        public static void Dig(int x, int z, short colour)
        {
            EmitShipParticle((byte)random.Next(8), x, z, 5, colour);
        }

        public static void Eject(int x, int z, int radius, int ticks,
            short type)
        {
            // One random angle in degrees and one drift velocity, from -0.25 to 0.225 on each
            // axis, are shared by every particle in the line.
            var dir = random.Next(360);
            var dx = (random.Next(20) - 10) / 40.0f;
            var dz = (random.Next(20) - 10) / 40.0f;
            // Emits 2 * radius + 1 particles on a line through (x, z), so radius 5 gives 11
            // particles.
            for (int i = radius; i >= -radius; i--)
            {
                // 0.0174532... is pi/180, which converts degrees to radians. The z offset is
                // halved, which flattens the line.
                var sx = (int)(Math.Cos(dir * 0.017453292519943295) * i);
                var sz = (int)(Math.Sin(dir * 0.017453292519943295) * i * 0.5);
                EmitGravityParticle(x + sx, z + sz, dx, dz, ticks, type);
            }
        }

        public static void EjectBinary(int radiusA, int radiusB, short colourA, short colourB)
        {
            // The angle follows cosmosClock in degrees. Body B uses -scale, so the two bodies sit
            // on opposite sides of the origin, and x is doubled against z to give an oval path.
            // For example, zoom 200, both radii 10 and angle 0 put A's ejection at (40, 0) and B's
            // at (-40, 0).
            var angle = (int)(GameState.cosmosClock % 360);
            var cos = Math.Cos(angle * 0.017453292519943295);
            var sin = Math.Sin(angle * 0.017453292519943295);
            var scale = GameState.zoom / 100.0f;
            // A radius of 0 or less skips that body.
            if (radiusA > 0)
            {
                Eject((int)(cos * radiusA * scale * 2), (int)(sin * radiusA * scale), 5, 500, colourA);
            }
            if (radiusB > 0)
            {
                Eject((int)(cos * radiusB * -scale * 2), (int)(sin * radiusB * -scale), 5, 500, colourB);
            }

        }
    }

}
