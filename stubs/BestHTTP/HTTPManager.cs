// Stand-in for BestHTTP's HTTPManager, HTTPRequest and HTTPResponse, handing on to
// System.Net.Http: a request is sent in the background and its callback runs on the frame loop
// (an update object that HTTPManager creates), as the real library does on Unity's main thread.
// The frame after a send waits for the answer, so runs repeat whatever the wall clock does.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public enum HTTPMethods { Get, Head, Post, Put, Delete, Patch }

    public class HTTPRequest
    {
        public Uri Uri;
        public HTTPMethods MethodType;
        public byte[] RawData;
        public TimeSpan Timeout = TimeSpan.FromSeconds(60);
        public OnRequestFinishedDelegate Callback;
        public HTTPResponse Response;
        internal readonly List<KeyValuePair<string, string>> Headers = new List<KeyValuePair<string, string>>();

        public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback) : this(uri, HTTPMethods.Get, callback) { }
        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            MethodType = methodType;
            Callback = callback;
        }

        public void AddHeader(string name, string value) { Headers.Add(new KeyValuePair<string, string>(name, value)); }

        public HTTPRequest Send() { return HTTPManager.SendRequest(this); }
    }

    public class HTTPResponse
    {
        /// <summary>0 when the request never got an answer.</summary>
        public int StatusCode { get; internal set; }
        public string Message { get; internal set; }
        public byte[] Data { get; internal set; }
        public bool IsSuccess { get { return StatusCode >= 200 && StatusCode < 300; } }
        public string DataAsText { get { return Data == null ? null : Encoding.UTF8.GetString(Data); } }
    }

    public static class HTTPManager
    {
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
        static readonly List<KeyValuePair<HTTPRequest, Task>> pending = new List<KeyValuePair<HTTPRequest, Task>>();
        static CancellationTokenSource quit = new CancellationTokenSource();
        static HTTPUpdateDelegator updater;

        public static HTTPRequest SendRequest(HTTPRequest request)
        {
            if (updater == null)
            {
                var go = new GameObject("HTTP Update Delegator");
                GameObject.DontDestroyOnLoad(go);
                updater = go.AddComponent<HTTPUpdateDelegator>();
            }
            pending.Add(new KeyValuePair<HTTPRequest, Task>(request, Run(request, quit.Token)));
            return request;
        }

        static async Task Run(HTTPRequest request, CancellationToken abort)
        {
            var response = new HTTPResponse();
            try
            {
                var message = new HttpRequestMessage(new HttpMethod(request.MethodType.ToString().ToUpperInvariant()), request.Uri);
                if (request.RawData != null) message.Content = new ByteArrayContent(request.RawData);
                foreach (KeyValuePair<string, string> header in request.Headers)
                    if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value) && message.Content != null)
                        message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                using (var timeout = CancellationTokenSource.CreateLinkedTokenSource(abort))
                {
                    timeout.CancelAfter(request.Timeout);
                    using (HttpResponseMessage answer = await client.SendAsync(message, timeout.Token))
                    {
                        response.StatusCode = (int)answer.StatusCode;
                        response.Message = answer.ReasonPhrase;
                        response.Data = await answer.Content.ReadAsByteArrayAsync();
                    }
                }
            }
            catch (Exception e)
            {
                response.StatusCode = 0;
                response.Message = e.Message;
            }
            request.Response = response;
        }

        /// <summary>Waits for the requests sent before this frame and runs their callbacks; called once a frame.</summary>
        internal static void OnUpdate()
        {
            KeyValuePair<HTTPRequest, Task>[] sent = pending.ToArray();
            pending.Clear();
            foreach (KeyValuePair<HTTPRequest, Task> p in sent)
            {
                p.Value.Wait();
                if (p.Key.Callback != null) p.Key.Callback(p.Key, p.Key.Response);
            }
        }

        /// <summary>Aborts the requests in flight; their callbacks get a response without an answer.</summary>
        public static void OnQuit()
        {
            quit.Cancel();
            quit = new CancellationTokenSource();
        }
    }

    public class HTTPUpdateDelegator : MonoBehaviour
    {
        void Update() { HTTPManager.OnUpdate(); }
    }
}
