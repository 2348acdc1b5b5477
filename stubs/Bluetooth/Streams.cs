// Stand-in for WinRT Windows.Storage.Streams as Bluetooth.cs uses it: the buffer (IBuffer there, a
// plain byte buffer here), DataReader and DataWriter, strings written as UTF-8.
using System;
using System.IO;
using System.Text;

namespace Windows.Storage.Streams
{
    public class Buffer
    {
        internal readonly byte[] Bytes;

        internal Buffer(byte[] bytes)
        {
            Bytes = bytes;
        }
    }

    public class DataReader
    {
        private readonly byte[] _bytes;
        private int _position;

        private DataReader(byte[] bytes)
        {
            _bytes = bytes;
        }

        public uint UnconsumedBufferLength => (uint)(_bytes.Length - _position);

        public static DataReader FromBuffer(Buffer buffer)
        {
            return new DataReader(buffer.Bytes);
        }

        public void ReadBytes(byte[] value)
        {
            Array.Copy(_bytes, _position, value, 0, value.Length);
            _position += value.Length;
        }
    }

    public class DataWriter : IDisposable
    {
        private readonly MemoryStream _stream = new MemoryStream();

        /// <summary>
        /// Returns nothing here, while WinRT's WriteString returns the number of bytes written.
        /// </summary>
        public void WriteString(string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            _stream.Write(bytes, 0, bytes.Length);
        }

        public Buffer DetachBuffer()
        {
            var buffer = new Buffer(_stream.ToArray());
            _stream.SetLength(0);
            return buffer;
        }

        public void Dispose()
        {
            _stream.Dispose();
        }
    }
}
