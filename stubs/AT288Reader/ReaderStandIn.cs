// Stand-in for the reader device: it listens on 127.0.0.1, one connection at a time, and answers
// the library's commands (see shared/PROJECT.md) from its own settings and field of tags, one
// frame at a time with a short pause.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace AT288Reader
{
    public class ReaderStandIn
    {
        public const string DEFAULT_FIRMWARE = "T1.0.0";
        public const string DEFAULT_DEVICE_VERSION = "tg1.0.0";
        public const int DEFAULT_FRAME_PAUSE = 20;
        private const int ROUND_PAUSE = 100;
        private const int TAG_COUNT = 3;
        private const int USER_WORDS = 128;

        private readonly TcpListener m_Listener;
        private readonly int m_nFramePause;
        // Reader properties ('>'), keyed by property character.
        private readonly Dictionary<char, string> m_Properties = new Dictionary<char, string>
        {
            { 'b', "1" }, { 'c', "0" }, { 'j', "100" }, { 'p', "0" }, { 'q', "4" }, { '[', "0" }, { ']', "15" },
            { 'f', "0" }, { 'B', "50" }, { '7', "0" }, { '8', "0" }, { '9', "1" }, { ';', "2" }, { 's', "0" },
            { 'w', "00000000" }, { 'i', "0" }, { '0', "0" }, { '1', "0" }, { '3', "0" }, { 'P', "0" },
        };
        // Extended properties ('~'), keyed by property character.
        private readonly Dictionary<char, string> m_PropertiesEx = new Dictionary<char, string>
        {
            { '1', "1" }, { '2', "30" }, { '3', "0" }, { '4', "0" }, { '5', "0" }, { '6', "0" }, { '8', "0" },
            { '9', "80" }, { 's', "00000001" }, { 'n', "KR000000" },
        };
        private readonly List<Tag> m_Tags = new List<Tag>();
        private readonly List<string> m_Stored = new List<string>();
        private Socket m_Client;
        // The masks of the last selection filter, kept for the next inventory.
        private string[] m_Filter;
        // The running multiple inventory: its command ('\0' when none), mask and filter.
        private char m_cInventory;
        private string m_strInventoryMask;
        private string[] m_InventoryFilter;

        public event Action<string> CommandReceived;

        public ReaderStandIn(int port, string firmwareVersion, string deviceVersion, int framePause)
        {
            m_Listener = new TcpListener(IPAddress.Loopback, port);
            m_nFramePause = framePause;
            m_Properties['v'] = firmwareVersion;
            m_PropertiesEx['v'] = deviceVersion;
            for (int i = 1; i <= TAG_COUNT; i++)
            {
                m_Tags.Add(new Tag("E2" + i.ToString("X22"), "E2801100" + i.ToString("X16"), "C000000" + i, "A000000" + i, USER_WORDS));
            }
        }

        public int Port
        {
            get { return ((IPEndPoint)m_Listener.LocalEndpoint).Port; }
        }

        public void Start()
        {
            m_Listener.Start();
            Thread thread = new Thread(() =>
            {
                try
                {
                    while (true) Serve(m_Listener.AcceptSocket());
                }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            m_Listener.Stop();
            Socket client = m_Client;
            if (client != null) client.Close();
        }

        private void Serve(Socket client)
        {
            m_Client = client;
            StringBuilder pending = new StringBuilder();
            byte[] buffer = new byte[4096];
            try
            {
                while (true)
                {
                    string command;
                    while ((command = NextCommand(pending)) != null) Handle(command);

                    // A multiple inventory runs round after round until a command comes in.
                    if (m_cInventory != '\0' && client.Available == 0)
                    {
                        InventoryRound(m_cInventory, m_strInventoryMask, m_InventoryFilter);
                        Thread.Sleep(ROUND_PAUSE);
                        continue;
                    }

                    int count = client.Receive(buffer);
                    if (count == 0) break;
                    pending.Append(Encoding.ASCII.GetString(buffer, 0, count));
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                client.Close();
                m_cInventory = '\0';
            }
        }

        /// <summary>
        /// Takes one command off the front: the stop is a bare '3', every other command a line
        /// ending CR LF.
        /// </summary>
        private static string NextCommand(StringBuilder pending)
        {
            if (pending.Length == 0) return null;
            if (pending[0] == '3')
            {
                pending.Remove(0, 1);
                return "3";
            }
            string text = pending.ToString();
            int end = text.IndexOf("\r\n", StringComparison.Ordinal);
            if (end < 0) return null;
            pending.Remove(0, end + 2);
            return text.Substring(0, end);
        }

        private void Handle(string command)
        {
            Action<string> received = CommandReceived;
            if (received != null) received(command);

            if (command == "3")
            {
                m_cInventory = '\0';
                Send(">A3");
                return;
            }
            if (command.Length < 2) return;
            if (command[0] == '~')
            {
                HandleEx(command[1], command.Substring(2).Trim());
                return;
            }

            string[] args = command.Substring(2).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            Tag target;
            string result;
            string data = null;
            switch (command[1])
            {
                case 'y':
                    Send(">" + args[0] + Property(args[0][0]));
                    break;
                case 'x':
                    m_Properties[args[0][0]] = args.Length > 1 ? args[1] : "";
                    Send(">" + args[0] + Property(args[0][0]));
                    break;
                case 'f':
                case 'b':
                    Send(">A" + command[1]);
                    m_cInventory = command[1];
                    m_strInventoryMask = Arg(args, 0);
                    m_InventoryFilter = m_Filter;
                    m_Filter = null;
                    break;
                case 'e':
                case 'a':
                    Send(">A" + command[1]);
                    InventoryRound(command[1], Arg(args, 0), m_Filter);
                    m_Filter = null;
                    break;
                case 'd':
                    m_Filter = args;
                    Send(">C" + Tag.SUCCESS);
                    break;
                case 'r':
                case 'i':
                    Send(">A" + command[1]);
                    target = Target(Arg(args, 3));
                    result = target == null ? Tag.UNDEFINED : target.Read(int.Parse(args[0]), int.Parse(args[1]), int.Parse(args[2]), AccessPassword(), out data);
                    Send(result == Tag.SUCCESS ? ">T" + data : ">C" + result);
                    break;
                case 'w':
                    Send(">Aw");
                    target = Target(Arg(args, 3));
                    Send(">C" + (target == null ? Tag.UNDEFINED : target.Write(int.Parse(args[0]), int.Parse(args[1]), args[2], AccessPassword())));
                    break;
                case 'l':
                    Send(">Al");
                    target = Target(Arg(args, 2));
                    Send(">C" + (target == null ? Tag.UNDEFINED : target.Lock(Convert.ToInt32(args[0], 16), Convert.ToInt32(args[1], 16))));
                    break;
                case 'k':
                    Send(">Ak");
                    target = Target(Arg(args, 1));
                    Send(">C" + (target == null ? Tag.UNDEFINED : target.Kill(args[0])));
                    break;
                default:
                    Send(">C" + Tag.UNDEFINED);
                    break;
            }
        }

        private void HandleEx(char property, string value)
        {
            switch (property)
            {
                case '0':
                    // Every setting but the power, whose reply reports a connection state instead.
                    foreach (char key in "234568v") Send("~" + key + PropertyEx(key));
                    break;
                case 'a':
                    foreach (string report in m_Stored) Send(">T" + report);
                    Send("~a" + m_Stored.Count);
                    break;
                case 'b':
                    m_Stored.Clear();
                    Send("~b" + m_Stored.Count);
                    break;
                default:
                    if (value.Length > 0) m_PropertiesEx[property] = value;
                    Send("~" + property + PropertyEx(property));
                    break;
            }
        }

        /// <summary>
        /// Reports each live tag that the mask and the filter select; in stored mode keeps them
        /// instead. The field holds Gen2 tags only, so a 6B inventory finds none.
        /// </summary>
        private void InventoryRound(char command, string mask, string[] filter)
        {
            if (command == 'a' || command == 'b') return;
            string storedMode = PropertyEx('6');
            string show = PropertyEx('8');
            foreach (Tag tag in m_Tags)
            {
                if (tag.Killed || !Selected(tag, mask) || (filter != null && !filter.Any(m => Selected(tag, m)))) continue;
                if (storedMode == "0")
                {
                    Send(">T" + (show == "1" || show == "3" ? PropertyEx('s') + "," : "") + tag.PcEpc);
                }
                else
                {
                    string report = (storedMode == "2" ? PropertyEx('s') + "," : "") + tag.PcEpc;
                    if (!m_Stored.Contains(report)) m_Stored.Add(report);
                }
            }
        }

        /// <summary>
        /// A mask selects by the selection bank, word offset and action settings.
        /// </summary>
        private bool Selected(Tag tag, string mask)
        {
            if (string.IsNullOrEmpty(mask)) return true;
            return tag.Matches(int.Parse(Property('9')), int.Parse(Property(';')), mask) == (Property('8') == "0");
        }

        /// <summary>
        /// The first live tag that the mask selects, or null.
        /// </summary>
        private Tag Target(string mask)
        {
            return m_Tags.FirstOrDefault(tag => !tag.Killed && Selected(tag, mask));
        }

        private string AccessPassword()
        {
            string password = Property('w');
            return password.Length == 0 ? "00000000" : password;
        }

        private static string Arg(string[] args, int index)
        {
            return args.Length > index ? args[index] : null;
        }

        private string Property(char key)
        {
            string value;
            return m_Properties.TryGetValue(key, out value) ? value : "0";
        }

        private string PropertyEx(char key)
        {
            string value;
            return m_PropertiesEx.TryGetValue(key, out value) ? value : "0";
        }

        private void Send(string frame)
        {
            Thread.Sleep(m_nFramePause);
            m_Client.Send(Encoding.ASCII.GetBytes(frame + "\r\n"));
        }
    }
}
