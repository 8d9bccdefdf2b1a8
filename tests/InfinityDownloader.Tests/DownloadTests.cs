/*
 * Drives the main window's download flow end to end, against a local TestServer, a started vsftpd
 * process, or lines fed straight into the wget stderr handler. Each test builds a form from custom
 * lines of the form Name|Link[|Destination] and calls a button handler through Workspace
 * reflection. It then pumps the message loop until the mods settle, and checks the files on disk,
 * ModBlock fields and grid cells. Downloads land in the shared Workspace.Dir/download folder, so a
 * second run over the same lines finds the earlier files.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace InfinityDownloader.Tests {
	public class DownloadTests {
		/// <summary>
		/// Path where a mod lands when its destination is the configured ./download/ folder.
		/// </summary>
		static string Downloaded(string name) {
			return Path.Combine(Workspace.Dir, "download", name);
		}

		[Fact]
		public void HttpModsDownloadTwoAtATimeThenAreUpToDate() {
			using (var server = new TestServer()) {
				// H1 and H2 send 1000 bytes every 5 ms (40 and 30 chunks), so both still hold the
				// two slots from Config.ini when H3 is checked. The %20 in H2 must come back
				// decoded as "h two.zip".
				var lines = new[] { "H1|" + server.Url + "cd/h1.zip?size=40000&slow=5", "H2|" + server.Url + "cd/h%20two.zip?size=30000&slow=5", "H3|" + server.Url + "cd/h3.zip?size=20000" };
				var frm = Workspace.FormWith(lines);
				var mods = Workspace.Mods(frm);
				var btnDownload = Workspace.Get<Button>(frm, "btnDownload");
				Workspace.Click(frm, "btnDownload_Click");
				Assert.Equal(new[] { false, false, true }, mods.Select(m => m.State == ModBlock.Status.ToDownload));
				// Waiting on btnDownload.Enabled as well makes sure the whole run has finished,
				// not just the last state change.
				Workspace.PumpUntil(() => mods.All(m => m.State == ModBlock.Status.Done) && btnDownload.Enabled);
				Assert.Equal(new[] { "h1.zip", "h two.zip", "h3.zip" }, mods.Select(m => m.ServerFileName));
				Assert.Equal(30000, new FileInfo(Downloaded("h two.zip")).Length);
				// The first row's Progress cell reads 100 once its file is complete.
				Assert.Equal(100, Workspace.Get<DataGridView>(frm, "dgvToDownload").Rows[0].Cells["Progress"].Value);
				frm.Close();

				// A second form over the same lines finds the files already in ./download/ and
				// marks every mod Done with that note instead of fetching again.
				frm = Workspace.FormWith(lines);
				mods = Workspace.Mods(frm);
				Workspace.Click(frm, "btnDownload_Click");
				Workspace.PumpUntil(() => mods.All(m => m.State == ModBlock.Status.Done));
				Assert.All(mods, m => Assert.Equal("Already up to date", m.Notes));
				frm.Close();
			}
			// Log.txt may still be open in the program, so it is read with FileShare.ReadWrite.
			using (var log = new StreamReader(new FileStream(Path.Combine(Workspace.Dir, "Log.txt"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))) {
				Assert.Contains("START OF DOWNLOAD", log.ReadToEnd());
			}
		}

		[Fact]
		public void FtpModDownloadsIntoTheDestination() {
			var root = Path.Combine(Workspace.Dir, "ftproot");
			Directory.CreateDirectory(root);
			// The config's secure_chroot_dir must exist before vsftpd starts.
			Directory.CreateDirectory("/var/run/vsftpd/empty");
			File.WriteAllBytes(Path.Combine(root, "f.zip"), new byte[7000]);
			int port = TestServer.FreePort();
			var conf = Path.Combine(Workspace.Dir, "vsftpd.conf");
			// Anonymous, read-only server on loopback serving root. background=NO keeps it in the
			// started process, so Kill stops it.
			File.WriteAllText(conf, "listen=YES\nlisten_address=127.0.0.1\nlisten_port=" + port + "\nanonymous_enable=YES\nlocal_enable=NO\nwrite_enable=NO\nno_anon_password=YES\nanon_root=" + root + "\nbackground=NO\nseccomp_sandbox=NO\nsecure_chroot_dir=/var/run/vsftpd/empty\n");
			using (var ftpd = Process.Start(new ProcessStartInfo("vsftpd", conf) { UseShellExecute = false })) {
				try {
					// Polls for up to 10 seconds until a TCP connect succeeds, meaning vsftpd is
					// listening.
					Workspace.PumpUntil(() => { try { new TcpClient("127.0.0.1", port).Close(); return true; } catch (SocketException) { return false; } }, 10);
					// The third field gives an explicit destination, the absolute download folder
					// with a trailing slash.
					var frm = Workspace.FormWith("F|ftp://127.0.0.1:" + port + "/f.zip|" + Path.Combine(Workspace.Dir, "download") + "/");
					var btnDownload = Workspace.Get<Button>(frm, "btnDownload");
					Workspace.Click(frm, "btnDownload_Click");
					Assert.False(btnDownload.Enabled); // one mod, two slots: the idle slot gives nothing back
					Workspace.PumpUntil(() => Workspace.Mods(frm)[0].State == ModBlock.Status.Done && btnDownload.Enabled);
					Assert.Equal(7000, new FileInfo(Downloaded("f.zip")).Length);
					// The server check stores the FTP file's size of 7000 bytes on the mod.
					Assert.Equal(7000, Workspace.Mods(frm)[0]._serverFileSize);
					Assert.False(File.Exists(Path.Combine(Workspace.Dir, "Misc", "wget", "f.zip"))); // no "Ftp failed" and wget
					frm.Close();
				}
				finally {
					// Killed in finally so a failing assertion doesn't leave vsftpd holding the
					// port.
					ftpd.Kill();
				}
			}
		}

		[Fact]
		public void FailedServerChecksAreDownloadedByWget() {
			using (var server = new TestServer()) {
				var frm = Workspace.FormWith("W404|" + server.Url + "404/w404.zip", "WUa|" + server.Url + "ua/wua.zip", "WPlain|" + server.Url + "plain/wplain.zip",
					"WNoScheme|" + server.Url.Substring(7) + "cd/wnoscheme.zip", "WNoDir|" + server.Url + "cd/wnodir.zip|./nodir/");
				var mods = Workspace.Mods(frm);
				Workspace.Click(frm, "btnDownload_Click");
				// Only W404 ends in Error; the other four reach Done through wget.
				Workspace.PumpUntil(() => mods.Skip(1).All(m => m.State == ModBlock.Status.Done) && mods[0].State == ModBlock.Status.Error && Workspace.Get<Button>(frm, "btnDownload").Enabled);
				// wget saves into Misc/wget, not the mod's destination.
				Assert.True(File.Exists(Path.Combine(Workspace.Dir, "Misc", "wget", "wnodir.zip")));
				Assert.Equal(5000, new FileInfo(Path.Combine(Workspace.Dir, "Misc", "wget", "wua.zip")).Length);
				// The size wget reports, the server's default of 5000, is copied back onto the
				// mod.
				Assert.Equal(5000, mods[1]._serverFileSize);
				Assert.True(File.Exists(Path.Combine(Workspace.Dir, "Misc", "wget", "wplain.zip")));
				Assert.Contains("404", mods[0].Notes);
				frm.Close();
			}
		}

		[Fact]
		public void CancelSelectedStartsTheNextAndCancelAllStopsAll() {
			using (var server = new TestServer()) {
				// 300 chunks at 50 ms each take about 15 s, so C1 to C3 stay Downloading long
				// enough to be cancelled.
				var slow = server.Url + "cd/{0}.zip?size=300000&slow=50";
				var frm = Workspace.FormWith("C1|" + string.Format(slow, "c1"), "C2|" + string.Format(slow, "c2"), "C3|" + string.Format(slow, "c3"), "C4|" + server.Url + "cd/c4.zip");
				var mods = Workspace.Mods(frm);
				var dgv = Workspace.Get<DataGridView>(frm, "dgvToDownload");
				Workspace.Click(frm, "btnDownload_Click");
				// With two slots, C1 and C2 start while C3 waits.
				Workspace.PumpUntil(() => mods[0].State == ModBlock.Status.Downloading && mods[1].State == ModBlock.Status.Downloading);
				dgv.ClearSelection();
				dgv.Rows[0].Selected = true;
				Workspace.Click(frm, "btnCancelSelectedDownload_Click");
				// Cancelling C1 frees a slot that C3 then takes.
				Workspace.PumpUntil(() => mods[0].State == ModBlock.Status.Cancelled && mods[2].State == ModBlock.Status.Downloading);
				Workspace.Click(frm, "btnCancelAll_Click");
				Workspace.PumpUntil(() => mods[1].State == ModBlock.Status.Cancelled && mods[2].State == ModBlock.Status.Cancelled && Workspace.Get<Button>(frm, "btnDownload").Enabled);
				Assert.Equal(ModBlock.Status.ToDownload, mods[3].State);
				frm.Close();
			}
		}

		/// <summary>
		/// Each Content-Disposition is sent unchanged. filename* is percent-decoded after the
		/// charset prefix, and a bare filename is percent-decoded too. With no filename, the last
		/// URL segment is used.
		/// </summary>
		[Theory]
		[InlineData("attachment; filename=\"quoted name.zip\"", "quoted name.zip")]
		[InlineData("attachment; filename*=UTF-8''utf%20name.zip", "utf name.zip")]
		[InlineData("attachment; filename=bare%27s.zip", "bare's.zip")]
		[InlineData("attachment", "fromurl.zip")]
		[InlineData(null, "fromurl.zip")]
		public void ServerCheckNamesTheFile(string contentDisposition, string expected) {
			using (var server = new TestServer()) {
				var mod = new ModBlock { Link = server.Raw(contentDisposition, "fromurl.zip") };
				new Downloader { Mod = mod }.GetServerData();
				Assert.Equal(expected, mod.ServerFileName);
				Assert.Equal(ModBlock.Status.ToDownload, mod.State);
				Assert.Equal(5000, mod._serverFileSize);
			}
		}

		[Fact]
		public void AFileNameLeavingTheDestinationIsRefusedAndTheNextStarts() {
			using (var server = new TestServer()) {
				// E's header names a file one folder above its destination.
				var frm = Workspace.FormWith("E|" + server.Raw("attachment; filename=\"../evil.zip\"", "e.zip"), "N|" + server.Url + "cd/next.zip");
				var mods = Workspace.Mods(frm);
				// With one slot N must wait for E, so N reaching Done shows that the refusal moved
				// the queue on.
				Workspace.Get<NumericUpDown>(frm, "numMaxParalleleDownload").Value = 1;
				Workspace.Click(frm, "btnDownload_Click");
				Workspace.PumpUntil(() => mods[1].State == ModBlock.Status.Done);
				Assert.Equal(ModBlock.Status.Error, mods[0].State);
				Assert.StartsWith("Invalid file name", mods[0].Notes);
				// Nothing was written to Workspace.Dir, the parent of ./download/.
				Assert.False(File.Exists(Path.Combine(Workspace.Dir, "evil.zip")));
				frm.Close();
			}
		}

		[Fact]
		public void WgetMessagesDriveTheRow() {
			// No download is started; the test only feeds lines to the handler.
			var frm = Workspace.FormWith("Wm|http://127.0.0.1:9/wm.zip");
			var mod = Workspace.Mods(frm)[0];
			mod.Row = Workspace.Get<DataGridView>(frm, "dgvToDownload").Rows[0]; // as the server check leaves it
			// The private static stderr handler is invoked directly. It finds the mod through
			// ObjectRepository._Attachs, keyed by the process.
			var handler = typeof(WGet).GetMethod("proc_ErrorDataReceived", BindingFlags.NonPublic | BindingFlags.Static);
			var proc = new Process();
			ObjectRepository._Attachs.Add(proc, mod);
			Action<string> say = line => {
				// DataReceivedEventArgs has only a non-public constructor taking the line, so it
				// is built by reflection.
				var args = (DataReceivedEventArgs)Activator.CreateInstance(typeof(DataReceivedEventArgs), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { line }, null);
				handler.Invoke(null, new object[] { proc, args });
			};
			say("Connecting to 127.0.0.1:9... connected.");
			Assert.Equal(ModBlock.Status.Connection, mod.State);
			say("Length: unspecified [application/zip]");
			// An unspecified length sets the size to 0.
			Assert.Equal(0, mod._serverFileSize);
			say("--2026-12-11 10:00:00--  http://127.0.0.1:9/w%20m.zip");
			// 3221225472 exceeds int range, so the size must be kept as a 64-bit value.
			say("Length: 3221225472 (3.0G) [application/zip]");
			Assert.Equal(3221225472, mod._serverFileSize);
			// The percentage column of a progress line sets State and Progress.
			say("     0K .......... .......... .......... 50%  1.2M 0s");
			Assert.Equal(ModBlock.Status.Downloading, mod.State);
			Assert.Equal(50, mod.Progress);
			// A "saved [n/n]" line marks the mod Done.
			say("2026-12-11 10:00:00 (1.2 MB/s) - './Misc/wget/w%20m.zip' saved [3221225472/3221225472]");
			Assert.Equal(ModBlock.Status.Done, mod.State);
			// Removed so the static map holds no stale process for later tests.
			ObjectRepository._Attachs.Remove(proc);
			frm.Close();
		}
	}
}
