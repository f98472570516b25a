/*
 * Describes one queued GET request: its URL, whether it should be kept across sessions, an
 * optional completion handler, how many attempts have run and the earliest time it may run again.
 * The constructors either take a finished URL or build one from a base, a path and parameters, and
 * the handler overloads chain to the plain ones. After construction only Attempts and
 * FutureProcessDate stay writable, for the retry logic.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace DraveRex
{
    internal class ApiRequest
    {
        public ApiRequest(string url, bool persistRequest)
        {
            this.Url = url;
            this.ShouldPersist = persistRequest;
        }

        public ApiRequest(string url, bool persistRequest, WebRequestComplete handler) : this(url, persistRequest)
        {
            this.RequestCompleteHandler = handler;
        }

        public ApiRequest(string baseUrl, string path, bool persistRequest, Dictionary<string, object> parameters = null)
        {
            this.Url = BuildUrl(baseUrl, path, parameters);
            this.ShouldPersist = persistRequest;
        }

        public ApiRequest(string baseUrl, string path, bool persistRequest, WebRequestComplete handler, Dictionary<string, object> parameters = null) : this(baseUrl, path, persistRequest, parameters)
        {
            this.RequestCompleteHandler = handler;
        }

        public string Url { get; private set; }
        public int Attempts { get; set; }
        public WebRequestComplete RequestCompleteHandler { get; private set; }
        public DateTime? FutureProcessDate { get; set; }
        public bool ShouldPersist { get; private set; }

        protected string BuildUrl(string baseUrl, string path, Dictionary<string, object> parameters = null)
        {
            parameters = parameters ?? new Dictionary<string, object>();
            StringBuilder builder = new StringBuilder(baseUrl + path);

            if (parameters != null &&
                parameters.Count > 0)
            {
                bool isFirst = true;
                foreach (var pair in parameters)
                {
                    if (pair.Value != null)
                    {
                        var connector = isFirst && !path.Contains("?") ? "?" : "&";
                        builder.AppendFormat("{0}{1}={2}", connector, Uri.EscapeUriString(pair.Key), Uri.EscapeUriString(pair.Value.ToString()));
                        isFirst = false;
                    }
                }
            }

            return builder.ToString();
        }
        public override string ToString()
        {
            return this.Url;
        }
    }
}
