// Stand-in for the Unity engine: UnityWebRequest over real HTTP (HttpClient) and WWWForm.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>Form fields in the order added; posted as application/x-www-form-urlencoded.</summary>
	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
		public IReadOnlyList<KeyValuePair<string, string>> fields { get { return list; } }
		public void AddField(string fieldName, string value) { list.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		/// <summary>The last value added under that name, or null.</summary>
		public string GetField(string fieldName)
		{
			for (int i = list.Count - 1; i >= 0; i--)
				if (list[i].Key == fieldName) return list[i].Value;
			return null;
		}
	}
}

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		public string text { get; internal set; } = "";
		public byte[] data { get; internal set; } = new byte[0];
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		public UnityWebRequest webRequest { get; internal set; }
	}

	/// <summary>SendWebRequest runs on a background task; isDone of the returned operation turns true when it ends.</summary>
	public class UnityWebRequest : IDisposable
	{
		/// <summary>
		/// Every request here gives up after 10 seconds and then reports isNetworkError with error
		/// "Request timeout". Unity's UnityWebRequest has no timeout unless its timeout property is
		/// set.
		/// </summary>
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
		WWWForm form;
		UnityWebRequestAsyncOperation op;

		public string url { get; set; }
		public string method { get; set; } = "GET";
		public DownloadHandler downloadHandler { get; } = new DownloadHandler();
		public bool isNetworkError { get; private set; }
		public bool isHttpError { get; private set; }
		public string error { get; private set; }
		public long responseCode { get; private set; }
		public bool isDone { get { return op != null && op.isDone; } }

		public static UnityWebRequest Get(string url) { return new UnityWebRequest { url = url }; }
		public static UnityWebRequest Post(string url, WWWForm form) { return new UnityWebRequest { url = url, method = "POST", form = form ?? new WWWForm() }; }

		public void SetRequestHeader(string name, string value) { headers.Add(new KeyValuePair<string, string>(name, value ?? "")); }

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			if (op != null) throw new InvalidOperationException("UnityWebRequest has already been sent");
			op = new UnityWebRequestAsyncOperation { webRequest = this };
			UnityWebRequestAsyncOperation mine = op;
			Engine.RequestStarted(mine);
			Task.Run(async () =>
			{
				try { await Run(); }
				catch (Exception e) { isNetworkError = true; error = e is TaskCanceledException ? "Request timeout" : e.Message; }
				finally { mine.finished = true; Engine.RequestEnded(mine); }
			});
			return op;
		}

		async Task Run()
		{
			// Only "POST" is sent as POST, and any other method string, such as PUT or DELETE,
			// goes out as GET. Unity sends whatever method was set.
			HttpRequestMessage req = new HttpRequestMessage(method == "POST" ? HttpMethod.Post : HttpMethod.Get, url);
			if (form != null) req.Content = new FormUrlEncodedContent(form.fields);
			foreach (var h in headers)
				if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
					req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
			using (HttpResponseMessage res = await client.SendAsync(req))
			{
				byte[] body = await res.Content.ReadAsByteArrayAsync();
				downloadHandler.data = body;
				downloadHandler.text = System.Text.Encoding.UTF8.GetString(body);
				responseCode = (long)res.StatusCode;
				if (responseCode >= 400)
				{
					isHttpError = true;
					error = "HTTP/1.1 " + responseCode + " " + res.ReasonPhrase;
				}
			}
		}

		public void Dispose() { }
	}
}
