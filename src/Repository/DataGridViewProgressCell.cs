/*
 * A grid cell that draws its int value as a green progress bar with a centred percent label
 * instead of an image.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace InfinityDownloader {
	public class DataGridViewProgressCell : DataGridViewImageCell {
		public DataGridViewProgressCell() {
			ValueType = typeof(int);
		}

		protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context) {
			// Returning null stops the image cell from formatting the int as an image; Paint uses
			// the raw value instead.
			return null;
		}

		protected override void Paint(Graphics g, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts) {
			// Non-int values count as 0 and the rest is clamped to 0–100, so 150 draws a full bar.
			int percent = Math.Max(0, Math.Min(100, value is int ? (int)value : 0));
			// The base class paints background and borders with the content foreground removed.
			base.Paint(g, clipBounds, cellBounds, rowIndex, cellState, value, null, errorText, cellStyle, advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);
			// Bar width scales with the percent: a 105-pixel-wide cell at 40% gives (105-5)*40/100
			// = 40 pixels, inset 2 pixels from the top-left.
			var bar = new Rectangle(cellBounds.X + 2, cellBounds.Y + 2, (cellBounds.Width - 5) * percent / 100, cellBounds.Height - 5);
			g.FillRectangle(Brushes.LimeGreen, bar);
			TextRenderer.DrawText(g, percent + "%", cellStyle.Font, cellBounds, cellStyle.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
		}
	}
}
