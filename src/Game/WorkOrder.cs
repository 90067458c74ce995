/*
 * Immutable work order naming a resource and quantity, the species and faction involved, a reward
 * and a speech line.
 */
namespace Game {
	public readonly struct WorkOrder {
		public byte Resource { get; }
		public short Quantity { get; }
		public byte Species { get; }
		public short Reward { get; }
		public byte Faction { get; }
		public string Speech { get; }

		public WorkOrder(byte resource, short quantity, byte species, short reward, byte faction, string speech) {
			this.Resource = resource;
			this.Quantity = quantity;
			this.Species = species;
			this.Reward = reward;
			this.Faction = faction;
			this.Speech = speech;
		}

		public override string ToString() {
			// The reward is printed with a ¢ prefix and the quantity as x followed by the count,
			// for example (x5).
			return "WorkType(" + Resource + " (x" + Quantity + "), " + Species + ", ¢" + Reward + ", " + Faction + ", " + Speech + ")";
		}
	}
}
