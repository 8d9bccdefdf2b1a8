/*
 * Starts the app by running MainFrm's message loop on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace InfinityDownloader {
	static class Program {
		[STAThread]
		static void Main() {
			Application.Run(new MainFrm());
		}
	}
}
