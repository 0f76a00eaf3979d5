using System;
using System.Diagnostics;
using DG.Tweening;
using Newtonsoft.Json.Linq;
using NativeWebSocket;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using Debug = UnityEngine.Debug;

public class NotificationListener : MonoBehaviour
{
    public TMP_InputField notificationTextMesh;
    private CanvasGroup canvasGroup;
    private DG.Tweening.Sequence seq;
    private Process _process;
    WebSocket ws;
    private byte[] buffer = new byte[1024 * 4];

    public class JsonResponse
    {
        public string appname { get; set; }
        public string title { get; set; }
        public string body { get; set; }
    }

    private async void Awake()
    {
        seq = DOTween.Sequence().Append(canvasGroup.DOFade(1, 3)).SetLink(gameObject);
        seq.Pause();

        ws = new WebSocket("ws://127.0.0.1:1343" + "/ws");

        ws.OnOpen += () =>
        {
            Debug.Log("WebSocket connection open!");

        };

        ws.OnError += (e) =>
        {
            Debug.Log("Error! " + e);
        };

        await ws.Connect();
    }

    void Start()
    {
    }

    private void OnDestroy()
    {
        DisposeProcess();
    }

    private static void OnStandardOut(object sender, DataReceivedEventArgs e)
    {
    }

    private void DisposeProcess(object sender, System.EventArgs e)
    {
        DisposeProcess();

    }

    private void DisposeProcess()
    {
        if (_process == null)
        {
            return;
        }

        _process.CancelOutputRead();
        _process.OutputDataReceived -= new DataReceivedEventHandler(OnStandardOut);
        _process.Exited -= DisposeProcess;

        if (!_process.HasExited)
        {
            _process.StandardInput.Write("q");
            _process.WaitForExit();
        }
        _process.Close();
        _process.Dispose();

        _process = null;
    }

    private async void OnApplicationQuit()
    {
        DisposeProcess();

        if (ws != null)
        {
            await ws.Close();
            Debug.Log(ws.State);
        }

    }


    void Update()
    {

#if !UNITY_WEBGL || UNITY_EDITOR
        if (ws != null)
        ws.DispatchMessageQueue();

#endif
    }
}
