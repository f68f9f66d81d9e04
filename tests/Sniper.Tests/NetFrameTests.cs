using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using RenvoRa;
using Xunit;

namespace Sniper.Tests
{
    public class NetFrameTests
    {
        [Fact]
        public void FramesSplitAcrossReadsAndJoinedInOneReadAreEachReceivedWhole()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var client = new TcpClient();
            client.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
            var server = listener.AcceptTcpClient();
            var queue = new Queue<NetMessage>();
            var receiver = new ReceiveThread(queue, client.GetStream());
            receiver.Start();

            // server to client: 2-byte length (id + code + body), 8-byte transaction id, 4-byte code, body
            byte[] first = { 0, 15, 0, 0, 0, 0, 0, 0, 0, 7, 0, 0, 3, 232, 10, 1, 65 };
            byte[] second = { 0, 12, 0, 0, 0, 0, 0, 0, 0, 8, 0, 0, 3, 233 };
            var stream = server.GetStream();
            stream.Write(first, 0, 5);
            Thread.Sleep(100);
            stream.Write(first, 5, first.Length - 5);
            var both = new byte[second.Length + first.Length];
            second.CopyTo(both, 0);
            first.CopyTo(both, second.Length);
            stream.Write(both, 0, both.Length);

            for (int i = 0; i < 100 && queue.Count < 3; i++) Thread.Sleep(20);
            server.Close();     // the server ends the connection: the thread sees it and stops
            for (int i = 0; i < 100 && receiver.IsProcessing; i++) Thread.Sleep(20);
            Assert.False(receiver.IsProcessing);
            receiver.Close();
            Assert.Equal(3, queue.Count);
            NetMessage a = queue.Dequeue(), b = queue.Dequeue(), c = queue.Dequeue();
            Assert.Equal(new long[] { 7, 8, 7 }, new[] { a.transactionId, b.transactionId, c.transactionId });
            Assert.Equal(new[] { 1000, 1001, 1000 }, new[] { a.msgCode, b.msgCode, c.msgCode });
            Assert.Equal(new byte[] { 10, 1, 65 }, a.content);
            Assert.Null(b.content);
        }

        [Fact]
        public void RequestFrameCarriesItsLengthCodeAndBody()
        {
            byte[] frame = new NetMessage(100, new byte[] { 8, 1 }).PackWithLength();
            Assert.Equal(new byte[] { 0, 0, 0, 6, 0, 0, 0, 100, 8, 1 }, frame);
        }
    }
}
