// Stand-in for the reader device: one simulated Gen2 tag in the stand-in's field.
using System;
using System.Collections.Generic;
using System.Linq;

namespace AT288Reader
{
    /// <summary>
    /// Four banks of hex words (Reserved: kill and access password; EPC: CRC, PC, EPC; TID; User),
    /// a lock state for each lock field (kill, access, EPC, TID, User) and a killed flag.
    /// </summary>
    public class Tag
    {
        // Result codes as the library's ResultCode names them.
        public const string SUCCESS = "01";
        public const string UNDEFINED = "02";
        public const string MEMORY_OVERRUN = "03";
        public const string MEMORY_LOCKED = "04";

        private const int WORD_UNIT = 4;
        private const int FIELD_COUNT = 5;

        private readonly string[] m_Banks;
        private readonly bool[] m_Locked = new bool[FIELD_COUNT];
        private readonly bool[] m_Perma = new bool[FIELD_COUNT];

        public Tag(string epc, string tid, string killPassword, string accessPassword, int userWords)
        {
            // The PC word's top five bits give the EPC length in words; the CRC word stays zero.
            string pc = ((epc.Length / WORD_UNIT) << 11).ToString("X4");
            m_Banks = new[] { killPassword + accessPassword, "0000" + pc + epc, tid, new string('0', userWords * WORD_UNIT) };
        }

        public bool Killed { get; private set; }

        private string KillPassword { get { return m_Banks[0].Substring(0, 8); } }

        private string AccessPassword { get { return m_Banks[0].Substring(8, 8); } }

        /// <summary>
        /// The PC word and the EPC words it counts, as an inventory reports them.
        /// </summary>
        public string PcEpc
        {
            get
            {
                int epcWords = Convert.ToInt32(m_Banks[1].Substring(WORD_UNIT, WORD_UNIT), 16) >> 11;
                return m_Banks[1].Substring(WORD_UNIT, (1 + epcWords) * WORD_UNIT);
            }
        }

        /// <summary>
        /// True when the bank's hex from the word offset on starts with the mask.
        /// </summary>
        public bool Matches(int bank, int offset, string mask)
        {
            if (bank < 0 || bank >= m_Banks.Length || offset < 0 || offset * WORD_UNIT > m_Banks[bank].Length) return false;
            return m_Banks[bank].Substring(offset * WORD_UNIT).StartsWith(mask, StringComparison.OrdinalIgnoreCase);
        }

        public string Read(int bank, int offset, int length, string password, out string data)
        {
            data = null;
            if (!InBank(bank, offset, length)) return MEMORY_OVERRUN;
            // Only the password fields guard reading; the other banks lock writes alone.
            if (bank == 0 && Fields(bank, offset, length).Any(field => Refused(field, password))) return MEMORY_LOCKED;
            data = m_Banks[bank].Substring(offset * WORD_UNIT, length * WORD_UNIT);
            return SUCCESS;
        }

        public string Write(int bank, int offset, string hex, string password)
        {
            int length = hex.Length / WORD_UNIT;
            if (!InBank(bank, offset, length)) return MEMORY_OVERRUN;
            if (Fields(bank, offset, length).Any(field => Refused(field, password))) return MEMORY_LOCKED;
            string words = m_Banks[bank];
            m_Banks[bank] = words.Substring(0, offset * WORD_UNIT) + hex.Substring(0, length * WORD_UNIT).ToUpperInvariant() +
                            words.Substring((offset + length) * WORD_UNIT);
            return SUCCESS;
        }

        /// <summary>
        /// Two bits a field, kill highest: mask bit 2 says the lock bit changes, mask bit 1 the
        /// permanent bit, and the action gives their new values. A permanent field never changes.
        /// </summary>
        public string Lock(int mask, int action)
        {
            for (int field = 0; field < FIELD_COUNT; field++)
            {
                if (((mask >> Shift(field)) & 3) != 0 && m_Perma[field]) return MEMORY_LOCKED;
            }
            for (int field = 0; field < FIELD_COUNT; field++)
            {
                int fieldMask = (mask >> Shift(field)) & 3;
                int fieldAction = (action >> Shift(field)) & 3;
                if ((fieldMask & 2) != 0) m_Locked[field] = (fieldAction & 2) != 0;
                if ((fieldMask & 1) != 0) m_Perma[field] = (fieldAction & 1) != 0;
            }
            return SUCCESS;
        }

        /// <summary>
        /// A zero kill password never kills, as in Gen2.
        /// </summary>
        public string Kill(string password)
        {
            if (KillPassword == "00000000" || !string.Equals(password, KillPassword, StringComparison.OrdinalIgnoreCase)) return UNDEFINED;
            Killed = true;
            return SUCCESS;
        }

        private static int Shift(int field)
        {
            return (FIELD_COUNT - 1 - field) * 2;
        }

        private bool InBank(int bank, int offset, int length)
        {
            return bank >= 0 && bank < m_Banks.Length && offset >= 0 && length > 0 &&
                   (offset + length) * WORD_UNIT <= m_Banks[bank].Length;
        }

        /// <summary>
        /// The lock fields a word range touches: words 0-1 of Reserved are the kill field, words
        /// 2-3 the access field, and each other bank is one field.
        /// </summary>
        private IEnumerable<int> Fields(int bank, int offset, int length)
        {
            if (bank != 0) return new[] { bank + 1 };
            return Enumerable.Range(offset, length).Select(word => word / 2).Distinct();
        }

        /// <summary>
        /// A locked field needs the tag's access password; a permanently locked one refuses all.
        /// </summary>
        private bool Refused(int field, string password)
        {
            return m_Locked[field] && (m_Perma[field] || !string.Equals(password, AccessPassword, StringComparison.OrdinalIgnoreCase));
        }
    }
}
