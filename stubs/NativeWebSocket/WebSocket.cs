// Stand-in for the WebSocket client library (NativeWebSocket), on .NET's ClientWebSocket: Connect
// raises OnOpen, or OnError when it fails, then queues what arrives until the socket closes;
// DispatchMessageQueue hands the queue to OnMessage on the caller's thread.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;

namespace NativeWebSocket
{
    public enum WebSocketState { Connecting, Open, Closing, Closed }

    public class WebSocket
    {
        private readonly Uri uri;
        private readonly ClientWebSocket socket = new ClientWebSocket();
        private readonly ConcurrentQueue<byte[]> queue = new ConcurrentQueue<byte[]>();
        private bool closing;

        public WebSocket(string url)
        {
            uri = new Uri(url);
        }

        public event Action OnOpen;
        public event Action<string> OnError;
        public event Action<byte[]> OnMessage;

        public WebSocketState State => socket.State switch
        {
            System.Net.WebSockets.WebSocketState.Connecting => WebSocketState.Connecting,
            System.Net.WebSockets.WebSocketState.Open => WebSocketState.Open,
            System.Net.WebSockets.WebSocketState.CloseSent or System.Net.WebSockets.WebSocketState.CloseReceived => WebSocketState.Closing,
            _ => WebSocketState.Closed,
        };

        public async Task Connect()
        {
            try
            {
                await socket.ConnectAsync(uri, CancellationToken.None);
                OnOpen?.Invoke();
                var buffer = new byte[4096];
                while (socket.State == System.Net.WebSockets.WebSocketState.Open)
                {
                    using var message = new MemoryStream();
                    WebSocketReceiveResult result;
                    do
                    {
                        result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                        message.Write(buffer, 0, result.Count);
                    }
                    while (!result.EndOfMessage);
                    // A close frame ends the loop with no event, because this stub has no OnClose.
                    // NativeWebSocket raises OnClose with a close code when the socket closes.
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        break;
                    }
                    queue.Enqueue(message.ToArray());
                }
            }
            catch (Exception e)
            {
                if (!closing)
                {
                    OnError?.Invoke(e.Message);
                }
            }
        }

        public void DispatchMessageQueue()
        {
            while (queue.TryDequeue(out var message))
            {
                OnMessage?.Invoke(message);
            }
        }

        public async Task Close()
        {
            closing = true;
            if (socket.State == System.Net.WebSockets.WebSocketState.Open)
            {
                await socket.CloseAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
            }
        }
    }
}
