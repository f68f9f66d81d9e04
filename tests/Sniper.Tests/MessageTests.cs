using System.Collections.Generic;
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
    public class MessageTests
    {
        [Fact]
        public void SceneDataRequestSentThroughNetMgrParsesBackWithItsNestedAndRepeatedFields()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            GameSetting.ServerHost = "127.0.0.1";
            GameSetting.ServerPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            var netMgr = new NetMgr();
            netMgr.ConnectServer();
            var server = listener.AcceptTcpClient();
            for (int i = 0; i < 100 && netMgr.M_ConnectState != ConnectState.CONNECTEDSUCESS; i++) Thread.Sleep(20);

            var sub = CCTargetSubObject.CreateBuilder().SetName("Carrier").Build();
            var info = new TargetProperties.TargetInfo(new[] { 10, 9 }, new[] { 0, 1 }) { radius = new[] { 0.05f, 0.1f }, center = new Vector3(1, 2, -50) };
            netMgr.SendSceneDataRequest(new Vector3(0, 1.5f, -50), new Vector3(0, 180, 0), 3, new List<CCTargetSubObject> { sub }, new List<TargetProperties.TargetInfo> { info });

            var stream = server.GetStream();
            var head = new byte[8];
            for (int n = 0; n < 8; ) n += stream.Read(head, n, 8 - n);
            int length = NetUtils.byteArrayToInt(new[] { head[0], head[1], head[2], head[3] }) - 4;
            Assert.Equal((int)Msg.MSG_SCENE_VERIFICATION_DATA_REQUEST, NetUtils.byteArrayToInt(new[] { head[4], head[5], head[6], head[7] }));
            var body = new byte[length];
            for (int n = 0; n < length; ) n += stream.Read(body, n, length - n);
            netMgr.Close();

            CCPVPSceneDataRequest request = CCPVPSceneDataRequest.ParseFrom(body);
            Assert.Equal(-50f, request.TargetInitPos.Z);
            Assert.Equal(180f, request.PlayerInitEuler.Y);
            Assert.Equal(3, request.SceneMaxVerticalDis);
            Assert.Equal("Carrier", request.GetTargetConstructObjects(0).Name);
            Assert.False(request.GetTargetConstructObjects(0).HasMoveStyle);
            CCTargetProperties properties = request.GetTargetProperties(0);
            Assert.Equal(new[] { 0.05f, 0.1f }, properties.RadiusList);
            Assert.Equal(new[] { 10, 9 }, properties.RingNumberList);
            Assert.Equal(2f, properties.Center.Y);
        }
    }
}
