/*
 * Exercises ByteQueue, a circular byte buffer, through its public members: ordered dequeue across
 * the array end, growth when full, search over wrapped data, and refusal of positions outside the
 * queued range. Each test first empties a queue at a chosen slot with QueueAt, so that later data
 * must wrap. A tail of 108 after 300 bytes queued from slot 8000 shows that the starting array
 * holds 8192 bytes. The positions checked below are slots in that array, not offsets from the
 * front.
 */
using System.Linq;
using System.Text;
using SelbeNia.Util;
using Xunit;

namespace AT288.Tests
{
    public class ByteQueueTests
    {
        private static byte[] Bytes(int count, byte value)
        {
            return Enumerable.Repeat(value, count).ToArray();
        }

        // Leaves an empty queue whose front and tail sit at position, so the next data wraps.
        private static ByteQueue QueueAt(int position)
        {
            ByteQueue queue = new ByteQueue();
            // Queuing position bytes and then dequeuing all of them moves both ends to slot
            // position and leaves no data.
            queue.Enqueue(Bytes(position, 0));
            queue.Dequeue();
            return queue;
        }

        [Fact]
        public void DataWrappingPastTheArrayEndComesOutInOrder()
        {
            ByteQueue queue = QueueAt(8000);
            byte[] data = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();

            queue.Enqueue(data);

            // 8000 + 300 = 8300, and 8300 - 8192 = 108, so the tail has wrapped to slot 108.
            Assert.Equal(108, queue.Tail);
            Assert.Equal(300, queue.Count);
            Assert.Equal(data, queue.Dequeue());
        }

        [Fact]
        public void AFullQueueGrowsAndKeepsItsData()
        {
            ByteQueue unwrapped = new ByteQueue();
            unwrapped.Enqueue(Bytes(8192, 7));
            Assert.Equal(8192, unwrapped.Count);
            // Queuing exactly 8192 bytes into a new queue already makes the array grow.
            Assert.True(unwrapped.BufferSize > 8192);
            Assert.Equal(Bytes(8192, 7), unwrapped.Dequeue());

            ByteQueue wrapped = QueueAt(8000);
            wrapped.Enqueue(Bytes(300, 1));
            // 300 + 8000 bytes exceed 8192 while the data is wrapped, so growth must lay out both
            // pieces in their original order.
            wrapped.Enqueue(Bytes(8000, 2));
            Assert.Equal(8300, wrapped.Count);
            Assert.Equal(Bytes(300, 1).Concat(Bytes(8000, 2)).ToArray(), wrapped.Dequeue());

            // A block longer than the whole array, queued from the middle of it.
            ByteQueue large = QueueAt(4000);
            byte[] block = Enumerable.Range(0, 13000).Select(i => (byte)i).ToArray();
            large.Enqueue(block);
            Assert.Equal(block, large.Dequeue());
        }

        [Fact]
        public void PatternsAndBytesAreFoundAcrossTheWrap()
        {
            // "\r\n" straddles the array end: '\r' in the last slot, '\n' in the first.
            ByteQueue queue = QueueAt(8000);
            queue.Enqueue(Encoding.ASCII.GetBytes(new string('a', 191) + "\r\n>T\r\n"));

            // The search returns the array slot of the pattern's first byte: 8000 + 191 = 8191.
            Assert.Equal(8191, queue.FindPattern(new byte[] { 0x0d, 0x0a }));
            // The second "\r\n" starts at slot 3, after '\n' at 0, '>' at 1 and 'T' at 2.
            Assert.Equal(3, queue.FindPattern(queue.GetNext(8192), new byte[] { 0x0d, 0x0a }));
            Assert.Equal(1, queue.FindPattern(new byte[] { (byte)'>', (byte)'T' }));
            Assert.Equal(1, queue.FindByte(0, (byte)'>'));
            Assert.Equal(1, queue.FindByte((byte)'>'));
            Assert.Equal(8191, queue.FindByte((byte)'\r'));
            // A search that starts at the tail finds nothing and gives -1.
            Assert.Equal(-1, queue.FindByte(queue.Tail, (byte)'>'));
        }

        [Fact]
        public void DequeueAndRemoveRefusePositionsOutsideTheData()
        {
            ByteQueue queue = QueueAt(100);
            queue.Enqueue(Bytes(10, 3));

            // The data sits in slots 100 to 110. A start before the front or an end past the tail
            // yields null and leaves the data queued.
            Assert.Null(queue.Dequeue(50, 105));
            Assert.Null(queue.Dequeue(100, 111));
            Assert.False(queue.Remove(100));
            Assert.False(queue.Remove(111));
            Assert.Equal(10, queue.Count);

            Assert.Equal(Bytes(5, 3), queue.Dequeue(105));
            Assert.True(queue.Remove(110));
            Assert.Equal(0, queue.Count);
        }
    }
}
