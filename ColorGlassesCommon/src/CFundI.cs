using System;
using System.Globalization;

namespace ColorGlassesCommon
{
    /// <summary>
    /// One fund: its ID and an amount. The ID is the fund's name packed into a long, so
    /// "Diamonds" and GetIDAsString() give each other back.
    /// </summary>
    [Serializable]
    public class CFundI
    {
        /// <summary>
        /// A name holds at most this many characters, one byte each.
        /// </summary>
        private const int MaxNameLength = sizeof(long);

        /// <summary>
        /// 0 stands for no fund, the ID of an empty name.
        /// </summary>
        public long m_ID;
        private int m_Count;

        public CFundI(string in_Name, int in_Count)
            : this(ParseID(in_Name), in_Count)
        {
        }

        public CFundI(long in_ID, int in_Count)
        {
            m_ID = in_ID;
            m_Count = in_Count;
        }

        public int Count
        {
            get { return m_Count; }
        }

        public long GetID()
        {
            return m_ID;
        }

        public int GetCount()
        {
            return m_Count;
        }

        public string GetIDAsString()
        {
            char[] name = new char[MaxNameLength];
            int length = 0;
            for (int i = 0; i < MaxNameLength; ++i)
            {
                char c = (char)((m_ID >> (8 * i)) & 0xFF);
                if (c == 0)
                    break;
                name[length++] = c;
            }
            return new string(name, 0, length);
        }

        /// <summary>
        /// Packs the name into a long, first character in the lowest byte, so the name must be
        /// ASCII and at most 8 characters long; anything else throws, since it could not be given
        /// back. A null or empty name gives 0.
        /// </summary>
        public static long ParseID(string in_Name)
        {
            if (string.IsNullOrEmpty(in_Name))
                return 0;

            if (in_Name.Length > MaxNameLength)
                throw new ArgumentException("A fund name has at most 8 characters: " + in_Name, "in_Name");

            long id = 0;
            for (int i = 0; i < in_Name.Length; ++i)
            {
                char c = in_Name[i];
                if (c == 0 || c > 127)
                    throw new ArgumentException("A fund name is plain ASCII: " + in_Name, "in_Name");
                id |= (long)c << (8 * i);
            }
            return id;
        }

        /// <summary>
        /// Reads the console's AddFund argument, a name and an amount such as "Diamonds 100".
        /// "Diamonds:100", the ToString form, is read too. Other text throws a FormatException.
        /// </summary>
        public static CFundI ParseFund(string in_Text)
        {
            string[] parts = (in_Text ?? string.Empty).Split(new[] { ' ', '\t', ':' }, StringSplitOptions.RemoveEmptyEntries);
            int count;
            if (parts.Length != 2 || !int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out count))
                throw new FormatException("Expected a fund name and an amount, such as \"Diamonds 100\": " + in_Text);

            return new CFundI(parts[0], count);
        }

        /// <summary>
        /// For CFundsI.Change; a negative delta subtracts.
        /// </summary>
        internal void AddCount(int in_Delta)
        {
            m_Count += in_Delta;
        }

        public override string ToString()
        {
            return string.Format("{0}:{1}", GetIDAsString(), m_Count);
        }
    }
}
