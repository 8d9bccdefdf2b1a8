/*
 * A BackgroundWorker that takes the next number from a shared counter as its Id. ToStr reads
 * HttpLoader.Mod, so HttpLoader must be set first. UseWGet is true until Wget is set to null.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace InfinityDownloader {
	public class BackgroundDownloader : BackgroundWorker {
		static int _nextId;

		/// <summary>
		/// Returns the counter and then increments it, so the first worker gets 0 and the next gets
		/// 1.
		/// </summary>
		static int GetNextId() {
			int ret = _nextId;
			_nextId++;
			return ret;
		}

		public int Id;

		public Downloader HttpLoader;

		public bool UseWebClient {
			get {
				return HttpLoader != null;
			}
		}

		public bool UseWGet {
			get {
				return Wget != null;
			}
		}

		public WGet Wget = new WGet();

		public BackgroundDownloader()
		{
			Id = GetNextId();
		}

		public string ToStr() {
			return Id + "| " + HttpLoader.Mod.ModName + "| " + HttpLoader.Mod.Link;
		}
	}
}
