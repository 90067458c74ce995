/*
 * Treats a byte array as a fixed-size set of IDs in which 0 marks an empty slot: Add writes into
 * the first zero slot, Contains scans linearly and Remove zeroes matches.
 */
namespace Game {
    internal class AttributeUtil {
        public static void Add(byte[] attributes, byte attributeId) {
            if (!Contains(attributes, attributeId)) {
                // When no zero slot is left, the ID is not added and nothing reports it.
                for (int i = 0; i < attributes.Length; i++) {
                    if (attributes[i] == 0) {
                        attributes[i] = attributeId;
                        return;
                    }
                }
            }
        }


        public static bool Contains(byte[] attributes, byte attributeId) {
            for (int i = 0; i < attributes.Length; i++) {
                if (attributes[i] == attributeId) {
                    return true;
                }
            }
            return false;
        }


        public static void Remove(byte[] attributes, byte attributeId) {
            // Keeps scanning after the first hit, so every copy of the ID is cleared.
            for (int i = 0; i < attributes.Length; i++) {
                if (attributes[i] == attributeId) {
                    attributes[i] = 0;
                }
            }
        }
    }
}
