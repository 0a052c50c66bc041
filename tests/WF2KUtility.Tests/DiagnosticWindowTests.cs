using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using WF2015Sim;
using WF2KUtility;
using Xunit;

namespace WF2KUtility.Tests
{
    /// <summary>
    /// Drives the diagnostic window as the program builds it, against the module stand-in on
    /// 127.0.0.1:502. All tests share the port, so they run one at a time.
    /// </summary>
    [Collection("port 502")]
    public class DiagnosticWindowTests : IDisposable
    {
        /// <summary>
        /// Names as they appear in the cbxAITypeCode list and in column 1 of the overview, shared
        /// by several tests so a renamed entry fails in one place.
        /// </summary>
        private const string Pt100_385_Narrow = "Pt100, a=.00385, -100~100'C";
        private const string Pt100_385_600 = "Pt100, a=.00385, 0~600'C";
        private const string Pt1000 = "Pt1000, a=.00385, -200~600'C";
        private const string Pt100_3916_Wide = "Pt100, a=.003916, -200~600'C";

        /// <summary>
        /// Holds only the most recent module; a test that restarts the module overwrites it after
        /// stopping the old one, so Dispose stops only what is still running.
        /// </summary>
        private ModuleSim sim;
        private formDiagnostic_2015 form;

        /// <summary>
        /// Runs after every test, including tests that never start a module (sim stays null) or
        /// whose window has already been closed by btn_Exit.
        /// </summary>
        public void Dispose()
        {
            if (form != null && !form.IsDisposed)
                form.Close();
            if (sim != null)
                sim.Stop();
        }

        /// <summary>
        /// Returns the module so a test can chain Holding writes onto the call before the window
        /// reads its parameters; raw gives the per-channel readings in channel order.
        /// </summary>
        private ModuleSim StartModule(params short[] raw)
        {
            sim = new ModuleSim("127.0.0.1", 50, raw);
            sim.Start();
            return sim;
        }

        private void Open()
        {
            // Nothing is polled until Show runs the form's startup.
            form = new formDiagnostic_2015("127.0.0.1", new DevicePar(), new TCPSocket());
            form.Show();
        }

        /// <summary>Opens the window and waits until it has read the parameters and polled once.</summary>
        private void OpenConnected()
        {
            Open();
            Assert.True(Pump(() => sim.Requests >= 2), "the window did not poll the module");
        }

        /// <summary>
        /// Keeps the test thread's message loop running so the window's timers and handlers fire,
        /// and evaluates the condition once more after the deadline so the result reflects the
        /// final state rather than the loop exit.
        /// </summary>
        private static bool Pump(Func<bool> until, int milliseconds = 8000)
        {
            DateTime deadline = DateTime.Now.AddMilliseconds(milliseconds);
            while (!until() && DateTime.Now < deadline)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return until();
        }

        private static void Wait(int milliseconds)
        {
            // The condition is never true, so this always pumps for the whole period instead of
            // returning early.
            Pump(() => false, milliseconds);
        }

        private T Find<T>(string name) where T : Control
        {
            // Single throws when the name matches no control or more than one, so a renamed or
            // duplicated control fails the test at the lookup.
            return (T)form.Controls.Find(name, true).Single();
        }

        private void Click(string button)
        {
            Find<Button>(button).PerformClick();
        }

        private string Cell(int row, int column)
        {
            // Column 0 holds the channel number, column 1 the type name and column 2 the reading,
            // as the tests below assert.
            return Find<ListView>("lvChOverview").Items[row].SubItems[column].Text;
        }

        private string[] LogLines()
        {
            return Find<ListBox>("lbLog").Items.Cast<string>().ToArray();
        }

        private bool Logged(string message)
        {
            // Log lines carry a prefix before " : ", so only the suffix is compared.
            return LogLines().Any(line => line.EndsWith(" : " + message));
        }

        private void SelectRow(int row)
        {
            Find<ListView>("lvChOverview").Items[row].Selected = true;
            // Lets the window handle the selection change before the caller asserts on gbxSelCh or
            // the type box.
            Application.DoEvents();
        }

        private void SelectType(string name)
        {
            ComboBox types = Find<ComboBox>("cbxAITypeCode");
            // IndexOf returns -1 for a name not in the list, which leaves the box with nothing
            // selected.
            types.SelectedIndex = types.Items.IndexOf(name);
        }

        private static void AssertLeds(Color[] expected, PictureBox[] leds)
        {
            // Samples one pixel at (8,8) of each LED image; colours are compared by ToArgb because
            // Color equality also compares names, so a drawn red pixel would not equal Color.Red.
            for (int i = 0; i < expected.Length; i++)
                Assert.Equal(expected[i].ToArgb(), ((Bitmap)leds[i].Image).GetPixel(8, 8).ToArgb());
        }

        [Fact]
        public void Start_ShowsChannelsTypesFilterAndLinkState()
        {
            StringWriter usage = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(usage);
            // Runs the program's entry point with no arguments and captures what it prints,
            // restoring the console even if the call throws.
            try { typeof(formDiagnostic_2015).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }); }
            finally { Console.SetOut(console); }
            Assert.StartsWith("Usage: WF2KUtility.exe", usage.ToString());

            Open();
            // No module is running yet, so the title must reach the disconnected state and the
            // last reading must show the placeholder.
            Assert.True(Pump(() => form.Text == "WF-2015 Diagnostic (127.0.0.1) - Disconnect"));
            Assert.Equal(6, Find<ListView>("lvChOverview").Items.Count);
            Assert.Equal("5", Cell(5, 0));
            Assert.True(Pump(() => Cell(5, 2) == "*****"));
            ComboBox types = Find<ComboBox>("cbxAITypeCode");
            Assert.Equal(18, types.Items.Count);
            Assert.Equal(Pt100_385_Narrow, types.Items[0]);
            Assert.Equal("Cu1000, a=.00421, -20~150'C", types.Items[13]);
            Assert.Equal(Pt100_3916_Wide, types.Items[17]);
            Assert.Equal(new object[] { "60Hz", "50Hz" }, Find<ComboBox>("cbxFilterRejection").Items.Cast<object>());
            AssertLeds(new[] { Color.Black, Color.Black, Color.Black }, form.RSSI);

            // A refused connection does not end the reconnect loop: a module started later is found.
            StartModule();
            Assert.True(Pump(() => form.Text == "WF-2015 Diagnostic (127.0.0.1) - Connect"));
        }

        [Fact]
        public void Reconnect_AfterTheModuleDropsTheLink()
        {
            // The poll interval is cut to 100 so the reconnect is seen within the 15 s wait; the
            // restarted module serves the same raw value so reading 2500 as "25.0000" proves the
            // new link is being polled.
            StartModule(2500);
            OpenConnected();
            Find<NumericUpDown>("numPollInterval").Value = 100;
            sim.Stop();
            StartModule(2500);
            Assert.True(Pump(() => sim.Requests > 0, 15000), "the window did not reconnect");
            Assert.True(Pump(() => Cell(0, 2) == "25.0000"));
        }

        [Fact]
        public void ReadParameters_ShowsTypesAndFilter()
        {
            // Register 0x33 + n holds channel n's type code, so 0x34 is channel 1; register 0x4C
            // holds the filter index, and 1 selects the second entry, "50Hz".
            StartModule().Holding[0x34] = 0x80;
            sim.Holding[0x4C] = 1;
            OpenConnected();
            Assert.True(Pump(() => Cell(1, 1) == "Pt100, a=.00385, -200~600'C"));
            Assert.Equal(Pt100_385_Narrow, Cell(0, 1));
            Assert.Equal("50Hz", Find<ComboBox>("cbxFilterRejection").SelectedItem);
        }

        [Fact]
        public void PollReadings_ScalesByChannelTypeAndShowsHex()
        {
            // Channel 3 gets type 0x80, which scales by 10 instead of 100: 3000 shows as
            // "300.0000" while 2500 on a default channel shows as "25.0000".
            StartModule(2500, -1234, 0, 3000).Holding[0x36] = 0x80;
            OpenConnected();
            Assert.True(Pump(() => Cell(3, 2) == "300.0000"));
            Assert.Equal("25.0000", Cell(0, 2));
            Assert.Equal("-12.3400", Cell(1, 2));
            Assert.Equal("0.0000", Cell(2, 2));
            // Later polls keep the link: each request is sent at its own length, not padded.
            sim.Raw[2] = 1000;
            Assert.True(Pump(() => Cell(2, 2) == "10.0000"));
            Assert.Equal(1, sim.Clients);

            Find<CheckBox>("chbxShowHex").Checked = true;
            // Hex shows the raw word: 2500 is 0x9C4, and -1234 as an unsigned 16-bit value is
            // 65536 - 1234 = 64302 = 0xFB2E.
            Assert.True(Pump(() => Cell(0, 2) == "0x9C4"));
            Assert.Equal("0xFB2E", Cell(1, 2));
        }

        [Fact]
        public void PollInterval_SetsThePollPeriod()
        {
            StartModule();
            OpenConnected();
            Find<NumericUpDown>("numPollInterval").Value = 100;
            int before = sim.Requests;
            Wait(2000);
            // At 100 ms, 2 s would allow about 20 polls; the bound of 8 leaves room for a slow
            // machine while still failing on the default period.
            Assert.True(sim.Requests - before >= 8, "polls in 2 s: " + (sim.Requests - before));
        }

        [Fact]
        public void SelectRow_ShowsChannelAndItsType()
        {
            // Channel 4 (register 0x37) gets 0x81, which maps to the last entry of the 18-name
            // list.
            StartModule().Holding[0x37] = 0x81;
            OpenConnected();
            SelectRow(4);
            Assert.Equal("Selected Channel (4)", Find<GroupBox>("gbxSelCh").Text);
            // The last entry of the table: the binary search needs the codes in ascending order.
            Assert.Equal(Pt100_3916_Wide, Find<ComboBox>("cbxAITypeCode").SelectedItem);
        }

        [Fact]
        public void UnknownParameters_ShowUnknownAndLeaveTheBoxesUnselected()
        {
            // A code below 0x20 has no name and is scaled as 0x20.
            StartModule(0, 0, 1234).Holding[0x35] = 0x10;
            // A filter index of 5 has no entry, so the filter box must stay unselected.
            sim.Holding[0x4C] = 5;
            OpenConnected();
            Assert.True(Pump(() => Cell(2, 1) == "Unknown"));
            Assert.True(Pump(() => Cell(2, 2) == "12.3400"));
            Assert.Equal(-1, Find<ComboBox>("cbxFilterRejection").SelectedIndex);
            // The type is chosen before the row is selected, and selecting a channel with an
            // unknown code must leave that choice in place rather than clear it.
            SelectType(Pt1000);
            SelectRow(2);
            Assert.Equal("Selected Channel (2)", Find<GroupBox>("gbxSelCh").Text);
            Assert.Equal(Pt1000, Find<ComboBox>("cbxAITypeCode").SelectedItem);
        }

        [Fact]
        public void SetType_OneChannelThenAll()
        {
            StartModule();
            Open();
            // Right after the parameter read, before any value poll.
            Assert.True(Pump(() => sim.Requests == 1 && Cell(2, 1) == Pt100_385_Narrow));
            SelectRow(2);
            SelectType(Pt100_385_600);
            Click("btnSetType");
            // Only channel 2's register changes to code 0x23; the check on channel 1 confirms a
            // neighbour keeps 0x20, and every setter also writes 0x504A to register 0xFF.
            Assert.Equal(0x23, sim.Holding[0x35]);
            Assert.Equal(0x20, sim.Holding[0x34]);
            Assert.Equal(0x504A, sim.Holding[0xFF]);
            Assert.True(Logged("Config Type Code OK"));
            Assert.True(Pump(() => Cell(2, 1) == Pt100_385_600));

            // Register 0xFF is cleared so the next assert proves the all-channels write sets it
            // again.
            sim.Holding[0xFF] = 0;
            Find<CheckBox>("chbxSetAIAll").Checked = true;
            SelectType(Pt1000);
            Click("btnSetType");
            for (int n = 0; n < 6; n++)
                Assert.Equal(0x2A, sim.Holding[0x33 + n]);
            Assert.Equal(0x504A, sim.Holding[0xFF]);
            Assert.True(Pump(() => Enumerable.Range(0, 6).All(n => Cell(n, 1) == Pt1000)));
        }

        [Fact]
        public void SetOffset_ScalesByEachChannelsCoefficient()
        {
            // Channel 3 gets type 0x80, so its offset coefficient is 10 while the others use 100.
            StartModule().Holding[0x36] = 0x80;
            OpenConnected();
            SelectRow(1);
            Find<NumericUpDown>("numChOffset").Value = -1.5m;
            Click("btnSetChOffset");
            // Channel 1 uses 100: -1.5 becomes -150, stored as 65536 - 150 = 0xFF6A in register
            // 0x50 + 1.
            Assert.Equal(0xFF6A, sim.Holding[0x51]);
            Assert.Equal(0x504A, sim.Holding[0xFF]);
            Assert.True(Logged("Config Offset OK"));

            Find<CheckBox>("chbxSetAIAll").Checked = true;
            Find<NumericUpDown>("numChOffset").Value = 1.5m;
            Click("btnSetChOffset");
            // With all channels set, 1.5 becomes 150 everywhere except channel 3, where
            // coefficient 10 gives 15.
            Assert.Equal(new ushort[] { 150, 150, 150, 15, 150, 150 }, sim.Holding.Skip(0x50).Take(6));
        }

        [Fact]
        public void DeviceSetting_WritesTheFilter()
        {
            StartModule();
            OpenConnected();
            Find<ComboBox>("cbxFilterRejection").SelectedIndex = 1;
            Click("btnSetDeviceSetting");
            Assert.Equal(1, sim.Holding[0x4C]);
            Assert.Equal(0x504A, sim.Holding[0xFF]);
            Assert.True(Logged("Config Device Setting OK"));
        }

        [Fact]
        public void RssiGet_ShowsValueAndLightsLeds()
        {
            StartModule();
            OpenConnected();
            // Lower RSSI values light more LEDs: 40 lights all three, 41 drops green, 80 keeps
            // only red, and both 0 and 81 light none.
            Color B = Color.Black, R = Color.Red, Y = Color.Yellow, G = Color.Lime;
            var cases = new[]
            {
                new { Rssi = 0, Leds = new[] { B, B, B } },
                new { Rssi = 40, Leds = new[] { G, Y, R } },
                new { Rssi = 41, Leds = new[] { B, Y, R } },
                new { Rssi = 80, Leds = new[] { B, B, R } },
                new { Rssi = 81, Leds = new[] { B, B, B } },
            };
            foreach (var c in cases)
            {
                // The value is placed in register 0xF6 before each click, so each case reads a
                // fresh value.
                sim.Holding[0xF6] = (ushort)c.Rssi;
                Click("btnGetRSSI");
                Assert.Equal(c.Rssi.ToString(), Find<TextBox>("txtRSSI").Text);
                AssertLeds(c.Leds, form.RSSI);
            }
        }

        [Fact]
        public void NetworkConfiguration_ReadsAndWritesTheAddresses()
        {
            StartModule();
            OpenConnected();
            string[] shown = null;
            string badStatus = null, setStatus = null;
            ushort[] afterBad = null;
            int requestsAtOpen = 0, requestsLater = 0;
            // The configuration dialog is modal, so Click("btnConfig") does not return until it
            // closes; a WinForms timer ticking inside the dialog's message loop does the typing
            // and clicking.
            System.Windows.Forms.Timer driver = new System.Windows.Forms.Timer { Interval = 100 };
            driver.Tick += (s, e) =>
            {
                NetworkConfig dialog = Application.OpenForms.OfType<NetworkConfig>().SingleOrDefault();
                if (dialog == null)
                    return;
                Func<string, Control> control = name => dialog.Controls.Find(name, true).Single();
                // The first tick records the addresses the dialog read and the request count, then
                // waits 1.5 s so the next tick can show that polling is paused while the dialog is
                // open.
                if (shown == null)
                {
                    shown = new[] { control("txtIP").Text, control("txtMask").Text, control("txtGateway").Text };
                    requestsAtOpen = sim.Requests;
                    driver.Interval = 1500;
                    return;
                }
                driver.Stop();
                requestsLater = sim.Requests;
                // A three-part gateway must be refused without touching registers 0xE0 to 0xEB,
                // which hold the IP, mask and gateway as one octet per register.
                control("txtGateway").Text = "10.0.0";
                ((Button)control("btnSet")).PerformClick();
                badStatus = control("labStatus").Text;
                afterBad = sim.Holding.Skip(0xE0).Take(12).ToArray();
                control("txtIP").Text = "10.0.0.7";
                control("txtMask").Text = "255.255.0.0";
                control("txtGateway").Text = "10.0.0.1";
                ((Button)control("btnSet")).PerformClick();
                setStatus = control("labStatus").Text;
                ((Button)control("btnExit")).PerformClick();
            };
            driver.Start();
            Click("btnConfig");
            // Only reached after btnExit has closed the dialog.
            driver.Dispose();

            Assert.Equal(new[] { "127.0.0.1", "255.255.255.0", "0.0.0.0" }, shown);
            Assert.Equal(requestsAtOpen, requestsLater);
            Assert.Equal("Invalid address !", badStatus);
            Assert.Equal(new ushort[] { 127, 0, 0, 1, 255, 255, 255, 0, 0, 0, 0, 0 }, afterBad);
            Assert.Equal("Config Network OK", setStatus);
            Assert.Equal(new ushort[] { 10, 0, 0, 7, 255, 255, 0, 0, 10, 0, 0, 1 }, sim.Holding.Skip(0xE0).Take(12));
            Assert.Equal(0x504A, sim.Holding[0xFF]);
            // Once the dialog is closed the window must start polling again.
            Assert.True(Pump(() => sim.Requests > requestsLater + 2), "polling did not resume");
        }

        [Fact]
        public void LogClear_EmptiesTheLog()
        {
            // No module is running, so the RSSI click can only log a disconnect, which gives the
            // log something to clear.
            Open();
            Click("btnGetRSSI");
            Assert.NotEmpty(LogLines());
            Click("LogClr");
            Assert.Empty(LogLines());
        }

        [Fact]
        public void Exit_StopsPollingAndClosesTheLink()
        {
            StartModule();
            OpenConnected();
            Assert.Equal(1, sim.Clients);
            Click("btn_Exit");
            // The window may be disposed or only hidden, so either counts as closed.
            Assert.True(form.IsDisposed || !form.Visible);
            Assert.True(Pump(() => sim.Clients == 0), "the module still holds the link");
            int requests = sim.Requests;
            // 1.5 s with no new requests shows the poll timer stopped along with the link.
            Wait(1500);
            Assert.Equal(requests, sim.Requests);
        }

        [Fact]
        public void Setters_WithoutModule_LogDisconnected()
        {
            Open();
            // Gives the first connection attempt time to fail, so every setter sees the link down
            // and logs once.
            Wait(300);
            foreach (string setter in new[] { "btnSetType", "btnSetChOffset", "btnSetDeviceSetting", "btnGetRSSI" })
                Click(setter);
            Assert.Equal(4, LogLines().Count(line => line.EndsWith(" : Wi-Fi Disconnected !")));
        }

        [Fact]
        public void HiddenCounter_DoubleClickTogglesTxRxLog()
        {
            StartModule();
            OpenConnected();
            // OnDoubleClick is protected, so it is called by reflection to raise the label's
            // DoubleClick without a real mouse.
            MethodInfo doubleClick = typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance);
            Label label = Find<Label>("label_ShowCnt");
            doubleClick.Invoke(label, new object[] { EventArgs.Empty });
            Assert.True(Pump(() => LogLines().Any(line => line.Contains(" : Tx=") && line.Contains(",Rx="))));
            // The second double-click turns the Tx/Rx logging off; the log length must then stay
            // constant for 2 s although polling continues.
            doubleClick.Invoke(label, new object[] { EventArgs.Empty });
            int lines = LogLines().Length;
            Wait(2000);
            Assert.Equal(lines, LogLines().Length);
        }
    }
}
