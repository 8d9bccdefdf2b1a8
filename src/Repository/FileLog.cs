/*
 * Writes lines prefixed with '- ' to Log.txt through one static instance. Each write is locked and
 * flushed, and the file is created or overwritten when that instance is made.
 */
using System.IO;
using System.Windows.Forms;

namespace InfinityDownloader {
	internal class FileLog {
		public static void Log(string msg) {
			Inst.LogMsg(msg);
		}
		private static FileLog Inst = new FileLog("./Log.txt");

		StreamWriter _writer;

		internal FileLog(string logFile) {
			_writer = new StreamWriter(logFile);
		}

		public void LogMsg(string msg) {
			lock (this) {
				_writer.WriteLine("- " + msg);
				_writer.Flush();
			}
		}
	}
}
