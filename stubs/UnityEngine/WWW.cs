// Stand-in for UnityEngine's WWW and WWWForm: a real HTTP request (GET, or POST of a form) through
// HttpClient. The answer is made visible (isDone) only at the start of the next Engine.Frame, which
// waits for it, so a run is repeatable.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		private static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		private readonly Task<Answer> m_Request;
		private bool m_Done;
		private byte[] m_Bytes = new byte[0];
		private string m_Error;
		private Texture2D m_Texture;

		private sealed class Answer
		{
			public byte[] Bytes;
			public string Error;
		}

		public WWW(string url)
		{
			this.url = url;
			m_Request = Run(url, null);
			Engine.AddDownload(this);
		}

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			m_Request = Run(url, form);
			Engine.AddDownload(this);
		}

		public string url { get; private set; }

		public bool isDone
		{
			get { return m_Done; }
		}

		/// <summary>Null on success; the failure or the HTTP status ("404 Not Found") otherwise.</summary>
		public string error
		{
			get { return m_Done ? m_Error : null; }
		}

		public byte[] bytes
		{
			get { return m_Bytes; }
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(m_Bytes); }
		}

		public Texture2D texture
		{
			get
			{
				if (m_Texture == null && m_Done)
					m_Texture = Texture2D.FromBytes(m_Bytes);
				return m_Texture;
			}
		}

		public void Dispose()
		{
		}

		private static Task<Answer> Run(string url, WWWForm form)
		{
			return Task.Run(async () =>
			{
				try
				{
					Uri uri = new Uri(url, UriKind.Absolute);
					HttpResponseMessage response;
					if (form == null)
					{
						response = await s_Client.GetAsync(uri);
					}
					else
					{
						ByteArrayContent content = new ByteArrayContent(form.data);
						content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
						response = await s_Client.PostAsync(uri, content);
					}
					byte[] body = await response.Content.ReadAsByteArrayAsync();
					string failure = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
					return new Answer { Bytes = body, Error = failure };
				}
				catch (Exception e)
				{
					return new Answer { Bytes = new byte[0], Error = e.Message };
				}
			});
		}

		/// <summary>Called by the Engine at a frame start: waits at most timeout, then publishes the answer.</summary>
		internal void Complete(TimeSpan timeout)
		{
			if (m_Request.Wait(timeout))
			{
				m_Bytes = m_Request.Result.Bytes ?? new byte[0];
				m_Error = m_Request.Result.Error;
			}
			else
			{
				m_Error = "Request timed out";
			}
			m_Done = true;
		}
	}

	public sealed class WWWForm
	{
		private readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty));
		}

		/// <summary>The fields, application/x-www-form-urlencoded.</summary>
		public byte[] data
		{
			get
			{
				StringBuilder body = new StringBuilder();
				foreach (KeyValuePair<string, string> pair in m_Fields)
				{
					if (body.Length > 0)
						body.Append('&');
					body.Append(WebUtility.UrlEncode(pair.Key)).Append('=').Append(WebUtility.UrlEncode(pair.Value));
				}
				return Encoding.UTF8.GetBytes(body.ToString());
			}
		}
	}
}
