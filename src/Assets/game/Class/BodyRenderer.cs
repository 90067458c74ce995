/*
 * Renders one frame of the close-up view of the body the player is in. It layers the background,
 * rear clouds, the tile grid, particles, front clouds, flip arrows, signs, ships, the player's
 * ship and finally the interface panels. Draw is the only public method: it reads the current
 * system and entity from PlayerUtil and much shared state from GameState and ProgramState, then
 * hands the entity to private helpers. Draw must fill the four cloud-colour fields before
 * DrawClouds runs, because DrawCloud reads them. For types 2, 3 and 12 the grid, cloud, particle
 * and entity helpers show columns from editableWidth upward when GameState.flipSide is set, and
 * columns below it otherwise.
 */
using System;

namespace Game
{
  /// <summary>
  /// Keeps little state of its own: the cloud palette, one Random and the gas-giant animation
  /// timestamp. Everything else it draws comes from shared state read on each call.
  /// </summary>
  class BodyRenderer
  {
    /// <summary>
    /// Palette that Draw picks for the frame and DrawCloud reads, chosen by lit or dim shading and
    /// by front or rear pass. Draw only assigns these for the entity types it lists, so for any
    /// other type they keep the last values assigned, or zero before that.
    /// </summary>
    private short litFrontCloudColour;
    private short litRearCloudColour;
    private short dimFrontCloudColour;
    private short dimRearCloudColour;

    /// <summary>
    /// One generator shared by the phosphene spark, gas-giant lightning and the energy-funnel beam
    /// colour, so all random choices in a frame come from this instance.
    /// </summary>
    private readonly Random random;
    public BodyRenderer()
    {
      random = new Random();
    }

    /// <summary>
    /// Millisecond timestamp of the last gas-giant rotation step. DrawBody compares it with
    /// ProgramUtil.GetMillis so GameState.gasGiantAngle advances at most once per 200 ms, whatever
    /// the frame rate. It starts at zero, so the first step happens as soon as the clock reads 200
    /// or more.
    /// </summary>
    private long lastGasGiantUpdate;

    public void Draw(float scale)
    {
      System system = PlayerUtil.GetCurrentSystem();
      Entity entity = PlayerUtil.GetCurrentEntity();

      // Computed once and passed to both cloud passes and the body, so all shading switches off
      // together when the system has no light source.
      bool systemLit = SystemUtil.HasLightSource(system);

      SpaceDrawUtil.SetSystemSpaceColour(system.spaceColour);
      // Chooses the cloud palette for this frame. Types 1, 2, 3, 7 and 12 get fixed palettes that
      // differ only by whether the entity has an atmosphere. Type 4 uses the brightened
      // GetGasGiantColour value as lit front and the plain value as dim front. Any other type gets
      // an invalid label at screen centre, but the drawing below still runs.
      switch (entity.type)
      {
        case 1:
        case 2:
        case 3:
        case 7:
        case 12:
          {
            if (entity.HasAtmosphere())
            {
              litFrontCloudColour = 15;
              litRearCloudColour = 11;
              dimFrontCloudColour = 8;
              dimRearCloudColour = 1;
            }
            else
            {
              litFrontCloudColour = 15;
              litRearCloudColour = 7;
              dimFrontCloudColour = 7;
              dimRearCloudColour = 8;
            }
            break;
          }

        case 4:
          short colour = SpaceDrawUtil.GetGasGiantColour(entity.subType);
          litFrontCloudColour = Colour.Brighten(colour);
          litRearCloudColour = 7;
          dimFrontCloudColour = colour;
          dimRearCloudColour = 8;
          break;

        default:
          Graphics2D.DrawText(ProgramState.language.GetText("invalid"), ProgramState.midScreenX, ProgramState.midScreenY);
          break;
      }

      SpaceDrawUtil.DrawBackground(system, entity, systemLit);

      // Both coordinates are reset to -1 before the cloud and body passes, so the check below only
      // fires when something during those passes stored a position.
      GameState.phospheneX = GameState.phospheneY = -1;
      DrawClouds(entity, systemLit, false);

      DrawBody(entity, systemLit);

      // Draws one spark at the stored position with a random colour from 0 to 15 and a random
      // slash direction. It then resets the position so the spark does not reappear next frame
      // unless set again.
      if (GameState.phospheneX > -1)
      {
        Graphics2D.DrawCharacter((short)random.Next(16), random.Next(2) == 0 ? '/' : '\\', GameState.phospheneX, GameState.phospheneY);
        GameState.phospheneX = GameState.phospheneY = -1;
      }

      // Draws the ship's direction arrow as a shadow at the reflection tile when
      // transientReflectionTile is 1. Both branches convert the tile position to screen space by
      // removing the grid offset and camera and adding the screen centre. Bodies that can flip
      // subtract a full editable width, plus another when the back is shown; others subtract half
      // a width. This matches where DrawBody starts each kind of grid.
      if (GameState.transientReflectionTile == 1)
      {
        if (entity.CanFlip())
          Graphics2D.DrawShadowCharacter(
              Graphics2D.GetArrow4(GameState.shipDirection),
              GameState.transientReflectionX - (GameState.flipSide ? entity.GetEditableWidth() : 0) - entity.GetEditableWidth() - GameState.bodyCamPosX + ProgramState.midScreenX,
              GameState.transientReflectionZ - entity.GetEditableDepth() / 2 - GameState.bodyCamPosZ + ProgramState.midScreenY
          );
        else
          Graphics2D.DrawShadowCharacter(
              Graphics2D.GetArrow4(GameState.shipDirection),
              GameState.transientReflectionX - entity.GetEditableWidth() / 2 - GameState.bodyCamPosX + ProgramState.midScreenX,
              GameState.transientReflectionZ - entity.GetEditableDepth() / 2 - GameState.bodyCamPosZ + ProgramState.midScreenY
          );
      }

      DrawParticles(entity);
      DrawClouds(entity, systemLit, true);

      DrawFlippers(entity);
      // The player marker is the body position minus the camera, shifted to screen centre. When
      // the camera sits exactly on bodyPos the ship lands on midScreenX, midScreenY.
      DrawEntities(
          system,
          entity,
          GameState.bodyPosX - GameState.bodyCamPosX + ProgramState.midScreenX,
          GameState.bodyPosZ - GameState.bodyCamPosZ + ProgramState.midScreenY
      );

      // The interface is drawn only at a zoom of exactly 500, so any other zoom shows the body
      // alone even with showUi set.
      if (ProgramState.showUi && GameState.zoom == 500)
      {
        DrawUi(system, entity);
      }
    }

    /// <summary>
    /// Draws the tile grid of the current body. Types 1, 4 and 7 shade a tile by checking one
    /// neighbouring ground tile on the side the light comes from. Types 2, 3 and 12 are shaded by a
    /// sun window that wraps across the full width and is bent by a winding offset, so the shadow
    /// edge curves. Both paths then overlay the extra air layer.
    /// </summary>
    private void DrawBody(Entity entity, bool systemLit)
    {
      int editableWidth = entity.GetEditableWidth();
      int editableDepth = entity.GetEditableDepth();
      
      int halfEditableWidth = editableWidth / 2;
      int halfEditableDepth = editableDepth / 2;

      // Three quarters of the half depth, used as the divisor of the winding offset. A depth of 64
      // gives a half of 32 and this value of 24.
      int scaledHalfEditableDepth = (int)(halfEditableDepth * 0.75f);

      // Splits the scaled angle into four 90-degree bands. Below 90 the light comes from above, 90
      // to 179 from below, 180 to 269 from the left, and 270 or more from the right. DrawClouds
      // repeats the same banding so clouds and ground agree.
      byte lightFrom;
      int scaledAngle = entity.GetScaledAngle();
      if (scaledAngle < 90)
        lightFrom = Constant.LIGHT_FROM_ABOVE;
      else if (scaledAngle >= 90 && scaledAngle < 180)
        lightFrom = Constant.LIGHT_FROM_BELOW;
      else if (scaledAngle >= 180 && scaledAngle < 270)
        lightFrom = Constant.LIGHT_FROM_LEFT;
      else
        lightFrom = Constant.LIGHT_FROM_RIGHT;

      switch (entity.type)
      {
        case 1:
        case 4:
        case 7:
          {
            // Puts the flat grid half a width left of the screen centre, less the camera offset.
            // With a width of 128 the grid starts at midScreenX - 64 - bodyCamPosX.
            int drawX = ProgramState.midScreenX + halfEditableWidth - editableWidth - GameState.bodyCamPosX;
            int drawY = ProgramState.midScreenY - halfEditableDepth - GameState.bodyCamPosZ;

            int entityWidth = entity.GetEditableWidth();
            // Sun window bounds as columns: the start is (360 - angle)/360 of the width and the
            // end is 180 degrees further on. With angle 90 and width 128 they are 96 and 160. The
            // flat path only passes them on to DrawExtraFlatLayer, which wraps them by the
            // editable width.
            int sunWindowStart = (int)(((360 - scaledAngle) / 360f) * entityWidth);
            int sunWindowEnd = (int)(((360 - scaledAngle + 180) / 360f) * entityWidth);
            
            // Type 4 first gets a background disc of size 128, drawn with the brightened and plain
            // GetGasGiantColour pair. It also receives 0.1 times the last digit of the system
            // index and the current gasGiantAngle, so systems with different last digits pass
            // different values.
            if (entity.type == 4)
            {
              short colour = SpaceDrawUtil.GetGasGiantColour(entity.subType);
              SpaceDrawUtil.DrawGasGiantBackground(Colour.Brighten(colour), colour, drawX + halfEditableWidth, drawY + halfEditableDepth, 128, 0.1f * (GameState.inSystem % 10), GameState.gasGiantAngle);

              long now = ProgramUtil.GetMillis();
              // Advances the shared gas-giant angle by one step through MathsUtil.WrapValue once
              // at least 200 ms have passed since the last step. The timestamp lives on this
              // instance, not in GameState.
              if (now >= (lastGasGiantUpdate + 200))
              {
                GameState.gasGiantAngle = MathsUtil.WrapValue(GameState.gasGiantAngle + 1);
                lastGasGiantUpdate = now;
              }
            }

            for (int x = 0; x < editableWidth; x++)
            {
              for (int z = 0; z < editableDepth; z++)
              {
                bool drawShadow;
                // Picks the neighbour on the side the light comes from. Right light, and any
                // unknown value, reads the tile to the left, and column 0 never counts as shaded.
                // Left light reads the tile to the right, and the last column always counts as
                // shaded. The other two bands mirror these. Each test checks the column before
                // reading the neighbour, so x - 1 and x + 1 stay inside the grid.
                switch (lightFrom)
                {
                  case Constant.LIGHT_FROM_RIGHT:
                  default:
                    {
                      drawShadow = x != 0 && entity.GetGroundRaw(x - 1, z) != TileType.SPACE;
                      break;
                    }

                  case Constant.LIGHT_FROM_LEFT:
                    {
                      drawShadow = x == editableWidth - 1 || entity.GetGroundRaw(x + 1, z) == TileType.SPACE;
                      break;
                    }

                  case Constant.LIGHT_FROM_BELOW:
                    {
                      drawShadow = x == 0 || entity.GetGroundRaw(x - 1, z) == TileType.SPACE;
                      break;
                    }

                  case Constant.LIGHT_FROM_ABOVE:
                    {
                      drawShadow = x != editableWidth - 1 && entity.GetGroundRaw(x + 1, z) != TileType.SPACE;
                      break;
                    }
                }

                // A tile under a high cloud counts as covered. That cancels the shading flag below
                // and also gates the lightning on type 4.
                bool atmosphereShadow = entity.GetSkyRaw(x, z) >= TileType.HIGH_CLOUD_START;

                byte ground = entity.GetGroundRaw(x, z);

                // The boolean passed here is true only when the system has a light source, the
                // neighbour test passed and no high cloud covers the tile. Flat grids pass x as
                // both the local and the source column.
                TileDrawUtil.DrawAirOnGround(
                    entity,
                    entity.GetAirRaw(x, z),
                    ground,
                    drawX,
                    drawY,
                    x,
                    z,
                    x,
                    systemLit && drawShadow && !atmosphereShadow,
                    SpaceDrawUtil.GetGeneralSoilColour(entity.subType)
                );

                if (entity.type == 4)
                {
                  // Roughly one in 1024 covered, non-space tiles per frame draws a lightning line,
                  // coloured 11 or 15 by flash phase. The line runs from a point 1.2 times further
                  // from the grid centre down to the tile. For a tile 10 columns right of centre,
                  // the line starts 12 columns right of centre.
                  if (atmosphereShadow && random.Next(1024) == 0 && ground != TileType.SPACE)
                  {
                    float xFloat = x - halfEditableWidth;
                    float zFloat = z - halfEditableDepth;
                    Graphics2D.DrawLine(ProgramState.flash ? (short)11 : (short)15, (int)(drawX + halfEditableWidth + (xFloat * 1.2f)), (int)(drawY + halfEditableDepth + (zFloat * 1.2f)), drawX + x, drawY + z, Dir.S);
                  }
                }
              }
            }
            // The flat layer gets a fixed ground colour of 8 rather than the body's soil colour.
            DrawExtraFlatLayer(entity, editableWidth, editableDepth, lightFrom, drawX, drawY, sunWindowStart, sunWindowEnd, 8);
            break;
          }

        case 2:
        case 3:
        case 12:
          {
            // These types start the grid a full editable width left of the screen centre. Each
            // visible column x reads source column flippedX, which adds a further editable width
            // when the back is shown.
            int drawX = ProgramState.midScreenX - editableWidth - GameState.bodyCamPosX;
            int drawY = ProgramState.midScreenY - halfEditableDepth - GameState.bodyCamPosZ;

            // Unlike the flat case, the window spans the full width from GetWidth. Back-side
            // columns therefore fall into the same wrapped window as front-side ones.
            int entityWidth = entity.GetWidth();
            int sunWindowStart = (int)(((360 - scaledAngle) / 360f) * entityWidth);
            int sunWindowEnd = (int)(((360 - scaledAngle + 180) / 360f) * entityWidth);

            short groundColour;

            // The three branches run the same loop. They differ only in where the soil colour
            // comes from and in the atmosphere halo: 62/68 at drawX + 64 for type 3, 30/36 at
            // drawX + 32 for type 2, and 14/20 at drawX + 16 otherwise.
            if (entity.type == 3)
            {
              groundColour = SpaceDrawUtil.GetPlanetSoilColour(entity.subType);
              if (entity.HasAtmosphere())
                SpaceDrawUtil.DrawAtmosphere(9, drawX + 64, drawY + 32, 62, 68);

              for (int z = 0; z < editableDepth; z++)
              {
                float zDifference = global::System.Math.Abs(z - halfEditableDepth);
                float zDifferenceSquared = zDifference * zDifference;

                for (int x = 0; x < editableWidth; x++)
                {
                  float xDifference = x - halfEditableWidth;

                  // Bends the shadow edge: the offset grows with the square of the distance from
                  // the middle row and with the signed distance from the middle column. With depth
                  // 64 and width 128, row 0 and column 0 give 32*32/24 = 42.67, times -64/64 = -1,
                  // which truncates to -42. The middle row or middle column gives 0.
                  int windingOffset = (int)((zDifferenceSquared / scaledHalfEditableDepth) * (xDifference / halfEditableWidth));

                  int flippedX = x + (GameState.flipSide ? editableWidth : 0);
                  // A tile is shaded when its bent column lies inside the sun window or inside
                  // copies of it shifted one full width left or right. With angle 90 and full
                  // width 128 the window is 96 to 160. Bent columns 97 to 159, above 224 or below
                  // 32 are shaded.
                  bool drawShadow = flippedX + windingOffset > sunWindowStart && flippedX + windingOffset < sunWindowEnd || flippedX + windingOffset > entityWidth + sunWindowStart || flippedX + windingOffset < sunWindowEnd - entityWidth;

                  // Sky, air and ground are all read at flippedX. The back half therefore comes
                  // from the upper columns of the same arrays but is drawn to the same screen
                  // columns.
                  bool atmosphereShadow = entity.GetSkyRaw(flippedX, z) >= TileType.HIGH_CLOUD_START;

                  TileDrawUtil.DrawAirOnGround(
                      entity,
                      entity.GetAirRaw(flippedX, z),
                      entity.GetGroundRaw(flippedX, z),
                      drawX,
                      drawY,
                      x,
                      z,
                      flippedX,
                      systemLit && drawShadow && !atmosphereShadow,
                      groundColour
                  );
                }
              }
            }
            else if (entity.type == 2)
            {
              groundColour = SpaceDrawUtil.GetGeneralSoilColour(entity.subType);
              if (entity.HasAtmosphere())
                SpaceDrawUtil.DrawAtmosphere(9, drawX + 32, drawY + 16, 30, 36);

              for (int z = 0; z < editableDepth; z++)
              {
                float zDifference = global::System.Math.Abs(z - halfEditableDepth);

                for (int x = 0; x < editableWidth; x++)
                {
                  float xDifference = x - halfEditableWidth;

                  int windingOffset = (int)((zDifference * zDifference / scaledHalfEditableDepth) * (xDifference / halfEditableWidth));

                  int flippedX = x + (GameState.flipSide ? editableWidth : 0);
                  bool drawShadow = flippedX + windingOffset > sunWindowStart && flippedX + windingOffset < sunWindowEnd || flippedX + windingOffset > entityWidth + sunWindowStart || flippedX + windingOffset < sunWindowEnd - entityWidth;

                  bool atmosphereShadow = entity.GetSkyRaw(flippedX, z) >= TileType.HIGH_CLOUD_START;

                  TileDrawUtil.DrawAirOnGround(
                      entity,
                      entity.GetAirRaw(flippedX, z),
                      entity.GetGroundRaw(flippedX, z),
                      drawX,
                      drawY,
                      x,
                      z,
                      flippedX,
                      systemLit && drawShadow && !atmosphereShadow,
                      groundColour
                  );
                }
              }
            }
            else
            {
              groundColour = SpaceDrawUtil.GetGeneralSoilColour(entity.subType);
              if (entity.HasAtmosphere())
                SpaceDrawUtil.DrawAtmosphere(9, drawX + 16, drawY + 8, 14, 20);

              for (int z = 0; z < editableDepth; z++)
              {
                float zDifference = global::System.Math.Abs(z - halfEditableDepth);

                for (int x = 0; x < editableWidth; x++)
                {
                  float xDifference = x - halfEditableWidth;

                  int windingOffset = (int)((zDifference * zDifference / scaledHalfEditableDepth) * (xDifference / halfEditableWidth));

                  int flippedX = x + (GameState.flipSide ? editableWidth : 0);
                  bool drawShadow = flippedX + windingOffset > sunWindowStart && flippedX + windingOffset < sunWindowEnd || flippedX + windingOffset > entityWidth + sunWindowStart || flippedX + windingOffset < sunWindowEnd - entityWidth;

                  bool atmosphereShadow = entity.GetSkyRaw(flippedX, z) >= TileType.HIGH_CLOUD_START;

                  TileDrawUtil.DrawAirOnGround(
                      entity,
                      entity.GetAirRaw(flippedX, z),
                      entity.GetGroundRaw(flippedX, z),
                      drawX,
                      drawY,
                      x,
                      z,
                      flippedX,
                      systemLit && drawShadow && !atmosphereShadow,
                      groundColour
                  );
                }
              }
            }
            // The sphere layer receives the full width as totalWidth, so its sun test wraps like
            // the ground test above. It also gets the soil colour chosen by whichever branch ran.
            DrawExtraSphereLayer(entity, editableWidth, editableDepth, lightFrom, drawX, drawY, sunWindowStart, sunWindowEnd, entityWidth, groundColour);
            break;
          }

        default:
          Graphics2D.DrawText(ProgramState.language.GetText("invalid"), ProgramState.midScreenX, ProgramState.midScreenY);
          break;
      }
    }

    /// <summary>
    /// Overlays the air layer on a flat grid. Tiles 15, SPACE and 218 are skipped. Tile 93 goes
    /// through the ground renderer with a shadow test against neighbouring 93 tiles. Tiles 212 to
    /// 217 are drawn as special air tiles and, while a funnel shot is active, also draw the beam.
    /// The sun window wraps by the editable width here.
    /// </summary>
    private void DrawExtraFlatLayer(Entity entity, int editableWidth, int height, int lightFrom, int drawX, int drawY, int sunMin, int sunMax, short groundColour)
    {
      for (int x = 0; x < editableWidth; x++)
      {
        for (int z = 0; z < height; z++)
        {
          // Same wrapped-window test as the sphere grid, but on the unbent column. With sunMin 96,
          // sunMax 160 and width 128, columns 97 to 127 and 0 to 31 are shaded.
          bool drawShadow = x > sunMin && x < sunMax || x > editableWidth + sunMin || x < sunMax - editableWidth;
          byte air = entity.GetAirRaw(x, z);
          if (air != 15 && air != TileType.SPACE && air != 218)
          {
            if (air == 93)
            {
              bool shadow;
              // For tile 93 the neighbour test looks at other 93 air tiles instead of ground.
              // Right light, and any unknown value, shades a tile in the last column or one whose
              // right neighbour is not 93. Left light shades a tile whose left neighbour is 93.
              // The column checks keep the reads inside the grid.
              switch (lightFrom)
              {
                case Constant.LIGHT_FROM_RIGHT:
                default:
                  {
                    shadow = x == editableWidth - 1 || entity.GetAirRaw(x + 1, z) != 93;
                    break;
                  }

                case Constant.LIGHT_FROM_LEFT:
                  {
                    shadow = x != 0 && entity.GetAirRaw(x - 1, z) == 93;
                    break;
                  }

                case Constant.LIGHT_FROM_BELOW:
                  {
                    shadow = x != editableWidth - 1 && entity.GetAirRaw(x + 1, z) == 93;
                    break;
                  }

                case Constant.LIGHT_FROM_ABOVE:
                  {
                    shadow = x == 0 || entity.GetAirRaw(x - 1, z) != 93;
                    break;
                  }
              }

              // The tile is drawn shaded only when both the window test and the neighbour test
              // pass.
              TileDrawUtil.DrawNormalGroundTile(
                  air,
                  drawX + x,
                  drawY + z,
                  x,
                  z,
                  x,
                  groundColour,
                  drawShadow && shadow
              );
            }
            else if (air >= 212 && air <= 217)
            {
              TileDrawUtil.DrawSpecialAirTile(
                  air,
                  drawX + x,
                  drawY + z,
                  x,
                  z,
                  groundColour,
                  false
              );

              // While energyFunnelFired is above zero, a thick horizontal line runs left by
              // energyFunnelDrawToX columns from the fired position, converted to screen space.
              // Its colour is picked at random on each draw: 9 or 15 while the counter is above 8,
              // then 1 or 8.
              if (GameState.energyFunnelFired > 0)
              {
                int lineX = GameState.energyFunnelFiredPosX - GameState.bodyCamPosX + ProgramState.midScreenX;
                int lineY = GameState.energyFunnelFiredPosY - GameState.bodyCamPosZ + ProgramState.midScreenY;
                Graphics2D.DrawThickLine(random.Next(0, 2) == 0 ? GameState.energyFunnelFired > 8 ? (short)9 : (short)1 : GameState.energyFunnelFired > 8 ? (short)15 : (short)8, lineX, lineY, lineX - GameState.energyFunnelDrawToX, lineY);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Sphere version of DrawExtraFlatLayer. It reads air at flippedX and tests the sun window
    /// against totalWidth. When the back is shown, it inverts the 93-neighbour shadow result. The
    /// screen position uses the local column x, while the tile renderer also receives flippedX.
    /// </summary>
    private void DrawExtraSphereLayer(Entity entity, int editableWidth, int height, int lightFrom, int drawX, int drawY, int sunMin, int sunMax, int totalWidth, short groundColour)
    {
      for (int x = 0; x < editableWidth; x++)
      {
        int flippedX = x + (GameState.flipSide ? editableWidth : 0);
        for (int z = 0; z < height; z++)
        {
          // Wraps by the full width like DrawBody's sphere path but without the winding offset, so
          // shading in this layer has a straight edge.
          bool drawShadow = flippedX > sunMin && flippedX < sunMax || flippedX > totalWidth + sunMin || flippedX < sunMax - totalWidth;
          byte air = entity.GetAirRaw(flippedX, z);
          if (air != 15 && air != TileType.SPACE && air != 218)
          {
            if (air == 93)
            {
              bool shadow;
              switch (lightFrom)
              {
                case Constant.LIGHT_FROM_RIGHT:
                default:
                  {
                    shadow = flippedX == editableWidth - 1 || entity.GetAirRaw(flippedX + 1, z) != 93;
                    break;
                  }
                case Constant.LIGHT_FROM_LEFT:
                  {
                    shadow = flippedX != 0 && entity.GetAirRaw(flippedX - 1, z) == 93;
                    break;
                  }
                case Constant.LIGHT_FROM_BELOW:
                  {
                    shadow = flippedX != editableWidth - 1 && entity.GetAirRaw(flippedX + 1, z) == 93;
                    break;
                  }
                case Constant.LIGHT_FROM_ABOVE:
                  {
                    shadow = flippedX == 0 || entity.GetAirRaw(flippedX - 1, z) != 93;
                    break;
                  }
              }
              // On the back side the neighbour result is negated, so the shaded edges of 93 runs
              // flip with the view.
              if (GameState.flipSide)
                shadow = !shadow;

              TileDrawUtil.DrawNormalGroundTile(
                  air,
                  drawX + x,
                  drawY + z,
                  x,
                  z,
                  flippedX,
                  groundColour,
                  drawShadow && shadow
              );
            }
            else if (air >= 212 && air <= 217)
            {
              TileDrawUtil.DrawSpecialAirTile(
                  air,
                  drawX + x,
                  drawY + z,
                  x,
                  z,
                  groundColour,
                  false
              );

              if (GameState.energyFunnelFired > 0)
              {
                int lineX = GameState.energyFunnelFiredPosX - GameState.bodyCamPosX + ProgramState.midScreenX;
                int lineY = GameState.energyFunnelFiredPosY - GameState.bodyCamPosZ + ProgramState.midScreenY;
                Graphics2D.DrawThickLine(random.Next(0, 2) == 0 ? GameState.energyFunnelFired > 8 ? (short)9 : (short)1 : GameState.energyFunnelFired > 8 ? (short)15 : (short)8, lineX, lineY, lineX - GameState.energyFunnelDrawToX, lineY);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Draws active ship particles as filled squares on the current grid. The origin matches
    /// DrawBody's grid start. For types 2, 3 and 12 it also subtracts one editable width when the
    /// back is shown, so a particle stored at a back-side column lands on the matching screen
    /// column.
    /// </summary>
    private void DrawParticles(Entity entity)
    {
      int entityWidth = entity.GetWidth();

      int editableWidth = entity.GetEditableWidth();
      int halfEditableWidth = editableWidth / 2;
      int halfEditableDepth = entity.GetEditableDepth() / 2;

      int playerDrawX;
      switch (entity.type)
      {
        case 2:
        case 3:
        case 12:
          playerDrawX = ProgramState.midScreenX - editableWidth - GameState.bodyCamPosX - (GameState.flipSide ? editableWidth : 0);
          break;

        default:
          playerDrawX = ProgramState.midScreenX + halfEditableWidth - editableWidth - GameState.bodyCamPosX;
          break;
      }
      int playerDrawY = ProgramState.midScreenY - halfEditableDepth - GameState.bodyCamPosZ;

      foreach (ShipParticle particle in GameState.shipParticles)
      {
        if (particle is null || particle.ticks <= 0)
          continue;

        // The front view accepts columns 0 to editableWidth - 1, and the back view accepts
        // editableWidth up to the full width. Particles in the hidden half are skipped.
        if ((particle.x >= 0 && particle.x < editableWidth && !GameState.flipSide) || (particle.x >= editableWidth && particle.x < entityWidth && GameState.flipSide))
        {
          // Particles with dir 8 switch to lowColour for ticks 1 to 3. Zero or negative ticks were
          // already skipped above.
          if (particle.dir == 8)
            Graphics2D.DrawCharacter(particle.ticks < 4 ? particle.lowColour : particle.colour, '■', playerDrawX + particle.x, playerDrawY + particle.z);
          else
            Graphics2D.DrawCharacter(particle.colour, '■', playerDrawX + particle.x, playerDrawY + particle.z);
        }
      }
    }

    /// <summary>
    /// Draws one of the two cloud passes: front false for the layer behind the body, true for the
    /// layer in front. The sky grid is sampled every half tile, and a sample is kept only inside an
    /// ellipse. The rear pass mirrors positions horizontally around the grid centre.
    /// </summary>
    private void DrawClouds(Entity entity, bool systemLit, bool front) {
      int entityWidth = entity.GetWidth();

      int editableWidth = entity.GetEditableWidth();
      int editableDepth = entity.GetEditableDepth();

      int halfEditableWidth = editableWidth / 2;
      int halfEditableDepth = editableDepth / 2;

      // Squared radius for the ellipse test, five sixths of the half width squared. Width 128
      // gives 64 * 64 * 5/6, which truncates to 3413.
      int halfEditableWidthSquaredRatio = (int)(halfEditableWidth * halfEditableWidth * (5 / 6f));

      int drawX;
      int drawY = ProgramState.midScreenY - halfEditableDepth - GameState.bodyCamPosZ;

      byte lightFrom;
      int xOffset;
      bool shift;
      int scaledAngle = entity.GetScaledAngle();
      if (scaledAngle < 90)
        lightFrom = Constant.LIGHT_FROM_ABOVE;
      else if (scaledAngle >= 90 && scaledAngle < 180)
        lightFrom = Constant.LIGHT_FROM_BELOW;
      else if (scaledAngle >= 180 && scaledAngle < 270)
        lightFrom = Constant.LIGHT_FROM_LEFT;
      else
        lightFrom = Constant.LIGHT_FROM_RIGHT;

      // For types 2, 3 and 12 the column offset is an editable width when flipSide equals front.
      // So the front pass reads the half currently shown and the rear pass reads the other half.
      // shift lets rear low clouds draw for these types only.
      switch (entity.type)
      {
        case 2:
        case 3:
        case 12:
          {
            drawX = ProgramState.midScreenX - editableWidth - GameState.bodyCamPosX;
            xOffset = GameState.flipSide == front ? editableWidth : 0;
            shift = true;
            break;
          }

        default:
          {
            drawX = ProgramState.midScreenX + halfEditableWidth - editableWidth - GameState.bodyCamPosX;
            xOffset = 0;
            shift = false;
            break;
          }
      }

      int xIter = 0;
      // Half-tile steps visit each tile four times. High clouds, at or above HIGH_CLOUD_START, are
      // drawn at every sample. Lower impassable clouds are drawn only when both iteration counters
      // are even, which is once per tile, at the whole-number sample.
      for (float x = 0f; x < editableWidth; x += 0.5f)
      {
        int xInt = (int)x;
        int xOffsetted = xInt + xOffset;

        int zIter = 0;
        for (float z = 0f; z < editableDepth; z += 0.5f)
        {
          int zInt = (int)z;

          byte cloud = entity.GetSkyRaw(xOffsetted, zInt);
          if (!TileUtil.IsPassable(cloud))
          {
            if (cloud >= TileType.HIGH_CLOUD_START || (cloud < TileType.HIGH_CLOUD_START && zIter % 2 == 0 && xIter % 2 == 0))
            {
              float xFloat = x - halfEditableWidth;
              float zFloat = z - halfEditableDepth;

              float xSquared = (xFloat * xFloat);
              float zSquared = (zFloat * zFloat) * 4;

              // Ellipse test with z weighted four times. With the 3413 limit, a sample on the
              // middle row may be about 58 columns from centre, and one on the middle column about
              // 29 rows.
              if (xSquared + zSquared < halfEditableWidthSquaredRatio)
              {
                bool cloudShadow;
                switch (entity.type)
                {
                  case 2:
                  case 3:
                  case 12:
                    {
                      // Sphere types shade clouds with the same wrapped sun window as the ground,
                      // using the offset column so each pass tests the half it reads.
                      int sunWindowStart = (int)(((360 - scaledAngle) / 360f) * entityWidth);
                      int sunWindowEnd = (int)(((360 - scaledAngle + 180) / 360f) * entityWidth);

                      cloudShadow = xOffsetted > sunWindowStart && xOffsetted < sunWindowEnd || xOffsetted > entityWidth + sunWindowStart || xOffsetted < sunWindowEnd - entityWidth;
                      break;
                    }

                  default:
                    {
                      // Other types reuse DrawBody's ground-neighbour test at the cloud's
                      // whole-number column.
                      switch (lightFrom)
                      {
                        case Constant.LIGHT_FROM_RIGHT:
                        default:
                          {
                            cloudShadow = xInt != 0 && entity.GetGroundRaw(xInt - 1, zInt) != TileType.SPACE;
                            break;
                          }

                        case Constant.LIGHT_FROM_LEFT:
                          {
                            cloudShadow = xInt == editableWidth - 1 || entity.GetGroundRaw(xInt + 1, zInt) == TileType.SPACE;
                            break;
                          }

                        case Constant.LIGHT_FROM_BELOW:
                          {
                            cloudShadow = xInt == 0 || entity.GetGroundRaw(xInt - 1, zInt) == TileType.SPACE;
                            break;
                          }

                        case Constant.LIGHT_FROM_ABOVE:
                          {
                            cloudShadow = xInt != editableWidth - 1 && entity.GetGroundRaw(xInt + 1, zInt) != TileType.SPACE;
                            break;
                          }
                      }
                      break;
                    }
                }

                // A HIGH_CLOUD_START tile that is off the border and has HIGH_CLOUD_START on all
                // four sides is drawn with the HIGH_CLOUD_MIDDLE character. High clouds sit 1.2
                // times further from the centre than their tile and are mirrored for the rear
                // pass. Lower clouds use the unscaled offset and draw only in the front pass, or
                // in the rear pass too for shifted types.
                if (cloud == TileType.HIGH_CLOUD_START)
                  DrawCloud(
                      xInt + xOffset > 0 && xInt + xOffset < entityWidth - 1
                        && zInt > 0 && zInt < editableDepth - 1
                        && entity.GetSkyRaw(xInt + xOffset - 1, zInt) == TileType.HIGH_CLOUD_START
                        && entity.GetSkyRaw(xInt + xOffset + 1, zInt) == TileType.HIGH_CLOUD_START
                        && entity.GetSkyRaw(xInt + xOffset, zInt - 1) == TileType.HIGH_CLOUD_START
                        && entity.GetSkyRaw(xInt + xOffset, zInt + 1) == TileType.HIGH_CLOUD_START
                          ? TileType.HIGH_CLOUD_MIDDLE
                          : TileType.HIGH_CLOUD_START,
                      front ? (int)(drawX + halfEditableWidth + (xFloat * 1.2f)) : (int)(drawX + halfEditableWidth - (xFloat * 1.2f)),
                      (int)(drawY + halfEditableDepth + (zFloat * 1.2f)),
                      systemLit && cloudShadow,
                      front
                  );
                else if (cloud == TileType.HIGH_CLOUD_START || cloud == TileType.HIGH_CLOUD_MIDDLE)
                  TileDrawUtil.DrawSkyTile(
                      cloud,
                      front ? (int)(drawX + halfEditableWidth + (xFloat * 1.2f)) : (int)(drawX + halfEditableWidth - (xFloat * 1.2f)),
                      (int)(drawY + halfEditableDepth + (zFloat * 1.2f)),
                      systemLit && cloudShadow
                  );
                else if (
                    front || (!front && shift)
                )
                  TileDrawUtil.DrawSkyTile(
                      cloud,
                      front ? (int)(drawX + halfEditableWidth + xFloat) : (int)(drawX + halfEditableWidth - xFloat),
                      (int)(drawY + halfEditableDepth + zFloat),
                      systemLit && cloudShadow
                  );
              }
            }
          }

          zIter++;
        }

        xIter++;
      }
    }

    /// <summary>
    /// Picks one of the four palette fields by lit state and pass, and looks up the glyph in
    /// SKY_CHARACTERS by tile value. skyTile must therefore index that table.
    /// </summary>
    private void DrawCloud(byte skyTile, int drawX, int drawY, bool tileLit, bool front)
    {
      Graphics2D.DrawCharacter(tileLit ? (front ? litFrontCloudColour : litRearCloudColour) : (front ? dimFrontCloudColour : dimRearCloudColour), Constant.SKY_CHARACTERS[skyTile], drawX, drawY);
    }

    /// <summary>
    /// For bodies that can flip, draws left and right arrows two columns outside the grid's start
    /// and end, at its middle row. The two interface colours swap on each flash phase. The grid
    /// start uses the same formula as the sphere branch of DrawBody.
    /// </summary>
    private void DrawFlippers(Entity entity)
    {
      if (entity.CanFlip())
      {
        int editableWidth = entity.GetEditableWidth();
        int halfEditableDepth = entity.GetEditableDepth() / 2;

        int drawX = ProgramState.midScreenX - editableWidth - GameState.bodyCamPosX;
        int drawY = ProgramState.midScreenY - halfEditableDepth - GameState.bodyCamPosZ;

        Graphics2D.DrawCharacter(
            ProgramState.flash ? ProgramState.actionInterfaceColour : ProgramState.neutralInterfaceColour,
            ProgramState.flash ? ProgramState.neutralInterfaceColour : ProgramState.actionInterfaceColour,
            '◄',
            drawX - 2,
            drawY + halfEditableDepth
        );

        Graphics2D.DrawCharacter(
            ProgramState.flash ? ProgramState.actionInterfaceColour : ProgramState.neutralInterfaceColour,
            ProgramState.flash ? ProgramState.neutralInterfaceColour : ProgramState.actionInterfaceColour,
            '►',
            drawX + editableWidth + 2,
            drawY + halfEditableDepth
        );
      }
    }

    /// <summary>
    /// Draws everything standing on the grid, in order: guide lines, signs, ships, the player's
    /// ship or build preview, edge markers, the catchment highlight and then the bubble of any sign
    /// under the player. A grid column becomes a screen column as drawX plus the column minus
    /// flipShift, so back-side positions map onto the same screen area.
    /// </summary>
    private void DrawEntities(System system, Entity entity, int playerDrawX, int playerDrawY)
    {
      int spriteIndex = -1;

      int entityWidth = entity.GetWidth();
      int editableWidth = entity.GetEditableWidth();
      int halfEditableWidth = editableWidth / 2;
      int halfEditableDepth = entity.GetEditableDepth() / 2;

      int flipShift = !GameState.flipSide ? 0 : editableWidth;

      int drawX;
      switch (entity.type)
      {
        case 2:
        case 3:
        case 12:
          {
            drawX = ProgramState.midScreenX - editableWidth - GameState.bodyCamPosX;
            break;
          }

        default:
          {
            drawX = ProgramState.midScreenX + halfEditableWidth - editableWidth - GameState.bodyCamPosX;
            break;
          }
      }

      int drawY = ProgramState.midScreenY - halfEditableDepth - GameState.bodyCamPosZ;

      // Each guide line is drawn only when all four of its endpoints are set, with -1 meaning
      // unset. The placer lines also need showPlacerLines. The picker adds a π marker at its end
      // point.
      if (GameState.drawPickerFromX > -1 && GameState.drawPickerFromZ > -1 && GameState.drawPickerToX > -1 && GameState.drawPickerToZ > -1)
      {
        Graphics2D.DrawDoubleLineExclusive(ProgramState.flash ? (short)4 : (short)12, drawX + GameState.drawPickerFromX - flipShift, drawY + GameState.drawPickerFromZ, drawX + GameState.drawPickerToX - flipShift, drawY + GameState.drawPickerToZ);
        Graphics2D.DrawCharacter(ProgramState.flash ? (short)4 : (short)12, 'π', drawX + GameState.drawPickerToX - flipShift, drawY + GameState.drawPickerToZ);
      }
      if (GameState.showPlacerLines && GameState.drawPlacerFromX > -1 && GameState.drawPlacerFromZ > -1 && GameState.drawPlacerToX > -1 && GameState.drawPlacerToZ > -1)
      {
        Graphics2D.DrawDoubleLineExclusive(ProgramState.flash ? (short)2 : (short)10, drawX + GameState.drawPlacerFromX - flipShift, drawY + GameState.drawPlacerFromZ, drawX + GameState.drawPlacerToX - flipShift, drawY + GameState.drawPlacerToZ);
      }

      // Signs are filtered by system and entity index, then by the visible half. The sign whose
      // position equals the player's tile is stored in spriteIndex whichever half is showing. If
      // several match, the last one in the array wins.
      for (int s = 0; s < GameState.signCount; s++)
      {
        Sign sign = GameState.signs[s];
        if (sign is null)
          continue;

        if (sign.systemIndex == GameState.inSystem && sign.entityIndex == GameState.inEntity)
        {
          if ((sign.x >= 0 && sign.x < editableWidth && !GameState.flipSide) || (sign.x >= editableWidth && sign.x < entityWidth && GameState.flipSide))
          {
            Graphics2D.DrawCharacter(ProgramState.flash ? (short)15 : (short)0, '‼', drawX + sign.x - flipShift, drawY + sign.z);
          }

          if (GameState.transientPlayerTileX == sign.x && GameState.transientPlayerTileZ == sign.z)
            spriteIndex = s;
        }
      }

      for (int s = 0; s < GameState.shipCount; s++)
      {
        Ship ship = GameState.ships[s];
        if (ship is null)
          continue;

        // Ships are matched by cosmos and system coordinates rather than by indices. A visible
        // ship shows its faction-coloured direction arrow and its name one row below and one
        // column right. When carrying cargo, it also shows the cargo tile and an xN count on the
        // next row.
        if (ship.cosmosX == system.x && ship.cosmosZ == system.z && ship.systemX == entity.x && ship.systemZ == entity.z)
        {
          if ((ship.entityX >= 0 && ship.entityX < editableWidth && !GameState.flipSide) || (ship.entityX >= editableWidth && ship.entityX < entityWidth && GameState.flipSide))
          {
            int shipDrawX = drawX + ship.entityX - flipShift;
            int shipDrawY = drawY + ship.entityZ;

            Graphics2D.DrawCharacter(ShipUtil.GetFactionColour(ship.faction), Graphics2D.GetArrow8(ship.direction), shipDrawX, shipDrawY);
            Graphics2D.DrawColouredText(ship.name, (short)10, shipDrawX + 1, shipDrawY + 1);
            if (ship.cargoType != TileType.SPACE && ship.cargoAmount > 0)
            {
              TileDrawUtil.DrawNormalAirTile((byte)ship.cargoType, shipDrawX + 1, shipDrawY + 2, 0, 0, false);
              Graphics2D.DrawColouredText("x" + ship.cargoAmount.ToString(), (short)10, shipDrawX + 2, shipDrawY + 2);
            }
          }
        }
      }

      // With the build menu open, the selected template's resources are checked row by row as
      // pairs of resource id and required amount, and the first shortfall stops the loop. When
      // affordable, or in unlimited mode, the marker alternates between ship and template tile on
      // flash phases. Otherwise only the ship is shown.
      if (GameState.buildMenuOpen)
      {
        BuildTemplate template = Constant.BUILD_MENU[GameState.buildChoice];

        bool hasAvailableResources = true;
        byte[,] resources = template.resources;
        for (int r = 0; r < resources.GetLength(0); r++) {
          if (InventoryUtil.GetAmount(resources[r, 0]) < resources[r, 1]) {
            hasAvailableResources = false;
            break;
          }
        }

        if (hasAvailableResources || GameState.unlimitedMode)
        {
          if (ProgramState.flash)
          {
            DrawShip(playerDrawX, playerDrawY);
          }
          else
          {
            TileDrawUtil.DrawNormalAirTile(Constant.BUILD_MENU[GameState.buildChoice].tile, playerDrawX, playerDrawY, 0, 0, true);
          }
        }
        else
        {
          DrawShip(playerDrawX, playerDrawY);
        }
      }
      else {
        // Outside build mode the ship is drawn on every frame over passable air, but only on flash
        // frames over an impassable air tile, so it blinks there.
        bool passable = TileUtil.IsPassable(GameState.transientAirTile);
        if (passable || (!passable && ProgramState.flash))
        {
          DrawShip(playerDrawX, playerDrawY);
        }
      }
      // Marks the player's row on the left and right screen edges and the player's column on the
      // top and bottom edges. Flash frames use the single-colour call; the other frames pass
      // colours 0 and 15.
      if (ProgramState.showUi) {
        if (ProgramState.flash)
        {
          Graphics2D.DrawCharacter(
            (short)15,
            '├',
            0,
            playerDrawY
          );

          Graphics2D.DrawCharacter(
            (short)15,
            '┤',
            ProgramState.screenWidth - 1,
            playerDrawY
          );

          Graphics2D.DrawCharacter(
            (short)15,
            '┬',
            playerDrawX,
            0
          );

          Graphics2D.DrawCharacter(
            (short)15,
            '┴',
            playerDrawX,
            ProgramState.screenHeight - 1
          );
        }
        else
        {
          Graphics2D.DrawCharacter(
            (short)0,
            (short)15,
            '├',
            0,
            playerDrawY
          );

          Graphics2D.DrawCharacter(
            (short)0,
            (short)15,
            '┤',
            ProgramState.screenWidth - 1,
            playerDrawY
          );

          Graphics2D.DrawCharacter(
            (short)0,
            (short)15,
            '┬',
            playerDrawX,
            0
          );

          Graphics2D.DrawCharacter(
            (short)0,
            (short)15,
            '┴',
            playerDrawX,
            ProgramState.screenHeight - 1
          );
        }
      }

      // Drawn before the sign bubble, so the bubble covers any overlap.
      DrawCatchmentArea(GameState.transientAirTile, playerDrawX, playerDrawY);

      // The bubble starts four rows above the player, so its stem, which ends at y + 4, reaches
      // the player's row.
      if (spriteIndex > -1)
        DrawSign(GameState.signs[spriteIndex], playerDrawX, playerDrawY - 4);
    }

    /// <summary>
    /// Draws the player's direction arrow in colour 15. While mineTick is not zero, an extra colour
    /// flips between 4 and 8. Otherwise, with shields up, it flips between 1 and 9, and without
    /// shields the plain call is used.
    /// </summary>
    private void DrawShip(int drawX, int drawY)
    {
      if (GameState.mineTick == 0)
      {
        if (GameState.shields)
          Graphics2D.DrawCharacter((short)15, ProgramState.flash ? (short)1 : (short)9, Graphics2D.GetArrow4(GameState.shipDirection), drawX, drawY);
        else
          Graphics2D.DrawCharacter((short)15, Graphics2D.GetArrow4(GameState.shipDirection), drawX, drawY);
      }
      else
      {
        Graphics2D.DrawCharacter((short)15, ProgramState.flash ? (short)4 : (short)8, Graphics2D.GetArrow4(GameState.shipDirection), drawX, drawY);
      }
    }

    /// <summary>
    /// Highlights cells around the player in one of three shapes, chosen by tile value: a 5x5
    /// square for 105 to 108, 113 and 117; the four orthogonal neighbours for 111 and 157; a 3x3
    /// square for 112 and 124. Other values draw nothing. The background alternates between 5 and 1
    /// on flash phases.
    /// </summary>
    private void DrawCatchmentArea(byte tile, int drawX, int drawY)
    {
      short catchmentColour = ProgramState.flash ? (short)5 : (short)1;

      switch (tile)
      {
        case 105:
        case 106:
        case 107:
        case 108:
        case 113:
        case 117:
          {
            short attractColour = ProgramState.flash ? (short)1 : (short)5;

            for (int x = drawX - 2; x <= drawX + 2; x++)
            {
              for (int z = drawY - 2; z <= drawY + 2; z++)
              {
                Graphics2D.SetBackground(catchmentColour, x, z);
              }
            }
            // In the 5x5 case an arrow points toward each neighbouring ground tile equal to 109.
            // It uses the colour opposite the square's current one, so the two always differ.
            if (GameState.transientGroundTileNorth == 109)
              Graphics2D.DrawCharacter(attractColour, '↑', drawX, drawY - 1);
            if (GameState.transientGroundTileEast == 109)
              Graphics2D.DrawCharacter(attractColour, '→', drawX + 1, drawY);
            if (GameState.transientGroundTileSouth == 109)
              Graphics2D.DrawCharacter(attractColour, '↓', drawX, drawY + 1);
            if (GameState.transientGroundTileWest == 109)
              Graphics2D.DrawCharacter(attractColour, '←', drawX - 1, drawY);
            break;
          }

        case 111:
        case 157:
          {
            Graphics2D.SetBackground(catchmentColour, drawX + 1, drawY);
            Graphics2D.SetBackground(catchmentColour, drawX - 1, drawY);
            Graphics2D.SetBackground(catchmentColour, drawX, drawY + 1);
            Graphics2D.SetBackground(catchmentColour, drawX, drawY - 1);
            break;
          }

        case 112:
        case 124:
          {
            for (int x = drawX - 1; x <= drawX + 1; x++)
            {
              for (int z = drawY - 1; z <= drawY + 1; z++)
              {
                Graphics2D.SetBackground(catchmentColour, x, z);
              }
            }
            break;
          }

        default:
          break;
      }
    }

    /// <summary>
    /// Draws a rounded box centred on x with a stem below it. For text of length 5, half is 2 and
    /// the box runs from x - 4 to x + 5, one column wider on the right because odd lengths round
    /// the half down. The inner box is cleared with colour 0 before the centred text is drawn.
    /// </summary>
    private void DrawSign(Sign sign, int x, int y)
    {
      string s = sign.text;
      int length = s.Length;
      int half = length / 2;

      Graphics2D.DrawBox(ProgramState.neutralInterfaceColour, x, y + 3, x + 1, y + 4);

      Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, x - half - 2, y, x + (length - half) + 2, y + 3);
      Graphics2D.DrawBox(0, x - half - 1, y + 1, x + (length - half) + 1, y + 2);
      Graphics2D.DrawCentreText(s, x, y + 1);
    }

    /// <summary>
    /// Draws the name line, then one panel chosen by GameState.userInterface: the flying controls
    /// for 0 or any unknown value, or one of four panels for 1 to 4. Every panel starts at
    /// halfMidScreenY for both x and y. Tile info and the sign dialog follow in every mode.
    /// </summary>
    private void DrawUi(System system, Entity entity)
    {
      DrawEntityName(entity, 0, 0);

      switch (GameState.userInterface)
      {
        default:
          DrawFlyingInterface(entity);
          break;

        case 1:
          DrawTerraformerInterface(entity, ProgramState.halfMidScreenY, ProgramState.halfMidScreenY, ProgramState.screenWidth - ProgramState.halfMidScreenY);
          break;

        case 2:
          DrawEnergyFunnelInterface(system, entity, ProgramState.halfMidScreenY, ProgramState.halfMidScreenY, ProgramState.screenWidth - ProgramState.halfMidScreenY);
          break;

        case 3:
          DrawShipFactoryInterface(entity, ProgramState.halfMidScreenY, ProgramState.halfMidScreenY, ProgramState.screenWidth - ProgramState.halfMidScreenY);
          break;

        case 4:
          DrawPetroopPumpInterface(entity, ProgramState.halfMidScreenY, ProgramState.halfMidScreenY, ProgramState.halfMidScreenY + ProgramState.midScreenX);
          break;
      }

      // Type 3 takes its soil colour from GetPlanetSoilColour and every other type from
      // GetGeneralSoilColour, as in DrawBody.
      short colour = entity.type == 3 ? SpaceDrawUtil.GetPlanetSoilColour(entity.subType) : SpaceDrawUtil.GetGeneralSoilColour(entity.subType);
      UiDrawUtil.DrawTileInfo(20, ProgramState.screenHeight - 20, colour);

      DrawSignDialog(ProgramState.midScreenX, ProgramState.midScreenY + 2);
    }

    /// <summary>
    /// With a flag above zero, a diamond in the flag colour goes at x and the name moves one column
    /// right. Bodies that can flip add the localized front or back word in brackets.
    /// </summary>
    private void DrawEntityName(Entity entity, int x, int y)
    {
      if (entity.flag > 0)
      {
        Graphics2D.DrawCharacter(Constant.FLAG_COLOURS[entity.flag], '♦', x, y);

        if (entity.CanFlip())
          Graphics2D.DrawText(entity.name + " (" + ProgramState.language.GetText(GameState.flipSide ? "back" : "front") + ")", x + 1, y);
        else
          Graphics2D.DrawText(entity.name, x + 1, y);
      }
      else
      {
        if (entity.CanFlip())
          Graphics2D.DrawText(entity.name + " (" + ProgramState.language.GetText(GameState.flipSide ? "back" : "front") + ")", x, y);
        else
          Graphics2D.DrawText(entity.name, x, y);
      }
    }

    /// <summary>
    /// Draws the flying context menu, a spinner while mining, and the tile previews. For types 1,
    /// 2, 3, 4 and 12 it also shows either the build menu with its overview, or the rating box with
    /// a build button. The early returns hide these controls at system 0 entity 0 and in the three
    /// system indexes stored in GameState.
    /// </summary>
    private void DrawFlyingInterface(Entity entity)
    {
      SdarsDrawUtil.DrawMenu(Sdars.BODY_CONTEXT_MENU, 0, ProgramState.screenHeight, false, false, false);

      if (GameState.mineTick > 0)
      {
        UiDrawUtil.DrawSpinner(1, ProgramState.screenHeight - 2);
      }

      DrawControlsHelp(entity, 18, ProgramState.screenHeight - 9);

      switch (entity.type)
      {
        case 1:
        case 2:
        case 3:
        case 4:
        case 12:
          {
            if (GameState.inSystem == 0 && GameState.inEntity == 0)
              return;
            
            if (GameState.inSystem == GameState.lintorSystemIndex || GameState.inSystem == GameState.beebopSystemIndex || GameState.inSystem == GameState.grogothSystemIndex)
              return;
            
            if (GameState.buildMenuOpen)
            {
              DrawBuildMenu(ProgramState.screenWidth - 24, 3);
              DrawBuildOverview(0, 3);
            }
            else
            {
              DrawRatings(entity);
              // The button is right-aligned by subtracting the localized label length plus 2 from
              // the screen width.
              UiDrawUtil.DrawButton(ProgramState.language.GetText("buildMenu"), ProgramState.neutralInterfaceColour, ProgramState.screenWidth - ProgramState.language.GetText("buildMenu").Length - 2, 3, 0, 'u');
            }
            break;
          }
      }
    }

    /// <summary>
    /// Stacks the air preview at y, the ground preview three rows below, and the movement help
    /// three rows under that, all starting at x.
    /// </summary>
    private void DrawControlsHelp(Entity entity, int x, int y)
    {
      short groundColour = SpaceDrawUtil.GetGeneralSoilColour(entity.subType);
      
      DrawAirPreview(x, y, groundColour);
      DrawGroundPreview(x, y + 3, groundColour);

      UiDrawUtil.DrawButton(ProgramState.language.GetText("moveHelp"), ProgramState.actionInterfaceColour, x, y + 6);
    }

    /// <summary>
    /// Names the air tile at the player's position, adding its status name when transientAirStatus
    /// is above zero, and draws the tile two columns after the text. Tile 93 goes through the
    /// ground renderer, the same way the extra layers draw it on the grid.
    /// </summary>
    private void DrawAirPreview(int x, int y, short groundColour)
    {
      string airText = ProgramState.language.GetTileName(GameState.transientAirTile);
      if (GameState.transientAirStatus > 0)
        airText += " " + ProgramState.language.GetTileStatusName(GameState.transientAirStatus);

      string text = ProgramState.language.GetText("aboveGround", airText);

      UiDrawUtil.DrawButton(text + "  ", ProgramState.neutralInterfaceColour, x, y);
      
      if (GameState.transientAirTile == 93)
      {
        TileDrawUtil.DrawNormalGroundTile(GameState.transientAirTile, x + text.Length + 2, y + 1, 0, 0, 0, groundColour, false);
      }
      else
      {
        TileDrawUtil.DrawNormalAirTile(
          GameState.transientAirTile,
          x + text.Length + 2,
          y + 1,
          0,
          0,
          false
        );
      }
    }

    private void DrawGroundPreview(int x, int y, short groundColour)
    {
      string text = ProgramState.language.GetText("onGround", ProgramState.language.GetTileName(GameState.transientGroundTile));

      UiDrawUtil.DrawButton(text + "  ", ProgramState.neutralInterfaceColour, x, y);

      TileDrawUtil.DrawNormalGroundTile(GameState.transientGroundTile,
          x + text.Length + 2,
          y + 1,
          0,
          0,
          0,
          groundColour,
          false
      );
    }

    /// <summary>
    /// Shows one rating for the air tile at the player's position: production with faction 2 for
    /// the first group, science with faction 0 for the second, tourism with faction 1 for the
    /// third. Tiles outside the three groups show no rating.
    /// </summary>
    private void DrawRatings(Entity entity)
    {
      byte tile = GameState.transientAirTile;
      switch (tile)
      {
        case 86:
        case 89:
        case 90:
        case 91:
        case 92:
        case 105:
        case 106:
        case 107:
        case 108:
        case 117:
        case 214:
          {
            DrawRating("productionFaction", 2, entity.ratingProduction, 0, 2);
            break;
          }

        case 122:
        case 124:
        case 213:
        case 216:
        case 217:
          {
            DrawRating("scienceFaction", 0, entity.ratingScience, 0, 2);
            break;
          }

        case 94:
        case 121:
        case 123:
          {
            DrawRating("tourismFaction", 1, entity.ratingTourism, 0, 2);
            break;
          }
      }
    }

    /// <summary>
    /// Draws a labelled box with one square for each started step of 10 rating points. A rating
    /// from 1 to 10 gives one square, and 25 gives three, at x + 13 to x + 15. Zero or less draws
    /// none.
    /// </summary>
    private void DrawRating(string name, byte faction, int rating, int x, int y)
    {
      Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, x, y, x + 40, y + 5);

      Graphics2D.DrawText(ProgramState.language.GetText("rating"), x + 1, y);
      Graphics2D.DrawRightText(ProgramState.language.GetText(name), x + 11, y + 2);
      Graphics2D.DrawRoundedBox(0, x + 13, y + 1, x + 39, y + 4);

      for (short i = 0; i < rating; i += 10)
      {
        Graphics2D.DrawCharacter(ShipUtil.GetFactionColour(faction), (short)0, '■', x + 13 + (i / 10), y + 2);
      }
    }

    /// <summary>
    /// Draws four soil swatches two columns apart, in an order that differs for type 3. An arrow
    /// goes under column 4 + (subType % 5) * 2, so subType 7 gives 2 and column + 8, the third
    /// swatch. A status line follows that depends on the atmosphere, and the panel menu sits on the
    /// bottom row.
    /// </summary>
    private void DrawTerraformerInterface(Entity entity, int boxStartX, int boxStartY, int boxEndX)
    {
      Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, boxStartX, boxStartY, boxEndX, boxStartY + 20);

      Graphics2D.DrawText(ProgramState.language.GetText("terraformer"), boxStartX + 2, boxStartY + 1);

      Graphics2D.DrawText(ProgramState.language.GetText("soilColour"), boxStartX + 3, boxStartY + 3);
      if (entity.type == 3)
      {
        Graphics2D.DrawCharacter((short)4, '█', boxStartX + 4, boxStartY + 4);
        Graphics2D.DrawCharacter((short)6, '█', boxStartX + 6, boxStartY + 4);
        Graphics2D.DrawCharacter((short)5, '█', boxStartX + 8, boxStartY + 4);
        Graphics2D.DrawCharacter((short)8, '█', boxStartX + 10, boxStartY + 4);
        Graphics2D.DrawCharacter((short)4, '↑', boxStartX + 4 + ((entity.subType % 5) * 2), boxStartY + 5);
      }
      else
      {
        Graphics2D.DrawCharacter((short)8, '█', boxStartX + 4, boxStartY + 4);
        Graphics2D.DrawCharacter((short)6, '█', boxStartX + 6, boxStartY + 4);
        Graphics2D.DrawCharacter((short)5, '█', boxStartX + 8, boxStartY + 4);
        Graphics2D.DrawCharacter((short)4, '█', boxStartX + 10, boxStartY + 4);
        Graphics2D.DrawCharacter((short)4, '↑', boxStartX + 4 + ((entity.subType % 5) * 2), boxStartY + 5);
      }

      if (entity.HasAtmosphere())
        Graphics2D.DrawText(ProgramState.language.GetText("organicating"), boxStartX + 3, boxStartY + 6);
      else
        Graphics2D.DrawText(ProgramState.language.GetText("oxorinating", entity.transientOxorineConversionPercentage), boxStartX + 3, boxStartY + 6);

      SdarsDrawUtil.DrawMenu(Sdars.TERRAFORMER_MENU, boxStartX + 1, boxStartY + 19, false, false, false);
    }

    /// <summary>
    /// Content depends on the air tile at the player. For 216 it shows an online line and a
    /// not-charged line when the system has a sun, and only an offline line when it has none. For
    /// 217 it shows the aimed system plus either the system or the cosmos view, with the matching
    /// menu. The low-science warning appears for any tile when science is under 250.
    /// </summary>
    private void DrawEnergyFunnelInterface(System system, Entity entity, int boxStartX, int boxStartY, int boxEndX)
    {
      Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, boxStartX, boxStartY, boxEndX, boxStartY + 20);
      Graphics2D.DrawText(ProgramState.language.GetText("energyFunnel"), boxStartX + 2, boxStartY + 1);

      Graphics2D.DrawRoundedBox(0, boxEndX - 30, boxStartY + 1, boxEndX - 2, boxStartY + 14);

      switch (GameState.transientAirTile)
      {
        case 216:
          {
            if (SystemUtil.HasSun(system))
            {
              Graphics2D.DrawText(ProgramState.language.GetText("energyFunnelOnline"), boxStartX + 3, boxStartY + 3);
              Graphics2D.DrawText(ProgramState.language.GetText("energyFunnelNotCharged"), boxStartX + 3, boxStartY + 7);
              SdarsDrawUtil.DrawMenu(Sdars.ENERGY_FUNNEL_UNCHARGED_MENU, boxStartX + 1, boxStartY + 19, false, false, false);
            }
            else
              Graphics2D.DrawText(ProgramState.language.GetText("energyFunnelOffline"), boxStartX + 3, boxStartY + 3);
            break;
          }

        case 217:
          {
            // The aimed system is looked up by index. An empty entity list leaves aimedEntity
            // null, and so does a null slot in a non-empty list; the system view reports the two
            // cases differently.
            System aimedSystem = GameState.systems[GameState.energyFunnelAimSystem];

            Entity aimedEntity;
            if (aimedSystem.entities.Length > 0)
              aimedEntity = aimedSystem.entities[GameState.energyFunnelAimEntity];
            else
              aimedEntity = null;

            Graphics2D.DrawText(ProgramState.language.GetText("energyFunnelCharged"), boxStartX + 3, boxStartY + 5);
            Graphics2D.DrawText(ProgramState.language.GetText("energyFunnelAimedAt"), boxStartX + 3, boxStartY + 7);
            Graphics2D.DrawText(aimedSystem.name, boxStartX + 4, boxStartY + 8);

            int boxDisplayCentreX = boxEndX - 16;
            int boxDisplayCentreY = boxStartY + 7;

            if (GameState.energyFunnelZoomedIn)
            {
              DrawEnergyFunnelSystemInterface(aimedSystem, aimedEntity, boxStartX, boxStartY, boxDisplayCentreX, boxDisplayCentreY, boxEndX);
              SdarsDrawUtil.DrawMenu(Sdars.ENERGY_FUNNEL_CHARGED_SYSTEM_MENU, boxStartX + 1, boxStartY + 19, false, false, false);
            }
            else
            {
              DrawEnergyFunnelCosmosInterface(aimedSystem, boxStartY, boxDisplayCentreX, boxDisplayCentreY, boxEndX);
              SdarsDrawUtil.DrawMenu(Sdars.ENERGY_FUNNEL_CHARGED_COSMOS_MENU, boxStartX + 1, boxStartY + 19, false, false, false);
            }
            break;
          }
      }

      if (entity.ratingScience < 250)
      {
        Graphics2D.DrawColouredText(ProgramState.language.GetText("energyFunnelLowScience"), ProgramState.flash ? (short)4 : (short)15, boxStartX + 3, boxStartY + 11);
      }
    }

    /// <summary>
    /// With entities present but aimedEntity null, the destroyed message is shown. With an empty
    /// entity list, the no-entity message is shown.
    /// </summary>
    private void DrawEnergyFunnelSystemInterface(System aimedSystem, Entity aimedEntity, int boxStartX, int boxStartY, int boxDisplayCentreX, int boxDisplayCentreY, int boxEndX)
    {
      Graphics2D.DrawRightText(ProgramState.language.GetText("energyFunnelAimSystem"), boxEndX - 3, boxStartY + 15);

      if (aimedEntity is null)
      {
        string text = aimedSystem.entities.Length != 0
          ? ProgramState.language.GetText("energyFunnelEntityDestroyed")
          : ProgramState.language.GetText("energyFunnelNoEntity");
        Graphics2D.DrawCentreText(text, boxDisplayCentreX, boxDisplayCentreY);
      }
      else
      {
        DrawAimedEnergyFunnelInterface(
            aimedSystem,
            aimedEntity,
            boxStartX,
            boxStartY,
            boxDisplayCentreX,
            boxDisplayCentreY
        );
      }
    }

    /// <summary>
    /// Draws a small picture of the target in the display box, according to its type. In a lit
    /// system, bodies are shaded spheres turned by the entity's angle and given its distance
    /// divided by 10. In an unlit one they are flat filled circles. An atmosphere adds a halo one
    /// radius larger, in colour 9 when lit or 1 when not.
    /// </summary>
    private void DrawAimedEnergyFunnelInterface(System aimedSystem, Entity aimedEntity, int boxStartX, int boxStartY, int boxDisplayCentreX, int boxDisplayCentreY)
    {
      bool aimedIsLit = SystemUtil.HasLightSource(aimedSystem);

      Graphics2D.DrawText(aimedEntity.name, boxStartX + 4, boxStartY + 9);

      Graphics2D.DrawCentreText(ProgramState.language.GetText("energyFunnelDisclaimer"), boxDisplayCentreX, boxStartY + 18);

      switch (aimedEntity.type)
      {
        case 2:
          {
            short colour = SpaceDrawUtil.GetGeneralSoilColour(aimedEntity.subType);
            if (aimedIsLit)
            {
              if (aimedEntity.HasAtmosphere())
                SpaceDrawUtil.DrawSphere(9, 1, boxDisplayCentreX, boxDisplayCentreY, 4, aimedEntity.angle, aimedEntity.distance / 10);
              SpaceDrawUtil.DrawSphere(Colour.Brighten(colour), colour, boxDisplayCentreX, boxDisplayCentreY, 3, aimedEntity.angle, aimedEntity.distance / 10);
            }
            else
            {
              if (aimedEntity.HasAtmosphere())
                SpaceDrawUtil.DrawFilledCircle(1, boxDisplayCentreX, boxDisplayCentreY, 4);
              SpaceDrawUtil.DrawFilledCircle(colour, boxDisplayCentreX, boxDisplayCentreY, 3);
            }
            break;
          }

        case 3:
          {
            short colour;
            // Type 3 picks its colour from subType here rather than from a shared lookup. Subtypes
            // 1 to 4 each have their own colour, 5 to 8 share one, 10 to 13 share another, and 9
            // or anything else falls back to 4. Colour 14 is drawn with DrawEgg instead of
            // DrawSphere when lit.
            switch (aimedEntity.subType)
            {
              case 1:
                {
                  colour = 6;
                  break;
                }
              case 2:
                {
                  colour = 5;
                  break;
                }
              case 3:
                {
                  colour = 8;
                  break;
                }
              case 4:
                {
                  colour = 14;
                  break;
                }
              case 5:
              case 6:
              case 7:
              case 8:
                {
                  colour = 1;
                  break;
                }
              case 10:
              case 11:
              case 12:
              case 13:
                {
                  colour = 11;
                  break;
                }
              default:
                {
                  colour = 4;
                  break;
                }
            }
            if (aimedIsLit)
            {
              if (aimedEntity.HasAtmosphere())
                SpaceDrawUtil.DrawSphere(9, 1, boxDisplayCentreX, boxDisplayCentreY, 5, aimedEntity.angle, aimedEntity.distance / 10);
              if (colour == 14)
                SpaceDrawUtil.DrawEgg(7, 14, boxDisplayCentreX, boxDisplayCentreY, 4, aimedEntity.angle);
              else
                SpaceDrawUtil.DrawSphere(Colour.Brighten(colour), colour, boxDisplayCentreX, boxDisplayCentreY, 4, aimedEntity.angle, aimedEntity.distance / 10);
            }
            else
            {
              if (aimedEntity.HasAtmosphere())
                SpaceDrawUtil.DrawFilledCircle(1, boxDisplayCentreX, boxDisplayCentreY, 5);
              SpaceDrawUtil.DrawFilledCircle(colour, boxDisplayCentreX, boxDisplayCentreY, 4);
            }
            break;
          }

        case 4:
          {
            short colour = SpaceDrawUtil.GetGasGiantColour(aimedEntity.subType);
            if (aimedIsLit)
              SpaceDrawUtil.DrawSphere(Colour.Brighten(colour), colour, boxDisplayCentreX, boxDisplayCentreY, 5, aimedEntity.angle, aimedEntity.distance / 10);
            else
              SpaceDrawUtil.DrawFilledCircle(colour, boxDisplayCentreX, boxDisplayCentreY, 5);

            // Type 4 adds a ring of ≡ characters at radius 9 around its disc.
            SpaceDrawUtil.DrawCircle((short)15, ProgramState.wipeColour, boxDisplayCentreX, boxDisplayCentreY, 9, '≡');
            break;
          }

        // Type 8 is a chain of spheres: a head of radius 3, then segments of radius 2 three
        // columns apart, with two more when varA is set. Each segment's phase is 30 degrees past
        // the one before. 0.5 is added before truncation, so sin 1 gives centre + 1, sin 0 gives
        // centre and sin -1 gives centre - 1.
        case 8:
          {
            SpaceDrawUtil.DrawSphere(12, 4, boxDisplayCentreX, boxDisplayCentreY, 3, aimedEntity.angle, aimedEntity.distance / 10);
            SpaceDrawUtil.DrawSphere(
                12,
                4,
                boxDisplayCentreX + 3,
                (int)(boxDisplayCentreY + (global::System.Math.Sin((GameState.wormAngle + 30f) * (global::System.Math.PI / 180f)) + 0.5)),
                2,
                aimedEntity.angle,
                aimedEntity.distance / 10
            );
            SpaceDrawUtil.DrawSphere(
                12,
                4,
                boxDisplayCentreX + 6,
                (int)(boxDisplayCentreY + (global::System.Math.Sin((GameState.wormAngle + 60f) * (global::System.Math.PI / 180f)) + 0.5)),
                2,
                aimedEntity.angle,
                aimedEntity.distance / 10
            );
            if (aimedEntity.varA)
            {
              SpaceDrawUtil.DrawSphere(
                  12,
                  4,
                  boxDisplayCentreX + 9,
                  (int)(boxDisplayCentreY + (global::System.Math.Sin((GameState.wormAngle + 90f) * (global::System.Math.PI / 180f)) + 0.5)),
                  2,
                  aimedEntity.angle,
                  aimedEntity.distance / 10
              );
              SpaceDrawUtil.DrawSphere(
                  12,
                  4,
                  boxDisplayCentreX + 12,
                  (int)(boxDisplayCentreY + (global::System.Math.Sin((GameState.wormAngle + 120f) * (global::System.Math.PI / 180f)) + 0.5)),
                  2,
                  aimedEntity.angle,
                  aimedEntity.distance / 10
              );
            }
            // varC above 0 adds one arrow left of the head on the row above, and varC above 2 adds
            // a second arrow on the head's row.
            if (aimedEntity.varC > 0)
              Graphics2D.DrawCharacter((short)7, ProgramState.wipeColour, '◄', boxDisplayCentreX - 3, boxDisplayCentreY - 1);
            if (aimedEntity.varC > 2)
            {
              Graphics2D.DrawCharacter((short)7, ProgramState.wipeColour, '◄', boxDisplayCentreX - 3, boxDisplayCentreY);
            }
            break;
          }

        // Type 9 repeats the bobbing chain with wormholeAngle, alternating colours 5 and 9, with
        // phases 10 degrees apart. It adds a ☼ over the second sphere whose colour swaps with the
        // flash phase.
        case 9:
          {
            SpaceDrawUtil.DrawSphere(8, 5, boxDisplayCentreX, boxDisplayCentreY, 2, aimedEntity.angle, aimedEntity.distance / 10);
            SpaceDrawUtil.DrawSphere(
                8,
                9,
                boxDisplayCentreX + 3,
                (int)(boxDisplayCentreY + (global::System.Math.Sin((GameState.wormholeAngle + 10f) * (global::System.Math.PI / 180f)) + 0.5)),
                3,
                aimedEntity.angle,
                aimedEntity.distance / 10
            );
            SpaceDrawUtil.DrawSphere(
                8,
                5,
                boxDisplayCentreX + 6,
                (int)(boxDisplayCentreY + (global::System.Math.Sin((GameState.wormholeAngle + 20f) * (global::System.Math.PI / 180f)) + 0.5)),
                3,
                aimedEntity.angle,
                aimedEntity.distance / 10
            );
            Graphics2D.DrawCharacter(
                ProgramState.flash ? (short)3 : (short)9,
                '☼',
                boxDisplayCentreX + 3,
                (int)(boxDisplayCentreY + (global::System.Math.Sin((GameState.wormholeAngle + 20f) * (global::System.Math.PI / 180f)) + 0.5))
            );
            SpaceDrawUtil.DrawSphere(
                8,
                9,
                boxDisplayCentreX + 9,
                (int)(boxDisplayCentreY + (global::System.Math.Sin((GameState.wormholeAngle + 30f) * (global::System.Math.PI / 180f)) + 0.5)),
                2,
                aimedEntity.angle,
                aimedEntity.distance / 10
            );
            SpaceDrawUtil.DrawSphere(
                8,
                5,
                boxDisplayCentreX + 12,
                (int)(boxDisplayCentreY + (global::System.Math.Sin((GameState.wormholeAngle + 40f) * (global::System.Math.PI / 180f)) + 0.5)),
                2,
                aimedEntity.angle,
                aimedEntity.distance / 10
            );
            break;
          }

        case 12:
          {
            short colour = SpaceDrawUtil.GetGeneralSoilColour(aimedEntity.subType);
            if (aimedIsLit)
            {
              if (aimedEntity.HasAtmosphere())
                SpaceDrawUtil.DrawSphere(9, 1, boxDisplayCentreX, boxDisplayCentreY, 2, aimedEntity.angle, aimedEntity.distance / 10);
              SpaceDrawUtil.DrawSphere(Colour.Brighten(colour), colour, boxDisplayCentreX, boxDisplayCentreY, 1, aimedEntity.angle, aimedEntity.distance / 10);
            }
            else
            {
              if (aimedEntity.HasAtmosphere())
                SpaceDrawUtil.DrawFilledCircle(1, boxDisplayCentreX, boxDisplayCentreY, 2);
              SpaceDrawUtil.DrawFilledCircle(colour, boxDisplayCentreX, boxDisplayCentreY, 1);
            }
            break;
          }

        // Other types show their character from ENTITY_CHARACTERS. A missing key leaves c as the
        // default char.
        default:
          {
            Constant.ENTITY_CHARACTERS.TryGetValue(aimedEntity.type, out char c);
            Graphics2D.DrawCharacter((short)15, c, boxDisplayCentreX, boxDisplayCentreY);
            break;
          }
      }
    }

    /// <summary>
    /// Puts the aimed system's centre character in the middle of the box. Each neighbour index
    /// above -1 adds a line and that neighbour's character 5 rows up or down, or 10 columns left or
    /// right. A flag diamond goes just above any flagged system. The search dialog is drawn last.
    /// </summary>
    private void DrawEnergyFunnelCosmosInterface(System aimedSystem, int boxStartY, int boxDisplayCentreX, int boxDisplayCentreY, int boxEndX)
    {
      Graphics2D.DrawRightText(ProgramState.language.GetText("energyFunnelAimCosmos"), boxEndX - 3, boxStartY + 15);

      Constant.CENTRE_CHARACTERS.TryGetValue(aimedSystem.type, out char c);
      Graphics2D.DrawCharacter((short)15, (short)0, c, boxDisplayCentreX, boxDisplayCentreY);

      if (aimedSystem.n > -1)
      {
        System nSystem = GameState.systems[aimedSystem.n];
        Constant.CENTRE_CHARACTERS.TryGetValue(nSystem.type, out char nc);
        Graphics2D.DrawLine((short)8, boxDisplayCentreX, boxDisplayCentreY - 1, boxDisplayCentreX, boxDisplayCentreY - 5, Dir.N);
        Graphics2D.DrawCharacter((short)15, (short)0, nc, boxDisplayCentreX, boxDisplayCentreY - 5);
        if (nSystem.flag > 0)
          Graphics2D.DrawCharacter(Constant.FLAG_COLOURS[nSystem.flag], (short)0, '♦', boxDisplayCentreX, boxDisplayCentreY - 6);
      }
      if (aimedSystem.e > -1)
      {
        System eSystem = GameState.systems[aimedSystem.e];
        Constant.CENTRE_CHARACTERS.TryGetValue(eSystem.type, out char ec);
        Graphics2D.DrawLine((short)8, boxDisplayCentreX + 1, boxDisplayCentreY, boxDisplayCentreX + 10, boxDisplayCentreY, Dir.E);
        Graphics2D.DrawCharacter((short)15, (short)0, ec, boxDisplayCentreX + 10, boxDisplayCentreY);
        if (eSystem.flag > 0)
          Graphics2D.DrawCharacter(Constant.FLAG_COLOURS[eSystem.flag], (short)0, '♦', boxDisplayCentreX + 10, boxDisplayCentreY - 1);
      }
      if (aimedSystem.s > -1)
      {
        System sSystem = GameState.systems[aimedSystem.s];
        Constant.CENTRE_CHARACTERS.TryGetValue(sSystem.type, out char sc);
        Graphics2D.DrawLine((short)8, boxDisplayCentreX, boxDisplayCentreY + 1, boxDisplayCentreX, boxDisplayCentreY + 5, Dir.S);
        Graphics2D.DrawCharacter((short)15, (short)0, sc, boxDisplayCentreX, boxDisplayCentreY + 5);
        if (sSystem.flag > 0)
          Graphics2D.DrawCharacter(Constant.FLAG_COLOURS[sSystem.flag], (short)0, '♦', boxDisplayCentreX, boxDisplayCentreY + 4);
      }
      if (aimedSystem.w > -1)
      {
        System wSystem = GameState.systems[aimedSystem.w];
        Constant.CENTRE_CHARACTERS.TryGetValue(wSystem.type, out char wc);
        Graphics2D.DrawLine((short)8, boxDisplayCentreX - 1, boxDisplayCentreY, boxDisplayCentreX - 10, boxDisplayCentreY, Dir.W);
        Graphics2D.DrawCharacter((short)15, (short)0, wc, boxDisplayCentreX - 10, boxDisplayCentreY);
        if (wSystem.flag > 0)
          Graphics2D.DrawCharacter(Constant.FLAG_COLOURS[wSystem.flag], (short)0, '♦', boxDisplayCentreX - 10, boxDisplayCentreY - 1);
      }
      if (aimedSystem.flag > 0)
      {
        Graphics2D.DrawCharacter(Constant.FLAG_COLOURS[aimedSystem.flag], (short)0, '♦', boxDisplayCentreX, boxDisplayCentreY - 1);
      }

      DrawSearchDialog(ProgramState.midScreenX, ProgramState.midScreenY + 2);
    }

    /// <summary>
    /// Shows the search box only while searchingForSystem is set. The box fits the longer of the
    /// label and the typed text plus one cursor column. A 14-character label with 20 typed
    /// characters gives length 21 and half 10, so the box spans x - 12 to x + 12. The cursor
    /// follows the text and blinks with the flash phase.
    /// </summary>
    private void DrawSearchDialog(int x, int y)
    {
      if (GameState.searchingForSystem)
      {
        int length = ProgramState.language.GetText("searchingSystem").Length;
        if ((ProgramState.typedString.Length + 1) > length)
          length = ProgramState.typedString.Length + 1;
        int half = length / 2;

        Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, x - half - 2, y, x + half + 2, y + 4);
        Graphics2D.DrawText(ProgramState.language.GetText("searchingSystem"), x - half, y + 1);

        Graphics2D.DrawBox(0, x - half, y + 2, x + half, y + 3);
        Graphics2D.DrawText(ProgramState.typedString, x - half, y + 2);
        if (ProgramState.flash)
          Graphics2D.DrawCharacter((short)15, '▌', x + ProgramState.typedString.Length - half, y + 2);
      }
    }

    /// <summary>
    /// Shows a six-row list scrolled around menuChoice, a picture of the selected item, the chit
    /// count and, below 250 production, a warning. Rows with a buy price show the price. Rows
    /// without one show the owned amount and whether the item is installed.
    /// </summary>
    private void DrawShipFactoryInterface(Entity entity, int boxStartX, int boxStartY, int boxEndX)
    {
      Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, boxStartX, boxStartY, boxEndX, boxStartY + 15);
      Graphics2D.DrawText(ProgramState.language.GetText("shipFactory"), boxStartX + 2, boxStartY + 1);

      Graphics2D.DrawColouredRightText(ProgramState.language.GetText("chits") + ": ¢" + GameState.chits.ToString(), (short)4, boxEndX - 2, boxStartY + 1);

      Graphics2D.DrawBox(0, boxStartX + 2, boxStartY + 3, boxEndX - 23, boxStartY + 9);
      Graphics2D.DrawRoundedBox(0, boxEndX - 22, boxStartY + 3, boxEndX - 2, boxStartY + 11);

      if (GameState.currentMenu != null) {
        // Rows run from two above the choice to three below it, with each index wrapped once by
        // the menu length. With 5 items and choice 0 the rows show items 3, 4, 0, 1, 2, 3.
        for (int i = -2; i <= 3; i++)
        {
          int index = GameState.menuChoice + i;
          if (index < 0)
            index += GameState.currentMenu.GetLength(0);
          if (index >= GameState.currentMenu.GetLength(0))
            index -= GameState.currentMenu.GetLength(0);
          short tile = (short)GameState.currentMenu[index].ItemId;

          Graphics2D.DrawText(ProgramState.language.GetTileName(tile), boxStartX + 3, boxStartY + 5 + i);

          if (GameState.currentMenu[index].BuyPrice > -1)
          {
            Graphics2D.DrawColouredRightText("¢" + GameState.currentMenu[index].BuyPrice.ToString(), (short)4, boxEndX - 24, boxStartY + 5 + i);
          }
          else
          {
            int amount = InventoryUtil.GetAmount(tile);
            Graphics2D.DrawColouredText("x" + amount.ToString(), amount > 0 ? (short)4 : (short)15, boxStartX + 32, boxStartY + 5 + i);

            // Items 147, 148 and 149 count as installed when engineColour is 12, 9 and 10
            // respectively. All other items are checked against the addons list.
            switch (tile)
            {
              default:
                Graphics2D.DrawRightText(ProgramState.language.GetText(AttributeUtil.Contains(GameState.addons, (byte)tile) ? "installed" : "install"), boxEndX - 24, boxStartY + 5 + i);
                break;

              case 147:
                Graphics2D.DrawRightText(ProgramState.language.GetText(GameState.engineColour == 12 ? "installed" : "install"), boxEndX - 24, boxStartY + 5 + i);
                break;

              case 148:
                Graphics2D.DrawRightText(ProgramState.language.GetText(GameState.engineColour == 9 ? "installed" : "install"), boxEndX - 24, boxStartY + 5 + i);
                break;

              case 149:
                Graphics2D.DrawRightText(ProgramState.language.GetText(GameState.engineColour == 10 ? "installed" : "install"), boxEndX - 24, boxStartY + 5 + i);
                break;
            }
          }
        }

        // The picture sits three columns further left for items with no buy price.
        if (GameState.currentMenu[GameState.menuChoice].BuyPrice > -1)
          ImageDrawUtil.DrawImage(Resource.items[GameState.currentMenu[GameState.menuChoice].ItemId], boxEndX - 17, boxStartY + 4);
        else
          ImageDrawUtil.DrawImage(Resource.items[GameState.currentMenu[GameState.menuChoice].ItemId], boxEndX - 20, boxStartY + 4);

        if (entity.ratingProduction < 250)
        {
          Graphics2D.DrawColouredRightText(ProgramState.language.GetText("shipFactoryLowProduction"), ProgramState.flash ? (short)4 : (short)15, boxEndX - 2, boxStartY + 13);
        }

        // The arrow marks the row for offset 0, which is the current choice.
        Graphics2D.DrawCharacter((short)4, '→', boxStartX + 2, boxStartY + 5);
      }

      SdarsDrawUtil.DrawMenu(Sdars.SHIP_FACTORY_MENU, boxStartX + 1, boxStartY + 14, false, false, false);
    }

    /// <summary>
    /// The price falls as science rises: 250 minus half the science rating, so science 100 gives
    /// 200. The stock box is maxPetroop columns wide, with one block per unit of petroop. The
    /// low-rating warning appears when all three ratings are below 128, except on type 7.
    /// </summary>
    private void DrawPetroopPumpInterface(Entity entity, int boxStartX, int boxStartY, int boxEndX)
    {
      int petroopPrice = 250 - (entity.ratingScience / 2);

      Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, boxStartX, boxStartY, boxEndX, boxStartY + 15);
      Graphics2D.DrawText(ProgramState.language.GetText("petroopPump"), boxStartX + 2, boxStartY + 1);

      Graphics2D.DrawColouredRightText(ProgramState.language.GetText("chits") + ": ¢" + GameState.chits.ToString(), (short)4, boxEndX - 3, boxStartY + 1);

      Graphics2D.DrawBox(0, boxStartX + 2, boxStartY + 3, boxEndX - 2, boxStartY + 4);
      Graphics2D.DrawText(ProgramState.language.GetText("buyPetroop"), boxStartX + 3, boxStartY + 3);
      Graphics2D.DrawColouredRightText("¢" + petroopPrice.ToString(), (short)4, boxEndX - 3, boxStartY + 3);
      Graphics2D.DrawCharacter((short)4, '→', boxStartX + 2, boxStartY + 3);

      Graphics2D.DrawText(ProgramState.language.GetText("petroop"), boxStartX + 2, boxStartY + 5);
      Graphics2D.DrawRoundedBox(0, boxStartX + 2, boxStartY + 6, boxStartX + 2 + GameState.maxPetroop, boxStartY + 9);

      for (short i = 0; i < GameState.petroop; i++)
      {
        Graphics2D.DrawCharacter((short)13, (short)8, '█', boxStartX + 2 + i, boxStartY + 7);
      }

      if (entity.type != 7 && entity.ratingScience < 128 && entity.ratingTourism < 128 && entity.ratingProduction < 128)
        Graphics2D.DrawColouredText(ProgramState.language.GetText("petroopPumpLowRating"), ProgramState.flash ? (short)4 : (short)15, boxStartX + 2, boxStartY + 10);

      SdarsDrawUtil.DrawMenu(Sdars.PETROOP_PUMP_MENU, boxEndX - 1, boxStartY + 14, false, true, false);
    }

    /// <summary>
    /// Uses the same sizing and cursor as the search dialog. It is shown while placingSign is set,
    /// with the placing-sign label.
    /// </summary>
    private void DrawSignDialog(int x, int y)
    {
      if (GameState.placingSign)
      {
        int length = ProgramState.language.GetText("placingSign").Length;
        if ((ProgramState.typedString.Length + 1) > length)
          length = ProgramState.typedString.Length + 1;
        int half = length / 2;

        Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, x - half - 2, y, x + half + 2, y + 4);
        Graphics2D.DrawText(ProgramState.language.GetText("placingSign"), x - half, y + 1);

        Graphics2D.DrawBox(0, x - half, y + 2, x + half, y + 3);
        Graphics2D.DrawText(ProgramState.typedString, x - half, y + 2);
        if (ProgramState.flash)
          Graphics2D.DrawCharacter((short)15, '▌', x + ProgramState.typedString.Length - half, y + 2);
      }
    }

    /// <summary>
    /// Lists every build template on its own row from y + 3, with its tile icon and name. A
    /// blinking ☼ at the left edge marks the tracked template, and arrows on both sides bracket the
    /// selected row. A rule and the instructions follow directly after the list.
    /// </summary>
    private void DrawBuildMenu(int x, int y)
    {
      int length = Constant.BUILD_MENU.GetLength(0);

      Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, x, y, ProgramState.screenWidth, y + 6 + Constant.BUILD_MENU.Length);
      Graphics2D.DrawText(ProgramState.language.GetText("buildMenu"), x + 1, y + 1, 'u');
      Graphics2D.DrawLine((short)15, x + 1, y + 2, ProgramState.screenWidth - 2, y + 2);

      if (GameState.trackBuildTemplate > -1)
        Graphics2D.DrawCharacter(ProgramState.flash ? (short)4 : (short)15, '☼', x, y + 3 + GameState.trackBuildTemplate);

      Graphics2D.DrawCharacter((short)4, '→', x + 1, y + 3 + GameState.buildChoice);
      Graphics2D.DrawCharacter((short)4, '←', ProgramState.screenWidth - 3, y + 3 + GameState.buildChoice);

      for (int i = 0; i < length; i++)
      {
        BuildTemplate template = Constant.BUILD_MENU[i];
        Graphics2D.DrawText(ProgramState.language.GetTileName(template.tile), x + 4, y + 3 + i);
        TileDrawUtil.DrawNormalAirTile(template.tile, x + 2, y + 3 + i, 0, 0, true);
      }

      Graphics2D.DrawLine((short)15, x + 1, y + 3 + length, ProgramState.screenWidth - 2, y + 3 + length);
      Graphics2D.DrawText(ProgramState.language.GetText("buildMenuInstructions"), x + 1, y + 4 + length);
    }

    /// <summary>
    /// Shows details for the selected template. The heading says build or place, depending on
    /// TileUtil.IsCargo. Each required resource gets a line with owned and required amounts,
    /// blinking in colour 4 when short. Build instructions appear when ActionUtil.CanPerform(20)
    /// allows. The picture comes from BUILDING_IMAGES, or from Resource.items when that table has
    /// no entry.
    /// </summary>
    private void DrawBuildOverview(int x, int y)
    {
      BuildTemplate template = Constant.BUILD_MENU[GameState.buildChoice];
      Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, x, y, x + 30, y + 20);

      string text = ProgramState.language.GetText(TileUtil.IsCargo(template.tile) ? "place" : "build", ProgramState.language.GetTileName(template.tile));
      Graphics2D.DrawText(text, 1, 4);
      TileDrawUtil.DrawNormalAirTile(template.tile, x + text.Length + 2, y + 1, 0, 0, true);

      byte[,] resources = template.resources;
      for (int r = 0; r < resources.GetLength(0); r++)
      {
        byte resource = (byte) resources[r, 0];

        int amount = InventoryUtil.GetAmount(resource);
        int required = resources[r, 1];
        Graphics2D.DrawColouredText(ProgramState.language.GetTileName(resource) + " (" + amount.ToString() + "/" + required.ToString() + ")", amount < required && ProgramState.flash ? (short)4 : (short)15, x + 3, y + 2 + r);
        TileDrawUtil.DrawNormalAirTile(resource, x + 1, y + 2 + r, 0, 0, false);
      }

      if (ActionUtil.CanPerform(20))
      {
        Graphics2D.DrawText(ProgramState.language.GetText("buildInstructions"), x + 1, y + 9, ' ');
      }

      if (Constant.BUILDING_IMAGES.TryGetValue(template.tile, out short[,] image))
      {
        Graphics2D.DrawRoundedBox(0, x + 1, y + 11, x + 19, y + 19);
        ImageDrawUtil.DrawImage(image, x + 2, y + 12);
      }
      else
      {
        try
        {
          ImageDrawUtil.DrawImage(Resource.items[template.tile], x + 2, y + 12);
        }
        catch (Exception)
        {
        }
      }
    }
  }
}
