/*
 * Checks the form's search, the reading and writing of custom download lists, and the parsing of
 * BigWorld-style Mod.ini sections. Private form methods such as FindIn, SaveCustomizationFile and
 * OpenToDownloadFile are reached through Workspace.Call. The Links files and Config.ini written by
 * Workspace supply the links and default destination that the assertions expect.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace InfinityDownloader.Tests {
	public class FileTests {
		[Fact]
		public void SearchScrollsToEachMatchRoundAndRound() {
			// 40 rows: row 15 matches by name and row 28 by link, each in a different case from
			// the search "needle".
			var lines = Enumerable.Range(0, 40).Select(i => (i == 15 ? "NeedleMod" : "M" + i) + "|http://h/" + (i == 28 ? "NEEDLE" : "m" + i) + ".zip").ToArray();
			var frm = Workspace.FormWith(lines);
			var dgv = Workspace.Get<DataGridView>(frm, "dgvToDownload");
			// Searching an empty grid must not throw.
			var empty = Workspace.FormWith();
			Workspace.Call(empty, "FindIn", Workspace.Get<DataGridView>(empty, "dgvToDownload"), "needle");
			empty.Close();
			// A null search leaves the current cell on row 0.
			Workspace.Call(frm, "FindIn", dgv, null);
			Assert.Equal(0, dgv.CurrentCell.RowIndex);
			// Each search goes from the current row to the next match, wrapping from 28 back to
			// 15, and scrolls that row to the top.
			foreach (int expected in new[] { 15, 28, 15 }) {
				Workspace.Call(frm, "FindIn", dgv, "needle");
				Assert.Equal(expected, dgv.FirstDisplayedScrollingRowIndex);
				Assert.Equal(expected, dgv.CurrentCell.RowIndex);
			}
			frm.Close();
		}

		[Fact]
		public void CustomFileFillsTheDownloadListAndSavesBack() {
			// Blank lines and lines starting with "/" are skipped. A bare name takes its link from
			// the Links files, and a given link overrides it. A third field sets the destination
			// and later lines inherit it. NoLink, found nowhere, is dropped.
			var frm = Workspace.FormWith("// comment", "ModA", "", "ModB|http://new/b.zip", "Fresh|http://f/f.zip|./download/sub/", "NoLink", "/ comment", "Tool1");
			var mods = Workspace.Mods(frm);
			Assert.Equal(new[] { "ModA", "ModB", "Fresh", "Tool1" }, mods.Select(m => m.ModName));
			Assert.Equal(new[] { "http://a/a.zip", "http://new/b.zip", "http://f/f.zip", "http://t/1.zip" }, mods.Select(m => m.Link));
			Assert.Equal(new[] { "./download/", "./download/", "./download/sub/", "./download/sub/" }, mods.Select(m => m.DestinationFolder));
			// ModA and ModB leave the Mods tab; ModC stays.
			Assert.Equal(new[] { "ModC" }, ((Category)Workspace.Get<TabControl>(frm, "tabControl1").TabPages[0].Tag).Mods.Select(m => m.ModName));
			Assert.Equal(" #Downloads: 4 ", Workspace.Get<GroupBox>(frm, "grpDownload").Text);

			// Saved and reopened in a fresh form, the list returns with the same names, links and
			// folders.
			Workspace.Call(frm, "SaveCustomizationFile", "saved.txt");
			frm.Close();
			var again = Workspace.NewForm();
			Workspace.Call(again, "OpenToDownloadFile", "saved.txt");
			Assert.Equal(mods.Select(m => m.ModName + m.Link + m.DestinationFolder), Workspace.Mods(again).Select(m => m.ModName + m.Link + m.DestinationFolder));
			again.Close();
		}

		[Fact]
		public void BigWorldModIniIsRead() {
			// Only the "Setup-" sections yield a name from the header. [Other] keeps its whole
			// header and has no download.
			File.WriteAllText("Mod.ini", "[Setup-Ascension.exe]\nName=Ascension\nDown=http://d/asc.zip\n\n[Setup-Hand.exe]\nName=Hand\nDown=Manual\n\n[Other]\nName=Not a mod\n");
			var reader = new ModReaderEngine();
			reader.Read("Mod.ini");
			Assert.Equal(new[] { "Ascension", "Hand", "[Other]" }, reader.Mods.Select(m => m.exe));
			Assert.Equal(new[] { "http://d/asc.zip", "Manual", null }, reader.Mods.Select(m => m.download));
			Assert.Equal("Ascension", reader.Mods[0].name);
		}

		[Fact]
		public void ModIniSectionParsing() {
			var mod = new ModStruct();
			// Tra maps a language index to a code, and each code-Ext line gives that language's
			// description.
			foreach (var l in new[] { "[Setup-bg1npc.tp2]", "Name=BG1 NPC", "Down=http://d/npc.zip", "Tra=0:EN,1:FR", "en-Ext=English", "fr-Ext=Francais" }) {
				mod.lines.Add(l);
			}
			mod.Parse();
			// exe is cut from the header between "Setup-" and the extension.
			Assert.Equal("bg1npc", mod.exe);
			Assert.Equal("BG1 NPC", mod.name);
			Assert.Equal("http://d/npc.zip", mod.download);
			Assert.Equal("0", mod.tras["en"].langIndex);
			Assert.Equal("1", mod.tras["fr"].langIndex);
			Assert.Equal("Francais", mod.tras["fr"].desc);
		}
	}
}
