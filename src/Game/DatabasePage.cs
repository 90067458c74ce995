/*
 * Node in a tree of database pages, each named by a text key and optionally holding child pages,
 * an image, a tile, or ground and air grids. Constructors that take child pages set each child's
 * parent to the new page, so the tree can be walked upward as well as downward. GetCachedText
 * looks up the page's text in the current language, wraps it and keeps the result until the
 * language name changes.
 */
namespace Game {
	public class DatabasePage {
		public bool open;
		public int navigation, indexOnPage;
		public byte tile;
		public byte[,] ground, air;
		public short[,] image;
		public string key;
		public DatabasePage parent;
		public DatabasePage[] pages;
		private string cachedText;
		private string lastLanguageName;

		public DatabasePage(string key) {
			this.key = key;
		}
		public DatabasePage(string key, byte tile) {
			this.key = key;
			this.tile = tile;
		}
		public DatabasePage(string key, DatabasePage[] pages) {
			this.key = key;
			this.pages = pages;
			// The pages array and each child in it must be non-null, or this loop throws
			// NullReferenceException.
			foreach (DatabasePage child in this.pages) {
				child.parent = this;
			}
		}
		public DatabasePage(string key, DatabasePage[] pages, byte tile) {
			this.key = key;
			this.pages = pages;
			foreach (DatabasePage child in this.pages) {
				child.parent = this;
			}
			this.tile = tile;
		}
		public DatabasePage(string key, short[,] image) {
			this.key = key;
			this.image = image;
		}
		public DatabasePage(string key, short[,] image, byte tile) {
			this.key = key;
			this.image = image;
			this.tile = tile;
		}
		public DatabasePage(string key, byte[,] ground, byte[,] air) {
			this.key = key;
			this.ground = ground;
			this.air = air;
		}
		public DatabasePage(string key, DatabasePage[] pages, short[,] image) {
			this.key = key;
			this.pages = pages;
			foreach (DatabasePage child in this.pages) {
				child.parent = this;
			}
			this.image = image;
		}
		public DatabasePage(string key, DatabasePage[] pages, short[,] image, byte tile) {
			this.key = key;
			this.pages = pages;
			foreach (DatabasePage child in this.pages) {
				child.parent = this;
			}
			this.image = image;
			this.tile = tile;
		}
		public DatabasePage(string key, DatabasePage[] pages, byte[,] ground, byte[,] air) {
			this.key = key;
			this.pages = pages;
			foreach (DatabasePage child in this.pages) {
				child.parent = this;
			}
			this.ground = ground;
			this.air = air;
		}

		public string GetCachedText(int width) {
			// The text is rebuilt only when nothing is cached yet or the language changed. Width
			// is not part of this check, so a later call with a different width gets text wrapped
			// to the width used when it was built.
			if (cachedText == null || !ProgramState.languageName.Equals(lastLanguageName)) {
				lastLanguageName = ProgramState.languageName; // Not setting it causes cached text not to update in-game when the language changes
				// Splitting on <br/> wraps each line on its own and keeps the explicit breaks.
				string[] lines = ProgramState.language.GetText("database page " + key).Split("<br/>");
				string formattedText = "";
				foreach (string line in lines) {
					// Each wrapped line gets <br/> appended, including the last one, so the result
					// always ends with <br/>.
					formattedText += LanguageUtil.WrapText(line, width) + "<br/>";
				}
				// Tab markers are replaced with three spaces only after wrapping has been done.
				cachedText = formattedText.Replace("<tab/>", "   ");
			}
			return cachedText;
		}
	}
}
