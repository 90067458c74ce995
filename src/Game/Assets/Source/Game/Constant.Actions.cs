namespace Game
{
    internal static partial class Constant
    {
        // Degrees to radians.
        public const double TO_RADIANS = global::System.Math.PI / 180d;

        // Ship components: indices into GameState.shipComponents (true = damaged), in the order engineering lists them.
        public const int COMPONENT_COSMOS_DRIVE = 0;
        public const int COMPONENT_SYSTEM_DRIVE = 1;
        public const int COMPONENT_COMMUNICATIONS = 2;
        public const int COMPONENT_TELEPOP_DRIVE = 3;
        public const int COMPONENT_MINING_LASER = 4;

        // What another ship is doing now (Ship.currentAction, set in Ship.Process).
        public const byte ACTION_COSMIC_JOURNEY = 5;
        public const byte ACTION_SYSTEM_JOURNEY = 6;
        public const byte ACTION_ORBIT = 7;

        // An empty add-on slot in GameState.addons.
        public const byte NOTHING = 0;
    }
}
