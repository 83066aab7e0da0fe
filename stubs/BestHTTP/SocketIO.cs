// Stands in for BestHTTP's Socket.IO client (BestHTTP.SocketIO): SocketManager, its root Socket, Packet and
// Error, handing on to NuGet SocketIOClient 4.0.5 (socket.io 4.x, EIO 4). As in BestHTTP, every callback runs
// on the main thread (queued with EngineHost.Post), never on a pool thread; event arguments arrive decoded as
// BestHTTP.JSON.Json.Decode does; a lost connection gives "disconnect", then "reconnect_attempt" and
// "reconnecting" before each new try, "connect" and "reconnect" when it is back, "reconnect_failed" when the
// tries run out. Close() ends the connection without further callbacks.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BestHTTP.JSON;
using BestHTTP.SocketIO.Events;
using Newtonsoft.Json;
using UnityEngine;

namespace BestHTTP.SocketIO
{
    /// <summary>
    /// Holds only three packet types, while the library's enum also names Event, Ack and the binary
    /// kinds.
    /// </summary>
    public enum SocketIOEventTypes { Connect = 0, Disconnect = 1, Error = 4 }

    // User: a handler threw; Internal: the connection failed; Custom: an error the server sent.
    public enum SocketIOErrors { Internal = 4, User = 5, Custom = 6 }

    public sealed class Error
    {
        public SocketIOErrors Code { get; }
        /// <summary>
        /// This is internal here, so game code cannot read the message, while the library's Error
        /// exposes Message publicly. ToString still shows it.
        /// </summary>
        internal string Message { get; }
        internal Error(SocketIOErrors code, string message) { Code = code; Message = message; }
        public override string ToString() => Code + ": " + Message;
    }

    public sealed class Packet
    {
        /// <summary>
        /// This is internal here, while the library's Packet exposes EventName publicly, so code
        /// outside this assembly cannot read the event name from the packet.
        /// </summary>
        internal string EventName { get; }
        internal Packet(string eventName) { EventName = eventName; }
    }

    /// <summary>
    /// Its settings are internal fields with fixed defaults, so callers cannot change them. The
    /// library's SocketOptions makes Reconnection, ReconnectionAttempts, the two delays and Timeout
    /// public and settable.
    /// </summary>
    public sealed class SocketOptions
    {
        internal bool Reconnection = true;
        internal int ReconnectionAttempts = int.MaxValue;
        internal TimeSpan ReconnectionDelay = TimeSpan.FromSeconds(1);
        internal TimeSpan ReconnectionDelayMax = TimeSpan.FromSeconds(5);
        internal TimeSpan Timeout = TimeSpan.FromSeconds(20);
    }

    public sealed class Socket
    {
        readonly Dictionary<string, List<SocketIOCallback>> handlers = new Dictionary<string, List<SocketIOCallback>>();
        readonly SocketManager manager;
        internal Socket(SocketManager manager) { this.manager = manager; }

        public bool IsOpen { get; internal set; }

        public void On(SocketIOEventTypes type, SocketIOCallback callback) => On(type.ToString().ToLowerInvariant(), callback);

        public void On(string eventName, SocketIOCallback callback)
        {
            if (!handlers.TryGetValue(eventName, out var list)) handlers[eventName] = list = new List<SocketIOCallback>();
            list.Add(callback);
        }

        public void Emit(string eventName, params object[] args) => manager.Send(eventName, args ?? new object[] { null });

        internal void Deliver(string eventName, params object[] args)
        {
            if (!handlers.TryGetValue(eventName, out var list)) return;
            foreach (var callback in list.ToArray())
            {
                try
                {
                    callback(this, new Packet(eventName), args);
                }
                catch (Exception e)
                {
                    Debug.LogError("Socket.IO handler of '" + eventName + "' threw: " + e);
                    if (eventName != "error") Deliver("error", new Error(SocketIOErrors.User, e.Message));
                }
            }
        }
    }

    public sealed class SocketManager
    {
        static readonly List<SocketManager> live = new List<SocketManager>();
        readonly Uri server;
        readonly string path;
        readonly SocketOptions options;
        readonly List<(string name, object[] args)> offline = new List<(string, object[])>();
        SocketIOClient.SocketIO client;
        GameObject marker; // "HTTP Update Delegator": gone after EngineHost.Reset, which ends this manager
        Task sending = Task.CompletedTask;
        int generation, attempts;
        bool open, connectedBefore;

        public Socket Socket { get; }

        public SocketManager(Uri uri, SocketOptions options)
        {
            foreach (var old in live.ToArray())
                if (old.marker == null) old.Close(true);
            server = new Uri(uri.GetLeftPart(UriPartial.Authority));
            path = uri.AbsolutePath.TrimEnd('/');
            if (path.Length == 0) path = "/socket.io";
            this.options = options ?? new SocketOptions();
            Socket = new Socket(this);
        }

        public void Open()
        {
            if (open) return;
            open = true;
            attempts = 0;
            connectedBefore = false;
            generation++;
            if (marker == null)
            {
                marker = GameObject.Find("HTTP Update Delegator") ?? new GameObject("HTTP Update Delegator");
                UnityEngine.Object.DontDestroyOnLoad(marker);
            }
            live.Add(this);
            Connect();
        }

        public void Close() => Close(false);

        void Close(bool wait)
        {
            if (!open) return;
            open = false;
            generation++;
            live.Remove(this);
            Socket.IsOpen = false;
            offline.Clear();
            var c = client;
            client = null;
            if (c != null)
            {
                var done = Drop(c);
                if (wait) done.Wait(TimeSpan.FromSeconds(2));
            }
        }

        void Connect()
        {
            var c = new SocketIOClient.SocketIO(server, new SocketIOClient.SocketIOOptions
            {
                Path = path,
                Reconnection = false,
                ConnectionTimeout = options.Timeout,
            });
            client = c;
            int gen = generation;
            c.OnConnected += (s, e) => Post(gen, () => OnConnected(c));
            c.OnDisconnected += (s, reason) => Post(gen, () => OnLost(c));
            c.OnError += (s, message) => Post(gen, () => { if (c == client) Socket.Deliver("error", new Error(SocketIOErrors.Custom, message)); });
            c.OnAny((name, ctx) =>
            {
                var args = ToArgs(name, ctx.RawText);
                Post(gen, () => { if (c == client) Socket.Deliver(name, args); });
                return Task.CompletedTask;
            });
            c.ConnectAsync().ContinueWith(t =>
            {
                if (t.IsFaulted || t.IsCanceled)
                    Post(gen, () => OnFailed(c, t.Exception?.GetBaseException().Message ?? "connection timed out"));
            });
        }

        void OnConnected(SocketIOClient.SocketIO c)
        {
            if (c != client || Socket.IsOpen) return;
            attempts = 0;
            Socket.IsOpen = true;
            foreach (var (name, args) in offline) Send(name, args);
            offline.Clear();
            Socket.Deliver("connect");
            if (connectedBefore) Socket.Deliver("reconnect");
            connectedBefore = true;
        }

        void OnLost(SocketIOClient.SocketIO c)
        {
            if (c != client) return;
            client = null;
            Drop(c);
            if (Socket.IsOpen)
            {
                Socket.IsOpen = false;
                Socket.Deliver("disconnect");
            }
            Retry();
        }

        void OnFailed(SocketIOClient.SocketIO c, string message)
        {
            if (c != client) return;
            client = null;
            Drop(c);
            Socket.Deliver("error", new Error(SocketIOErrors.Internal, message));
            Retry();
        }

        void Retry()
        {
            if (!open) return;
            if (!options.Reconnection) { Close(); return; }
            if (++attempts > options.ReconnectionAttempts)
            {
                Socket.Deliver("reconnect_failed");
                Close();
                return;
            }
            var delay = TimeSpan.FromMilliseconds(Math.Min(options.ReconnectionDelay.TotalMilliseconds * attempts, options.ReconnectionDelayMax.TotalMilliseconds));
            int gen = generation;
            Task.Delay(delay).ContinueWith(_ => Post(gen, () =>
            {
                if (!open || client != null) return;
                Socket.Deliver("reconnect_attempt");
                Socket.Deliver("reconnecting");
                if (open && client == null) Connect();
            }));
        }

        internal void Send(string eventName, object[] args)
        {
            if (!open) return;
            if (!Socket.IsOpen) { offline.Add((eventName, args)); return; }
            var c = client;
            var data = new List<object>();
            foreach (var arg in args)
                data.Add(System.Text.Json.JsonSerializer.Deserialize<System.Text.Json.JsonElement>(JsonConvert.SerializeObject(arg)));
            sending = sending.ContinueWith(_ => c.EmitAsync(eventName, data), TaskScheduler.Default).Unwrap()
                .ContinueWith(t => { if (t.IsFaulted) Debug.LogError("Socket.IO emit '" + eventName + "' failed: " + t.Exception.GetBaseException().Message); });
        }

        static object[] ToArgs(string name, string rawText)
        {
            var list = Json.Decode(rawText) as List<object> ?? new List<object>();
            if (list.Count > 0 && list[0] as string == name) list.RemoveAt(0);
            return list.ToArray();
        }

        // Emits already handed on go out before the connection ends.
        Task Drop(SocketIOClient.SocketIO c) => Task.Run(async () =>
        {
            try { await sending; await Task.Delay(100); await c.DisconnectAsync(); } catch (Exception) { }
            c.Dispose();
        });

        void Post(int gen, Action action)
        {
            EngineHost.Post(() =>
            {
                if (gen != generation) return;
                if (marker == null) { Close(); return; }
                action();
            });
        }
    }
}
