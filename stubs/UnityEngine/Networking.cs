// Stands in for the Unity engine's UnityEngine.Networking: UnityWebRequest does real HTTP with HttpClient.
// SendWebRequest starts the call; the next frame waits for it to finish and hands the answer over, so runs are repeatable.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public class DownloadHandler : IDisposable
	{
		public byte[] data { get; internal set; }
		public string text { get { return data == null ? null : Encoding.UTF8.GetString(data); } }
		public void Dispose() { }
	}
	public sealed class DownloadHandlerBuffer : DownloadHandler { }

	public class UploadHandler : IDisposable
	{
		public byte[] data { get; protected set; }
		public void Dispose() { }
	}
	public sealed class UploadHandlerRaw : UploadHandler { public UploadHandlerRaw(byte[] data) { this.data = data; } }

	public class UnityWebRequestAsyncOperation : AsyncOperation { }

	public class UnityWebRequest : IDisposable
	{
		/// <summary>
		/// This stub's Result has no DataProcessingError, which Unity's enum has as a fourth
		/// failure kind.
		/// </summary>
		public enum Result { InProgress = 0, Success = 1, ConnectionError = 2, ProtocolError = 3 }

		static readonly HttpClient s_Client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = Timeout.InfiniteTimeSpan };
		static readonly List<UnityWebRequest> s_Pending = new List<UnityWebRequest>();
		readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
		Task<HttpResponseMessage> m_Task;
		UnityWebRequestAsyncOperation m_Op;

		public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

		public string url { get; set; }
		public string method { get; set; }
		public DownloadHandler downloadHandler { get; set; }
		public UploadHandler uploadHandler { get; set; }
		public long responseCode { get; private set; }
		public string error { get; private set; }
		public Result result { get; private set; }
		public bool isNetworkError { get { return result == Result.ConnectionError; } }
		public bool isHttpError { get { return result == Result.ProtocolError; } }

		public void SetRequestHeader(string name, string value) { m_Headers[name] = value; }

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			m_Op = new UnityWebRequestAsyncOperation();
			var msg = new HttpRequestMessage(new HttpMethod(method), url);
			if (uploadHandler?.data != null)
			{
				msg.Content = new ByteArrayContent(uploadHandler.data);
				msg.Content.Headers.TryAddWithoutValidation("Content-Type", m_Headers.TryGetValue("Content-Type", out var ct) ? ct : "application/octet-stream");
			}
			foreach (var kv in m_Headers) if (kv.Key != "Content-Type") msg.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
			// Every call here is cut off after 30 seconds, unlike Unity, where a request has no
			// timeout unless its timeout property is set.
			var token = new CancellationTokenSource(TimeSpan.FromSeconds(30)).Token;
			m_Task = Task.Run(async () =>
			{
				var r = await s_Client.SendAsync(msg, token).ConfigureAwait(false);
				await r.Content.LoadIntoBufferAsync().ConfigureAwait(false);
				return r;
			});
			lock (s_Pending) s_Pending.Add(this);
			return m_Op;
		}

		// Called at the start of a frame: waits for the calls started before it and hands over their answers.
		internal static void CompletePending()
		{
			UnityWebRequest[] list;
			lock (s_Pending) { list = s_Pending.ToArray(); s_Pending.Clear(); }
			foreach (var req in list) req.Finish();
		}
		internal static void ResetPending() { lock (s_Pending) s_Pending.Clear(); }

		void Finish()
		{
			result = Result.ConnectionError;
			try
			{
				var r = m_Task.GetAwaiter().GetResult();
				responseCode = (long)r.StatusCode;
				if (downloadHandler != null) downloadHandler.data = r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				result = responseCode >= 400 ? Result.ProtocolError : Result.Success;
				if (responseCode >= 400) error = "HTTP/1.1 " + responseCode + " " + r.ReasonPhrase;
			}
			catch (OperationCanceledException) { error = "Request timeout"; }
			catch (Exception e) { error = "Cannot connect to destination host (" + (e.InnerException ?? e).Message + ")"; }
			m_Op.Complete();
		}

		/// <summary>
		/// Dispose does nothing in this stub, while Unity's releases the request and, by default,
		/// its upload and download handlers.
		/// </summary>
		public void Dispose() { }
	}
}
