/*
 * Renders the ship's bridge screen each frame: a backdrop picked from the entity the player is at,
 * the bridge image with crew and shield outline, and optionally a UI panel with menus and crew
 * chat. Draw runs DrawBackground, then DrawBridge, then DrawUi. Nearly all input is read from the
 * static GameState and ProgramState. The only state the instance keeps is the timer and random
 * source that pace crew movement. DrawBridge advances crew through CrewUtil.Process, so drawing
 * this screen also moves the crew.
 */
using System;
namespace Game
{
	internal class BridgeRenderer
	{
		/// <summary>
		/// Time in ProgramUtil.GetMillis units of the last crew-movement check; it starts at 0, so
		/// the first DrawBridge call always makes a check.
		/// </summary>
		private long lastMovementTime;

		private readonly Random random;

		public BridgeRenderer()
		{
			random = new Random();
		}

		/// <summary>
		/// DrawBridge runs even when the UI is hidden, so crew keep moving with ProgramState.showUi
		/// off.
		/// </summary>
		public void Draw()
		{
			DrawBackground(GameState.bridgeDrawOffsetX, GameState.bridgeDrawOffsetY);
			DrawBridge();
			if (ProgramState.showUi)
			{
				DrawUi();
			}
		}

		/// <summary>
		/// Draws the current entity, chosen by entity.type, with every shape placed relative to (x,
		/// y). A null entity or an unlisted type draws no body, but the ram lines below are still
		/// drawn. hasLight chooses between shaded and flat drawing for the round, flat and type 4
		/// bodies.
		/// </summary>
		public void DrawBackground(int x, int y)
		{
			System currentSystem = PlayerUtil.GetCurrentSystem();
			Entity entity = PlayerUtil.GetCurrentEntity();
			bool hasLight = SystemUtil.HasLightSource(currentSystem);
			if (entity != null)
			{
				switch (entity.type)
				{
				case 1:
					SpaceDrawUtil.DrawScaledFlatEntity(entity, x - 10, y - 10, hasLight, 0.5f);
					break;
				case 7:
					SpaceDrawUtil.DrawScaledFlatEntity(entity, x - 20, y - 10, hasLight, 1f);
					break;
				case 2:
					SpaceDrawUtil.DrawScaledRoundEntity(entity, x - 34, y - 16, hasLight, 0.5f);
					break;
				case 3:
					SpaceDrawUtil.DrawScaledRoundEntity(entity, x - 40, y - 20, hasLight, 0.5f);
					break;
				case 12:
					SpaceDrawUtil.DrawScaledRoundEntity(entity, x - 10, y - 16, hasLight, 0.5f);
					break;
				// Type 4 is a sphere when the system has a light and a flat disc when it does not,
				// with a colour taken from subType.
				case 4:
				{
					short gasGiantColour = SpaceDrawUtil.GetGasGiantColour(entity.subType);
					if (hasLight)
					{
						SpaceDrawUtil.DrawSphere(Colour.Brighten(gasGiantColour), gasGiantColour, x - 30, y - 10, 20, 135, 10);
					}
					else
					{
						SpaceDrawUtil.DrawFilledCircle(gasGiantColour, x - 30, y - 10, 20);
					}
					// The sum of the system and entity indices picks the ring style. For example,
					// inSystem 3 and inEntity 7 give 10 % 10 == 0, so a ring circle is drawn.
					// inSystem 3 and inEntity 4 give 7, so the stacked text band is drawn. The
					// break inside the if leaves the switch and skips the band.
					if ((GameState.inSystem + GameState.inEntity) % 10 == 0)
					{
						SpaceDrawUtil.DrawCircle(15, x - 30, y - 10, 24, '≡');
						break;
					}
					Graphics2D.DrawText("≡≡≡", x - 10, y - 13);
					Graphics2D.DrawText("≡≡", x - 7, y - 12);
					Graphics2D.DrawText("≡", x - 5, y - 11);
					Graphics2D.DrawText("≡≡", x - 7, y - 10);
					Graphics2D.DrawText("≡≡≡≡", x - 11, y - 9);
					Graphics2D.DrawText("≡≡≡≡≡≡≡≡≡≡≡", x - 22, y - 8);
					Graphics2D.DrawText("≡≡≡≡≡≡≡≡≡≡≡≡≡≡≡≡", x - 38, y - 7);
					break;
				}
				case 5:
					Graphics2D.DrawRoundedBox(7, x - 5, y - 13, x + 8, y - 7);
					Graphics2D.DrawRoundedBox(8, x - 6, y - 12, x + 7, y - 6);
					// One in five index sums (sum % 5 == 0) shows five coloured dots; the rest
					// show two scrap-text lines.
					if ((GameState.inSystem + GameState.inEntity) % 5 == 0)
					{
						// The start index comes from the cosmos name length. With a name of length
						// 7 and a winding of length 5, the start is 2 and the dots use entries 2,
						// 3, 4, 0 and 1. The modulo on each index wraps past the end of the array.
						int windingStart = GameState.cosmosName.Length % Constant.SANCTUARY_COLOUR_WINDING.Length;
						Graphics2D.DrawCharacter(Constant.SANCTUARY_COLOUR_WINDING[windingStart % Constant.SANCTUARY_COLOUR_WINDING.Length], 0, '•', x, y - 11);
						Graphics2D.DrawCharacter(Constant.SANCTUARY_COLOUR_WINDING[(windingStart + 1) % Constant.SANCTUARY_COLOUR_WINDING.Length], 0, '•', x - 3, y - 10);
						Graphics2D.DrawCharacter(Constant.SANCTUARY_COLOUR_WINDING[(windingStart + 2) % Constant.SANCTUARY_COLOUR_WINDING.Length], 0, '•', x + 3, y - 10);
						Graphics2D.DrawCharacter(Constant.SANCTUARY_COLOUR_WINDING[(windingStart + 3) % Constant.SANCTUARY_COLOUR_WINDING.Length], 0, '•', x - 1, y - 8);
						Graphics2D.DrawCharacter(Constant.SANCTUARY_COLOUR_WINDING[(windingStart + 4) % Constant.SANCTUARY_COLOUR_WINDING.Length], 0, '•', x + 1, y - 8);
					}
					else
					{
						// Seeds 2n and 2n + 1, where n is the index sum, give each body its own
						// pair of scrap lines.
						Graphics2D.DrawText(LanguageUtil.GetRandomScrapString((GameState.inSystem + GameState.inEntity) * 2), x - 5, y - 10);
						Graphics2D.DrawText(LanguageUtil.GetRandomScrapString((GameState.inSystem + GameState.inEntity) * 2 + 1), x - 5, y - 9);
					}
					break;
				// Each lobe is a colour-12 circle with a colour-4 circle drawn one cell right and
				// one down. varA adds an extra lobe, and a colour-0 circle covers the centre.
				case 8:
					if (entity.varA)
					{
						SpaceDrawUtil.DrawFilledCircle(12, x + 23, y - 15, 6);
						SpaceDrawUtil.DrawFilledCircle(4, x + 24, y - 14, 6);
					}
					SpaceDrawUtil.DrawFilledCircle(12, x + 19, y - 13, 6);
					SpaceDrawUtil.DrawFilledCircle(4, x + 20, y - 12, 6);
					SpaceDrawUtil.DrawFilledCircle(12, x - 9, y - 11, 12);
					SpaceDrawUtil.DrawFilledCircle(4, x - 8, y - 10, 12);
					SpaceDrawUtil.DrawFilledCircle(12, x + 7, y - 11, 12);
					SpaceDrawUtil.DrawFilledCircle(4, x + 8, y - 10, 12);
					SpaceDrawUtil.DrawFilledCircle(12, x + 7, y - 17, 12);
					SpaceDrawUtil.DrawFilledCircle(4, x + 8, y - 16, 12);
					SpaceDrawUtil.DrawFilledCircle(12, x - 9, y - 17, 12);
					SpaceDrawUtil.DrawFilledCircle(4, x - 8, y - 16, 12);
					SpaceDrawUtil.DrawFilledCircle(0, x, y - 12, 10);
					// The varC checks add up. For example, varC 3 passes the first three tests, so
					// three block shapes are drawn and the fourth is not.
					if (entity.varC > 0)
					{
						Graphics2D.DrawText("███", x - 6, y - 17);
						Graphics2D.DrawText("██████", x - 9, y - 16);
						Graphics2D.DrawText("█████", x - 9, y - 15);
						Graphics2D.DrawText("███", x - 8, y - 14);
						Graphics2D.DrawText("█", x - 7, y - 13);
					}
					if (entity.varC > 1)
					{
						Graphics2D.DrawText("███", x + 4, y - 17);
						Graphics2D.DrawText("██████", x + 4, y - 16);
						Graphics2D.DrawText("█████", x + 5, y - 15);
						Graphics2D.DrawText("███", x + 6, y - 14);
						Graphics2D.DrawText("█", x + 7, y - 13);
					}
					if (entity.varC > 2)
					{
						Graphics2D.DrawText("█", x - 7, y - 11);
						Graphics2D.DrawText("███", x - 8, y - 10);
						Graphics2D.DrawText("████", x - 8, y - 9);
						Graphics2D.DrawText("███", x - 6, y - 8);
					}
					if (entity.varC > 3)
					{
						Graphics2D.DrawText("█", x + 7, y - 11);
						Graphics2D.DrawText("███", x + 6, y - 10);
						Graphics2D.DrawText("████", x + 5, y - 9);
						Graphics2D.DrawText("███", x + 4, y - 8);
					}
					break;
				case 9:
					SpaceDrawUtil.DrawFilledCircle(9, x + 23, y - 15, 6);
					SpaceDrawUtil.DrawFilledCircle(8, x + 24, y - 14, 6);
					SpaceDrawUtil.DrawFilledCircle(5, x + 19, y - 13, 7);
					SpaceDrawUtil.DrawFilledCircle(8, x + 20, y - 12, 7);
					SpaceDrawUtil.DrawFilledCircle(9, x + 9, y - 11, 10);
					SpaceDrawUtil.DrawFilledCircle(8, x + 10, y - 10, 10);
					SpaceDrawUtil.DrawFilledCircle(5, x - 1, y - 9, 12);
					SpaceDrawUtil.DrawFilledCircle(8, x, y - 8, 12);
					SpaceDrawUtil.DrawFilledCircle(9, x - 9, y - 9, 8);
					SpaceDrawUtil.DrawFilledCircle(8, x - 8, y - 8, 8);
					// The last circle blinks between colours 3 and 9 with ProgramState.flash, but
					// only when varB is over 20; otherwise it stays colour 9.
					SpaceDrawUtil.DrawFilledCircle((entity.varB > 20 && ProgramState.flash) ? ((short)3) : ((short)9), x + 10, y - 8, 3);
					break;
				case 10:
					// Type 10 blinks the same way with no condition on varB.
					SpaceDrawUtil.DrawFilledCircle(ProgramState.flash ? ((short)3) : ((short)9), x + 5, y - 10, 3);
					break;
				case 11:
					SpaceDrawUtil.DrawFilledCircle(15, x + 5, y - 10, 5);
					SpaceDrawUtil.DrawFilledCircle(12, x + 6, y - 9, 4);
					Graphics2D.DrawCharacter(0, '█', x + 4, y - 10);
					Graphics2D.DrawCharacter(0, '█', x + 8, y - 10);
					Graphics2D.DrawCharacter(0, '▄', x + 3, y - 10);
					Graphics2D.DrawCharacter(0, '▄', x + 9, y - 10);
					Graphics2D.DrawCharacter(0, '▀', x + 3, y - 9);
					Graphics2D.DrawCharacter(0, '▀', x + 9, y - 9);
					break;
				case 13:
					SpaceDrawUtil.DrawSphere(13, 5, x - 10, y - 9, 3, 135, 10);
					SpaceDrawUtil.DrawSphere(13, 5, x - 25, y - 7, 3, 135, 10);
					SpaceDrawUtil.DrawSphere(13, 5, x + 15, y - 15, 2, 135, 10);
					SpaceDrawUtil.DrawSphere(13, 5, x + 10, y - 16, 2, 135, 10);
					SpaceDrawUtil.DrawSphere(13, 5, x + 10, y - 7, 3, 135, 10);
					SpaceDrawUtil.DrawSphere(13, 5, x - 19, y - 15, 2, 135, 10);
					SpaceDrawUtil.DrawSphere(13, 5, x + 35, y - 20, 2, 135, 10);
					break;
				}
			}
			// Ram lines ignore x and y and are placed from the screen centre, raised 14 rows. Step
			// i puts four blocks at columns midScreenX ± (10 + 2i) and rows midScreenY − 17 − i
			// and midScreenY − 11 + i. For i = 0 the offsets are ±10 columns; for i = 6 they are
			// ±22 columns.
			if (GameState.drawRamLines)
			{
				for (int i = 0; i < 7; i++)
				{
					Graphics2D.DrawCharacterRaw(15, '█', ProgramState.midScreenX - 10 - i * 2, ProgramState.midScreenY - 3 - i - 14);
					Graphics2D.DrawCharacterRaw(15, '█', ProgramState.midScreenX + 10 + i * 2, ProgramState.midScreenY - 3 - i - 14);
					Graphics2D.DrawCharacterRaw(15, '█', ProgramState.midScreenX - 10 - i * 2, ProgramState.midScreenY + 3 + i - 14);
					Graphics2D.DrawCharacterRaw(15, '█', ProgramState.midScreenX + 10 + i * 2, ProgramState.midScreenY + 3 + i - 14);
				}
			}
		}

		/// <summary>
		/// Draws the shield outline, the bridge scene image and a box under the centre. It then
		/// paces crew movement and draws the crew frames and the self-destruct overlay.
		/// </summary>
		private void DrawBridge()
		{
			// The shield outline is drawn before the scene image.
			if (GameState.shields)
			{
				Graphics2D.DrawHorizontalLine('█', 1, ProgramState.midScreenX - 10, ProgramState.midScreenY - 25, ProgramState.midScreenX + 10);
				Graphics2D.DrawHorizontalLine('█', 1, ProgramState.midScreenX - 38, ProgramState.midScreenY - 24, ProgramState.midScreenX + 38);
				Graphics2D.DrawHorizontalLine('█', 1, ProgramState.midScreenX - 38, ProgramState.midScreenY - 4, ProgramState.midScreenX + 38);
				Graphics2D.DrawVerticalLine('█', 1, ProgramState.midScreenX - 38, ProgramState.midScreenY - 24, ProgramState.midScreenY - 4);
				Graphics2D.DrawVerticalLine('█', 1, ProgramState.midScreenX + 37, ProgramState.midScreenY - 24, ProgramState.midScreenY - 4);
			}
			ImageDrawUtil.DrawScene(Resource.bridgeScene);
			// The box covers columns midScreenX ± 12, from midScreenY + halfMidScreenY down to the
			// screen bottom.
			Graphics2D.DrawBox(8, ProgramState.midScreenX - 12, ProgramState.midScreenY + ProgramState.halfMidScreenY, ProgramState.midScreenX + 12, ProgramState.screenHeight);
			long millis = ProgramUtil.GetMillis();
			// Crew get at most one movement roll per 500 ms. The roll passes 1 time in 2 while the
			// destruction system is on, and 1 time in 10 otherwise. The timestamp is reset whether
			// or not the roll passes, so a failed roll still waits another 500 ms.
			if (millis >= lastMovementTime + 500)
			{
				if (random.Next(GameState.destructionSystemOn ? 2 : 10) == 0)
				{
					CrewUtil.Process();
				}
				lastMovementTime = millis;
			}
			// A crew member is drawn only while the first field of its crew row is above zero.
			// Both crew members use fixed screen positions.
			if (GameState.crew[0, 0] > 0)
			{
				ImageDrawUtil.DrawCharacterFrame(GameState.crewFrames[0], 9, 45);
			}
			if (GameState.crew[1, 0] > 0)
			{
				ImageDrawUtil.DrawCharacterFrame(GameState.crewFrames[1], 103, 40);
			}
			// The overlay is drawn only when interface 1 is open with the destruction system on,
			// the same case in which DrawUi shows the controls.
			if (GameState.bridgeInterface == 1 && GameState.destructionSystemOn)
			{
				DrawSelfDestruct();
			}
		}

		/// <summary>
		/// Draws nothing until the countdown is above zero. Each i from 0 to 9 places four 4-wide,
		/// 3-tall blocks, one per side of the centre and one above and below. Column offsets grow
		/// by 4 per step and row offsets by 1, which draws an X shape. At i = 0 the block covers
		/// columns midScreenX − 2 to midScreenX + 1 and rows midScreenY − 15 to midScreenY − 13.
		/// </summary>
		private void DrawSelfDestruct()
		{
			if (GameState.destructionCountdown <= 0)
			{
				return;
			}
			for (int i = 0; i < 10; i++)
			{
				for (int j = 0; j < 4; j++)
				{
					for (int k = 13; k <= 15; k++)
					{
						Graphics2D.DrawCharacterRaw(4, '█', ProgramState.midScreenX - 2 - i * 4 + j, ProgramState.midScreenY - i - k);
						Graphics2D.DrawCharacterRaw(4, '█', ProgramState.midScreenX - 2 + i * 4 + j, ProgramState.midScreenY - i - k);
						Graphics2D.DrawCharacterRaw(4, '█', ProgramState.midScreenX - 2 - i * 4 + j, ProgramState.midScreenY + i - k);
						Graphics2D.DrawCharacterRaw(4, '█', ProgramState.midScreenX - 2 + i * 4 + j, ProgramState.midScreenY + i - k);
					}
				}
			}
		}

		/// <summary>
		/// The outer rounded box uses colour 4 while the destruction system is on and colour 8
		/// otherwise. The colour-0 box inside it is inset by two columns and one row and forms the
		/// panel background. A bridgeInterface value outside 0 to 2 draws no panel content, but the
		/// menus, chatter and transmissions are still drawn.
		/// </summary>
		private void DrawUi()
		{
			Graphics2D.DrawRoundedBox((!GameState.destructionSystemOn) ? ((short)8) : ((short)4), ProgramState.midScreenX - 32, ProgramState.midScreenY + 4, ProgramState.midScreenX + 32, ProgramState.midScreenY + 26);
			Graphics2D.DrawRoundedBox(0, ProgramState.midScreenX - 30, ProgramState.midScreenY + 5, ProgramState.midScreenX + 30, ProgramState.midScreenY + 25);
			switch (GameState.bridgeInterface)
			{
			case 0:
				DrawGeneralStats(ProgramState.midScreenX - 30, ProgramState.midScreenY + 5);
				break;
			case 1:
				// While the destruction system is on, interface 1 shows the destruct controls
				// instead of action stations.
				if (GameState.destructionSystemOn)
				{
					DrawSelfDestructControls(ProgramState.midScreenX - 30, ProgramState.midScreenY + 5);
				}
				else
				{
					DrawActionStations(ProgramState.midScreenX - 30, ProgramState.midScreenY + 5);
				}
				break;
			case 2:
				DrawLocalShips(ProgramState.midScreenX - 30, ProgramState.midScreenY + 5);
				break;
			}
			DrawContextControls(0, ProgramState.screenHeight);
			SdarsDrawUtil.DrawMenu(Sdars.ROOM_GENERAL_MENU, ProgramState.screenWidth - 1, ProgramState.screenHeight, rightToLeft: false, bottomUp: true, alwaysReset: false);
			DrawBridgeChatter();
			UiDrawUtil.DrawTransmissions(ProgramState.midScreenX - 13, -1);
			if (GameState.searchingForShip)
			{
				UiDrawUtil.DrawSearchDialog(ProgramState.language.GetText("searchingShip"), ProgramState.midScreenX, ProgramState.midScreenY + 2);
			}
		}

		/// <summary>
		/// Lays out three bands, each with a left column at x + 1 and a right column at x + 30. The
		/// bands show the system and target, the parking orbit and tile under the ship, and petroop
		/// and chits.
		/// </summary>
		private void DrawGeneralStats(int x, int y)
		{
			Graphics2D.DrawText(ProgramState.language.GetText("generalStats"), x + 1, y + 1);
			Graphics2D.DrawHorizontalLine(' ', 8, 8, x + 1, y + 3, x + 59);
			System currentSystem = PlayerUtil.GetCurrentSystem();
			Graphics2D.DrawText(ProgramState.language.GetText("inSystem"), x + 1, y + 3);
			Graphics2D.DrawText(currentSystem.name, x + 2, y + 4);
			Graphics2D.DrawText(ProgramState.language.GetCentreName(currentSystem.type), x + 2, y + 5);
			Graphics2D.DrawText(ProgramState.language.GetText("targetEntity"), x + 30, y + 3);
			// A targetEntity of -1 or less means no target. A null slot in the entity array is
			// skipped, so only the heading is drawn.
			if (GameState.targetEntity > -1)
			{
				Entity entity = currentSystem.entities[GameState.targetEntity];
				if (entity != null)
				{
					Graphics2D.DrawText(entity.name, x + 31, y + 4);
				}
			}
			Graphics2D.DrawHorizontalLine(' ', 8, 8, x + 1, y + 7, x + 59);
			Graphics2D.DrawText(ProgramState.language.GetText(GameState.parkingOrbit ? "parkingOrbitOn" : "parkingOrbitOff"), x + 1, y + 7);
			Entity currentEntity = PlayerUtil.GetCurrentEntity(currentSystem);
			if (currentEntity != null)
			{
				Graphics2D.DrawText(currentEntity.name, x + 2, y + 8);
			}
			Graphics2D.DrawText(ProgramState.language.GetText("overTile"), x + 30, y + 7);
			Graphics2D.DrawText(ProgramState.language.GetTileName(GameState.transientGroundTile), x + 31, y + 8);
			Graphics2D.DrawHorizontalLine(' ', 8, 8, x + 1, y + 10, x + 59);
			Graphics2D.DrawText(ProgramState.language.GetText("petroop"), x + 1, y + 10);
			// The bar box is maxPetroop cells wide, with one block per unit of petroop. With
			// petroop 3 and maxPetroop 10, three of the ten cells are filled.
			Graphics2D.DrawRoundedBox(8, x + 1, y + 12, x + 1 + GameState.maxPetroop, y + 15);
			for (int i = 0; i < GameState.petroop; i++)
			{
				Graphics2D.DrawCharacter(13, 8, '█', x + 1 + i, y + 13);
			}
			Graphics2D.DrawText(ProgramState.language.GetText("chits"), x + 30, y + 10);
			Graphics2D.DrawText("¢" + GameState.chits, x + 31, y + 11);
		}

		private void DrawSelfDestructControls(int x, int y)
		{
			Graphics2D.DrawCentreText(ProgramState.language.GetText("destructTitle"), (int)ProgramState.midScreenX, y + 1);
			Graphics2D.DrawCentreText(ProgramState.language.GetText("destructDisclaimer"), (int)ProgramState.midScreenX, y + 3);
			Graphics2D.DrawText(ProgramState.language.GetText("destructAbort"), x + 3, y + 17, 'o');
			// Codes 1 to 3 show one, two or three letters. Any other code shows none.
			switch (GameState.destructionCode)
			{
			case 1:
				Graphics2D.DrawText("D", ProgramState.midScreenX - 2, y + 15);
				break;
			case 2:
				Graphics2D.DrawText("D E", ProgramState.midScreenX - 2, y + 15);
				break;
			case 3:
				Graphics2D.DrawText("D E A", ProgramState.midScreenX - 2, y + 15);
				break;
			}
			// The two countdown checks are exclusive. A zero or negative countdown shows the three
			// procedure lines, and a positive countdown shows only the T-minus timer.
			if (GameState.destructionCountdown <= 0)
			{
				Graphics2D.DrawText(ProgramState.language.GetText("destructProcedure1"), x + 3, y + 7);
				Graphics2D.DrawText(ProgramState.language.GetText("destructProcedure2"), x + 3, y + 9);
				Graphics2D.DrawText(ProgramState.language.GetText("destructProcedure3", (byte)30), x + 3, y + 11);
			}
			if (GameState.destructionCountdown > 0)
			{
				Graphics2D.DrawCentreText("T - " + GameState.destructionCountdown, (int)ProgramState.midScreenX, y + 10);
			}
		}

		/// <summary>
		/// Shows the action menu on the left and, right of the divider at x + 42, an icon that
		/// combines the shield, parking orbit and dampener state with the petroop count.
		/// </summary>
		private void DrawActionStations(int x, int y)
		{
			Graphics2D.DrawText(ProgramState.language.GetText("actionStations"), x + 1, y + 1);
			string text = null;
			Entity currentEntity = PlayerUtil.GetCurrentEntity();
			if (currentEntity != null)
			{
				text = currentEntity.name;
			}
			if (text != null)
			{
				Graphics2D.DrawRightText(text, x + 58, y + 1);
			}
			SdarsDrawUtil.DrawMenu(Sdars.BRIDGE_ACTIONS_MENU, x + 1, y + 19);
			// The traffic lights for shields, parking orbit and dampeners are drawn only once
			// Sdars.ticks has reached the menu's length.
			if (Sdars.ticks >= Sdars.BRIDGE_ACTIONS_MENU.Length)
			{
				UiDrawUtil.DrawTrafficLight(GameState.shields, x + 1, y + 14);
				UiDrawUtil.DrawTrafficLight(GameState.parkingOrbit, x + 1, y + 15);
				UiDrawUtil.DrawTrafficLight(GameState.dampeners, x + 1, y + 16);
			}
			Graphics2D.DrawLine(15, x + 42, y + 2, x + 42, y + 18);
			if (GameState.shields)
			{
				SpaceDrawUtil.DrawFilledCircle(9, x + 51, y + 5, 4);
				SpaceDrawUtil.DrawFilledCircle(1, x + 51, y + 5, 3);
				Graphics2D.DrawCentreText(ProgramState.language.GetText("shieldsUp"), x + 51, y + 8);
			}
			else
			{
				Graphics2D.DrawCentreText(ProgramState.language.GetText("shieldsDown"), x + 51, y + 8);
			}
			// The triangle is drawn after the shield circles so it sits on them. The orbit mark
			// and the dampener symbol sit on either side of it.
			Graphics2D.DrawCharacter(15, '▲', x + 51, y + 5);
			if (GameState.parkingOrbit)
			{
				Graphics2D.DrawCharacter(15, '┘', x + 52, y + 5);
			}
			Graphics2D.DrawCharacter(15, GameState.dampeners ? 'Θ' : '≈', x + 50, y + 5);
			Graphics2D.DrawCentreText(GameState.petroop + "/" + GameState.maxPetroop, x + 51, y + 11);
			Graphics2D.DrawCentreText(ProgramState.language.GetText("petroop"), x + 51, y + 13);
		}

		/// <summary>
		/// Lists nearby ships and shows a portrait of the selected ship. Faction 4 ships get an
		/// order list and management menus; other ships get a price and a purchase-side menu. The
		/// method returns early when there are no ships.
		/// </summary>
		private void DrawLocalShips(int x, int y)
		{
			Graphics2D.DrawText(ProgramState.language.GetText("localShips"), x + 1, y + 1);
			Graphics2D.DrawHorizontalLine(' ', 8, 8, x + 1, y + 2, x + 59);
			Graphics2D.DrawText(ProgramState.language.GetText("availableShips"), x + 2, y + 2);
			Graphics2D.DrawRightText(ProgramState.language.GetText("selectShip"), x + 58, y + 2);
			Graphics2D.DrawRoundedBox(8, x + 51, y + 3, x + 59, y + 7);
			if (GameState.transientSystemShips == null || GameState.transientSystemShips.Count <= 0)
			{
				Graphics2D.DrawText(ProgramState.language.GetText("noShips"), x + 3, y + 5);
				return;
			}
			int shipIndex = 0;
			int shipRow = 0;
			// Shows a window of about five entries around the selection. The first index is
			// clamped to 0 and the last is raised to at least 4. For example, selectedShip 0 shows
			// 0 to 4, and selectedShip 7 shows 5 to 9.
			int firstShown = GameState.selectedShip - 2;
			int lastShown = GameState.selectedShip + 2;
			if (firstShown < 0)
			{
				firstShown = 0;
			}
			if (lastShown < 4)
			{
				lastShown = 4;
			}
			foreach (Ship listedShip in GameState.transientSystemShips)
			{
				if (shipIndex >= firstShown && shipIndex <= lastShown)
				{
					string fullStatus = ShipUtil.GetFullStatus(listedShip);
					// Statuses over 45 characters are cut to 43 characters plus "...".
					if (fullStatus.Length > 45)
					{
						fullStatus = fullStatus.Substring(0, 43) + "...";
					}
					short factionColour = ShipUtil.GetFactionColour(listedShip.faction);
					Graphics2D.DrawCharacter(factionColour, '▲', x + 2, y + 3 + shipRow);
					Graphics2D.DrawColouredText(fullStatus, factionColour, x + 3, y + 3 + shipRow);
					if (shipIndex == GameState.selectedShip)
					{
						Graphics2D.DrawCharacter(4, '→', x + 1, y + 3 + shipRow);
					}
					shipRow++;
				}
				shipIndex++;
			}
			// selectedShip is used directly as a list index, so it must lie within
			// transientSystemShips.
			Ship ship = GameState.transientSystemShips[GameState.selectedShip];
			// When shipComponents[2] is set, or a static update time is still in the future, the
			// portrait alternates between frames 24 and 25 with the flash. Otherwise it shows the
			// species portrait.
			if (GameState.shipComponents[2] || GameState.transmissionStaticUpdate > ProgramUtil.GetMillis())
			{
				ImageDrawUtil.DrawCharacterFrame(ProgramState.flash ? ((byte)24) : ((byte)25), x + 52, y + 3);
			}
			else
			{
				ImageDrawUtil.DrawCharacterFrame(CrewUtil.GetPortraitFrame(ship.species), x + 52, y + 3);
			}
			if (ship.faction == 4)
			{
				Graphics2D.DrawHorizontalLine(' ', 8, 8, x + 1, y + 9, x + 59);
				Graphics2D.DrawText(ProgramState.language.GetText("orders"), x + 2, y + 9);
				Graphics2D.DrawRightText(ProgramState.language.GetText("selectOrder"), x + 58, y + 9);
				if (!ship.HasOrders())
				{
					Graphics2D.DrawText(ProgramState.language.GetText("noOrders"), x + 3, y + 12);
				}
				else
				{
					int orderNumber = 0;
					int orderRow = 0;
					int firstOrder = GameState.selectedOrder - 2;
					int lastOrder = GameState.selectedOrder + 2;
					if (firstOrder < 0)
					{
						firstOrder = 0;
					}
					if (lastOrder < 4)
					{
						lastOrder = 4;
					}
					// Each order reads order[0] as a system index, order[1] as an entity index in
					// that system and order[4] as the action. The list uses the same five-entry
					// window as the ship list. Descriptions over 55 characters are cut to 53
					// characters plus "...".
					foreach (int[] order in ship.orders)
					{
						if (orderNumber >= firstOrder && orderNumber <= lastOrder)
						{
							System system = GameState.systems[order[0]];
							string systemName = system.name;
							string entityName = system.entities[order[1]].name;
							string actionName = ProgramState.language.GetText(ShipUtil.GetActionName(order[4]));
							string description = ProgramState.language.GetText("orderDescription", actionName, entityName, systemName);
							if (description.Length > 55)
							{
								description = description.Substring(0, 53) + "...";
							}
							// The order the ship is running (orderIndex) gets a spinner and colour
							// 10. The order the player has picked gets the arrow; both can mark
							// the same row.
							if (ship.orderIndex == orderNumber)
							{
								UiDrawUtil.DrawSpinner(x + 2, y + 10 + orderRow);
								Graphics2D.DrawColouredText(description, 10, x + 3, y + 10 + orderRow);
							}
							else
							{
								Graphics2D.DrawText(description, x + 3, y + 10 + orderRow);
							}
							if (orderNumber == GameState.selectedOrder)
							{
								Graphics2D.DrawCharacter(4, '→', x + 1, y + 10 + orderRow);
							}
							orderRow++;
						}
						orderNumber++;
					}
				}
				SdarsDrawUtil.DrawMenu(Sdars.BRIDGE_FLEET_MANAGEMENT_FRIEND_LEFT_MENU, x + 1, y + 19);
				if (Sdars.ticks >= Sdars.BRIDGE_FLEET_MANAGEMENT_FRIEND_LEFT_MENU.Length)
				{
					UiDrawUtil.DrawTrafficLight(ship.warnings, x + 1, y + 18);
				}
				SdarsDrawUtil.DrawMenu(Sdars.BRIDGE_FLEET_MANAGEMENT_FRIEND_RIGHT_MENU, x + 58, y + 19, rightToLeft: false, bottomUp: true, alwaysReset: false);
				if (Sdars.ticks >= Sdars.BRIDGE_FLEET_MANAGEMENT_FRIEND_RIGHT_MENU.Length)
				{
					UiDrawUtil.DrawTrafficLight(ship.active, x + 58, y + 18);
				}
			}
			else
			{
				Graphics2D.DrawColouredRightText(ProgramState.language.GetText("chits") + ": ¢" + GameState.chits, 4, x + 58, y + 1);
				// The price is 30000 for faction 5. Otherwise it is 20000 when the species matches
				// the doggos-dependent value (7 if doggos, else 1), and 25000 for any other
				// species. For example, with doggos off, a species-1 ship of another faction costs
				// 20000.
				int price = (ship.faction == 5) ? 30000 : ((ship.species == (GameState.doggos ? 7 : 1)) ? 20000 : 25000);
				Graphics2D.DrawColouredRightText("¢" + price, 4, x + 58, y + 7);
				SdarsDrawUtil.DrawMenu(Sdars.BRIDGE_FLEET_MANAGEMENT_NON_FRIEND_LEFT_MENU, x + 1, y + 19, rightToLeft: false, bottomUp: false, alwaysReset: true);
			}
		}

		/// <summary>
		/// Picks the context menu drawn at the bottom-left to match the open interface; other
		/// values draw nothing.
		/// </summary>
		private void DrawContextControls(int x, int y)
		{
			switch (GameState.bridgeInterface)
			{
			case 0:
				SdarsDrawUtil.DrawMenu(Sdars.BRIDGE_STATS_CONTEXT_MENU, x, y);
				break;
			case 1:
				SdarsDrawUtil.DrawMenu(Sdars.BRIDGE_ACTIONS_CONTEXT_MENU, x, y);
				break;
			case 2:
				SdarsDrawUtil.DrawMenu(Sdars.BRIDGE_LOCAL_SHIPS_CONTEXT_MENU, x, y);
				break;
			}
		}

		private void DrawBridgeChatter()
		{
			if (GameState.leftBridgeChat != null)
			{
				DrawLeftBridgeChat(GameState.leftBridgeChat, GameState.crewFrames[GameState.leftBridgeCrew], ProgramState.actionInterfaceColour, 1, 4);
			}
			if (GameState.rightBridgeChat != null)
			{
				// The right bubble is pulled in from the right edge by the raw text length plus
				// 12. That length includes any "<br/>" markers, so multi-line text starts further
				// left than its widest line needs.
				DrawRightBridgeChat(GameState.rightBridgeChat, GameState.crewFrames[GameState.rightBridgeCrew], ProgramState.actionInterfaceColour, ProgramState.screenWidth - 4 - GameState.rightBridgeChat.Length - 8, 4);
			}
		}

		/// <summary>
		/// Shows a chat bubble with the crew portrait on the left and the text to its right, one
		/// row per "&lt;br/&gt;"-separated line.
		/// </summary>
		private void DrawLeftBridgeChat(string text, byte frame, short backColour, int x, int y)
		{
			// The appended marker makes Split return one more element. That trailing element is
			// empty, but it is counted in lineCount and rows.
			text += "<br/>";
			string[] separator = new string[1] { "<br/>" };
			string[] lines = text.Split(separator, StringSplitOptions.None);
			int lineCount = lines.Length;
			// The bubble is at least 5 rows tall so it fits the 5-row portrait box at y + 1 to y +
			// 5.
			if (lineCount < 5)
			{
				lineCount = 5;
			}
			int row = 0;
			int maxWidth = 0;
			foreach (string line in lines)
			{
				if (line.Length > maxWidth)
				{
					maxWidth = line.Length;
				}
			}
			// The bubble is as wide as the 9-column portrait area plus the widest line plus 2. For
			// example, a widest line of 20 gives an outer box from x to x + 31.
			Graphics2D.DrawRoundedBox(backColour, x, y, x + 9 + maxWidth + 2, y + lineCount + 1);
			Graphics2D.DrawRoundedBox(0, x + 1, y + 1, x + 9, y + 5);
			ImageDrawUtil.DrawCharacterFrame(frame, x + 2, y + 1);
			foreach (string line in lines)
			{
				char[] characters = line.ToCharArray();
				for (int j = 0; j < characters.Length; j++)
				{
					// Characters with x + j at or past the screen width are skipped, as is '₧',
					// which leaves a blank cell in the text.
					if (x + j < ProgramState.screenWidth && characters[j] != '₧')
					{
						Graphics2D.DrawCharacter(15, characters[j], x + j + 10, y + row + 1);
					}
				}
				row++;
			}
		}

		/// <summary>
		/// Same layout as the left bubble, mirrored. The text starts at x + 1 and the portrait box
		/// sits after the widest line, at x + maxWidth + 2 to x + maxWidth + 10.
		/// </summary>
		private void DrawRightBridgeChat(string text, byte frame, short backColour, int x, int y)
		{
			text += "<br/>";
			string[] separator = new string[1] { "<br/>" };
			string[] lines = text.Split(separator, StringSplitOptions.None);
			int lineCount = lines.Length;
			if (lineCount < 5)
			{
				lineCount = 5;
			}
			int row = 0;
			int maxWidth = 0;
			foreach (string line in lines)
			{
				if (line.Length > maxWidth)
				{
					maxWidth = line.Length;
				}
			}
			Graphics2D.DrawRoundedBox(backColour, x, y, x + 9 + maxWidth + 2, y + lineCount + 1);
			// The portrait position depends on maxWidth, so it has to be computed after the width
			// loop.
			Graphics2D.DrawRoundedBox(0, x + maxWidth + 2, y + 1, x + maxWidth + 10, y + 5);
			ImageDrawUtil.DrawCharacterFrame(frame, x + maxWidth + 3, y + 1);
			foreach (string line in lines)
			{
				char[] characters = line.ToCharArray();
				for (int j = 0; j < characters.Length; j++)
				{
					if (x + j < ProgramState.screenWidth && characters[j] != '₧')
					{
						Graphics2D.DrawCharacter(15, characters[j], x + j + 1, y + row + 1);
					}
				}
				row++;
			}
		}
	}
}
