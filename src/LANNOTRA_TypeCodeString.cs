/*
 * Turns an RTD sensor type code byte into its display name, giving "Unknown" for any code that has
 * no entry in the table.
 */
using System.Collections.Generic;

namespace WF2KUtility
{
    /// <summary>
    /// The names of the RTD sensor types by type code.
    /// </summary>
    public class LANNOTRA_TypeCodeString
    {
        /// <summary>
        /// Codes run 0x20 to 0x2F, then jump to 0x80 and 0x81; each name gives the sensor element,
        /// its alpha coefficient where it has one, and its range.
        /// </summary>
        private readonly Dictionary<byte, string> m_Names = new Dictionary<byte, string>
        {
            { 0x20, "Pt100, a=.00385, -100~100'C" },
            { 0x21, "Pt100, a=.00385, 0~100'C" },
            { 0x22, "Pt100, a=.00385, 0~200'C" },
            { 0x23, "Pt100, a=.00385, 0~600'C" },
            { 0x24, "Pt100, a=.003916, -100~100'C" },
            { 0x25, "Pt100, a=.003916, 0~100'C" },
            { 0x26, "Pt100, a=.003916, 0~200'C" },
            { 0x27, "Pt100, a=.003916, 0~600'C" },
            { 0x28, "Ni120, -80~100'C" },
            { 0x29, "Ni120, 0~100'C" },
            { 0x2A, "Pt1000, a=.00385, -200~600'C" },
            { 0x2B, "Cu100, a=.00421, -20~150'C" },
            { 0x2C, "Cu100, a=.00427, 0~200'C" },
            { 0x2D, "Cu1000, a=.00421, -20~150'C" },
            { 0x2E, "Pt100, a=.00385, -200~200'C" },
            { 0x2F, "Pt100, a=.003916, -200~200'C" },
            { 0x80, "Pt100, a=.00385, -200~600'C" },
            { 0x81, "Pt100, a=.003916, -200~600'C" },
        };

        public string this[byte code]
        {
            get
            {
                string name;
                // TryGetValue keeps a missing code from throwing, so 0x30 or 0x7F returns
                // "Unknown" rather than raising KeyNotFoundException.
                return m_Names.TryGetValue(code, out name) ? name : "Unknown";
            }
        }
    }
}
