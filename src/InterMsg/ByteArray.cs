/*
 * Serializes the protocol's frames. Writes grow the buffer and advance position, and length
 * records the furthest byte written. Rewinding position and writing again, as SendMsg does to
 * patch the frame head, overwrites in place without shrinking length. Reads throw
 * EndOfStreamException rather than run past length.
 */
using System;
using System.IO;

namespace InterMsg
{
    /// <summary>
    /// A growable byte buffer in the manner of AS3's ByteArray: ints are big-endian, reads and
    /// writes go at <c>position</c>, and <c>length</c> is the number of bytes written.
    /// </summary>
    public class ByteArray
    {
        /// <summary>
        /// This is capacity, not content: only the first length bytes hold data.
        /// </summary>
        byte[] mData = new byte[64];
        public int length = 0;
        public int position = 0;

        public ByteArray()
        {
        }

        public ByteArray(byte[] data)
        {
            writeBytes(data, 0, data.Length);
            // Rewound so that the copied bytes are read from their start.
            position = 0;
        }

        public int bytesAvailable
        {
            get { return length - position; }
        }

        public void writeInt(int value)
        {
            Reserve(4);
            mData[position] = (byte)(value >> 24);
            mData[position + 1] = (byte)(value >> 16);
            mData[position + 2] = (byte)(value >> 8);
            mData[position + 3] = (byte)value;
            Advance(4);
        }

        public int readInt()
        {
            if (bytesAvailable < 4)
                throw new EndOfStreamException();
            // The bytes are promoted to int before shifting, so 00 00 01 02 gives 258, and a top
            // byte of 0xFF gives a negative value.
            int value = (mData[position] << 24) | (mData[position + 1] << 16) | (mData[position + 2] << 8) | mData[position + 3];
            position += 4;
            return value;
        }

        public void writeBytes(byte[] bytes, int offset, int count)
        {
            Reserve(count);
            Buffer.BlockCopy(bytes, offset, mData, position, count);
            Advance(count);
        }

        public void readBytes(byte[] bytes, int offset, int count)
        {
            // A short read throws before copying, so position stays where it was.
            if (bytesAvailable < count)
                throw new EndOfStreamException();
            Buffer.BlockCopy(mData, position, bytes, offset, count);
            position += count;
        }

        public byte[] ToArray()
        {
            byte[] ret = new byte[length];
            Buffer.BlockCopy(mData, 0, ret, 0, length);
            return ret;
        }

        void Reserve(int count)
        {
            // For example, a 64-byte buffer at position 60 that is asked for 8 more grows to
            // max(128, 68) = 128.
            if (position + count > mData.Length)
                Array.Resize(ref mData, Math.Max(mData.Length * 2, position + count));
        }

        void Advance(int count)
        {
            position += count;
            if (position > length)
                length = position;
        }
    }
}
