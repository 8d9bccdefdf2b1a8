/*
 * Groups one category's file name, tab page, grid and sortable list of mods.
 */
using System.Windows.Forms;

namespace InfinityDownloader {
	public class Category {
		public string FileName;
		public TabPage Page;
		public DataGridView Grid = new DataGridView();
		public SortableBindingList<ModBlock> Mods = new SortableBindingList<ModBlock>();
	}
}
