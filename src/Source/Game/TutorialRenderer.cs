/*
 * Draws one frame of the tutorial screen from the shared static state in TutorialState (stage,
 * subStage, camera and body offsets, menu choices, prompt text) and ProgramState (screen size,
 * centre points, flash toggle, language). Draw is the only public entry and paints fixed layers in
 * order: stars, frame, scrolling grid, coordinate labels, the stage's scene, the prompt box and
 * the corner menu. Later layers cover earlier ones, which is why some scenes repaint the frame and
 * labels after themselves. Scene positions are all the screen centre minus a body or system
 * offset, so the player's arrow stays fixed at the centre while the world moves.
 */
namespace Game
{
    internal class TutorialRenderer
    {
        /// <summary>
        /// Renders the whole tutorial screen for the current TutorialState.stage. No state is
        /// changed here, so calling it any number of times per tick gives the same picture for the
        /// same state.
        /// </summary>
        public void Draw()
        {
        	
        	// Stars are skipped on stages 0 and 1 and on stages 15 and 26. Example: stage 15 draws
        	// the cargo bay with no star field behind it. Stage 2 is the first stage to draw
        	// stars.
        	if(TutorialState.stage > (byte)1 &&
        	   TutorialState.stage != (byte)15 &&
        	   TutorialState.stage != (byte)26)
        	{
	        	// Draw Stars
        		
	        	this.DrawStars();
        	}
        	
            // The outer frame is drawn after the stars and before the grid. DrawGridLines skips
            // columns 0 and width-1 and rows 0 and height-1, so the frame edges are not
            // overwritten. Its tee characters land on the frame rows and columns.
            TutorialDrawUtil.DrawBox(0, 0, (ProgramState.screenWidth - 1), (ProgramState.screenHeight - 1));
            
	        // Draw Grid Lines
	        
	        this.DrawGridLines();
	        
	        // The coordinate labels are drawn after the grid, so they sit on top of the frame's
	        // top, bottom and side edges.
	        this.DrawTechnicalNonsense();
        	
        	// Draw Stage
	        	
        	
	        this.DrawStage(TutorialState.stage);
        	
        	
        	// Draw Prompt
        			
			this.DrawPrompt(ProgramState.halfMidScreenX, (ProgramState.screenHeight - 7));
			
			
			// Draw Menu Overlay
			
			this.DrawUi();
			
        }

        /// <summary>
        /// Places a dot at every cell whose GameState.stars value is positive. The loop runs over
        /// the full screen width and height, so the stars array must be at least that large in both
        /// dimensions.
        /// </summary>
        private void DrawStars()
        {
        	// The loop counters are short, so the screen width and height must stay within the
        	// short range for the loops to end.
        	for (short i = 0; i < ProgramState.screenWidth; i++)
        	{
        		for (short j = 0; j < ProgramState.screenHeight; j++)
        		{
        			if (GameState.stars[i, j] > 0)
        			{
        				int x = (int) i;
        				int y = (int) j;
        				
	                    // Each pair of while loops folds the coordinate into 0..width-1 and
	                    // 0..height-1 by whole screen widths or heights. Example with width 120:
	                    // -5 becomes 115, and 125 becomes 5. Any cell is drawn at most once per
	                    // frame.
	                    while (x < 0)
	                    {
	    	                x += ProgramState.screenWidth;
	                    }
	                    
	                    while (x >= ProgramState.screenWidth)
	                    {
	    	                x -= ProgramState.screenWidth;
	                    }
	                    
	                    while (y < 0)
	                    {
	    	                y += ProgramState.screenHeight;
	                    }
	                    
	                    while (y >= ProgramState.screenHeight)
	                    {
	    	                y -= ProgramState.screenHeight;
	                    }
	                    
        				// This call passes the colour first and then the character, which is the
        				// same argument order DrawCharacter uses elsewhere in this file for
        				// coloured cells.
        				Graphics2D.DrawCharacter((short)15, '·', x, y);
        			}
        		}
        	}
        }
        
        /// <summary>
        /// Draws a wrapping lattice of 8 columns and 6 rows offset by TutorialState.gridX and
        /// gridY. Moving those offsets scrolls the lattice, and lines that leave one edge re-enter
        /// at the other.
        /// </summary>
        private void DrawGridLines()
        {
        	// Integer division sets the spacing. Width 120 gives 15 and height 36 gives 6. When
        	// the size is not a multiple of 8 or 6, the gap that wraps past the edge is wider than
        	// the others. Example: width 100 gives spacing 12, the lines span 84 columns, and a
        	// 16-column gap remains.
        	int gridSpacingX = ProgramState.screenWidth / 8;
        	int gridSpacingY = ProgramState.screenHeight / 6;
        	
            
            for (int i = 0; i < 8; i++)
            {
	        	// Example with width 120 and gridX -20: i=0 gives -20, which wraps to 100; i=1
	        	// gives -5, which wraps to 115; i=2 gives 10.
	        	int x = TutorialState.gridX + (i * gridSpacingX);
	        	
	            
	            // The wrap loops step by the full screen size, so they rely on screenWidth and
	            // screenHeight being positive.
	            while (x < 0)
	            {
	                x += ProgramState.screenWidth;
	            }
	            
	            while (x >= ProgramState.screenWidth)
	            {
	                x -= ProgramState.screenWidth;
	            }
	            
	            // Columns 0 and width-1 hold the outer frame, so a grid line that lands on either
	            // of them is dropped instead of overdrawing the border.
	            if (x > 0 && x < ProgramState.screenWidth - 1)
				{
	            	// Tee pieces are placed in the top and bottom frame rows so the line appears
	            	// joined to the border.
	            	Graphics2D.DrawCharacter('╤', (short)x, 0);
		            Graphics2D.DrawCharacter('╧', (short)x, (ProgramState.screenHeight - 1));
		            
		            // The vertical line starts at row 1 to keep the top tee intact.
		            Graphics2D.DrawVerticalLine('│', (short)15, (short)x, 1, (ProgramState.screenHeight - 1));
				}
            }

            // Horizontal lines use the same wrap-and-skip rule on rows, and rows 0 and height-1
            // are excluded for the frame.
            for (int i = 0; i < 6; i++)
            {
            	int y = TutorialState.gridY + (i * gridSpacingY);
            	
            	while (y < 0)
	            {
	                y += ProgramState.screenHeight;
	            }
	            
	            while (y >= ProgramState.screenHeight)
	            {
	                y -= ProgramState.screenHeight;
	            }
	            
	            if (y > 0 && y < ProgramState.screenHeight - 1)
				{
                	// Side tees are placed in the frame columns at each visible row, in the same
                	// way the top and bottom tees are placed for columns.
                	Graphics2D.DrawCharacter('╟', (short)0, (short)y);
                	Graphics2D.DrawCharacter('╢', (short)(ProgramState.screenWidth - 1), (short)y);
                		
                    // The horizontal line is drawn after all vertical lines, so it overwrites them
                    // where they cross. The crosses drawn next restore those junctions.
                    Graphics2D.DrawHorizontalLine('─', (short)15, (short)1, (short)y, (ProgramState.screenWidth - 1));
                    
                    // The column positions are recomputed here with exactly the same formula and
                    // wrapping as the first loop. Each crossing therefore falls on a column that
                    // already has a vertical line. If either formula changes, both must change
                    // together.
                    for (int j = 0; j < 8; j++)
		            {
			        	int x = TutorialState.gridX + (j * gridSpacingX);
			        	
			            while (x < 0)
			            {
			                x += ProgramState.screenWidth;
			            }
			            
			            while (x >= ProgramState.screenWidth)
			            {
			                x -= ProgramState.screenWidth;
			            }
			            
			            if (x > 0 && x < ProgramState.screenWidth - 1)
						{
			            	Graphics2D.DrawCharacter('┼', (short)x, (short)y);
						}
		            }
				}
            }
            
        }
        
        /// <summary>
        /// Writes the coordinate readouts around the frame. Horizontal readouts show gridX-40 and
        /// gridX+40 at 40 columns either side of the centre, on both the top and bottom rows.
        /// Vertical readouts show gridY-20 and gridY+20 at 20 rows above and below the centre, in
        /// both side columns. Example: gridX 5 gives "SX-35" and "SX45".
        /// </summary>
        private void DrawTechnicalNonsense()
        {
            // The label position is fixed relative to the screen centre and does not move with the
            // grid. Only the number changes as gridX changes.
            Graphics2D.DrawText("SX" + (TutorialState.gridX - 40).ToString(), ((int)ProgramState.midScreenX) - 40, 0);
            Graphics2D.DrawText("SX" + (TutorialState.gridX - 40).ToString(), ((int)ProgramState.midScreenX) - 40, (ProgramState.screenHeight - 1));
            
            Graphics2D.DrawText("SX" + (TutorialState.gridX + 40).ToString(), ((int)ProgramState.midScreenX) + 40, 0);
            Graphics2D.DrawText("SX" + (TutorialState.gridX + 40).ToString(), ((int)ProgramState.midScreenX) + 40, (ProgramState.screenHeight - 1));
            
            // DrawTextVertically is used for the side columns, so these labels run down the left
            // and right frame edges.
            Graphics2D.DrawTextVertically("SY" + (TutorialState.gridY - 20).ToString(), 0, ((int)ProgramState.midScreenY) - 20);
            Graphics2D.DrawTextVertically("SY" + (TutorialState.gridY - 20).ToString(), (ProgramState.screenWidth - 1), ((int)ProgramState.midScreenY) - 20);
            
            Graphics2D.DrawTextVertically("SY" + (TutorialState.gridY + 20).ToString(), 0, ((int)ProgramState.midScreenY) + 20);
            Graphics2D.DrawTextVertically("SY" + (TutorialState.gridY + 20).ToString(), (ProgramState.screenWidth - 1), ((int)ProgramState.midScreenY) + 20);
            
            // The title is centred in the top frame row. It is drawn after the SX labels, so it
            // covers them if the screen is narrow enough for them to overlap.
            Graphics2D.DrawCentreText("Zipship MK1 Training Exercise", ((int)ProgramState.midScreenX), 0);
        }
        
        /// <summary>
        /// Selects the scene for a stage number. Several stages share a scene: 2 and 3, 4 and 20, 5
        /// and 21, 6 to 14 with 16 to 19, and 24 and 25. The scene method or the inline menu call
        /// then varies details by stage. Stages 0 and 26 draw no scene, and any other value shows a
        /// localised error text at the screen centre.
        /// </summary>
        private void DrawStage(byte stage)
        {
        	switch(stage)
        	{
        		// Stage 1 draws only a menu bar along the bottom row. With no scene, the grid and
        		// labels stay fully visible.
        		case 1:
        		{
        			this.DrawActions();
        			
        			break;
        		}
        		// Stages 2 and 3 share the small body view. DrawMinorPlanet adds the extra menu
        		// only when the stage is 3.
        		case 2:
        		case 3:
        		{
        			this.DrawMinorPlanet();
        			
        			break;
        		}
        		// Stages 4 and 20 show the same system view with the same bottom menu. In a system
        		// view the rest of the flow is identified only by the stage number.
        		case 4:
        		case 20:
        		{
        			this.DrawSpace();
        			
        			SdarsDrawUtil.DrawMenu(Sdars.TUTORIAL_GO_TO_ENTITY_MENU, 0, (ProgramState.screenHeight - 1), false, false, false);
        			
        			break;
        		}
        		// Stages 5 and 21 also share the system view, but with a different bottom menu
        		// from stages 4 and 20.
        		case 5:
        		case 21:
        		{
        			this.DrawSpace();
        			
        			SdarsDrawUtil.DrawMenu(Sdars.TUTORIAL_ZOOM_IN_MENU, 0, (ProgramState.screenHeight - 1), false, false, false);
        			
        			break;
        		}
        		// Stage 15 is absent from this list, so the planet view is interrupted by the
        		// cargo bay for that one stage. DrawPlanet draws nothing stage-specific for 15.
        		case 6:
        		case 7:
        		case 8:
        		case 9:
        		case 10:
        		case 11:
        		case 12:
        		case 13:
        		case 14:
        		case 16:
        		case 17:
        		case 18:
        		case 19:
        		{
        			this.DrawPlanet();
        			
        			break;
        		}
        		case 15:
        		{
        			this.DrawCargoBay();
        			
        			break;
        		}
        		case 22:
        		{
        			this.DrawStation();
        			
        			break;
        		}
        		case 23:
        		{
        			// The scene image is drawn first. The frame and labels are then repainted over
        			// it, because Draw painted them before the scene and the image would have
        			// covered them.
        			this.DrawStationInterior();
        			
           			TutorialDrawUtil.DrawBox(0, 0, (ProgramState.screenWidth - 1), (ProgramState.screenHeight - 1));
        			this.DrawTechnicalNonsense();
        			
        			break;
        		}
        		case 24:
        		case 25:
        		{
        			// The scrapyard, drawn for stages 24 and 25, is repainted with the frame and
        			// labels in the same way as the station interior.
        			this.DrawScrapyard();
        			
           			TutorialDrawUtil.DrawBox(0, 0, (ProgramState.screenWidth - 1), (ProgramState.screenHeight - 1));
        			this.DrawTechnicalNonsense();
        			
        			break;
        		}
        		// Stages 0 and 26 draw nothing here. For stage 26, Draw also skips the stars, so
        		// only the frame, grid, labels, prompt and menu show.
        		case 0:
        		case 26:
        		{
        			break;
        		}
        		default:
        		{
                    // Any stage number not listed above falls here, including values above 26. The
                    // message is taken from the language table, so it is shown in the current
                    // language.
                    Graphics2D.DrawCentreText(ProgramState.language.GetText("invalidStage"), ((int)ProgramState.midScreenX), ((int)ProgramState.midScreenY));
                    
                    break;
        		}
        	}
        }
        
        /// <summary>
        /// Draws only the bottom-left menu bar for stage 1.
        /// </summary>
        private void DrawActions()
        {
        	SdarsDrawUtil.DrawMenu(Sdars.TUTORIAL_CONTINUE_MENU, 0, (ProgramState.screenHeight - 1), false, false, false);
        }
        
        /// <summary>
        /// Draws the small body centred at the screen centre minus bodyPosX and bodyPosZ, so a
        /// larger bodyPosX moves it left while the ship arrow stays at the centre. Four bars along
        /// the bottom-left show how many presses of each arrow are left.
        /// </summary>
        private void DrawMinorPlanet()
        {
        	// The larger circle of radius 22 is drawn first and the radius-21 circle over it. Only
        	// a one-cell ring of the first colour stays visible around the body's edge.
        	SpaceDrawUtil.DrawFilledCircle(7, (ProgramState.midScreenX - TutorialState.bodyPosX), (ProgramState.midScreenY - TutorialState.bodyPosZ), 22);
        	SpaceDrawUtil.DrawFilledCircle(9, (ProgramState.midScreenX - TutorialState.bodyPosX), (ProgramState.midScreenY - TutorialState.bodyPosZ), 21);
                    
           	// The ship arrow is drawn after the body, so it is always visible on top of it.
           	Graphics2D.DrawCharacter((short)15, Graphics2D.GetArrow4(TutorialState.shipDirection), (int)ProgramState.midScreenX, (int)ProgramState.midScreenY);

            
            // The label sits 13 columns right of and 13 rows below the body centre, so it moves
            // with the body.
            Graphics2D.DrawText("MP01", (ProgramState.midScreenX + 13 - TutorialState.bodyPosX), (ProgramState.midScreenY + 13 - TutorialState.bodyPosZ));
            
            
            // Each bar's top row is height-2 minus (10 minus presses), and its bottom row is fixed
            // at height-2. Example: upPresses 3 gives a top row of height-9, and at 10 presses the
            // top and bottom rows are the same. More presses make a shorter bar.
            Graphics2D.DrawVerticalLine('█', (short)15, 2, (ProgramState.screenHeight - 2 - (10 - TutorialState.upPresses)), (ProgramState.screenHeight - 2));
            // The arrow glyph is drawn after the bar on the bar's bottom row, so it replaces the
            // bar's lowest cell.
            Graphics2D.DrawCharacter('↑', 2, (ProgramState.screenHeight - 2));
            
            Graphics2D.DrawVerticalLine('█', (short)15, 4, (ProgramState.screenHeight - 2 - (10 - TutorialState.downPresses)), (ProgramState.screenHeight - 2));
            Graphics2D.DrawCharacter('↓', 4, (ProgramState.screenHeight - 2));
            
            Graphics2D.DrawVerticalLine('█', (short)15, 6, (ProgramState.screenHeight - 2 - (10 - TutorialState.leftPresses)), (ProgramState.screenHeight - 2));
            Graphics2D.DrawCharacter('←', 6, (ProgramState.screenHeight - 2));
            
            Graphics2D.DrawVerticalLine('█', (short)15, 8, (ProgramState.screenHeight - 2 - (10 - TutorialState.rightPresses)), (ProgramState.screenHeight - 2));
            Graphics2D.DrawCharacter('→', 8, (ProgramState.screenHeight - 2));
            
            // Stage 3 adds a second bottom menu on top of the stage 2 picture. Otherwise the two
            // stages look the same.
            if(TutorialState.stage == (byte)3)
            {
    			SdarsDrawUtil.DrawMenu(Sdars.TUTORIAL_MINOR_PLANET_MENU, 0, (ProgramState.screenHeight - 1), false, false, false);
            }
        }
        
        /// <summary>
        /// Draws the system view, with four bodies placed at fixed offsets from the centre and
        /// shifted by systemPosX and systemPosZ. A line runs from the ship to whichever body
        /// targetEntity selects, and the entity list is drawn at the top right.
        /// </summary>
        private void DrawSpace()
        {
        	// The line end offsets match the body positions below: 0 is the small planet at
        	// (+4,-4), 1 is the planet at (-32,-12) and 2 is the station at (+32,+16). Any other
        	// targetEntity draws no line. The sun at (-40,+15) can never be targeted here.
        	switch(TutorialState.targetEntity)
        	{
        		case (sbyte)0:
        		{
		            // The line is drawn before the bodies, so each body covers the end of the line
		            // that reaches it.
		            Graphics2D.DrawLine((short)15, (int)ProgramState.midScreenX, (int)ProgramState.midScreenY, (ProgramState.midScreenX + 4 - TutorialState.systemPosX), (ProgramState.midScreenY + -4 - TutorialState.systemPosZ));
		            
		            break;
        		}
        		case (sbyte)1:
        		{
		            Graphics2D.DrawLine((short)15, (int)ProgramState.midScreenX, (int)ProgramState.midScreenY, (ProgramState.midScreenX + -32 - TutorialState.systemPosX), (ProgramState.midScreenY + -12 - TutorialState.systemPosZ));
		            
		            break;
        		}
        		case (sbyte)2:
        		{
		            Graphics2D.DrawLine((short)15, (int)ProgramState.midScreenX, (int)ProgramState.midScreenY, (ProgramState.midScreenX + 32 - TutorialState.systemPosX), (ProgramState.midScreenY + 16 - TutorialState.systemPosZ));
		            
		            break;
        		}
        	}
        	

            // Each body's screen position is the centre plus its fixed offset minus the system
            // offset. Example: with systemPosX 4 and systemPosZ -4, the small planet lands exactly
            // on the ship at the screen centre.
            TutorialDrawUtil.DrawSun(ProgramState.midScreenX + -40 - TutorialState.systemPosX, ProgramState.midScreenY + 15 - TutorialState.systemPosZ);

            TutorialDrawUtil.DrawMinorPlanet(ProgramState.midScreenX + 4 - TutorialState.systemPosX, ProgramState.midScreenY + -4 - TutorialState.systemPosZ);
            
            TutorialDrawUtil.DrawPlanet(ProgramState.midScreenX + -32 - TutorialState.systemPosX, ProgramState.midScreenY + -12 - TutorialState.systemPosZ);
            
            TutorialDrawUtil.DrawStation(ProgramState.midScreenX + 32 - TutorialState.systemPosX, ProgramState.midScreenY + 16 - TutorialState.systemPosZ);
            
            
           	// The ship arrow is drawn after the bodies, so it stays visible when a body passes
           	// under the centre.
           	Graphics2D.DrawCharacter((short)15, Graphics2D.GetArrow4(TutorialState.shipDirection), (int)ProgramState.midScreenX, (int)ProgramState.midScreenY);
           	
           	
           	// The list starts 24 columns from the right edge and extends to width-1.
           	DrawEntityList((ProgramState.screenWidth - 24), 1);
        }
        
        /// <summary>
        /// Draws a ten-row panel from row y to y+9. It has a title, a separator, three
        /// right-aligned entries on rows y+3 to y+5 in the same order as targetEntity's values,
        /// another separator and a hint line.
        /// </summary>
        private void DrawEntityList(int x, int y)
        {
        	Graphics2D.DrawRoundedBox(15, x, y, (ProgramState.screenWidth - 1), (y + 9));
        	
        	Graphics2D.DrawColouredText(ProgramState.language.GetText("entitiesMenu"), (short)9, (x + 1), (y + 1));
        	Graphics2D.DrawLine((short)9, (x + 1), (y + 2), (ProgramState.screenWidth - 3), (y + 2));
        	Graphics2D.DrawColouredRightText("• " + ProgramState.language.GetText("tutorialMinorPlanet1") + " " + ProgramState.language.GetText("tutorialMinorPlanet2"), (short)9, (ProgramState.screenWidth - 4), (y + 3));
        	Graphics2D.DrawColouredRightText("○ " + ProgramState.language.GetText("tutorialPlanet"), (short)9, (ProgramState.screenWidth - 4), (y + 4));
        	Graphics2D.DrawColouredRightText("╬ " + ProgramState.language.GetText("tutorialStation"), (short)9, (ProgramState.screenWidth - 4), (y + 5));
        	Graphics2D.DrawLine((short)9, (x + 1), (y + 6), (ProgramState.screenWidth - 3), (y + 6));
        	Graphics2D.DrawColouredText(ProgramState.language.GetText("select"), (short)9, (x + 1), (y + 7));
        	
        	// The selection arrows sit on row y+3+targetEntity. Example: targetEntity 2 puts them
        	// on row y+5, the station entry, so the entry order must stay in step with the line
        	// targets in DrawSpace.
        	Graphics2D.DrawCharacter((short)9, '→', (x + 1), (y + 3 + TutorialState.targetEntity));
        	Graphics2D.DrawCharacter((short)9, '←', (ProgramState.screenWidth - 3), (y + 3 + TutorialState.targetEntity));
        }
        
        /// <summary>
        /// Draws the planet view: the body, its fixed ore clusters and the stage-specific
        /// construction and menus. All positions are the centre plus an offset minus bodyPosX and
        /// bodyPosZ, so the whole scene scrolls together while the ship stays at the centre.
        /// </summary>
        private void DrawPlanet()
        {
        	// Radius 36 under radius 35 leaves a one-cell rim of the first colour, as in
        	// DrawMinorPlanet.
        	SpaceDrawUtil.DrawFilledCircle(7, (ProgramState.midScreenX - TutorialState.bodyPosX), (ProgramState.midScreenY - TutorialState.bodyPosZ), 36);
        	SpaceDrawUtil.DrawFilledCircle(9, (ProgramState.midScreenX - TutorialState.bodyPosX), (ProgramState.midScreenY - TutorialState.bodyPosZ), 35);
            
           	Graphics2D.DrawText("P01", (ProgramState.midScreenX + 19 - TutorialState.bodyPosX), (ProgramState.midScreenY + 19 - TutorialState.bodyPosZ));
           	
			
			// DrawPlanetMinerals receives the body centre, so its offsets line up with the ones
			// below. Example: the stage 6 tile at centre+(-12,+2) is the mineral cell drawn at
			// (x-12, y+2).
			DrawPlanetMinerals(((int)ProgramState.midScreenX) - TutorialState.bodyPosX, ((int)ProgramState.midScreenY) - TutorialState.bodyPosZ);
			
			byte stage = TutorialState.stage;
			
			switch(stage)
			{
				// Stage 6 marks one ore cell and, on flash frames, redraws it with two colours, so
				// it blinks.
				case (byte)6:
				{
		            TutorialDrawUtil.IndicateTile(ProgramState.midScreenX + -12 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
		            
		            if(ProgramState.flash)
		            {
			            Graphics2D.DrawCharacter((short)9, (short)15, '#', ProgramState.midScreenX + -12 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
		            }
		            

        			SdarsDrawUtil.DrawMenu(Sdars.TUTORIAL_ZOOM_OUT_FROM_PLANET_MENU, 0, (ProgramState.screenHeight - 1), false, false, false);
		            
		            break;
				}
				case (byte)7:
				{
           			SdarsDrawUtil.DrawMenu(Sdars.TUTORIAL_OPEN_BUILD_MENU_MENU, 0, (ProgramState.screenHeight - 1), false, false, false);
           			
           			break;
				}
				// Stages 8 and 9 share the build panel and menu. The panel's arrows follow
				// buildMenuChoice.
				case (byte)8:
				case (byte)9:
				{
        			DrawBuildMenu((ProgramState.screenWidth - 24), 1);
           			SdarsDrawUtil.DrawMenu(Sdars.TUTORIAL_BUILD_MENU, 0, (ProgramState.screenHeight - 1), false, false, false);
           			
           			break;
				}
				// Stage 10 places the mine at (-12,+2) and a second piece at (-15,+1). subStage
				// then steps a conduit along row +2: at 0 the indicator is at -15; at 1 a '│' is
				// at -15 and the indicator at -14; at 2 '└─' covers -15 and -14 and the indicator
				// is at -13. subStage values above 2 draw no conduit.
				case (byte)10:
				{
		            Graphics2D.DrawCharacter((short)15, '¥', ProgramState.midScreenX + -12 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)9, (short)15, '≡', ProgramState.midScreenX + -15 - TutorialState.bodyPosX, ProgramState.midScreenY + 1 - TutorialState.bodyPosZ);
		            
		            switch(TutorialState.subStage)
		            {
			            case (byte)0:
			            {
				            TutorialDrawUtil.IndicateTile(ProgramState.midScreenX + -15 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
				            
				            break;
			            }
			            case (byte)1:
			            {
				            Graphics2D.DrawCharacter((short)15, '│', ProgramState.midScreenX + -15 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
				            TutorialDrawUtil.IndicateTile(ProgramState.midScreenX + -14 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
				            
				            break;
			            }
			            case (byte)2:
			            {
				            Graphics2D.DrawCharacter((short)15, '└', ProgramState.midScreenX + -15 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
				            Graphics2D.DrawCharacter((short)15, '─', ProgramState.midScreenX + -14 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
				            TutorialDrawUtil.IndicateTile(ProgramState.midScreenX + -13 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
				            
				            break;
			            }
		            }
		
        			DrawBuildMenu((ProgramState.screenWidth - 24), 1);
           			SdarsDrawUtil.DrawMenu(Sdars.TUTORIAL_BUILD_MENU, 0, (ProgramState.screenHeight - 1), false, false, false);
					
					break;
				}
				// From stage 11 on, the three conduit cells alternate between the conduit glyphs
				// and 'Z' on opposite flash frames. The middle cell is out of phase with the other
				// two, so the animation looks like it is moving. The '⌂' at (-9,+3) is added from
				// this stage.
				case (byte)11:
				case (byte)12:
				{
		            Graphics2D.DrawCharacter((short)15, '¥', ProgramState.midScreenX + -12 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)9, (short)15, '≡', ProgramState.midScreenX + -15 - TutorialState.bodyPosX, ProgramState.midScreenY + 1 - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)15, (ProgramState.flash ? 'Z' : '└'), ProgramState.midScreenX + -15 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)15, (ProgramState.flash ? '─' : 'Z'), ProgramState.midScreenX + -14 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)15, (ProgramState.flash ? 'Z' : '─'), ProgramState.midScreenX + -13 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)15, '⌂', ProgramState.midScreenX + -9 - TutorialState.bodyPosX, ProgramState.midScreenY + 3 - TutorialState.bodyPosZ);
				    
				    // Stage 11 only marks the first road cell at (-11,+2). Stage 12 lays road by
				    // subStage: 0 clears that cell and marks it, 1 lays one '═' and marks -10, and
				    // 2 lays two and marks -9.
				    if(TutorialState.stage == (byte)11)
				    {
			            TutorialDrawUtil.IndicateTile(ProgramState.midScreenX + -11 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
				    }
				    else
				    {
			            switch(TutorialState.subStage)
			            {
				            case (byte)0:
				            {
					            // For stage 12 with subStage 0, the blank is drawn before the
					            // indicator, so the marked cell has nothing left over from an
					            // earlier frame under it.
					            Graphics2D.DrawCharacter((short)15, ' ', ProgramState.midScreenX + -11 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
					            TutorialDrawUtil.IndicateTile(ProgramState.midScreenX + -11 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
					            
					            break;
				            }
				            case (byte)1:
				            {
					            Graphics2D.DrawCharacter((short)15, '═', ProgramState.midScreenX + -11 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
					            TutorialDrawUtil.IndicateTile(ProgramState.midScreenX + -10 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
					            
					            break;
				            }
				            case (byte)2:
				            {
					            Graphics2D.DrawCharacter((short)15, '═', ProgramState.midScreenX + -11 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
					            Graphics2D.DrawCharacter((short)15, '═', ProgramState.midScreenX + -10 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
					            TutorialDrawUtil.IndicateTile(ProgramState.midScreenX + -9 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
					            
					            break;
				            }
			            }
				    }

        			DrawBuildMenu((ProgramState.screenWidth - 24), 1);
           			SdarsDrawUtil.DrawMenu(Sdars.TUTORIAL_DESTROY_MENU, 0, (ProgramState.screenHeight - 1), false, false, false);
           			
           			break;
				}
				// Stages 13 and 14 show the finished road of two '═' and a '╗' at -9, with no
				// indicator.
				case (byte)13:
				case (byte)14:
				{
					

		            Graphics2D.DrawCharacter((short)15, '¥', ProgramState.midScreenX + -12 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)9, (short)15, '≡', ProgramState.midScreenX + -15 - TutorialState.bodyPosX, ProgramState.midScreenY + 1 - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)15, (ProgramState.flash ? 'Z' : '└'), ProgramState.midScreenX + -15 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)15, (ProgramState.flash ? '─' : 'Z'), ProgramState.midScreenX + -14 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)15, (ProgramState.flash ? 'Z' : '─'), ProgramState.midScreenX + -13 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)15, '⌂', ProgramState.midScreenX + -9 - TutorialState.bodyPosX, ProgramState.midScreenY + 3 - TutorialState.bodyPosZ);
		            
		            Graphics2D.DrawCharacter((short)15, '═', ProgramState.midScreenX + -11 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
	                Graphics2D.DrawCharacter((short)15, '═', ProgramState.midScreenX + -10 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
	                Graphics2D.DrawCharacter((short)15, '╗', ProgramState.midScreenX + -9 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);

        			DrawBuildMenu((ProgramState.screenWidth - 24), 1);
           			SdarsDrawUtil.DrawMenu(Sdars.TUTORIAL_DESTROY_MENU, 0, (ProgramState.screenHeight - 1), false, false, false);
           			
           			break;
				}
				// Stage 16 makes the road cells blink with '☺' glyphs. subStage 0 to 5 lays yard
				// cells '▒' one by one in this order: (-12,+1), (-13,+1), (-13,0), (-12,0),
				// (-11,0), (-11,+1). The indicator marks the next cell each time. subStage 5 marks
				// (-11,+1), the last cell, and values above 5 draw no yard.
				case (byte)16:
				{
					

		            Graphics2D.DrawCharacter((short)15, '¥', ProgramState.midScreenX + -12 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)9, (short)15, '≡', ProgramState.midScreenX + -15 - TutorialState.bodyPosX, ProgramState.midScreenY + 1 - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)15, (ProgramState.flash ? 'Z' : '└'), ProgramState.midScreenX + -15 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)15, (ProgramState.flash ? '─' : 'Z'), ProgramState.midScreenX + -14 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)15, (ProgramState.flash ? 'Z' : '─'), ProgramState.midScreenX + -13 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)15, '⌂', ProgramState.midScreenX + -9 - TutorialState.bodyPosX, ProgramState.midScreenY + 3 - TutorialState.bodyPosZ);
		            
		            Graphics2D.DrawCharacter((short)15, (ProgramState.flash ? '☺' : '═'), ProgramState.midScreenX + -11 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
	                Graphics2D.DrawCharacter((short)15, (ProgramState.flash ? '═' : '☺'), ProgramState.midScreenX + -10 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
	                Graphics2D.DrawCharacter((short)15, (ProgramState.flash ? '☺' : '╗'), ProgramState.midScreenX + -9 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);

		            switch(TutorialState.subStage)
		            {
			            case (byte)0:
			            {
				            TutorialDrawUtil.IndicateTile(ProgramState.midScreenX + -12 - TutorialState.bodyPosX, ProgramState.midScreenY + 1 - TutorialState.bodyPosZ);
				            
				            break;
			            }
			            case (byte)1:
			            {
				            Graphics2D.DrawCharacter((short)15, '▒', ProgramState.midScreenX + -12 - TutorialState.bodyPosX, ProgramState.midScreenY + 1 - TutorialState.bodyPosZ);
				            TutorialDrawUtil.IndicateTile(ProgramState.midScreenX + -13 - TutorialState.bodyPosX, ProgramState.midScreenY + 1 - TutorialState.bodyPosZ);
				            
				            break;
			            }
			            case (byte)2:
			            {
				            Graphics2D.DrawCharacter((short)15, '▒', ProgramState.midScreenX + -12 - TutorialState.bodyPosX, ProgramState.midScreenY + 1 - TutorialState.bodyPosZ);
				            Graphics2D.DrawCharacter((short)15, '▒', ProgramState.midScreenX + -13 - TutorialState.bodyPosX, ProgramState.midScreenY + 1 - TutorialState.bodyPosZ);
				            TutorialDrawUtil.IndicateTile(ProgramState.midScreenX + -13 - TutorialState.bodyPosX, ProgramState.midScreenY - TutorialState.bodyPosZ);
				            
				            break;
			            }
			            case (byte)3:
			            {
				            Graphics2D.DrawCharacter((short)15, '▒', ProgramState.midScreenX + -12 - TutorialState.bodyPosX, ProgramState.midScreenY + 1 - TutorialState.bodyPosZ);
				            Graphics2D.DrawCharacter((short)15, '▒', ProgramState.midScreenX + -13 - TutorialState.bodyPosX, ProgramState.midScreenY + 1 - TutorialState.bodyPosZ);
				            Graphics2D.DrawCharacter((short)15, '▒', ProgramState.midScreenX + -13 - TutorialState.bodyPosX, ProgramState.midScreenY - TutorialState.bodyPosZ);
				            TutorialDrawUtil.IndicateTile(ProgramState.midScreenX + -12 - TutorialState.bodyPosX, ProgramState.midScreenY - TutorialState.bodyPosZ);
				            
				            break;
			            }
			            case (byte)4:
			            {
				            Graphics2D.DrawCharacter((short)15, '▒', ProgramState.midScreenX + -12 - TutorialState.bodyPosX, ProgramState.midScreenY + 1 - TutorialState.bodyPosZ);
				            Graphics2D.DrawCharacter((short)15, '▒', ProgramState.midScreenX + -13 - TutorialState.bodyPosX, ProgramState.midScreenY + 1 - TutorialState.bodyPosZ);
				            Graphics2D.DrawCharacter((short)15, '▒', ProgramState.midScreenX + -13 - TutorialState.bodyPosX, ProgramState.midScreenY - TutorialState.bodyPosZ);
				            Graphics2D.DrawCharacter((short)15, '▒', ProgramState.midScreenX + -12 - TutorialState.bodyPosX, ProgramState.midScreenY - TutorialState.bodyPosZ);
				            TutorialDrawUtil.IndicateTile(ProgramState.midScreenX + -11 - TutorialState.bodyPosX, ProgramState.midScreenY - TutorialState.bodyPosZ);
				            
				            break;
			            }
			            case (byte)5:
			            {
				            Graphics2D.DrawCharacter((short)15, '▒', ProgramState.midScreenX + -12 - TutorialState.bodyPosX, ProgramState.midScreenY + 1 - TutorialState.bodyPosZ);
				            Graphics2D.DrawCharacter((short)15, '▒', ProgramState.midScreenX + -13 - TutorialState.bodyPosX, ProgramState.midScreenY + 1 - TutorialState.bodyPosZ);
				            Graphics2D.DrawCharacter((short)15, '▒', ProgramState.midScreenX + -13 - TutorialState.bodyPosX, ProgramState.midScreenY - TutorialState.bodyPosZ);
				            Graphics2D.DrawCharacter((short)15, '▒', ProgramState.midScreenX + -12 - TutorialState.bodyPosX, ProgramState.midScreenY - TutorialState.bodyPosZ);
				            Graphics2D.DrawCharacter((short)15, '▒', ProgramState.midScreenX + -11 - TutorialState.bodyPosX, ProgramState.midScreenY - TutorialState.bodyPosZ);
				            TutorialDrawUtil.IndicateTile(ProgramState.midScreenX + -11 - TutorialState.bodyPosX, ProgramState.midScreenY + 1 - TutorialState.bodyPosZ);
				            
				            break;
			            }
		            }

        			DrawBuildMenu((ProgramState.screenWidth - 24), 1);
           			SdarsDrawUtil.DrawMenu(Sdars.TUTORIAL_DESTROY_MENU, 0, (ProgramState.screenHeight - 1), false, false, false);
           			
           			break;
				}
				// Stages 17 and 19 show all six yard cells, so they match stage 16 after its final
				// step.
				case (byte)17:
				case (byte)19:
				{
					

		            Graphics2D.DrawCharacter((short)15, '¥', ProgramState.midScreenX + -12 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)9, (short)15, '≡', ProgramState.midScreenX + -15 - TutorialState.bodyPosX, ProgramState.midScreenY + 1 - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)15, (ProgramState.flash ? 'Z' : '└'), ProgramState.midScreenX + -15 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)15, (ProgramState.flash ? '─' : 'Z'), ProgramState.midScreenX + -14 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)15, (ProgramState.flash ? 'Z' : '─'), ProgramState.midScreenX + -13 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)15, '⌂', ProgramState.midScreenX + -9 - TutorialState.bodyPosX, ProgramState.midScreenY + 3 - TutorialState.bodyPosZ);
		            
		            Graphics2D.DrawCharacter((short)15, (ProgramState.flash ? '☺' : '═'), ProgramState.midScreenX + -11 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
	                Graphics2D.DrawCharacter((short)15, (ProgramState.flash ? '═' : '☺'), ProgramState.midScreenX + -10 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
	                Graphics2D.DrawCharacter((short)15, (ProgramState.flash ? '☺' : '╗'), ProgramState.midScreenX + -9 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);

		            Graphics2D.DrawCharacter((short)15, '▒', ProgramState.midScreenX + -12 - TutorialState.bodyPosX, ProgramState.midScreenY + 1 - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)15, '▒', ProgramState.midScreenX + -13 - TutorialState.bodyPosX, ProgramState.midScreenY + 1 - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)15, '▒', ProgramState.midScreenX + -13 - TutorialState.bodyPosX, ProgramState.midScreenY - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)15, '▒', ProgramState.midScreenX + -12 - TutorialState.bodyPosX, ProgramState.midScreenY - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)15, '▒', ProgramState.midScreenX + -11 - TutorialState.bodyPosX, ProgramState.midScreenY - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)15, '▒', ProgramState.midScreenX + -11 - TutorialState.bodyPosX, ProgramState.midScreenY + 1 - TutorialState.bodyPosZ);

        			DrawBuildMenu((ProgramState.screenWidth - 24), 1);
           			SdarsDrawUtil.DrawMenu(Sdars.TUTORIAL_DESTROY_MENU, 0, (ProgramState.screenHeight - 1), false, false, false);

           			break;
				}
				// Stage 18 draws the six yard cells as two-colour '#' cells instead of '▒', at the
				// same positions, and shows the ore collection menu.
				case (byte)18:
				{
		            Graphics2D.DrawCharacter((short)15, '¥', ProgramState.midScreenX + -12 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)9, (short)15, '≡', ProgramState.midScreenX + -15 - TutorialState.bodyPosX, ProgramState.midScreenY + 1 - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)15, (ProgramState.flash ? 'Z' : '└'), ProgramState.midScreenX + -15 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)15, (ProgramState.flash ? '─' : 'Z'), ProgramState.midScreenX + -14 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)15, (ProgramState.flash ? 'Z' : '─'), ProgramState.midScreenX + -13 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)15, '⌂', ProgramState.midScreenX + -9 - TutorialState.bodyPosX, ProgramState.midScreenY + 3 - TutorialState.bodyPosZ);
		            
		            Graphics2D.DrawCharacter((short)15, (ProgramState.flash ? '☺' : '═'), ProgramState.midScreenX + -11 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
	                Graphics2D.DrawCharacter((short)15, (ProgramState.flash ? '═' : '☺'), ProgramState.midScreenX + -10 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);
	                Graphics2D.DrawCharacter((short)15, (ProgramState.flash ? '☺' : '╗'), ProgramState.midScreenX + -9 - TutorialState.bodyPosX, ProgramState.midScreenY + 2 - TutorialState.bodyPosZ);

		            Graphics2D.DrawCharacter((short)9, (short)15, '#', ProgramState.midScreenX + -12 - TutorialState.bodyPosX, ProgramState.midScreenY + 1 - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)9, (short)15, '#', ProgramState.midScreenX + -13 - TutorialState.bodyPosX, ProgramState.midScreenY + 1 - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)9, (short)15, '#', ProgramState.midScreenX + -13 - TutorialState.bodyPosX, ProgramState.midScreenY - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)9, (short)15, '#', ProgramState.midScreenX + -12 - TutorialState.bodyPosX, ProgramState.midScreenY - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)9, (short)15, '#', ProgramState.midScreenX + -11 - TutorialState.bodyPosX, ProgramState.midScreenY - TutorialState.bodyPosZ);
		            Graphics2D.DrawCharacter((short)9, (short)15, '#', ProgramState.midScreenX + -11 - TutorialState.bodyPosX, ProgramState.midScreenY + 1 - TutorialState.bodyPosZ);

		            DrawBuildMenu((ProgramState.screenWidth - 24), 1);
           			SdarsDrawUtil.DrawMenu(Sdars.TUTORIAL_COLLECT_ORE_MENU, 0, (ProgramState.screenHeight - 1), false, false, false);
           			
           			break;
				}
			}
			
           	// The ship arrow is drawn last in the planet view, so no ore, road, yard or indicator
           	// can hide it.
           	Graphics2D.DrawCharacter((short)15, Graphics2D.GetArrow4(TutorialState.shipDirection), (int)ProgramState.midScreenX, (int)ProgramState.midScreenY);
        }
        
        /// <summary>
        /// Draws six fixed clusters of ore glyphs around (x, y), each with a two-letter text label
        /// next to it. The positions are hard-coded offsets, so moving a cluster means editing
        /// every cell and its label. The stage 6 to 19 constructions in DrawPlanet also depend on
        /// the cluster at x-13..x-11, y+2..y+5.
        /// </summary>
        private void DrawPlanetMinerals(int x, int y)
        {
        	Graphics2D.DrawCharacter((short)15, '#', x - 13, y + 5);
        	Graphics2D.DrawCharacter((short)15, '#', x - 11, y + 4);
        	Graphics2D.DrawCharacter((short)15, '#', x - 12, y + 4);
        	Graphics2D.DrawCharacter((short)15, '#', x - 13, y + 4);
        	Graphics2D.DrawCharacter((short)15, '#', x - 12, y + 2);
        	Graphics2D.DrawCharacter((short)15, '#', x - 11, y + 2);
        	Graphics2D.DrawCharacter((short)15, '#', x - 12, y + 3);
        	Graphics2D.DrawCharacter((short)15, '#', x - 12, y + 5);
        	Graphics2D.DrawText("Ch", x - 11, y + 6);
        	
        	Graphics2D.DrawCharacter((short)15, '#', x - 4, y - 4);
        	Graphics2D.DrawCharacter((short)15, '#', x - 5, y - 4);
        	Graphics2D.DrawCharacter((short)15, '#', x - 6, y - 4);
        	Graphics2D.DrawCharacter((short)15, '#', x - 6, y - 5);
        	Graphics2D.DrawCharacter((short)15, '#', x - 6, y - 6);
        	Graphics2D.DrawCharacter((short)15, '#', x - 7, y - 6);
        	Graphics2D.DrawText("Ch", x - 3, y - 3);
        	
        	Graphics2D.DrawCharacter((short)15, '•', x + 4, y - 13);
        	Graphics2D.DrawCharacter((short)15, '•', x + 5, y - 13);
        	Graphics2D.DrawCharacter((short)15, '•', x + 6, y - 14);
        	Graphics2D.DrawCharacter((short)15, '•', x + 6, y - 15);
        	Graphics2D.DrawCharacter((short)15, '•', x + 6, y - 16);
        	Graphics2D.DrawCharacter((short)15, '•', x + 7, y - 17);
        	Graphics2D.DrawText("Go", x + 7, y - 13);
        	
        	Graphics2D.DrawCharacter((short)15, '#', x + 2, y + 14);
        	Graphics2D.DrawCharacter((short)15, '#', x + 3, y + 14);
        	Graphics2D.DrawCharacter((short)15, '#', x + 4, y + 14);
        	Graphics2D.DrawCharacter((short)15, '#', x + 3, y + 15);
        	Graphics2D.DrawCharacter((short)15, '#', x + 4, y + 15);
        	Graphics2D.DrawText("Ch", x + 5, y + 16);
        	
        	Graphics2D.DrawCharacter((short)15, '•', x - 20, y - 5);
        	Graphics2D.DrawCharacter((short)15, '•', x - 20, y - 6);
        	Graphics2D.DrawCharacter((short)15, '•', x - 20, y - 7);
        	Graphics2D.DrawCharacter((short)15, '•', x - 21, y - 7);
        	Graphics2D.DrawCharacter((short)15, '•', x - 19, y - 7);
        	Graphics2D.DrawCharacter((short)15, '•', x - 18, y - 7);
        	Graphics2D.DrawCharacter((short)15, '•', x - 18, y - 8);
        	Graphics2D.DrawText("Le", x - 18, y - 5);

        	Graphics2D.DrawCharacter((short)15, '♦', x + 14, y + 1);
        	Graphics2D.DrawCharacter((short)15, '♦', x + 14, y + 2);
        	Graphics2D.DrawCharacter((short)15, '♦', x + 14, y + 3);
        	Graphics2D.DrawText("Si", x + 15, y + 4);
        	
        }
        
        /// <summary>
        /// Draws an eleven-row panel from y to y+10. It has a title, a separator, four items on
        /// rows y+3 to y+6 (yard, road, conduit, mine), a separator and an instruction line. Arrows
        /// on row y+3+buildMenuChoice mark the choice. Example: choice 3 puts them on row y+6, the
        /// mine.
        /// </summary>
        private void DrawBuildMenu(int x, int y)
        {
        	Graphics2D.DrawRoundedBox(15, x, y, (ProgramState.screenWidth - 1), (y + 10));
        	
        	Graphics2D.DrawColouredText(ProgramState.language.GetText("buildMenu"), (short)9, (x + 1), (y + 1));
        	Graphics2D.DrawLine((short)9, (x + 1), (y + 2), (ProgramState.screenWidth - 3), (y + 2));
        	Graphics2D.DrawColouredText("▒ " + ProgramState.language.GetText("tutorialYard"), (short)9, (x + 2), (y + 3));
        	Graphics2D.DrawColouredText("╬ " + ProgramState.language.GetText("tutorialRoad"), (short)9, (x + 2), (y + 4));
        	Graphics2D.DrawColouredText("│ " + ProgramState.language.GetText("tutorialConduit"), (short)9, (x + 2), (y + 5));
        	Graphics2D.DrawColouredText("¥ " + ProgramState.language.GetText("tutorialMine"), (short)9, (x + 2), (y + 6));
        	Graphics2D.DrawLine((short)9, (x + 1), (y + 7), (ProgramState.screenWidth - 3), (y + 7));
        	Graphics2D.DrawColouredText(ProgramState.language.GetText("buildMenuInstructions"), (short)9, (x + 1), (y + 8));
        	
        	Graphics2D.DrawCharacter((short)9, '→', (x + 1), (y + 3 + TutorialState.buildMenuChoice));
        	Graphics2D.DrawCharacter((short)9, '←', (ProgramState.screenWidth - 3), (y + 3 + TutorialState.buildMenuChoice));
        }
        
        /// <summary>
        /// Draws the cargo bay as a 5-column grid of 18x7 cells inside two nested rounded boxes.
        /// Only cells 0 to 9 hold content. The highlight box can land on any of the 30 positions,
        /// so cargoChoice values 10 to 29 outline an empty cell, and values outside 0..29 outline
        /// nothing.
        /// </summary>
        private void DrawCargoBay()
        {
        	Graphics2D.DrawRoundedBox(15, 12, 5, (ProgramState.screenWidth - 12), (ProgramState.screenHeight - 9));
        	Graphics2D.DrawRoundedBox(9, 14, 6, (ProgramState.screenWidth - 14), (ProgramState.screenHeight - 10));
        	
        	for (int i = 0; i < 30; i++)
            {
            	if(TutorialState.cargoChoice == i)
            	{
		        	// The highlight is one cell larger on every side than the content box drawn
		        	// next. Example: i=6 is column 1, row 1, and its highlight spans columns 33 to
		        	// 51 and rows 14 to 22.
		        	Graphics2D.DrawRoundedBox(1, (15 + (i % 5) * 18), (7 + (i / 5) * 7), (33 + (i % 5) * 18), (15 + (i / 5) * 7));
            	}
            	
            	// The highlight is drawn before the content box, so for the selected filled cell
            	// the content box is painted inside the highlight rather than under it.
            	if(i < 10)
            	{
		        	Graphics2D.DrawRoundedBox(15, (16 + (i % 5) * 18), (8 + (i / 5) * 7), (32 + (i % 5) * 18), (14 + (i / 5) * 7));
		        	Graphics2D.DrawBox(9, (17 + (i % 5) * 18), (9 + (i / 5) * 7), (31 + (i % 5) * 18), (13 + (i / 5) * 7));
		        	
		        	if(i == 6)
		        	{
			        	// Cell 6 is the one labelled with the workers text and a count of 5. All
			        	// other filled cells show the same generic label and count.
			        	Graphics2D.DrawCentreText(ProgramState.language.GetText("tutorialWorkers"), (24 + (i % 5) * 18), (10 + (i / 5) * 7));
			        	Graphics2D.DrawCentreText("x5", (24 + (i % 5) * 18), (11 + (i / 5) * 7));
		        	}
		        	else
		        	{
			        	Graphics2D.DrawCentreText(ProgramState.language.GetText("tutorialOtherCargo"), (24 + (i % 5) * 18), (10 + (i / 5) * 7));
			        	Graphics2D.DrawCentreText("x123", (24 + (i % 5) * 18), (11 + (i / 5) * 7));	
		        	}
            	}
            }
            
        	SdarsDrawUtil.DrawMenu(Sdars.TUTORIAL_CARGO_BAY_MENU, 0, (ProgramState.screenHeight - 1), false, false, false);
        }
        
        /// <summary>
        /// Draws the station as vertical columns 2 to 30 cells right of the ship. Each column
        /// extends height cells above and below the ship's row. Every column index in that range
        /// has a case, so no column keeps the default height of 0 without choosing it.
        /// </summary>
        private void DrawStation()
        {
	        for (int i = 2; i < 31; i++)
	        {
	        	int height = 0;
	        	
	        	switch(i)
	        	{
	        		case 2:
	        		case 30:
	        		{
	        			height = 2;
			            
			            break;
	        		}
	        		case 3:
	        		case 6:
	        		case 12:
	        		case 14:
	        		case 16:
	        		case 18:
	        		case 19:
	        		case 21:
	        		case 23:
	        		case 29:
	        		{
	        			height = 0;
			            
			            break;
	        		}
	        		case 4:
	        		case 5:
	        		case 17:
	        		case 24:
	        		case 25:
	        		case 26:
	        		case 27:
	        		case 28:
	        		{
	        			height = 1;
			            
			            break;
	        		}
	        		case 7:
	        		case 8:
	        		case 9:
	        		case 10:
	        		case 11:
	        		case 15:
	        		case 20:
	        		{
	        			height = 2;
			            
			            break;
	        		}
	        		case 13:
	        		case 22:
	        		{
	        			height = 6;
			            
			            break;
	        		}
	        	}
	        	

		        // Each column spans 2*height+1 rows. Example: column 13 has height 6, so it covers
		        // 13 rows: the centre row is a '█' and the other twelve are two-colour '≡'. The
		        // centre row is always '█', even in columns 13 and 22.
		        for (int j = -height; j <= height; j++)
		        {
		        	if(j == 0)
		        	{
			            Graphics2D.DrawCharacter((short)15, '█', ((int)ProgramState.midScreenX) + i - TutorialState.bodyPosX, ProgramState.midScreenY + j - TutorialState.bodyPosZ);
		        	}
		        	else if(i == 13 ||
		        	        i == 22)
		        	{
		        		Graphics2D.DrawCharacter((short)9, (short)15, '≡', ((int)ProgramState.midScreenX) + i - TutorialState.bodyPosX, ProgramState.midScreenY + j - TutorialState.bodyPosZ);
		        	}
		        	else
		        	{
			            Graphics2D.DrawCharacter((short)15, '█', ((int)ProgramState.midScreenX) + i - TutorialState.bodyPosX, ProgramState.midScreenY + j - TutorialState.bodyPosZ);
		        	}
		        }
		        
		        // This block is inside the column loop, so it runs once per column at column 2's
		        // centre cell. It overwrites the '█' placed there for i=2, alternating between
		        // one-colour and two-colour drawing with the flash toggle.
		        if(ProgramState.flash)
		        {
		            Graphics2D.DrawCharacter((short)15, '◘', (((int)ProgramState.midScreenX) + 2) - TutorialState.bodyPosX, ProgramState.midScreenY - TutorialState.bodyPosZ);
		        }
		        else
		        {
		            Graphics2D.DrawCharacter((short)9, (short)15, '◘', (((int)ProgramState.midScreenX) + 2) - TutorialState.bodyPosX, ProgramState.midScreenY - TutorialState.bodyPosZ);
		        }
	        }
	        
           	// The arrow is drawn after the station; with bodyPos at zero the station starts two
           	// columns to the ship's right, so the two do not overlap.
           	Graphics2D.DrawCharacter((short)15, Graphics2D.GetArrow4(TutorialState.shipDirection), (int)ProgramState.midScreenX, (int)ProgramState.midScreenY);
    		SdarsDrawUtil.DrawMenu(Sdars.TUTORIAL_DOCK_MENU, 0, (ProgramState.screenHeight - 1), false, false, false);
        }
        
        /// <summary>
        /// Fills the screen with the station interior image. DrawStage repaints the frame and
        /// labels after this.
        /// </summary>
        private void DrawStationInterior()
        {
            ImageDrawUtil.DrawScene(Resource.tutorialStationScene, (short)9);
        }
        
        /// <summary>
        /// Draws a 71x21 trading panel over the scrapyard image, centred with its top-left at 35
        /// columns left of and 10 rows above the screen centre. It has a header, a Chronc portrait
        /// box and a five-row price table with buy and sell columns.
        /// </summary>
        private void DrawScrapyard()
        {
        	int x = ProgramState.midScreenX - 35;
        	int y = ProgramState.midScreenY - 10;
        	
            ImageDrawUtil.DrawScene(Resource.tutorialScrapyardScene, (short)9);
        	
        	Graphics2D.DrawRoundedBox(15, x, y, (x + 70), (y + 20));
        	Graphics2D.DrawRoundedBox(9, (x + 1), (y + 1), (x + 69), (y + 19));
        	
        	Graphics2D.DrawText(ProgramState.language.GetText("tutorialScrapyard"), (x + 2), (y + 1));
        	Graphics2D.DrawBox(15, (x + 20), (y + 3), (x + 69), (y + 15));
        	
        	// Stage 24 shows the chits as subStage*3 and the ore count as 6-subStage. Stage 25
        	// shows a fixed 18 and x0. Example: subStage 2 shows ¢6 and x4, and subStage 6 gives
        	// ¢18 and x0, the same as stage 25.
        	if(TutorialState.stage == (byte)24)
        	{
        		Graphics2D.DrawRightText(ProgramState.language.GetText("chits") + ": ¢" + (TutorialState.subStage * 3).ToString(), (x + 66), (y + 1));
        	}
        	else
        	{
        		Graphics2D.DrawRightText(ProgramState.language.GetText("chits") + ": ¢" + 18.ToString(), (x + 66), (y + 1));
        	}
        	
        	Graphics2D.DrawColouredRightText(ProgramState.language.GetText("you"), (short)9, (x + 55), (y + 3));
        	Graphics2D.DrawColouredRightText(ProgramState.language.GetText("buy"), (short)9, (x + 62), (y + 3));
        	Graphics2D.DrawColouredRightText(ProgramState.language.GetText("sell"), (short)9, (x + 68), (y + 3));
        	
        	Graphics2D.DrawColouredText(ProgramState.language.GetText("tutorialOtherCargo"), (short)9, (x + 21), (y + 4));
        	Graphics2D.DrawColouredText("x0", (short)9, (x + 49), (y + 4));
        	Graphics2D.DrawColouredRightText("¢5", (short)9, (x + 62), (y + 4));
        	Graphics2D.DrawColouredRightText("¢2", (short)9, (x + 68), (y + 4));
			Graphics2D.DrawLine((short)9, (x + 20), (y + 5), (x + 68), (y + 5));

        	Graphics2D.DrawColouredText(ProgramState.language.GetText("tutorialOtherCargo"), (short)9, (x + 21), (y + 6));
        	Graphics2D.DrawColouredText("x0", (short)9, (x + 49), (y + 6));
        	Graphics2D.DrawColouredRightText("¢5", (short)9, (x + 62), (y + 6));
        	Graphics2D.DrawColouredRightText("¢4", (short)9, (x + 68), (y + 6));
			Graphics2D.DrawLine((short)9, (x + 20), (y + 7), (x + 68), (y + 7));

        	Graphics2D.DrawColouredText(ProgramState.language.GetText("tutorialOre"), (short)9, (x + 21), (y + 8));
        	
        	if(TutorialState.stage == (byte)24)
        	{
        		Graphics2D.DrawColouredText("x" + (6 - TutorialState.subStage).ToString(), (short)9, (x + 49), (y + 8));
        	}
        	else
        	{
        		Graphics2D.DrawColouredText("x0", (short)9, (x + 49), (y + 8));
        	}
        	
        	Graphics2D.DrawColouredRightText("¢5", (short)9, (x + 62), (y + 8));
        	Graphics2D.DrawColouredRightText("¢3", (short)9, (x + 68), (y + 8));
			Graphics2D.DrawLine((short)9, (x + 20), (y + 9), (x + 68), (y + 9));

        	Graphics2D.DrawColouredText(ProgramState.language.GetText("tutorialOtherCargo"), (short)9, (x + 21), (y + 10));
        	Graphics2D.DrawColouredText("x0", (short)9, (x + 49), (y + 10));
        	Graphics2D.DrawColouredRightText("¢5", (short)9, (x + 62), (y + 10));
        	Graphics2D.DrawColouredRightText("¢2", (short)9, (x + 68), (y + 10));
			Graphics2D.DrawLine((short)9, (x + 20), (y + 11), (x + 68), (y + 11));

        	Graphics2D.DrawColouredText(ProgramState.language.GetText("tutorialOtherCargo"), (short)9, (x + 21), (y + 12));
        	Graphics2D.DrawColouredText("x0", (short)9, (x + 49), (y + 12));
        	Graphics2D.DrawColouredRightText("¢5", (short)9, (x + 62), (y + 12));
        	Graphics2D.DrawColouredRightText("¢3", (short)9, (x + 68), (y + 12));
			Graphics2D.DrawLine((short)9, (x + 20), (y + 13), (x + 68), (y + 13));

        	Graphics2D.DrawColouredText(ProgramState.language.GetText("tutorialOtherCargo"), (short)9, (x + 21), (y + 14));
        	Graphics2D.DrawColouredText("x0", (short)9, (x + 49), (y + 14));
        	Graphics2D.DrawColouredRightText("¢2", (short)9, (x + 68), (y + 14));
			
			// The arrow at the start of the ore row blinks with the flash toggle to point at the
			// row being traded.
			if(ProgramState.flash)
			{
				Graphics2D.DrawCharacter((short)9, '→', (x + 20), (y + 8));
			}
			
        	// The portrait box is drawn after the table text; the table begins at x+20, so the
        	// portrait and its box at x+1..x+19 do not overlap it.
        	Graphics2D.DrawRoundedBox(15, (x + 1), (y + 3), (x + 19), (y + 11));
			
        	ImageDrawUtil.DrawImage(Resource.tutorialChronc, (x + 2), y + 4);
        	
        	// The column separators are drawn last over the row lines. Together with the
        	// right-aligned price positions at x+55, x+62 and x+68, they split the table into
        	// count, buy and sell columns.
        	Graphics2D.DrawLine((short)9, (x + 48), (y + 3), (x + 48), (y + 14));
        	Graphics2D.DrawLine((short)9, (x + 56), (y + 3), (x + 56), (y + 14));
        	Graphics2D.DrawLine((short)9, (x + 63), (y + 3), (x + 63), (y + 14));
        	
        	Graphics2D.DrawRightText(ProgramState.language.GetText("tutorialBuy"), (x + 68), (y + 16));
        	Graphics2D.DrawRightText(ProgramState.language.GetText("tutorialSell"), (x + 68), (y + 17));
        }
        
		/// <summary>
		/// Draws the prompt panel with its top-left at (x, y). It is midScreenX+2 columns wider
		/// than x and five rows tall. The TutorialDrawUtil box shares the same right and bottom
		/// edges but starts one cell further up and left. The multiline prompt text from
		/// TutorialState.livePrompt starts at the panel's own top-left corner.
		/// </summary>
		private void DrawPrompt(int x, int y)
		{
			Graphics2D.DrawBox(9, x, y, (x + ProgramState.midScreenX + 2), (y + 5));
			TutorialDrawUtil.DrawBox((x - 1), (y - 1), (x + ProgramState.midScreenX + 2), (y + 5));
			
			Graphics2D.DrawMultilineText(TutorialState.livePrompt, x, y);
		}
        
        /// <summary>
        /// Picks the bottom-right corner menu by stage thresholds, checked from the highest down,
        /// with the first match returning. Stage 26 gets the general menu; 25 and anything above 26
        /// get the leave-station menu; 23 and 24 get the station menu; 14 to 22 get the general
        /// cargo-bay menu; and 0 to 13 get the general menu. Example: stage 24 skips the first two
        /// checks and shows the station menu.
        /// </summary>
        private void DrawUi()
        {
        	// The exact check for 26 has to come before the >= 25 test, or stage 26 would get the
        	// leave-station menu.
        	if(TutorialState.stage == (byte)26)
        	{
    			// These calls pass the right edge column and true in the second flag, while the
    			// bottom-left menus pass 0 and false. The flag values are what separate the two
    			// placements.
    			SdarsDrawUtil.DrawMenu(Sdars.TUTORIAL_GENERAL_MENU, (ProgramState.screenWidth - 1), (ProgramState.screenHeight - 1), false, true, false);
    			
    			return;
        	}
        	
        	if(TutorialState.stage >= (byte)25)
        	{
    			SdarsDrawUtil.DrawMenu(Sdars.TUTORIAL_LEAVE_STATION_MENU, (ProgramState.screenWidth - 1), (ProgramState.screenHeight - 1), false, true, false);
    			
    			return;
        	}
        	
        	if(TutorialState.stage >= (byte)23)
        	{
    			SdarsDrawUtil.DrawMenu(Sdars.TUTORIAL_STATION_MENU, (ProgramState.screenWidth - 1), (ProgramState.screenHeight - 1), false, true, false);
    			
    			return;
        	}
        	
        	if(TutorialState.stage >= (byte)14)
        	{
    			SdarsDrawUtil.DrawMenu(Sdars.TUTORIAL_GENERAL_CARGO_BAY_MENU, (ProgramState.screenWidth - 1), (ProgramState.screenHeight - 1), false, true, false);
    			
    			return;
        	}
        	
			SdarsDrawUtil.DrawMenu(Sdars.TUTORIAL_GENERAL_MENU, (ProgramState.screenWidth - 1), (ProgramState.screenHeight - 1), false, true, false);
			
        }
    }
}
