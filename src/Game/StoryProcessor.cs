/*
 * Advances the scripted story by stepping GameState.storyPoint from 0 to 6. Each step sends a
 * transmission whose sender is chosen by GameState.doggos. Stages are checked in ascending order
 * within one call, so several can advance together: meeting the stage 1 goal moves the point to 2,
 * and HandleStory2 runs straight away. Each stage waits on a clock time, docking plus view,
 * inventory counts, a particular tile on the current entity, or a supplied flag. Nothing here acts
 * on point 6.
 */
using System;

namespace Game
{
    class StoryProcessor
    {
        // Processes and transmits story events

        public void Process()
        {
            // storyPoint stays at 0 here, so later calls while the clock still reads 10 are held
            // back only by the empty-transmissions check.
            if (GameState.storyPoint == 0 && Story0AComplete())
            {
                DateTime now = DateTime.Today;

                // On one fixed day of the year a different pair of texts is sent; the date comes
                // from the local calendar via DateTime.Today.
                if (now.Month == 4 && now.Day == 1)
                {
                    if (GameState.doggos)
                    {
                        TransmissionUtil.Send(WorldUtil.CASPAR, 0, 1, ProgramState.language.GetText("story0ADoggoLol"));
                    }
                    else
                    {
                        TransmissionUtil.Send(WorldUtil.KIMIKO, 0, 1, ProgramState.language.GetText("story0ACattoLol"));
                    }
                }
                else if (GameState.doggos)
                {
                    TransmissionUtil.Send(WorldUtil.CASPAR, 0, 1, ProgramState.language.GetText("story0ADoggo"));
                }
                else
                {
                    TransmissionUtil.Send(WorldUtil.KIMIKO, 0, 1, ProgramState.language.GetText("story0ACatto"));
                }
            }

            if (GameState.storyPoint == 0 && Story0BComplete())
            {
                TransmissionUtil.Send(GameState.doggos ? WorldUtil.CASPAR : WorldUtil.KIMIKO, 0, 1, ProgramState.language.GetText("story0B"));
                GameState.storyPoint = 1;
            }

            if (GameState.storyPoint == 1 && Story1Complete())
            {
                TransmissionUtil.Send(GameState.doggos ? WorldUtil.CASPAR : WorldUtil.KIMIKO, ProgramState.language.GetText("story1"));
                GameState.storyPoint = 2;
            }

            if (GameState.storyPoint == 2)
            {
                HandleStory2();
            }

            if (GameState.storyPoint == 3 && Story3Complete())
            {
                TransmissionUtil.Send(GameState.doggos ? WorldUtil.CASPAR : WorldUtil.KIMIKO, GameState.inSystem, GameState.inEntity, ProgramState.language.GetText("story3"));
                GameState.storyPoint = 4;
            }

            if (GameState.storyPoint == 4)
            {
                HandleStory4();
            }

            if (GameState.storyPoint == 5 && Story5Complete())
            {
                TransmissionUtil.Send(GameState.doggos ? WorldUtil.CASPAR : WorldUtil.KIMIKO, ProgramState.language.GetText("story5"));
                GameState.storyPoint = 6;
            }
        }

        private bool Story0AComplete()
        {
            return GameState.cosmosClock == 10 && GameState.transmissions.Count == 0;
        }

        private bool Story0BComplete()
        {
            return EntityUtil.CanDockAt(PlayerUtil.GetCurrentEntity()) && GameState.perspective == PlayerUtil.VIEW_PERSPECTIVE;
        }

        private bool Story1Complete()
        {
            // All of these must be held at once: 6 GLASS, 4 CRAYONS, 3 IRD_BAR, 1 STIFF_FIBRES and
            // 1 of tile 128.
            return InventoryUtil.GetAmount(TileType.GLASS) >= 6 && InventoryUtil.GetAmount(TileType.CRAYONS) >= 4 && InventoryUtil.GetAmount(TileType.IRD_BAR) >= 3 && InventoryUtil.GetAmount(TileType.STIFF_FIBRES) >= 1 && InventoryUtil.GetAmount(128) >= 1;
        }

        private void HandleStory2()
        {
            Entity current = PlayerUtil.GetCurrentEntity();

            // Find database interface if present
            if (current != null)
            {
                int x = -1;
                int y = -1;

                // Only entities of type 1, 2, 3, 4 or 12 are scanned. If the entity has another
                // type, or no MINE tile is found, storyPoint stays at 2 and the scan repeats on
                // the next call.
                if (current.type == 1 || current.type == 2 || current.type == 3 || current.type == 4 || current.type == 12)
                {
                    for (int i = 0; i < current.GetWidth(); i++)
                    {
                        for (int j = 0; j < current.GetEditableDepth(); j++)
                        {
                            // With no break, the last match in scan order wins: the highest column
                            // containing a MINE tile, and the highest row within that column.
                            if (current.GetAirRaw(i, j) == TileType.MINE)
                            {
                                x = i;
                                y = j;
                            }
                        }
                    }
                }

                // Database interface was found
                if (x != -1 && y != -1)
                {
                    // The transmission carries the found tile's coordinates together with the
                    // player's current system and entity.
                    TransmissionUtil.Send(GameState.doggos ? WorldUtil.CASPAR : WorldUtil.KIMIKO, GameState.inSystem, GameState.inEntity, x, y, ProgramState.language.GetText("story2"));
                    GameState.storyPoint = 3;
                }
            }
        }

        private bool Story3Complete()
        {
            // Stage 3 ends as soon as suppliedMineFlag is set; stage 5 likewise waits on
            // suppliedRefineryFlag.
            return GameState.suppliedMineFlag;
        }

        private void HandleStory4()
        {
            Entity current = PlayerUtil.GetCurrentEntity();

            // Find database interface if present
            if (current != null)
            {
                int x = -1;
                int y = -1;

                if (current.type == 1 || current.type == 2 || current.type == 3 || current.type == 4 || current.type == 12)
                {
                    for (int i = 0; i < current.GetWidth(); i++)
                    {
                        for (int j = 0; j < current.GetEditableDepth(); j++)
                        {
                            // The break leaves only the row loop, so the column scan goes on. The
                            // highest column with a REFINERY wins, at the lowest row in that
                            // column.
                            if (current.GetAirRaw(i, j) == TileType.REFINERY)
                            {
                                x = i;
                                y = j;
                                break;
                            }
                        }
                    }
                }

                // Database interface was found
                if (x != -1 && y != -1)
                {
                    TransmissionUtil.Send(GameState.doggos ? WorldUtil.CASPAR : WorldUtil.KIMIKO, GameState.inSystem, GameState.inEntity, x, y, ProgramState.language.GetText("story4"));
                    GameState.storyPoint = 5;
                }
            }
        }

        private bool Story5Complete()
        {
            return GameState.suppliedRefineryFlag;
        }
    }
}
