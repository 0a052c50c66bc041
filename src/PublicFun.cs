namespace WF2KUtility
{
    public class PublicFun
    {
        /// <summary>
        /// 'C per count for each type code, indexed by TYPE2NUM (0x20 to 0x2F, then 0x80 and 0x81).
        /// The ranges up to 600 'C hold only 0.1 'C steps in a signed 16-bit count.
        /// </summary>
        public double[] RTD_ENG_FORMAT_COEF = {
            0.01, 0.01, 0.01, 0.1, 0.01, 0.01, 0.01, 0.1, 0.01,
            0.01, 0.1, 0.01, 0.01, 0.01, 0.01, 0.01, 0.1, 0.1 };

        /// <summary>
        /// The low byte is at index, the high byte after it.
        /// </summary>
        public short BAToInt16(byte[] ba, int index)
        {
            return (short)(ba[index] | (ba[index + 1] << 8));
        }
    }
}
