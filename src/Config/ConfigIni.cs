/*
 * Loads settings once from ./Config.ini when Inst is initialised. Keys are matched by lowercase
 * prefix, and a missing key or missing file leaves the default value in place.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace InfinityDownloader {
	class ConfigIni {
		private const string MOD_LINK_FILE = "./DownloadLinks.txt";
		private const string DEFAULT_DESTINATION_FOLDER = "./download/";

		public string DefaultDestinationFolder = DEFAULT_DESTINATION_FOLDER;
		public string DefaultCustomFile;

		public int DefaultSimultaneousDownload = 2;

		private ConfigIni() {
			if (!File.Exists("./Config.ini")) return;
			using (StreamReader sr = new StreamReader("./Config.ini")) {
				string line = sr.ReadLine();
				while (line != null) {
					if (string.IsNullOrEmpty(line)) {
						line = sr.ReadLine();
						continue;
					}

					string lowerLine = line.ToLower().Trim();

					if (lowerLine.StartsWith("default destination folder=")) {
						// Only the text between the first and second '=' is kept: "Default
						// Destination Folder=D:/mods" yields "D:/mods". The key needs no space
						// before '='.
						string[] parts = line.Split('=');
						DefaultDestinationFolder = parts.Length > 1 ? parts[1].Trim() : DEFAULT_DESTINATION_FOLDER;
					}
					else if (lowerLine.StartsWith("default custom file=")) {
						string[] parts = line.Split('=');
						DefaultCustomFile = parts.Length > 1 ? parts[1].Trim() : string.Empty;
					}
					else if (lowerLine.StartsWith("#simultaneous downloads=")) {
						string[] parts = line.Split('=');
						int count;
						// An unparseable or missing count leaves the default of 2.
						if (parts.Length > 1 && int.TryParse(parts[1].Trim(), out count)) {
							DefaultSimultaneousDownload = count;
						}
					}
					
					line = sr.ReadLine();
				}

				sr.Close();
			}
		}

		public static ConfigIni Inst = new ConfigIni();
	}
}
