/*
 * Serves scripted HTTP responses for the download tests from a background accept loop. Each
 * request goes to the thread pool, so several downloads run at once. Running counts the requests
 * in progress and MaxRunning keeps the peak. Raw builds URLs that carry a Content-Disposition,
 * base64-encoded, in the path.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace InfinityDownloader.Tests {
	// HTTP on 127.0.0.1. Paths: /cd/NAME (Content-Disposition and Content-Length), /plain/NAME (neither),
	// /raw/HEADER/NAME (that Content-Disposition, see Raw), /ua/NAME (403 unless the client is wget), /404/NAME.
	// ?size=N bytes, sent 1000 at a time with ?slow=MS between them.
	class TestServer : IDisposable {
		readonly HttpListener _listener = new HttpListener();
		public readonly string Url;
		public int Running, MaxRunning;

		/// <summary>
		/// Binding port 0 lets the OS pick a free port, which is released and returned for the
		/// caller to bind.
		/// </summary>
		public static int FreePort() {
			var l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		public TestServer() {
			Url = "http://127.0.0.1:" + FreePort() + "/";
			_listener.Prefixes.Add(Url);
			_listener.Start();
			// GetContext throws once the listener is closed, which ends the loop.
			new Thread(() => {
				while (_listener.IsListening) {
					try {
						var ctx = _listener.GetContext();
						ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
					}
					catch (Exception) {
						return;
					}
				}
			}) { IsBackground = true }.Start();
		}

		void Serve(HttpListenerContext ctx) {
			// The first path segment picks the behaviour; the second is the name or the encoded
			// header.
			var parts = ctx.Request.Url.AbsolutePath.Trim('/').Split('/');
			int size = int.Parse(ctx.Request.QueryString["size"] ?? "5000");
			int slow = int.Parse(ctx.Request.QueryString["slow"] ?? "0");
			var res = ctx.Response;
			int now = Interlocked.Increment(ref Running);
			// Locked because concurrent Serve calls would race on the read-modify-write.
			lock (this) MaxRunning = Math.Max(MaxRunning, now);
			try {
				// /ua looks for "Wget" in the User-Agent.
				if (parts[0] == "404" || (parts[0] == "ua" && !(ctx.Request.UserAgent ?? "").Contains("Wget"))) {
					res.StatusCode = parts[0] == "404" ? 404 : 403;
					res.Close();
					return;
				}
				if (parts[0] == "cd") res.AddHeader("Content-Disposition", "attachment; filename=\"" + parts[1] + "\"");
				// "_" replaces "/" so the base64 stays one path segment; "-" means no header.
				if (parts[0] == "raw" && parts[1] != "-") res.AddHeader("Content-Disposition", Encoding.UTF8.GetString(Convert.FromBase64String(parts[1].Replace('_', '/'))));
				// Chunked responses carry no Content-Length.
				if (parts[0] == "plain") res.SendChunked = true;
				else res.ContentLength64 = size;
				var chunk = new byte[1000];
				// Writes size/1000 full chunks: size=40000 gives 40 writes, which with slow=5 take
				// about 200 ms.
				for (int i = 0; i < size / 1000; i++) {
					res.OutputStream.Write(chunk, 0, chunk.Length);
					if (slow > 0) Thread.Sleep(slow);
				}
				res.Close();
			}
			catch (Exception) {
			}
			finally {
				// Decremented in finally, so it also runs when a client disconnects mid-write.
				Interlocked.Decrement(ref Running);
			}
		}

		public string Raw(string contentDisposition, string name) {
			return Url + "raw/" + (contentDisposition == null ? "-" : Convert.ToBase64String(Encoding.UTF8.GetBytes(contentDisposition)).Replace('/', '_')) + "/" + name;
		}

		public void Dispose() {
			_listener.Close();
		}
	}
}
