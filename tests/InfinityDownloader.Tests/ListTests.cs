/*
 * Exercises the mod lists: one tab per Links file, moving selected mods between a category and the
 * download list, and reordering the downloads. Each form reads the Links files and Config.ini that
 * Workspace wrote, so ModA, ModB, ModC and Tool1 are the starting data. A tab's Tag holds a
 * Category with its Mods list, Grid and Page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace InfinityDownloader.Tests {
	public class ListTests {
		static List<string> Names(IEnumerable<ModBlock> mods) {
			return mods.Select(m => m.ModName).ToList();
		}

		[Fact]
		public void StartShowsATabPerLinksFileAndLoadsTheCustomFile() {
			// The custom file named in Config.ini is loaded at start. It is deleted in finally so
			// later forms start with an empty download list.
			File.WriteAllText(Path.Combine(Workspace.Dir, "custom.txt"), "ModB\n");
			MainFrm frm;
			try {
				frm = Workspace.NewForm();
			}
			finally {
				File.Delete(Path.Combine(Workspace.Dir, "custom.txt"));
			}
			var tabs = Workspace.Get<TabControl>(frm, "tabControl1").TabPages.Cast<TabPage>().ToList();
			// _Skipped.txt gets no tab. Mods shows 2 because ModB moved to the download list.
			Assert.Equal(new[] { "Mods ( 2 )", "Tools ( 1 )" }, tabs.Select(t => t.Text));
			// Tools.ico gives the Tools tab an image.
			Assert.True(tabs[1].ImageIndex >= 0);
			var category = (Category)tabs[0].Tag;
			Assert.Equal(new[] { "ModA", "ModC" }, Names(category.Mods));
			Assert.IsType<DataGridViewImageColumn>(category.Grid.Columns["Img"]);
			var reset = false;
			category.Mods.ListChanged += (s, e) => reset |= e.ListChangedType == ListChangedType.Reset;
			// Sorting through the grid sorts the bound list itself and raises a Reset.
			category.Grid.Sort(category.Grid.Columns["ModName"], ListSortDirection.Descending); // a click on the header
			Assert.True(reset);
			Assert.Equal(ListSortDirection.Descending, ((IBindingList)category.Mods).SortDirection);
			Assert.Equal("ModC", ((ModBlock)category.Grid.Rows[0].DataBoundItem).ModName);
			Assert.Equal(new[] { "ModB" }, Names(Workspace.Mods(frm)));
			Assert.Equal("InfinityDownloader v0.05", frm.Text);
			frm.Close();

			// A folder with no Config.ini is used to check the defaults. CurrentDirectory is
			// restored in finally because the other tests resolve relative paths from
			// Workspace.Dir.
			Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Workspace.Dir, "noconfig")).FullName;
			try {
				// ConfigIni's constructor is non-public, so Activator is called with nonPublic
				// true.
				Assert.Equal("./download/", ((ConfigIni)Activator.CreateInstance(typeof(ConfigIni), true)).DefaultDestinationFolder);
				// A value that is not a number falls back to 2 simultaneous downloads.
				File.WriteAllText("Config.ini", "#Simultaneous downloads=two\n");
				Assert.Equal(2, ((ConfigIni)Activator.CreateInstance(typeof(ConfigIni), true)).DefaultSimultaneousDownload);
			}
			finally {
				Environment.CurrentDirectory = Workspace.Dir;
			}
		}

		[Fact]
		public void SelectedModsMoveToTheDownloadListAndBack() {
			var frm = Workspace.NewForm();
			var category = (Category)Workspace.Get<TabControl>(frm, "tabControl1").TabPages[0].Tag;
			var toDownload = Workspace.Mods(frm);
			var dgvToDownload = Workspace.Get<DataGridView>(frm, "dgvToDownload");

			category.Grid.ClearSelection();
			// Rows 0 and 2 are ModA and ModC.
			category.Grid.Rows[0].Selected = true;
			category.Grid.Rows[2].Selected = true;
			Workspace.Click(frm, "btnToDownload_Click");
			Assert.Equal(new[] { "ModB" }, Names(category.Mods));
			Assert.Equal(new[] { "ModA", "ModC" }, Names(toDownload).OrderBy(n => n));
			Assert.Equal("Mods ( 1 )", category.Page.Text);
			Assert.Equal(" #Downloads: 2 ", Workspace.Get<GroupBox>(frm, "grpDownload").Text);

			category.Grid.ClearSelection();
			Workspace.Click(frm, "btnToDownload_Click"); // no selection: the first row
			Assert.Empty(category.Mods);

			// A mod taken from no Links file.
			toDownload.Add(new ModBlock { ModName = "Outsider", Link = "http://o/o.zip" });
			Application.DoEvents();
			// A Downloading mod is not moved back.
			toDownload.First(m => m.ModName == "ModB").State = ModBlock.Status.Downloading;
			dgvToDownload.SelectAll();
			// ModA and ModC return to their category; Outsider has no category and stays.
			Workspace.Click(frm, "btnToUp_Click");
			Assert.Equal(new[] { "ModB", "Outsider" }, Names(toDownload).OrderBy(n => n));
			Assert.Equal(new[] { "ModA", "ModC" }, Names(category.Mods).OrderBy(n => n));
			Assert.Equal("Mods ( 2 )", category.Page.Text);
			frm.Close();
		}

		[Fact]
		public void ArrowsMoveTheSelectedDownloadAndStopAtTheEnds() {
			var frm = Workspace.NewForm();
			var category = (Category)Workspace.Get<TabControl>(frm, "tabControl1").TabPages[0].Tag;
			var toDownload = Workspace.Mods(frm);
			var dgv = Workspace.Get<DataGridView>(frm, "dgvToDownload");
			category.Grid.SelectAll();
			Workspace.Click(frm, "btnToDownload_Click");
			var order = Names(toDownload);

			dgv.ClearSelection();
			dgv.Rows[0].Selected = true;
			// Moving the first row up changes nothing.
			Workspace.Click(frm, "btnIncPriority_Click");
			Assert.Equal(order, Names(toDownload));
			Workspace.Click(frm, "btnDecPriority_Click");
			Assert.Equal(new[] { order[1], order[0], order[2] }, Names(toDownload));
			// The selection follows the moved mod.
			Assert.Equal(order[0], ((ModBlock)dgv.SelectedRows.Cast<DataGridViewRow>().Single().DataBoundItem).ModName);
			// The first press moves it to the end; the second does nothing.
			Workspace.Click(frm, "btnDecPriority_Click");
			Workspace.Click(frm, "btnDecPriority_Click");
			Assert.Equal(new[] { order[1], order[2], order[0] }, Names(toDownload));
			Workspace.Click(frm, "btnIncPriority_Click");
			Assert.Equal(new[] { order[1], order[0], order[2] }, Names(toDownload));
			frm.Close();
		}
	}
}
