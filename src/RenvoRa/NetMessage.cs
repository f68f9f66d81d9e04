/*
 * Outgoing message form: Pack writes the encoded message code followed by the content bytes, and
 * PackWithLength puts an encoded total length in front of that. The transaction id is carried by
 * the object but written by neither method.
 */
using System;

namespace RenvoRa
{
    public class NetMessage
    {
        public long transactionId;
        public int msgCode;
        public byte[] content;

        public NetMessage() { }

        public NetMessage(int msgCode, byte[] content)
        {
            this.msgCode = msgCode;
            this.content = content;
        }

        public NetMessage(long transactionId, int msgCode, byte[] content)
        {
            this.transactionId = transactionId;
            this.msgCode = msgCode;
            this.content = content;
        }

        public virtual byte[] Pack()
        {
            #region message
            byte[] msgCodebytes = NetUtils.intToByteArray(msgCode);
            // Content must not be null; an empty array gives a buffer holding only the code.
            int length = msgCodebytes.Length + content.Length;
            byte[] send = new byte[length];
            Array.Copy(msgCodebytes, 0, send, 0, msgCodebytes.Length);
            Array.Copy(content, 0, send, msgCodebytes.Length, content.Length);
            DebuggerUtil.Log("[NetMessage]: pack length=" + length);
            #endregion

            return send;
        }

        public virtual byte[] PackWithLength()
        {
            #region message
            byte[] msgCodebytes = NetUtils.intToByteArray(msgCode);
            int length = msgCodebytes.Length + content.Length;
            // The prefix counts code and content but not itself: with a 4-byte code and 10 content
            // bytes it encodes 14 and the buffer is 18 bytes. The fixed offset 4 relies on both
            // conversions yielding 4 bytes.
            byte[] lengthbytes = NetUtils.intToByteArray(length);
            byte[] send = new byte[length + 4];
            Array.Copy(lengthbytes, 0, send, 0, lengthbytes.Length);
            Array.Copy(msgCodebytes, 0, send, 4, msgCodebytes.Length);
            Array.Copy(content, 0, send, msgCodebytes.Length + 4, content.Length);
            DebuggerUtil.Log("[NetMessage]: pack length=" + length);
            #endregion

            return send;
        }
    }
}
