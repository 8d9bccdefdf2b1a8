using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace InfinityDownloader
{
	public partial class MainFrm : Form
	{
		#region variables
		private const string                 VERSION = "InfinityDownloader v0.05";
		private string                       _actualCustomDownloadFile;
		private string                       _lastTextToFind;
		private string                       _destination = ConfigIni.Inst.DefaultDestinationFolder;
		private IDictionary<string, Category> _categories = new Dictionary<string, Category>();
		private SortableBindingList<ModBlock> _toDownload = new SortableBindingList<ModBlock>();
		private bool _cancelAll;
		private IList<BackgroundDownloader>   _workers    = new List<BackgroundDownloader>();
		private DataGridViewCellStyle        _alternatingRowsStyle = new DataGridViewCellStyle { BackColor = Color.Cornsilk };
		private bool                         _working;
		#endregion

		public MainFrm()
		{
			InitializeComponent();
			Text = VERSION;
			ObjectRepository.MainForm  = this;
			// This must be hooked before any AssignDataSource call on this grid, so that columns
			// get their property names.
			dgvToDownload.ColumnAdded += dgvMods_ColumnAdded;
			numMaxParalleleDownload.Value = ConfigIni.Inst.DefaultSimultaneousDownload;
			LoadLinkRepository("./Links/");
			LoadIcons("./Links/");
			ModBlock.Images = imageList1;
			// DownloadTest.txt, when present, takes precedence over the configured default file.
			if (File.Exists("DownloadTest.txt"))
			{
				OpenToDownloadFile("DownloadTest.txt");
				return;
			}
			if (File.Exists(ConfigIni.Inst.DefaultCustomFile))
			{
				OpenToDownloadFile(ConfigIni.Inst.DefaultCustomFile);
			}
		}

		private void OpenToDownloadFile(string fileName)
		{
			_actualCustomDownloadFile = fileName;
			_destination              = ConfigIni.Inst.DefaultDestinationFolder;
			// The grid stays unbound while the list is filled. AssignDataSource rebinds it at the
			// end.
			dgvToDownload.DataSource = null;
			using (var sr = new StreamReader(fileName))
			{
				var line = sr.ReadLine();
				while (line != null)
				{
					var s = line.Trim();
					// Blank lines and lines starting with '/' are comments.
					if (String.IsNullOrEmpty(s) || s[0] == '/')
					{
						line = sr.ReadLine();
					}
					else
					{
						// Padding with "|||" guarantees at least four tokens, so tokens[1] to
						// tokens[3] exist even for a bare name: "MOD" becomes "MOD|||", which
						// splits into "MOD", "", "", "".
						var tokens = (s + "|||").Split('|');
						var mod    = GetModOrNull(tokens[0].ToUpper());
						if (mod != null)
						{
							// A mod that is already in a category grid is moved, not copied, so it
							// is listed in only one grid. The name match ignores case.
							mod.Category.Mods.Remove(mod);
						}
						else
						{
							// An unknown mod with no link cannot be downloaded, so the line is
							// dropped.
							if (String.IsNullOrEmpty(tokens[1].Trim()))
							{
								line = sr.ReadLine();
								continue;
							}
							mod = new ModBlock { ModName = tokens[0], Link = tokens[1], Description = tokens[3] };
						}
						if (!String.IsNullOrEmpty(tokens[1].Trim())) mod.Link = tokens[1].Trim();
						// A destination given on one line also applies to every later line until
						// another line sets one. It is reset to the configured default each time a
						// file is opened.
						if (!String.IsNullOrEmpty(tokens[2].Trim())) _destination = tokens[2].Trim();
						mod.DestinationFolder = _destination;
						_toDownload.Add(mod);
						line = sr.ReadLine();
					}
				}
				sr.Close();
			}
			AssignDataSource(dgvToDownload, _toDownload);
			RefreshGrpText();
		}

		private void LoadLinkRepository(string repositoryFolder)
		{
			_toDownload.Clear();
			for (int i = tabControl1.TabPages.Count - 1; i >= 0; i--)
			{
				tabControl1.TabPages.RemoveAt(i);
			}
			_categories = new Dictionary<string, Category>();
			var directoryInfo = new DirectoryInfo(repositoryFolder);
			foreach (var fileInfo in directoryInfo.GetFiles("*.txt").OrderBy(x => x.Name))
			{
				// Files starting with '_' are skipped.
				if (fileInfo.Name.StartsWith("_")) continue;
				// The category key is the file name without extension. LoadIcons matches .ico
				// files by this same name, and tabs follow file-name order.
				var catName  = Path.GetFileNameWithoutExtension(fileInfo.Name);
				var category = new Category { FileName = catName };
				_categories.Add(catName, category);
				using (var sr = new StreamReader(fileInfo.FullName))
				{
					var line = sr.ReadLine();
					while (line != null)
					{
						var s = line.Trim();
						if (String.IsNullOrEmpty(s) || s[0] == '/')
						{
							line = sr.ReadLine();
						}
						else
						{
							// Padding ensures tokens[2] exists when a line has no description.
							var tokens = (s + "||||").Split('|');
							category.Mods.Add(new ModBlock { ModName = tokens[0], Link = tokens[1], Description = tokens[2], DestinationFolder = _destination, Category = category });
							line = sr.ReadLine();
						}
					}
					sr.Close();
				}
				category.Page = new TabPage { Text = catName, Tag = category };
				tabControl1.TabPages.Add(category.Page);
				category.Page.Controls.Add(category.Grid);
				category.Grid.AllowUserToAddRows                = false;
				category.Grid.AllowUserToDeleteRows             = false;
				category.Grid.AllowUserToOrderColumns           = true;
				category.Grid.AllowUserToResizeRows             = false;
				category.Grid.AlternatingRowsDefaultCellStyle   = _alternatingRowsStyle;
				category.Grid.ColumnHeadersHeightSizeMode       = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
				category.Grid.Dock                              = DockStyle.Fill;
				category.Grid.EditMode                          = DataGridViewEditMode.EditProgrammatically;
				category.Grid.Location                          = new Point(3, 3);
				category.Grid.RowHeadersWidth                   = 24;
				category.Grid.RowTemplate.Height                = 18;
				category.Grid.SelectionMode                     = DataGridViewSelectionMode.FullRowSelect;
				category.Grid.CellDoubleClick                  += dgvTemplate_CellDoubleClick;
				category.Grid.ColumnAdded                      += dgvMods_ColumnAdded;
				category.Grid.Size                              = new Size(1007, 229);
				AssignDataSource(category.Grid, category.Mods);
				// This lookup by "ModName" works only because dgvMods_ColumnAdded, hooked just
				// above, renames each generated column to its DataPropertyName. AssignDataSource
				// relies on the same renaming.
				category.Grid.Columns["ModName"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			}
		}

		private void LoadIcons(string repositoryFolder)
		{
			imageList2.Images.Clear();
			var directoryInfo = new DirectoryInfo(repositoryFolder);
			foreach (var fileInfo in directoryInfo.GetFiles("*.ico"))
			{
				var file = new Icon(fileInfo.FullName);
				imageList2.Images.Add(file);
				var catName = Path.GetFileNameWithoutExtension(fileInfo.Name);
				if (_categories.ContainsKey(catName))
				{
					// The icon just added is the last one in the list. Icons that match no
					// category still take a slot, so indexes are not category positions.
					_categories[catName].Page.ImageIndex = imageList2.Images.Count-1;
				}
			}
		}


		private void AssignDataSource(DataGridView dgv, BindingList<ModBlock> mods)
		{
			dgv.DataSource = mods;
			dgv.Columns["ServerFileSizeFormated"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

			var progress = dgv.Columns["Progress"];
			// The generated Progress column is replaced by a progress-bar column placed just
			// before "Img".
			dgv.Columns.Remove(progress);
			var col = new DataGridViewProgressColumn();
			col.DataPropertyName = "Progress";
			dgv.Columns.Insert(dgv.Columns["Img"].Index, col);
			col.Name = "Progress";
			dgv.Columns["Img"].Width = 30;//Magic number....
		}

		#region ToDownload & ProgressBars
		

		private ModBlock GetModOrNull(string modName)
		{
			foreach (var kvp in _categories)
			{
				var category = kvp.Value;
				foreach (var mod in category.Mods)
				{
					// modName must already be upper-case, because only the stored name is
					// upper-cased here.
					if (mod.ModName.ToUpper() == modName) return mod;
				}
			}
			return null;
		}
		#endregion

		#region Finding

		private void FindIn(DataGridView dgv, string toFind)
		{
			_lastTextToFind = toFind;
			if (String.IsNullOrEmpty(_lastTextToFind) || dgv.Rows.Count == 0) return;
			var needle             = _lastTextToFind.ToUpper();
			var foundRows          = new List<DataGridViewRow>();
			// The first displayed row is always added to foundRows as the current position, so the
			// search moves to the next match after it.
			var firstDisplayedRow  = dgv.Rows[Math.Min(dgv.FirstDisplayedScrollingRowIndex, dgv.Rows.Count - 1)]; // Mono keeps no FirstDisplayedCell
			foreach (DataGridViewRow row in dgv.Rows)
			{
				var mod = row.DataBoundItem as ModBlock;
				if (mod.ModName.ToUpper().Contains(needle) || 
					mod.Link.ToUpper().Contains(needle)    ||
					row == firstDisplayedRow)
				{
					foundRows.Add(row);
				}
			}
			// A single entry means that either only the current row matches or nothing matches.
			// The message is shown only in the second case.
			if (foundRows.Count == 1)
			{
				var mod = firstDisplayedRow.DataBoundItem as ModBlock;
				if (!mod.ModName.ToUpper().Contains(needle) &&
					!mod.Link.ToUpper().Contains(needle))
				{
					MessageBox.Show("No occurence found", VERSION);
				}
				return;
			}
			var currentIndex = foundRows.IndexOf(firstDisplayedRow);
			if (currentIndex < foundRows.Count - 1)
			{
				dgv.FirstDisplayedScrollingRowIndex = foundRows[currentIndex + 1].Index;
			}
			else
			{
				// Past the last match the search wraps around. For example, with matches at rows 2
				// and 5 and row 9 displayed, foundRows is [2,5,9], so it goes back to row 2.
				dgv.FirstDisplayedScrollingRowIndex = foundRows[0].Index;
			}
			// Mono scrolls only to the current cell.
			dgv.CurrentCell = dgv.Rows[dgv.FirstDisplayedScrollingRowIndex].Cells[0]; // Mono scrolls only to the current cell
		}

		#endregion

		#region KeyDown

		private void MainFrm_KeyDown(object sender, KeyEventArgs e)
		{
			if (!e.Control)
			{
				switch (e.KeyCode)
				{
					case Keys.F3:
						FindIn(dgvTemplate.Focused ? dgvTemplate : GetFocusedCategory().Grid, _lastTextToFind);
						return;
				}
				return;
			}
			switch (e.KeyCode)
			{
				case Keys.F:
					var inputBox = new InputDialog().SetCaption("Search...").SetBtnOkText("Search").SetInputText(_lastTextToFind);
					if (inputBox.ShowDialog() != DialogResult.OK) return;
					FindIn(dgvTemplate.Focused ? dgvTemplate : GetFocusedCategory().Grid, inputBox.InputText.Trim());
					break;
				case Keys.O:
					openFileDialog1.Title = "Open custom downloads file";
					if (openFileDialog1.ShowDialog() != DialogResult.OK) return;
					OpenToDownloadFile(openFileDialog1.FileName);
					break;
				case Keys.S:
					if (saveFileDialog1.ShowDialog() != DialogResult.OK) return;
					SaveCustomizationFile(saveFileDialog1.FileName);
					break;
				case Keys.I:
					ImportFromBWSModIni();
					break;
			}
		}

		private void SaveCustomizationFile(string fileName)
		{
			using (var sw = new StreamWriter(fileName))
			{
				foreach (var mod in _toDownload)
				{
					// This writes the same Name|Link|Destination layout that OpenToDownloadFile
					// reads. Descriptions are not saved.
					sw.WriteLine(mod.ModName + '|' + mod.Link + '|' + mod.DestinationFolder);
				}
				sw.Close();
			}
		}

		private Category GetFocusedCategory()
		{
			if (tabControl1.TabPages.Count == 0) return null;
			// Tag is set to the Category when the tab is created in LoadLinkRepository.
			return tabControl1.SelectedTab.Tag as Category;
		}
		#endregion

		private void btnToDownload_Click(object sender, EventArgs e)
		{
			var category = GetFocusedCategory();
			var dgv      = category.Grid;
			// With nothing selected, the first row is used.
			if (dgv.SelectedRows.Count == 0 && dgv.Rows.Count > 0) dgv.Rows[0].Selected = true;
			foreach (DataGridViewRow row in dgv.SelectedRows)
			{
				var mod = row.DataBoundItem as ModBlock;
				_toDownload.Add(mod);
				category.Mods.Remove(mod);
				mod.State = ModBlock.Status.ToDownload;
			}
			AssignDataSource(dgvToDownload, _toDownload);
			RefreshGrpText();
		}

		private void RefreshGrpText()
		{
			foreach (var kvp in _categories)
			{
				var cat = kvp.Value;
				cat.Page.Text = cat.FileName + " ( " + cat.Mods.Count + " )";
			}
			grpDownload.Text = " #Downloads: " + _toDownload.Count + " ";
		}

		
		private void btnToUp_Click(object sender, EventArgs e)
		{
			if (dgvToDownload.SelectedRows.Count == 0 && dgvToDownload.Rows.Count > 0) dgvToDownload.Rows[0].Selected = true;
			foreach (DataGridViewRow row in dgvToDownload.SelectedRows)
			{
				var mod = row.DataBoundItem as ModBlock;
				// Mods that are downloading, or that came from a file with no category, stay in
				// the download list.
				if (mod.State != ModBlock.Status.Downloading && mod.Category != null)
				{
					mod.Category.Mods.Add(mod);
					_toDownload.Remove(mod);
				}
			}
			RefreshGrpText();
		}
		#region Change priority
		private void btnIncPriority_Click(object sender, EventArgs e)
		{
			// Only a single selected row is moved, and not when it is already at the top.
			if (dgvToDownload.SelectedRows.Count!=1)return;
			if (dgvToDownload.SelectedRows[0].Index == 0)return;

			var mod=dgvToDownload.SelectedRows[0].DataBoundItem as ModBlock;
			var index=_toDownload.IndexOf(mod);
			_toDownload.Remove(mod);
			// For example, a mod at index 3 moves to index 2. The row of the moved mod is then
			// reselected by reference.
			_toDownload.Insert(index-1, mod);
			foreach (DataGridViewRow row in dgvToDownload.Rows)
			{
				row.Selected=(row.DataBoundItem as ModBlock)==mod;
			}
		}

		private void btnDecPriority_Click(object sender, EventArgs e)
		{
			if (dgvToDownload.SelectedRows.Count != 1) return;
			if (dgvToDownload.SelectedRows[0].Index == dgvToDownload.Rows.Count - 1) return;

			var mod = dgvToDownload.SelectedRows[0].DataBoundItem as ModBlock;
			var index = _toDownload.IndexOf(mod);
			_toDownload.Remove(mod);
			_toDownload.Insert(index + 1, mod);
			foreach (DataGridViewRow row in dgvToDownload.Rows)
			{
				row.Selected = (row.DataBoundItem as ModBlock) == mod;
			}
		}

		#endregion

		#region Download

		private Downloader CreateDownloader()
		{
			var dl = new Downloader();
			dl.DownloadProgressChanged  += OnDownloadProgressChanged;
			dl.DownloadFileCompleted += OnDownloadFileCompleted;
			return dl;
		}
		private void btnDownload_Click(object sender, EventArgs e)
		{
			btnDownload.Enabled = false;
			_cancelAll          = false;
			_workers.Clear();
			_working            = true;
			FileLog.Log("\nSTART OF DOWNLOAD");
			FileLog.Log("#parallele download| "+ numMaxParalleleDownload.Value);
			// Each call starts at most one worker, so the loop fills the parallel slots.
			for (int i = 0; i < numMaxParalleleDownload.Value; i++)
			{
				Process(null);
			}
		}

		private delegate void EnableGuiDelegate();
		private void EnableGui()
		{
			if (InvokeRequired)
			{
				// This call is re-posted to the UI thread, because controls may only be changed
				// there.
				BeginInvoke(new EnableGuiDelegate(EnableGui));
				return;
			}
			FileLog.Log("EnableGui");
			_working            = false;
			_cancelAll          = false;
			btnDownload.Enabled = true;
		}

		private void Process(BackgroundDownloader worker)
		{
			// Process is called from worker threads and from the UI thread. The lock serializes
			// changes to _workers.
			lock (this)
			{
				// The finished worker is removed first, so its slot counts as free below.
				if (worker != null) _workers.Remove(worker);
				if (_cancelAll)
				{
					FileLog.Log("Process._cancelAll");
					// The GUI is re-enabled only when the last worker has ended.
					if (_workers.Count == 0) EnableGui();
					return;
				}
				var modBlock = NextMod();
				if (modBlock == null)
				{
					FileLog.Log("Process: No more mod to download");
					if (_workers.Count == 0) EnableGui();
					return;
				}
				if (_workers.Count >= numMaxParalleleDownload.Value)
				{
					FileLog.Log("Process: #parallele download reached");
					return;
				}
				var bkg = new BackgroundDownloader { HttpLoader = CreateDownloader(), WorkerSupportsCancellation = true };
				bkg.HttpLoader.Worker = bkg;
				modBlock.Downloader   = bkg.HttpLoader;
				// A mod that failed through the HTTP path is retried through the wget path.
				if (modBlock.State == ModBlock.Status.WebClientError)
				{
					bkg.Wget.Mod          = modBlock;
					modBlock.State        = ModBlock.Status.Downloading;
					bkg.DoWork           += backgroundWorker_DoWork_WGet;
				}
				else
				{
					modBlock.State        = ModBlock.Status.Connection;
					bkg.HttpLoader.Mod    = modBlock;
					bkg.DoWork           += backgroundWorker_DoWork;
				}
				_workers.Add(bkg);
				FileLog.Log("Process: RunWorkerAsync");
				bkg.RunWorkerAsync();
			}
		}

		private ModBlock NextMod()
		{
			for (int i = 0; i < _toDownload.Count; i++)
			{
				// The first eligible mod in list order is returned, so list order is the download
				// priority. WebClientError mods are picked again to be retried.
				if (_toDownload[i].State == ModBlock.Status.ToDownload || _toDownload[i].State == ModBlock.Status.WebClientError) return _toDownload[i];
			}
			return null;
		}

		private delegate void InvalidateCellsDelegate(DataGridViewRow row);
		private void InvalidateCells(DataGridViewRow row)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new InvalidateCellsDelegate(InvalidateCells), row);
				return;
			}
			dgvToDownload.InvalidateCell(row.Cells["Progress"]);
			dgvToDownload.InvalidateCell(row.Cells["State"]);
			dgvToDownload.InvalidateCell(row.Cells["Img"]);
			dgvToDownload.InvalidateCell(row.Cells["Notes"]);
		}

		private delegate void InvalidateRowDelegate(DataGridViewRow row);
		private void InvalidateRow(DataGridViewRow row)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new InvalidateRowDelegate(InvalidateRow), row);
				return;
			}
			dgvToDownload.InvalidateRow(row.Index);
		}

		private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			var backWorker = sender as BackgroundDownloader;
			var mod        = backWorker.HttpLoader.Mod;
			mod.Row        = GetRowInGrid(dgvToDownload, mod);
			InvalidateCells(mod.Row);
			FileLog.Log("GetServerData| "+backWorker.ToStr());
			mod.Progress   = 0;
			backWorker.HttpLoader.GetServerData();
			// A negative server size counts as a failure. The mod becomes WebClientError, and
			// NextMod will take it up again for the wget path.
			if (mod.State == ModBlock.Status.WebClientError || mod._serverFileSize < 0)
			{
				mod.State   = ModBlock.Status.WebClientError;
				InvalidateCells(mod.Row);
				FileLog.Log("WebClientError| " + backWorker.ToStr());
				Process(backWorker);
				return;
			}
			mod.State = ModBlock.Status.Downloading;
			InvalidateCells(mod.Row);
			backWorker.HttpLoader.Download();
			// In other states this method does not start the next download.
			// OnDownloadFileCompleted calls Process when the download completes.
			if (mod.State == ModBlock.Status.Done || mod.State == ModBlock.Status.Error)
			{
				InvalidateRow(mod.Row);
				InvalidateCells(mod.Row);
				FileLog.Log("Done| " + backWorker.ToStr());
				Process(backWorker);
			}
		}

		private DataGridViewRow GetRowInGrid(DataGridView dgv, ModBlock mod)
		{
			foreach (DataGridViewRow row in dgv.Rows)
			{
				if ((row.DataBoundItem as ModBlock) == mod) return row;
			}
			return null;
		}

		private void OnDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
		{
			lock (this)
			{
				var dl       = sender as Downloader;
				dl.Mod.Progress   = e.ProgressPercentage;
				var row      = dl.Mod.Row;
				// The row is redrawn only when the server size is known.
				if (dl.Mod._serverFileSize > 0) InvalidateRow(row);
			}
		}

		private void OnDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
		{
			lock (this)
			{
				var dl   = sender as Downloader;
				var mod  = dl.Mod;
				if (e.Cancelled)
				{
					mod.State = ModBlock.Status.Cancelled;
				}
				else if (e.Error != null)
				{
					// The message is kept in Notes, and WebClientError makes NextMod retry the
					// mod.
					mod.State = ModBlock.Status.WebClientError;
					mod.Notes = e.Error.Message;
				}
				else if (mod.IsFtp)
				{
					// FTP success is judged by a non-empty file with the link's file name in the
					// destination folder.
					var fileName = Path.GetFileName(mod.Link);
					var fullName = mod.DestinationFolder.TrimEnd('/') + '/' + fileName;
					var f        = new FileInfo(fullName);
					var size     = f.Exists ? f.Length : 0;
					if (size <= 0)
					{
						mod.State = ModBlock.Status.WebClientError;
						mod.Notes = "Ftp failed";
					}
					else
					{
						mod.State = ModBlock.Status.Done;
					}
				}
				else
				{
					mod.State = ModBlock.Status.Done;
				}
				InvalidateRow(mod.Row);
				InvalidateCells(mod.Row);
				Process(dl.Worker);
			}
		}
		#endregion

		#region Cancelling

		private void btnCancelAll_Click(object sender, EventArgs e)
		{
			lock (this)
			{
				_cancelAll = true;
				if (_workers.Count == 0)
				{
					EnableGui(); // Ok in case of non-working download
					return;
				}
				foreach (var w in _workers)
				{
					// Process sets only Wget.Mod for wget workers, so a null HttpLoader.Mod marks
					// a wget worker.
					if (w.HttpLoader.Mod != null)
					{
						w.HttpLoader.Mod.Cancel();
					}
					else
					{
						w.Wget.Mod.Cancel();
						InvalidateCells(w.Wget.Mod.Row);
					}
				}
			}
		}
		#endregion

		#region Priority

		private void dgvMods_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
		{
			// The mod keeps a reference to its row so that worker threads can request redraws.
			var row = (sender as DataGridView).Rows[e.RowIndex];
			(row.DataBoundItem as ModBlock).Row = row;
		}

		private void dgvMods_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
		{
			var caption = e.Column.HeaderText;
			// Columns are named after their bound property so that lookups such as
			// Columns["Progress"] work. The caption they had before the rename is kept.
			if (!String.IsNullOrEmpty(e.Column.DataPropertyName)) e.Column.Name = e.Column.DataPropertyName;
			e.Column.HeaderText = caption;
		}

		private void btnCancelSelectedDownload_Click(object sender, EventArgs e)
		{
			foreach (DataGridViewRow row in dgvToDownload.SelectedRows)
			{
				var mod = row.DataBoundItem as ModBlock;
				if (mod.State == ModBlock.Status.Downloading || mod.State == ModBlock.Status.ToDownload)
				{
					if (mod.Downloader != null)
					{
						mod.Cancel();
						InvalidateCells(mod.Row);
						// For a wget download, the next mod is started here after the cancel.
						if (mod.Downloader.Worker.UseWGet) Process(GetBackgroundDownloader(mod));
					}
				}
			}
		}
		#endregion

		#region BWS Import

		private void ImportFromBWSModIni()
		{
			openFileDialog1.Title = "Select Mod.ini from Big World Setup";
			if (openFileDialog1.ShowDialog() != DialogResult.OK) return;
			var modsReader = new ModReaderEngine();
			modsReader.Read(openFileDialog1.FileName);
			using (var sw = new StreamWriter("./DownloadLinksNEW.txt"))
			{
				foreach (var mod in modsReader.Mods)
				{
					// Entries whose exe starts with '[' and manual downloads are skipped. The
					// output uses the Name|Link|Description layout of the link files.
					if (mod.exe[0] != '[' && !mod.download.ToUpper().Contains("MANUAL")) sw.WriteLine(mod.exe + '|' + mod.download + '|' + mod.name);
				}
				sw.Close();
			}
		}

		private void button1_Click(object sender, EventArgs e)
		{
			var dl = CreateDownloader();
			foreach (var modBlock in _toDownload)
			{
				modBlock.Downloader = dl;
				dl.Mod      = modBlock;
				dl.GetServerData();
			}
		}
		#endregion

		#region Wget
		private void button2_Click(object sender, EventArgs e)
		{
			var bkg             = new BackgroundDownloader { HttpLoader = CreateDownloader(), WorkerSupportsCancellation = true };
			var modBlock        = NextMod();
			bkg.Wget.Mod        = modBlock;
			bkg.DoWork         += backgroundWorker_DoWork_WGet;
			bkg.RunWorkerAsync();
		}

		private void backgroundWorker_DoWork_WGet(object sender, DoWorkEventArgs e)
		{
			var backWorker               = sender as BackgroundDownloader;
			var mod                      = backWorker.Wget.Mod;
			mod.State                    = ModBlock.Status.Downloading;
			InvalidateCells(mod.Row);
			var path                     = mod.Link;
			var fileName                 = Path.GetFileName(path);
			backWorker.Wget.Start(path, fileName);
			if (mod.State == ModBlock.Status.Done) return;
			if (mod.State != ModBlock.Status.Cancelled) mod.State = ModBlock.Status.Error; // wget ended without "saved ["
			InvalidateCells(mod.Row);
			Process(backWorker);
		}

		public delegate void WgetFeedbackDelegate(ModBlock mod);
		public void WgetFeedback(ModBlock mod)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new WgetFeedbackDelegate(WgetFeedback), mod);
				return;
			}
			// A wget download reported as Done frees its worker's slot for the next mod.
			if (mod.State == ModBlock.Status.Done)
			{
				InvalidateCells(mod.Row);
				Process(GetBackgroundDownloader(mod));
				return;
			}
			// Notes mentioning "Length" mean the size is known, so the size cell is redrawn.
			if (mod.Notes.Contains("Length"))
			{
				dgvToDownload.InvalidateCell(mod.Row.Cells["ServerFileSizeFormated"]);
			}
			InvalidateCells(mod.Row);
		}

		private BackgroundDownloader GetBackgroundDownloader(ModBlock modBlock)
		{
			lock (this)
			{
				foreach (var worker in _workers)
				{
					if (worker.UseWGet && worker.Wget.Mod == modBlock) return worker;
					if (worker.UseWebClient && worker.HttpLoader.Mod == modBlock) return worker;
				}
				return null;
			}
		}
		#endregion

		private void dgvToDownload_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// A double-click on the header (RowIndex -1) is ignored.
			if (e.RowIndex >= 0) btnToUp_Click(null, null);
		}

		private void dgvTemplate_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex >= 0) btnToDownload_Click(null, null);
		}
	}
}
