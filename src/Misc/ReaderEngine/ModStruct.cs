/*
 * Parses one block's trimmed lines into an executable name, a download link, a display name and
 * translation entries keyed by a two-letter language code.
 */
using System.Collections.Generic;

namespace InfinityDownloader {
	internal class ModStruct {
		public IList<string> lines = new List<string>();

		public string exe;
		public string download;
		public IDictionary<string, Translation> tras = new Dictionary<string, Translation>();
		public string name;

		/// <summary>
		/// Creates the entry for a code on first use, so later lines with the same code update the
		/// same entry.
		/// </summary>
		public Translation Force(string langCode) {
			if (!tras.ContainsKey(langCode)) {
				tras.Add(langCode, new Translation{ langCode = langCode });
			}

			return tras[langCode];
		}

		public void Parse() {
			exe = lines[0].Trim();
			bool isSetup = lines[0].ToUpper().StartsWith("[SETUP-");
			if (isSetup) {
				// Example: '[setup-abc.tp2]' becomes 'abc.tp2]' after Substring(7), then 'abc'
				// before the first dot. Other headers keep the whole line, brackets included.
				exe = exe.Substring(7).Split('.')[0];
			}

			foreach (string l in lines) {
				if (l.ToUpper().StartsWith("NAME=")) {
					name = l.Substring(5);
				}
				// Keys are matched without regard to case. The values keep their original case.
				if (l.ToUpper().StartsWith("DOWN=")) {
					download = l.Substring(5);
				}
				else if (l.ToUpper().Contains("-EXT=")) {
					// Example: 'fr-ext=Text' uses its first two characters as the code 'fr', and
					// the text from index 7 becomes the description.
					Force(l.Substring(0, 2).ToLower()).desc = l.Substring(7);
				}
				else if (l.ToUpper().StartsWith("TRA=")) {
					string[] items = l.Substring(4).Split(',');
					
					foreach (string s in items) {
						if (s.Length > 3) {
							// Example: the item '1-en' gives index '1' for code 'en'. Items of
							// three characters or fewer are ignored.
							Force(s.Substring(2, 2).ToLower()).langIndex = s[0].ToString();
						}
					}
				}
			}
		}

		public string ToStr() {
			string s = "\n" + exe + " - " + download;
			
			foreach (KeyValuePair<string, Translation> v in tras) {
				s += "\n\t" + v.Value.langCode + " - " + v.Value.langIndex;
				s += "\n\t" + v.Value.desc;
			}
			
			return s;
		}

		public class Translation {
			public string langCode;
			public string langIndex;
			public string desc;
		}
	}
}
