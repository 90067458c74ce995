/*
 * Runs one step of the maze minigame each time Process is called, choosing between the menu, play
 * and end screens by MazeBaseGameState.state. During play it reads walking, turning and sword
 * input only once the camera has finished sliding and turning onto the player's tile and facing.
 * It then advances a set of independent millisecond timers that ease the camera, move and fire
 * enemies, animate the sprite and count down the sword and vignette effects. Game data lives in
 * shared static state that the renderer reads back, so the fields here are only edge flags and
 * timer stamps.
 */
using System;

namespace Game.MazeBase
{
    /// <summary>
    /// A minigame in which the player climbs a tower of maze-like flats, in order
    /// to rescue captive aliens and avoid capture themselves.
    /// </summary>
    internal class MazeBaseProcessor
    {
        /// <summary>
        /// Flag determining whether the player has started moving. It is set when the
        /// player presses a key to move, so movement input is not handled again until
        /// the camera has caught up with the player.
        /// </summary>
        private bool playerMoving;

        /// <summary>
        /// Means to prevent repeat attacks by the player when the SPACE key is held. 
        /// </summary>
        private bool keyLock;

        /// <summary>
        /// The last X position of the player, used to determine when they have moved
        /// so that the floor the player is on can be checked. 
        /// </summary>
        private int lastPlayerX;
        
        /// <summary>
        /// The last Z position of the player, used to determine when they have moved
        /// so that the floor the player is on can be checked. 
        /// </summary>
        private int lastPlayerZ;

        /// <summary>
        /// The last time the player sprite fidgeted.
        /// </summary>
        private long lastFidgetTime;

        /// <summary>
        /// The last time the player moved.
        /// </summary>
        private long lastMoveTime;

        /// <summary>
        /// The last time the player turned.
        /// </summary>
        private long lastTurnTime;

        /// <summary>
        /// The last time that a baddy attacked the player.
        /// </summary>
        private long lastBaddyAttackTime;

        /// <summary>
        /// The last time the sword and vignette animations were updated.
        /// </summary>
        private long lastPlayerAttackTime;

        /// <summary>
        /// The last time the entity planned their next move.
        /// </summary>
        private long lastEntityThinkTime;

        /// <summary>
        /// The last time that the entity moved.
        /// </summary>
        private long lastEntityMoveTime;

        /// <summary>
        /// A random number generator.
        /// </summary>
        private readonly Random random;
        
        /// <summary>
        /// Object responsible for beeper notifications.
        /// </summary>
        private Beeper beeper;

        /// <summary>
        /// Object responsible for keyboard input.
        /// </summary>
        private Input input;
        
        /// <summary>
        /// Create a new maze base processor instance.
        /// </summary>
        public MazeBaseProcessor(Input input, Beeper beeper)
        {
            this.input = input;
            this.beeper = beeper;
            // One Random is kept for the instance; ProcessAvatarTimer draws from it to decide
            // fidgets.
            random = new Random();
        }

        /// <summary>
        /// Handle processing of the game.
        /// </summary>
        public void Process()
        {
            // The time is read once per call and handed to every timer in ProcessTimers, so they
            // all compare against the same instant within one frame.
            long currentTime = ProgramUtil.GetMillis();

            // While ProgramState.typing is set nothing advances, neither input nor timers; their
            // last-run stamps stay put, so each timer runs at once on the first call after typing
            // ends.
            if (ProgramState.typing)
            {
                return;
            }
            
            // States 0 to 3 are the menu, play, victory and defeat screens; any other value makes
            // this call do nothing.
            switch (MazeBaseGameState.state)
            {
                // Menu screen.
                case 0:
                {
                    ProcessMenu();
                    
                    break;
                }

                // Gameplay screen.
                case 1:
                {
                    ProcessGame(currentTime);
                    
                    break;
                }

                // Victory and defeat screens.
                case 2:
                // Victory and defeat share the same handling, so both return to the menu on B.
                case 3:
                {
                    ProcessEnd();
                    
                    break;
                }
            }
        }

        /// <summary>
        /// Process game state on the menu screen.
        /// </summary>
        private void ProcessMenu()
        {
            // Pressing N starts a fresh run: level, points and health are reset before the first
            // floor is generated, and the camera is updated after CreateNewMap so it matches the
            // new map. The state itself is not set here.
            if (input.nKey)
            {
                MazeBaseGameState.level = 0;
                MazeBaseGameState.points = 0;
                MazeBaseGameState.health = 10;
                
                MazeBaseGenerationUtil.CreateNewMap();
                
                InteriorUtil.UpdateCamera();
            }
        }

        /// <summary>
        /// Process game state whilst the game is being played.
        /// </summary>
        private void ProcessGame(long currentTime)
        {
            // Input is read before the timers, so a sword press sets attacking and swordPosition,
            // and ProcessUiTimer may clear attacking again in this same call if at least 5 ms have
            // passed since its last run.
            ProcessMovement();
            ProcessTimers(currentTime);
        }
        
        /// <summary>
        /// Process game state whilst on the win or lose screens.
        /// </summary>
        private void ProcessEnd()
        {
            // This only leaves the end screen; level, points and health keep their values until N
            // is pressed on the menu.
            if (input.bKey)
            {
                MazeBaseGameState.state = 0;
            }
        }

        /// <summary>
        /// Process the movement of the player sprite in the maze.
        /// </summary>
        private void ProcessMovement()
        {
            // Controls are ignored while the camera is still easing towards the player's tile (8
            // camera units per tile) or turning to direction × 45 degrees. For example after
            // stepping from tile X 3 to 4 the camera X climbs from 24 to 32 at most one unit per
            // 50 ms in ProcessMovementTimer, so input is held for at least about 400 ms; a 45
            // degree turn takes nine 5 degree steps of at least 2 ms each. This gate is what
            // limits walking and turning to one step per settled camera.
            if (!MathsUtil.IsSimilar(GameState.camera3dX, 8 * GameState.player3dX) || !MathsUtil.IsSimilar(GameState.camera3dZ, 8 * GameState.player3dZ) ||
                GameState.camera3dAngleY != MathsUtil.WrapValue(GameState.player3dDirection * 45))
            {
                return;
            }

            // Clearing the flag right before the controls are read re-enables the walking keys now
            // that the camera has arrived.
            playerMoving = false;
            
            ProcessMovementControls();
        }

        /// <summary>
        /// Listen for input from the player.
        /// </summary>
        private void ProcessMovementControls()
        {
            if (!playerMoving)
            {
                // The tile underfoot is examined only when the position differs from the one seen
                // at the last settled moment, so pick-ups trigger once on arrival rather than
                // every frame. Both stamps start at 0, so a player starting on tile (0, 0) is not
                // checked there until they move.
                if (lastPlayerX != GameState.player3dX || lastPlayerZ != GameState.player3dZ)
                {
                    CheckFeet();

                    lastPlayerX = GameState.player3dX;
                    lastPlayerZ = GameState.player3dZ;
                }

                // Only one walking key is honoured per step, in the priority forward, back, strafe
                // left, strafe right. Directions count 0 to 7 in eighths of a turn, so adding 4
                // walks backwards, 6 steps left and 2 steps right, each sum passed through
                // MathsUtil.WrapDirection; for example facing 6, backing off asks for 6 + 4 = 10
                // before wrapping.
                if (input.upKey || input.wKey)
                {
                    AttemptToMoveInDirection(GameState.player3dDirection);
                }
                else if (input.downKey || input.sKey)
                {
                    AttemptToMoveInDirection(MathsUtil.WrapDirection(GameState.player3dDirection + 4));
                }
                else if (input.aKey)
                {
                    AttemptToMoveInDirection(MathsUtil.WrapDirection(GameState.player3dDirection + 6));

                    // Strafing sets the same sprite frame as the matching turn key, with the
                    // GameState.doggos frames taking the place of the default ones.
                    MazeBaseGameState.playerFrame = (byte) (GameState.doggos ? 28 : 1);
                }
                else if (input.dKey)
                {
                    AttemptToMoveInDirection(MathsUtil.WrapDirection(GameState.player3dDirection + 2));

                    MazeBaseGameState.playerFrame = (byte) (GameState.doggos ? 27 : 0);
                }
            }

            // Turning is not blocked by a step taken in the same call, so direction and position
            // can change together; the camera must then catch up on both before controls are read
            // again. The direction wraps by hand, 0 going to 7 and 7 to 0.
            if (input.leftKey)
            {
                if (GameState.player3dDirection > 0)
                {
                    GameState.player3dDirection--;
                }
                else
                {
                    GameState.player3dDirection = 7;
                }

                MazeBaseGameState.playerFrame = (byte) (GameState.doggos ? 28 : 1);
            }
            
            if (input.rightKey)
            {
                if (GameState.player3dDirection < 7)
                {
                    GameState.player3dDirection++;
                }
                else
                {
                    GameState.player3dDirection = 0;
                }
                
                MazeBaseGameState.playerFrame = (byte) (GameState.doggos ? 27 : 0);
            }

            // keyLock holds the SPACE state from the previous settled call, so a swing fires only
            // on the press edge; holding the key does not repeat attacks until it is released and
            // pressed again.
            if (!keyLock && input.spaceKey)
            {
                beeper.BeepMessage();
                
                // A swordPosition of 20 is how far the renderer raises the blade; ProcessUiTimer
                // lowers it by one every 5 ms, so a swing lasts about 100 ms.
                MazeBaseGameState.attacking = true;
                MazeBaseGameState.swordPosition = 20;
                
                // Check for walls.
                switch (GameState.player3dDirection)
                {
                    // A swing strikes the wall tile directly ahead, the entities on the player's
                    // own tile and those on the tile ahead. Only the four straight facings do
                    // this; facing a diagonal (odd direction) the swing beeps and animates but
                    // hits nothing.
                    case 0:
                    {
                        HitTileAt(GameState.player3dX, GameState.player3dZ + 1);
                        HitEntityAt(GameState.player3dX, GameState.player3dZ);
                        HitEntityAt(GameState.player3dX, GameState.player3dZ + 1);
                        
                        break;
                    }
                    
                    case 2:
                    {
                        HitTileAt(GameState.player3dX + 1, GameState.player3dZ);
                        HitEntityAt(GameState.player3dX, GameState.player3dZ);
                        HitEntityAt(GameState.player3dX + 1, GameState.player3dZ);
                        
                        break;
                    }
                    
                    case 4:
                    {
                        HitTileAt(GameState.player3dX, GameState.player3dZ - 1);
                        HitEntityAt(GameState.player3dX, GameState.player3dZ);
                        HitEntityAt(GameState.player3dX, GameState.player3dZ - 1);
                        
                        break;
                    }
                    
                    case 6:
                    {
                        HitTileAt(GameState.player3dX - 1, GameState.player3dZ);
                        HitEntityAt(GameState.player3dX, GameState.player3dZ);
                        HitEntityAt(GameState.player3dX - 1, GameState.player3dZ);
                        
                        break;
                    }
                }
            }

            // Stored every settled call so that releasing SPACE unlocks the next swing; since this
            // method runs only once the camera has settled, a release during camera motion is not
            // seen until then.
            keyLock = input.spaceKey;
        }

        /// <summary>
        /// Check to see if the player is standing on any entities.
        /// </summary>
        private void CheckFeet()
        {
            // Scans the entity slots up to GameState.entityCount3d, skipping slots already
            // emptied, and applies every entity that shares the player's tile; RemoveEntity nulls
            // the slot in place, so removing during the loop does not shift later entries.
            for (int a = 0; a < GameState.entityCount3d; a++)
            {
                Entity3D entity = MazeBaseGameState.map.entities[a];

                if (entity == null)
                {
                    continue;
                }
                
                if (entity.tileX != GameState.player3dX || entity.tileZ != GameState.player3dZ)
                {
                    continue;
                }

                // Type 0 adds a point, type 2 adds a key and type 3 restores health; any other
                // type, including the enemy type 1, is left alone by stepping on it.
                switch (entity.type)
                {
                    case 0:
                    {
                        beeper.BeepAcknowledge();
                        
                        MazeBaseGameState.points++;
                        
                        Vignette(10);
                        RemoveEntity(a);

                        break;
                    }
                    
                    case 2:
                    {
                        beeper.BeepAcknowledge();
                        
                        MazeBaseGameState.keys++;
                        
                        Vignette(10);
                        RemoveEntity(a);

                        break;
                    }
                    
                    case 3:
                    {
                        // Healing is taken only below the cap, so at full health the item stays on
                        // the floor for later. It adds 3 and clamps, e.g. 9 + 3 = 12 becomes 10.
                        if (MazeBaseGameState.health < 10)
                        {
                            beeper.BeepAcknowledge();
                            
                            MazeBaseGameState.health += 3;

                            if (MazeBaseGameState.health > 10)
                            {
                                MazeBaseGameState.health = 10;
                            }
                            
                            Vignette(10);
                            RemoveEntity(a);
                        }

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Actions for the player hitting a tile with their sword.
        /// </summary>
        private void HitTileAt(int x, int z)
        {
            // x and z must lie inside wallTiles, since indexing the array out of range throws.
            var tile = MazeBaseGameState.map.wallTiles[x, z];
            
            switch (tile)
            {
                // Striking tile code 16 ends the floor through NextLevel, which either builds the
                // next map or shows the victory screen.
                case 16:
                {
                    NextLevel();
                    
                    break;
                }
                
                case 17:
                {
                    // Tile 17 needs a key, or none in GameState.unlimitedMode: one key is spent,
                    // the tile is changed through InteriorUtil.ChangeTile with the values 18 and
                    // 53, and its square on the map texture is cleared.
                    if (MazeBaseGameState.keys > 0 || GameState.unlimitedMode)
                    {
                        MazeBaseGameState.keys--;
                        
                        InteriorUtil.ChangeTile(MazeBaseGameState.map, x, z, 18, 53);
                        ClearMapTile(x, z);
                    }
                    else
                    {
                        // Without a key an error beep sounds and the localised "mazeBaseKey" text
                        // is shown; the tile stays as it was.
                        beeper.BeepError();
                        ProgramUtil.Message(ProgramState.language.GetText("mazeBaseKey"));
                    }

                    break;
                }
            }
        }
        
        /// <summary>
        /// Actions for the player hitting an entity with their sword.
        /// </summary>
        private void HitEntityAt(int x, int z)
        {
            // Unlike CheckFeet, a sword hit also clears the struck square on the map texture and
            // removes type 1 entities, the type CheckFeet ignores. Every slot is checked, so all
            // matching entities on the tile are affected by one swing.
            for (int a = 0; a < GameState.entityCount3d; a++)
            {
                Entity3D entity = MazeBaseGameState.map.entities[a];

                if (entity == null)
                {
                    continue;
                }
                
                if (entity.tileX != x || entity.tileZ != z)
                {
                    continue;
                }

                switch (entity.type)
                {
                    case 0:
                    {
                        beeper.BeepAcknowledge();
                        
                        MazeBaseGameState.points++;
                        
                        Vignette(10);
                        
                        RemoveEntity(a);
                        ClearMapTile(x, z);
                            
                        break;
                    }
                    
                    case 2:
                    {
                        beeper.BeepAcknowledge();
                        
                        MazeBaseGameState.keys++;
                        
                        Vignette(10);
                        
                        RemoveEntity(a);
                        ClearMapTile(x, z);
                            
                        break;
                    }
                    
                    // Type 1 is the enemy that the timers below move and use to damage the player;
                    // one hit removes it with no beep, point or vignette.
                    case 1:
                    {
                        RemoveEntity(a);
                        ClearMapTile(x, z);
                        
                        break;
                    }

                    case 3:
                    {
                        if (MazeBaseGameState.health < 10)
                        {
                            beeper.BeepAcknowledge();
                            
                            MazeBaseGameState.health += 3;

                            if (MazeBaseGameState.health > 10)
                            {
                                MazeBaseGameState.health = 10;
                            }
                                
                            Vignette(10);
                            
                            RemoveEntity(a);
                            ClearMapTile(x, z);
                        }

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Mark the given tile as clear on the map texture.
        /// </summary>
        private void ClearMapTile(int x, int z)
        {
            // The map texture's pixels mirror the maze: tile x maps to column 25 − x and tile z to
            // row z + 6, so tile (3, 2) writes pixel [22, 8]. Tiles that fall outside the bitmap
            // are dropped by the empty catch instead of failing the frame.
            try
            {
                Resource.wallTextures[51].bitmap[25 - x, z + 6] = 15;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Attempt to move the player sprite in a particular direction.
        /// </summary>
        private void AttemptToMoveInDirection(byte direction)
        {
            // Marks that a step was requested; ProcessMovement clears the flag again once the
            // camera has caught up.
            playerMoving = true;
            
            // The old square is cleared before moving and the current square is marked afterwards,
            // so a blocked move simply re-marks the same square.
            ClearMapTile(GameState.player3dX, GameState.player3dZ);
            
            // Even directions are straight steps needing only the target tile passable; 0, 2, 4
            // and 6 are +Z, +X, −Z and −X. Odd directions are diagonal: both side tiles must be
            // passable or report true from InteriorUtil.TileIsDiagonal, and the corner tile itself
            // must be passable, so the player cannot squeeze between two walls touching at a
            // corner.
            switch (direction)
            {
                case 0:
                {
                    if (MiniGameUtil.TileIsPassable(GameState.player3dX, GameState.player3dZ + 1))
                    {
                        GameState.player3dZ++;
                    }

                    break;
                }

                // Direction 1 moves +X and +Z together, e.g. from (4, 4) to (5, 5) only when (4,
                // 5) and (5, 4) allow it and (5, 5) is passable.
                case 1:
                {
                    if (MiniGameUtil.TileIsPassable(GameState.player3dX, GameState.player3dZ + 1) || InteriorUtil.TileIsDiagonal(GameState.player3dX, GameState.player3dZ + 1))
                    {
                        if (MiniGameUtil.TileIsPassable(GameState.player3dX + 1, GameState.player3dZ) || InteriorUtil.TileIsDiagonal(GameState.player3dX + 1, GameState.player3dZ))
                        {
                            if (MiniGameUtil.TileIsPassable(GameState.player3dX + 1, GameState.player3dZ + 1))
                            {
                                GameState.player3dX++;
                                GameState.player3dZ++;
                            }
                        }
                    }
                    
                    break;
                }

                case 2:
                {
                    if (MiniGameUtil.TileIsPassable(GameState.player3dX + 1, GameState.player3dZ))
                    {
                        GameState.player3dX++;
                    }

                    break;
                }

                case 3:
                {
                    if (MiniGameUtil.TileIsPassable(GameState.player3dX, GameState.player3dZ - 1) || InteriorUtil.TileIsDiagonal(GameState.player3dX, GameState.player3dZ - 1))
                    {
                        if (MiniGameUtil.TileIsPassable(GameState.player3dX + 1, GameState.player3dZ) || InteriorUtil.TileIsDiagonal(GameState.player3dX + 1, GameState.player3dZ))
                        {
                            if (MiniGameUtil.TileIsPassable(GameState.player3dX + 1, GameState.player3dZ - 1))
                            {
                                GameState.player3dX++;
                                GameState.player3dZ--;
                            }
                        }
                    }

                    break;
                }

                case 4:
                {
                    if (MiniGameUtil.TileIsPassable(GameState.player3dX, GameState.player3dZ - 1))
                    {
                        GameState.player3dZ--;
                    }
                    
                    break;
                }

                case 5:
                {
                    if (MiniGameUtil.TileIsPassable(GameState.player3dX, GameState.player3dZ - 1) || InteriorUtil.TileIsDiagonal(GameState.player3dX, GameState.player3dZ - 1))
                    {
                        if (MiniGameUtil.TileIsPassable(GameState.player3dX - 1, GameState.player3dZ) || InteriorUtil.TileIsDiagonal(GameState.player3dX - 1, GameState.player3dZ))
                        {
                            if (MiniGameUtil.TileIsPassable(GameState.player3dX - 1, GameState.player3dZ - 1))
                            {
                                GameState.player3dX--;
                                GameState.player3dZ--;
                            }
                        }
                    }

                    break;
                }

                case 6:
                {
                    if (MiniGameUtil.TileIsPassable(GameState.player3dX - 1, GameState.player3dZ))
                    {
                        GameState.player3dX--;
                    }

                    break;
                }

                case 7:
                {
                    if (MiniGameUtil.TileIsPassable(GameState.player3dX, GameState.player3dZ + 1) || InteriorUtil.TileIsDiagonal(GameState.player3dX, GameState.player3dZ + 1))
                    {
                        if (MiniGameUtil.TileIsPassable(GameState.player3dX - 1, GameState.player3dZ) || InteriorUtil.TileIsDiagonal(GameState.player3dX - 1, GameState.player3dZ))
                        {
                            if (MiniGameUtil.TileIsPassable(GameState.player3dX - 1, GameState.player3dZ + 1))
                            {
                                GameState.player3dX--;
                                GameState.player3dZ++;
                            }
                        }
                    }
                    
                    break;
                }
            }
             
            // Mark the player's position on the map texture.
            try
            {
                // Value 6 marks the player's square on the same bitmap that ClearMapTile writes 15
                // into, using the same column 25 − x, row z + 6 mapping.
                Resource.wallTextures[51].bitmap[25 - GameState.player3dX, GameState.player3dZ + 6] = 6;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Process timers relevant to the game state on the play screen.
        /// </summary>
        private void ProcessTimers(long currentTime)
        {
            // Each timer keeps its own interval and last-run stamp, so they fire independently of
            // one another; within one call the camera is eased and turned before the enemies
            // think, move and attack.
            ProcessMovementTimer(currentTime);
            ProcessTurnTimer(currentTime);
            ProcessEntityThinkingTimer(currentTime);
            ProcessEntityMovementTimer(currentTime);
            ProcessEntityAttackingTimer(currentTime);
            ProcessAvatarTimer(currentTime);
            ProcessUiTimer(currentTime);
        }

        /// <summary>
        /// Process movement relating to the player in the maze.
        /// </summary>
        private void ProcessMovementTimer(long currentTime)
        {
            // At most every 50 ms the camera moves one unit on X and on Z towards eight times the
            // player's tile, so both axes converge together and a diagonal step moves on both at
            // once.
            if (currentTime < lastMoveTime + 50)
            {
                return;
            }

            if (GameState.camera3dX < 8 * GameState.player3dX)
            {
                GameState.camera3dX += 1;
            }

            if (GameState.camera3dX > 8 * GameState.player3dX)
            {
                GameState.camera3dX -= 1;
            }

            if (GameState.camera3dZ < 8 * GameState.player3dZ)
            {
                GameState.camera3dZ += 1;
            }

            if (GameState.camera3dZ > 8 * GameState.player3dZ)
            {
                GameState.camera3dZ -= 1;
            }
            
            // The stamp is set to the current time instead of being advanced by 50, so a late call
            // does not cause a burst of catch-up steps.
            lastMoveTime = currentTime;
        }

        /// <summary>
        /// Process the turning of the player in the maze.
        /// </summary>
        private void ProcessTurnTimer(long currentTime)
        {
            // At most every 2 ms the camera yaw moves 5 degrees towards direction × 45. Because 5
            // divides 45, an angle starting on a multiple of 5 lands exactly on the target, which
            // the exact comparison in ProcessMovement needs.
            if (currentTime < lastTurnTime + 2)
            {
                return;
            }

            var wrapped = MathsUtil.WrapValue(GameState.camera3dAngleY);

            switch (GameState.player3dDirection)
            {
                // Facing 0 is approached from either side of the wrap: angles from 315 upward are
                // pushed up, angles from 45 down to just above 0 are pushed down, and 0 itself is
                // left alone; the result is passed through MathsUtil.WrapValue again on the next
                // call.
                case 0:
                {
                    if (wrapped >= 315 && wrapped < 362)
                    {
                        wrapped += 5;
                    }
                    else if (wrapped <= 45 && wrapped > 0)
                    {
                        wrapped -= 5;
                    }

                    break;
                }

                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                {
                    // For facings 1 to 6 the target is between 45 and 270, e.g. facing 2 from 80
                    // degrees goes 85, then 90 and stops.
                    if (wrapped < GameState.player3dDirection * 45)
                    {
                        wrapped += 5;
                    }
                    else if (wrapped > GameState.player3dDirection * 45)
                    {
                        wrapped -= 5;
                    }

                    break;
                }

                // Facing 7 targets 315: angles above 315 or at 0 and below step down, smaller ones
                // step up, so from 0 the camera turns the short 45 degrees through the wrap rather
                // than sweeping up through 180.
                case 7:
                {
                    if (wrapped > 315 || wrapped <= 0)
                    {
                        wrapped -= 5;
                    }
                    else if (wrapped < 315)
                    {
                        wrapped += 5;
                    }
                        
                    break;
                }
            }

            GameState.camera3dAngleY = wrapped;
            lastTurnTime = currentTime;
        }

        /// <summary>
        /// Plan the next move of entities in the maze.
        /// </summary>
        private void ProcessEntityThinkingTimer(long currentTime)
        {
            // Enemy decisions happen every 2 s. An enemy acts only when the player is exactly two
            // tiles away along its row or column, stepping one tile towards them; at most one of
            // the four tests can hold. For example an enemy at tile X 6 with the player at X 4 on
            // the same Z gives 6 − 2 == 4, so it tries direction 6 (−X).
            if (currentTime < lastEntityThinkTime + 2000)
            {
                return;
            }
            
            // Check for enemy movements.
            for (int a = 0; a < GameState.entityCount3d; a++)
            {
                Entity3D entity = MazeBaseGameState.map.entities[a];

                if (entity == null)
                {
                    continue;
                }
                
                if (entity.type != 1)
                {
                    continue;
                }

                // Enemies still sliding between tiles are skipped, so a new step is never
                // requested mid-slide.
                if (!MathsUtil.IsSimilar(entity.realX, 8 * entity.tileX) || !MathsUtil.IsSimilar(entity.realZ, 8 * entity.tileZ))
                {
                    continue;
                }
                
                // Set behaviour depending on location relative to the player.
                if (entity.tileX - 2 == GameState.player3dX && entity.tileZ == GameState.player3dZ)
                {
                    MiniGameUtil.AttemptToMoveEntityInDirection(entity, 6);
                }

                if (entity.tileX + 2 == GameState.player3dX && entity.tileZ == GameState.player3dZ)
                {
                    MiniGameUtil.AttemptToMoveEntityInDirection(entity, 2);
                }

                if (entity.tileX == GameState.player3dX && entity.tileZ - 2 == GameState.player3dZ)
                {
                    MiniGameUtil.AttemptToMoveEntityInDirection(entity, 4);
                }

                if (entity.tileX == GameState.player3dX && entity.tileZ + 2 == GameState.player3dZ)
                {
                    MiniGameUtil.AttemptToMoveEntityInDirection(entity, 0);
                }
            }

            lastEntityThinkTime = currentTime;
        }

        /// <summary>
        /// Move entities around in the maze.
        /// </summary>
        private void ProcessEntityMovementTimer(long currentTime)
        {
            // Every 100 ms each enemy's drawn position moves one unit per axis towards 8 × its
            // tile, so a one-tile step takes about 800 ms; MiniGameUtil.UpdateEntity is called
            // after each pass, even when the enemy is already in place.
            if (currentTime < lastEntityMoveTime + 100)
            {
                return;
            }
            
            for (int a = 0; a < GameState.entityCount3d; a++)
            {
                Entity3D entity = MazeBaseGameState.map.entities[a];

                if (entity == null)
                {
                    continue;
                }
                
                if (entity.type != 1)
                {
                    continue;
                }
                    
                if (entity.realX < 8 * entity.tileX)
                {
                    entity.realX += 1;
                }
                    
                if (entity.realX > 8 * entity.tileX)
                {
                    entity.realX -= 1;
                }
                    
                if (entity.realZ < 8 * entity.tileZ)
                {
                    entity.realZ += 1;
                }
                    
                if (entity.realZ > 8 * entity.tileZ)
                {
                    entity.realZ -= 1;
                }

                MiniGameUtil.UpdateEntity(entity);
            }

            lastEntityMoveTime = currentTime;
        }

        /// <summary>
        /// Have entities attack the player in the maze.
        /// </summary>
        private void ProcessEntityAttackingTimer(long currentTime)
        {
            // Once a second the first enemy found on the player's tile or one of its four straight
            // neighbours takes one point of health and the scan stops, so crowding does not
            // multiply damage; diagonal neighbours are out of reach. The stamp is reset whether or
            // not anyone attacked.
            if (currentTime < lastBaddyAttackTime + 1000)
            {
                return;
            }

            // Unlike the other loops, this one walks the whole entities array rather than stopping
            // at GameState.entityCount3d.
            foreach (Entity3D entity in MazeBaseGameState.map.entities)
            {
                if (entity == null)
                {
                    continue;
                }
                
                if (entity.type != 1)
                {
                    continue;
                }

                if (!(entity.tileX == GameState.player3dX && entity.tileZ == GameState.player3dZ ||
                      entity.tileX == GameState.player3dX - 1 && entity.tileZ == GameState.player3dZ ||
                      entity.tileX == GameState.player3dX + 1 && entity.tileZ == GameState.player3dZ ||
                      entity.tileX == GameState.player3dX && entity.tileZ == GameState.player3dZ - 1 ||
                      entity.tileX == GameState.player3dX && entity.tileZ == GameState.player3dZ + 1))
                {
                    continue;
                }
                
                TakeHealth();
                    
                break;
            }

            lastBaddyAttackTime = currentTime;
        }
        
        /// <summary>
        /// Process the fidget timer, to control the animation frames of the player sprite. 
        /// </summary>
        private void ProcessAvatarTimer(long currentTime)
        {
            // Twice a second there is a one-in-ten chance to fidget: frames 1 and 2 swap, as do 0
            // and 3 (28 with 29 and 27 with 30 for GameState.doggos). Any other frame, such as the
            // hurt frame TakeHealth sets, falls back to 1 or 28.
            if (currentTime < lastFidgetTime + 500)
            {
                return;
            }

            if (random.Next(10) == 0)
            {
                if (MazeBaseGameState.playerFrame == (GameState.doggos ? 28 : 1))
                {
                    MazeBaseGameState.playerFrame = (byte) (GameState.doggos ? 29 : 2);
                }
                else if (MazeBaseGameState.playerFrame == (GameState.doggos ? 27 : 0))
                {
                    MazeBaseGameState.playerFrame = (byte) (GameState.doggos ? 30 : 3);
                }
                else if (MazeBaseGameState.playerFrame == (GameState.doggos ? 29 : 2))
                {
                    MazeBaseGameState.playerFrame = (byte) (GameState.doggos ? 28 : 1);
                }
                else if (MazeBaseGameState.playerFrame == (GameState.doggos ? 30 : 3))
                {
                    MazeBaseGameState.playerFrame = (byte) (GameState.doggos ? 27 : 0);
                }
                else
                {
                    MazeBaseGameState.playerFrame = (byte) (GameState.doggos ? 28 : 1);
                }
            }

            lastFidgetTime = currentTime;
        }

        /// <summary>
        /// Process the timer for the player's interface.
        /// </summary>
        private void ProcessUiTimer(long currentTime)
        {
            // Every 5 ms both counters drop by one and stop at zero: the sword from 20 takes about
            // 100 ms, the vignette from 25 about 125 ms. attacking is cleared on each tick, so it
            // stays set at most until the next tick.
            if (currentTime < lastPlayerAttackTime + 5)
            {
                return;
            }

            if (MazeBaseGameState.swordPosition > 0)
            {
                MazeBaseGameState.swordPosition--;    
            }

            if (MazeBaseGameState.vignetteTicks > 0)
            {
                MazeBaseGameState.vignetteTicks--;
            }

            MazeBaseGameState.attacking = false;

            lastPlayerAttackTime = currentTime;
        }

        /// <summary>
        /// Remove an entity from the maze, inc. its assets.
        /// </summary>
        private static void RemoveEntity(int index)
        {
            // The slot must hold an entity, since its node is read first; callers check for null.
            // The entity's node is emptied, then only the first face whose nodeIndexA refers to
            // that node, and finally the slot itself, leaving a null gap that the loops in this
            // class skip.
            Entity3D entity = MazeBaseGameState.map.entities[index];

            MazeBaseGameState.map.nodes[entity.node] = null;
            
            for (int a = 0; a < MazeBaseGameState.map.lastFace; a++)
            {
                Face3D face = MazeBaseGameState.map.faces[a];

                if (face == null)
                {
                    continue;
                }
                
                if (face.nodeIndexA == entity.node)
                {
                    MazeBaseGameState.map.faces[a] = null;
                    
                    break;
                }
            }

            MazeBaseGameState.map.entities[index] = null;
        }

        /// <summary>
        /// Damage the player's health when they are attacked by an enemy.
        /// </summary>
        private void TakeHealth()
        {
            // Health never goes below zero. Reaching zero switches straight to the defeat screen
            // (state 3) with Beep(220, 50) in place of the hurt frame, error beep and vignette
            // colour 4.
            if (MazeBaseGameState.health > 0)
            {
                MazeBaseGameState.health--;
            }

            if (MazeBaseGameState.health > 0)
            {
                MazeBaseGameState.playerFrame = (byte) (GameState.doggos ? 31 : 26);
                beeper.BeepError();
                Vignette(4);
            }
            else
            {
                beeper.Beep(220, 50); 
                MazeBaseGameState.state = 3;
            }
        }

        /// <summary>
        /// Proceed to the next floor of the maze.
        /// </summary>
        private void NextLevel()
        {
            // Levels run 0 to 4, five floors; striking the exit on level 4 shows the victory
            // screen (state 2) instead of generating another map. Points and health are not
            // touched here.
            if (MazeBaseGameState.level < 4)
            {
                MazeBaseGameState.level++;
                
                MazeBaseGenerationUtil.CreateNewMap();
            }
            else
            {
                MazeBaseGameState.state = 2;
            }
        }

        /// <summary>
        /// Throw a vignette over the screen.
        /// </summary>
        private void Vignette(short vignetteColour)
        {
            // The colour is kept for the renderer, and 25 ticks of ProcessUiTimer at 5 ms each
            // keep it visible for about 125 ms; a new call simply restarts the count.
            MazeBaseGameState.vignetteColour = vignetteColour;
            MazeBaseGameState.vignetteTicks = 25;
        }
    }
}
