/*
 * Holds a bullet's direction, position and remaining ticks. Initialise serves the constructor and
 * can also reset an existing instance; it gives directions 0 and 2 twenty ticks and every other
 * direction forty.
 */
namespace Game.RockBlaster
{
    class Bullet
    {
        public byte dir;
        public int x;
        public int y;
        public int ticks;

        public Bullet(byte dir, int x, int y)
        {
            Initialise(dir, x, y);
        }

        public void Initialise(byte dir, int x, int y)
        {
            this.dir = dir;
            this.x = x;
            this.y = y;

            if (dir == 0 || dir == 2)
            {
                ticks = 20;
            }
            else
            {
                ticks = 40;
            }
        }
    }
}
