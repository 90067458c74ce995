namespace Game
{
    // State of the interactive tutorial (ProgramMode.TUTORIAL). TutorialUtil.ResetTutorial starts it, TutorialProcessor
    // moves it on, TutorialRenderer draws it. The positions are offsets of the view from the ship, which stays in the
    // middle of the screen: bodyPosX/Z over a minor planet, planet or station, systemPosX/Z in the space view.
    internal static class TutorialState
    {
        // 0..26, the tutorial's stages (their prompts are the texts "tutorialPrompt" + stage)
        public static byte stage;
        // steps within a stage: tiles built so far, ore sold so far
        public static int subStage;

        // the typewriter prompt: the full text, the part typed so far (lines split by "<br/>")
        public static string prompt = "";
        public static string livePrompt = "";
        public static int promptCharacters;
        public static int promptLine;
        public static int promptLineCharacters;

        public static int bodyPosX;
        public static int bodyPosZ;
        public static int systemPosX;
        public static int systemPosZ;
        // 0 up, 1 right, 2 down, 3 left (Graphics2D.GetArrow4)
        public static byte shipDirection;
        // offsets of the grid lines drawn over the screen
        public static int gridX;
        public static int gridY;

        // presses of each arrow key while learning to move (10 each)
        public static int upPresses;
        public static int downPresses;
        public static int leftPresses;
        public static int rightPresses;

        // entity list of the space view: 0 minor planet, 1 planet, 2 station
        public static int targetEntity;
        public static int inEntity;
        // build menu: 0 yard, 1 road, 2 conduit, 3 mine
        public static int buildMenuChoice;
        // cargo bay: 0..29, five bays a row
        public static int cargoChoice;
    }
}
