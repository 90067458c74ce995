/*
 * Describes one Sdars button by id, label key, shortcut key and mode. The static helpers combine
 * the mode with Sdars.availableActions to decide whether a button can be used and whether it is
 * shown, and they size it from its translated label.
 */
using System;

namespace Game {
	public struct SdarsButton {
		public int Id { get; }
		public string Label { get; }
		public char Key { get; }
		public byte Mode { get; }

		public SdarsButton(int id) {
			this.Id = id;
			// A button made from an id alone gets a placeholder label, a space as its key and mode
			// 0.
			this.Label = "n/a";
			this.Key = ' ';
			this.Mode = 0;
		}
		public SdarsButton(int id, string label, char key) {
			this.Id = id;
			this.Label = label;
			this.Key = key;
			this.Mode = 0;
		}
		public SdarsButton(int id, string label, char key, byte mode) {
			this.Id = id;
			this.Label = label;
			this.Key = key;
			this.Mode = mode;
		}

		public override string ToString() {
			// Any mode other than the dynamic-on and always-on constants is printed as hidden.
			return "SdarsConfig(" + Id + ": " + Label + " '" + Key + "' " + (Mode == Sdars.DYNAMIC_ON ? "dynamic on" : Mode == Sdars.ALWAYS_ON ? "always on" : "hidden") + ")";
		}
		public static bool ButtonAvailable(SdarsButton button) {
			// The divider is never available. Mode 2 and always-on buttons are available whatever
			// the actions are, and both dynamic modes are available only while the action for
			// their id is flagged.
			return button.Id != Sdars.DIVIDER &&
						(button.Mode == Sdars.ALWAYS_ON || button.Mode == 2 || (button.Mode == Sdars.DYNAMIC_ON && Sdars.availableActions[button.Id]) || (button.Mode == Sdars.HIDDEN_DYNAMIC_ON && Sdars.availableActions[button.Id]));
		}
		public static bool ButtonVisible(SdarsButton button) {
			// Mode 2 and hidden dynamic buttons can be available yet are never shown.
			return button.Id != Sdars.DIVIDER && button.Mode != 2 && button.Mode != Sdars.HIDDEN_DYNAMIC_ON &&
						((button.Mode == Sdars.DYNAMIC_ON && Sdars.availableActions[button.Id]) || button.Mode == Sdars.ALWAYS_ON);
		}
		public static int GetWidth(SdarsButton button) {
			// The width is the translated label's length plus 2, so a five-character label takes
			// 7.
			return ProgramState.language.GetText(button.Label).Length + 2;
		}
	}
}
