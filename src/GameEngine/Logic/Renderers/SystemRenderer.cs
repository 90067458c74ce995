/*
 * Renders the in-system view, then its UI overlays when the UI is shown at zoom 100. Draw picks a
 * camera position first. It then paints back to front: stars and background particles, the centre
 * body, ship order lines, orbits, entities, ship particles, other ships, the player's ship and
 * finally the UI. Each world point maps to the screen as (world - camera) * scale + mid-screen.
 * DrawShipTargets also fills the two counter fields, and DrawEntitySelectControls reads them to
 * size and place the ships list. That is why DrawShipTargets must run before DrawUi within the
 * same frame.
 */
namespace Game {
  internal class SystemRenderer {

    /// <summary>
    /// Number of ships whose cosmos coordinates match the current system, recounted by
    /// DrawShipTargets each frame and used for the ships list height.
    /// </summary>
    private int shipsInSystem;
    /// <summary>
    /// Longest ship name among those ships, recomputed with shipsInSystem; it sets how far left the
    /// ships list box starts.
    /// </summary>
    private int longestShipNameLength;

    /// <summary>
    /// Draws one frame of the current system; scale converts world units to screen cells for every
    /// projected position below.
    /// </summary>
    public void Draw(float scale) {

      System system = PlayerUtil.GetCurrentSystem();

      SpaceDrawUtil.SetSystemSpaceColour(system.spaceColour);

      // Camera choice: panning follows the pan offset, zoom above 100 centres on the entity at
      // GameState.inEntity, otherwise the camera sits on the player's ship. Everything drawn
      // afterwards is offset by this camera position.
      if (GameState.panningView) {
        GameState.systemCamPosX = GameState.viewPanOffsetX;
        GameState.systemCamPosZ = GameState.viewPanOffsetZ;
      } else if (GameState.zoom > 100) {
        Entity targetEntity = system.entities[GameState.inEntity];
        GameState.systemCamPosX = targetEntity.x;
        GameState.systemCamPosZ = targetEntity.z;
      } else {
        GameState.systemCamPosX = GameState.systemPosX;
        GameState.systemCamPosZ = GameState.systemPosZ;
      }

      SpaceDrawUtil.DrawSystemStars(system);

      DrawBackgroundParticles(scale);

      // The centre body is at world origin, so its screen position is just minus the camera scaled
      // plus mid-screen; e.g. camera x 40, scale 0.5, midScreenX 80 gives (0 - 40) * 0.5 + 80 =
      // 60.
      SpaceDrawUtil.DrawCentre(system.type,
        (int)((0 - GameState.systemCamPosX) * scale + ProgramState.midScreenX),
        (int)((0 - GameState.systemCamPosZ) * scale + ProgramState.midScreenY),
        true,
        GameState.centreScale * scale
      );

      // Besides drawing order lines, this pass recounts shipsInSystem and longestShipNameLength,
      // which DrawUi relies on later in this frame.
      DrawShipTargets(system, scale);

      if (GameState.panningView) {
        DrawEntityOrbits(system, scale);
      }

      DrawEntities(system, scale);

      DrawParticles(scale);

      DrawShips(system, scale);

      DrawPlayerShip(scale);

      // Lists and menus appear only at zoom 100; at other zoom levels only the scene is drawn.
      if (ProgramState.showUi && GameState.zoom == 100) {
        DrawUi(system);
      }

    }

    /// <summary>
    /// Draws each live gravity particle (non-null, ticks above zero) as a character whose colour
    /// and glyph are both looked up by particle type.
    /// </summary>
    private void DrawBackgroundParticles(float scale) {
      foreach (GravityParticle particle in GameState.gravityParticles) {
        if (particle != null && particle.ticks > 0) {
          Graphics2D.DrawCharacter(
            Constant.AIR_FRONT_COLOURS[particle.type],
            Constant.AIR_CHARACTERS[particle.type],
            (int)((particle.x - GameState.systemCamPosX) * scale + ProgramState.midScreenX),
            (int)((particle.z - GameState.systemCamPosZ) * scale + ProgramState.midScreenY)
          );
        }
      }
    }

    /// <summary>
    /// Draws a faction-coloured line from each ship in this system to the entity named by its
    /// current order, and counts those ships and their longest name as it goes.
    /// </summary>
    private void DrawShipTargets(System system, float scale) {
      // Reset each frame so the counts reflect only ships present now.
      shipsInSystem = 0;
      longestShipNameLength = 0;

      for (int i = 0; i < GameState.shipCount; i++) {
        Ship ship = GameState.ships[i];
        // A ship belongs to this system when its cosmos x and z equal the system's coordinates;
        // DrawShips and DrawShipsList use the same test, so all three agree on the set.
        if (ship != null && ship.cosmosX == system.x && ship.cosmosZ == system.z) {
          if (ship.orders.Count > 0) {
            // The current order is picked by orderIndex, and element 1 of that order is used as an
            // index into this system's entities to find the target.
            int[] shipOrder = ship.orders[ship.orderIndex];
            Entity shipTarget = system.entities[shipOrder[1]];
            if (shipTarget != null) {
              int shipX = (int)((ship.systemX - GameState.systemCamPosX) * scale + ProgramState.midScreenX);
              int shipZ = (int)((ship.systemZ - GameState.systemCamPosZ) * scale + ProgramState.midScreenY);
              int targetX =
                (int)((shipTarget.x - GameState.systemCamPosX) * scale + ProgramState.midScreenX);
              int targetY =
                (int)((shipTarget.z - GameState.systemCamPosZ) * scale + ProgramState.midScreenY);
              Graphics2D.DrawLine(ShipUtil.GetFactionColour(ship.faction), shipX, shipZ, targetX, targetY);
            }
          }

          // Counted for every ship in the system, whether or not it has orders, so the ships list
          // is wide enough for all of them.
          if (ship.name.Length > longestShipNameLength) {
            longestShipNameLength = ship.name.Length;
          }

          shipsInSystem++;
        }
      }
    }

    /// <summary>
    /// Draws an orbit ring for every non-null entity, centred on the world origin's screen
    /// position, with radius taken from entity.distance.
    /// </summary>
    private void DrawEntityOrbits(System inSystem, float scale) {
      if (inSystem.entities.Length != 0) {
        for (int i = 0; i < inSystem.entities.Length; i++) {
          Entity entity = inSystem.entities[i];
          if (entity != null) {
            int orbitX = entity.distance;
            int orbitZ = entity.distance;
            if (entity.type == Entity.TYPE_COMET) {
              /* Comets use more elliptical orbits */
              if (i % 2 == 0) {
                orbitZ = orbitZ / 5;
              } else {
                orbitX = orbitX / 5;
              }
            }
            // The z radius is halved again here, so the distance-50 comet above is passed 50 and
            // 5.
            SpaceDrawUtil.DrawOrbit(
              7,
              (int)((0 - GameState.systemCamPosX) * scale + ProgramState.midScreenX),
              (int)((0 - GameState.systemCamPosZ) * scale + ProgramState.midScreenY),
              orbitX,
              orbitZ * 0.5f
            );
          }
        }
      }
    }

    /// <summary>
    /// Draws every non-null entity at its projected position with a type-specific drawer, plus,
    /// when the UI is shown, a flag diamond one row below and usually its name label.
    /// </summary>
    private void DrawEntities(System system, float scale) {
      // Read once so each entity can be tested against the current transmission's system and
      // entity index.
      Transmission currentTransmission = TransmissionUtil.GetCurrent();
      bool hasLightSource = SystemUtil.HasLightSource(system);
      if (system.entities.Length != 0) {
        for (int i = 0; i < system.entities.Length; i++) {
          Entity entity = system.entities[i];
          if (entity != null) {
            int entityX = (int)((entity.x - GameState.systemCamPosX) * scale + ProgramState.midScreenX);
            int entityY = (int)((entity.z - GameState.systemCamPosZ) * scale + ProgramState.midScreenY);
            // For the targeted entity, a grey line runs from the player's ship to it; the line is
            // skipped when the entity lands exactly on the screen centre.
            if (i == GameState.targetEntity && ProgramState.showUi) {
              if (entityX != ProgramState.midScreenX || entityY != ProgramState.midScreenY) {
                Graphics2D.DrawLine(
                  Colour.LIGHT_GREY,
                  (int)((GameState.systemPosX - GameState.systemCamPosX) * scale + ProgramState.midScreenX),
                  (int)((GameState.systemPosZ - GameState.systemCamPosZ) * scale + ProgramState.midScreenY),
                  entityX,
                  entityY
                );
              }
            }
            // An entity is waving when the current transmission comes from this system and this
            // entity index; its drawer receives that flag.
            bool isWaving = currentTransmission != null && currentTransmission.systemIndex == GameState.inSystem && currentTransmission.entityIndex == i;
            bool isTargeted = GameState.targetEntity == i;
            switch (entity.type) {
              // Cases 7 and 1 both use the flat drawer at a tenth of the scale; case 1 and spores
              // place the name two cells right and down instead of one.
              case 7:
                SpaceDrawUtil.DrawScaledFlatEntity(entity, entityX, entityY, hasLightSource, scale * 0.1f);
                if (ProgramState.showUi) {
                  if (entity.flag > 0) {
                    Graphics2D.DrawCharacter(Constant.FLAG_COLOURS[entity.flag], '♦', entityX, entityY + 1);
                  }
                  Graphics2D.DrawColouredText(entity.name, Colour.LIGHT_GREY, entityX + 1, entityY + 1);
                }
                break;
              case 1:
                SpaceDrawUtil.DrawScaledFlatEntity(entity, entityX, entityY, hasLightSource, scale * 0.1f);
                if (ProgramState.showUi) {
                  if (entity.flag > 0) {
                    Graphics2D.DrawCharacter(Constant.FLAG_COLOURS[entity.flag], '♦', entityX, entityY + 1);
                  }
                  Graphics2D.DrawColouredText(entity.name, Colour.LIGHT_GREY, entityX + 2, entityY + 2);
                }
                break;
              case Entity.TYPE_MINOR_PLANET:
                SpaceDrawUtil.DrawMoon(entity, entityX, entityY, isWaving, isTargeted, hasLightSource, true, scale);
                if (ProgramState.showUi) {
                  if (entity.flag > 0) {
                    Graphics2D.DrawCharacter(Constant.FLAG_COLOURS[entity.flag], '♦', entityX, entityY + 1);
                  }
                  Graphics2D.DrawColouredText(entity.name, Colour.LIGHT_GREY, entityX + 1, entityY + 1);
                }
                break;
              case Entity.TYPE_PLANET:
                SpaceDrawUtil.DrawPlanet(entity, entityX, entityY, isWaving, isTargeted, hasLightSource, true, scale);
                if (ProgramState.showUi) {
                  if (entity.flag > 0) {
                    Graphics2D.DrawCharacter(Constant.FLAG_COLOURS[entity.flag], '♦', entityX, entityY + 1);
                  }
                  Graphics2D.DrawColouredText(entity.name, Colour.LIGHT_GREY, entityX + 1, entityY + 1);
                }
                break;
              case Entity.TYPE_GAS_GIANT:
                SpaceDrawUtil.DrawGasGiant(entity, entityX, entityY, isWaving, isTargeted, hasLightSource, true, i, scale);
                if (ProgramState.showUi) {
                  if (entity.flag > 0) {
                    Graphics2D.DrawCharacter(Constant.FLAG_COLOURS[entity.flag], '♦', entityX, entityY + 1);
                  }
                  Graphics2D.DrawColouredText(entity.name, Colour.WHITE, entityX + 1, entityY + 1);
                }
                break;
              // These two types get a flag diamond but no name label.
              case Entity.TYPE_ARGUS_ARRAY:
                SpaceDrawUtil.DrawGuttelus(entity, entityX, entityY, isWaving, isTargeted, hasLightSource);
                if (ProgramState.showUi && entity.flag > 0) {
                  Graphics2D.DrawCharacter(Constant.FLAG_COLOURS[entity.flag], '♦', entityX, entityY + 1);
                }
                break;
              case Entity.TYPE_NIFRED_NOTE:
                SpaceDrawUtil.DrawDrengelus(entity, entityX, entityY, isWaving, isTargeted);
                if (ProgramState.showUi && entity.flag > 0) {
                  Graphics2D.DrawCharacter(Constant.FLAG_COLOURS[entity.flag], '♦', entityX, entityY + 1);
                }
                break;
              case Entity.TYPE_COMET:
                SpaceDrawUtil.DrawComet(entity, entityX, entityY, isWaving, isTargeted, hasLightSource, true, scale);
                if (ProgramState.showUi) {
                  if (entity.flag > 0) {
                    Graphics2D.DrawCharacter(Constant.FLAG_COLOURS[entity.flag], '♦', entityX, entityY + 1);
                  }
                  Graphics2D.DrawColouredText(entity.name, Colour.LIGHT_GREY, entityX + 1, entityY + 1);
                }
                break;
              case Entity.TYPE_SPORES:
                SpaceDrawUtil.DrawSpores(entityX, entityY, isWaving, isTargeted, i, scale);
                if (ProgramState.showUi) {
                  if (entity.flag > 0) {
                    Graphics2D.DrawCharacter(Constant.FLAG_COLOURS[entity.flag], '♦', entityX, entityY + 1);
                  }
                  Graphics2D.DrawColouredText(entity.name, Colour.LIGHT_GREY, entityX + 2, entityY + 2);
                }
                break;
              default:
                SpaceDrawUtil.DrawEntityAsCharacter(entity, entityX, entityY, isWaving, isTargeted);
                if (ProgramState.showUi) {
                  if (entity.flag > 0) {
                    Graphics2D.DrawCharacter(Constant.FLAG_COLOURS[entity.flag], '♦', entityX, entityY + 1);
                  }
                  Graphics2D.DrawColouredText(entity.name, Colour.LIGHT_GREY, entityX + 1, entityY + 1);
                }
                break;
            }
          }
        }
      }
    }
    
    /// <summary>
    /// Draws each live ship particle as a square; particles with dir 8 switch to lowColour for
    /// their last ticks (ticks 1 to 3), else they use their normal colour.
    /// </summary>
    private void DrawParticles(float scale) {
      foreach (ShipParticle particle in GameState.shipParticles) {
        if (particle != null && particle.ticks > 0) {
          Graphics2D.DrawCharacter(
            particle.dir == 8 && particle.ticks < 4
              ? particle.lowColour
              : particle.colour,
            '■',
            (int)((particle.x - GameState.systemCamPosX) * scale + ProgramState.midScreenX),
            (int)((particle.z - GameState.systemCamPosZ) * scale + ProgramState.midScreenY)
          );
        }
      }
    }
    
    /// <summary>
    /// Draws each ship in this system as an eight-way arrow in its faction colour, with its name
    /// one cell down and right.
    /// </summary>
    private void DrawShips(System system, float scale) {
      for (int i = 0; i < GameState.shipCount; i++) {
        Ship ship = GameState.ships[i];
        if (ship != null && ship.cosmosX == system.x && ship.cosmosZ == system.z) {
          int shipX = (int)(
            (ship.systemX - GameState.systemCamPosX) * scale + ProgramState.midScreenX
          );
          int shipY = (int)(
            (ship.systemZ - GameState.systemCamPosZ) * scale + ProgramState.midScreenY
          );
          Graphics2D.DrawCharacter(
            ShipUtil.GetFactionColour(ship.faction),
            Graphics2D.GetArrow8(ship.direction),
            shipX,
            shipY
          );

          Graphics2D.DrawColouredText(ship.name, Colour.LIGHT_GREY, shipX + 1, shipY + 1);

          // Cargo is shown only when both type is non-zero and amount is positive: its tile at one
          // column right, two rows down, followed by "x" and the amount.
          if (ship.cargoType != 0 && ship.cargoAmount > 0) {
            TileDrawUtil.DrawNormalAirTile(
              (byte)ship.cargoType, shipX + 1, shipY + 2, 0, 0, false
            );
            Graphics2D.DrawColouredText("x" + ship.cargoAmount, Colour.LIGHT_GREY, shipX + 2, shipY + 2);
          }
        }
      }
    }
    
    /// <summary>
    /// Draws the player's ship at the player position with a twelve-way arrow, which is finer than
    /// the eight-way arrows used for other ships.
    /// </summary>
    private void DrawPlayerShip(float scale) {
      int shipX = (int)(
        (GameState.systemPosX - GameState.systemCamPosX) * scale + ProgramState.midScreenX
      );
      int shipY = (int)(
        (GameState.systemPosZ - GameState.systemCamPosZ) * scale + ProgramState.midScreenY
      );
      // With shields up the background alternates between blue and black on the flash tick;
      // without shields the two-colour overload without a background colour is used.
      if (GameState.shields) {
        Graphics2D.DrawCharacter(
          Colour.WHITE,
          ProgramState.flash ? Colour.BLACK : Colour.BLUE,
          Graphics2D.GetArrow12(GameState.shipDirection),
          shipX,
          shipY
        );
      } else {
        Graphics2D.DrawCharacter(
          Colour.WHITE,
          Graphics2D.GetArrow12(GameState.shipDirection),
          shipX,
          shipY
        );
      }
    }

    /// <summary>
    /// Lays out the UI: system name at the top-left, then pan controls or the entity and ship
    /// lists, then the matching context menu anchored at the screen bottom.
    /// </summary>
    private void DrawUi(System system) {
      DrawSystemName(system, 0, 0);
      if (GameState.panningView) {
        DrawPanningControls();
      } else {
        DrawEntitySelectControls(system);
      }
      SdarsDrawUtil.DrawMenu(
        GameState.panningView
          ? Sdars.SYSTEM_PANNING_CONTEXT_MENU
          : Sdars.SYSTEM_NOT_PANNING_CONTEXT_MENU,
        0,
        ProgramState.screenHeight,
        false,
        false,
        false
      );
    }

    /// <summary>
    /// While panning, shows a blinking marker at screen centre and the move help button near the
    /// bottom-left.
    /// </summary>
    private void DrawPanningControls() {
      if (ProgramState.flash) {
        UiDrawUtil.DrawPanMarker(ProgramState.midScreenX, ProgramState.midScreenY);
      }
      UiDrawUtil.DrawButton(
        ProgramState.language.GetText("moveHelp"),
        ProgramState.actionInterfaceColour,
        19,
        ProgramState.screenHeight - 3
      );
    }

    /// <summary>
    /// Sizes the entity list from its longest name, seeded with the length of the "select" footer
    /// so the footer always fits. Both list boxes end at the right screen edge, so a longer name
    /// moves x further left.
    /// </summary>
    private void DrawEntitySelectControls(System system) {
      if (system.entities.Length != 0) {
        int longestNameLength = ProgramState.language.GetText("select").Length;
        foreach (Entity entity in system.entities) {
          if (entity != null && entity.name.Length > longestNameLength) {
            longestNameLength = entity.name.Length;
          }
        }
        DrawEntityList(
          system,
          ProgramState.screenWidth - 7 - longestNameLength,
          1
        );
        // The entity box spans rows 1 to entities.Length + 7, so starting the ships list at
        // entities.Length + 8 puts it directly below; e.g. 4 entities fill rows 1 to 11 and ships
        // start at 12.
        if (shipsInSystem > 0) {
          DrawShipsList(
            system,
            ProgramState.screenWidth - 7 - longestShipNameLength,
            system.entities.Length + 8
          );
        }
        // targetEntity is used as a direct index into entities, so it must be below
        // entities.Length when it is not -1.
        if (GameState.targetEntity > -1) {
          DrawEntityRating(
            system,
            system.entities[GameState.targetEntity],
            0,
            2
          );
        }
      } else if (shipsInSystem > 0) {
        DrawShipsList(
          system,
          ProgramState.screenWidth - 7 - longestShipNameLength,
          1
        );
      }
    }

    /// <summary>
    /// Draws the localised system title; when the system has a flag, a diamond on the wipe colour
    /// takes column x and the text shifts one column right.
    /// </summary>
    private void DrawSystemName(System system, int x, int y) {
      if (system.flag > 0) {
        Graphics2D.DrawCharacter(
          Constant.FLAG_COLOURS[system.flag],
          ProgramState.wipeColour,
          '♦',
          x, y
        );
      }
      // Nebulae and wormholes use their own text keys; every other type uses "system"; the system
      // name is passed into each key's text.
      switch (system.type) {
        case SystemType.TYPE_NEBULA:
          Graphics2D.DrawText(
            ProgramState.language.GetText(
              "nebula",
              system.name
            ), system.flag > 0 ? x + 1 : x, y
          );
          return;
        case SystemType.TYPE_WORMHOLE:
          Graphics2D.DrawText(
            ProgramState.language.GetText(
              "wormhole",
              system.name
            ), system.flag > 0 ? x + 1 : x, y
          );
          return;
        default:
          Graphics2D.DrawText(
            ProgramState.language.GetText(
              "system", system.name
            ), system.flag > 0 ? x + 1 : x, y
          );
          break;
      }
    }

    /// <summary>
    /// Draws the entity list box from x to the right screen edge. Row y+1 holds the title and y+2 a
    /// rule, and entity i sits on row y+3+i, so null slots leave blank rows. The closing rule is at
    /// y+3+n and the "select" footer at y+4+n, for n entities.
    /// </summary>
    private void DrawEntityList(System system, int x, int y) {
      Graphics2D.DrawRoundedBox(
        ProgramState.neutralInterfaceColour,
        x,
        y,
        ProgramState.screenWidth - 1,
        y + 6 + system.entities.Length
      );
      Graphics2D.DrawText(ProgramState.language.GetText("entitiesMenu"), x + 1, y + 1);
      Graphics2D.DrawLine(Colour.WHITE, x + 1, y + 2, ProgramState.screenWidth - 3, y + 2);
      for (int i = 0; i < system.entities.Length; i++) {
        Entity entity = system.entities[i];
        if (entity != null) {
          bool isPirateBase = EntityUtil.IsPiratePort(system, entity);
          Transmission currentTransmission = TransmissionUtil.GetCurrent();
          // On flash ticks, arrows in a colour contrasting with the box bracket the row of the
          // entity currently transmitting.
          if (ProgramState.flash && currentTransmission != null && currentTransmission.systemIndex == GameState.inSystem && currentTransmission.entityIndex == i) {
            Graphics2D.DrawCharacter(
              ProgramState.neutralInterfaceColour == Colour.BLACK ? Colour.WHITE : Colour.BLACK,
              '►',
              ProgramState.screenWidth - 5 - entity.name.Length - 2,
              y + 3 + i
            );
            Graphics2D.DrawCharacter(
              ProgramState.neutralInterfaceColour == Colour.BLACK ? Colour.WHITE : Colour.BLACK,
              '◄',
              ProgramState.screenWidth - 2,
              y + 3 + i
            );
          }
          char typeChar;
          // If the type has no entry in the table, TryGetValue leaves typeChar as the default
          // char.
          Constant.ENTITY_CHARACTERS.TryGetValue(
            (short)entity.type,
            out typeChar
          );
          // Pirate ports make their type character flash white when tileFrame is 0.
          Graphics2D.DrawCharacter(
            isPirateBase && GameState.tileFrame == 0 ? Colour.WHITE : Colour.LIGHT_GREY, 
            typeChar,
            ProgramState.screenWidth - 4 - entity.name.Length - 1,
            y + 3 + i
          );
          if (entity.flag > -1) {
            Graphics2D.DrawCharacter(
              Constant.FLAG_COLOURS[entity.flag],
              '♦',
              ProgramState.screenWidth - 4 - entity.name.Length,
              y + 3 + i
            );
          }
          // Names are right-aligned to end at screenWidth - 4, which is why the type character and
          // flag diamond are placed by subtracting the name length from that edge.
          Graphics2D.DrawColouredRightText(
            entity.name,
            entity.visited ? Colour.Invert(ProgramState.neutralInterfaceColour) : Colour.LIGHT_GREY,
            ProgramState.screenWidth - 4,
            y + 3 + i
          );
          // The targeted entity is marked with white arrows at both ends of its row.
          if (GameState.targetEntity == i) {
            Graphics2D.DrawCharacter(
              Colour.WHITE,
              '→',
              x + 1,
              y + 3 + i
            );
            Graphics2D.DrawCharacter(
              Colour.WHITE,
              '←',
              ProgramState.screenWidth - 3,
              y + 3 + i
            );
          }
        }
      }
      Graphics2D.DrawLine(
        Colour.WHITE,
        x + 1,
        y + 3 + system.entities.Length,
        ProgramState.screenWidth - 3,
        y + 3 + system.entities.Length
      );
      Graphics2D.DrawText(ProgramState.language.GetText("select"), x + 1, y + 4 + system.entities.Length);
    }

    /// <summary>
    /// Lists the ships in this system, stacked by a running count so there are no gaps; the box
    /// height 4 + shipsInSystem relies on this loop matching the DrawShipTargets count.
    /// </summary>
    private void DrawShipsList(System system, int x, int y) {
      Graphics2D.DrawRoundedBox(
        ProgramState.neutralInterfaceColour,
        x,
        y,
        ProgramState.screenWidth - 1,
        y + 4 + shipsInSystem
      );
      Graphics2D.DrawText(ProgramState.language.GetText("shipsMenu"), x + 1, y + 1);
      Graphics2D.DrawLine(Colour.WHITE, x + 1, y + 2, ProgramState.screenWidth - 2, y + 2);
      int shipsDrawn = 0;
      for (int i = 0; i < GameState.shipCount; i++) {
        Ship ship = GameState.ships[i];
        if (ship != null && ship.cosmosX == system.x && ship.cosmosZ == system.z) {
          Graphics2D.DrawRightText(ship.name, ProgramState.screenWidth - 4, y + 3 + shipsDrawn);
          Graphics2D.DrawCharacter(
            ShipUtil.GetFactionColour(ship.faction),
            '▲',
            ProgramState.screenWidth - 4 - ship.name.Length - 1,
            y + 3 + shipsDrawn
          );
          shipsDrawn++;
        }
      }
    }

    /// <summary>
    /// Shows a rating panel for the targeted entity: pirate ports get a single full pirate bar,
    /// other entities get three rating bars, and entities with no positive rating get nothing.
    /// </summary>
    private void DrawEntityRating(System system, Entity entity, int x, int y) {
      if (entity != null) {
        if (EntityUtil.IsPiratePort(system, entity)) {
          Graphics2D.DrawRoundedBox(
            ProgramState.neutralInterfaceColour, x, y, x + 40, y + 6
          );
          if (entity.flag > 0) {
            Graphics2D.DrawCharacter(Constant.FLAG_COLOURS[entity.flag], '♦', x, y + 1);
          }
          Graphics2D.DrawText(entity.name, 1, 3);
          Graphics2D.DrawRightText(
            ProgramState.language.GetText("pirateFaction"),
            x + 11,
            y + 3
          );
          Graphics2D.DrawRoundedBox(
            Colour.BLACK,
            x + 13,
            y + 2,
            x + 39,
            y + 5
          );
          // i runs 0, 10, ... 250, so 26 squares fill columns x+13 to x+38 inside the bar box
          // ending at x+39.
          for (short i = 0; i < 255; i += 10) {
            Graphics2D.DrawCharacter(
              ShipUtil.GetFactionColour(Entity.FACTION_PIRATE),
              Colour.BLACK,
              '■',
              x + 13 + (i / 10),
              y + 3
            );
          }
        } else if (entity.ratingScience > 0
          || entity.ratingTourism > 0
          || entity.ratingProduction > 0
        ) {
          Graphics2D.DrawRoundedBox(
            ProgramState.neutralInterfaceColour,
            x,
            y,
            x + 40,
            y + 8
          );
          if (entity.flag > 0) {
            Graphics2D.DrawCharacter(Constant.FLAG_COLOURS[entity.flag], '♦', x, y + 1);
          }
          Graphics2D.DrawText(entity.name, 1, 3);
          Graphics2D.DrawRightText(
            ProgramState.language.GetText("scienceFaction"),
            x + 11,
            y + 3
          );
          Graphics2D.DrawRightText(
            ProgramState.language.GetText("tourismFaction"),
            x + 11,
            y + 4
          );
          Graphics2D.DrawRightText(
            ProgramState.language.GetText("productionFaction"),
            x + 11,
            y + 5
          );
          Graphics2D.DrawRoundedBox(
            Colour.BLACK,
            x + 13,
            y + 2,
            x + 39,
            y + 7
          );
          // Each 10 rating points add one square; e.g. ratingScience 35 loops for i = 0, 10, 20,
          // 30, giving 4 squares at columns x+13 to x+16.
          for (short i = 0; i < entity.ratingScience; i += 10) {
            Graphics2D.DrawCharacter(
              ShipUtil.GetFactionColour(Entity.FACTION_SCIENCE),
              Colour.BLACK,
              '■',
              x + 13 + (i / 10),
              y + 3
            );
          }
          for (short i = 0; i < entity.ratingTourism; i += 10) {
            Graphics2D.DrawCharacter(
              ShipUtil.GetFactionColour(Entity.FACTION_TOURISM),
              Colour.BLACK,
              '■',
              x + 13 + (i / 10),
              y + 4
            );
          }
          for (short i = 0; i < entity.ratingProduction; i += 10) {
            Graphics2D.DrawCharacter(
              ShipUtil.GetFactionColour(Entity.FACTION_PRODUCTION),
              Colour.BLACK,
              '■',
              x + 13 + (i / 10),
              y + 5
            );
          }
        }
      }
    }

  }

}
