/*
 * A message optionally tied to a system, an entity and a body position, stored as a
 * comma-separated record. On saving, commas and colons in the text are escaped as tags, and
 * loading turns them back. Serialise adjusts the saved entity index using the system's
 * entityRemovals list, so CheckForEntityRemovals must run on that system before saving.
 */
using System;

namespace Game {
	class Transmission {
		public bool seen;
		public byte frame;
		public int systemIndex, entityIndex, bodyX, bodyY, lineCount;
		public string text;

		public Transmission(string transmissionString) {
			// The record needs at least seven fields. A missing field or a bad number throws here,
			// whereas Sign and System ignore such errors.
			string[] items = transmissionString.Split(",");
			Initialise(items[0].ToLower().Equals("true"), byte.Parse(items[1]), int.Parse(items[2]), int.Parse(items[3]), int.Parse(items[4]), int.Parse(items[5]), items[6]);
		}
		public Transmission(byte frame, string text) {
			// Each link that is not given is set to -1.
			Initialise(false, frame, -1, -1, -1, -1, text);
		}
		public Transmission(byte frame, int systemIndex, string text) {
			Initialise(false, frame, systemIndex, -1, -1, -1, text);
		}
		public Transmission(byte frame, int systemIndex, int entityIndex, string text) {
			Initialise(false, frame, systemIndex, entityIndex, -1, -1, text);
		}
		public Transmission(byte frame, int systemIndex, int entityIndex, int bodyX, int bodyZ, string text) {
			Initialise(false, frame, systemIndex, entityIndex, bodyX, bodyZ, text);
		}

		private void Initialise(bool seen, byte frame, int systemIndex, int entityIndex, int bodyX, int bodyZ, string text) {
			this.seen = seen;
			this.frame = frame;
			this.systemIndex = systemIndex;
			this.entityIndex = entityIndex;
			this.bodyX = bodyX;
			// The bodyZ argument is stored in the bodyY field.
			this.bodyY = bodyZ;
			this.text = text.Replace("<comma/>", ",").Replace("<colon/>", ":");
			// lineCount is the number of <br/> tags, with a minimum of 1: no tag gives 1, and two
			// tags give 2.
			lineCount = text.Split("<br/>").Length - 1;
			if (lineCount < 1) {
				lineCount = 1;
			}
		}

		/// <summary>
		/// Compensates for changes to a system's entityRemovals list
		/// </summary>
		public string Serialise() {
			int index = entityIndex;
			if (systemIndex > -1 && entityIndex > -1) {
				// An entity whose slot is now null gets index -1, which drops the link.
				if (entityIndex < GameState.systems[systemIndex].entities.Length && GameState.systems[systemIndex].entities[entityIndex] == null) { // entity has been removed
					index = -1;
				}
				// Each removal before the entity moves it down one slot. With entities [A, null,
				// null, B, C], entityRemovals is [1, 1], so C's index 4 is saved as 2.
				foreach (int removedIndex in GameState.systems[systemIndex].entityRemovals) {
					if (removedIndex != index && removedIndex < index) {
						index--;
					}
				}
			}
			// Any negative result is saved as -1, the marker for no entity.
			if (index < 0) {
				index = -1;
			}
			return (seen ? "true" : "false") + "," + frame + "," + systemIndex + "," + index + "," + bodyX + "," + bodyY + "," + text.Replace(",", "<comma/>").Replace(":", "<colon/>");
		}
	}
}
