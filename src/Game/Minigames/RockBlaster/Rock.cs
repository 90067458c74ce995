/*
 * Holds a rock's int health and its float position and velocity. The constructor defers to
 * Initialise, which can also reset an existing instance and widens the int start coordinates to
 * float.
 */
namespace Game.RockBlaster
{
    class Rock
    {
        public int health;
        public float x;
        public float y;
        public float vx;
        public float vy;

        public Rock(int x, int y, float vx, float vy, int health)
        {
            Initialise(x, y, vx, vy, health);
        }

        public void Initialise(int x, int y, float vx, float vy, int health)
        {
            this.x = x;
            this.y = y;
            this.vx = vx;
            this.vy = vy;
            this.health = health;
        }
    }
}
