using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;
using WebSocket = NativeWebSocket.WebSocket;
using WebSocketState = NativeWebSocket.WebSocketState;

public class NotificationListenerTests : SceneTest
{
    /// <summary>
    /// Steps frames, with short sleeps, until the condition holds; about five seconds at most.
    /// </summary>
    private static bool StepUntil(Func<bool> condition)
    {
        // The condition is checked once more at the end, so a condition met on the last pass still
        // returns true.
        for (var watch = Stopwatch.StartNew(); !condition() && watch.ElapsedMilliseconds < 5000; Thread.Sleep(10))
        {
            EngineLoop.Step();
        }
        return condition();
    }

    /// <summary>
    /// The notification server: it answers every client (an earlier test's scene may still be
    /// connecting), sends each a notification once told to, and answers its close.
    /// </summary>
    private static async Task Serve(HttpListener server, Task send)
    {
        while (true)
        {
            var context = await server.GetContextAsync();
            // Each client gets its own task, so the accept loop keeps taking connections.
            _ = Task.Run(async () =>
            {
                var socket = (await context.AcceptWebSocketAsync(null)).WebSocket;
                await send;
                await socket.SendAsync(Encoding.UTF8.GetBytes("{\"title\":\"Mail\"}"), WebSocketMessageType.Text, true, CancellationToken.None);
                // Reads and drops any messages until the client's Close frame, then completes the
                // close handshake.
                while ((await socket.ReceiveAsync(new byte[1024], CancellationToken.None)).MessageType != WebSocketMessageType.Close)
                {
                }
                await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
            });
        }
    }

    [Fact]
    public void TheListenerConnectsToTheLocalServerDispatchesItsQueueAndClosesOnQuit()
    {
        using var server = new HttpListener();
        server.Prefixes.Add("http://127.0.0.1:1343/ws/");
        server.Start();
        // RunContinuationsAsynchronously keeps SetResult from running the server's sends on the
        // test thread.
        var send = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        _ = Task.Run(() => Serve(server, send.Task));
        try
        {
            Startup.BuildScene();
            Frames(1);
            var received = new List<string>();
            var ws = Field<WebSocket>(Find<NotificationListener>("/NotificationListener"), "ws");
            ws.OnMessage += message => received.Add(Encoding.UTF8.GetString(message));

            Assert.True(StepUntil(() => ws.State == WebSocketState.Open && logs.Contains("Log: WebSocket connection open!")));
            send.SetResult();
            StepUntil(() => received.Count > 0);
            Assert.Equal(new[] { "{\"title\":\"Mail\"}" }, received);

            Application.Quit();
            // Application.Quit leads the listener to close, which logs Closed.
            Assert.True(StepUntil(() => logs.Contains("Log: Closed")));
        }
        finally
        {
            // Releases any handler still waiting on send, so its task can finish, before the
            // server stops.
            send.TrySetResult();
            server.Stop();
        }
    }

    [Fact]
    public void WithNoServerListeningTheListenerLogsTheError()
    {
        Startup.BuildScene();
        Frames(1);
        var ws = Field<WebSocket>(Find<NotificationListener>("/NotificationListener"), "ws");

        // With nothing on the port, the socket ends Closed with an Error! line logged, and the
        // open line is never logged.
        Assert.True(StepUntil(() => ws.State == WebSocketState.Closed && logs.Exists(l => l.StartsWith("Log: Error! "))));
        Assert.DoesNotContain("Log: WebSocket connection open!", logs);
    }
}
