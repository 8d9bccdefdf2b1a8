/*
 * An image column whose cells are made from a DataGridViewProgressCell template.
 */
using System.Windows.Forms;

namespace InfinityDownloader {
	public class DataGridViewProgressColumn : DataGridViewImageColumn {
		public DataGridViewProgressColumn() {
			CellTemplate = new DataGridViewProgressCell();
		}
	}
}
