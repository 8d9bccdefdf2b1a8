/*
 * Probes a mod's link, then downloads it into the mod's destination folder, keeping all results on
 * the shared ModBlock. GetServerData sends one request and writes the server file size, a file
 * name, a state and notes into Mod. The file name comes from Content-Disposition or from the final
 * URL. Download reads those fields to build the target path, so it depends on GetServerData having
 * run first.
 */
using System;
using System.IO;
using System.Net;

namespace InfinityDownloader {
	public class Downloader : WebClient {
		public BackgroundDownloader Worker;
		public ModBlock Mod;

		public void GetServerData() {
			WebRequest webRequest = null;
			WebResponse webResponse = null;
			
			try {
				try {
					webRequest = WebRequest.Create(Mod.Link);
					webResponse = webRequest.GetResponse();

					// ContentLength is -1 when the server sends no length; the HTTP branch below
					// turns that into 0, which Download treats as "size unknown, always download".
					Mod._serverFileSize = webResponse.ContentLength;

					if (Mod.IsFtp) {
						string s = (webResponse as FtpWebResponse).StatusDescription;
						// FTP sizes come from the status text, e.g. "... (1234 bytes)." yields
						// "1234" between " (" and " bytes"; if either marker is missing the string
						// is empty and the size becomes 0.
						int i = s.ToLower().IndexOf(" (");
						int j = s.ToLower().IndexOf(" bytes");
						string b = i >= 0 && j > i ? s.Substring(i + 2, j - i - 2) : string.Empty;
						Mod.State = ModBlock.Status.ToDownload;
						long.TryParse(b, out Mod._serverFileSize);
					}
					else {
						bool exists = false;
						// Enumerating the header collection yields header names, compared here
						// without case.
						foreach (var v in webResponse.Headers) {
							if (v.ToString().Trim().ToLower() == "content-disposition") {
								exists = true;
								break;
							}
						}
						if (exists) {
							// Splitting on quotes separates a quoted name: filename="a b.zip"
							// gives three parts with the name second, while an unquoted
							// filename=a.zip gives one part and the name after '='.
							string[] arr = webResponse.Headers["Content-Disposition"].Split('\"');

							if (arr[0].ToLower().Contains("attachment; filename*=utf-8")) {
								Mod.ServerFileName = arr[0].Replace("attachment; filename*=UTF-8''", string.Empty);
							}
							else if (arr[0].ToLower().Contains("filename=")) {
								if (arr.Length > 2) {
									Mod.ServerFileName = arr[1];
								}
								else {
									Mod.ServerFileName = arr[0].Substring(arr[0].IndexOf('=') + 1);
								}
							}

							if (string.IsNullOrEmpty(Mod.ServerFileName)) {
								Mod.ServerFileName = Path.GetFileName(webResponse.ResponseUri.AbsoluteUri);
							}

							if (!string.IsNullOrEmpty(Mod.ServerFileName)) {
								Mod.ServerFileName = Mod.ServerFileName.Replace("%20", " ");
								Mod.ServerFileName = Mod.ServerFileName.Replace("%27", "'");
								Mod.ServerFileName = Mod.ServerFileName.Replace("\\", "");
							}
						}
						else {
							Mod.State = ModBlock.Status.WebClientError;
							Mod.Notes = "No response (no Content-Disposition) from server";
						}

						if (webResponse.ResponseUri.AbsoluteUri.Contains("www.mediafire.com")) {
							Mod.State = ModBlock.Status.WebClientError;
							Mod.Notes = "Redirection";
						}
						else {
							if (string.IsNullOrEmpty(Mod.ServerFileName)) {
								Mod.ServerFileName = Path.GetFileName(webResponse.ResponseUri.AbsoluteUri);
							}

							if (!string.IsNullOrEmpty(Mod.ServerFileName)) {
								Mod.ServerFileName = Mod.ServerFileName.Replace("%20", " ");
								Mod.ServerFileName = Mod.ServerFileName.Replace("%27", "'");
								Mod.ServerFileName = Mod.ServerFileName.Replace("\\", "");
								if (Mod._serverFileSize == -1) {
									Mod._serverFileSize = 0;
								}
								else if (Mod._serverFileSize>0) {
									Mod.State = ModBlock.Status.ToDownload;
									Mod.Notes = string.Empty;
								}
							}
						}
					}
				}
				catch (WebException ex) {
					Mod.State = ModBlock.Status.WebClientError;
					Mod.Notes = ex.Message;
				}
				catch (Exception ex) {
					Mod.State = ModBlock.Status.WebClientError;
					Mod.Notes = ex.Message;
				}
			}
			finally {
				if (webResponse != null && !Mod.IsFtp) {
					webResponse.Close();
				}
			}
		}

		public void Download() {
			if (string.IsNullOrEmpty(Mod.Link)) {
				return;
			}

			try {
				string fileName = Mod.DestinationFolder.TrimEnd('/') + '/' + Mod.ServerFileName;
				if (Mod.IsFtp) {
					string ftpFileName = Path.GetFileName(Mod.Link);
					fileName = Mod.DestinationFolder.TrimEnd('/') + '/' + ftpFileName;
				}

				string baseFolder = Path.GetFullPath(Mod.DestinationFolder.TrimEnd('/') + '/');
				// The resolved path must stay under the destination folder, so a name such as
				// "../x.zip" that resolves outside it marks the mod Error instead of downloading.
				if (!Path.GetFullPath(fileName).StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase)) {
					Mod.State = ModBlock.Status.Error;
					Mod.Notes = "Invalid file name: " + Mod.ServerFileName;
					return;
				}

				// Example: local 1000 bytes against server 1000 gives Done; a missing local file
				// counts as 0, so it downloads; a server size of 0 always downloads.
				bool shouldDownload = GetLocalFileSize(fileName) != Mod._serverFileSize || Mod._serverFileSize == 0;
				if (shouldDownload) {
					DownloadFileAsync(new Uri(Mod.Link), fileName);
				}
				else {
					Mod.State = ModBlock.Status.Done;
					Mod.Notes = "Already up to date";
				}
			}
			catch (WebException ex) {
			}
			catch (UriFormatException ex) {
			}
		}

		private long GetLocalFileSize(string fileName) {
			FileInfo fileInfo = new FileInfo(fileName);

			if (!fileInfo.Exists) {
				return 0;
			}

			return fileInfo.Length;
		}

		public void DownloadWGet() {

		}
	}
}
