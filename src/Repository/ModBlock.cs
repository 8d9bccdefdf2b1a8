/*
 * Describes one mod download shown as a grid row. Its properties supply the columns, Img picks a
 * status icon from the shared image list, and Cancel stops either a wget process or the
 * Downloader.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;

namespace InfinityDownloader {
	public class ModBlock {
		/// <summary>
		/// The order of these values matters. Img uses each value's integer as an index into
		/// Images, so they must match the order of the images.
		/// </summary>
		public enum Status {
			ToDownload,
			Connection,
			Downloading,
			Cancelled,
			Done,
			Missing,
			Error,
			WebClientError,
		}

		public static ImageList Images;

		public string ModName { get; set; }
		public string Link { get; set; }
		[DisplayName("Destination Folder")]
		public string DestinationFolder { get; set; }
		[DisplayName("File Name")]
		public string ServerFileName { get; set; }
		public long _serverFileSize;
		[DisplayName("File Size")]
		public string ServerFileSizeFormated {
			get {
				// The custom format separates groups of three digits with spaces.
				return _serverFileSize.ToString("### ### ### ### ###", CultureInfo.InvariantCulture); 
			}
		}
		public int Progress { get; set; }
		[DisplayName("Status")]
		public Status State { get; set; }
		[DisplayName("  ")]
		public Bitmap Img { // Mono makes an image column only for a Bitmap
			get {
				// Images must be set and must hold one image for every Status value before the
				// rows are drawn.
				return (Bitmap)Images.Images[(int)State];
			}
		}
		
		public string Notes { get; set; }

		public string Description { get; set; }

		public DataGridViewRow Row;

		public Downloader Downloader;

		public Category Category;

		[Browsable(false)]
		public bool IsFtp {
			get {
				return Link.ToUpper().StartsWith("FTP://");
			}
		}

		public void Cancel() {
			Process process = ObjectRepository.GetProcess(this);
			// If a process is registered for this block, it is killed and the state set to
			// Cancelled. Otherwise the request goes to Downloader, which must then be set.
			if (process != null) { // wget Task

				process.Kill();
				State = Status.Cancelled;

			} //if
			else {
				Downloader.CancelAsync();
			}
		}
	}
}
