/*
 * Draws the rock shooting game each frame in three layers, in order: a scrolling star field, then
 * the ship, bullets and rocks or the game-over text, then the arcade frame with title, scores and
 * help buttons. It reads RockBlasterGameState, GameState and ProgramState and changes none of
 * them.
 */
namespace Game.RockBlaster
{
	internal class RockBlasterRenderer
	{
		public void Draw()
		{
			this.DrawBackground();
			this.DrawGame();
			this.DrawUi();
		}

		private void DrawBackground()
		{
			// The star grid is twice the screen width. Each star shifts left by three times
			// camera3dAngleY and up by camera3dAngleX, then wraps: x 5 with angle 2 gives -1,
			// which wraps to twice the width minus 1.
			for (short x = 0; x < ProgramState.screenWidth * 2; x += 1)
			{
				for (short y = 0; y < ProgramState.screenHeight; y += 1)
				{
					if (RockBlasterRenderer.stars[(int)x, (int)y] > 0)
					{
						int starX = (int)x - (int)GameState.camera3dAngleY * 3;
						int starY = (int)((short)y - (int)GameState.camera3dAngleX);
						while (starX < 0)
						{
							starX += ProgramState.screenWidth * 2;
						}
						while (starX >= ProgramState.screenWidth * 2)
						{
							starX -= ProgramState.screenWidth * 2;
						}
						while (starY < 0)
						{
							starY += ProgramState.screenHeight;
						}
						while (starY >= ProgramState.screenHeight)
						{
							starY -= ProgramState.screenHeight;
						}
						// Star value 1 draws in colour 15, 2 in colour 7 and any other value in
						// colour 8.
						Graphics2D.DrawCharacter((RockBlasterRenderer.stars[(int)x, (int)y] == 1) ? (short)15 : ((RockBlasterRenderer.stars[(int)x, (int)y] == 2) ? (short)7 : (short)8), ProgramState.wipeColour, '.', starX, starY);
					}
				}
			}
		}

		private void DrawGame()
		{
			// Centres the 80 by 40 area, so cell 40, 20, where StartGame puts the ship, lands on
			// the screen centre.
			int offsetX = ProgramState.midScreenX - 40;
			int offsetY = ProgramState.midScreenY - 20;
			if (RockBlasterGameState.alive)
			{
				Graphics2D.DrawCharacter(15, Graphics2D.GetArrow4(RockBlasterGameState.shipDirection), offsetX + (int)RockBlasterGameState.shipX, offsetY + (int)RockBlasterGameState.shipY);
				foreach (Bullet bullet in RockBlasterGameState.bullets)
				{
					if (bullet != null && bullet.ticks > 0)
					{
						Graphics2D.DrawCharacter(15, '\u2219', offsetX + (int)bullet.x, offsetY + (int)bullet.y);
					}
				}
				foreach (Rock rock in RockBlasterGameState.rocks)
				{
					if (rock != null && rock.health > 0)
					{
						// Same threshold the processor uses for hit size: health above 5 draws
						// radius 6, otherwise 3.
						int radius = (int)((rock.health <= 5) ? 3 : 6);
						SpaceDrawUtil.DrawSphere(7, 8, offsetX + (int)rock.x, offsetY + (int)rock.y, radius, 135, 20);
					}
				}
				return;
			}
			Graphics2D.DrawCentreText(ProgramState.language.GetText("gameOver"), ProgramState.midScreenX, ProgramState.midScreenY - 4);
			if (RockBlasterGameState.points > 0)
			{
				Graphics2D.DrawCentreText(ProgramState.language.GetText("score", RockBlasterGameState.points), ProgramState.midScreenX, ProgramState.midScreenY - 2);
			}
			// Shown only once the processor allows space to restart.
			if (RockBlasterGameState.canStart)
			{
				Graphics2D.DrawCentreText(ProgramState.language.GetText("pressSpace"), ProgramState.midScreenX, ProgramState.midScreenY + 6, ' ');
			}
		}

		private void DrawUi()
		{
			// Drawn after the game layer.
			ImageDrawUtil.DrawScene(Resource.arcadeScene);
			Graphics2D.DrawText(ProgramState.language.GetText("rockBlaster"), ProgramState.midScreenX - 40, ProgramState.midScreenY - 22);
			Graphics2D.DrawRightText(ProgramState.language.GetText("score", RockBlasterGameState.points), ProgramState.midScreenX + 39, ProgramState.midScreenY - 22);
			Graphics2D.DrawRightText(ProgramState.language.GetText("highScore", GameState.rockBlasterHighScore), ProgramState.midScreenX + 39, ProgramState.midScreenY + 21);
			Graphics2D.DrawText(ProgramState.language.GetText("leave"), ProgramState.midScreenX - 40, ProgramState.midScreenY + 21, 'l');
			UiDrawUtil.DrawButton(ProgramState.language.GetText("moveHelp"), ProgramState.actionInterfaceColour, 14, ProgramState.screenHeight - 3);
			UiDrawUtil.DrawButton(ProgramState.language.GetText("shootHelp"), ProgramState.actionInterfaceColour, 14, ProgramState.screenHeight - 6);
		}

		/// <summary>
		/// Built once on first use of the class, sized from the screen size at that moment.
		/// </summary>
		private static readonly byte[,] stars = InitialisationUtil.GenerateStarField((int)(ProgramState.screenWidth * 2), (int)ProgramState.screenHeight, 0);
	}
}
