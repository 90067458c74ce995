/*
 * Runs one frame of the database terminal. An intro animation counts
 * GameState.databaseIntroSequence up to 220; after that the DatabasePage tree can be browsed with
 * arrow or WASD keys, with numbered links between pages and a search action. Navigation state
 * lives in GameState: the current page, its navigation index and open flag, the scroll cursor and
 * cursoring mode. The current page is only replaced through SetCurrentPage, which also calls
 * Graphics2D.RefreshDatabaseFade. Two timers fire on calls at least 10 ms apart: one drives the
 * intro and the planet rotation, the other clears random cells of the fade image.
 */
namespace Game {

  using global::System.Collections.Generic;
  using UnityEngine;

  using Random = global::System.Random;

  internal class DatabaseProcessor {

    private long lastDatabaseIntroTime;
    private long lastDatabaseFadeTime;
    Beeper beeper;
    Input input;
    Random random;

    public DatabaseProcessor(Input input, Beeper beeper) {
      this.input  = input;
      this.beeper = beeper;
      this.random = new Random();
    }

    public void Process(System system, Entity entity) {
      long currentTime = ProgramUtil.GetMillis();

      // Page browsing is read only once the intro has reached step 220. The leave and search
      // handlers run on every frame, though search is offered only from step 220.
      if (GameState.databaseIntroSequence >= 220) {
        ProcessTerminalControls();
      }
      ProcessDatabaseControls();
      ProcessGeneralControls(system, entity);
      ProcessDatabaseIntroTimer(currentTime);
      ProcessDatabaseFadeTimer(currentTime);
    }

    public void ProcessTerminalControls() {
      if (!ProgramState.typing) {
        int pageLengthOffset = 0;
        DatabasePage currentPage = GameState.currentDatabasePage;
        // In cursoring mode the text measured is the selected child page, not the current page
        // itself.
        if (GameState.databaseCursoring && currentPage.pages != null) {
          currentPage = GameState.currentDatabasePage.pages[GameState.currentDatabasePage.navigation];
        }

        // The first dimension of the image or ground, plus 2, is subtracted from 61 before
        // GetCachedText. If both exist the ground wins, because it is assigned second. Example: a
        // ground of length 10 gives 61 - 12 = 49.
        if (currentPage.image != null) {
          pageLengthOffset = currentPage.image.GetLength(0) + 2;
        }

        if (currentPage.ground != null) {
          pageLengthOffset = currentPage.ground.GetLength(0) + 2;
        }

        // The appended <br/> guarantees a trailing element after the split, so lines.Length - 1 is
        // the line count used by the checks below.
        string[] lines = (currentPage.GetCachedText(61 - pageLengthOffset) + "<br/>").Split("<br/>");

        // When cursoring, the up and down arrow keys scroll the text by one line, and pressing
        // the number keys opens a link.
        if (GameState.databaseCursoring) {
          // Scroll upwards until cursor is 0.
          if (input.upKey || input.wKey) {
            if (GameState.databaseCursor > 0) {
              GameState.databaseCursor--;
            }
          }
          // Scroll downwards until cursor reaches length of lines minus one page.
          else if (input.downKey || input.sKey) {
            if (GameState.databaseCursor < lines.Length - 1 - 32) { // 0..43-32 yields 0..11 (one page = 0..31)
              GameState.databaseCursor++;
            }
          }
          // Exit 'cursoring mode'
          else if (input.leftKey || input.aKey) {
            beeper.BeepAcknowledge();
            GameState.databaseCursoring = false;
            GameState.databaseCursor = 0;
          }
          // Open links with the number keys on an opened page.
          else if (!input.rightKey && !input.dKey && GameState.currentDatabasePage.open && GameState.currentDatabasePage.pages != null) {
            if (input.oneKey) {
              GoToLink(0, GameState.currentDatabasePage.pages[GameState.currentDatabasePage.navigation]);
            }
            else if (input.twoKey) {
              GoToLink(1, GameState.currentDatabasePage.pages[GameState.currentDatabasePage.navigation]);
            }
            else if (input.threeKey) {
              GoToLink(2, GameState.currentDatabasePage.pages[GameState.currentDatabasePage.navigation]);
            }
            else if (input.fourKey) {
              GoToLink(3, GameState.currentDatabasePage.pages[GameState.currentDatabasePage.navigation]);
            }
            else if (input.fiveKey) {
              GoToLink(4, GameState.currentDatabasePage.pages[GameState.currentDatabasePage.navigation]);
            }
            else if (input.sixKey) {
              GoToLink(5, GameState.currentDatabasePage.pages[GameState.currentDatabasePage.navigation]);
            }
            else if (input.sevenKey) {
              GoToLink(6, GameState.currentDatabasePage.pages[GameState.currentDatabasePage.navigation]);
            }
            else if (input.eightKey) {
              GoToLink(7, GameState.currentDatabasePage.pages[GameState.currentDatabasePage.navigation]);
            }
            else if (input.nineKey) {
              GoToLink(8, GameState.currentDatabasePage.pages[GameState.currentDatabasePage.navigation]);
            }
          }
        }
        // Allow UP and DOWN arrows to go through the pages, when not cursoring
        else {
          if (input.upKey || input.wKey) {
            if (GameState.currentDatabasePage.pages != null) {
              beeper.BeepMessage(); GameState.currentDatabasePage.navigation--;
              // Navigation wraps: up from the first child goes to the last, and down from the last
              // goes back to the first.
              if (GameState.currentDatabasePage.navigation < 0) {
                GameState.currentDatabasePage.navigation = GameState.currentDatabasePage.pages.Length - 1;
              }
              Graphics2D.RefreshDatabaseFade();
            }
          }
          else if (input.downKey || input.sKey) {
            if (GameState.currentDatabasePage.pages != null) {
              beeper.BeepMessage(); GameState.currentDatabasePage.navigation++;
              if (GameState.currentDatabasePage.navigation > GameState.currentDatabasePage.pages.Length - 1) {
                GameState.currentDatabasePage.navigation = 0;
              }
              Graphics2D.RefreshDatabaseFade();
            }
          }
          else if (input.leftKey || input.aKey) {
            beeper.BeepAcknowledge();
            // Left closes the page and moves to its parent; at the root the page is only closed.
            GameState.currentDatabasePage.navigation = 0;
            GameState.currentDatabasePage.open = false;
            if (GameState.currentDatabasePage.parent != null) {
              SetCurrentPage(GameState.currentDatabasePage.parent);
            }
          }
          else if (input.rightKey || input.dKey) {
            if (GameState.currentDatabasePage.pages != null) {
              beeper.BeepAcknowledge();
              // If the selected child's text fits on one page and the child has no children of its
              // own, right enters cursoring mode. Otherwise a first press opens the current page,
              // and a press on an open page descends into the selected child, which is then marked
              // open with navigation 0.
              if (lines.Length - 1 < Graphics2D.DATABASE_LINES_PER_PAGE &&
                  GameState.currentDatabasePage.pages[GameState.currentDatabasePage.navigation].pages == null) {
                GameState.databaseCursoring = true;
                GameState.databaseCursor = 0;
              }
              else {
                if (GameState.currentDatabasePage.open) {
                  SetCurrentPage(GameState.currentDatabasePage.pages[GameState.currentDatabasePage.navigation]);
                }

                GameState.currentDatabasePage.open = true;
                GameState.currentDatabasePage.navigation = 0;
              }
            }
          }
        }
      }
    }

    private void SetCurrentPage(DatabasePage page) {
      GameState.currentDatabasePage = page;
      Graphics2D.RefreshDatabaseFade();
    }

    private void GoToLink(int linkNumber, DatabasePage page) {
      string key      = page.key;
      var    matches  = new List<DatabasePage>();
      // Finds each flat database entry whose key occurs in the page's localised text, ignoring
      // case. When the page's own key contains the entry, the search starts at offset key.Length.
      // An entry equal to the page key is skipped. A hit counts only at position 0 or after a
      // space, period, colon, angle bracket or comma.
      string text     = ProgramState.language.GetText("database page " + page.key).ToLower();

      foreach(var entry in Resource.flatDatabase.Keys) {
        int position;
        if (key.ToLower().Contains(entry.ToLower()))
          position = text.IndexOf(entry.ToLower(), key.Length);
        else
          position = text.IndexOf(entry.ToLower());
        
        if (!key.ToLower().Equals(entry.ToLower())) {
          // The sentinel stays when position is -1 or the last index, so those hits fail the
          // delimiter test; position 0 passes on its own check.
          var charBefore = '☺';
          if (position > 0 && position < text.Length - 1) {
            charBefore = text[position - 1];
          }
          if (position == 0
          || charBefore == ' ' || charBefore == '.' || charBefore == ':'
          || charBefore == '<' || charBefore == '>' || charBefore == ',') {
            if (position > -1 && Resource.flatDatabase.TryGetValue(entry, out DatabasePage p) && !matches.Contains(p)) {
              // indexOnPage is written onto the shared DatabasePage and used only for the sort
              // below. matches.Contains drops a page already matched under another key.
              p.indexOnPage = position;
              matches.Add(p);
            }
          }
        }
      }

      // A link number with no match does nothing and gives no beep.
      if (linkNumber > matches.Count - 1) return;

      // Sorting by position makes link numbers follow reading order. For example, hits at 40 and
      // 12 make the one at 12 link index 0.
      matches.Sort((page1, page2) => page1.indexOnPage - page2.indexOnPage);

      beeper.BeepAcknowledge();
      // The target's parent becomes current, and navigation is set to the sibling whose key
      // matches the target. If none matches, navigation keeps the parent's previous value.
      SetCurrentPage(matches[linkNumber].parent);
      int navigation = 0;

      foreach (var entry in matches[linkNumber].parent.pages) {
        if (entry.key.ToLower().Equals(matches[linkNumber].key.ToLower())) {
          GameState.currentDatabasePage.navigation = navigation;
          break;
        }
        navigation++;
      }

      // OpenAllParentsAbove runs on the new current page; cursoring then ends with the scroll back
      // at 0.
      DatabaseUtil.OpenAllParentsAbove(GameState.currentDatabasePage);

      GameState.databaseCursor = 0;
      GameState.databaseCursoring = false;
    }

    // Leave the database, or return to the game room.
    private void ProcessGeneralControls(System system, Entity entity) {
      bool piratePort = EntityUtil.IsPiratePort(system, entity);

      if (input.lKey || input.escapeKey) {
        Leave();

        // Leaving from a pirate port with player3dX past half the planet size plus 8, while
        // storyPoint is 7, sends a transmission. storyPoint then moves to 8, so this fires only
        // once.
        if (piratePort && GameState.player3dX > (int) (Graphics2D.PLANET_SIZE / 2 + 8) && GameState.storyPoint == 7) {
          TransmissionUtil.Send(24, GameState.grogothSystemIndex, ProgramState.language.GetText("grogEnergySignature"));
          GameState.storyPoint = 8;
        }
      }
      else if (input.oKey || input.vKey) {
        // O or V is refused while the destruction system is on. Otherwise the database gets the
        // same root reset Leave applies, before the transition.
        if (GameState.destructionSystemOn) {
          ProgramUtil.Message(ProgramState.language.GetText("cannotLeaveDestructOn"));
        }
        else {
          SetCurrentPage(Resource.database);
          GameState.currentDatabasePage.open = false;
          GameState.currentDatabasePage.navigation = 0;
          GameState.databaseCursor = 0;
          GameState.databaseCursoring = false;
          GameUtil.Transition(GameState.zoom, 0);
        }
      }
    }

    // A schedule for facilitating animation of the database intro image and other things.
    private void ProcessDatabaseIntroTimer(long currentTime) {
      // Fires at most once per call when at least 10 ms have passed, however long the gap. Each
      // run advances planet3dAngleY, which wraps to 0 at PLANET_ANGLE_SQUARED.
      if (currentTime >= lastDatabaseIntroTime + 10) {
        GameState.planet3dAngleY++;
        if (GameState.planet3dAngleY > Graphics2D.PLANET_ANGLE_SQUARED - 1) {
          GameState.planet3dAngleY = 0;
        }

        // Intro steps 0 to 219. Before step 80 the scale grows by 0.05 until it reaches 1. After
        // step 200 it shrinks toward 0.45 while the position steps toward (68, 25). At 220 the
        // sequence stops advancing and terminal controls begin.
        if (GameState.databaseIntroSequence < 220) {
          if (GameState.databaseIntroSequence < 80 && GameState.databaseIntroScale < 1) {
            GameState.databaseIntroScale += 0.05f;
          }

          if (GameState.databaseIntroSequence > 200) {
            if (GameState.databaseIntroScale > 0.45f) {
              GameState.databaseIntroScale -= 0.05f;
            }

            if (GameState.databaseIntroPositionX < 68) {
              GameState.databaseIntroPositionX++;
            }
            
            if (GameState.databaseIntroPositionY < 25) {
              GameState.databaseIntroPositionY++;
            }
          }

          GameState.databaseIntroSequence++;
        }

        lastDatabaseIntroTime = currentTime;
      }
    }

    private void ProcessDatabaseFadeTimer(long currentTime) {
      if (currentTime >= lastDatabaseFadeTime + 10) {
        // Each tick clears 300 randomly chosen cells of databaseFadeImage. Picks can repeat, so
        // fewer than 300 distinct cells may change.
        for (int i = 0; i < 300; ++i) {
          GameState.databaseFadeImage[random.Next(Graphics2D.CHARACTERS_WIDE), random.Next(Graphics2D.CHARACTERS_HIGH)] = false;
        }

        lastDatabaseFadeTime = currentTime;
      }
    }

    private void Leave() {
      // Returns to room 5 and resets the database to its root page, closed, with navigation,
      // cursor and cursoring mode cleared.
      beeper.BeepAcknowledge();
      GameState.menuChoice = 0;
      GameState.room = 5;
      SetCurrentPage(Resource.database);
      GameState.currentDatabasePage.open = false;
      GameState.currentDatabasePage.navigation = 0;
      GameState.databaseCursor = 0;
      GameState.databaseCursoring = false;
    }

    private void ProcessDatabaseControls() {
      if (!ProgramState.typing && !ProgramState.keyLock) {
        // Search is offered only after the intro has finished.
        Sdars.availableActions[Sdars.ACTION_SEARCH] = GameState.databaseIntroSequence >= 220;

        switch (Sdars.GetAction(Sdars.DATABASE_MENU)) {
          case Sdars.ACTION_SEARCH: {
            beeper.BeepAcknowledge();
            InterfaceUtil.InitialiseSearchForPage();
            break;
          }
        }
      }
    }
  }
}
