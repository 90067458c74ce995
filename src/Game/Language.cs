/*
 * Holds the game's display strings: lookup tables for the names of tiles, tile info, colours,
 * centres, tile statuses and actions, plus a string-keyed table of text templates. Every getter
 * returns a fallback instead of throwing when a key is missing, so a gap shows up as placeholder
 * text rather than an exception. The constructor fills only the startup text, and every other
 * table starts empty here.
 */
using System.Collections.Generic;

namespace Game
{
    class Language
    {
        // Non-localisable stuff
        public string incomingTransmissionBlank;
        public DatabasePage[] newDatabase;
        public Dictionary<byte, string> centre = new Dictionary<byte, string>();
        public Dictionary<byte, string> tileStatus = new Dictionary<byte, string>();
        public Dictionary<byte, string> action = new Dictionary<byte, string>();
        public Dictionary<short, string> tile = new Dictionary<short, string>();
        public Dictionary<short, string> tileInfo = new Dictionary<short, string>();
        public Dictionary<short, string> colour = new Dictionary<short, string>();

        // Localisable stuff
        public Dictionary<string, string> text = new Dictionary<string, string>();

        public Language()
        {
            // Startup text
            text.Add("credits1", "Alex Example");
            text.Add("credits2", "© 2025");
            text.Add("title", "Startron");
            text.Add("comingSoon", "Coming soon!");
            text.Add("discord", "Join the Startron Discord");
        }

        public string GetText(string key)
        {
            string raw;

            // A missing key comes back as a marker, e.g. GetText("foo") gives TEXT(foo), which
            // makes the gap visible in displayed text.
            return text.TryGetValue(key, out raw) ? raw : "TEXT(" + key + ")";
        }

        public string GetText(string key, object parameter1)
        {
            string raw;

            // The arguments fill the {0}, {1} and later placeholders via string.Format. A template
            // that refers to an index beyond the arguments given throws FormatException, while
            // extra arguments are ignored. A missing key returns the TEXT(key) marker without any
            // formatting.
            return text.TryGetValue(key, out raw) ? string.Format(raw, parameter1) : "TEXT(" + key + ")";
        }

        public string GetText(string key, object parameter1, object parameter2)
        {
            string raw;

            return text.TryGetValue(key, out raw) ? string.Format(raw, parameter1, parameter2) : "TEXT(" + key + ")";
        }

        public string GetText(string key, object parameter1, object parameter2, object parameter3)
        {
            string raw;

            return text.TryGetValue(key, out raw) ? string.Format(raw, parameter1, parameter2, parameter3) : "TEXT(" + key + ")";
        }

        public string GetText(string key, object parameter1, object parameter2, object parameter3, object parameter4)
        {
            string raw;

            return text.TryGetValue(key, out raw) ? string.Format(raw, parameter1, parameter2, parameter3, parameter4) : "TEXT(" + key + ")";
        }

        public string GetText(string key, object parameter1, object parameter2, object parameter3, object parameter4, object parameter5)
        {
            string raw;

            return text.TryGetValue(key, out raw) ? string.Format(raw, parameter1, parameter2, parameter3, parameter4, parameter5) : "TEXT(" + key + ")";
        }

        public string GetText(string key, object[] parameters)
        {
            string raw;

            // The array is used as the format argument list, so its elements fill {0}, {1} and so
            // on in order.
            return text.TryGetValue(key, out raw) ? string.Format(raw, parameters) : "TEXT(" + key + ")";
        }

        public string GetTileName(short key)
        {
            string tileName;

            // Each table getter has its own fixed fallback, e.g. an unknown tile id gives Unknown,
            // an unknown centre gives Nothing and an unknown colour gives Transparent.
            return tile.TryGetValue(key, out tileName) ? tileName : "Unknown";
        }

        public string GetTileInfo(short key)
        {
            string tileInfo;

            return this.tileInfo.TryGetValue(key, out tileInfo) ? tileInfo : "No information";
        }

        public string GetCentreName(byte key)
        {
            string centreName;

            return centre.TryGetValue(key, out centreName) ? centreName : "Nothing";
        }

        public string GetColourName(short key)
        {
            string colourName;

            return colour.TryGetValue(key, out colourName) ? colourName : "Transparent";
        }

        public string GetTileStatusName(byte key)
        {
            string name;

            return tileStatus.TryGetValue(key, out name) ? name : "Unknown";
        }

        public string GetActionName(byte key)
        {
            string name;

            return action.TryGetValue(key, out name) ? name : "Unknown";
        }
    }
}
