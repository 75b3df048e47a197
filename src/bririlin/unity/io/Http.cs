/*
 * Performs a blocking HTTP request with one shared client and a 5-second timeout: GET when post is
 * null, otherwise a POST of the bytes. The response body comes back as bytes.
 */
using System;
using System.IO;
using System.Net.Http;

namespace bririlin.unity.io {

	public class Http {

		private static readonly HttpClient client_ = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

		public static byte[] Connect(string url, byte[] post, bool b) {
			try {
				HttpResponseMessage res = post == null
					? client_.GetAsync(url).GetAwaiter().GetResult()
					: client_.PostAsync(url, new ByteArrayContent(post)).GetAwaiter().GetResult();
				using (res) {
					// A non-success status becomes an IOException with the code and the URL in its
					// message.
					if (!res.IsSuccessStatusCode) {
						throw new IOException("HTTP " + (int)res.StatusCode + " " + url);
					}
					return res.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				}
			} catch (IOException) {
				// An IOException from the status check is rethrown unchanged, and every other
				// failure is wrapped as an IOException with the URL appended.
				throw;
			} catch (Exception e) {
				throw new IOException(e.Message + " " + url, e);
			}
		}
	}
}
