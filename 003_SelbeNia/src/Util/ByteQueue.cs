/*
 * Circular byte buffer that grows when it fills up. Bytes are stored from front up to one before
 * tail, wrapping at the array end, and front equal to tail means empty. Enqueue therefore grows
 * the array before tail can land on front. FindByte and FindPattern return raw array indices that
 * callers hand back to Dequeue, Remove and Peek. A resize of wrapped data moves the upper segment,
 * so indices taken before an Enqueue can go stale. Public members lock the instance, and nested
 * calls are allowed because Monitor locks are reentrant.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SelbeNia.Util
{
    public class ByteQueue
    {
        /// <summary>
        /// Starting capacity and also the growth step: Resize always adds a whole multiple of this
        /// size.
        /// </summary>
        private const int DEFAULT_QUEUE_SIZE = 8 * 1024;
        private const bool DEBUG = false;

        private byte[] m_Data;
        /// <summary>
        /// Array index of the oldest stored byte.
        /// </summary>
        private int m_nFront = 0;
        /// <summary>
        /// Array index where the next byte will be written, one past the newest byte.
        /// </summary>
        private int m_nTail = 0;
        public ByteQueue() { m_Data = new byte[ByteQueue.DEFAULT_QUEUE_SIZE]; m_nFront = 0; m_nTail = 0; }
        public int Front { get { return m_nFront; } }
        public int Tail { get { return m_nTail; } }
        public int BufferSize { get { return m_Data.Length; } }
        /// <summary>
        /// With an 8192-byte array, front 8000 and tail 100, Count is 8192 + 100 - 8000 = 292.
        /// </summary>
        public int Count { get { return GetCount(m_nFront, m_nTail); } }

        /// <summary>
        /// Clear buffer
        /// </summary>
        public void Clear() { lock (this) { m_nFront = m_nTail = 0; } }

        /// <summary>
        /// Wrap position into the buffer.
        /// </summary>
        public int GetNext(int pos) { lock (this) { return pos % m_Data.Length; } }

        /// <summary>
        /// Get count of bytes between start and end
        /// </summary>
        public int GetCount(int start, int end)
        {
            lock (this)
            {
                // Equal positions count as zero bytes, never as a full array. An end below start
                // means the range wraps past the array end.
                return start <= end ? end - start : m_Data.Length + end - start;
            }
        }

        /// <summary>
        /// Check for <paramref name="pos"/> in [front, tail).
        /// </summary>
        public bool IsRange(int pos)
        {
            lock (this)
            {
                // In wrapped data the stored bytes form two segments, [0, tail) and [front, array
                // end). An empty queue matches no position.
                return m_nFront <= m_nTail ? (m_nFront <= pos && pos < m_nTail) : (0 <= pos && pos < m_nTail || m_nFront <= pos && pos < m_Data.Length);
            }
        }

        /// <summary>
        /// Check for <paramref name="pos"/> in (front, tail].
        /// </summary>
        public bool isLength(int pos)
        {
            lock (this)
            {
                // Accepts exclusive end positions. The front itself is never accepted, so a
                // dequeue or remove always covers at least one byte. Tail is accepted, and so is
                // index 0 in wrapped data.
                return m_nFront <= m_nTail ? m_nFront < pos && !(pos > m_nTail) : 0 <= pos && pos <= m_nTail || m_nFront < pos && pos < m_Data.Length;
            }
        }

        public void Enqueue(byte[] data) { this.Enqueue(data, 0, data.Length); }
        public void Enqueue(byte[] data, int length) { this.Enqueue(data, 0, length); }
        public void Enqueue(byte[] data, int offset, int length)
        {
            lock (this)
            {
                // Null or empty input and an offset past the data are ignored.
                if (data == null || length == 0) { return; }
                if (data.Length <= offset) { return; }
                // A negative or too-large length is clamped to the rest of the array, so offset 4
                // and length 20 on 10 bytes copy 6.
                if (length < 0 || length > data.Length - offset) { length = data.Length - offset; }

                int end = m_nTail + length;
                if (m_nFront <= m_nTail)
                {
                    // The block fits before the array end, so it is copied in one piece.
                    if (end < m_Data.Length)
                    {
                        Array.Copy(data, offset, m_Data, m_nTail, length);
                    }
                    else
                    {
                        // Resize is called when the wrapped end would reach front, or a block longer
                        // than the array would wrap more than once. Landing exactly on front would
                        // make full look the same as empty.
                        if (end - m_Data.Length >= m_nFront) { Resize(length); }
                        // A resize of non-wrapped data keeps the indices, so the block may now fit
                        // entirely. Otherwise it is split between the array end and index 0.
                        int size = Math.Min(m_Data.Length - m_nTail, length);
                        Array.Copy(data, offset, m_Data, m_nTail, size);
                        Array.Copy(data, offset + size, m_Data, 0, length - size);
                    }
                }
                else
                {
                    // In wrapped data the free gap runs from tail up to front. Resize moves front
                    // up by more than length, so after it the block fits as one straight copy.
                    if (end >= m_nFront) { Resize(length); }
                    Array.Copy(data, offset, m_Data, m_nTail, length);
                }
                // Landing exactly on the array end wraps tail to 0.
                m_nTail = (m_nTail + length) % m_Data.Length;
            }
        }
        public void Enqueue(byte value)
        {
            lock (this)
            {
                // The same rule as for blocks: the array is grown before tail would reach front.
                if ((m_nTail + 1) % m_Data.Length == m_nFront) { Resize(1); }
                m_Data[m_nTail] = value;
                m_nTail = (m_nTail + 1) % m_Data.Length;
            }
        }
        public void Enqueue(UInt16 value)
        {
            byte[] data = BitConverter.GetBytes(value);
            // Multi-byte integers are stored big-endian, so 0x1234 is queued as 12 34.
            if (BitConverter.IsLittleEndian) { Array.Reverse(data); }
            Enqueue(data);
        }
        public void Enqueue(UInt32 value)
        {
            byte[] data = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian) { Array.Reverse(data); }
            Enqueue(data);
        }

        /// <summary>
        /// On an empty queue front is not in range, so this returns null.
        /// </summary>
        public byte[] Dequeue() { return this.Dequeue(m_nFront, m_nTail); }
        public byte[] Dequeue(int end) { return this.Dequeue(m_nFront, end); }
        /// <summary>
        /// Returns a copy of the bytes from start up to, but not including, end, or null on bad
        /// positions. All bytes from the old front up to end are consumed, including any before
        /// start.
        /// </summary>
        public byte[] Dequeue(int start, int end)
        {
            lock (this)
            {
                if (!IsRange(start)) { SelbeNia.Diagnostics.ATrace.WriteLine("ERROR. Dequeue({0}, {1}) - Failed to invalid position [{2}, {3}, {4}]", start, end, m_nFront, m_nTail, Count); return null; }
                if (!isLength(end)) { SelbeNia.Diagnostics.ATrace.WriteLine("ERROR. Dequeue({0}, {1}) - Failed to invalid length [{2}, {3}, {4}]", start, end, m_nFront, m_nTail, Count); return null; }

                int count = GetCount(start, end);
                byte[] data = new byte[count];
                if (m_nFront <= m_nTail)
                {
                    // start => front < tail < m_Data.Length
                    Array.Copy(m_Data, start, data, 0, count);
                }
                else
                {
                    if (start >= m_nFront && start < m_Data.Length && end >= m_nFront && end < m_Data.Length)
                    {
                        // start => front < m_Data.Length
                        Array.Copy(m_Data, start, data, 0, count);
                    }
                    else if (start >= m_nFront && start < m_Data.Length && end >= 0 && end <= m_nTail)
                    {
                        // start => front < tail
                        // front < m_Data.Length
                        int size = m_Data.Length - start;
                        // Example with an 8192-byte array, front 8100 and tail 50: start 8150 and
                        // end 20 give 62 bytes. The first 42 come from 8150 to 8191 and the
                        // remaining 20 from index 0.
                        Array.Copy(m_Data, start, data, 0, size);
                        Array.Copy(m_Data, 0, data, size, data.Length - size);
                    }
                    else if (start >= 0 && start < m_nTail && end >= 0 && end <= m_nTail)
                    {
                        // start => front < tail < m_Data.Length
                        Array.Copy(m_Data, start, data, 0, count);
                    }
                    else
                    {
                        SelbeNia.Diagnostics.ATrace.WriteLine("ERROR. Dequeue({0}, {1}) - Failed to copy data [{2}, {3}, {4}]", start, end, m_nFront, m_nTail, Count);
                        return null;
                    }
                }
                // Moving front past the copied bytes frees them, and the modulo wraps an end at
                // the array length to 0.
                m_nFront = (start + count) % m_Data.Length;

                return data;
            }
        }

        public bool Remove(int pos)
        {
            lock (this)
            {
                if (!isLength(pos)) { SelbeNia.Diagnostics.ATrace.WriteLine("ERROR. Remove({0}) - Failed to invalid length [{1}, {2}, {3}]", pos, m_nFront, m_nTail, Count); return false; }
                // Drops every byte before pos, so pos becomes the new front. It must lie in
                // (front, tail].
                m_nFront = pos % m_Data.Length;
                return true;
            }
        }

        public int FindPattern(byte[] pattern) { return this.FindPattern(m_nFront, pattern); }
        /// <summary>
        /// Returns the array index where the first full match starts, or -1. The pattern must have
        /// at least one byte.
        /// </summary>
        public int FindPattern(int pos, byte[] pattern)
        {
            lock (this)
            {
                int nPos = -1;
                int findPos = -1;
                bool found = false;

                while (IsRange(pos))
                {
                    // IndexOf scans only toward the array end and does not wrap, so a hit can lie
                    // outside the stored range. The following range check rejects it.
                    findPos = IndexOf(m_Data, pattern[0], pos);
                    if (IsRange(findPos))
                    {
                        found = true;
                        for (int i = 0; i < pattern.Length; i++)
                        {
                            nPos = (findPos + i) % m_Data.Length;
                            // Matching bytes may wrap past the array end, but reaching tail means
                            // the pattern runs beyond the stored data.
                            if (nPos == m_nTail || pattern[i] != m_Data[nPos]) { found = false; break; }
                        }
                        if (found) { break; }
                    }
                    // The scan restarts one past pos, not one past the rejected hit. Leaving the
                    // stored range ends the search with -1.
                    pos = (pos + 1) % m_Data.Length;
                    if (!IsRange(pos)) { findPos = -1; break; }
                }

                return findPos;
            }
        }

        public int FindByte(byte data) { return this.FindByte(m_nFront, data); }
        public int FindByte(int pos, byte data)
        {
            lock (this)
            {
                int findPos = -1;
                if (IsRange(pos))
                {
                    findPos = IndexOf(m_Data, data, pos);
                    // In wrapped data, a search from the upper part goes on from the array start.
                    if (findPos < 0 && pos >= m_nFront && m_nFront > m_nTail) { findPos = IndexOf(m_Data, data, 0); }
                    // A hit beyond tail or in the free gap is rejected.
                    if (IsRange(findPos)) { return findPos; }
                }
                return -1;
            }
        }

        public byte PeekFront() { return this.Peek(m_nFront); }
        public byte Peek(int pos)
        {
            lock (this)
            {
                // Positions outside the stored bytes read as 0, which cannot be told apart from a
                // stored zero byte.
                if (!IsRange(pos)) { return 0; }
                return m_Data[pos];
            }
        }

        private int IndexOf(byte[] array, byte data, int pos)
        {
            lock (this)
            {
                for (int i = pos; i < array.Length; i++)
                {
                    if (array[i] == data) { return i; }
                }
                return -1;
            }
        }

        private void Resize(int length)
        {
            lock (this)
            {
                byte[] temp = null;
                // Rounds growth up to whole blocks: length 100 adds 8192 and length 8192 adds
                // 16384, always more than length.
                int resize = (length / ByteQueue.DEFAULT_QUEUE_SIZE + 1) * ByteQueue.DEFAULT_QUEUE_SIZE;
                int size = 0;

                temp = new byte[m_Data.Length + resize];
		        if (m_nFront <= m_nTail)
		        {
                    // Unwrapped data keeps its indices, so front and tail stay valid.
                    if ((size = m_nTail - m_nFront) > 0) { Array.Copy(m_Data, m_nFront, temp, m_nFront, size); }
		        }
		        else
		        {
                    Array.Copy(m_Data, 0, temp, 0, m_nTail);
			        // In wrapped data the lower part stays at index 0 and the upper part moves to
			        // the end of the larger array. This widens the free gap after tail by resize.
			        Array.Copy(m_Data, m_nFront, temp, m_nFront + resize, m_Data.Length - m_nFront);
			        m_nFront += resize;
		        }
		        int nOld = m_Data.Length;
		        m_Data = temp;
		        SelbeNia.Diagnostics.ATrace.WriteLine("INFO. ByteQueue.Resize({0}) - [{1} => {2}]", length, nOld, m_Data.Length);
            }
        }
    }
}
