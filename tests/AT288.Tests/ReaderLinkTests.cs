using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using AT288Lib.Net;
using AT288Lib.Net.DevInterface;
using InTheHand.Net.Sockets;
using Xunit;
using static AT288.Tests.ReaderSession;

namespace AT288.Tests
{
    /// <summary>
    /// Reader over BluetoothDevice and both stand-ins: the link and the reader's settings.
    /// </summary>
    public class ReaderLinkTests
    {
        [Fact]
        public void ConnectActivateAndCloseFollowTheReader()
        {
            using (ReaderSession session = new ReaderSession("T2.0.1", "tg3.0.0"))
            {
                // Another reader made in the same process takes none of this one's events.
                new Reader();
                session.Activate();
                Reader reader = session.Reader;
                Assert.Equal(CommandType.Activate, reader.State);
                Assert.Equal("T2.0.1", reader.Version);
                // With firmware T2.0.1 and device version tg3.0.0, the reader is an AT288 with
                // IsAT288N set but not IsAT288N_MA.
                Assert.Equal(ModelType.AT288, reader.GetModelType());
                Assert.True(reader.IsAT288N);
                Assert.False(reader.IsAT288N_MA);

                // Close takes effect at once: the state is Disconnected as soon as it returns,
                // with no wait.
                reader.Close();
                Assert.Equal(CommandType.Disconnected, reader.State);
                Assert.False(reader.IsOpened);
            }
        }

        [Fact]
        public void ConnectFailsOnABadAddressANilEndpointOrAMissingPort()
        {
            using (ReaderSession session = new ReaderSession())
            {
                // Five bytes do not parse as a Bluetooth address, so the connect returns false.
                Assert.False(session.Reader.ConnectBluetooth("00:11:22:33:44", 115200));
                session.Reader.Close();

                // A port that was just free: nothing listens there.
                TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
                // Port 0 asks the system for a free port. Stopping the listener leaves that port
                // closed, so the dial is refused.
                listener.Start();
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                // Overwrites the setting the session's constructor wrote, which points the next
                // dial at the closed port.
                System.Environment.SetEnvironmentVariable(BluetoothClient.ENDPOINT_SETTING, IPAddress.Loopback + ":" + port);
                Assert.False(session.Reader.ConnectBluetooth(ADDRESS, 115200));
                session.Reader.Close();

                // The serial link cannot run under Mono; what runs is a port that does not exist.
                Assert.False(session.Reader.Open("/dev/no-such-port", 115200));
                // A failed open closes the reader again.
                Assert.Equal(CommandType.Disconnected, session.Reader.State);
                Assert.False(session.Reader.IsOpened);
                session.Reader.Close();
                // None of the three failed attempts raised a Connected action.
                Assert.False(Has(session.Actions, CommandType.Connected));
            }
        }

        [Fact]
        public void PropertiesRoundTripAndRaiseThePropertyEvent()
        {
            using (ReaderSession session = new ReaderSession().Activate())
            {
                Reader reader = session.Reader;
                Assert.True(reader.SetPower(7));
                Assert.Equal(7, reader.GetPower());

                // SetBuzzer and RequestBuzzer return at once, and the value arrives later in a
                // Property event, hence the wait. false comes back as 0.
                Assert.True(reader.SetBuzzer(false));
                Assert.True(reader.RequestBuzzer());
                WaitFor(() => Last(session.Properties, e => e.Property == PropertyType.Buzzer) != null);
                Assert.Equal(0, Last(session.Properties, e => e.Property == PropertyType.Buzzer).Value);

                // The LBT channel belongs to the Japan model alone.
                Assert.False(reader.RequestLBTChannel());
                Assert.False(reader.SetLBTChannel(5));
            }

            // Firmware J1.0.0 gives the AT288Japan model, which accepts the LBT channel and
            // returns it.
            using (ReaderSession session = new ReaderSession("J1.0.0").Activate())
            {
                Assert.Equal(ModelType.AT288Japan, session.Reader.GetModelType());
                Assert.True(session.Reader.SetLBTChannel(5));
                Assert.Equal(5, session.Reader.GetLBTChannel());
            }
        }

        [Fact]
        public void ExtendedPropertiesRoundTripAndSetTheModel()
        {
            // Only Connect, not Activate: the extended properties work before the firmware version
            // has been read.
            using (ReaderSession session = new ReaderSession(deviceVersion: "ma1.0.0").Connect())
            {
                Reader reader = session.Reader;
                Assert.True(reader.SetInventoryType(InventoryType.Single));
                Assert.True(reader.RequestInventoryType());
                // At least two events are expected, one from the set and one from the request, and
                // each must carry Single.
                WaitFor(() => Count(session.PropertiesEx) >= 2);
                Assert.All(session.PropertiesEx, e => Assert.Equal(InventoryType.Single, e.Inventory));

                // The MA flag stays false until the device version is requested and the reply,
                // ma1.0.0, arrives.
                Assert.False(reader.IsAT288N_MA);
                Assert.True(reader.RequestDeviceVersion());
                WaitFor(() => reader.IsAT288N_MA);
                Assert.True(reader.IsAT288N);

                Assert.True(reader.RequestBatteryState());
                WaitFor(() => Last(session.PropertiesEx, e => e.Property == PropertyExType.BatteryState) != null);
                Assert.Equal(80, Last(session.PropertiesEx, e => e.Property == PropertyExType.BatteryState).Value);
            }
        }

        /// <summary>
        /// A Device with no link that claims to be connected, so that Callback can be tested alone.
        /// </summary>
        private class IdleDevice : Device
        {
            public override string Address { get { return ""; } }
            public override bool Connect(string address, int baudrate) { return true; }
            public override void Disconnect() { }
            public override bool Write(byte[] data) { return true; }
            public override bool Connected() { return true; }
            public override int Connecting() { return 1; }
        }

        [Fact]
        public void DeviceCallbacksReachEveryHandler()
        {
            List<string> calls = new List<string>();
            Device device = new IdleDevice();
            device.AT288Handler += (state, commandType, eventType, buf, length) => Add(calls, "first " + buf);
            device.AT288Handler += (state, commandType, eventType, buf, length) => Add(calls, "second " + buf);

            // The test waits for both entries rather than checking at once, and Add locks the
            // list, so delivery on another thread still passes.
            device.Callback(CommandType.Connected, '>', 'A', "x", 1);
            WaitFor(() => Count(calls) == 2);
            Assert.Contains("first x", calls);
            Assert.Contains("second x", calls);
        }

        [Fact]
        public void AccessLevelsGuardTheBandAndTheAlgorithm()
        {
            // A band reply before Activate has read the firmware version comes as it is.
            using (ReaderSession session = new ReaderSession("G1.0.0").Connect())
            {
                Assert.Equal(GlobalBandType.Korea, session.Reader.GetGlobalBand());
                WaitFor(() => Last(session.Properties, e => e.Property == PropertyType.GlobalBand) != null);
                Assert.Equal(GlobalBandType.Korea, Last(session.Properties, e => e.Property == PropertyType.GlobalBand).GlobalBand);
            }

            // A firmware version outside T, R and ma reports the band shifted by one.
            using (ReaderSession session = new ReaderSession("G1.0.0").Activate())
            {
                Reader reader = session.Reader;
                // A fresh session starts in User mode, where the band and algorithm setters return
                // false.
                Assert.Equal(AccessModeType.User, reader.GetAccessMode());
                Assert.False(reader.SetGlobalBand(GlobalBandType.Euro));
                Assert.False(reader.SetAlgorithmParameter(AlgorithmMethod.DynamicQThresh, AlgorithmType.Start, 5));

                reader.SetAdminPassword(ADMIN_PASSWORD);
                Assert.Equal(AccessModeType.Admin, reader.GetAccessMode());
                Assert.True(reader.SetGlobalBand(GlobalBandType.Euro));
                Assert.Equal(GlobalBandType.Euro, reader.GetGlobalBand());
                WaitFor(() => Last(session.Properties, e => e.Property == PropertyType.GlobalBand) != null);
                // The getter gives back Euro, while the Property event reports USA.
                Assert.Equal(GlobalBandType.USA, Last(session.Properties, e => e.Property == PropertyType.GlobalBand).GlobalBand);

                // A wrong password drops the reader back to User.
                reader.SetAdminPassword("wrong");
                Assert.Equal(AccessModeType.User, reader.GetAccessMode());
            }
        }
    }
}
