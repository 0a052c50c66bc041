namespace WF2KUtility
{
    /// <summary>
    /// The module's parameters as last read or written.
    /// </summary>
    public class DevicePar
    {
        public byte[] NetID = { 1 };                //Modbus unit id
        public byte[] AI_CH_Enable = new byte[2];
        public byte[] AI_CH_TypeCode = new byte[6];
        public byte[] AI_ADC_FLT = new byte[1];
        public byte[,] AI_CH_TC_OFS = new byte[6, 2];
        public byte[] AI_MOD_FMT = new byte[1];
    }
}
