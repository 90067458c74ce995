/*
 * Runs one step of the rock shooting game per Process call. Each call reads keys to move the ship
 * and fire on a cooldown. Once ProgramUtil.GetMillis has advanced 20 since the last update, it
 * also moves bullets and rocks, tests hits and spawns rocks. All game data sits in
 * RockBlasterGameState. Bullets and rocks live in two 64-slot rings indexed by lastBullet and
 * lastRock, which wrap and reuse the oldest slot. A crash calls EndGame. After the end-game count
 * passes 200 calls, space calls StartGame.
 */
using System;

namespace Game.RockBlaster
{
	class RockBlasterProcessor
	{
		public RockBlasterProcessor(Input input, Beeper beeper)
		{
			this.input = input;
			this.beeper = beeper;
			this.random = new Random();
		}

		public void Process()
		{
			// Read once, so every timing check in this call uses the same time.
			long millis = ProgramUtil.GetMillis();
			// While typing, keys neither move the ship nor fire. Bullets and rocks still advance,
			// and the movement code runs whether or not a round is live.
			if (!ProgramState.typing)
			{
				// Moves one cell per call, not per time step. With two keys held, the later check
				// sets shipDirection: up plus right faces 1.
				if (input.upKey || input.wKey)
				{
					RockBlasterGameState.shipY--;
					RockBlasterGameState.shipDirection = 0;
				}
				if (input.downKey || input.sKey)
				{
					RockBlasterGameState.shipY++;
					RockBlasterGameState.shipDirection = 2;
				}
				if (input.leftKey || input.aKey)
				{
					RockBlasterGameState.shipX--;
					RockBlasterGameState.shipDirection = 3;
				}
				if (input.rightKey || input.dKey)
				{
					RockBlasterGameState.shipX++;
					RockBlasterGameState.shipDirection = 1;
				}
				if (input.spaceKey && millis >= this.lastBulletTime + 250L)
				{
					this.Fire();
					this.lastBulletTime = millis;
				}
				// Wraps across the 80 by 40 cell area. Moving left from 0 gives -1, which becomes
				// 79.
				if (RockBlasterGameState.shipX < 0)
				{
					RockBlasterGameState.shipX = 79;
				}
				if (RockBlasterGameState.shipX > 79)
				{
					RockBlasterGameState.shipX = 0;
				}
				if (RockBlasterGameState.shipY < 0)
				{
					RockBlasterGameState.shipY = 39;
				}
				if (RockBlasterGameState.shipY > 39)
				{
					RockBlasterGameState.shipY = 0;
				}
			}
			if (RockBlasterGameState.alive)
			{
				// Calls in between do nothing more, and the return ends the call after an update.
				if (millis >= this.lastMoveUpdate + 20L)
				{
					foreach (Bullet bullet in RockBlasterGameState.bullets)
					{
						// A bullet with 0 ticks is idle. It is skipped here, in the hit test and
						// by the renderer.
						if (bullet != null && bullet.ticks > 0)
						{
							// Same codes as shipDirection: 0 up, 1 right, 2 down, 3 left.
							switch (bullet.dir)
							{
							case 0:
								bullet.y -= 1;
								break;
							case 1:
								bullet.x++;
								break;
							case 2:
								bullet.y++;
								break;
							case 3:
								bullet.x--;
								break;
							}
							if (bullet.x < 0)
							{
								bullet.x = 79;
							}
							if (bullet.x > 79)
							{
								bullet.x = 0;
							}
							if (bullet.y < 0)
							{
								bullet.y = 39;
							}
							if (bullet.y > 39)
							{
								bullet.y = 0;
							}
							bullet.ticks--;
						}
					}
					foreach (Rock rock in RockBlasterGameState.rocks)
					{
						if (rock != null && rock.health > 0)
						{
							rock.x += rock.vx;
							rock.y += rock.vy;
							// Wrapping snaps to the far edge, so a rock at -0.12 becomes 79, not
							// 78.88.
							if (rock.x < 0f)
							{
								rock.x = 79f;
							}
							if (rock.x > 79f)
							{
								rock.x = 0f;
							}
							if (rock.y < 0f)
							{
								rock.y = 39f;
							}
							if (rock.y > 39f)
							{
								rock.y = 0f;
							}
							// hitSize is 4 for health above 5 (6/3 = 2, doubled) and 2 otherwise.
							// The box reaches hitSize * 2 either side in x and hitSize in y. A big
							// rock at 30, 10 covers x 22 to 38 and y 6 to 14.
							byte hitSize = (byte)(2 * ((((int)rock.health <= 5) ? 3 : 6) / 3));
							if (RockBlasterGameState.shipX >= rock.x - (float)hitSize * 2f && RockBlasterGameState.shipX <= rock.x + (float)hitSize * 2f && RockBlasterGameState.shipY >= rock.y - (float)hitSize && RockBlasterGameState.shipY <= rock.y + (float)hitSize)
							{
								// EndGame does not stop this loop, so the remaining rocks are
								// still moved and tested this step.
								this.EndGame();
							}
							// Every live bullet inside the box counts, so two bullets on one rock
							// in the same step remove 2 health.
							foreach (Bullet hitBullet in RockBlasterGameState.bullets)
							{
								if (hitBullet != null && hitBullet.ticks > 0 && hitBullet.x >= rock.x - (float)hitSize * 2f && hitBullet.x <= rock.x + (float)hitSize * 2f && hitBullet.y >= rock.y - (float)hitSize && hitBullet.y <= rock.y + (float)hitSize)
								{
									// A rock splits only when hit at exactly health 5: it speeds
									// up, spawns a health 2 fragment and scores 100. A health 9
									// rock splits on its fifth hit and scores 10 more on its
									// ninth.
									if (rock.health == 5)
									{
										// Next(-2, 3) returns -2 to 2, giving speeds of -0.4 to
										// 0.4 in steps of 0.2.
										rock.vx = (float)this.random.Next(-2, 3) * 0.2f;
										rock.vy = (float)this.random.Next(-2, 3) * 0.2f;
										this.SpawnRock((int)rock.x, (int)rock.y);
										RockBlasterGameState.points += 100;
									}
									if (rock.health == 1)
									{
										RockBlasterGameState.points += 10;
									}
									// Zeroing ticks stops this bullet from hitting a later rock in
									// the same pass.
									rock.health -= 1;
									hitBullet.ticks = 0;
								}
							}
						}
					}
					// Counts move steps. A random rock spawns every 201 steps, or 101 steps after
					// StartGame sets the count to 100.
					RockBlasterGameState.rockTicks++;
					if (RockBlasterGameState.rockTicks > 200)
					{
						this.SpawnRandomRock();
						RockBlasterGameState.rockTicks = 0;
					}
					this.lastMoveUpdate = millis;
					return;
				}
			}
			else
			{
				// Counts calls, not time steps. After 201 calls, canStart is set and the count
				// restarts.
				RockBlasterGameState.endGameCount++;
				if (RockBlasterGameState.endGameCount > 200)
				{
					RockBlasterGameState.canStart = true;
					RockBlasterGameState.endGameCount = 0;
				}
				if (RockBlasterGameState.canStart && input.spaceKey)
				{
					this.StartGame();
				}
			}
		}

		/// <summary>
		/// Overwrites the slot at lastBullet even if its bullet is still flying. The Bullet object
		/// is created only on the slot's first use, so the 65th shot replaces the first.
		/// </summary>
		private void Fire()
		{
			if (RockBlasterGameState.bullets[(int)RockBlasterGameState.lastBullet] == null)
			{
				RockBlasterGameState.bullets[(int)RockBlasterGameState.lastBullet] = new Bullet(RockBlasterGameState.shipDirection, RockBlasterGameState.shipX, RockBlasterGameState.shipY);
			}
			else
			{
				RockBlasterGameState.bullets[(int)RockBlasterGameState.lastBullet].Initialise(RockBlasterGameState.shipDirection, RockBlasterGameState.shipX, RockBlasterGameState.shipY);
			}
			RockBlasterGameState.lastBullet++;
			if (RockBlasterGameState.lastBullet >= 64)
			{
				RockBlasterGameState.lastBullet = 0;
			}
		}

		/// <summary>
		/// Places a slow rock on a random edge: 0 top, 1 right, 2 bottom, 3 left. Speeds run from
		/// -0.12 to 0.12 and may both be 0. Health from Next(2, 10) is 2 to 9.
		/// </summary>
		private void SpawnRandomRock()
		{
			int x = 0;
			int y = 0;
			float vx = (float)this.random.Next(-2, 3) * 0.06f;
			float vy = (float)this.random.Next(-2, 3) * 0.06f;
			switch (this.random.Next(4))
			{
			case 0:
				x = this.random.Next(0, 79);
				y = 0;
				break;
			case 1:
				x = 79;
				y = this.random.Next(0, 39);
				break;
			case 2:
				x = this.random.Next(0, 79);
				y = 39;
				break;
			case 3:
				x = 0;
				y = this.random.Next(0, 39);
				break;
			}
			if (RockBlasterGameState.rocks[(int)RockBlasterGameState.lastRock] == null)
			{
				RockBlasterGameState.rocks[(int)RockBlasterGameState.lastRock] = new Rock(x, y, vx, vy, this.random.Next(2, 10));
			}
			else
			{
				RockBlasterGameState.rocks[(int)RockBlasterGameState.lastRock].Initialise(x, y, vx, vy, this.random.Next(2, 10));
			}
			RockBlasterGameState.lastRock++;
			if (RockBlasterGameState.lastRock >= 64)
			{
				RockBlasterGameState.lastRock = 0;
			}
		}

		/// <summary>
		/// Adds a health 2 fragment at shatter speed. It shares the rock ring, so it may replace a
		/// live rock.
		/// </summary>
		private void SpawnRock(int x, int y)
		{
			float vx = (float)this.random.Next(-2, 3) * 0.2f;
			float vy = (float)this.random.Next(-2, 3) * 0.2f;
			if (RockBlasterGameState.rocks[(int)RockBlasterGameState.lastRock] == null)
			{
				RockBlasterGameState.rocks[(int)RockBlasterGameState.lastRock] = new Rock(x, y, vx, vy, 2);
			}
			else
			{
				RockBlasterGameState.rocks[(int)RockBlasterGameState.lastRock].Initialise(x, y, vx, vy, 2);
			}
			RockBlasterGameState.lastRock++;
			if (RockBlasterGameState.lastRock >= 64)
			{
				RockBlasterGameState.lastRock = 0;
			}
		}

		/// <summary>
		/// Keeps the higher score. Clearing canStart makes the player wait out the end-game count.
		/// </summary>
		private void EndGame()
		{
			if (RockBlasterGameState.points > GameState.rockBlasterHighScore)
			{
				GameState.rockBlasterHighScore = RockBlasterGameState.points;
			}
			RockBlasterGameState.alive = false;
			RockBlasterGameState.canStart = false;
		}

		/// <summary>
		/// Fresh arrays drop every old bullet and rock. The ship starts on the centre cell 40, 20.
		/// </summary>
		private void StartGame()
		{
			RockBlasterGameState.bullets = new Bullet[64];
			RockBlasterGameState.rocks = new Rock[64];
			RockBlasterGameState.alive = true;
			RockBlasterGameState.shipDirection = 0;
			RockBlasterGameState.shipX = 40;
			RockBlasterGameState.shipY = 20;
			RockBlasterGameState.lastBullet = 0;
			RockBlasterGameState.lastRock = 0;
			RockBlasterGameState.rockTicks = 100;
			RockBlasterGameState.points = 0;
		}

		/// <summary>
		/// Unlike StartGame, this leaves the bullet and rock arrays and canStart as they are.
		/// </summary>
		public void ResetGame()
		{
			RockBlasterGameState.alive = false;
			RockBlasterGameState.shipDirection = 0;
			RockBlasterGameState.shipX = 40;
			RockBlasterGameState.shipY = 20;
			RockBlasterGameState.lastBullet = 0;
			RockBlasterGameState.lastRock = 0;
			RockBlasterGameState.rockTicks = 100;
			RockBlasterGameState.points = 0;
		}

		/// <summary>
		/// Both hold GetMillis readings and start at 0.
		/// </summary>
		private long lastBulletTime;

		private long lastMoveUpdate;

		private readonly Random random;

		private Beeper beeper;

		private Input input;
	}
}
