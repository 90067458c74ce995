/*
 * Supports the in-game database viewer, with state kept in GameState and page data in Resource.
 * ResetDatabase points the viewer back at the root page, and GoToPage looks a key up in
 * Resource.flatDatabase, selects the page through its parent and opens every ancestor.
 * FlattenDatabase turns a page tree into one key-to-page dictionary. DrawPage renders a range of a
 * page's lines, highlighting and numbering links to other pages, while IsClassified and Censor
 * decide whether text is blacked out.
 */
using System;
using System.Collections.Generic;

namespace Game {
    internal class DatabaseUtil {
        public static void ResetDatabase() {
            GameState.databaseIntroSequence = 0;
            // Restores the intro animation's starting position, scale and step, then selects the
            // root page closed with the cursor idle.
            GameState.databaseIntroPositionX = 50;
            GameState.databaseIntroPositionY = 20;
            GameState.databaseIntroScale = 0.05f;
            GameState.currentDatabasePage = Resource.database;
            GameState.currentDatabasePage.open = false;
            GameState.databaseCursor = 0;
            GameState.databaseCursoring = false;
        }


        public static bool IsClassified(string key) {
            System system = PlayerUtil.GetCurrentSystem();
            Entity entity = PlayerUtil.GetCurrentEntity(system);
            // A listed page is still readable while the player is at a pirate port and player3dX
            // is above 24.
            bool spyMission = EntityUtil.IsPiratePort(system, entity) && GameState.player3dX > 24;
            return Constant.CLASSIFIED_DATABASE_PAGES.Contains(key) && !spyMission;
        }


        public static string Censor(string text) {
            // Each character except space, bullet and smiley becomes a block, so "Top secret."
            // becomes "███ ███████".
            string redactedText = "";
            foreach (char character in text) {
                switch (character) {
                    case ' ':
                    case '•':
                    case '☺': {
                        redactedText += character;
                        break;
                    }
                    default: {
                        redactedText += "█";
                        break;
                    }
                }
            }
            return redactedText;
        }


        public static Dictionary<string, DatabasePage> FlattenDatabase(DatabasePage page) {
            // Adds the page before its children, depth first. Dictionary.Add throws
            // ArgumentException if any key appears twice anywhere in the tree.
            Dictionary<string, DatabasePage> flatDatabase = new Dictionary<string, DatabasePage>();
            flatDatabase.Add(page.key, page);
            if (page.pages != null) {
                foreach (DatabasePage childPage in page.pages) {
                    Dictionary<string, DatabasePage> childFlatDatabase = FlattenDatabase(childPage);
                    foreach (string childPageKey in childFlatDatabase.Keys) {
                        if (childFlatDatabase.TryGetValue(childPageKey, out DatabasePage childFlatPage)) {
                            flatDatabase.Add(childPageKey, childFlatPage);
                        }
                    }
                }
            }
            return flatDatabase;
        }


        public static bool DrawPage(string name, string text, int xStart, int yStart, int fromLine, int toLine, List<string> links, bool flashLinks) {
            int linePointer = -1;
            // The appended break makes the last element of lines the empty remainder. toLine is
            // clamped to it and the loop stops before it, so that remainder is never drawn.
            text += "<br/>";
            string[] lines = text.Split("<br/>", StringSplitOptions.None);
            if (toLine > lines.Length - 1) {
                toLine = lines.Length - 1;
            }
            int drawLine = 0;
            int linePosition = 0;
            // Link finder
            for (int i = 0; i < fromLine; i++) {
                // The sum of skipped line lengths leaves out their "<br/>" tokens. Link offsets
                // below also subtract five per skipped line, so both sides use the same shifted
                // positions.
                linePosition += lines[i].Length;
            }
            List<int> linkLocations = new List<int>();
            string fullText = text.ToLower();
            if (links != null) {
                foreach (string link in links) {
                    int referenceIndex;
                    // When the page name contains the link text, the search starts at name.Length
                    // so the occurrence in the title is skipped.
                    if (name.ToLower().Contains(link.ToLower())) {
                        referenceIndex = fullText.IndexOf(link.ToLower(), name.Length);
                    } else {
                        referenceIndex = fullText.IndexOf(link.ToLower());
                    }
                    if (!name.ToLower().Equals(link.ToLower()) && referenceIndex > -1) {
                        char beforeCharacter = '☺';
                        // A match counts only at the start of the text or after a space, period,
                        // colon, angle bracket or comma. The smiley default is used when the match
                        // sits on the final character, so such a match is rejected unless it is at
                        // index 0.
                        if (referenceIndex > 0 && referenceIndex < fullText.Length - 1) {
                            beforeCharacter = fullText[referenceIndex - 1];
                        }
                        if (referenceIndex == 0 || beforeCharacter == ' ' || beforeCharacter == '.' || beforeCharacter == ':' || beforeCharacter == '<' || beforeCharacter == '>' || beforeCharacter == ',') {
                            for (int i = 0; i < fromLine; i++) {
                                // Example: with fromLine 2, a link found at index 40 of the full
                                // text is stored as 30, matching the drawing counter, which starts
                                // without those two breaks.
                                referenceIndex -= "<br/>".Length;
                            }
                            if (!linkLocations.Contains(referenceIndex)) {
                                linkLocations.Add(referenceIndex);
                            }
                        }
                    }
                }
            }
            // After sorting, a link's number is its rank in text order plus one.
            linkLocations.Sort();
            bool normalWord = true;
            // Drawing
            for (int line = fromLine; line < toLine; line++) {
                char[] characters = lines[line].ToCharArray();
                for (int i = 0; i < characters.Length; i++) {
                    if (xStart + i < ProgramState.screenWidth && yStart + drawLine < ProgramState.screenHeight && characters[i] != '\u20A7') {
                        // Link starts are only checked at the beginning of a word, that is after a
                        // separator or at the start of a line.
                        if (normalWord) {
                            int linkIndex = 0;
                            foreach (int link in linkLocations) {
                                if (linePosition == link) {
                                    linePointer = linkIndex;
                                }
                                linkIndex++;
                            }
                        }
                        if (characters[i] == ' ' || characters[i] == '.' || characters[i] == ':' || characters[i] == '<' || characters[i] == '>' || characters[i] == ',') {
                            // At the separator that ends a link, the link number is drawn
                            // right-aligned just left of and one row above the separator. With
                            // flashLinks it alternates between colour 4 and the interface colour.
                            if (linePointer > -1 & flashLinks) {
                                if (ProgramState.flash) {
                                    Graphics2D.DrawColouredRightText((linePointer + 1).ToString(), (short)15, (short)4, xStart + i - 1, yStart + drawLine - 1);
                                } else {
                                    Graphics2D.DrawColouredRightText((linePointer + 1).ToString(), (short)15, ProgramState.actionInterfaceColour, xStart + i - 1, yStart + drawLine - 1);
                                }
                            }
                            linePointer = -1;
                            normalWord = true;
                        } else {
                            normalWord = false;
                        }
                        if (linePointer > -1) {
                            if (!ProgramState.highlightCharacterMode) {
                                Graphics2D.DrawCharacter((short)15, linePointer <= -1 ? (short)0 : ((flashLinks && ProgramState.flash) || !flashLinks ? (short)4 : ProgramState.actionInterfaceColour), characters[i], xStart + i, yStart + drawLine);
                            } else {
                                Graphics2D.DrawCharacter(linePointer <= -1 ? (short)0 : ((flashLinks && ProgramState.flash) || !flashLinks ? (short)4 : ProgramState.actionInterfaceColour), characters[i], xStart + i, yStart + drawLine);
                            }
                        } else {
                            Graphics2D.DrawCharacter((short)15, characters[i], xStart + i, yStart + drawLine);
                        }
                    }
                    linePosition++;
                }
                // Adds the width of the break token so the counter keeps matching full-text
                // offsets on the next line.
                linePosition += "<br/>".Length;
                linePointer = -1;
                normalWord = true;
                drawLine++;
            }
            // Returns true when the requested range reached the end of the text.
            return toLine == lines.Length - 1;
        }


        public static void OpenAllParentsAbove(DatabasePage page) {
            // Recursively marks this page and every ancestor as open.
            page.open = true;
            if (page.parent != null) {
                OpenAllParentsAbove(page.parent);
            }
        }


        public static void GoToPage(string pageName) {
            // pageName must be a key in Resource.flatDatabase; otherwise targetPage is null and
            // reading its parent throws.
            Resource.flatDatabase.TryGetValue(pageName, out DatabasePage targetPage);
            if (targetPage.parent == null) {
                GameState.currentDatabasePage = targetPage;
                GameState.currentDatabasePage.open = false;
                GameState.currentDatabasePage.navigation = 0;
            } else {
                // A child page is shown by selecting its parent and setting navigation to the
                // child's position among its siblings, comparing keys without regard to case.
                GameState.currentDatabasePage = targetPage.parent;
                int index = 0;
                foreach (DatabasePage page in targetPage.parent.pages) {
                    if (page.key.ToLower().Equals(targetPage.key.ToLower())) {
                        GameState.currentDatabasePage.navigation = index;
                        break;
                    }
                    index++;
                }
                OpenAllParentsAbove(GameState.currentDatabasePage);
            }
            Graphics2D.RefreshDatabaseFade();
            GameState.databaseCursor = 0;
            GameState.databaseCursoring = false;
        }
    }
}
