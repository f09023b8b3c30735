// Stand-in for the Unity 4 engine (UnityEngine): web requests, made for real over HTTP. The
// environment variable GAME_HOST_MAP ("host=127.0.0.1:port,...") points a host name the code holds
// at this machine; a request to any other host that is not this machine fails at once.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// A form posted as application/x-www-form-urlencoded.
    /// </summary>
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    /// <summary>
    /// A GET (no form) or POST request; yielding it in a coroutine waits until it is done.
    /// </summary>
    public sealed class WWW
    {
        private const int TimeoutSeconds = 20;
        private static readonly HttpClient _client = new HttpClient();
        private readonly Task _task;
        private string _error;
        private string _text = string.Empty;

        public WWW(string url, WWWForm form)
        {
            _task = Send(url, form);
        }

        private async Task Send(string url, WWWForm form)
        {
            Uri target;
            if (!Uri.TryCreate(url, UriKind.Absolute, out target))
            {
                _error = "Invalid URL: " + url;
                return;
            }
            string mapped = MapHost(target.Host);
            if (mapped == null)
            {
                _error = "Couldn't resolve host name: " + target.Host;
                return;
            }
            UriBuilder builder = new UriBuilder(target);
            string[] hostPort = mapped.Split(':');
            builder.Host = hostPort[0];
            if (hostPort.Length > 1)
            {
                builder.Port = int.Parse(hostPort[1]);
            }
            HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, builder.Uri);
            if (form != null)
            {
                request.Content = new FormUrlEncodedContent(form.fields);
            }
            try
            {
                using (HttpResponseMessage response = await _client.SendAsync(request).ConfigureAwait(false))
                {
                    _text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                    {
                        _error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                _error = e.Message;
            }
        }

        /// <summary>
        /// This machine's address for the host: its GAME_HOST_MAP entry, the host itself when it is
        /// this machine, else null.
        /// </summary>
        private static string MapHost(string host)
        {
            string map = Environment.GetEnvironmentVariable("GAME_HOST_MAP");
            if (!string.IsNullOrEmpty(map))
            {
                foreach (string entry in map.Split(','))
                {
                    string[] pair = entry.Split('=');
                    if (pair.Length == 2 && pair[0].Trim() == host)
                    {
                        return pair[1].Trim();
                    }
                }
            }
            if (host == "localhost" || host == "127.0.0.1")
            {
                return host;
            }
            return null;
        }

        internal void WaitUntilDone()
        {
            _task.Wait(TimeSpan.FromSeconds(TimeoutSeconds));
            if (!_task.IsCompleted)
            {
                _error = "Request timeout";
            }
        }

        public bool isDone
        {
            get { return _task.IsCompleted; }
        }

        public string error
        {
            get { return _error; }
        }

        public string text
        {
            get { return _text; }
        }
    }
}
