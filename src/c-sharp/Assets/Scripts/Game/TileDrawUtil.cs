/*
 * Draws individual map tiles as coloured characters on the Graphics2D screen buffer, choosing for
 * each tile type between table lookups, position- and animation-dependent special drawing, and
 * box-drawing connectors picked from neighbouring tiles. DrawAirOnGround and its scaled twin are
 * the per-cell entry points: they draw the ground layer first and then overlay the air layer, so
 * air output lands on top of ground output at the same cell. Animation comes from shared global
 * state: ProgramState.flash toggles between two glyphs or colours, GameState.tileFrame picks one
 * of three frames, and one shared Random adds flicker that changes on every redraw. DrawBlueprint
 * and DrawTilePreview reuse the same routines to render a pair of tile arrays or a single tile,
 * always unlit. Several special tiles write up to two cells away from their own position,
 * overwriting whatever was drawn there before.
 */
using System;

namespace Game {
    
    // These methods are given a reference to the screen and a tile type.
    // They're responsible for modifying the screen so that the given tile
    // appears at the given position, either alone or with a background.
    internal class TileDrawUtil {
        
        /// <summary>
        /// Single Random shared by every drawing call; the flickering tiles draw from it on each
        /// redraw, so their colours change from one redraw to the next rather than staying fixed
        /// per tile.
        /// </summary>
        private static readonly Random random;
        
        /// <summary>
        /// Static constructor: creates the shared Random once, before any drawing method of the
        /// class runs.
        /// </summary>
        static TileDrawUtil() {
            random = new Random();
        }
        
        /// <summary>
        /// Draws one map cell: ground first, then air on top. The screen position is the origin
        /// plus the tile offset (drawX 10 and x 3 put the cell in column 13), while x and z are
        /// also handed on for position-based patterns and actualTileX is used for neighbour and
        /// wave-map lookups. groundColour feeds the soil and special backgrounds and lit brightens
        /// colours.
        /// </summary>
        public static void DrawAirOnGround(Entity entity, byte airTile,byte groundTile,int drawX,int drawY,int x,int z,int actualTileX,bool lit,short groundColour ) {
            // The ground step runs before the air step below so that any air tile drawn afterwards
            // overwrites the ground at this cell.
            if (groundTile!=TileType.SPACE) {
                // Ground that draws nothing isn't drawn.
                if (TileUtil.AirDrawsSpecial(groundTile)) {
                    // Only these four special ground types go through the special routine; any
                    // other ground for which AirDrawsSpecial is true is sent to the connector
                    // routine, which handles only ROAD and CONDUIT and warns for anything else.
                    if (groundTile == TileType.RANIUM_ORE ||
                        groundTile == TileType.PLASNON ||
                        groundTile == TileType.POLLUTED_OXORINE_GAS ||
                        groundTile == TileType.DOCK) {
                        TileDrawUtil.DrawSpecialAirTile(groundTile, drawX + x, drawY + z, x, z, groundColour,lit);
                    } else {
                        TileDrawUtil.DrawConnectorGroundTile(entity, groundTile, drawX + x, drawY + z, x, z, actualTileX, groundColour,lit);
                    }
                } else {
                    TileDrawUtil.DrawNormalGroundTile(groundTile, drawX + x, drawY + z, x, z, actualTileX,groundColour,lit);
                }
            }
            
            // The air overlay runs after the ground has been drawn; the three listed types leave
            // the cell exactly as the ground step left it.
            switch (airTile) {
                case TileType.OXORINE_GAS:
                case TileType.SPACE:
                case TileType.PART_OF_LARGER_STRUCTURE:
                    // Air which draws nothing isn't drawn; if it was it would
                    // overwrite the ground tile. Note that Nothingness, which
                    // is omnipotent, also draws nothing.
                    break;
                default:
                    if (TileUtil.AirDrawsSpecial(airTile)) {
                        // CRATER_EDGE and any air value inside the inclusive range from
                        // VERSE_PORTAL to ENERGY_FUNNEL_CHARGED are skipped here, which depends on
                        // the numeric order of the TileType constants; reordering them changes
                        // which tiles this test excludes.
                        if (airTile != TileType.CRATER_EDGE && (airTile < TileType.VERSE_PORTAL || airTile > TileType.ENERGY_FUNNEL_CHARGED)) {
                            DrawSpecialAirTile(airTile, drawX + x, drawY + z, x, z,groundColour,lit);
                        }
                    } else {
                        // Every other air tile is drawn from the AIR_* lookup tables indexed by
                        // its byte value.
                        DrawNormalAirTile(airTile, drawX + x, drawY + z, x, z,lit);
                    }
                    break;
            }
        }
        
        /// <summary>
        /// Same two-layer logic as DrawAirOnGround, but with fractional tile offsets scaled before
        /// the cast: drawX 10, x 3 and scale 1.5 give 10 + 4.5 = 14.5, truncated to column 14. The
        /// patterns and neighbour lookups receive x and z truncated toward zero, so z 2.7 looks up
        /// row 2.
        /// </summary>
        public static void DrawScaledAirOnGround(Entity entity, byte airTile, byte groundTile, int drawX, int drawY, float x, float z, int actualTileX, bool lit, short groundColour, float scale) {
            if (groundTile != TileType.SPACE) {
                // Ground that draws nothing isn't drawn.
                if (TileUtil.AirDrawsSpecial(groundTile)) {
                    if (groundTile == TileType.RANIUM_ORE ||
                        groundTile == TileType.PLASNON ||
                        groundTile == TileType.POLLUTED_OXORINE_GAS ||
                        groundTile == TileType.DOCK) {
                        // The cast applies to the whole scaled sum rather than to each part, so
                        // rounding happens once per coordinate.
                        TileDrawUtil.DrawSpecialAirTile(groundTile, (int)(drawX+x*scale), (int)(drawY+z*scale), (int)x, (int)z, groundColour,lit);
                    } else {
                        TileDrawUtil.DrawConnectorGroundTile(entity, groundTile, (int)(drawX+x*scale), (int)(drawY+z*scale), (int)x, (int)z, actualTileX, groundColour,lit);
                    }
                } else {
                    TileDrawUtil.DrawNormalGroundTile(groundTile, (int)(drawX+x*scale), (int)(drawY+z*scale), (int)x, (int)z, actualTileX,groundColour,lit);
                }
            }

            // Air overlay, with the same exclusions as the unscaled version, drawn after the
            // ground.
            switch (airTile) {
                case TileType.OXORINE_GAS:
                case TileType.SPACE:
                case TileType.PART_OF_LARGER_STRUCTURE:
                    // Air which draws nothing isn't drawn; if it was it would
                    // overwrite the ground tile. Note that Nothingness, which
                    // is omnipotent, also draws nothing.
                    break;
                default:
                    if (TileUtil.AirDrawsSpecial(airTile)) {
                        // The same TileType range test as in DrawAirOnGround keeps both entry
                        // points excluding the same tiles.
                        if (airTile != TileType.CRATER_EDGE && (airTile < TileType.VERSE_PORTAL || airTile > TileType.ENERGY_FUNNEL_CHARGED)) {
                            DrawSpecialAirTile(airTile, (int)(drawX + x * scale), (int)(drawY + z * scale), (int)x, (int)z, groundColour, lit);
                        }
                    } else {
                        DrawNormalAirTile(airTile, (int)(drawX + x * scale), (int)(drawY + z * scale), (int)x, (int)z, lit);
                    }
                    break;
            }
        }
        
        /// <summary>
        /// Picks a connector glyph for a road or conduit cell by testing its four neighbours in the
        /// entity map: north is z-1, east actualTileX+1, south z+1, west actualTileX-1. A side
        /// counts as connected if either the ground or the air tile there connects, so a building
        /// standing on plain ground can still join a road.
        /// </summary>
        public static void DrawConnectorGroundTile(Entity entity, byte groundTile, int drawX, int drawY, int x, int z, int actualTileX, short groundColour, bool tileLit) {
            switch (groundTile) {
                case TileType.ROAD:
                    // The four arguments are in north, east, south, west order, matching
                    // DrawConnector's n, e, s, w parameters.
                    TileDrawUtil.DrawConnector(groundTile, drawX, drawY, groundColour, tileLit, TileUtil.ConnectsRoad(entity.GetGround(actualTileX, z - 1)) || TileUtil.ConnectsRoad(entity.GetAir(actualTileX, z - 1)),
                                               TileUtil.ConnectsRoad(entity.GetGround(actualTileX + 1, z)) || TileUtil.ConnectsRoad(entity.GetAir(actualTileX + 1, z)),
                                               TileUtil.ConnectsRoad(entity.GetGround(actualTileX, z + 1)) || TileUtil.ConnectsRoad(entity.GetAir(actualTileX, z + 1)),
                                               TileUtil.ConnectsRoad(entity.GetGround(actualTileX - 1, z)) || TileUtil.ConnectsRoad(entity.GetAir(actualTileX - 1, z)));
                    break;
                case TileType.CONDUIT:
                    // Conduits use ConnectsConduit in place of ConnectsRoad but otherwise probe
                    // the same four neighbours in the same order.
                    TileDrawUtil.DrawConnector(groundTile, drawX, drawY, groundColour, tileLit, TileUtil.ConnectsConduit(entity.GetGround(actualTileX, z - 1)) || TileUtil.ConnectsConduit(entity.GetAir(actualTileX, z - 1)),
                                               TileUtil.ConnectsConduit(entity.GetGround(actualTileX + 1, z)) || TileUtil.ConnectsConduit(entity.GetAir(actualTileX + 1, z)),
                                               TileUtil.ConnectsConduit(entity.GetGround(actualTileX, z + 1)) || TileUtil.ConnectsConduit(entity.GetAir(actualTileX, z + 1)),
                                               TileUtil.ConnectsConduit(entity.GetGround(actualTileX - 1, z)) || TileUtil.ConnectsConduit(entity.GetAir(actualTileX - 1, z)));
                    break;
                default:
                    // Any other tile sent here draws nothing at this cell and only produces a
                    // warning.
                    ProgramUtil.Warn( "Trying to draw connector for " + groundTile );
                    break;
            }
        }
        
        /// <summary>
        /// Draws a table-driven ground tile with its own background. Colours start at front 15,
        /// back 16 and a blank character; a tile value of 0 skips the table lookups and keeps those
        /// defaults. Back colours 17 and 18 from the table are markers that are resolved below
        /// rather than passed on as real colours.
        /// </summary>
        public static void DrawNormalGroundTile(byte groundTile,int drawX,int drawY,int x,int z, int actualTileX, short dynamicSoilColour,bool tileLit  ) {
            if (groundTile != TileType.SPACE) {
                // This tile draws nothing at all and will just be skipped. Often,
                // there's other things at the position and this is expected.
                short frontColour = (short)15;
                // 16 is the default back colour and is used as the transparent marker in
                // DrawNormalAirTile.
                short backColour = (short)16;
                // Keeps a copy of the original back colour so the flashing branch can derive its
                // second colour from it after backColour has been overwritten.
                short secondBackColour = backColour;
                char character = ' ';
                // The GROUND_* tables are indexed directly by the byte value, so they must have an
                // entry for every ground value passed in.
                if (groundTile > 0) {
                    backColour = Constant.GROUND_BACK_COLOURS[ groundTile ];
                    secondBackColour = backColour; // For flashing
                }
                if (groundTile > 0) {
                    character = Constant.GROUND_CHARACTERS[ groundTile ];
                    frontColour = Constant.GROUND_FRONT_COLOURS[ groundTile ];
                }
                
                // Some colours are special.
                if (backColour == 17) {
                    // Soil. This is actually one more than the actual colour
                    // to account for the default value being zero. This really
                    // needs to be changed.
                    backColour = dynamicSoilColour;
                }
                else if (backColour == 18) {
                    // Flashing grey and black
                    if ( secondBackColour == 18 ) {
                        // secondBackColour was just set equal to backColour, so inside this branch
                        // it is always 18 and becomes 1.
                        secondBackColour = 1;
                    }
                    // Flashing back colour: 4 while ProgramState.flash is set, otherwise 1, so the
                    // background alternates between the two as flash toggles.
                    backColour = (ProgramState.flash ? (short)4 : secondBackColour);
                }
                
                // The wave tile is a special case
                if (groundTile == TileType.LITHROGEN) {
                    // waveMap values pair up into four glyphs (1 or 2 gives '═', 3 or 4 '║', 5 or
                    // 6 '─', 7 or 8 '│'); any other value blanks the cell. The map is indexed by
                    // actualTileX and z, so both must lie inside it.
                    if (GameState.waveMap[ actualTileX, z ] == 1 || GameState.waveMap[ actualTileX, z ] == 2) {
                        character = '═';
                    } else if (GameState.waveMap[ actualTileX, z ] == 3 || GameState.waveMap[ actualTileX, z ] == 4) {
                        character = '║';
                    } else if (GameState.waveMap[ actualTileX, z ] == 5 || GameState.waveMap[ actualTileX, z ] == 6) {
                        character = '─';
                    } else if (GameState.waveMap[ actualTileX, z ] == 7 || GameState.waveMap[ actualTileX, z ] == 8) {
                        character = '│';
                    } else {
                        character = ' ';
                    }
                }
                
                // The track is a special case
                if (groundTile == TileType.YARD) {
                    // YARD puts a '«' on every third column and every second row: x 3, z 4 gives
                    // remainders 0 and 0 and shows it, while x 4 keeps the table character. A
                    // negative x or z gives a negative remainder, so only exact multiples match.
                    int xPathMod = x % 3;
                    int zPathMod = z % 2;
                    if (xPathMod == 0 && zPathMod == 0) {
                        character = '«';
                    }
                }
                
                // Drawing it
                Graphics2D.DrawCharacter(frontColour,(tileLit ? Colour.Brighten(backColour) : backColour),character,drawX,drawY);
            }
        }
        
        /// <summary>
        /// Draws an air tile from the AIR_* tables. Unlike ground tiles it can leave the background
        /// alone: back colour 16 means transparent and 18 means flashing, and lighting is applied
        /// only to the remaining, solid backgrounds.
        /// </summary>
        public static void DrawNormalAirTile(byte airTile,int drawX,int drawY,int x,int z, bool tileLit) {
            // Flying tiles.
            short frontColour = 15;
            short backColour = 16;
            char character = ' ';
            // The three listed types skip the tables and keep the defaults, which draws a blank
            // character with a transparent background.
            switch (airTile) {
                case TileType.OXORINE_GAS:
                case TileType.SPACE:
                case TileType.PART_OF_LARGER_STRUCTURE:
                    // These air tiles draw there ground, not air equivalent.
                    // i.e. every tile above the ground is just that came from
                    // the ground and it doesn't add a new tile.
                    break;
                default:
                    // The AIR_* tables are indexed by the byte value, so they must cover every air
                    // value that reaches this default branch.
                    character = Constant.AIR_CHARACTERS[ airTile ];
                    frontColour = Constant.AIR_FRONT_COLOURS[ airTile ];
                    backColour = Constant.AIR_BACK_COLOURS[ airTile ];
                    break;
            }
            
            // Air tiles drawn as their ground equivalent draw nothing.
            if (airTile == TileType.CRATER_EDGE) {
                // CRATER_EDGE keeps its table colours but loses its character, so at most its
                // background colour shows.
                character = ' ';
            }
            
            // The overload without a back colour is used, so the background drawn earlier at this
            // cell by the ground step can remain; tileLit has no effect here.
            if (backColour == 16) { // Transparent background
                Graphics2D.DrawCharacter(frontColour,character,drawX,drawY);
            } else if (backColour == 18) { // Flashing
                // On flash the cell gets back colour 4; otherwise it is drawn with a transparent
                // background, so the cell blinks against whatever ground lies underneath.
                if ( ProgramState.flash ) {
                    Graphics2D.DrawCharacter(frontColour, (short)4, character, drawX, drawY);
                }
                else {
                    Graphics2D.DrawCharacter(frontColour,character,drawX,drawY);
                }
            } else {
                // Only a solid back colour is brightened when the tile is lit.
                Graphics2D.DrawCharacter(frontColour,(tileLit ? Colour.Brighten(backColour) : backColour),character,drawX,drawY);
            }
        }

        /// <summary>
        /// Draws a sky tile using only foreground colours; every branch uses the overload without a
        /// back colour, and lit brightens the foreground instead of the background.
        /// </summary>
        public static void DrawSkyTile(byte skyTile, int drawX, int drawY, bool tileLit) {
            // Sky tiles.
            short frontColour = 15;
            char character = ' ';
            switch (skyTile) {
                case TileType.OXORINE_GAS:
                case TileType.SPACE:
                    // Sky tiles of zero and 15 draw nothing at all.
                    // 15 is not found in tile map data, but can be generated by
                    // design masking without being ORed.
                    break;
                default:
                    character = Constant.SKY_CHARACTERS[ skyTile ];
                    frontColour = Constant.SKY_FRONT_COLOURS[ skyTile ];
                    // Lightning swaps to 'v' on flash frames, making it alternate with its table
                    // glyph.
                    if ( skyTile == TileType.LIGHTNING && ProgramState.flash ) {
                        character = 'v';
                    }
                    break;
            }
            
            // BIRD covers three cells in a row: a '<' to the left, a body in colour 1 that ignores
            // lighting, and a wing to the right, with both body and wing changing glyph on flash.
            if (skyTile == TileType.BIRD) {
                // This tile is not just an arrow.
                Graphics2D.DrawCharacter(tileLit ? Colour.Brighten(frontColour) : frontColour,'<',drawX-1,drawY);
                Graphics2D.DrawCharacter((short)1,ProgramState.flash ? 'φ' : 'o',drawX,drawY);
                Graphics2D.DrawCharacter(tileLit ? Colour.Brighten(frontColour) : frontColour,ProgramState.flash ? '{' : '(',drawX+1,drawY);
            } else {
                // Every other sky tile is a single cell, drawn from the SKY_* tables, or blank for
                // the two types above.
                Graphics2D.DrawCharacter(tileLit ? Colour.Brighten(frontColour) : frontColour,character,drawX,drawY);
            }
        }

        // Special tiles are ones which do not use the standard drawing approach
        // and are dependent on position. Ground tiles that are special also draw
        // a background behind them.
        public static void DrawSpecialAirTile(byte airTile, int drawX, int drawY, int x, int z, short groundColour,bool lit) {
            // Do not draw if the tile is offscreen
            if (drawX < 0 || drawY < 0 || drawX >= ProgramState.screenWidth || drawY >= ProgramState.screenHeight) {
                // Only the centre cell is tested against the screen; the multi-cell cases below
                // still write up to two cells beyond it in each direction.
                return;
            }

            // groundColour is brightened once here, so every case that uses it as a background is
            // already lit; DOCK, PLASNON_CANISTER and INCINERATOR also choose their own foreground
            // from lit.
            if ( lit ) {
                groundColour = Colour.Brighten( groundColour );
            }

            switch (airTile) {
                case TileType.PLASNON:
                    // A fresh coin toss on each redraw picks front colour 15 or 11, which makes
                    // the block flicker.
                    Graphics2D.DrawCharacter( random.Next(2) == 0 ? (short)15 : (short)11, (short)0, '█', drawX, drawY );
                    break;

                case TileType.POLLUTED_OXORINE_GAS:
                    // Drawn on about one redraw in three; on the others this cell keeps whatever
                    // was drawn before.
                    if ( random.Next( 3 ) == 0 ) {
                        Graphics2D.DrawCharacter( (short)10, (short)5, '░', drawX, drawY );
                    }
                    break;

                case TileType.RANIUM_ORE:
                    // Draw a normal front and ground tile instead.
                    Graphics2D.DrawCharacter( random.Next(2) == 0 ? (short)10 : (short)2,groundColour, '#', drawX, drawY );
                    break;

                case TileType.POWDERED_RANIUM:
                    // Draw a normal front and ground tile instead.
                    Graphics2D.DrawCharacter( random.Next(2) == 0 ? (short)10 : (short)2, groundColour,'▲',drawX,drawY );
                    break;
				
				// The WORKER checks below depend on draw order, because they read back what an
				// earlier call already put at this cell.
				case TileType.WORKER:
					// The back colour is the same as the colour underneath,
					// unless that is black, in which case it is green.
					short colourUnder = Graphics2D.screen[ drawX, drawY ].BackColour;
					// If the back colour already at this cell is 3 or 11, the worker is always
					// drawn, solid on black. Any other colour falls through to the animated
					// pattern, which may draw nothing at all.
					if ( colourUnder == 3 || colourUnder == 11 ) {
						Graphics2D.DrawCharacter( (short)15, (short)0, '☺', drawX, drawY );
						break;
					}
					// These two variables belong to the whole switch block, so the POWER case
					// below assigns them without declaring them again; moving these declarations
					// would stop POWER from compiling. With non-negative x and z, the test is
					// equivalent to (x%3 + z%3) % 3 == tileFrame. For x 4 and z 5, the remainders
					// are 1 and 2, their sum is 3 and 3 % 3 is 0, so the cell shows on frame 0.
					// The result is diagonal stripes that move one step per frame.
					int xPathMod = x % 3;
					int zPathMod = z % 3;
					if ( ( GameState.tileFrame == 0 &&
						 ( ( xPathMod == 0 && zPathMod == 0 ) ||
						 ( xPathMod == 2 && zPathMod == 1 ) ||
						 ( xPathMod == 1 && zPathMod == 2 ) ) ) ||
					   ( GameState.tileFrame == 1 &&
						 ( ( xPathMod == 2 && zPathMod == 2 ) ||
						 ( xPathMod == 1 && zPathMod == 0 ) ||
						 ( xPathMod == 0 && zPathMod == 1 ) ) ) ||
					   ( GameState.tileFrame == 2 &&
						 ( ( xPathMod == 0 && zPathMod == 2 ) ||
						 ( xPathMod == 1 && zPathMod == 1 ) ||
						 ( xPathMod == 2 && zPathMod == 0 ) ) ) ) {
						// This draw sets its own black background, replacing the colour that was
						// tested above.
						Graphics2D.DrawCharacter( (short)15, (short)0, '☺', drawX,drawY );
					}
					break;
                    
                case TileType.DOCK:
                    // Lighting changes the foreground between 7 and 8 instead of brightening
                    // groundColour.
                    Graphics2D.DrawCharacter( lit ? (short)7 : (short)8,(short)0, '◘', drawX, drawY );
                    break;
                
                case TileType.POWER:
					// Same diagonal rule as WORKER: a cell shows 'z' or 'Z' when (x%3 + z%3) % 3
					// equals tileFrame, for example x 2 and z 0 on frame 2.
					xPathMod = x % 3;
					zPathMod = z % 3;
					if ( (GameState.tileFrame==0 &&
                      (( xPathMod == 0 && zPathMod == 0 ) ||
					  ( xPathMod == 2 && zPathMod == 1 ) ||
					  ( xPathMod == 1 && zPathMod == 2 ))) ||
						 (GameState.tileFrame==1 &&
						  (( xPathMod == 2 && zPathMod == 2 ) ||
						  ( xPathMod == 1 && zPathMod==0 ) ||
						  ( xPathMod == 0 && zPathMod == 1 ))) ||
						 (GameState.tileFrame==2 &&
						  (( xPathMod == 0 && zPathMod == 2 ) ||
						  ( xPathMod == 1 && zPathMod == 1 ) ||
						  ( xPathMod == 2 && zPathMod == 0 ) ))) {
						// The flash toggles between lower and upper case, and the back colour is
						// left untouched.
						Graphics2D.DrawCharacter((short)15,(ProgramState.flash ?'Z':'z'),drawX,drawY);
					} else {
						// Cells outside the current stripe keep their character and background and
						// only have their foreground set to 11.
						Graphics2D.SetForeground(11, drawX, drawY);
					}
                    break;
                
                // Flickers between front colours 10 and 2 over the ground colour.
                case TileType.ENRICHED_RANIUM:
                    Graphics2D.DrawCharacter(random.Next(2)==0 ? (short)10 : (short)2, groundColour,'♠',drawX,drawY);
                    // On about one redraw in ten, GameState.phospheneX and phospheneY are set
                    // within two cells of this one: Next(5) gives 0 to 4, and subtracting 2 gives
                    // -2 to +2, so drawX 20 yields 18 to 22. The result is not clamped to the
                    // screen.
                    if ( random.Next( 10 ) == 0 ) {
                        GameState.phospheneX = drawX + random.Next( 5 ) - 2;
                        GameState.phospheneY = drawY + random.Next( 5 ) - 2;
                    }
                    break;
                
                case TileType.POISON:
                    // Flickers between front colours 10 and 6 on back colour 5, changing on every
                    // redraw.
                    Graphics2D.DrawCharacter(random.Next(2)==0 ? (short)10 : (short)6, (short)5,'δ',drawX,drawY);
                    break;
                
                case TileType.PLASNON_CANISTER:
                    // The foreground follows lit while the background flickers randomly between 1
                    // and 11.
                    Graphics2D.DrawCharacter(lit ? (short)7 : (short)8,(random.Next(2)==0 ? (short)1 : (short)11),'◘',drawX,drawY);
                    break;

                case TileType.PICKER:
                    // The overload without a back colour is used, so only the glyph and foreground
                    // change and the existing background stays.
                    Graphics2D.DrawCharacter( (short)0, (ProgramState.flash ? '┼' : 'X'), drawX, drawY );
                    break;
                
                case TileType.INCINERATOR:
                    // Frame 0 draws '+' and frame 1 '┼'; any other frame value draws '╬'.
                    Graphics2D.DrawCharacter(lit ? (short)4 : (short)12, groundColour, (GameState.tileFrame == 0 ? '+' : (GameState.tileFrame == 1 ? '┼' : '╬')), drawX, drawY);
                    break;
                
                case TileType.TYTOPOP_HIVE:
                    // Same transparent-background pattern as PICKER, with the glyph alternating on
                    // flash.
                    Graphics2D.DrawCharacter( (short)0, (ProgramState.flash ? 'Ω' : '∩'), drawX, drawY );
                    break;
                
                case TileType.REFINERY:
                    // From here on, several single-cell buildings alternate two glyphs on flash
                    // over the (possibly brightened) ground colour.
                    Graphics2D.DrawCharacter( (short)5, groundColour, (ProgramState.flash ? 'E' : 'Σ'), drawX, drawY );
                    break;
                
                case TileType.MINE:
                    Graphics2D.DrawCharacter( (short)0, groundColour, (ProgramState.flash ? '¥' : 'Y'), drawX, drawY );
                    break;
                    
                case TileType.EXTRACTOR:
                    Graphics2D.DrawCharacter( (short)1, groundColour, (ProgramState.flash ? '±' : '+'), drawX, drawY );
                    break;
                    
                case TileType.TYTOPOP:
                    Graphics2D.DrawCharacter( (short)0, groundColour, (ProgramState.flash ? 'A' : 'Å'), drawX, drawY );
                    break;
                    
                case TileType.PIGELUS:
                    Graphics2D.DrawCharacter( (short)0, groundColour, (ProgramState.flash ? 'n' : 'ñ'), drawX, drawY );
                    break;
                
                case TileType.NURSERY:
                    // Flash toggles both the background (groundColour or 12) and the glyph at
                    // once.
                    Graphics2D.DrawCharacter( (short)0, (ProgramState.flash ? groundColour : (short)12),(ProgramState.flash ? '◘' : '◙'), drawX, drawY );
                    break;
                
                case TileType.HEAT_PUMP:
                    Graphics2D.DrawCharacter( (short)0, groundColour, (ProgramState.flash ? 'ì' : 'í'), drawX, drawY );
                    break;
                
                case TileType.FACTORY:
                    // The foreground toggles between 5 and 4 on a fixed back colour of 15, so
                    // groundColour and lit have no effect.
                    Graphics2D.DrawCharacter( (ProgramState.flash ? (short)5 : (short)4), (short)15,'⌂', drawX, drawY );
                    break;
                
                // Draws a cross about five cells wide: diamonds two cells away in each cardinal
                // direction and '@' in the centre, plus a ring of eight neighbours whose
                // half-block pattern changes with tileFrame. Colours are fixed, so lighting and
                // groundColour are ignored. A frame value outside 0 to 2 draws only the diamonds
                // and the centre.
                case TileType.VERSE_PORTAL:
                    Graphics2D.DrawCharacter( (short)10, (short)5, '♦', drawX-2, drawY );
                    Graphics2D.DrawCharacter( (short)10, (short)5, '♦', drawX+2, drawY );
                    Graphics2D.DrawCharacter( (short)10, (short)5, '♦', drawX, drawY-2 );
                    Graphics2D.DrawCharacter( (short)10, (short)5, '♦', drawX, drawY+2 );
                    Graphics2D.DrawCharacter( (short)12, (short)0, '@', drawX, drawY );
                    switch ( GameState.tileFrame ) {
                        case 0:
                            // Cells drawn as a space on colour 0 blank the neighbour, wiping any
                            // ground drawn there before.
                            Graphics2D.DrawCharacter( (short)0, (short)0, ' ',  drawX-1, drawY-1 );
                            Graphics2D.DrawCharacter( (short)5, (short)0, '▀', drawX, drawY-1 );
                            Graphics2D.DrawCharacter( (short)5, (short)0, '▄', drawX+1, drawY-1 );
                            Graphics2D.DrawCharacter( (short)5, (short)0, '▄', drawX-1, drawY );
                            Graphics2D.DrawCharacter( (short)5, (short)0, '▀', drawX+1, drawY );
                            Graphics2D.DrawCharacter( (short)5, (short)0, '▀', drawX-1, drawY+1 );
                            Graphics2D.DrawCharacter( (short)5, (short)0, '▄', drawX, drawY+1 );
                            Graphics2D.DrawCharacter( (short)0, (short)0, ' ', drawX+1, drawY+1 );
                            break;
                        case 1:
                            Graphics2D.DrawCharacter( (short)5, (short)0, '▀', drawX-1, drawY-1 );
                            Graphics2D.DrawCharacter( (short)5, (short)0, '▄', drawX, drawY-1 );
                            Graphics2D.DrawCharacter( (short)5, (short)0, '▄', drawX+1, drawY-1 );
                            Graphics2D.DrawCharacter( (short)0, (short)0, ' ', drawX-1, drawY );
                            Graphics2D.DrawCharacter( (short)0, (short)0, ' ', drawX+1, drawY );
                            Graphics2D.DrawCharacter( (short)5, (short)0, '▀', drawX-1, drawY+1 );
                            Graphics2D.DrawCharacter( (short)5, (short)0, '▀', drawX, drawY+1 );
                            Graphics2D.DrawCharacter( (short)5, (short)0, '▄', drawX+1, drawY+1 );
                            break;
                        case 2:
                            Graphics2D.DrawCharacter( (short)0, (short)0, ' ', drawX-1, drawY-1 );
                            Graphics2D.DrawCharacter( (short)5, (short)0, '▄', drawX, drawY-1 );
                            Graphics2D.DrawCharacter( (short)5, (short)0, '▄', drawX+1, drawY-1 );
                            Graphics2D.DrawCharacter( (short)5, (short)0, '█', drawX-1, drawY );
                            Graphics2D.DrawCharacter( (short)5, (short)0, '█', drawX+1, drawY );
                            Graphics2D.DrawCharacter( (short)5, (short)0, '▀', drawX-1, drawY+1 );
                            Graphics2D.DrawCharacter( (short)5, (short)0, '▀', drawX, drawY+1 );
                            Graphics2D.DrawCharacter( (short)0, (short)0, ' ', drawX+1, drawY+1 );
                            break;
                    }
                    break;
                
                // Five-by-five figure around the '0' centre; every frame draws the same cells but
                // moves the colour 11 highlights, for example along the row above the centre from
                // offsets -2 and +1 on frame 0 to -1 and +2 on frame 1 and to 0 on frame 2.
                case TileType.PARTICLE_ACCELERATOR:
                    Graphics2D.DrawCharacter( (short)11, groundColour, '0', drawX, drawY );
                    switch ( GameState.tileFrame ) {
                        case 0:
                            // The top and bottom markers are fixed in every frame; only the middle
                            // three rows differ.
                            Graphics2D.DrawCharacter( (short)11, (short)15, '¶', drawX, drawY-2 );
                            Graphics2D.DrawCharacter( (short)11, groundColour, '▄', drawX-2, drawY-1 );
                            Graphics2D.DrawCharacter( (short)15, groundColour, '▀', drawX-1, drawY-1 );
                            Graphics2D.DrawCharacter( (short)15, groundColour, '▀', drawX, drawY-1 );
                            Graphics2D.DrawCharacter( (short)11, groundColour, '▀', drawX+1, drawY-1 );
                            Graphics2D.DrawCharacter( (short)15, groundColour, '▄', drawX+2, drawY-1 );
                            Graphics2D.DrawCharacter( (short)15, groundColour, '█', drawX-2, drawY );
                            Graphics2D.DrawCharacter( (short)11, (short)15, '▄', drawX+2, drawY );
                            Graphics2D.DrawCharacter( (short)15, groundColour, '▀', drawX-2, drawY+1 );
                            Graphics2D.DrawCharacter( (short)11, groundColour, '▄', drawX-1, drawY+1 );
                            Graphics2D.DrawCharacter( (short)15, groundColour, '▄', drawX, drawY+1 );
                            Graphics2D.DrawCharacter( (short)15, groundColour, '▄', drawX+1, drawY+1 );
                            Graphics2D.DrawCharacter( (short)15, groundColour, '▀', drawX+2, drawY+1 );
                            Graphics2D.DrawCharacter( (short)11, (short)15, '8', drawX, drawY+2 );
                            break;
                        case 1:
                            Graphics2D.DrawCharacter( (short)11, (short)15, '¶', drawX, drawY-2 );
                            Graphics2D.DrawCharacter( (short)15, groundColour, '▄', drawX-2, drawY-1 );
                            Graphics2D.DrawCharacter( (short)11, groundColour, '▀', drawX-1, drawY-1 );
                            Graphics2D.DrawCharacter( (short)15, groundColour, '▀', drawX, drawY-1 );
                            Graphics2D.DrawCharacter( (short)15, groundColour, '▀', drawX+1, drawY-1 );
                            Graphics2D.DrawCharacter( (short)11, groundColour, '▄', drawX+2, drawY-1 );
                            Graphics2D.DrawCharacter( (short)15, groundColour, '█', drawX-2, drawY );
                            Graphics2D.DrawCharacter( (short)15, groundColour, '█', drawX+2, drawY );
                            Graphics2D.DrawCharacter( (short)11, groundColour, '▀', drawX-2, drawY+1 );
                            Graphics2D.DrawCharacter( (short)15, groundColour, '▄', drawX-1, drawY+1 );
                            Graphics2D.DrawCharacter( (short)15, groundColour, '▄', drawX, drawY+1 );
                            Graphics2D.DrawCharacter( (short)15, groundColour, '▄', drawX+1, drawY+1 );
                            Graphics2D.DrawCharacter( (short)11, groundColour, '▀', drawX+2, drawY+1 );
                            Graphics2D.DrawCharacter( (short)11, (short)15, '8', drawX, drawY+2 );
                            break;
                        case 2:
                            Graphics2D.DrawCharacter( (short)11, (short)15, '¶', drawX, drawY-2 );
                            Graphics2D.DrawCharacter( (short)15, groundColour, '▄', drawX-2, drawY-1 );
                            Graphics2D.DrawCharacter( (short)15, groundColour, '▀', drawX-1, drawY-1 );
                            Graphics2D.DrawCharacter( (short)11, groundColour, '▀', drawX, drawY-1 );
                            Graphics2D.DrawCharacter( (short)15, groundColour, '▀', drawX+1, drawY-1 );
                            Graphics2D.DrawCharacter( (short)15, groundColour, '▄', drawX+2, drawY-1 );
                            // Frame 2 replaces the solid side blocks of the other frames with half
                            // blocks on back colour 15.
                            Graphics2D.DrawCharacter( (short)11, (short)15, '▀', drawX-2, drawY );
                            Graphics2D.DrawCharacter( (short)11, (short)15, '▀', drawX+2, drawY );
                            Graphics2D.DrawCharacter( (short)15, groundColour, '▀', drawX-2, drawY+1 );
                            Graphics2D.DrawCharacter( (short)15, groundColour, '▄', drawX-1, drawY+1 );
                            Graphics2D.DrawCharacter( (short)15, groundColour, '▄', drawX, drawY+1 );
                            Graphics2D.DrawCharacter( (short)11, groundColour, '▄', drawX+1, drawY+1 );
                            Graphics2D.DrawCharacter( (short)15, groundColour, '▀', drawX+2, drawY+1 );
                            Graphics2D.DrawCharacter( (short)11, (short)15, '8', drawX, drawY+2 );
                            break;
                    }
                    break;
                
                // Three-by-three block with fixed colours, front 0 on back 15; the frames shuffle
                // the arrows and the top-left glyph.
                case TileType.SHIP_FACTORY:
                    Graphics2D.DrawCharacter( (short)0, (short)15, 'Φ', drawX, drawY );
                    switch ( GameState.tileFrame ) {
                        case 0:
                            Graphics2D.DrawCharacter( (short)0, (short)15, 'n', drawX-1, drawY-1 );
                            Graphics2D.DrawCharacter( (short)0, (short)15, '▒', drawX, drawY-1 );
                            Graphics2D.DrawCharacter( (short)0, (short)15, '▒', drawX+1, drawY-1 );
                            Graphics2D.DrawCharacter( (short)0, (short)15, '♦', drawX-1, drawY );
                            Graphics2D.DrawCharacter( (short)0, (short)15, '_', drawX+1, drawY );
                            Graphics2D.DrawCharacter( (short)0, (short)15, '↑', drawX-1, drawY+1 );
                            Graphics2D.DrawCharacter( (short)0, (short)15, '←', drawX, drawY+1 );
                            Graphics2D.DrawCharacter( (short)0, (short)15, '▲', drawX+1, drawY+1 );
                            break;
                        case 1:
                            Graphics2D.DrawCharacter( (short)0, (short)15, 'n', drawX-1, drawY-1 );
                            Graphics2D.DrawCharacter( (short)0, (short)15, '▒', drawX, drawY-1 );
                            Graphics2D.DrawCharacter( (short)0, (short)15, '▒', drawX+1, drawY-1 );
                            Graphics2D.DrawCharacter( (short)0, (short)15, '♦', drawX-1, drawY );
                            Graphics2D.DrawCharacter( (short)0, (short)15, '\\', drawX+1, drawY );
                            Graphics2D.DrawCharacter( (short)0, (short)15, '↑', drawX-1, drawY+1 );
                            Graphics2D.DrawCharacter( (short)0, (short)15, '▲', drawX, drawY+1 );
                            Graphics2D.DrawCharacter( (short)0, (short)15, '←', drawX+1, drawY+1 );
                            break;
                        case 2:
                            Graphics2D.DrawCharacter( (short)0, (short)15, 'ñ', drawX-1, drawY-1 );
                            Graphics2D.DrawCharacter( (short)0, (short)15, '▒', drawX, drawY-1 );
                            Graphics2D.DrawCharacter( (short)0, (short)15, '▒', drawX+1, drawY-1 );
                            Graphics2D.DrawCharacter( (short)0, (short)15, '♦', drawX-1, drawY );
                            Graphics2D.DrawCharacter( (short)0, (short)15, '\\', drawX+1, drawY );
                            Graphics2D.DrawCharacter( (short)0, (short)15, '▲', drawX-1, drawY+1 );
                            Graphics2D.DrawCharacter( (short)0, (short)15, '←', drawX, drawY+1 );
                            Graphics2D.DrawCharacter( (short)0, (short)15, '←', drawX+1, drawY+1 );
                            break;
                    }
                    break;
                
                // Static five-by-five shape over groundColour; only the centre glyph changes, with
                // the flash.
                case TileType.TERRAFORMER:
                    Graphics2D.DrawCharacter( (short)7, groundColour, (ProgramState.flash ? 'Ä' : 'A'), drawX, drawY );
                    Graphics2D.DrawCharacter( (short)7, groundColour, '█', drawX, drawY-2 );
                    Graphics2D.DrawCharacter( (short)7, groundColour, '█', drawX-1, drawY-1 );
                    Graphics2D.DrawCharacter( (short)7, groundColour, '▀', drawX, drawY-1 );
                    Graphics2D.DrawCharacter( (short)7, groundColour, '█', drawX+1, drawY-1 );
                    Graphics2D.DrawCharacter( (short)7, groundColour, '█', drawX-2, drawY );
                    Graphics2D.DrawCharacter( (short)7, groundColour, '▒', drawX-1, drawY );
                    Graphics2D.DrawCharacter( (short)7, groundColour, '▒', drawX+1, drawY );
                    Graphics2D.DrawCharacter( (short)7, groundColour, '█', drawX+2, drawY );
                    Graphics2D.DrawCharacter( (short)7, groundColour, '█', drawX-2, drawY+1 );
                    Graphics2D.DrawCharacter( (short)7, groundColour, '▒', drawX-1, drawY+1 );
                    Graphics2D.DrawCharacter( (short)7, groundColour, '▒', drawX+1, drawY+1 );
                    Graphics2D.DrawCharacter( (short)7, groundColour, '█', drawX+2, drawY+1 );
                    Graphics2D.DrawCharacter( (short)7, groundColour, '▀', drawX-1, drawY+2 );
                    Graphics2D.DrawCharacter( (short)7, groundColour, '▀', drawX, drawY+2 );
                    Graphics2D.DrawCharacter( (short)7, groundColour, '▀', drawX+1, drawY+2 );
                    break;
                
                // Five-by-five funnel with a hollow interior; the top and bottom rows keep
                // groundColour as background, while the sides and interior use 0.
                case TileType.ENERGY_FUNNEL:
                    Graphics2D.DrawCharacter( (short)10, (short)0, '±', drawX, drawY );
                    Graphics2D.DrawCharacter( (short)15, groundColour, '▄', drawX-1, drawY-2 );
                    Graphics2D.DrawCharacter( (short)15, groundColour, '▄', drawX, drawY-2 );
                    Graphics2D.DrawCharacter( (short)15, groundColour, '▄', drawX+1, drawY-2 );
                    Graphics2D.DrawCharacter( (short)15, (short)0, '█', drawX-2, drawY-1 );
                    Graphics2D.DrawCharacter( (short)15, (short)0, '▀', drawX-1, drawY-1 );
                    Graphics2D.DrawCharacter( (short)0, (short)0, ' ', drawX, drawY-1 );
                    Graphics2D.DrawCharacter( (short)15, (short)0, '▀', drawX+1, drawY-1 );
                    Graphics2D.DrawCharacter( (short)15, (short)0, '█', drawX+2, drawY-1 );
                    Graphics2D.DrawCharacter( (short)15, (short)0, '█', drawX-2, drawY );
                    Graphics2D.DrawCharacter( (short)0, (short)0, ' ', drawX-1, drawY );
                    Graphics2D.DrawCharacter( (short)0, (short)0, ' ', drawX+1, drawY );
                    Graphics2D.DrawCharacter( (short)15, (short)0, '█', drawX+2, drawY );
                    Graphics2D.DrawCharacter( (short)15, (short)0, '█', drawX-2, drawY+1 );
                    Graphics2D.DrawCharacter( (short)15, (short)0, '▄', drawX-1, drawY+1 );
                    Graphics2D.DrawCharacter( (short)0, (short)0, ' ', drawX, drawY+1 );
                    Graphics2D.DrawCharacter( (short)15, (short)0, '▄', drawX+1, drawY+1 );
                    Graphics2D.DrawCharacter( (short)15, (short)0, '█', drawX+2, drawY+1 );
                    Graphics2D.DrawCharacter( (short)15, groundColour, '▀', drawX-1, drawY+2 );
                    Graphics2D.DrawCharacter( (short)15, groundColour, '▀', drawX, drawY+2 );
                    Graphics2D.DrawCharacter( (short)15, groundColour, '▀', drawX+1, drawY+2 );
                    break;
                
                // Same shape and glyphs as ENERGY_FUNNEL, but the centre, interior and sides use
                // back colour 9, and the hollow cells are drawn 9 on 9, so they show solid.
                case TileType.ENERGY_FUNNEL_CHARGED:
                    Graphics2D.DrawCharacter( (short)10, (short)9, '±', drawX, drawY );
                    Graphics2D.DrawCharacter( (short)15, groundColour, '▄', drawX-1, drawY-2 );
                    Graphics2D.DrawCharacter( (short)15, groundColour, '▄', drawX, drawY-2 );
                    Graphics2D.DrawCharacter( (short)15, groundColour, '▄', drawX+1, drawY-2 );
                    Graphics2D.DrawCharacter( (short)15, (short)9, '█', drawX-2, drawY-1 );
                    Graphics2D.DrawCharacter( (short)15, (short)9, '▀', drawX-1, drawY-1 );
                    Graphics2D.DrawCharacter( (short)9, (short)9, ' ', drawX, drawY-1 );
                    Graphics2D.DrawCharacter( (short)15, (short)9, '▀', drawX+1, drawY-1 );
                    Graphics2D.DrawCharacter( (short)15, (short)9, '█', drawX+2, drawY-1 );
                    Graphics2D.DrawCharacter( (short)15, (short)9, '█', drawX-2, drawY );
                    Graphics2D.DrawCharacter( (short)9, (short)9, ' ', drawX-1, drawY );
                    Graphics2D.DrawCharacter( (short)9, (short)9, ' ', drawX+1, drawY );
                    Graphics2D.DrawCharacter( (short)15, (short)9, '█', drawX+2, drawY );
                    Graphics2D.DrawCharacter( (short)15, (short)9, '█', drawX-2, drawY+1 );
                    Graphics2D.DrawCharacter( (short)15, (short)9, '▄', drawX-1, drawY+1 );
                    Graphics2D.DrawCharacter( (short)9, (short)9, ' ', drawX, drawY+1 );
                    Graphics2D.DrawCharacter( (short)15, (short)9, '▄', drawX+1, drawY+1 );
                    Graphics2D.DrawCharacter( (short)15, (short)9, '█', drawX+2, drawY+1 );
                    Graphics2D.DrawCharacter( (short)15, groundColour, '▀', drawX-1, drawY+2 );
                    Graphics2D.DrawCharacter( (short)15, groundColour, '▀', drawX, drawY+2 );
                    Graphics2D.DrawCharacter( (short)15, groundColour, '▀', drawX+1, drawY+2 );
                    break;
                
                case TileType.PLAN:
                    // A checkerboard keyed on screen position: since both coordinates passed the
                    // bounds test they are non-negative, so this branch is taken when drawX and
                    // drawY have the same parity. For example, (4, 6) takes it while (5, 6) does
                    // not. Flash swaps the colours in both branches, so the checkerboard inverts
                    // on each toggle.
                    if ( (drawX%2==0 && drawY%2==0) || (drawX%2==1 && drawY%2==1) ) {
                        if ( ProgramState.flash ) {
                            Graphics2D.DrawCharacter( (short)0, (short)6, 'X', drawX, drawY );
                        } else {
                            Graphics2D.DrawCharacter( (short)6, (short)0, 'X', drawX, drawY );
                        }
                    } else {
                        if ( ProgramState.flash ) {
                            Graphics2D.DrawCharacter( (short)6, (short)0, 'X', drawX, drawY );
                        } else {
                            Graphics2D.DrawCharacter( (short)0, (short)6, 'X', drawX, drawY );
                        }
                    }
                    break;
                    
                case TileType.SANCTUARY:
                    // Flickers between front colours 15 and 11 on every redraw, like PLASNON.
                    Graphics2D.DrawCharacter(random.Next(2)==0 ? (short)15 : (short)11, (short)0,'◘',drawX,drawY);
                    break;
                    
                case TileType.CRASHED_SHIP:
                    // The colour cycles through CRASHED_SHIP_COLOURS by x+z, so neighbouring cells
                    // of the wreck get different colours; with a four-entry table, x 2 and z 3
                    // give index 5 % 4 = 1. x+z must be non-negative for the index to be in range.
                    short colourUnder2 = Constant.CRASHED_SHIP_COLOURS[ (x+z) % Constant.CRASHED_SHIP_COLOURS.Length ];
                    Graphics2D.DrawCharacter( (lit ? Colour.Brighten( colourUnder2 ) : colourUnder2), groundColour, '◄', drawX,drawY );
                    break;
                    
                default:
                    // Types without a case here draw nothing and only produce a warning.
                    ProgramUtil.Warn( "Trying to draw special tile for " + airTile );
                    break;
            }
        }
        
        /// <summary>
        /// Turns the four neighbour flags into a box-drawing glyph and draws it on groundColour,
        /// brightened if lit. The tests run from four-way, to the three-way T shapes, to the
        /// two-way corners, and finally to straight pieces. The last two tests between them cover
        /// every remaining combination, so the starting glyph is always replaced. For example, east
        /// alone or no neighbours at all give the horizontal glyph, and north with south gives the
        /// vertical one.
        /// </summary>
        public static void DrawConnector(byte tile, int x, int y, short groundColour,bool lit,bool n,bool e,bool s,bool w) {
            // Converts a bitfield into the correct character to draw from a set of
            // connectors.
            switch (tile) {
                case TileType.ROAD:
                // ROAD shares its section with default, so any tile other than CONDUIT gets the
                // double-line road glyphs.
                default: {
                    char conn = '╬';
                    if (n && e && s && w) {
                        conn = '╬';
                    } else if (!n && e && s && w) {
                        conn = '╦';
                    } else if (n && !e && s && w) {
                        conn = '╣';
                    } else if (n && e && !s && w) {
                        conn = '╩';
                    } else if (n && e && s && !w) {
                        conn = '╠';
                    } else if (!n && !e && s && w) {
                        conn = '╗';
                    } else if (!n && e && s && !w) {
                        conn = '╔';
                    } else if (n && !e && !s && w) {
                        conn = '╝';
                    } else if (n && e && !s && !w) {
                        conn = '╚';
                    } else if (!n && !s) {
                        conn = '═';
                    } else if (!e && !w) {
                        conn = '║';
                    }
                    // Roads are drawn with front colour 0.
                    Graphics2D.DrawCharacter( (short)0, (lit ? Colour.Brighten( groundColour) : groundColour), conn, x, y );
                    break;
                }
                case TileType.CONDUIT: {
                    // Same decision order as the road section, using single-line glyphs.
                    char conn = '┼';
                    if (n && e && s && w) {
                        conn = '┼';
                    } else if (!n && e && s && w) {
                        conn = '┬';
                    } else if (n && !e && s && w) {
                        conn = '┤';
                    } else if (n && e && !s && w) {
                        conn = '┴';
                    } else if (n && e && s && !w) {
                        conn = '├';
                    } else if (!n && !e && s && w) {
                        conn = '┐';
                    } else if (!n && e && s && !w) {
                        conn = '┌';
                    } else if (n && !e && !s && w) {
                        conn = '┘';
                    } else if (n && e && !s && !w) {
                        conn = '└';
                    } else if (!n && !s) {
                        conn = '─';
                    } else if (!e && !w) {
                        conn = '│';
                    }
                    // Conduits are drawn with front colour 1; the background rule is the same as
                    // for roads.
                    Graphics2D.DrawCharacter( (short)1, (lit ? Colour.Brighten( groundColour) : groundColour), conn, x, y );
                    break;
                }
            }
        }
        
        /// <summary>
        /// Draws a blueprint from two tile arrays of the same shape, where array cell [xn, yn]
        /// lands at screen column x+yn and row y+xn. Ground value 0xff means nothing at all is
        /// drawn at that cell, and 0xfe means only the background. Everything is drawn unlit with
        /// soil colour 4.
        /// </summary>
        public static void DrawBlueprint(byte[,] ground,byte[,] air, int x, int y) {
            // Blueprint dimensions
            int blueprintWidth = ground.GetLength( 0 );
            // The air array is read with the ground array's dimensions, so it must be at least as
            // large in both directions.
            int blueprintHeight = ground.GetLength( 1 );
            
            for (int yn = 0; yn < blueprintHeight; yn++) {
                for (int xn = 0; xn < blueprintWidth; xn++) {
                    byte groundTile = ground[ xn, yn ];
                    // Draw the background
                    if (groundTile != 0xff) {
                        // Each cell except 0xff first gets the background produced by ground tile
                        // 99 with soil colour 4; the real tile is drawn over it afterwards.
                        DrawNormalGroundTile( 99,x+yn,y+xn,0,0,0 ,4,false);
                    }
                    
                    // Air tiles
                    byte airTile = air[ xn,yn ];
                    // 0xfe and 0xff stop after the background step, so neither draws a ground
                    // tile.
                    if ( groundTile == 0xfe || groundTile == 0xff ) {
                        // Nothing over nothing
                    } else if ( groundTile == 0xc0 || groundTile == 0xc4 ) {
                        // Connectors
                        byte left = 0, right = 0, up = 0, down = 0;
                        // Surrounding air and ground
                        byte leftAir = 0, rightAir = 0, upAir = 0, downAir = 0;
                        // Neighbours outside the blueprint stay 0, so cells at the edge are tested
                        // against tile value 0.
                        if ( xn > 0 ) {
                            left = ground[ xn-1, yn ];
                            leftAir = air[ xn-1,yn ];
                        }
                        if ( xn < blueprintWidth-1 ) {
                            right = ground[ xn+1, yn ];
                            rightAir = air[ xn+1, yn ];
                        }
                        if ( yn > 0 ) {
                            up = ground[ xn, yn-1 ];
                            upAir = air[ xn, yn-1 ];
                        }
                        if ( yn < blueprintHeight-1 ) {
                            down = ground[ xn, yn+1 ];
                            downAir = air[  xn, yn+1 ];
                        }
                        // Flags go in as left, down, right, up in DrawConnector's n, e, s, w
                        // slots. Because array rows and columns are swapped on screen, left (xn-1)
                        // is the row above and down (yn+1) is the column to the right, so this
                        // order matches the screen directions. 0xc0 and 0xc4 both reach this
                        // branch; only ROAD uses road connectivity.
                        if ( groundTile == TileType.ROAD ) {
                            DrawConnector( groundTile,x+yn,y+xn,4, false,
                                           (TileUtil.ConnectsRoad( left ) || TileUtil.ConnectsRoad( leftAir )),
                                           (TileUtil.ConnectsRoad( down ) || TileUtil.ConnectsRoad( downAir )),
                                           (TileUtil.ConnectsRoad( right ) || TileUtil.ConnectsRoad( rightAir )),
                                           (TileUtil.ConnectsRoad( up ) || TileUtil.ConnectsRoad( upAir ))
                                         );
                        } else {
                            DrawConnector( groundTile,x+yn,y+xn,4, false,
                                           (TileUtil.ConnectsConduit( left ) || TileUtil.ConnectsConduit( leftAir )),
                                           (TileUtil.ConnectsConduit( down ) || TileUtil.ConnectsConduit( downAir )),
                                           (TileUtil.ConnectsConduit( right ) || TileUtil.ConnectsConduit( rightAir )),
                                           (TileUtil.ConnectsConduit( up ) || TileUtil.ConnectsConduit( upAir ))
                                         );
                            
                        }
                    } else {
                        // Any other ground value goes through the ordinary table lookup.
                        DrawNormalGroundTile( groundTile,x+yn,y+xn,0,0,0 ,4,false);
                    }
                    if ( airTile == 0xfe || airTile == 0xff ) {
                        // Nothing on top
                    } else {
                        // POWER and WORKER use the same diagonal rule as in DrawSpecialAirTile,
                        // applied to (x+xn)%3 and (y+yn)%3. Cells outside the current stripe draw
                        // nothing here, unlike the in-game POWER case, which recolours them.
                        if ( airTile == TileType.POWER ) {
                            int xPathMod = ( x + xn ) % 3;
                            int zPathMod = ( y + yn ) % 3;
                            if (( GameState.tileFrame == 0 &&
                                  (( xPathMod == 0 && zPathMod == 0 ) ||
                                   ( xPathMod == 2 && zPathMod == 1 ) ||
                                   ( xPathMod == 1 && zPathMod == 2 ) ) ) ||
                                ( GameState.tileFrame == 1 &&
                                  (( xPathMod == 2 && zPathMod == 2 ) ||
                                   ( xPathMod == 1 && zPathMod == 0 ) ||
                                   ( xPathMod == 0 && zPathMod == 1 ) ) ) ||
                                ( GameState.tileFrame == 2 &&
                                  (( xPathMod == 0 && zPathMod == 2 ) ||
                                   ( xPathMod == 1 && zPathMod == 1 ) ||
                                   ( xPathMod == 2 && zPathMod == 0 ) ) ) ) {
                                // The overload without a back colour is used, so the blueprint
                                // background drawn above stays under the glyph.
                                Graphics2D.DrawCharacter( (short)15, (ProgramState.flash ? 'Z' : 'z'), x+yn, y+xn );
                            }
                        } else if ( airTile == TileType.WORKER ) {
                            int xPathMod = ( x + xn ) % 3;
                            int zPathMod = ( y + yn ) % 3;
                            if (( GameState.tileFrame == 0 &&
                                  (( xPathMod == 0 && zPathMod == 0 ) ||
                                   ( xPathMod == 2 && zPathMod == 1 ) ||
                                   ( xPathMod == 1 && zPathMod == 2 ) ) ) ||
                                ( GameState.tileFrame == 1 &&
                                  (( xPathMod == 2 && zPathMod == 2 ) ||
                                   ( xPathMod == 1 && zPathMod == 0 ) ||
                                   ( xPathMod == 0 && zPathMod == 1 ) ) ) ||
                                ( GameState.tileFrame == 2 &&
                                  (( xPathMod == 0 && zPathMod == 2 ) ||
                                   ( xPathMod == 1 && zPathMod == 1 ) ||
                                   ( xPathMod == 2 && zPathMod == 0 ) ) ) ) {
                                Graphics2D.DrawCharacter( (short)15, '☺', x + yn, y + xn );
                            }
                        } else {
                            // Every other air value is drawn from the AIR_* tables, unlit.
                            DrawNormalAirTile( airTile,x+yn,y+xn,0,0, false);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Overload that uses the default colour 16 as the soil colour.
        /// </summary>
        public static void DrawTilePreview(byte tile,int x,int y) {
            DrawTilePreview(tile,x,y,16);
        }
        
        public static void DrawTilePreview(byte tile, int x, int y, short soilColour) {
            // Superstructure tiles draw nothing in a preview.
            if (TileUtil.IsSuperStructure( tile )) {
                // Superstructures do not have a tile preview
                return;
            }
            // Special tiles except ROAD and CONDUIT use the special routine with fixed pattern
            // coordinates x 2 and z 0. For WORKER and POWER the diagonal sum is 2, so they appear
            // on frame 2. ROAD and CONDUIT fall through to the checks below.
            if (TileUtil.AirDrawsSpecial(tile) && tile != TileType.ROAD && tile !=TileType.CONDUIT) {
                DrawSpecialAirTile(tile, x, y, 2, 0,soilColour,false);
            } else if (TileUtil.IsGround( tile )) {
                // Ground tiles in a preview use soilColour as their dynamic soil colour.
                TileDrawUtil.DrawNormalGroundTile( tile, x, y, 0, 0, 0, soilColour,false);
            } else {
                // Anything else is treated as a normal air tile and drawn from the AIR_* tables,
                // unlit.
                DrawNormalAirTile(tile,x,y,0,0,false);
            }
        }
    }
}
