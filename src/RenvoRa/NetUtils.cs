namespace RenvoRa
{
    /// <summary>
    /// 字节转换 (网络字节序, 高位在前): the frame fields of NetMessage and ReceiveThread
    /// </summary>
    public static class NetUtils
    {
        public static byte[] intToByteArray(int value)
        {
            return new byte[]
            {
                (byte)(value >> 24),
                (byte)(value >> 16),
                (byte)(value >> 8),
                (byte)value
            };
        }

        /// <summary> 2字节长度 (无符号) </summary>
        public static int byteArrayToShort(byte[] bytes)
        {
            return (bytes[0] << 8) | bytes[1];
        }

        public static int byteArrayToInt(byte[] bytes)
        {
            return (bytes[0] << 24) | (bytes[1] << 16) | (bytes[2] << 8) | bytes[3];
        }

        public static long byteArrayToLong(byte[] bytes)
        {
            long value = 0;
            for (int i = 0; i < 8; i++)
            {
                value = (value << 8) | bytes[i];
            }
            return value;
        }
    }
}
