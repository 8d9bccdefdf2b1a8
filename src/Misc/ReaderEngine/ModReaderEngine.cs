/*
 * Reads a text file into ModStruct records. Each record starts at a line beginning with '[' and
 * runs to the next blank line or the end of the file, and is then parsed.
 */
using System.Collections.Generic;
using System.IO;

namespace InfinityDownloader {
	internal class ModReaderEngine {
		public IList<ModStruct> Mods;

		public void Read(string fileName) {
			List<ModStruct> tableContent = new List<ModStruct>();
			StreamReader reader = new StreamReader(fileName);
			
			string line = reader.ReadLine();
			while (line != null) {
				line = line.Trim();

				if (string.IsNullOrEmpty(line)) {
					line = reader.ReadLine();
					continue;
				}

				// Non-blank lines that are outside a block and don't start with '[' are skipped.
				if (line[0] == '[') {
					ModStruct mod = new ModStruct();
					tableContent.Add(mod);

					while (line != null) {
						if (string.IsNullOrEmpty(line.Trim())) {
							break;
						}

						mod.lines.Add(line.Trim());

						line = reader.ReadLine();
					}

					mod.Parse();
				}
				
				// This read consumes the blank line that ended a block. At the end of the file
				// ReadLine returns null, so the loop stops.
				line = reader.ReadLine();
			}

			Mods = tableContent;
		}
	}
}
