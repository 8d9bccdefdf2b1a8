/*
 * Gives each test run a private temp folder laid out like the program's folder, and reaches the
 * form's private fields and handlers by reflection. The static constructor builds that folder
 * once. NewForm and FormWith reset the current directory to it and pump the message loop so the
 * form has finished loading. PumpUntil lets background downloads post their UI updates while a
 * test waits. Parallel test runs are turned off because all tests share this folder, the current
 * directory and static state.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using InfinityDownloader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InfinityDownloader.Tests {
	// The folder the program runs in: Config.ini and Links/, as at start.
	static class Workspace {
		/// <summary>
		/// A new GUID per run keeps runs apart.
		/// </summary>
		public static readonly string Dir = Path.Combine(Path.GetTempPath(), "idl-tests-" + Guid.NewGuid().ToString("N"));

		static Workspace() {
			Directory.CreateDirectory(Path.Combine(Dir, "Links"));
			Directory.CreateDirectory(Path.Combine(Dir, "download"));
			// The slot assertions in DownloadTests rely on two simultaneous downloads.
			File.WriteAllText(Path.Combine(Dir, "Config.ini"), "Default Destination Folder=./download/\nDefault Custom File=custom.txt\n#Simultaneous downloads=2\n");
			File.WriteAllText(Path.Combine(Dir, "Links", "Mods.txt"), "// ModName|Link|Description\nModA|http://a/a.zip|First\n\nModB|http://b/b.zip|Second\n/ comment\nModC|http://c/c.zip|Third\n");
			File.WriteAllText(Path.Combine(Dir, "Links", "Tools.txt"), "Tool1|http://t/1.zip|x\n");
			// The leading underscore makes this file skipped, as ListTests checks.
			File.WriteAllText(Path.Combine(Dir, "Links", "_Skipped.txt"), "Hidden|http://h/h.zip|x\n");
			using (var bmp = new System.Drawing.Bitmap(16, 16))
			using (var ico = System.Drawing.Icon.FromHandle(bmp.GetHicon()))
			using (var fs = File.Create(Path.Combine(Dir, "Links", "Tools.ico"))) {
				ico.Save(fs);
			}
			Directory.CreateDirectory(Path.Combine(Dir, "Misc", "wget"));
			// wget.exe is copied from the test output folder.
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Misc", "wget", "wget.exe"), Path.Combine(Dir, "Misc", "wget", "wget.exe"));
			Environment.CurrentDirectory = Dir;
		}

		public static MainFrm NewForm() {
			Environment.CurrentDirectory = Dir;
			var frm = new MainFrm();
			frm.Show();
			Application.DoEvents();
			return frm;
		}

		// A window with the download list of a custom downloads file holding these lines.
		public static MainFrm FormWith(params string[] customLines) {
			var frm = NewForm();
			// Always rewrites the same list.txt; forms opened earlier have already read it.
			File.WriteAllLines(Path.Combine(Dir, "list.txt"), customLines);
			Call(frm, "OpenToDownloadFile", "list.txt");
			Application.DoEvents();
			return frm;
		}

		public static void PumpUntil(Func<bool> done, int seconds = 30) {
			var end = DateTime.Now.AddSeconds(seconds);
			// The 20 ms sleep between pumps keeps the loop from spinning while worker threads run.
			while (!done() && DateTime.Now < end) {
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			Application.DoEvents();
			// A final check after the deadline turns a timeout into a test failure.
			Assert.True(done(), "timed out");
		}

		public static SortableBindingList<ModBlock> Mods(MainFrm frm) {
			return Get<SortableBindingList<ModBlock>>(frm, "_toDownload");
		}

		public static T Get<T>(object o, string name) {
			// Reads private instance fields only; the name must match exactly.
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		public static object Call(object o, string name, params object[] args) {
			return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
		}

		public static void Click(object o, string handler) {
			// Handlers get a null sender and empty args, then the loop is pumped once so the UI
			// catches up.
			Call(o, handler, null, EventArgs.Empty);
			Application.DoEvents();
		}
	}
}
