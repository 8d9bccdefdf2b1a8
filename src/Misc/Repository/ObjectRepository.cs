/*
 * Static shared state: each running wget process mapped to its ModBlock, plus the form receiving
 * feedback; GetProcess searches linearly by reference, returning null if absent.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;

using System.Windows.Forms;

namespace InfinityDownloader {
	public class ObjectRepository {
		public static IDictionary<Process, ModBlock> _Attachs = new ConcurrentDictionary<Process, ModBlock>();

		public static MainFrm MainForm;

		public static Process GetProcess(ModBlock modBlock) {
			foreach (var v in _Attachs) {
				if (v.Value == modBlock) {
					return v.Key;
				}
			}

			return null;
		}
	}
}
