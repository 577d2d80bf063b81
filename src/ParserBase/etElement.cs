/*
 * Holds one parsed element as a raw byte buffer and its length, with an ASCII text view that drops
 * trailing zero bytes; Dispose releases the buffer and marks the instance.
 */
using System;
using Lanrera.Utils;

namespace Lanrera.ParserBase
{
    public class etElement : IetElement, IDisposable
    {
        private byte[] _data;
        private int _size;
        public bool IsDisposed = false;

        public etElement(byte[] data)
        {
            _data = data;
            // A null buffer gives Size 0, so DataAsString returns an empty string instead of
            // touching the array.
            _size = ((data != null) ? data.Length : 0);
        }

        public byte[] Data
        {
            get { return _data;  }
        }

        public int Size
        {
            get { return _size; }
        }

        public string DataAsString
        {
            get { return (_data != null) ? BufferHelpers.GetString(_data, _size) : string.Empty; }
        }

        public void Dispose()
        {
            _data = null;
            _size = 0;
            IsDisposed = true;
        }
    }
}
