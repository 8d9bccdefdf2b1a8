/*
 * Runs the bundled wget for one mod and turns its console output into progress updates. Start
 * registers the process against Mod in ObjectRepository._Attachs so the static handlers can find
 * the mod, waits for exit, then removes the entry. wget reports on standard error, so
 * proc_ErrorDataReceived parses it and pushes each change through MainForm.WgetFeedback.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace InfinityDownloader {
	public class WGet {
		public ModBlock Mod; // parent block...

		public void Start(string url, string target) {
			ProcessStartInfo myProcessStartInfo = new ProcessStartInfo();
			myProcessStartInfo.CreateNoWindow = true;
			myProcessStartInfo.UseShellExecute = false;
			myProcessStartInfo.RedirectStandardOutput = true;
			myProcessStartInfo.RedirectStandardError = true;
			myProcessStartInfo.FileName = "./Misc/wget/wget.exe";
			myProcessStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
			myProcessStartInfo.Arguments = " -O " + QuoteArgument("./Misc/wget/" + target) + " " + QuoteArgument(url);

			try {
				using (Process myProcess = new Process()) {
					ObjectRepository._Attachs.Add(myProcess, Mod);

					myProcess.StartInfo = myProcessStartInfo;
					myProcess.EnableRaisingEvents = true;
					myProcess.OutputDataReceived += new DataReceivedEventHandler(proc_OutputDataReceived);
					myProcess.ErrorDataReceived += new DataReceivedEventHandler(proc_ErrorDataReceived);
					myProcess.Exited += new EventHandler(proc_Exited);

					myProcess.Start();
					myProcess.BeginOutputReadLine();
					myProcess.BeginErrorReadLine();
					// Blocks the caller until wget ends; the mapping stays registered meanwhile
					// because the handlers look the mod up through it.
					myProcess.WaitForExit();

					ObjectRepository._Attachs.Remove(myProcess);
				}
			}
			catch (Exception ex) {
			}
		}

		private static string QuoteArgument(string value) {
			if (value == null) {
				value = string.Empty;
			}

			// Embedded quotes become %22 and trailing backslashes are dropped so none can escape
			// the closing quote on the Windows command line; null becomes "".
			return "\"" + value.Replace("\"", "%22").TrimEnd('\\') + "\"";
		}

		static void proc_Exited(object sender, EventArgs e) {
		}

		private static void proc_ErrorDataReceived(object sender, DataReceivedEventArgs e) {
			Console.WriteLine("Error: {0}", e.Data);

			if (string.IsNullOrEmpty(e.Data)) {
				return;
			}

			ModBlock mod = ObjectRepository._Attachs[sender as Process];
			int p = e.Data.IndexOf('%');
			// Takes up to five characters before '%', e.g. ".. 45" trims to " 45", which
			// int.TryParse reads as 45.
			string d = p > 0 ? e.Data.Substring(Math.Max(p - 5, 0), Math.Min(p, 5)).Trim().Trim('.') : string.Empty;
			int x;
			if (int.TryParse(d, out x)) {
				mod.Progress = x;
				mod.State = ModBlock.Status.Downloading;
				ObjectRepository.MainForm.WgetFeedback(mod);
			} //if

			else if (mod._serverFileSize == 0 && e.Data.Contains("Connecting")) {
				mod.State = ModBlock.Status.Connection;
				mod.Notes = e.Data;
				ObjectRepository.MainForm.WgetFeedback(mod);
			} //if

			else if (mod._serverFileSize == 0 && e.Data.Contains("Length")) {
				int cutFrom = e.Data.IndexOf(':')+1;
				// From "Length: 1234567 (1.2M)" this cuts " 1234567" between ':' and the space
				// before '(', then keeps its digits.
				int cutTo = e.Data.IndexOf('(')-1;

				if (cutTo <= cutFrom) {
					return;
				}

				string val = e.Data.Substring(cutFrom, cutTo - cutFrom);
				string digits = string.Empty;
				foreach (char c in val) {
					if (char.IsDigit(c)) { 
						digits += c;
					}
				}

				mod._serverFileSize = Convert.ToInt64(digits);
				mod.Notes = e.Data;
				ObjectRepository.MainForm.WgetFeedback(mod);
			} //if

			else if (e.Data.Contains("saved [")) {
				mod.Notes = e.Data;

				// Only the form with a space before "saved [" marks the mod Done.
				if (mod.Notes.Contains(" saved [")) {
					mod.State = ModBlock.Status.Done;
				}

				ObjectRepository.MainForm.WgetFeedback(mod);
			}//if

			else if (e.Data.Contains("Resolving ") || e.Data.Contains("awaiting ")) {
				mod.Notes = e.Data;
				Console.WriteLine(mod.Notes);
				ObjectRepository.MainForm.WgetFeedback(mod);
			}//if
		} //proc_ErrorDataReceived

		private static void proc_OutputDataReceived(object sender, DataReceivedEventArgs e) {
		} //proc_OutputDataReceived		
	} //WGet
}
