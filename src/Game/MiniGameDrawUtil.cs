/*
 * Draws text-mode shapes for the mini-games by placing single characters through Graphics2D: a
 * rock as a ring of spokes clipped to a rectangle, and playing cards face up or face down. The
 * card methods take the card's centre, work out the top-left corner from a fixed size for upright
 * or sideways cards, draw a rounded box, then fill it with glyphs.
 */
using System;

namespace Game {
	internal class MiniGameDrawUtil {
		/// <summary>
		/// Draws 18 spokes of the character around (x, y), one every 20 degrees starting at angle,
		/// then the centre cell. Only cells with left &lt;= x &lt; right and top &lt;= y &lt;
		/// bottom are drawn.
		/// </summary>
		public static void DrawRock(short frontColour, short backColour, int x, int y, int radius, char character,
			int angle, int topBound,
			int bottomBound, int leftBound, int rightBound) {
			// Integer division: radius 5 gives centre spokes of length 2.
			int centreRadius = radius / 2;
			for (int i = 0; i < 360; i += 20) {
				int maxRadius = radius;
				// The six spokes at multiples of 60 degrees (0, 60, ..., 300) are shortened to
				// half length.
				if (i % 60 == 0) {
					maxRadius = centreRadius;
				}
				// j starts at 1, so the spokes skip the centre cell, which is drawn once after the
				// loop.
				for (int j = 1; j <= maxRadius; j++) {
					// The constant converts degrees to radians.
					int plateOffsetX = (int) (Math.Sin((angle + i) * 0.017453292519943295) * j);
					// Vertical offsets are halved, so the outline spans twice as many columns as
					// rows.
					int plateOffsetY = (int) (-Math.Cos((angle + i) * 0.017453292519943295) * j * 0.5);
					if (x + plateOffsetX >= leftBound && x + plateOffsetX < rightBound && y + plateOffsetY >= topBound &&
					    y + plateOffsetY < bottomBound) {
						Graphics2D.DrawCharacter(frontColour, backColour, character, x + plateOffsetX,
							y + plateOffsetY);
					}
				}
			}
			if (x >= leftBound
			    && x < rightBound
			    && y >= topBound
			    && y < bottomBound) {
				Graphics2D.DrawCharacter(frontColour, backColour, character, x, y);
			}
		}

		/// <summary>
		/// Expects card in 0–51: card % 13 picks the value and card / 13 the suit.
		/// </summary>
		public static void DrawingPlayingCardFront(byte card, int x, int y, bool sideways) {
			int cardWidth;
			int cardHeight;
			if (sideways) {
				cardWidth = 14;
				cardHeight = 5;
			} else {
				cardWidth = 10;
				cardHeight = 7;
			}
			// Moves (x, y) from the centre to the top-left corner; an upright card shifts by 5
			// columns and 3 rows.
			x -= cardWidth / 2;
			y -= cardHeight / 2;
			Graphics2D.DrawRoundedBox(15, x, y, x + cardWidth, y + cardHeight);
			short heartColour;
			// Gives 1–13, so card 12 gives 13 ('K') and card 13 gives 1 ('A').
			byte cardValue = (byte) ((card % 13) + 1);
			// Here file holds the value glyph and rank holds the suit glyph.
			char file;
			switch (cardValue) {
				case 1:
					file = 'A';
					break;
				case 11:
					file = 'J';
					break;
				case 12:
					file = 'Q';
					break;
				case 13:
					file = 'K';
					break;
				default:
					// For 2–9 this is the single digit; for 10 it is only '1', and the '0' is
					// drawn separately below.
					file = cardValue.ToString()[0];
					break;
			}
			char rank;
			// Cards 0–25 are hearts and diamonds in colour 4; cards 26 and up are clubs and spades
			// in colour 0.
			if (card < 13) {
				rank = '♥';
				heartColour = 4;
			} else if (card < 26) {
				rank = '♦';
				heartColour = 4;
			} else if (card < 39) {
				rank = '♣';
				heartColour = 0;
			} else {
				rank = '♠';
				heartColour = 0;
			}
			// "10" needs two columns, so both corners get '1' then '0', and in sideways cards the
			// suit glyph moves one column right to make room.
			if (cardValue == 10) {
				if (sideways) {
					Graphics2D.DrawCharacter(heartColour, rank, x + 3, y + 1);
					Graphics2D.DrawCharacter(heartColour, rank, x + cardWidth - 4, y + cardHeight - 2);
				} else {
					Graphics2D.DrawCharacter(heartColour, rank, x + 1, y + 2);
					Graphics2D.DrawCharacter(heartColour, rank, x + cardWidth - 2, y + cardHeight - 3);
				}
				Graphics2D.DrawCharacter(heartColour, file, x + 1, y + 1);
				Graphics2D.DrawCharacter(heartColour, file, x + cardWidth - 3, y + cardHeight - 2);
				Graphics2D.DrawCharacter(heartColour, '0', x + 2, y + 1);
				Graphics2D.DrawCharacter(heartColour, '0', x + cardWidth - 2, y + cardHeight - 2);
			} else {
				if (sideways) {
					Graphics2D.DrawCharacter(heartColour, rank, x + 2, y + 1);
					Graphics2D.DrawCharacter(heartColour, rank, x + cardWidth - 3, y + cardHeight - 2);
				} else {
					Graphics2D.DrawCharacter(heartColour, rank, x + 1, y + 2);
					Graphics2D.DrawCharacter(heartColour, rank, x + cardWidth - 2, y + cardHeight - 3);
				}
				Graphics2D.DrawCharacter(heartColour, file, x + 1, y + 1);
				Graphics2D.DrawCharacter(heartColour, file, x + cardWidth - 2, y + cardHeight - 2);
			}
		}

		/// <summary>
		/// Uses the same sizes and centring as the card front, then shades the inside.
		/// </summary>
		public static void DrawingPlayingCardBack(int x, int y, bool sideways, short colour) {
			int cardWidth;
			int cardHeight;
			if (sideways) {
				cardWidth = 14;
				cardHeight = 5;
			} else {
				cardWidth = 10;
				cardHeight = 7;
			}
			x -= cardWidth / 2;
			y -= cardHeight / 2;
			Graphics2D.DrawRoundedBox(15, x, y, x + cardWidth, y + cardHeight);
			// The loops skip the outer ring of cells, leaving the rounded border showing.
			for (int i = x + 1; i < x + cardWidth - 1; i++) {
				for (int j = y + 1; j < y + cardHeight - 1; j++) {
					// Shades cells whose x and y have the same parity, giving a checkerboard.
					// Parity is taken from screen coordinates, so the pattern's phase depends on
					// where the card sits.
					if (j % 2 == 0) {
						if (i % 2 == 0) {
							Graphics2D.DrawCharacter(colour, '▓', i, j);
						}
					} else if (i % 2 == 1) {
						Graphics2D.DrawCharacter(colour, '▓', i, j);
					}
				}
			}
		}
	}
}
