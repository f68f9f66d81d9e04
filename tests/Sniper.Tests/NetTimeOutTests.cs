using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using RenvoRa;
using Sniper.ProtoBuf;
using UnityEngine;
using Xunit;

namespace Sniper.Tests
{
    [Collection("game data")]
    public class NetTimeOutTests
    {
        [Fact]
        public void TimedOutRequestIsResentUntilAnsweredOnlyWhereSendMsgHandleSaysSo()
        {
            PlayerLoop.LogEnabled = false;
            PlayerLoop.PersistentDataPath = Session.NewFolder();
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            GameSetting.ServerHost = "127.0.0.1";
            GameSetting.ServerPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            new GameObject("SniperNetWork").AddComponent<SniperNetWork>();   // the game's error handling of an answer goes through it
            var net = new NetMgr();
            net.ConnectServer();
            NetworkStream server = listener.AcceptTcpClient().GetStream();
            var received = new List<int>();
            new Thread(() => {     // client frames: 4-byte length, 4-byte code, body
                var head = new byte[8];
                try {
                    while (true) {
                        for (int n = 0; n < 8; ) n += server.Read(head, n, 8 - n);
                        int len = head[0] << 24 | head[1] << 16 | head[2] << 8 | head[3];
                        var rest = new byte[len - 4];
                        for (int n = 0; n < rest.Length; ) n += server.Read(rest, n, rest.Length - n);
                        lock (received) received.Add(head[4] << 24 | head[5] << 16 | head[6] << 8 | head[7]);
                    }
                } catch { }
            }) { IsBackground = true }.Start();
            for (int i = 0; i < 500 && net.M_ConnectState == ConnectState.CONNNECTING; i++) Thread.Sleep(10);
            Assert.Equal(ConnectState.CONNECTEDSUCESS, net.M_ConnectState);

            byte[] body = CCRequireDataRequest.CreateBuilder().SetId("1").Build().ToByteArray();
            net.Request(Msg.MSG_REQUIRE_DATA_REQUEST, body, 1);   // OnTimeOut: re-sent
            net.Request(Msg.MSG_GET_MAILS_REQUEST, body, 1);      // OnTimeOut: nothing
            Run(net, 2.5f);
            int resent;
            lock (received) {
                resent = received.FindAll(c => c == (int)Msg.MSG_REQUIRE_DATA_REQUEST).Count;
                Assert.Single(received.FindAll(c => c == (int)Msg.MSG_GET_MAILS_REQUEST));
            }
            Assert.True(resent >= 2, "sent " + resent + " times");

            // the answer (request code + 1000) ends the wait: no more re-sends
            byte[] answer = CCRequireDataResponse.CreateBuilder().SetResult((int)State.ResponseResult.ErrorInvalid).Build().ToByteArray();
            var frame = new List<byte> { 0, (byte)(12 + answer.Length), 0, 0, 0, 0, 0, 0, 0, 1, 0, 0, 4, 78 };   // 1102
            frame.AddRange(answer);
            server.Write(frame.ToArray(), 0, frame.Count);
            Run(net, 0.3f);
            lock (received) resent = received.Count;
            Run(net, 1.5f);
            lock (received) Assert.Equal(resent, received.Count);
            net.Dispose();
            listener.Stop();
        }

        static void Run(NetMgr net, float seconds)
        {
            var clock = Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < seconds) {
                net.Update();
                Thread.Sleep(10);
            }
        }
    }
}
