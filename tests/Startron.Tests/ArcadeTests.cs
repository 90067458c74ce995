using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Game.MazeBase;
using Game.RockBlaster;
using Game.Spacejack;
using Xunit;

namespace Game.Tests
{
    // The three arcade games of the bar, each played through its processor with keys fed into Input as the
    // processing handler feeds them (one tick: keys in, Process, keys cleared). Their pacing is in real time.
    public class ArcadeTests : IDisposable
    {
        private readonly Input input = new Input();
        private string directory;

        public void Dispose()
        {
            ProgramState.keyLock = false;
            GameState.room = 5;
            // Only a test that generated a cosmos changed the paths, modes, languages and settings
            // put back here.
            if (directory != null)
            {
                ProgramState.resourcePath = "";
                ProgramState.mode = ProgramMode.MENU;
                ProgramState.menuMode = ProgramState.MENU_MODE_MENU_BAR;
                ProgramState.warning = null;
                ProgramState.message = null;
                ProgramState.savingTick = 0;
                ProgramState.languages.Clear();
                ProgramState.availableLanguages.Clear();
                InitialisationUtil.ResetSettings();
                InitialisationUtil.SwitchLanguage("en-gb");
                // Deleted last, once resourcePath no longer points into it.
                Directory.Delete(directory, true);
            }
        }

        private void Press(Action process, int keyCode, char character)
        {
            input.Feed(keyCode, character);
            process();
            // Cleared after every tick, so the next tick does not see the key as still held.
            input.Clear();
        }

        // Ticks as the processing handler does (every 15 ms) until the game gets there
        private static void TickUntil(Action process, Func<bool> done)
        {
            // A five-second limit makes a game that never gets there fail rather than hang.
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "the game never got there");
                process();
                Thread.Sleep(15);
            }
        }

        // A cosmos generated and loaded through the main menu ('g' twice, 'p' twice), saved under a temporary directory
        private void GenerateAndLoadCosmos()
        {
            directory = StartUp.InTemporaryDirectory("arcade");
            GameState.highlightedCosmos = 0;
            Constant.BUILDING_IMAGES.Clear(); // filled by Resource.Load, which must find it empty
            Resource.Load(); // as at start-up; other tests leave textures of their own
            // Sdars takes its keys from the same Input the menu is fed through.
            Sdars.input = input;
            MenuProcessor menuProcessor = new MenuProcessor(input, new Beeper());
            foreach (char key in "ggpp")
            {
                Press(menuProcessor.Process, char.ToUpper(key), key);
                // A 'g' that starts no generation leaves the task in Created, and Wait on it would
                // only run out the minute and fail. After a start, both tasks must end so that 'p'
                // finds the cosmos saved.
                if (key == 'g' && WriteUtil.generationThread.Status != TaskStatus.Created)
                {
                    Assert.True(WriteUtil.generationThread.Wait(TimeSpan.FromMinutes(1)));
                    Assert.True(WriteUtil.saveThread.Wait(TimeSpan.FromMinutes(1)));
                }
            }
            Assert.Equal(ProgramMode.GAME, ProgramState.mode);
        }

        [Fact]
        public void ARockBlasterRoundScoresItsHitsEndsOnACrashAndKeepsTheHighScoreInTheSave()
        {
            GenerateAndLoadCosmos();
            RockBlasterProcessor rockBlaster = new RockBlasterProcessor(input, new Beeper());
            // Below the 110 this round makes, so replacing it is visible.
            GameState.rockBlasterHighScore = 50;
            MiniGameUtil.ResetRockBlaster();

            // Space starts the round.
            Press(rockBlaster.Process, (int)Key.SPACE, ' ');
            Assert.True(RockBlasterGameState.alive);

            // The ship (40, 20) faces up; a rock of one hit above it is worth 10, a rock of five shatters for 100
            RockBlasterGameState.rocks[10] = new Rock(40, 12, 0, 0, 1);
            // The games pace themselves by the clock, so real time is let pass before each shot.
            Thread.Sleep(250);
            Press(rockBlaster.Process, (int)Key.SPACE, ' ');
            // A rock of one hit is worth 10.
            TickUntil(rockBlaster.Process, () => RockBlasterGameState.points == 10);
            Assert.Equal(0, RockBlasterGameState.rocks[10].health);

            RockBlasterGameState.rocks[11] = new Rock(40, 12, 0, 0, 5);
            Thread.Sleep(250);
            Press(rockBlaster.Process, (int)Key.SPACE, ' ');
            // 10 + 100 = 110 once the rock of five shatters.
            TickUntil(rockBlaster.Process, () => RockBlasterGameState.points == 110);
            // The hit rock keeps 4 of its 5, and pieces of 2 appear beside it.
            Assert.Equal(4, RockBlasterGameState.rocks[11].health);
            Assert.Contains(RockBlasterGameState.rocks, rock => rock != null && rock.health == 2);

            // A rock on the ship ends the round; its score beats the high score, which the save keeps
            RockBlasterGameState.rocks[12] = new Rock(RockBlasterGameState.shipX, RockBlasterGameState.shipY, 0, 0, 9);
            // The rock of nine placed on the ship's own position ends the round.
            TickUntil(rockBlaster.Process, () => !RockBlasterGameState.alive);
            Assert.Equal(110, GameState.rockBlasterHighScore);

            // Run on this thread, so the save is written before it is read back.
            WriteUtil.GetNewSaveThread().RunSynchronously();
            Assert.True(ReadUtil.LoadCosmos(GameState.cosmosName));
            Assert.Equal(110, GameState.rockBlasterHighScore);
        }

        [Fact]
        public void ASpacejackHandGoesToTheHighestTotalWithAcesHighAndAFoldWinsNothing()
        {
            Assert.Equal(1, MiniGameUtil.GetCardValue(39)); // ace of spades
            // Card 7 is worth 8.
            Assert.Equal(8, MiniGameUtil.GetCardValue(7));
            Assert.Equal(10, MiniGameUtil.GetCardValue(23)); // jack of diamonds

            GameState.chits = 100;
            ProgramState.keyLock = false;
            SpacejackProcessor spacejack = new SpacejackProcessor(input, new Beeper());
            Action tick = () =>
            {
                SpacejackGameState.halt = false; // the other players' pauses are skipped
                spacejack.Process();
            };
            MiniGameUtil.ResetSpacejack();

            // You: A♠ 8♥ and a drawn 2♦ = 21; left K♣ 8♣ = 18, top J♦ 7♠ = 17, right Q♠ 6♥ = 16: nobody else draws
            Press(tick, 'D', 'd');
            TickUntil(tick, () => SpacejackGameState.mode == SpacejackConstant.DRAW);
            Press(tick, 'H', 'h');
            // Faces are set after the deal and draw. With the ace at 11, 11 + 8 + 2 = 21.
            ShowFaces(new byte[] { 39, 7, 14 }, 38, 33, 23, 45, 50, 5);
            Press(tick, 'B', 'b');
            TickUntil(tick, () => SpacejackGameState.mode == SpacejackConstant.BET);
            // 6 is 2 for each of the three, so none of them drew.
            Assert.Equal(6, SpacejackGameState.playerLeftLastCard + SpacejackGameState.playerTopLastCard + SpacejackGameState.playerRightLastCard);

            Press(tick, 'I', 'i');
            Press(tick, (int)Key.UP_ARROW, '☺');
            Press(tick, 'I', 'i');
            Press(tick, 'O', 'o');
            // These four keys leave a bet of 3.
            Assert.Equal(3, SpacejackGameState.playerBottomBet);
            Press(tick, 'P', 'p');
            // 'p' places the bet: 100 - 3 = 97.
            Assert.Equal(97, GameState.chits);

            // All three bet (at least as much): the fourth bet reveals, and the pot is paid out to you chit by chit
            TickUntil(tick, () => SpacejackGameState.mode == SpacejackConstant.REVEAL);
            TickUntil(tick, () => SpacejackGameState.pot == 0);
            Assert.Equal(SpacejackConstant.BOTTOM_PLAYER, SpacejackGameState.playerWon);
            // Four bets of at least 3 each: 3 + 3 × 3 = 12.
            Assert.True(SpacejackGameState.lastPot >= 12);
            Assert.Equal(97 + SpacejackGameState.lastPot, GameState.chits);

            // The same hands again, folded at the bet: the best of the others wins, your chits stay
            int chits = GameState.chits;
            // After the payout, 'p' ends the hand and 'd' deals again.
            Press(tick, 'P', 'p');
            Assert.Equal(SpacejackConstant.END, SpacejackGameState.mode);
            Press(tick, 'D', 'd');
            TickUntil(tick, () => SpacejackGameState.mode == SpacejackConstant.DRAW);
            ShowFaces(new byte[] { 39, 12 }, 38, 33, 23, 45, 50, 5);
            Press(tick, 'B', 'b');
            TickUntil(tick, () => SpacejackGameState.mode == SpacejackConstant.BET);
            // Backspace folds, which goes straight to the reveal.
            Press(tick, (int)Key.BACKSPACE, '\b');
            Assert.Equal(SpacejackConstant.REVEAL, SpacejackGameState.mode);
            // One tick decides the winner. Left's 18 is the best hand left.
            tick();
            Assert.Equal(SpacejackConstant.LEFT_PLAYER, SpacejackGameState.playerWon);
            Assert.Equal(chits, GameState.chits);
        }

        // Your cards, then the others' two each (left, top, right)
        private static void ShowFaces(byte[] yours, params byte[] others)
        {
            for (int card = 0; card < yours.Length; card++)
            {
                SpacejackGameState.playerBottomHand[card].face = yours[card];
            }
            Card[][] hands = { SpacejackGameState.playerLeftHand, SpacejackGameState.playerTopHand, SpacejackGameState.playerRightHand };
            for (int card = 0; card < others.Length; card++)
            {
                // Pairs in order: others 0 and 1 go to left, 2 and 3 to top, 4 and 5 to right.
                hands[card / 2][card % 2].face = others[card];
            }
        }

        [Fact]
        public void AMazeBaseGameCollectsWhatItWalksOntoOpensADoorWithAKeyAndIsWonAtTheLastGoal()
        {
            Texture[] textures = Resource.wallTextures;
            // 91 blank 32×32 textures replace the loaded ones, so no resources are needed. The
            // finally puts the originals back for other tests.
            Resource.wallTextures = Enumerable.Range(0, 91).Select(i => new Texture(new short[32, 32])).ToArray();
            // A typing flag left by another test would keep the keys from the game.
            ProgramState.typing = false;
            try
            {
                MazeBaseProcessor mazeBase = new MazeBaseProcessor(input, new Beeper());
                MiniGameUtil.ResetMazeBase();
                // 'n' starts a new game on floor 0 with 10 health.
                Press(mazeBase.Process, 'N', 'n');
                Assert.Equal(MazeBaseConstant.STATE_GAME, MazeBaseGameState.state);
                Assert.Equal(10, MazeBaseGameState.health);
                Assert.Equal(0, MazeBaseGameState.level);

                // Ahead of the start (10, 10), facing +z: a point, a key, a locked door (no entity is placed on x = 10)
                short[,] walls = MazeBaseGameState.map.wallTiles;
                // The two tiles ahead are cleared so the walk reaches the door.
                walls[10, 11] = walls[10, 12] = 0;
                walls[10, 13] = MazeBaseConstant.TILE_LOCKED_DOOR;
                walls[11, 12] = MazeBaseConstant.TILE_GOAL;
                MiniGameUtil.AddEntity(MazeBaseConstant.ENT_POINT, 10, 11);
                MiniGameUtil.AddEntity(MazeBaseConstant.ENT_KEY, 10, 12);
                // Must follow the tile edits so the map's geometry matches them.
                MazeBaseGeometryUtil.Calculate(ref MazeBaseGameState.map);

                Press(mazeBase.Process, (int)Key.UP_ARROW, '☺');
                // One step forward: z goes from 10 to 11.
                Assert.Equal(11, GameState.player3dZ);
                // The point is collected over the following ticks, not on the step.
                TickUntil(mazeBase.Process, () => MazeBaseGameState.points == 1);
                Press(mazeBase.Process, 'W', 'w');
                TickUntil(mazeBase.Process, () => MazeBaseGameState.keys == 1);

                // Space on the locked door ahead uses up the one key.
                Press(mazeBase.Process, (int)Key.SPACE, ' ');
                Assert.Equal(MazeBaseConstant.TILE_UNLOCKED_DOOR, walls[10, 13]);
                Assert.Equal(0, MazeBaseGameState.keys);

                // Turned right twice (the view follows), the sword on the goal leads to the next floor
                Press(mazeBase.Process, (int)Key.RIGHT_ARROW, '☺');
                // Each turn is 45 degrees, reached over several ticks.
                TickUntil(mazeBase.Process, () => GameState.camera3dAngleY == 45);
                Press(mazeBase.Process, (int)Key.RIGHT_ARROW, '☺');
                TickUntil(mazeBase.Process, () => GameState.camera3dAngleY == 90);
                // Facing +x now, the sword hits the goal at (11, 12). The next floor puts the
                // player back on x = 10.
                Press(mazeBase.Process, (int)Key.SPACE, ' ');
                Assert.Equal(1, MazeBaseGameState.level);
                Assert.Equal(10, GameState.player3dX);

                // On the fifth floor the goal wins the game; 'b' goes back to the menu
                MazeBaseGameState.level = 4;
                // The floor is zero-based, so 4 is the fifth. The goal is put right ahead at (10,
                // 11).
                MazeBaseGameState.map.wallTiles[10, 11] = MazeBaseConstant.TILE_GOAL;
                mazeBase.Process(); // the space key let go
                Press(mazeBase.Process, (int)Key.SPACE, ' ');
                Assert.Equal(MazeBaseConstant.STATE_WIN, MazeBaseGameState.state);
                // The one point from the first floor is still counted.
                Assert.Equal(1, MazeBaseGameState.points);
                Press(mazeBase.Process, 'B', 'b');
                Assert.Equal(MazeBaseConstant.STATE_MENU, MazeBaseGameState.state);
            }
            finally
            {
                Resource.wallTextures = textures;
            }
        }
    }
}
