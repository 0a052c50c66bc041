/*
 * Runs a diagnostic window for one device that speaks Modbus/TCP over a TCPSocket shared with the
 * caller. A background thread reconnects once a second whenever the shared bConnected flag is
 * false. Meanwhile a UI timer polls the device: first one holding-register read of its parameters,
 * then repeated input-register reads of six analog channels. Each request is followed by a
 * blocking GetRes that parses the reply into the DP caches and this form's arrays, and a second
 * timer turns the cached raw values into list text. Setting handlers pause polling, send a
 * register write and then a confirm write to register 0xFF, and leave it to GetRes to apply the
 * change once the device answers, as directed by SetType.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace WF2KUtility
{
    public partial class formDiagnostic_2015 : Form
    {
        /// <summary>
        /// The values follow the key order of both image lists (LedB, LedR, LedY, LedG), so casting
        /// a member to int gives the matching image index.
        /// </summary>
        public enum ImgList { LED_Black = 0, LED_Red = 1, LED_Yellow = 2, LED_Green = 3 };

        /// <summary>
        /// Delivers one column of text for every channel row; strVal[i] goes to row i.
        /// </summary>
        public delegate void DataListViewCallback(int idxColumn, string[] strVal);

        #region form member variable
        private TCPSocket TCPSoc;
        private readonly string[] DataAreaColumnNames = { "Ch", "Type", "Value" };
        /// <summary>
        /// Assigned in the Load handler. RefreshAIValue and GetRes call it without a null check, so
        /// they depend on Load having run first.
        /// </summary>
        public DataListViewCallback UpdateDataListView;
        /// <summary>
        /// Static fields are initialized before any instance field initializer runs, whatever their
        /// textual order, so this array and szAIType get the 6 entries of m_byAITotalCh.
        /// </summary>
        private bool[] m_byAIChEnable = new bool[m_byAITotalCh];
        /// <summary>
        /// Type code currently shown for each channel. It starts as 0x20 for all channels in Load,
        /// is overwritten from the parameter read, and is the value
        /// lvChOverview_SelectedIndexChanged uses to preselect the type combo box.
        /// </summary>
        private byte[] m_byAIChTypeCode;
        private static byte m_byAITotalCh = 6;
        /// <summary>
        /// Type strings for the Type column. They are filled only by a parameter read or a
        /// confirmed type write, so they stay null until the first reply arrives.
        /// </summary>
        private string[] szAIType = new string[m_byAITotalCh];
        /// <summary>
        /// Raw reading per channel as [channel, 0] = high byte and [channel, 1] = low byte, as they
        /// arrive in the input-register reply.
        /// </summary>
        private byte[,] AIValue;
        /// <summary>
        /// Selects the refresh branch in timerRefreshDataValue_Tick; only 0 triggers a refresh.
        /// </summary>
        private byte ImageFlag = 0;
        private PublicFun PubFun;
        private Thread Thread_CntToTCP;

        private NetworkConfig Diagnostic_NetworkConfig;
        /// <summary>
        /// Must stay in ascending order because RefreshType looks codes up with Array.BinarySearch.
        /// Index i matches item i of cbxAITypeCode.
        /// </summary>
        private byte[] m_AISupportTypeCode = null;   //存放目前支援的type code

        private LANNOTRA_TypeCodeString m_TypeCodeStringTable = null; //type code表格字串內容

        public PictureBox[] RSSI;
        /// <summary>
        /// Row index of the last selected list item. It picks the register in single-channel writes
        /// and the cache entry that GetRes updates for them.
        /// </summary>
        private byte SelectedCH = 0; 
        /// <summary>
        /// Counts consecutive failed sends or receives. GetRes resets it on each good
        /// input-register reply, and once it passes 20 the connection is flagged as down so
        /// ConnectToTCP reconnects.
        /// </summary>
        private byte ReadERIndex=0;
        /// <summary>
        /// Offset in device counts. btnSetChOffset_Click computes it and GetRes stores it into
        /// DP.AI_CH_TC_OFS when the write is confirmed.
        /// </summary>
        private int iCHOffset = 0;
        /// <summary>
        /// False until a parameter reply (byte count 56) has been parsed. timerReqCmd_Tick uses it
        /// to choose between the parameter read and the input read.
        /// </summary>
        private bool bFirstReadPar = false;
        /// <summary>
        /// Tells GetRes which cache to update on the next write reply (function 0x10): 1 is type
        /// code, 2 is channel offset, 3 is device setting, 0 is none. GetRes clears it after any
        /// write reply.
        /// </summary>
        private byte SetType = 0;
        /// <summary>
        /// Set to 1 by btn_Exit_Click, which makes every later GetRes return without touching the
        /// socket.
        /// </summary>
        private byte ExitGetResLoop = 0;
        private long TxCnt = 0;
        private long RxCnt = 0;
        /// <summary>
        /// Toggled by double-clicking label_ShowCnt. While it is 1, GetRes logs both counters
        /// before each receive.
        /// </summary>
        private byte ShowCnt =0;
        #endregion

        private string _ipAddress;
        private DevicePar DP;

        #region Constructor
        /// <summary>
        /// Leaves _ipAddress, DP and TCPSoc null, and the Load handler dereferences TCPSoc through
        /// the connect thread and the timers.
        /// </summary>
        public formDiagnostic_2015()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps references to the caller's DP and TCPSoc objects, so connection state and cached
        /// parameters are shared with whatever else holds them.
        /// </summary>
        public formDiagnostic_2015(string ip, DevicePar DP, TCPSocket TCPSoc)
        {
            InitializeComponent();

            // Hides the title-bar close, minimize and maximize buttons.
            this.ControlBox = false;
            this._ipAddress = ip;
            this.DP = DP;
            this.TCPSoc = TCPSoc; 
        }

        /// <summary>
        /// ListView.Clear drops both items and columns. The columns are then rebuilt in array
        /// order, so the indexes of columns must match the order of the names.
        /// </summary>
        private static void SetListViewColumns(ref ListView listView, string[] columns)
        {
            listView.Clear();

            for (int i = 0; i < columns.Length; i++)
            {
                ColumnHeader columnHeader = new ColumnHeader();
                columnHeader.Text = columns[i];
                listView.Columns.Add(columnHeader);
            }

            AdjustListViewColumns(ref listView);
        }

        /// <summary>
        /// Items are added in array order and the first one becomes selected. An empty array leaves
        /// the box with no selection (SelectedIndex -1).
        /// </summary>
        private void SetComboBox(ComboBox cbxToSet, string[] szItem)
        {
            cbxToSet.BeginUpdate();
            cbxToSet.Items.Clear();

            for (int i = 0; i < szItem.Length; i++)
            {
                cbxToSet.Items.Add(szItem[i]);
            }

            if (cbxToSet.Items.Count > 0)
                cbxToSet.SelectedIndex = 0;

            cbxToSet.EndUpdate();
        }

        /// <summary>
        /// Item i of szType must describe byCode[i], because other handlers map
        /// cbxAITypeCode.SelectedIndex straight into the copied code array.
        /// </summary>
        public void SetAITypeComboBox(string[] szType, byte[] byCode)
        {
            SetComboBox(this.cbxAITypeCode, szType);

            m_AISupportTypeCode = new byte[byCode.Length];
            Array.Copy(byCode, m_AISupportTypeCode, byCode.Length);
        }

        //根據該column的value長度來調整該column的長度
        private static void AdjustListViewColumns(ref ListView listView)
        {
            // A Width of -2 asks the ListView to size a column automatically. Column 0 always gets
            // it. Any other column gets it if at least one row has text in it, and width 0
            // (hidden) if all rows are blank there. With no rows at all, every column after the
            // first is hidden.
            listView.BeginUpdate();

            for (int i = 0; i < listView.Columns.Count; i++)
            {
                if (i == 0)
                {
                    listView.Columns[i].Width = -2;
                    continue;
                }

                bool HasNoIO = true;

                foreach (ListViewItem item in listView.Items)
                {
                    // This assumes each item has at least i+1 subitems. Otherwise the indexer
                    // throws.
                    if (item.SubItems[i].Text != "")
                    {
                        HasNoIO = false;
                        // Auto fit by content
                        listView.Columns[i].Width = -2;

                        break;
                    }
                }

                if (HasNoIO)
                    listView.Columns[i].Width = 0;
            }

            listView.EndUpdate();
        }

        // Adjust columns width automatically
        public void AdjustListViewColumns()
        {
            AdjustListViewColumns(ref lvChOverview);
        }
        #endregion

        #region Form function
        private void formDiagnostic_2015_Load(object sender, EventArgs e)
        {
            // index is a byte, so each loop below counts only up to limits below 256 (6 and 18
            // here).
            byte index = 0;

            // 18 codes: NUM2TYPE maps 0 to 15 onto 0x20 to 0x2F and 16 to 17 onto 0x80 and 0x81.
            // The table therefore comes out ascending, which RefreshType's binary search needs.
            byte AITotalTypeCode = 0x12;
            byte[] AITypeCodeTbl = null;
            string[] szAITypeCode = null;

            m_TypeCodeStringTable = new LANNOTRA_TypeCodeString();

            //var save the AI type-code       
            m_byAIChTypeCode = new byte[m_byAITotalCh];

            
            // Four slots are allocated but the loop below fills only indexes 0 to 2. DisplayRSSI
            // touches only those three.
            RSSI = new PictureBox[4];
            PubFun = new PublicFun();
            AIValue = new byte[m_byAITotalCh, 2];

            for (index = 0; index < 3; index++)
            {
                RSSI[index] = new System.Windows.Forms.PictureBox();
                RSSI[index].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];
                // Places the LEDs 21 px apart, starting 2 px left of the RSSI text box and 23 px
                // above it. With txtRSSI at (84, 86) they land at x = 82, 103, 124 and y = 63.
                RSSI[index].Location = new System.Drawing.Point(txtRSSI.Location.X - 2 + 21 * index, txtRSSI.Location.Y - 23);
                RSSI[index].Size = new System.Drawing.Size(24, 24);
                RSSI[index].Tag = index;
                RSSI[index].BringToFront();
                groupBox1.Controls.Add(RSSI[index]);
            }

            // Initialize data area
            SetListViewColumns(ref lvChOverview, DataAreaColumnNames);

            // Every channel starts with type code 0x20 until the first parameter reply overwrites
            // it.
            index = 0;

            for (; index < m_byAITotalCh; index++)
            {
                m_byAIChTypeCode[index] = 0x20;
            }

            //----init AI combobox
            AITypeCodeTbl = new byte[AITotalTypeCode];
            szAITypeCode = new string[AITotalTypeCode];

            index = 0;

            //先取得所有AI模塊支持的type-code
            for (; index < AITotalTypeCode; index++)
            {
                // Builds the code list from ordinals instead of a literal table, so the list is
                // ordered exactly as NUM2TYPE orders it.
                AITypeCodeTbl[index] = NUM2TYPE(index);
            }

            index = 0;

            for (; index < AITotalTypeCode; index++)
            {
                    // The type-string table is indexed by the type code itself, not by its
                    // ordinal.
                    szAITypeCode[index] = m_TypeCodeStringTable[AITypeCodeTbl[index]];
            }

            SetAITypeComboBox(szAITypeCode, AITypeCodeTbl);
            // The item index is the value written to and read from the device. 60Hz is 0 and 50Hz
            // is 1, as btnSetDeviceSetting_Click sends SelectedIndex and GetRes feeds the read
            // byte to RefreshFilterRejection.
            SetComboBox(this.cbxFilterRejection, new string[] { "60Hz", "50Hz" });

            // Initialize AI overview

            lvChOverview.BeginUpdate();

            index = 0;

            for (; index < m_byAITotalCh; index++)
            {
                // The Ch column is the row index, and handlers treat the row index as the channel
                // number.
                ListViewItem item = new ListViewItem(index.ToString());

                // Pads every row with MainForm.NUM_DATACOLUMN blank subitems so the
                // IDX_COLUMN_TYPE and IDX_COLUMN_VALUE indexes below exist.
                for (int column = 0; column < MainForm.NUM_DATACOLUMN; column++)
                    item.SubItems.Add("");

                item.SubItems[MainForm.IDX_COLUMN_TYPE].Text = m_TypeCodeStringTable[m_byAIChTypeCode[index]];
                // Five asterisks are the placeholder also used while disconnected.
                item.SubItems[MainForm.IDX_COLUMN_VALUE].Text = "*****";

                lvChOverview.Items.Add(item);
            }

            lvChOverview.EndUpdate();

            this.AdjustListViewColumns();

            // The designer default is 500, so this assignment raises ValueChanged, and the polling
            // timer interval becomes 1000 ms before the first tick.
            numPollInterval.Value = 1000;

            this.timerConnect.Enabled = true;

            // Must be assigned before the timers fire, because RefreshAIValue and GetRes call this
            // delegate without checking for null.
            this.UpdateDataListView = new formDiagnostic_2015.DataListViewCallback(this.DataListView_ThreadUpdate);

            Thread_CntToTCP = new Thread(ConnectToTCP);
            // A background thread does not keep the process alive once the UI closes.
            Thread_CntToTCP.IsBackground = true;
            Thread_CntToTCP.Start();
        }

        private void timerConnect_Tick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs for any close path, including btn_Exit_Click. If that handler already cleared
        /// bConnected, the socket block here is skipped.
        /// </summary>
        private void formDiagnostic_2015_FormClosed(object sender, FormClosedEventArgs e)
        {
            timerReqCmd.Enabled = false;

            //----Close TCP socket
            if (TCPSoc.bConnected)
            {
                // Shutdown, Disconnect and Close run in that order. Any exception still leaves the
                // flag false, so the UI reports Disconnect.
                try
                {
                    TCPSoc.TcpSocket.Shutdown(System.Net.Sockets.SocketShutdown.Both); //disables a Socket for sending and receiving. 
                    TCPSoc.TcpSocket.Disconnect(false); //reuseSocket = false
                    TCPSoc.TcpSocket.Close();
                    TCPSoc.bConnected = false; //Set TCP Flag
                }

                catch
                {
                    TCPSoc.bConnected = false; //Set TCP Flag
                }
            }

            if (Thread_CntToTCP != null)
            {
                if (Thread_CntToTCP.IsAlive)
                {
                    Thread_CntToTCP.Abort();
                }
            }
        }

        #endregion 

        /// <summary>
        /// Maps a type code back to its ordinal for indexing RTD_ENG_FORMAT_COEF. Codes below 0x20
        /// give 0, and 0x20 to 0x2F give 0 to 15. Higher codes subtract 0x70, so 0x80 gives 16, the
        /// inverse of NUM2TYPE. A code from 0x30 to 0x6F would go negative, and Convert.ToByte then
        /// throws OverflowException.
        /// </summary>
        private byte TYPE2NUM(byte TYPE)
        {
            if (TYPE < 0x20) return 0;
            else if (TYPE <= 0x2f) return Convert.ToByte(TYPE - 0x20);
            else return Convert.ToByte(TYPE - 0x70);
        }

        /// <summary>
        /// Ordinal 0 to 15 maps to 0x20 + n. Larger ordinals map to 0x80 + (n - 16), so 17 gives
        /// 0x81.
        /// </summary>
        private byte NUM2TYPE(byte NUM)
        {
            if (NUM <= 0xf) return Convert.ToByte(NUM + 0x20);
            else return Convert.ToByte((NUM - 0x10) + 0x80);
        }

        /// <summary>
        /// Builds a Modbus/TCP read request: six header bytes whose last byte is the PDU length of
        /// 6, followed by unit id, function code, start register and count, each two bytes
        /// big-endian. Each branch sizes the buffer to exactly 12 bytes.
        /// </summary>
        private void SendModbusReqCMD(byte FC, byte RefNum, byte Count)
        {
            // The first six bytes of the frame are all zero apart from the final length byte,
            // including the transaction and protocol ids.
            byte[] TempBuffer1 = new byte[6];
            byte[] TempBuffer2 = new byte[8];
            // Immediately replaced inside either case. For any other function code the 255-byte
            // buffer is left in place and nothing is sent.
            TCPSoc.SendBufer = new byte[255];
            switch (FC)
            {
                case 0x03:
                    TempBuffer1[0] = 0;
                    TempBuffer1[1] = 0;
                    TempBuffer1[2] = 0;
                    TempBuffer1[3] = 0;
                    TempBuffer1[4] = 0;
                    TempBuffer1[5] = 6;
                    // Byte 6 of the frame is DP.NetID[0], the value GetRes compares against byte 6
                    // of every reply.
                    TempBuffer2[0] = DP.NetID[0];
                    TempBuffer2[1] = FC;
                    // RefNum and Count are bytes, so the high bytes of the start register and
                    // count are always 0. For example, (0x03, 0x32, 28) yields the PDU bytes 03 00
                    // 32 00 1C.
                    TempBuffer2[2] = Convert.ToByte((RefNum >> 8) & 0xff);
                    TempBuffer2[3] = Convert.ToByte(RefNum & 0xff);
                    TempBuffer2[4] = Convert.ToByte((Count >> 8) & 0xff);
                    TempBuffer2[5] = Convert.ToByte(Count & 0xff);
                    TCPSoc.SendBufer = new byte[6 + 6];
                    Array.Copy(TempBuffer1, 0, TCPSoc.SendBufer, 0, 6);
                    Array.Copy(TempBuffer2, 0, TCPSoc.SendBufer, 6, 6);
                    try { TCPSoc.TcpSocket.Send(TCPSoc.SendBufer); }
                    catch { bFirstReadPar = false; }
                    break;
                case 0x04:
                    TempBuffer1[0] = 0;
                    TempBuffer1[1] = 0;
                    TempBuffer1[2] = 0;
                    TempBuffer1[3] = 0;
                    TempBuffer1[4] = 0;
                    TempBuffer1[5] = 6;
                    TempBuffer2[0] = DP.NetID[0];
                    TempBuffer2[1] = FC;
                    TempBuffer2[2] = Convert.ToByte((RefNum >> 8) & 0xff);
                    TempBuffer2[3] = Convert.ToByte(RefNum & 0xff);
                    TempBuffer2[4] = Convert.ToByte((Count >> 8) & 0xff);
                    TempBuffer2[5] = Convert.ToByte(Count & 0xff);
                    TCPSoc.SendBufer = new byte[6 + 6];
                    Array.Copy(TempBuffer1, 0, TCPSoc.SendBufer, 0, 6);
                    Array.Copy(TempBuffer2, 0, TCPSoc.SendBufer, 6, 6);
                    try { TCPSoc.TcpSocket.Send(TCPSoc.SendBufer); }
                    catch { ReadERIndex++; }
                    break;
            }
            // More than 20 accumulated errors mark the link as down. The ConnectToTCP thread then
            // calls TCP_connection within about a second.
            if (ReadERIndex > 20)
            {
                TCPSoc.bConnected = false;
                ReadERIndex = 0;
            }
        }

        /// <summary>
        /// Runs on the UI thread, and the GetRes call blocks it for up to the 1000 ms receive
        /// timeout on every tick.
        /// </summary>
        private void timerReqCmd_Tick(object sender, EventArgs e)
        {
            if (TCPSoc.bConnected == true)
            {
                if (bFirstReadPar == false)
                {
                    // Reads 28 holding registers from 0x32. The reply carries 56 data bytes, the
                    // count GetRes uses to recognize it.
                    SendModbusReqCMD(0x03, 0x32, 28);
                    // Forces a 1000 ms period until the parameters arrive. The user's poll
                    // interval applies again only after numPollInterval next changes.
                    timerReqCmd.Interval = 1000;
                    TxCnt++; 

                }
                else
                {
                    // Reads 17 input registers from 0. The reply carries 34 data bytes, of which
                    // GetRes keeps the first 12 as six channel readings.
                    SendModbusReqCMD(0x04, 0x00, 17);
                    TxCnt++;
                }
                GetRes();                
            }

        }

        private void numPollInterval_ValueChanged(object sender, EventArgs e)
        {
            // The control's range of 100 to 5000 ms keeps the conversion in int range, and no
            // value of 0 can reach the timer.
            this.timerReqCmd.Interval = Convert.ToInt32(this.numPollInterval.Value);
        }

        #region form event
        /// <summary>
        /// For {1, 3} the loop builds " (1, 3, ", trimming the last two characters gives " (1, 3"
        /// and the title becomes "Selected Channel (1, 3)". An empty array trims " (" down to "",
        /// so the title becomes "Selected Channel)".
        /// </summary>
        public void RefreshChSelectString(int[] i_iSelCh)
        {
            string szGroupbox = "Selected Channel";
            string szCh = " (";

            for (int i = 0; i < i_iSelCh.Length; i++)
            {
                szCh = szCh + i_iSelCh[i].ToString() + ", ";
            }

            szCh = szCh.Substring(0, szCh.Length - 2);
            szCh = szCh + ")";
            gbxSelCh.Text = szGroupbox + szCh;
        }

        public void RefreshType(byte byTypeCode)
        {
            // BinarySearch needs m_AISupportTypeCode sorted ascending. A code not in the table
            // returns a negative index and leaves the combo box selection unchanged.
            int iTypeCodeIdx = Array.BinarySearch(m_AISupportTypeCode, byTypeCode);

            if (iTypeCodeIdx >= 0)
                cbxAITypeCode.SelectedIndex = iTypeCodeIdx;
        }

        /// <summary>
        /// This event also fires when the selection is cleared. The loop then finds no selected
        /// item, and SelectedCH keeps its previous value.
        /// </summary>
        private void lvChOverview_SelectedIndexChanged(object sender, EventArgs e)
        {
            int[] iSelch = new int[1];
            for (byte i = 0; i < lvChOverview.Items.Count; i++)
            {
                if (lvChOverview.Items[i].Selected == true)
                {
                    SelectedCH = i;
                    iSelch[0] = i;
                    RefreshChSelectString(iSelch);
                    // SelectedIndices[0] is the same row as i, because the list is single-click
                    // full-row selection and the loop stops at the first selected row.
                    RefreshType(m_byAIChTypeCode[this.lvChOverview.SelectedIndices[0]]);
                    break;
                }

            }
        }

        private void DataListView_ThreadUpdate(int idxColumn, string[] strVal)
        {
            int i;

            // Off the UI thread the call re-enters itself through Invoke with the same arguments,
            // and Invoke blocks until the update is done.
            if (lvChOverview.InvokeRequired)
            {

                lvChOverview.Invoke(new DataListViewCallback(DataListView_ThreadUpdate), idxColumn, strVal);

            }
            else
            {

                if (strVal == null) return;

                for (i = 0; i < strVal.Length; i++)
                {

                    // Extra values beyond the row count are ignored, and so is a null array.
                    if (i >= lvChOverview.Items.Count) break;

                    // Cells are written only when the text differs, so unchanged values do not
                    // redraw the list on every refresh.
                    if (lvChOverview.Items[i].SubItems[idxColumn].Text != strVal[i])
                    {
                        lvChOverview.Items[i].SubItems[idxColumn].Text = strVal[i];
                    }

                }
            }
        }
        #endregion
        #region preferate
        private bool IschbxSetAIAll
        {
            get { return chbxSetAIAll.Checked; }
        }

        private bool IsShowHex
        {
            get { return chbxShowHex.Checked; }
        }

        /// <summary>
        /// bitNumber counts from 0 at the least significant bit: GetBit(0x05, 2) is true and
        /// GetBit(0x05, 1) is false.
        /// </summary>
        private static bool GetBit(byte b, int bitNumber)
        {
            return (b & (1 << bitNumber)) != 0;
        }

        /// <summary>
        /// Rebuilds the Type and Value columns from szAIType and the raw AIValue bytes. While
        /// disconnected, values show as five asterisks and type entries stay null. This function
        /// runs from timerRefreshDataValue every 500 ms.
        /// </summary>
        private void RefreshAIValue()
        {
            string[] sAIValue = new string[m_byAITotalCh];
            string[] szAIStatus = new string[m_byAITotalCh];
            uint[] iAIValue = new uint[m_byAITotalCh];
            float[] fAIValue = new float[m_byAITotalCh];

            byte[] AIValueBytes = new byte[2];
            string[] AITypeCode = new string[m_byAITotalCh];
            if (IsShowHex == true)
            {
                for (int i = 0; i < m_byAITotalCh; i++)
                {
                    if (TCPSoc.bConnected == true)
                    {
                        AITypeCode[i] = szAIType[i];
                    }
                    else
                    {
                        szAIStatus[i] = "*****";
                    }
                    // Hex mode joins high and low byte unsigned. Bytes 0x12 and 0x34 give 0x1234,
                    // shown as "0x1234" with no leading zeros, so 0x0005 shows as "0x5".
                    iAIValue[i] = Convert.ToUInt32(AIValue[i, 0] << 8) + AIValue[i, 1];
                    if (TCPSoc.bConnected == true)
                    {
                        sAIValue[i] = "0x" + string.Format("{0:X}", iAIValue[i]);
                    }
                    else
                    {
                        sAIValue[i] = "*****";
                    }
                }
                UpdateDataListView(MainForm.IDX_COLUMN_TYPE, AITypeCode);
                UpdateDataListView(MainForm.IDX_COLUMN_VALUE, sAIValue);
            }
            else
            {
                for (int i = 0; i < m_byAITotalCh; i++)
                {
                    if (TCPSoc.bConnected == true)
                    {
                        AITypeCode[i] = szAIType[i];
                    }
                    else
                    {
                        szAIStatus[i] = "*****";
                    }
                    // Puts the low byte first before handing the pair to PubFun.BAToInt16 at
                    // offset 0.
                    AIValueBytes[0] = AIValue[i, 1];
                    AIValueBytes[1] = AIValue[i, 0];
                    // The raw count is scaled by the coefficient chosen by the channel's type code
                    // in DP.AI_CH_TypeCode through TYPE2NUM, not by m_byAIChTypeCode. This runs
                    // even while disconnected.
                    fAIValue[i] = PubFun.BAToInt16(AIValueBytes, 0) * (float)PubFun.RTD_ENG_FORMAT_COEF[TYPE2NUM(DP.AI_CH_TypeCode[i])];
                    if (TCPSoc.bConnected == true)
                    {
                        // Always four decimals, so a scaled value of 12.5 shows as "12.5000".
                        sAIValue[i] = fAIValue[i].ToString("0.0000");
                    }
                    else
                    {
                        sAIValue[i] = "*****";
                    }
                }
                UpdateDataListView(MainForm.IDX_COLUMN_TYPE, AITypeCode);
                UpdateDataListView(MainForm.IDX_COLUMN_VALUE, sAIValue);
            }
            // Re-fits the columns after every refresh, because a column can go from blank to
            // filled once the first reply arrives.
            this.AdjustListViewColumns();
        }
        #endregion
        private void timerRefreshDataValue_Tick(object sender, EventArgs e)
        {
            switch (ImageFlag)
            {
                // Without a break the switch would not compile in C#. Any ImageFlag value other
                // than 0 skips the refresh.
                case 0: RefreshAIValue();
                    break;
            }
        }

        /// <summary>
        /// Any index past the last item, for example 2 with the two items 60Hz and 50Hz, clears the
        /// selection to -1 instead of throwing.
        /// </summary>
        public void RefreshFilterRejection(int i_iIdx)
        {
            if ((i_iIdx > cbxFilterRejection.Items.Count - 1))
                cbxFilterRejection.SelectedIndex = -1;
            else
                cbxFilterRejection.SelectedIndex = i_iIdx;
        }

        #region form event
        /// <summary>
        /// Pauses polling and display refresh while the modal network dialog uses the same TCPSoc,
        /// so no poll request or receive runs alongside its traffic. Both timers restart after the
        /// dialog returns.
        /// </summary>
        private void btnConfig_Click(object sender, EventArgs e)
        {
            timerReqCmd.Stop();
            timerReqCmd.Enabled = false;
            timerRefreshDataValue.Enabled = false;
            TCPSoc.DirectConfig = false;
            Diagnostic_NetworkConfig = new NetworkConfig(_ipAddress, DP, TCPSoc);
            Diagnostic_NetworkConfig.Text = "WF-2015 NetworkConfig (" + _ipAddress + ")";
            Diagnostic_NetworkConfig.ShowDialog();
            timerReqCmd.Start();
            timerReqCmd.Enabled = true;
            timerRefreshDataValue.Enabled = true;
        }
        #endregion
        /// <summary>
        /// Checks the shared flag once a second and calls TCP_connection only while it is false.
        /// The first exception from TCP_connection ends the loop, and after that nothing reconnects
        /// for the life of the form.
        /// </summary>
        private void ConnectToTCP()
        {
            // Marks the loop as a region where an abort or unhandled exception may affect other
            // tasks in the application domain.
            Thread.BeginCriticalRegion();
            while (true)
            {
                try
                {
                    if (TCPSoc.bConnected == false)
                    {
                        TCPSoc.TCP_connection(_ipAddress);
                    }
                }
                catch (Exception)
                {
                    break;
                }
                Thread.Sleep(1000);
            }
            Thread.EndCriticalRegion();
        }

        private delegate void UICallBack(string myStr, Control ctl);

        /// <summary>
        /// Sets a control's Text from any thread: off the UI thread it re-enters itself through
        /// Invoke, which blocks until the UI thread applies the text.
        /// </summary>
        private void ThreadUI(string Str, Control ctl)
        {
            if (this.InvokeRequired)
            {
                UICallBack CallBack = new UICallBack(ThreadUI);
                this.Invoke(CallBack, new Object[2] { Str, ctl });
            }
            else
            {
                ctl.Text = Str;
            }
        }
        #region form event
        /// <summary>
        /// Writes the combo box's type code to one channel or to all six. A second write sends the
        /// confirm value to register 0xFF. The caches are updated only when GetRes reads a write
        /// reply while SetType is 1.
        /// </summary>
        private void btnSetType_Click(object sender, EventArgs e)
        {
            byte iCMDLength = 0;
            byte[] TempData = new byte[255];
            byte[] TempData1 = new byte[8];
            ushort Result = 0;

            // Polling stops first, so the receives below do not compete with a poll request for
            // the socket.
            timerReqCmd.Stop();
            timerReqCmd.Enabled = false;
            Array.Clear(TempData, 0, 255);
            if (IschbxSetAIAll == false)
            {
                // 9 bytes follow the header: unit id, function 0x10, start register (2), register
                // count 1 (2), byte count 2, then one 2-byte value. The type register is 0x33 plus
                // the channel, so channel 4 writes register 0x37.
                iCMDLength = 9;
                TempData[0] = DP.NetID[0];
                TempData[1] = 0x10;
                TempData[2] = 0;
                TempData[3] = Convert.ToByte(0x33 + SelectedCH);
                TempData[4] = 0;
                TempData[5] = 1;
                TempData[6] = 2;
                TempData[7] = 0;
                // The high byte of the register is 0, and the low byte is the code at the combo
                // box's index. This depends on the index ordering shared with m_AISupportTypeCode.
                TempData[8] = m_AISupportTypeCode[cbxAITypeCode.SelectedIndex];

            }
            else
            {
                // 19 = 7 header-of-PDU bytes + 12 data bytes: six registers from 0x33, each given
                // 0x00 and the same type code.
                iCMDLength = 19;
                TempData[0] = DP.NetID[0];
                TempData[1] = 0x10;
                TempData[2] = 0;
                TempData[3] = 0x33;
                TempData[4] = 0;
                TempData[5] = 6;
                TempData[6] = 12;
                for (int i = 0; i < m_byAITotalCh; i++)
                {
                    TempData[7 + (i * 2)] = 0;
                    TempData[8 + (i * 2)] = m_AISupportTypeCode[cbxAITypeCode.SelectedIndex];
                }

            }
            // When disconnected, the request is built but not sent. Only a log line records it,
            // and the timer still restarts below.
            if (TCPSoc.bConnected == false)
            {
                PutMeesageToLog("Wi-Fi Disconnected !");
            }
            else
            {
                // The sixth header byte holds the count of bytes that follow it. The write
                // requests here all fit in one byte.
                TempData1[0] = 0; TempData1[1] = 0; TempData1[2] = 0; TempData1[3] = 0; TempData1[4] = 0; TempData1[5] = iCMDLength;
                TCPSoc.SendBufer = new byte[6 + iCMDLength];
                Array.Copy(TempData1, 0, TCPSoc.SendBufer, 0, 6);
                Array.Copy(TempData, 0, TCPSoc.SendBufer, 6, iCMDLength);
                try { TCPSoc.TcpSocket.Send(TCPSoc.SendBufer); Result = 1; }
                catch { Result = 0; };
                if (Result == 0)
                {
                    PutMeesageToLog("Configuration Error !");
                }
                else
                {
                    // This receive takes the type write's own reply while SetType is still 0, so
                    // it updates nothing. Only after SetType = 1 does the reply to the confirm
                    // write make GetRes apply the new type to the caches.
                    GetRes();
                    SetType = 1;
                    SendConfirmCMD(0xFF, 0x504A);
                    GetRes();
                }
            }
            timerReqCmd.Start();
            timerReqCmd.Enabled = true;
        }
        #endregion
        /// <summary>
        /// Writes one 16-bit Value, most significant byte first, to register RefNum. The caller
        /// 0x504A sends the bytes 0x50 then 0x4A. RefNum is a byte, so the register's high byte is
        /// always 0. Any reply is left for the caller to receive.
        /// </summary>
        private void SendConfirmCMD(byte RefNum, ushort Value)
        {
            byte iCMDLength = 0;
            byte[] TempData = new byte[255];
            byte[] TempData1 = new byte[8];
            ushort Result = 0;
            Array.Clear(TempData, 0, 255);
            iCMDLength = 9;
            TempData[0] = DP.NetID[0];
            TempData[1] = 0x10;
            TempData[2] = Convert.ToByte((RefNum >> 8) & 0xff);
            TempData[3] = Convert.ToByte(RefNum & 0xff);
            TempData[4] = 0;
            TempData[5] = 1;
            TempData[6] = 2;
            TempData[7] = Convert.ToByte((Value >> 8) & 0xff);
            TempData[8] = Convert.ToByte(Value & 0xff);
            if (TCPSoc.bConnected == false)
            {
                PutMeesageToLog("Wi-Fi Disconnected !");
            }
            else
            {
                TempData1[0] = 0; TempData1[1] = 0; TempData1[2] = 0; TempData1[3] = 0; TempData1[4] = 0; TempData1[5] = iCMDLength;
                TCPSoc.SendBufer = new byte[6 + iCMDLength];
                Array.Copy(TempData1, 0, TCPSoc.SendBufer, 0, 6);
                Array.Copy(TempData, 0, TCPSoc.SendBufer, 6, iCMDLength);
                try { TCPSoc.TcpSocket.Send(TCPSoc.SendBufer); Result = 1; }
                catch { Result = 0; };
                if (Result == 0)
                {
                    PutMeesageToLog("Configuration Error !");
                }
            }
        }

        /// <summary>
        /// Writes the value 0 or 1 to register 0x3E, reads and checks the write reply itself rather
        /// than through GetRes, then sends the confirm write. The confirm reply is not received
        /// here.
        /// </summary>
        private void SetCJCEnable(byte by_CJCEnable)
        {
            byte iCMDLength = 0;
            byte[] TempData = new byte[255];
            byte[] TempData1 = new byte[8];
            ushort Result = 0;

            timerReqCmd.Stop();
            timerReqCmd.Enabled = false;
            Array.Clear(TempData, 0, 255);
            iCMDLength = 9;
            TempData[0] = DP.NetID[0];
            TempData[1] = 0x10;
            TempData[2] = 0;
            TempData[3] = 0x3E;
            TempData[4] = 0;
            TempData[5] = 1;
            TempData[6] = 2;
            TempData[7] = 0;
            TempData[8] = by_CJCEnable;

            if (TCPSoc.bConnected == false)
            {
                PutMeesageToLog("Wi-Fi Disconnected !");
            }
            else
            {
                TempData1[0] = 0; TempData1[1] = 0; TempData1[2] = 0; TempData1[3] = 0; TempData1[4] = 0; TempData1[5] = iCMDLength;
                TCPSoc.SendBufer = new byte[6 + iCMDLength];
                Array.Copy(TempData1, 0, TCPSoc.SendBufer, 0, 6);
                Array.Copy(TempData, 0, TCPSoc.SendBufer, 6, iCMDLength);
                try { TCPSoc.TcpSocket.Send(TCPSoc.SendBufer); Result = 1; }
                catch { Result = 0; };
                if (Result == 0)
                {
                    PutMeesageToLog("Set CJC enable failure !");;
                }
                else
                {                       
                    TCPSoc.ReceiveBufer = new byte[256];
                    try
                    {
                        // Uses the default flags and whatever ReceiveTimeout the socket already
                        // has, and blocks the UI thread until data arrives.
                        TCPSoc.TcpSocket.Receive(TCPSoc.ReceiveBufer);
                        // Logs a failure when the unit id or the function code differs from the
                        // expected values.
                        if ((TCPSoc.ReceiveBufer[6] != DP.NetID[0]) || TCPSoc.ReceiveBufer[7] != 0x10)
                        {
                            PutMeesageToLog("Set CJC enable failure !");;
                        }
                    }
                    catch
                    {
                        PutMeesageToLog("Set CJC enable failure !");;
                    }
                    SendConfirmCMD(0xFF, 0x504A);
                }
            }
            timerReqCmd.Start();
            timerReqCmd.Enabled = true;
        }

        /// <summary>
        /// Writes a 16-bit offset to register 0x3F, high byte first, using its low 16 bits. The
        /// value -5 becomes 0xFF 0xFB, because (-5 &gt;&gt; 8) &amp; 0xff is 0xFF and -5 &amp; 0xff
        /// is 0xFB.
        /// </summary>
        private void SetCJCOffset(int SetCJCOffset)
        {
            byte iCMDLength = 0;
            byte[] TempData = new byte[255];
            byte[] TempData1 = new byte[8];
            ushort Result = 0;

            timerReqCmd.Stop();
            timerReqCmd.Enabled = false;
            Array.Clear(TempData, 0, 255);
            iCMDLength = 9;
            TempData[0] = DP.NetID[0];
            TempData[1] = 0x10;
            TempData[2] = 0;
            TempData[3] = 0x3F;
            TempData[4] = 0;
            TempData[5] = 1;
            TempData[6] = 2;
            TempData[7] = Convert.ToByte((SetCJCOffset >> 8) & 0xff);
            TempData[8] = Convert.ToByte(SetCJCOffset & 0xff);

            if (TCPSoc.bConnected == false)
            {
                PutMeesageToLog("Wi-Fi Disconnected !");
            }
            else
            {
                TempData1[0] = 0; TempData1[1] = 0; TempData1[2] = 0; TempData1[3] = 0; TempData1[4] = 0; TempData1[5] = iCMDLength;
                TCPSoc.SendBufer = new byte[6 + iCMDLength];
                Array.Copy(TempData1, 0, TCPSoc.SendBufer, 0, 6);
                Array.Copy(TempData, 0, TCPSoc.SendBufer, 6, iCMDLength);
                try { TCPSoc.TcpSocket.Send(TCPSoc.SendBufer); Result = 1; }
                catch { Result = 0; };
                if (Result == 0)
                {
                    PutMeesageToLog("Set CJC offset failure !");;
                }
                else
                {
                    TCPSoc.ReceiveBufer = new byte[256];
                    try
                    {
                        TCPSoc.TcpSocket.Receive(TCPSoc.ReceiveBufer);
                        // Only the unit id and the write function code are checked. The echoed
                        // register and count are not compared.
                        if ((TCPSoc.ReceiveBufer[6] != DP.NetID[0]) || TCPSoc.ReceiveBufer[7] != 0x10)
                        {
                            PutMeesageToLog("Set CJC offset failure !");;
                        }
                    }
                    catch
                    {
                        PutMeesageToLog("Set CJC offset failure !");;
                    }
                    SendConfirmCMD(0xFF, 0x504A);
                }
            }
            timerReqCmd.Start();
            timerReqCmd.Enabled = true;
        }

        /// <summary>
        /// Performs two separate writes, enable first and then offset, and each one stops and
        /// restarts polling on its own.
        /// </summary>
        private void CJCSetting(bool bCJCEnable, int iCJCOffset)
        {
            // Convert.ToByte maps true to 1 and false to 0.
            SetCJCEnable(Convert.ToByte(bCJCEnable));
            SetCJCOffset(iCJCOffset);
        }

        #region form event
        /// <summary>
        /// Writes three registers from 0x4B. The first gets 0 and the second gets the filter index,
        /// which places the filter in register 0x4C. That is the register whose low byte GetRes
        /// reads back at reply byte 62.
        /// </summary>
        private void btnSetDeviceSetting_Click(object sender, EventArgs e) //Send Device Setting
        {
            byte iCMDLength = 0;
            byte[] TempData = new byte[255];
            byte[] TempData1 = new byte[8];
            ushort Result = 0;

            timerReqCmd.Stop();
            timerReqCmd.Enabled = false;
            Array.Clear(TempData, 0, 255);
            // 13 = unit, function, start register (2), count 3 (2), byte count 6, and three 2-byte
            // values.
            iCMDLength = 13;
            TempData[0] = DP.NetID[0];
            TempData[1] = 0x10;
            TempData[2] = 0;
            TempData[3] = 0x4B;
            TempData[4] = 0;
            TempData[5] = 3;
            TempData[6] = 6;
            TempData[7] = 0;    //Output Data Format MSB
            TempData[8] = 0;    //Output Data Format LSB
            TempData[9] = 0;    //Filter Cut-off Frequency MSB
            // The combo box index is sent as-is: 0 for 60Hz, 1 for 50Hz. A selection of -1 would
            // make Convert.ToByte throw OverflowException.
            TempData[10] = Convert.ToByte(cbxFilterRejection.SelectedIndex); //Filter Cut-off Frequency LSB
            TempData[11] = 0;
            TempData[12] = 0;


            if (TCPSoc.bConnected == false)
            {
                PutMeesageToLog("Wi-Fi Disconnected !");
            }
            else
            {
                TempData1[0] = 0; TempData1[1] = 0; TempData1[2] = 0; TempData1[3] = 0; TempData1[4] = 0; TempData1[5] = iCMDLength;
                TCPSoc.SendBufer = new byte[6 + iCMDLength];
                Array.Copy(TempData1, 0, TCPSoc.SendBufer, 0, 6);
                Array.Copy(TempData, 0, TCPSoc.SendBufer, 6, iCMDLength);
                try { TCPSoc.TcpSocket.Send(TCPSoc.SendBufer); Result = 1; }
                catch { Result = 0; };
                if (Result == 0)
                {
                    PutMeesageToLog("Device Setting Error !");
                }
                else
                {
                    // As in btnSetType_Click, the first receive takes the reply to the setting
                    // write while SetType is 0. Only the confirm-write reply after SetType = 3
                    // makes GetRes update DP.AI_MOD_FMT and DP.AI_ADC_FLT.
                    GetRes();
                    SetType = 3;
                    SendConfirmCMD(0xFF, 0x504A);
                    GetRes();
                }
            }
            timerReqCmd.Start();
            timerReqCmd.Enabled = true;
        }
        #endregion
        /// <summary>
        /// Runs every 1000 ms, so the title shows the link state with up to one second of delay.
        /// </summary>
        private void timerRefreshCNTStatus_Tick(object sender, EventArgs e)
        {
            if (TCPSoc.bConnected == true)
            {
                this.Text = "WF-2015 Diagnostic (" + _ipAddress + ") - Connect";
            }
            else
            {
                this.Text = "WF-2015 Diagnostic (" + _ipAddress + ") - Disconnect";
            }
        }

        /// <summary>
        /// Touches lbLog directly, so it must be called on the UI thread. All callers here run in
        /// timer ticks or click handlers.
        /// </summary>
        private void PutMeesageToLog(string i_szLog)
        {
            lbLog.Items.Add(DateTime.Now.ToString() + " : " + i_szLog);
            // Selecting the newest line scrolls the list to it.
            lbLog.SelectedIndex = lbLog.Items.Count - 1;
        }
        #region form event
        private void LogClr_Click(object sender, EventArgs e)
        {
            lbLog.Items.Clear();
        }

        /// <summary>
        /// Lower values light more LEDs. 0 shows all black. 1 to 40 shows green, yellow and red. 41
        /// to 60 shows yellow and red. 61 to 80 shows red only. Above 80 shows all black. For
        /// example, 55 gives black, yellow, red.
        /// </summary>
        private void DisplayRSSI(byte RSSIval)
        {
            txtRSSI.Text = RSSIval.ToString();
            if (RSSIval == 0)
            {
                RSSI[0].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];
                RSSI[1].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];
                RSSI[2].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];
            }
            else if (RSSIval > 0 && RSSIval <= 40)
            {
                RSSI[0].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Green];
                RSSI[1].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Yellow];
                RSSI[2].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Red];
            }
            else if (RSSIval > 40 && RSSIval <= 60)
            {
                RSSI[0].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];
                RSSI[1].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Yellow];
                RSSI[2].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Red];
            }
            else if (RSSIval > 60 && RSSIval <= 80)
            {
                RSSI[0].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];
                RSSI[1].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];
                RSSI[2].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Red];
            }
            else if (RSSIval > 80)
            {
                RSSI[0].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];
                RSSI[1].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];
                RSSI[2].Image = RSSI_ImgLEDList.Images[(int)ImgList.LED_Black];
            }
        }

        private void btnGetRSSI_Click(object sender, EventArgs e)
        {
            byte iCMDLength = 0;
            byte[] TempData = new byte[255];
            byte[] TempData1 = new byte[8];
            ushort Result = 0;

            timerReqCmd.Stop();
            timerReqCmd.Enabled = false;
            Array.Clear(TempData, 0, 255);
            // Reads one holding register at 0xF6. Its reply has byte count 2, the pattern GetRes
            // hands to DisplayRSSI.
            iCMDLength = 6;
            TempData[0] = DP.NetID[0];
            TempData[1] = 0x03;
            TempData[2] = 0;
            TempData[3] = 0xF6;
            TempData[4] = 0;
            TempData[5] = 1;
            if (TCPSoc.bConnected == false)
            {
                PutMeesageToLog("Wi-Fi Disconnected !");
            }
            else
            {
                TempData1[0] = 0; TempData1[1] = 0; TempData1[2] = 0; TempData1[3] = 0; TempData1[4] = 0; TempData1[5] = iCMDLength;
                TCPSoc.SendBufer = new byte[6 + iCMDLength];
                Array.Copy(TempData1, 0, TCPSoc.SendBufer, 0, 6);
                Array.Copy(TempData, 0, TCPSoc.SendBufer, 6, iCMDLength);
                try { TCPSoc.TcpSocket.Send(TCPSoc.SendBufer); Result = 1; }
                catch { Result = 0; };
                if (Result == 0)
                {
                    PutMeesageToLog("Configuration Error !");
                }
                else
                {
                    GetRes();
                }
            }
            timerReqCmd.Start();
            timerReqCmd.Enabled = true;
        }
        #endregion
        /// <summary>
        /// Receives one reply of up to 256 bytes and parses only the frame that starts at offset 0.
        /// It identifies the reply by unit id (byte 6), function code (byte 7) and byte count (byte
        /// 8), and updates caches or the UI to match. It runs on the UI thread and can block for up
        /// to 1000 ms.
        /// </summary>
        private void GetRes()
        {
            int i = 0;
            int ii = 0;
            if (ExitGetResLoop == 1)
            {
                return;
            }

            if (this.TCPSoc.bConnected == true)
            {
                //Show Tx, Rx cnt for Test
                if (ShowCnt == 1)
                {
                    PutMeesageToLog("Tx=" + TxCnt.ToString() + ",Rx=" + RxCnt.ToString());
                }
                try
                {
                    System.Net.Sockets.SocketError errorCode;

                    TCPSoc.ReceiveBufer = new byte[256];
                    // One second of silence ends the receive with a timeout code instead of
                    // blocking forever.
                    TCPSoc.TcpSocket.ReceiveTimeout = 1000;
                    // This overload returns a SocketError code instead of throwing for socket
                    // errors, so timeouts reach the size/errorCode check below rather than the
                    // catch.
                    int size = TCPSoc.TcpSocket.Receive(TCPSoc.ReceiveBufer, 0, TCPSoc.ReceiveBufer.Length, System.Net.Sockets.SocketFlags.None, out errorCode); 
                    
                    // A closed connection (size 0) and a timeout each count as one error.
                    if ((size == 0) || (errorCode != System.Net.Sockets.SocketError.Success))
                    {
                        
                        ReadERIndex++; //If Loop Cnt =20, Then I will Clear TCP Connection
                    }
                    else
                    {
                        // A parameter reply has 28 registers, which is 56 bytes. Data starts at
                        // byte 9, so register 0x32 is in bytes 9 and 10 and register 0x33 + i is
                        // in bytes 11 + 2i and 12 + 2i.
                        if ((TCPSoc.ReceiveBufer[6] == DP.NetID[0]) && (TCPSoc.ReceiveBufer[7] == 0x03) && (TCPSoc.ReceiveBufer[8] == 56))
                        {
                            DP.AI_CH_Enable[0] = TCPSoc.ReceiveBufer[9];
                            DP.AI_CH_Enable[1] = TCPSoc.ReceiveBufer[10];
                            i = 0;

                            for (; i < m_byAITotalCh; i++)
                            {
                                // Keeps only the low byte of each type register, matching how the
                                // type writes send 0 in the high byte.
                                DP.AI_CH_TypeCode[i] = TCPSoc.ReceiveBufer[12 + (i * 2)];
                            }

                            // Byte 62 is data byte 53, the low byte of register 0x32 + 26 = 0x4C,
                            // the filter register written by btnSetDeviceSetting_Click.
                            DP.AI_ADC_FLT[0] = TCPSoc.ReceiveBufer[62];

                            for (byte index = 0; index < m_byAITotalCh; index++)
                            {
                                m_byAIChTypeCode[index] = DP.AI_CH_TypeCode[index];
                                szAIType[index] = m_TypeCodeStringTable[DP.AI_CH_TypeCode[index]];

                            }

                            UpdateDataListView(MainForm.IDX_COLUMN_TYPE, szAIType);
                            RefreshFilterRejection(DP.AI_ADC_FLT[0]);
                            // From here on timerReqCmd sends input reads instead of the parameter
                            // read.
                            bFirstReadPar = true;
                            RxCnt++;                         
                        }
                        // An input reply has 17 registers, which is 34 bytes. The first six
                        // registers are copied as high/low byte pairs: channel i takes bytes 9 +
                        // 2i and 10 + 2i, with ii advancing 2 per channel.
                        if (TCPSoc.ReceiveBufer[6] == DP.NetID[0] && TCPSoc.ReceiveBufer[7] == 0x04 && TCPSoc.ReceiveBufer[8] == 34)
                        {
                            i = 0;
                            for (; i < m_byAITotalCh; i++)
                            {
                                AIValue[i, 0] = TCPSoc.ReceiveBufer[9 + ii];
                                AIValue[i, 1] = TCPSoc.ReceiveBufer[10 + ii];
                                ii = ii + 2;
                            }
                            // Only a good input reply resets the error count. Parameter, write and
                            // signal-strength replies leave it as it is.
                            ReadERIndex = 0;
                            RxCnt++;
                          
                        }
                        // Write replies are matched by unit id and function code only. Whatever
                        // SetType holds at that moment decides which cache gets the combo box,
                        // offset or filter value that is on screen right now.
                        if (TCPSoc.ReceiveBufer[6] == DP.NetID[0] && TCPSoc.ReceiveBufer[7] == 0x10)
                        {
                            if (SetType == 1)
                            {
                                if (IschbxSetAIAll == false)
                                {
                                    // Reads the combo box again at reply time instead of the value
                                    // that was sent. Any change to the combo box between sending
                                    // and receiving goes into the cache.
                                    szAIType[SelectedCH] = m_TypeCodeStringTable[m_AISupportTypeCode[cbxAITypeCode.SelectedIndex]];
                                    DP.AI_CH_TypeCode[SelectedCH] = m_AISupportTypeCode[cbxAITypeCode.SelectedIndex];
                                    m_byAIChTypeCode[SelectedCH] = m_AISupportTypeCode[cbxAITypeCode.SelectedIndex];
                                }
                                else
                                {
                                    for (int iii = 0; iii < m_byAITotalCh; iii++)
                                    {
                                        szAIType[iii] = m_TypeCodeStringTable[m_AISupportTypeCode[cbxAITypeCode.SelectedIndex]];
                                        DP.AI_CH_TypeCode[iii] = m_AISupportTypeCode[cbxAITypeCode.SelectedIndex];
                                        m_byAIChTypeCode[iii] = m_AISupportTypeCode[cbxAITypeCode.SelectedIndex];
                                    }
                                }
                                PutMeesageToLog("Config Type Code OK");
                            }
                            else if (SetType == 2)
                            {
                                if (IschbxSetAIAll == false)
                                {
                                    // Stores the count that btnSetChOffset_Click computed for
                                    // SelectedCH, high byte first.
                                    DP.AI_CH_TC_OFS[SelectedCH, 0] = Convert.ToByte((iCHOffset >> 8) & 0xff);
                                    DP.AI_CH_TC_OFS[SelectedCH, 1] = Convert.ToByte((iCHOffset & 0xff));
                                }
                                else
                                {
                                    for (int iii = 0; iii < m_byAITotalCh; iii++)
                                    {
                                        // Each channel keeps its own count, as it was sent.
                                        iCHOffset = Convert.ToInt32((Convert.ToSingle(numChOffset.Value) * 1) / PubFun.RTD_ENG_FORMAT_COEF[TYPE2NUM(DP.AI_CH_TypeCode[iii])]);
                                        DP.AI_CH_TC_OFS[iii, 0] = Convert.ToByte((iCHOffset >> 8) & 0xff);
                                        DP.AI_CH_TC_OFS[iii, 1] = Convert.ToByte((iCHOffset & 0xff));
                                    }
                                }
                                PutMeesageToLog("Config Offset OK");
                            }
                            else if (SetType == 3)
                            {
                                DP.AI_MOD_FMT[0] = 0;
                                DP.AI_ADC_FLT[0] = Convert.ToByte(cbxFilterRejection.SelectedIndex);
                                PutMeesageToLog("Config Device Setting OK");
                            }
                            // Cleared for any write reply, so only the first write reply after
                            // SetType is set applies an update.
                            SetType = 0;
                        }
                        // A one-register read reply (byte count 2) is taken as signal strength.
                        // Only the low byte (byte 10) is shown.
                        if (TCPSoc.ReceiveBufer[6] == DP.NetID[0] && TCPSoc.ReceiveBufer[7] == 0x03 && TCPSoc.ReceiveBufer[8] == 2)
                        {
                            DisplayRSSI(TCPSoc.ReceiveBufer[10]);
                        }
                    }
                }
                catch
                {
                    ReadERIndex++; //If Loop Cnt =20, Then I will Clear TCP Connection
                }
                // This check runs after every receive path, including the exception path, and uses
                // the same threshold as SendModbusReqCMD.
                if (ReadERIndex > 20)
                {
                    TCPSoc.bConnected = false;
                    ReadERIndex = 0;
                }
            }
        }

        /// <summary>
        /// BitArray.CopyTo packs bit 0 into the least significant bit, so the bits [true, false,
        /// true, false, false, false, false, false] give 0x05. Any count other than 8 throws.
        /// </summary>
        private byte ConvertToByte(System.Collections.BitArray bits)
        {
            if (bits.Count != 8)
            {
                throw new ArgumentException("bits");
            }
            byte[] bytes = new byte[1];
            bits.CopyTo(bytes, 0);
            return bytes[0];
        }

        /// <summary>
        /// Sets ExitGetResLoop first so no later GetRes touches the socket. It then stops polling,
        /// closes the socket and aborts the connect thread before Close raises FormClosed.
        /// </summary>
        private void btn_Exit_Click(object sender, EventArgs e)
        {
            ExitGetResLoop = 1;
            timerReqCmd.Stop();
            timerReqCmd.Enabled = false;
            if (TCPSoc.bConnected == true)
            {
                try
                {
                    TCPSoc.TcpSocket.Shutdown(System.Net.Sockets.SocketShutdown.Both); //disables a Socket for sending and receiving. 
                    TCPSoc.TcpSocket.Disconnect(false); //reuseSocket = false
                    TCPSoc.TcpSocket.Close();
                    TCPSoc.bConnected = false; //Set TCP Flag
                }

                catch
                {
                    TCPSoc.bConnected = false; //Set TCP Flag
                }
            }
            if (Thread_CntToTCP != null)
            {
                if (Thread_CntToTCP.IsAlive)
                {
                    Thread_CntToTCP.Abort();
                }
            }
            Close();
        }
        #region form event
        /// <summary>
        /// Writes an offset, entered in engineering units, to register 0x50 plus the channel, or to
        /// all six from 0x50. A confirm write follows, and the DP.AI_CH_TC_OFS cache is updated
        /// when GetRes reads the reply with SetType 2.
        /// </summary>
        private void btnSetChOffset_Click(object sender, EventArgs e)
        {
            byte iCMDLength = 0;
            byte[] TempData = new byte[255];
            byte[] TempData1 = new byte[8];
            ushort Result = 0;

            timerReqCmd.Stop();
            timerReqCmd.Enabled = false;
            // Blocks the UI thread for 500 ms after polling stops and before the request is built.
            System.Threading.Thread.Sleep(500);
            Array.Clear(TempData, 0, 255);
            //Register address. Each address contains two bytes.
            //"0x50+n" is an example. "n="the number of channel. "n" should bs from "0" to "5".
            if (IschbxSetAIAll == false)
            {
                iCMDLength = 9;
                TempData[0] = DP.NetID[0];
                TempData[1] = 0x10;
                TempData[2] = 0;
                TempData[3] = Convert.ToByte(0x50 + SelectedCH);
                TempData[4] = 0;
                TempData[5] = 1;
                TempData[6] = 2;
                // Converts the entered offset to device counts by dividing by the channel's
                // coefficient, with Convert.ToInt32 rounding to nearest. Entering 1.5 with a
                // coefficient of 0.01 gives 150, sent as 0x00 0x96. Entering -1.5 gives -150, sent
                // as 0xFF 0x6A.
                iCHOffset = Convert.ToInt32((Convert.ToSingle(numChOffset.Value) * 1) / PubFun.RTD_ENG_FORMAT_COEF[TYPE2NUM(DP.AI_CH_TypeCode[SelectedCH])]);
                TempData[7] = Convert.ToByte((iCHOffset >> 8) & 0xff);
                TempData[8] = Convert.ToByte((iCHOffset & 0xff));
            }
            else
            {
                iCMDLength = 19;
                TempData[0] = DP.NetID[0];
                TempData[1] = 0x10;
                TempData[2] = 0;
                TempData[3] = 0x50;
                TempData[4] = 0;
                TempData[5] = 6;
                TempData[6] = 12;
                for (int ii = 0; ii < m_byAITotalCh; ii++)
                {
                    // Each channel divides by its own coefficient, so the same entry can produce
                    // different counts on channels of different types. iCHOffset is left holding
                    // channel 5's count.
                    iCHOffset = Convert.ToInt32((Convert.ToSingle(numChOffset.Value) * 1) / PubFun.RTD_ENG_FORMAT_COEF[TYPE2NUM(DP.AI_CH_TypeCode[ii])]);
                    TempData[7 + (ii * 2)] = Convert.ToByte((iCHOffset >> 8) & 0xff);
                    TempData[8 + (ii * 2)] = Convert.ToByte((iCHOffset & 0xff));
                }
            }
            if (TCPSoc.bConnected == false)
            {
                PutMeesageToLog("Wi-Fi Disconnected !");
            }
            else
            {
                TempData1[0] = 0; TempData1[1] = 0; TempData1[2] = 0; TempData1[3] = 0; TempData1[4] = 0; TempData1[5] = iCMDLength;
                TCPSoc.SendBufer = new byte[6 + iCMDLength];
                Array.Copy(TempData1, 0, TCPSoc.SendBufer, 0, 6);
                Array.Copy(TempData, 0, TCPSoc.SendBufer, 6, iCMDLength);
                try { TCPSoc.TcpSocket.Send(TCPSoc.SendBufer); Result = 1; }
                catch { Result = 0; };
                if (Result == 0)
                {
                    // SelectedCH is logged even in all-channel mode.
                    PutMeesageToLog(String.Format("Set CH {0} Offset Error !",SelectedCH));
                }
                else
                {
                    // The first receive takes the offset write's reply while SetType is 0. The
                    // reply to the confirm write, read after SetType = 2, is what updates the
                    // offset cache.
                    GetRes();
                    SetType = 2;
                    SendConfirmCMD(0xFF, 0x504A);
                    GetRes();
                }
            }
            timerReqCmd.Start();
            timerReqCmd.Enabled = true;
        }
        #endregion
        /// <summary>
        /// Double-clicking the small label toggles between 0 and 1. While the value is 1, every
        /// GetRes call adds a Tx/Rx count line to the log.
        /// </summary>
        private void label_ShowCnt_DoubleClick(object sender, EventArgs e)
        {
            if (ShowCnt == 1)
            {
                ShowCnt = 0;
            }
            else
            {
                ShowCnt = 1;
            }
        }

    }
}
