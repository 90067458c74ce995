/*
 * Drives the in-game screen once per call to Process, with key handling first, then story and
 * events, the active perspective, transmissions and captain's log, the typed-entry modes, and
 * finally the clock-driven updates. Almost all state is shared through the static GameState and
 * ProgramState. Sign placing and the system, ship and page searches all read
 * ProgramState.typedString, and each closes itself by clearing that string when Enter is handled.
 * Each timer runs only when the current time reaches its stamp plus its interval, then moves the
 * stamp to the current time, so work keeps a minimum spacing however often Process is called.
 */
namespace Game {
	class GameProcessor {
		/// <summary>
		/// Used only in the constructor: Next(768) yields 0 to 767, so the shooting star starts at
		/// an X from -256 to 511.
		/// </summary>
		private global::System.Random random = new global::System.Random();
		/// <summary>
		/// Millisecond stamps from ProgramUtil.GetMillis, one per timer below.
		/// </summary>
		private long lastTransitionUpdate             = 0;
		private long lastCosmosUpdate                 = 0;
		private long lastLerpUpdate                   = 0;
		private long lastSmoothedShipUpdate           = 0;
		private long lastShootingStarUpdate           = 0;
		private long lastShipsUpdate                  = 0;
		private long lastBountiesUpdate               = 0;
		private long lastAnimationUpdate              = 0;
		
		private Beeper beeper;
		Input input;
		private OverviewProcessor overviewProcessor;
		private InteriorProcessor interiorProcessor;
		private TransmissionsProcessor transmissionsProcessor;
		private CaptainsLogProcessor captainsLogProcessor;
		private StoryProcessor storyProcessor;
		private EventsProcessor eventsProcessor;
		
		public GameProcessor(Input input, Beeper beeper) {
			this.input = input;
			this.beeper = beeper;
			
			// Sdars gets the same Input instance that the processors receive.
			Sdars.input = input;
			
			overviewProcessor = new OverviewProcessor(input, beeper);
			interiorProcessor = new InteriorProcessor(input, beeper);
			
			transmissionsProcessor = new TransmissionsProcessor(input);
			captainsLogProcessor = new CaptainsLogProcessor(input);
			
			storyProcessor = new StoryProcessor();
			eventsProcessor = new EventsProcessor(beeper);
			
			GameState.shootingStarX = -256 + random.Next(768);
			
			ProgramUtil.ResetAutosave();
		}
		
		
		
		/// <summary>
		/// ProcessGeneral runs first so that q or Escape clear the entry flags before the entry
		/// handlers below see them in the same pass; the timers run last.
		/// </summary>
		public void Process() {
			ProcessGeneral();
			ProcessPerspective();
			
			transmissionsProcessor.Process();
			captainsLogProcessor.Process();
			
			ProcessSignPlacing();
			
			ProcessSearchingForSystem();
			ProcessSearchingForShip();
			ProcessSearchingForPage();
			
			ProcessTimers();
		}
		
		private void ProcessPerspective() {
			// Sdars is reset once per perspective change, and the stored value stops it repeating
			// on later passes.
			if (GameState.perspective != GameState.lastPerspective) {
				Sdars.Reset();
				GameState.lastPerspective = GameState.perspective;
			}
			
			// Perspective 1 runs the interior with the overview kept ticking in the background;
			// any other value runs the overview in the foreground.
			switch (GameState.perspective) {
				case 1: {
					overviewProcessor.ProcessInBackground();
					interiorProcessor.Process();
					
					break;
				}
				
				default: {
					overviewProcessor.Process();
					
					break;
				}
			}
		}
		
		
		
		private void ProcessGeneral() {
			// keyLock blocks only q and Escape; story, events and F5 still run while it is set.
			if (!ProgramState.keyLock) {
				// q cancels typing and every entry mode, sets Sdars.lastAction to 10, resets
				// particles and then saves with transition mode 4.
				if (input.qKey) {
					ProgramState.typedString                 = "";
					ProgramState.typing                      = false;
					
					GameState.placingSign                    = false;
					GameState.captainsLogOpen                = false;
					GameState.searchingForSystem             = false;
					GameState.searchingForShip               = false;
					GameState.searchingForPage               = false;
					Sdars.lastAction                  = 10;
					
					ParticleUtil.Reset();
					
					Save(4);
				}
				
				// Escape cancels the same modes as q but starts no save, and does nothing if no
				// mode is open.
				if (input.escapeKey) {
					if (GameState.placingSign || GameState.captainsLogOpen || GameState.searchingForSystem || GameState.searchingForShip || GameState.searchingForPage) {
						ProgramState.typedString             = "";
						ProgramState.typing                  = false;
						
						GameState.placingSign                = false;
						GameState.captainsLogOpen            = false;
						GameState.searchingForSystem         = false;
						GameState.searchingForShip           = false;
						GameState.searchingForPage           = false;
					}
				}
			}
			
			storyProcessor.Process();
			eventsProcessor.Process();
			
			ProcessFunctionKeys();
		}
		
		
		
		private void ProcessFunctionKeys() {
			if (input.f5Key) {
				Save(5);
			}
		}
		
		/// <summary>
		/// Switches to mode 1 with menu mode 0, sets the saving tick to 15 on Windows or 40
		/// elsewhere, clears the message, starts a new save thread and only then records the mode
		/// to move to afterwards (4 from q, 5 from F5).
		/// </summary>
		private void Save(byte transitionToMode) {
			ProgramState.mode                                = 1;
			ProgramState.menuMode                            = 0;
			GameState.highlightedCosmos                      = 0;
			ProgramState.savingTick                          = (short) (ProgramState.isWindows ? 15 : 40);
			
			ProgramUtil.Message(null);
			
			WriteUtil.saveThread                             = WriteUtil.GetNewSaveThread();
			WriteUtil.saveThread.Start();
			
			ProgramState.transitionToMode                    = transitionToMode;
		}
		
		
		
		private void ProcessSignPlacing() {
			if (GameState.placingSign) {
				// The cap runs on every pass before Enter is checked, cutting any string of 64 or
				// more characters to its first 63.
				if (ProgramState.typedString.Length >= 64) {
					ProgramState.typedString                 = ProgramState.typedString.Substring(0, 63);
				}
				
				if (!ProgramState.keyLock && input.enterKey) {
					// Whitespace-only text adds no sign, but the mode still closes below.
					if (ProgramState.typedString.Trim().Length > 0) {
						CosmosUtil.AddSign(ProgramState.typedString.Trim(), GameState.placeSignInSystem, GameState.placeSignOnEntity, GameState.placeSignAtX, GameState.placeSignAtZ);
					}
					
					ProgramState.typedString                 = "";
					ProgramState.typing                      = false;
					GameState.placingSign                    = false;
				}
			}
		}
		
		
		
		private void ProcessSearchingForSystem() {
			if (GameState.searchingForSystem) {
				if (ProgramState.typedString.Length >= 64) {
					ProgramState.typedString                 = ProgramState.typedString.Substring(0, 63);
				}
				
				if (!ProgramState.keyLock && input.enterKey) {
					SearchForSystem(ProgramState.typedString.Trim());
				}
			}
		}
		
		/// <summary>
		/// Two passes over GameState.systems: a case-insensitive exact match, then a
		/// case-insensitive substring match only if no exact one exists. In each pass the first hit
		/// in array order wins. i also counts null slots, so it stays the array index. The view pan
		/// is measured from the player's current system; for example, a target at x 12 with the
		/// player at x 5 gives an offset of 7. An empty term or no match leaves the view unchanged,
		/// but the search mode still closes.
		/// </summary>
		private void SearchForSystem(string searchTerm) {
			if (searchTerm.Length > 0) {
				System playerCurrentSystem           = PlayerUtil.GetCurrentSystem();
				
				bool foundAndSet                     = false;
				int i                                = 0;
				foreach (System system in GameState.systems) {
					if (system != null && system.name.ToLower().Equals(searchTerm.ToLower())) {
						int newOffsetX               = system.x - playerCurrentSystem.x;
						int newOffsetZ               = system.z - playerCurrentSystem.z;
						GameState.viewPanOffsetX     = newOffsetX;
						GameState.viewPanOffsetZ     = newOffsetZ;
						// The found index becomes both the hovered system and the energy funnel
						// target.
						GameState.hoveringSystemIndex = GameState.energyFunnelAimSystem = i;
						foundAndSet                  = true;
						
						break;
					}
					i++;
				}
				
				if (!foundAndSet) {
					i                                = 0;
					foreach (System system in GameState.systems) {
						if (system != null && system.name.ToLower().Contains(searchTerm.ToLower())) {
							int newOffsetX           = system.x - playerCurrentSystem.x;
							int newOffsetZ           = system.z - playerCurrentSystem.z;
							GameState.viewPanOffsetX = newOffsetX;
							GameState.viewPanOffsetZ = newOffsetZ;
							GameState.hoveringSystemIndex = GameState.energyFunnelAimSystem = i;
							
							break;
						}
						i++;
					}
				}
			}
			
			ProgramState.typedString                 = "";
			ProgramState.typing                      = false;
			GameState.searchingForSystem             = false;
		}
		
		
		
		private void ProcessSearchingForShip() {
			if (GameState.searchingForShip) {
				if (ProgramState.typedString.Length >= 64) {
					ProgramState.typedString                 = ProgramState.typedString.Substring(0, 63);
				}
				
				if (!ProgramState.keyLock && input.enterKey) {
					SearchForShip(ProgramState.typedString.Trim());
				}
			}
		}
		
		/// <summary>
		/// Same exact-then-substring search as SearchForSystem, over transientSystemShips. A hit
		/// selects the ship, resets the selected order to 0 and sets the transmission static time
		/// to 500 ms from now.
		/// </summary>
		private void SearchForShip(string searchTerm) {
			if (searchTerm.Length > 0) {
				bool foundAndSet                     = false;
				int i                                = 0;
				foreach (Ship ship in GameState.transientSystemShips) {
					if (ship != null && ship.name.ToLower().Equals(searchTerm.ToLower())) {
						GameState.transmissionStaticUpdate = ProgramUtil.GetMillis() + 500;
						GameState.selectedOrder      = 0;
						GameState.selectedShip       = i;
						foundAndSet                  = true;
						
						break;
					}
					i++;
				}
				
				if (!foundAndSet) {
					i                                = 0;
					foreach (Ship ship in GameState.transientSystemShips) {
						if (ship != null && ship.name.ToLower().Contains(searchTerm.ToLower())) {
							GameState.transmissionStaticUpdate = ProgramUtil.GetMillis() + 500;
							GameState.selectedOrder  = 0;
							GameState.selectedShip   = i;
							
							break;
						}
						i++;
					}
				}
			}
			
			ProgramState.typedString                 = "";
			ProgramState.typing                      = false;
			GameState.searchingForShip               = false;
		}
		
		
		
		private void ProcessSearchingForPage() {
			if (GameState.searchingForPage) {
				if (ProgramState.typedString.Length >= 64) {
					ProgramState.typedString                 = ProgramState.typedString.Substring(0, 63);
				}
				
				if (!ProgramState.keyLock && input.enterKey) {
					SearchForPage(ProgramState.typedString.Trim());
				}
			}
		}
		
		/// <summary>
		/// Same exact-then-substring search over the keys of Resource.flatDatabase, with the first
		/// key in enumeration order winning, and the chosen page opened through
		/// DatabaseUtil.GoToPage.
		/// </summary>
		private void SearchForPage(string searchTerm) {
			if (searchTerm.Length > 0) {
				bool foundAndSet                     = false;
				int i                                = 0;
				foreach (string pageTitle in Resource.flatDatabase.Keys) {
					if (pageTitle != null && pageTitle.ToLower().Equals(searchTerm.ToLower())) {
						DatabaseUtil.GoToPage(pageTitle);
						
						foundAndSet                  = true;
						
						break;
					}
					i++;
				}
				
				if (!foundAndSet) {
					i                                = 0;
					foreach (string pageTitle in Resource.flatDatabase.Keys) {
						if (pageTitle != null && pageTitle.ToLower().Contains(searchTerm.ToLower())) {
							DatabaseUtil.GoToPage(pageTitle);
							
							break;
						}
						i++;
					}
				}
			}
			
			ProgramState.typedString                 = "";
			ProgramState.typing                      = false;
			GameState.searchingForPage               = false;
		}
		
		
		
		private void ProcessTimers() {
			// One clock reading is shared by all timers in this pass.
			long time = ProgramUtil.GetMillis();
			
			ProcessAutosave(time);
			ProcessTransmissions();
			ProcessTransitions(time);
			ProcessCosmos(time);
			ProcessDestructionTimer(time);
			ProcessShootingStarTimer(time);
			ProcessShipsTimer(time);
			ProcessBountiesTimer(time);
			ProcessAnimationTimer(time);
		}
		
		/// <summary>
		/// An interval below 10000 disables autosave. Unlike Save, this changes neither the mode
		/// nor the transition, so play continues while the save thread runs.
		/// </summary>
		private void ProcessAutosave(long currentTime) {
			if (ProgramState.autosaveInterval >= 10000
					&& currentTime >= (ProgramState.lastAutosaveUpdate + ProgramState.autosaveInterval)) {
				ProgramState.savingTick       = ProgramState.isWindows ? (short) 15 : (short) 40;
				WriteUtil.saveThread          = WriteUtil.GetNewSaveThread();
				WriteUtil.saveThread.Start();
				ProgramUtil.ResetAutosave();
			}
		}
		
		private void ProcessTransmissions() {
			Transmission transmission        = TransmissionUtil.GetCurrent();
			// An unseen current transmission makes its flag follow ProgramState.flash; otherwise
			// the flag stays true.
			if (transmission != null && !transmission.seen) {
				GameState.flashTransmission    = ProgramState.flash;
			} else {
				GameState.flashTransmission    = true;
			}
		}
		
		/// <summary>
		/// Steps at most once per 10 ms. Stage 1 moves the door inward until it reaches midScreenY;
		/// for example, 300 steps take at least 3 s. At that point zoom, perspective and room
		/// switch while the screen is covered. Stage 2 retracts the door back to 0 and returns to
		/// stage 0. Any other stage only advances the stamp.
		/// </summary>
		private void ProcessTransitions(long currentTime) {
			if (currentTime >= lastTransitionUpdate + 10) {
				switch (ProgramState.transitionStage) {
					case 1: {
						ProgramState.transitionDoor++;
						if (ProgramState.transitionDoor >= ProgramState.midScreenY) {
							ProgramState.transitionStage = 2;
							GameUtil.SetZoom(GameState.seekingZoom);
							GameState.perspective = GameState.transitioningToPerspective;
							GameUtil.SetRoom(GameState.transitioningToRoom);
						}
						break;
					}
					
					case 2: {
						ProgramState.transitionDoor--;
						if (ProgramState.transitionDoor <= 0) {
							ProgramState.transitionStage = 0;
							ProgramState.transitionDoor  = 0;
						}
						break;
					}
				}
				
				lastTransitionUpdate     = currentTime;
			}
		}
		
		private void ProcessCosmos(long currentTime) {
			if (currentTime >= (lastCosmosUpdate + 50)) {
				// The heavy update runs when the tick is 0 and then sets it to 20, and the
				// decrement below makes that 19. It takes 20 passes of at least 50 ms each to
				// return to 0, so the update runs at most about once per second.
				if (GameState.cosmosTick == 0) {
					// -1 in all eight placer and picker coordinates serves as their empty value
					// until the cosmos update sets them again.
					int sentinelNumber           = -1;
					GameState.drawPlacerToZ      = sentinelNumber;
					GameState.drawPlacerToX      = sentinelNumber;
					GameState.drawPlacerFromZ    = sentinelNumber;
					GameState.drawPlacerFromX    = sentinelNumber;
					GameState.drawPickerToZ      = sentinelNumber;
					GameState.drawPickerToX      = sentinelNumber;
					GameState.drawPickerFromZ    = sentinelNumber;
					GameState.drawPickerFromX    = sentinelNumber;
					
					ProcessActiveTiles();
					
					CosmosUtil.Process();
					
					GameState.cosmosTick         = 20;
				}
				
				GameState.cosmosTick--;
				
				lastCosmosUpdate         = currentTime;
			}
			
			// The lerped angle only moves down gradually, 0.002 every 2 ms or more, so 1.0 to 0.9
			// takes 50 steps. When it is below the target, including after overshooting it, it
			// snaps up to the target at once.
			if (currentTime >= (lastLerpUpdate + 2)) {
				if (GameState.lerpedGalaxyAngle > GameState.galaxyAngle) {
					GameState.lerpedGalaxyAngle += -0.002f;
				}
				if (GameState.lerpedGalaxyAngle < GameState.galaxyAngle) {
					GameState.lerpedGalaxyAngle = GameState.galaxyAngle;
				}
				
				lastLerpUpdate         = currentTime;
			}
			
			if (currentTime >= (lastSmoothedShipUpdate + 20)) {
				// Zoom 500 freezes the smoothed angle. Zoom 100 uses 30 degrees per direction step
				// and other zooms use 90.
				if (GameState.zoom != 500) {
					int targetShipAngle          = 0;
					if (GameState.zoom == 100) {
						targetShipAngle          = GameState.shipDirection * 30;
					} else {
						targetShipAngle          = GameState.shipDirection * 90;
					}
					// Shifting by 360 makes the turn take the short way; for example, smoothed 350
					// with target 0 becomes -10, then rises 1 degree per pass to 0.
					if (GameState.smoothedShipAngle > (targetShipAngle + 180)) {
						GameState.smoothedShipAngle -= 360;
					}
					if (targetShipAngle > (GameState.smoothedShipAngle + 180)) {
						GameState.smoothedShipAngle += 360;
					}
					if (GameState.smoothedShipAngle < targetShipAngle) {
						GameState.smoothedShipAngle++;
					} else if (GameState.smoothedShipAngle > targetShipAngle) {
						GameState.smoothedShipAngle--;
					}
				}
				
				lastSmoothedShipUpdate         = currentTime;
			}
		}
		
		/// <summary>
		/// Walks slots 0 to lastActiveTile-1 and skips slots whose SystemIndex is -1. A tile is
		/// cleared when its entity index is out of range, its entity is null, or its air type is no
		/// longer active. The flood fill resets only when the system or entity differs from the
		/// previous non-empty slot, so consecutive tiles on one entity share flood state.
		/// </summary>
		private void ProcessActiveTiles() {
			int lastActifeTileSystemIndex        = -1;
			int lastActifeTileEntityIndex        = -1;
			GameState.floodFillResets            = 0;
			for (int i=0; i<GameState.lastActiveTile; i++) {
				// The flood cancel is set up for each tile at the picked-from position, and is
				// disabled again with -1 after the loop.
				GameState.cancelFlood        = false;
				GameState.cancelFloodOnX     = GameState.pickedFromX;
				GameState.cancelFloodOnZ     = GameState.pickedFromZ;
				ActiveTile activeTile        = GameState.activeTiles[i];
				
				if (activeTile.SystemIndex != -1) {
					System system            = GameState.systems[activeTile.SystemIndex];
					if (activeTile.EntityIndex >= system.entities.Length) {
						ActiveTileUtil.ClearActiveTile(i);
					} else {
						Entity entity        = system.entities[activeTile.EntityIndex];
						if (entity == null) {
							ActiveTileUtil.ClearActiveTile(i);
						} else {
							if (activeTile.SystemIndex != lastActifeTileSystemIndex || activeTile.EntityIndex != lastActifeTileEntityIndex) {
								FloodFillUtil.Reset();
							}
							
							byte grTyp           = entity.GetGround(activeTile.X, activeTile.Z);
							byte arTyp           = entity.GetAir(activeTile.X, activeTile.Z);
							
							if (ActiveTileUtil.AirTileTypeIsActive(arTyp)) {
								bool lightSourceInSolarSystem = SystemUtil.HasLightSource(system);
								ActiveTileUtil.ProcessTile(system, entity, grTyp, arTyp, activeTile.X, activeTile.Z, entity.GetClearTile(), lightSourceInSolarSystem, i);
							} else {
								ActiveTileUtil.ClearActiveTile(i);
							}
						}
					}
					
					// Recorded even for cleared slots, so the next slot compares against this one.
					lastActifeTileSystemIndex    = activeTile.SystemIndex;
					lastActifeTileEntityIndex    = activeTile.EntityIndex;
				}
			}
			
			// Cycles through 0 to 9, advancing once per active-tile pass.
			GameState.activeTileTick++;
			if (GameState.activeTileTick > 9) {
				GameState.activeTileTick = 0;
			}
			
			GameState.cancelFlood                = false;
			GameState.cancelFloodOnX             = -1;
			GameState.cancelFloodOnZ             = -1;
		}
		
		public void ProcessDestructionTimer(long currentTime) {
			// Runs the self-destruct countdown at most once per second, with its stamp kept in
			// GameState rather than in this instance.
			if (currentTime >= (GameState.lastSelfDestructCountdownTime + 1000)) {
				ShipUtil.ProcessSelfDestructCountdown(beeper);
				GameState.lastSelfDestructCountdownTime = currentTime;
			}
		}
		
		private void ProcessShootingStarTimer(long currentTime) {
			if (currentTime >= (lastShootingStarUpdate + 20)) {
				GameUtil.ProcessShootingStar();
				lastShootingStarUpdate   = currentTime;
			}
		}
		
		private void ProcessShipsTimer(long currentTime) {
			if (currentTime >= (lastShipsUpdate + 100)) {
				ShipUtil.ProcessShips();
				lastShipsUpdate          = currentTime;
			}
		}
		
		private void ProcessBountiesTimer(long currentTime) {
			// 60000 ms, so bounties update at most once a minute.
			if (currentTime >= (lastBountiesUpdate + 60000)) {
				CosmosUtil.ProcessBounties();
				lastBountiesUpdate       = currentTime;
			}
		}
		
		private void ProcessAnimationTimer(long currentTime) {
			// Per pass of at least 20 ms, the pulsar turns -1 degree, the worm +4 and the wormhole
			// -0.1, and each angle is wrapped back into 0 to 360; for example, a worm angle of 358
			// becomes 362 and then 2.
			if (currentTime >= (lastAnimationUpdate + 20)) {
				GameState.pulsarAngle        += -1f;
				if (GameState.pulsarAngle     > 360f) {
					GameState.pulsarAngle    -= 360f;
				}
				if (GameState.pulsarAngle    < 0f) {
					GameState.pulsarAngle    += 360f;
				}
				GameState.wormAngle          += 4f;
				if (GameState.wormAngle       > 360f) {
					GameState.wormAngle      -= 360f;
				}
				if (GameState.wormAngle      < 0f) {
					GameState.wormAngle      += 360f;
				}
				GameState.wormholeAngle      += -0.1f;
				if (GameState.wormholeAngle   > 360f) {
					GameState.wormholeAngle  -= 360f;
				}
				if (GameState.wormholeAngle  < 0f) {
					GameState.wormholeAngle  += 360f;
				}
				
				lastAnimationUpdate          = currentTime;
			}
		}
	}
}
