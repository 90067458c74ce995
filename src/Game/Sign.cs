/*
 * A sign's text placed at a position within a system entity, which converts to and from a
 * comma-separated record. Commas in the text are stored as ☺ so that the record still splits into
 * exactly five fields.
 */
using System;

namespace Game {
	class Sign {
		public int systemIndex, entityIndex, x, z;
		public string text;

		public Sign(string text, int systemIndex, int entityIndex, int x, int z) {
			this.text = text;
			this.systemIndex = systemIndex;
			this.entityIndex = entityIndex;
			this.x = x;
			this.z = z;
		}
		/// <summary>
		/// Parse errors are swallowed, so fields read before the error keep their values and the
		/// rest stay at their defaults: a bad x keeps the text and both indexes, but x and z remain
		/// 0.
		/// </summary>
		public Sign(string serialisedSign) {
			string[] serialisedSignItems = serialisedSign.Split(',');
			try {
				text = serialisedSignItems[0].Replace('☺', ',');
				systemIndex = int.Parse(serialisedSignItems[1]);
				entityIndex = int.Parse(serialisedSignItems[2]);
				x = int.Parse(serialisedSignItems[3]);
				z = int.Parse(serialisedSignItems[4]);
			} catch (IndexOutOfRangeException) {
				// Ignore
			} catch (OverflowException) {
				// Ignore
			} catch (FormatException) {
				// Ignore
			}
		}

		public string Serialise() {
			// The parsing constructor reads field 0 as text exactly as it is, so a sign: prefix
			// still present at parse time would become part of the text.
			return "sign:" + text.Replace(',', '☺') + "," + systemIndex + "," + entityIndex + "," + x + "," + z;
		}
	}
}
