using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using BestHTTP;
using ProtoBuf;
using rallario;
using UnityEngine;

namespace Net
{
    /// <summary>
    /// Talks to the game server. A request goes out as an HTTP POST to HttpConfig.URL, after the ones
    /// sent before it: its MsgHead, length-prefixed, then the encoded body. Replies are handed out in
    /// Update, on the frame after the send and in the order sent, to the request's own handler if it
    /// has one, else to the listeners of the reply's code. A failed, refused or late reply reaches
    /// them as null.
    /// </summary>
    public class HttpHelper : MonoBehaviour
    {
        public delegate void HandlerDelegate(Message msg);

        private class Request
        {
            public int code;
            public HandlerDelegate handler;
            public bool block;
            public Task<byte[]> reply;
        }

        private static HttpHelper hh;
        // The game server is reached directly, never through a proxy of the environment.
        private static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false });
        private static Task<byte[]> lastReply = Task.FromResult<byte[]>(null);

        private Dictionary<int, HandlerDelegate> listeners = new Dictionary<int, HandlerDelegate>();
        private Queue<Request> requests = new Queue<Request>();

        /// <summary>
        /// Created on first use on its own object, which survives scene loads.
        /// </summary>
        public static HttpHelper HH
        {
            get
            {
                if (hh == null)
                {
                    GameObject go = new GameObject("HttpHelper");
                    DontDestroyOnLoad(go);
                    hh = go.AddComponent<HttpHelper>();
                }
                return hh;
            }
        }

        public void AddListener(CSCmdType code, HandlerDelegate handler)
        {
            HandlerDelegate old;
            listeners.TryGetValue((int)code, out old);
            listeners[(int)code] = old + handler;
        }

        public void RemoveListener(CSCmdType code, HandlerDelegate handler)
        {
            HandlerDelegate old;
            if (listeners.TryGetValue((int)code, out old))
            {
                listeners[(int)code] = old - handler;
            }
        }

        public void SendMsg(CSCmdType code, IExtensible body, bool block = false)
        {
            SendMsg(code, body, null, block, 10f);
        }

        /// <summary>
        /// block shows the blocking overlay until the reply is handed out; timeout is in seconds.
        /// </summary>
        public void SendMsg(CSCmdType code, IExtensible body, HandlerDelegate handler, bool block, float timeout)
        {
            MsgHead head = new MsgHead();
            head.cmd = (int)code;
            MemoryStream stream = new MemoryStream();
            Serializer.SerializeWithLengthPrefix(stream, head, PrefixStyle.Base128);
            Serializer.NonGeneric.Serialize(stream, body);
            byte[] data = stream.ToArray();
            string url = HttpConfig.URL;

            if (block)
            {
                Blocking().Show();
            }
            Request request = new Request();
            // A reply's code is its request's plus one.
            request.code = (int)code + 1;
            request.handler = handler;
            request.block = block;
            // Each post waits for the one before, so the server sees requests in the order sent.
            request.reply = lastReply = lastReply.ContinueWith(previous => Post(url, data, timeout));
            requests.Enqueue(request);
        }

        /// <summary>
        /// A plain GET of url + param through BestHTTP, whose callback gets the response. block shows
        /// the overlay; the callback closes it.
        /// </summary>
        public void SendGetMsg(string param, OnRequestFinishedDelegate callback, bool block, string url)
        {
            if (block)
            {
                Blocking().Show();
            }
            new HTTPRequest(new Uri(url + param), callback).Send();
        }

        private static byte[] Post(string url, byte[] data, float timeout)
        {
            try
            {
                using (CancellationTokenSource cancel = new CancellationTokenSource(TimeSpan.FromSeconds(timeout)))
                {
                    HttpResponseMessage response = client.PostAsync(url, new ByteArrayContent(data), cancel.Token).Result;
                    return response.IsSuccessStatusCode ? response.Content.ReadAsByteArrayAsync().Result : null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The overlay is made on the first blocking request, once the UI manager exists.
        /// </summary>
        private static UIBlocking Blocking()
        {
            if (UIBlocking.Instance == null)
            {
                new UIBlocking().Init();
            }
            return UIBlocking.Instance;
        }

        private static Message Decode(byte[] data)
        {
            if (data == null)
            {
                return null;
            }
            try
            {
                MemoryStream stream = new MemoryStream(data);
                MsgHead head = Serializer.DeserializeWithLengthPrefix<MsgHead>(stream, PrefixStyle.Base128);
                byte[] body = new byte[data.Length - stream.Position];
                Array.Copy(data, stream.Position, body, 0, body.Length);
                return new Message(head, body);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Waits for each request sent before this frame, so every reply lands on the next frame.
        /// Requests sent by a handler wait for the frame after.
        /// </summary>
        void Update()
        {
            for (int n = requests.Count; n > 0; n--)
            {
                Request request = requests.Dequeue();
                Message msg = Decode(request.reply.Result);
                if (request.block)
                {
                    UIBlocking.Instance.Close();
                }
                if (request.handler != null)
                {
                    request.handler(msg);
                    continue;
                }
                HandlerDelegate listener;
                if (listeners.TryGetValue(msg != null ? msg.Head.cmd : request.code, out listener) && listener != null)
                {
                    listener(msg);
                }
            }
        }
    }
}
