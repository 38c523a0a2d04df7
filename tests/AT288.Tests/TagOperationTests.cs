using System.Collections.Generic;
using System.Linq;
using System.Threading;
using AT288Lib.Net;
using AT288Reader;
using Xunit;
using static AT288.Tests.ReaderSession;

namespace AT288.Tests
{
    /// <summary>
    /// Reader's tag operations against the reader stand-in's field of three tags.
    /// </summary>
    public class TagOperationTests
    {
        /// <summary>
        /// Substring(4) below drops each value's first word, leaving the part from word 2 of the
        /// EPC bank, where the selection offset of 2 points.
        /// </summary>
        private const string TAG1 = "3000E20000000000000000000001";
        private const string TAG2 = "3000E20000000000000000000002";
        private const string TAG3 = "3000E20000000000000000000003";

        [Fact]
        public void InventoryReportsTheFieldInMultipleAndSingleMode()
        {
            using (ReaderSession session = new ReaderSession().Activate())
            {
                // Multiple mode is the default, and it sends ">f".
                Assert.Equal(new[] { TAG1, TAG2, TAG3 }, session.InventoryTags(null));
                Assert.Contains(">f", session.Commands);

                Assert.True(session.Reader.SetInventoryType(InventoryType.Single));
                // Waits until the mode change is confirmed, so the next Inventory already runs in
                // single mode.
                WaitFor(() => Last(session.PropertiesEx, e => e.Property == PropertyExType.InventoryMode) != null);
                session.Tags.Clear();
                Assert.True(session.Reader.Inventory());
                // A single inventory reports each of the three tags with no stop needed.
                WaitFor(() => Count(session.Tags) == 3);
                Assert.Contains(">e", session.Commands);
                Assert.All(session.Tags, tag => Assert.Equal(CommandType.Inventory6CSingle, tag.State));
            }
        }

        [Fact]
        public void MasksAndTheSelectionFilterNarrowTheInventory()
        {
            using (ReaderSession session = new ReaderSession().Activate())
            {
                Reader reader = session.Reader;
                Assert.True(reader.SetSelectionBank(MemoryType.EPC));
                Assert.True(reader.SetSelectionOffset(2));
                Assert.True(reader.SetSelectionAction(SelectionActionType.Matching));
                Assert.Equal(new[] { TAG2 }, session.InventoryTags(TAG2.Substring(4)));
                // The mask follows the inventory command after a space.
                Assert.Contains(">f " + TAG2.Substring(4), session.Commands);

                Assert.True(reader.SetSelectionAction(SelectionActionType.NonMatching));
                // NonMatching turns the same mask into a filter for the other two tags.
                Assert.Equal(new[] { TAG1, TAG3 }, session.InventoryTags(TAG2.Substring(4)));

                Assert.True(reader.SetSelectionAction(SelectionActionType.Matching));
                // An Or of two masks, both Matching, keeps TAG1 and TAG3.
                Assert.Equal(ResultCode.Success, session.Respond(() => reader.InventorySelection(
                    SelectionMaskOperationType.Or, TAG1.Substring(4), SelectionActionType.Matching, TAG3.Substring(4), SelectionActionType.Matching)));
                Assert.Equal(new[] { TAG1, TAG3 }, session.InventoryTags(null));
                // The inventory after that sees all three tags again: the selection filters only
                // one inventory.
                Assert.Equal(new[] { TAG1, TAG2, TAG3 }, session.InventoryTags(null));
            }
        }

        [Fact]
        public void ASecondInventoryWhileBusyIsRefused()
        {
            // A slow reader: the state frame that ends Busy comes after the second call.
            using (ReaderSession session = new ReaderSession(framePause: 600).Connect())
            {
                Assert.True(session.Reader.InventoryMultiple(null));
                Assert.Equal(CommandType.Busy, session.Reader.State);
                // While the reader is Busy, both inventory calls return false.
                Assert.False(session.Reader.InventoryMultiple(null));
                Assert.False(session.Reader.Inventory(null));
                Assert.True(session.Reader.StopOperation());
                WaitFor(() => Has(session.Actions, CommandType.StopOperation));
                Assert.Equal(1, session.Commands.Count(command => command == ">f"));
            }
        }

        [Fact]
        public void ReadMemoryGathersALongReadInOneEvent()
        {
            using (ReaderSession session = new ReaderSession().Activate())
            {
                // Six words of TID come back as 24 hex digits.
                string tid = session.ReadTagAfter(() => session.Reader.ReadMemory(MemoryType.TID, 0, 6));
                Assert.Equal("E2801100" + "0000000000000001", tid);

                string user = session.ReadTagAfter(() => session.Reader.ReadMemory(MemoryType.User, 0, 100));
                Assert.Equal(new string('0', 400), user);
                // 100 words are read in two requests, 64 words from offset 0 and the other 36 from
                // offset 64. One ReadTag event still carries all 400 digits.
                Assert.Contains(">r 3 0 64", session.Commands);
                Assert.Contains(">r 3 64 36", session.Commands);
                // The reader returns to StopOperation once the long read ends.
                WaitFor(() => session.Reader.State == CommandType.StopOperation);
            }
        }

        [Fact]
        public void WriteMemoryPadsChunksAndReadsBack()
        {
            using (ReaderSession session = new ReaderSession().Activate())
            {
                Reader reader = session.Reader;
                Assert.Equal(ResultCode.Success, session.Respond(() => reader.WriteMemory(MemoryType.User, 0, "ABCDE")));
                // "ABCDE" is padded with zeros to whole words: five digits become eight, that is
                // two words.
                Assert.Contains(">w 3 0 ABCDE000", session.Commands);
                Assert.Equal("ABCDE000", session.ReadTagAfter(() => reader.ReadMemory(MemoryType.User, 0, 2)));

                // An empty value is refused.
                Assert.False(reader.WriteMemory(MemoryType.User, 0, ""));
                Assert.Equal(ResultCode.MemoryOverrun, session.Respond(() => reader.WriteMemory(MemoryType.TID, 5, "11112222")));
            }

            // Before Activate the device version is unknown: there is no chunk size, and nothing is
            // written.
            using (ReaderSession session = new ReaderSession().Connect())
            {
                Assert.False(session.Reader.WriteMemory(MemoryType.User, 0, "1234"));
                // The reader stays at StopOperation rather than Busy.
                Assert.Equal(CommandType.StopOperation, session.Reader.State);
            }

            // The MA device version writes seven words a chunk.
            using (ReaderSession session = new ReaderSession(deviceVersion: "ma1.0.0").Activate())
            {
                // Ten words, "1000" to "1009", 40 hex digits.
                string value = string.Concat(Enumerable.Range(0, 10).Select(i => "1" + i.ToString("D3")));
                Assert.Equal(ResultCode.Success, session.Respond(() => session.Reader.WriteMemory(MemoryType.User, 4, value)));
                // The first chunk is seven words, 28 digits, from word 4. The second holds the
                // last three words, from 4 + 7 = 11.
                Assert.Contains(">w 3 4 " + value.Substring(0, 28), session.Commands);
                Assert.Contains(">w 3 11 " + value.Substring(28), session.Commands);
                // Reading ten words back from offset 4 returns the whole value, so both chunks
                // landed.
                Assert.Equal(value, session.ReadTagAfter(() => session.Reader.ReadMemory(MemoryType.User, 4, 10)));
            }
        }

        [Fact]
        public void LockedBanksRefuseWritesWithoutTheAccessPassword()
        {
            using (ReaderSession session = new ReaderSession().Activate())
            {
                Reader reader = session.Reader;
                Assert.Equal(ResultCode.Success, session.Respond(() => reader.Lock(
                    AccessPermType.Unlock, AccessPermType.Lock, AccessPermType.NoChange, AccessPermType.NoChange, AccessPermType.PermaLock)));
                // The five lock arguments become the two four-digit fields sent after ">l".
                Assert.Contains(">l 0283 0083", session.Commands);

                Assert.Equal(ResultCode.Success, session.Respond(() => reader.Lock(
                    AccessPermType.NoChange, AccessPermType.NoChange, AccessPermType.Lock, AccessPermType.NoChange, AccessPermType.NoChange)));
                // With Lock in the third position, the EPC bank refuses a write made without the
                // access password.
                Assert.Equal(ResultCode.MemoryLocked, session.Respond(() => reader.WriteMemory(MemoryType.EPC, 2, "1234")));

                Assert.True(reader.SetAccessPassword("A0000001"));
                // Once the access password is set, the same write succeeds.
                Assert.Equal(ResultCode.Success, session.Respond(() => reader.WriteMemory(MemoryType.EPC, 2, "1234")));
                // The user bank is locked for good: not even the access password opens it.
                Assert.Equal(ResultCode.MemoryLocked, session.Respond(() => reader.WriteMemory(MemoryType.User, 0, "1234")));
            }
        }

        [Fact]
        public void KillWithTheKillPasswordTakesTheTagOutOfTheField()
        {
            using (ReaderSession session = new ReaderSession().Activate())
            {
                Reader reader = session.Reader;
                // A zero kill password gets Undefined, not Success.
                Assert.Equal(ResultCode.Undefined, session.Respond(() => reader.Kill("00000000")));

                // The first two words of the reserved bank are read and then used as the kill
                // password.
                string killPassword = session.ReadTagAfter(() => reader.ReadMemory(MemoryType.Reserved, 0, 2));
                Assert.Equal(ResultCode.Success, session.Respond(() => reader.Kill(killPassword)));
                // The killed tag, TAG1, no longer answers inventory.
                Assert.Equal(new[] { TAG2, TAG3 }, session.InventoryTags(null));
            }
        }

        [Fact]
        public void InventoryMemoryReturnsTheRequestedWords()
        {
            using (ReaderSession session = new ReaderSession().Activate())
            {
                // Two words from EPC word 2 of the first tag: the eight digits after its first
                // word.
                Assert.Equal(TAG1.Substring(4, 8), session.ReadTagAfter(() => session.Reader.InventoryMemory(MemoryType.EPC, 2, 2)));
                // Sent as bank, offset and word count.
                Assert.Contains(">i 1 2 2", session.Commands);
            }
        }

        [Fact]
        public void StoredModeKeepsTheTagsUntilRemoved()
        {
            using (ReaderSession session = new ReaderSession().Activate())
            {
                Reader reader = session.Reader;
                Assert.True(reader.SetStoredMode(true));
                // In stored mode a multiple inventory reports no tags live.
                Assert.Empty(session.InventoryTags(null));

                session.Tags.Clear();
                // The request replays the stored tags as ReadTag events and reports their count,
                // 3, in a GetStoredData event.
                Assert.True(reader.RequestStoredInventoryList());
                WaitFor(() => Last(session.PropertiesEx, e => e.Property == PropertyExType.GetStoredData) != null);
                Assert.Equal(3, Last(session.PropertiesEx, e => e.Property == PropertyExType.GetStoredData).Value);
                Assert.Equal(new[] { TAG1, TAG2, TAG3 }, session.Tags.Select(tag => tag.TagValue).OrderBy(tag => tag));

                Assert.True(reader.RemoveStoredInventoryList());
                WaitFor(() => Last(session.PropertiesEx, e => e.Property == PropertyExType.DelStoredData) != null);
                // Clearing leaves only the GetStoredData event of the request after removal, whose
                // value is 0.
                session.PropertiesEx.Clear();
                Assert.True(reader.RequestStoredInventoryList());
                WaitFor(() => Last(session.PropertiesEx, e => e.Property == PropertyExType.GetStoredData) != null);
                Assert.Equal(0, Last(session.PropertiesEx, e => e.Property == PropertyExType.GetStoredData).Value);
            }

            // A reader with no PropertyEx subscriber leaves Busy all the same.
            ReaderStandIn device = StartDevice();
            // Only Action is subscribed on this reader.
            Reader plain = new Reader();
            List<CommandType> actions = new List<CommandType>();
            plain.Action += (sender, e) => Add(actions, e.Command);
            try
            {
                Assert.True(plain.ConnectBluetooth(ADDRESS, 115200));
                WaitFor(() => Has(actions, CommandType.Connected));
                Assert.True(plain.RequestStoredInventoryList());
                WaitFor(() => plain.State == CommandType.StopOperation);
                // The second request is accepted, which shows the first one ended Busy.
                Assert.True(plain.RequestStoredInventoryList());
            }
            finally
            {
                plain.Close();
                device.Stop();
            }
        }
    }
}
