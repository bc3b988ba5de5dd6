/*
 * Provides the window for setting up and controlling a print listener whose state lives in static
 * fields of Program. The user picks a network adapter, a TCP port, a printer and page settings,
 * and starts or stops the listener. Each choice is stored both in Program and in a file under
 * Program.strAppDataPath. Network change events only raise a flag, and a one-second timer later
 * rebuilds the adapter list on the UI thread. Guard flags stay false while the constructor or the
 * timer fills the combo boxes, so selecting items from code does not save settings or restart the
 * listener.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Drawing.Printing;
using System.Globalization;

namespace garvadex
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// While false, cbxIpAddress_SelectedIndexChanged does nothing. It is cleared while the
        /// constructor or timer1_Tick rebuilds the list and is set in Form1_Load.
        /// </summary>
        private bool flgEnableCbxIpAddress;
        /// <summary>
        /// While false, cbxPrinter_SelectedIndexChanged does nothing. It is cleared in the
        /// constructor and set in Form1_Load, after the saved printer has been selected.
        /// </summary>
        private bool flgEnableCbxPrinterName;
        /// <summary>
        /// Set by the two network callbacks and consumed and cleared by timer1_Tick, so the list
        /// rebuild happens on the timer rather than inside the callbacks.
        /// </summary>
        private bool flgNetworkChange;

        public Form1()
        {
            InitializeComponent();
            

            //必要な処理
            this.lblHostName.Text = System.Net.Dns.GetHostName();

            // Keeps the adapter handler inert while MakeCbxIpAddressItemList selects the saved
            // adapter, so niname.txt is not rewritten at startup.
            flgEnableCbxIpAddress = false;
            MakeCbxIpAddressItemList();


            //----バージョン番号の設定★
            System.Diagnostics.FileVersionInfo ver =
            System.Diagnostics.FileVersionInfo.GetVersionInfo(
            System.Reflection.Assembly.GetExecutingAssembly().Location);

            // Shows the product version read from the file version info of the running assembly.
            this.lblVer.Text = "Ver. " + ver.ProductVersion.ToString();
            

            //その他の処理
            this.txtPortNo.Text = Program.portNo.ToString();

            // Without this guard, the selection below would save printer.txt and delete
            // devmode.dat on every start.
            flgEnableCbxPrinterName = false;
            this.cbxPrinter.Items.Clear();
            foreach (String printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                this.cbxPrinter.Items.Add(printer);
            }
            // Selects the saved printer only on an exact name match. If no installed printer
            // matches, nothing is selected.
            for (int i=0; i<this.cbxPrinter.Items.Count; i++)
            {
                if (this.cbxPrinter.Items[i].ToString() == Program.printerName)
                {
                    this.cbxPrinter.SelectedIndex = i;
                }
            }

            


            // Restores the label and buttons from the saved status. Only "1" counts as running;
            // any other value is shown as stopped.
            if (Program.strRuningStatus == "1")
            {
                this.lblInfo.Text = "実行中";
                this.btnStart.Enabled = false;
                this.btnStop.Enabled = true;
                this.btnStartStop.Text = "停止";
            }
            else
            {
                this.lblInfo.Text = "停止中";
                this.btnStart.Enabled = true;
                this.btnStop.Enabled = false;
                this.btnStartStop.Text = "開始";
            }
            

            //試験用ファイル(debug.txt)が存在する場合には"テスト印字"と"自社情報設定"の二つのボタンとプリンタ印刷のチェックボックスを画面に表示する。
            //ファイルが無いときには、このボタンとプリンタ印刷のチェックボックスを画面に表示しない。
            if (System.IO.File.Exists(Program.strAppDataPath + "debug.txt"))
            {
                this.btnJisyaInfo.Visible = true;
                this.chkPrinter.Visible = true;
                this.btnTestPrint.Visible = true;
            }
            else
            {
                this.btnJisyaInfo.Visible = false;
                this.chkPrinter.Visible = false;
                this.btnTestPrint.Visible = false;
            }


            // The separate start and stop buttons stay hidden and btnStartStop is used instead.
            // Their click handlers are still called from code to restart the listener.
            this.btnStart.Visible = false;
            this.btnStop.Visible = false;
        }

        /// <summary>
        /// Returns the IPv4 address of the non-loopback adapter that is up and whose Name equals
        /// niName. If there are several, the last one found wins; if none match, the result is an
        /// empty string.
        /// </summary>
        private string getIPAddress(string niName)
        {
            string result = "";
            NetworkInterface[] nicArr = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface nic in nicArr)
            {
                if ((nic.NetworkInterfaceType != NetworkInterfaceType.Loopback) &&
                    (nic.OperationalStatus == OperationalStatus.Up))
                {
                    IPInterfaceProperties ipProps = nic.GetIPProperties();
                    UnicastIPAddressInformationCollection uniCol = ipProps.UnicastAddresses;
                    foreach (UnicastIPAddressInformation uni in uniCol)
                    {
                        if ((uni.Address.AddressFamily == AddressFamily.InterNetwork)
                            &&
                            (nic.Name == niName))
                        {
                            result = uni.Address.ToString();
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Runs after the constructor, so turning the guards on here lets only the user's later
        /// choices reach the handlers.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            flgEnableCbxIpAddress = true;
            flgEnableCbxPrinterName = true;

            //IP変更などを検知するイベントハンドラを登録します。
            NetworkChange.NetworkAddressChanged += new NetworkAddressChangedEventHandler(AddressChangedCallback);
            NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(AvailabilityChangedCallback);

            // A network change therefore shows up in the adapter list within about one second.
            timer1.Interval = 1000; //タイマを開始するときの間隔[ms]
            timer1.Start();
            flgNetworkChange = false;
        }

        /// <summary>
        /// Starts the listener first and then records "1". The status is assigned inside the try,
        /// so memory is updated even when writing run.txt fails; the failure is only printed to the
        /// console.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            StartThread();
            try
            {
                Program.strRuningStatus = "1";
                File.WriteAllText(Program.strAppDataPath + "run.txt", Program.strRuningStatus);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }

        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            StopThread();
            try
            {
                Program.strRuningStatus = "0";
                File.WriteAllText(Program.strAppDataPath + "run.txt", Program.strRuningStatus);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Shared by the start paths; it starts the listener through Program and then updates the
        /// status label and buttons.
        /// </summary>
        private void StartThread()
        {
            Program.StartPrintListenerThread();
            this.lblInfo.Text = "実行中";
            this.btnStart.Enabled = false;
            this.btnStop.Enabled = true;
            this.btnStartStop.Text = "停止";
        }

        /// <summary>
        /// Calls StopPrintListenerThread on the UI thread, then shows the stopped state and sets
        /// the toggle button back to start.
        /// </summary>
        private void StopThread()
        {
            this.lblInfo.Text = "停止処理中...";
            Program.StopPrintListenerThread();
            this.lblInfo.Text = "停止中";
            this.btnStart.Enabled = true;
            this.btnStop.Enabled = false;
            this.btnStartStop.Text = "開始";
        }

        /// <summary>
        /// Builds a new PrintDocument and gives its PrinterSettings to the dialog, so setting
        /// PrinterName on pdoc also changes the dialog's printer. The saved DEVMODE is applied only
        /// when flgEnableDevmode is true.
        /// </summary>
        private void btnPageSetting_Click(object sender, EventArgs e)
        {
            PrintDocument pdoc = new PrintDocument();
            pageSetupDialog1.Document = pdoc;
            pageSetupDialog1.PrinterSettings = pdoc.PrinterSettings;
            if (Program.printerName != null)
            {
                pdoc.PrinterSettings.PrinterName = Program.printerName;
                if (Program.flgEnableDevmode)
                {
                    pageSetupDialog1.PrinterSettings.SetHdevmode(Program.m_devmode.Handle);
                }
            }
            //余白が
            //0から適切な値になるのは、
            //国がアメリカ以外の時・
            //用紙サイズやプリンタを変更したとき・
            //OSの再起動時
            //のようです。
            if (RegionInfo.CurrentRegion.IsMetric)
            {
                pageSetupDialog1.PageSettings.Margins.Top =
                    (int)Math.Round(pageSetupDialog1.PageSettings.Margins.Top * 2.54);
                pageSetupDialog1.PageSettings.Margins.Bottom =
                    (int)Math.Round(pageSetupDialog1.PageSettings.Margins.Bottom * 2.54);
                pageSetupDialog1.PageSettings.Margins.Left =
                    (int)Math.Round(pageSetupDialog1.PageSettings.Margins.Left * 2.54);
                pageSetupDialog1.PageSettings.Margins.Right =
                    (int)Math.Round(pageSetupDialog1.PageSettings.Margins.Right * 2.54);
            }
            // Margins are then forced to zero, and margin and printer editing are disabled, so the
            // dialog only changes the other page settings.
            pageSetupDialog1.PageSettings.Margins.Top = 0;
            pageSetupDialog1.PageSettings.Margins.Bottom = 0;
            pageSetupDialog1.PageSettings.Margins.Left = 0;
            pageSetupDialog1.PageSettings.Margins.Right = 0;
            pageSetupDialog1.AllowMargins = false;
            pageSetupDialog1.AllowPrinter = false;

            // On OK, stores the printer name and the DEVMODE handle, marks the DEVMODE as usable
            // and writes its bytes to devmode.dat so the settings survive a restart.
            if (pageSetupDialog1.ShowDialog() == DialogResult.OK)
            {
                Program.printerName = pdoc.PrinterSettings.PrinterName;
                Program.m_devmode.Handle = pageSetupDialog1.PrinterSettings.GetHdevmode();
                Program.flgEnableDevmode = true;

                File.WriteAllBytes(
                    Program.strAppDataPath + "devmode.dat",
                    Program.m_devmode.Bytes);
            }
        }

        /// <summary>
        /// Saves the chosen printer and turns off the stored DEVMODE. The deletion below then
        /// removes the saved page setup for the old printer.
        /// </summary>
        private void cbxPrinter_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (flgEnableCbxPrinterName)
            {
                Program.printerName = this.cbxPrinter.SelectedItem.ToString();
                Program.flgEnableDevmode = false;
                try
                {
                    File.WriteAllText(Program.strAppDataPath + "printer.txt", Program.printerName);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }

                //以前、ページ設定をして設定値をdevmode.datに残している場合に、ネットワークプリンタを変更すると、
                //プリンタののページ設定画面が開けない場合があるので、ファイルをいったん削除する。
                try
                {
                    File.Delete(Program.strAppDataPath + "devmode.dat");
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Lists every non-loopback adapter that has at least one IPv4 unicast address, whatever
        /// its operational status. It then reselects Program.strNICName. For example, with
        /// "Ethernet" (IPv4), "Wi-Fi" (IPv6 only) and a saved name "Ethernet", only one item is
        /// listed and index 0 is selected.
        /// </summary>
        private void MakeCbxIpAddressItemList()
        {
            cbxIpAddress.Items.Clear();
            int i;
            int j = -1;

            NetworkInterface[] nicArr = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface nic in nicArr)
            {
                if (nic.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                {
                    //ループバックは除く
                }
                else
                {
                    //IPv4アドレスをもたないネットワークアダプタはコンボボックスに追加しない
                    bool fIpv4 = false;
                    IPInterfaceProperties ipProps = nic.GetIPProperties();
                    UnicastIPAddressInformationCollection uniCol = ipProps.UnicastAddresses;
                    foreach (UnicastIPAddressInformation uni in uniCol)
                    {
                        if (uni.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            fIpv4 = true;
                        }
                    }
                    if (fIpv4)
                    {
                        i = cbxIpAddress.Items.Add(nic.Name);
                        if (nic.Name == Program.strNICName)
                        {
                            j = i;
                        }
                    }
                }
            }
            // If the saved adapter is not in the new list, nothing is selected and the IP label is
            // blanked.
            if (j != -1)
            {
                cbxIpAddress.SelectedIndex = j;
                lblIPAddress.Text = Program.GetIPAddressByNICName(cbxIpAddress.SelectedItem.ToString());
            }
            else
            {
                lblIPAddress.Text = "";
            }


        }

        /// <summary>
        /// Saves the chosen adapter and shows its address. If the listener is running, it restarts
        /// it by calling the stop and start handlers, which also rewrite run.txt.
        /// </summary>
        private void cbxIpAddress_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (flgEnableCbxIpAddress)
            {
                Program.strNICName = cbxIpAddress.SelectedItem.ToString();
                lblIPAddress.Text = Program.GetIPAddressByNICName(cbxIpAddress.SelectedItem.ToString());
                try
                {
                    File.WriteAllText(Program.strAppDataPath + "niname.txt", cbxIpAddress.SelectedItem.ToString());
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
                if (Program.strRuningStatus == "1")
                {
                    btnStop_Click(btnStop, null);
                    btnStart_Click(btnStart, null);
                }
            }
        }

        private void txtPortNo_Leave(object sender, EventArgs e)
        {
            int newPortNo;
            if (int.TryParse(txtPortNo.Text, out newPortNo) && newPortNo > 0 && newPortNo <= IPEndPoint.MaxPort && Program.portNo != newPortNo)
            {
                Program.portNo = newPortNo;
                try
                {
                    // Saves the text as typed, because int.TryParse accepts surrounding whitespace
                    // and leading zeros; for example, " 08080" is saved as is while portNo becomes
                    // 8080.
                    File.WriteAllText(Program.strAppDataPath + "portno.txt", txtPortNo.Text);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
                // A port change while running restarts the listener on the new port. An unparsable
                // entry, a number outside 1..65535 or the same number is ignored without notice, and
                // the text box keeps what was typed.
                if (Program.strRuningStatus == "1")
                {
                    btnStop_Click(btnStop, null);
                    btnStart_Click(btnStart, null);
                }
            }
        }

        /// <summary>
        /// Looks up the current IPv4 address of the saved adapter. IPAddress has no == overload, so
        /// != compares references. A freshly parsed address therefore always sets the flag; the
        /// flag stays clear only when both sides are null.
        /// </summary>
        private void AddressChangedCallback(object sender, EventArgs e)
        {
            IPAddress tmpIPAddress = null;
            if (Program.strNICName != "")
            {
                string tmpIPAddressStr = Program.GetIPAddressByNICName(Program.strNICName);
                if (tmpIPAddressStr != "")
                {
                    tmpIPAddress = IPAddress.Parse(tmpIPAddressStr);
                }
            }
            if (tmpIPAddress != Program.ipAddress)
            {
                flgNetworkChange = true;
            }
        }

        /// <summary>
        /// Uses the same check as AddressChangedCallback for network availability events. It only
        /// sets the flag and leaves the control updates to timer1_Tick.
        /// </summary>
        private void AvailabilityChangedCallback(object sender, NetworkAvailabilityEventArgs e)
        {
            IPAddress tmpIPAddress = null;
            if (Program.strNICName != "")
            {
                string tmpIPAddressStr = Program.GetIPAddressByNICName(Program.strNICName);
                if (tmpIPAddressStr != "")
                {
                    tmpIPAddress = IPAddress.Parse(tmpIPAddressStr);
                }
            }
            if (tmpIPAddress != Program.ipAddress)
            {
                flgNetworkChange = true;
            }
        }

        /// <summary>
        /// Passes the hidden checkbox state to Program.TestPrint. The button is visible only when
        /// debug.txt exists.
        /// </summary>
        private void btnTestPrint_Click(object sender, EventArgs e)
        {
            Program.TestPrint(chkPrinter.Checked);
        }

        /// <summary>
        /// Opens Form2 modally; the window is shown only when debug.txt exists.
        /// </summary>
        private void btnJisyaInfo_Click(object sender, EventArgs e)
        {
            Form2 form2 = new Form2();
            form2.ShowDialog();
        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Lets Program release its reference to this form when the window closes, and the
            // static network events theirs; the print service itself is not stopped here.
            NetworkChange.NetworkAddressChanged -= new NetworkAddressChangedEventHandler(AddressChangedCallback);
            NetworkChange.NetworkAvailabilityChanged -= new NetworkAvailabilityChangedEventHandler(AvailabilityChangedCallback);
            Program.UnloadForm1();
        }

        /// <summary>
        /// Rebuilds the adapter list with its handler disabled, so reselecting the saved adapter
        /// neither rewrites niname.txt nor restarts the listener. The flag is cleared after the
        /// rebuild.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (flgNetworkChange)
            {
                flgEnableCbxIpAddress = false;
                MakeCbxIpAddressItemList();
                flgEnableCbxIpAddress = true;
                flgNetworkChange = false;
            }
        }

        /// <summary>
        /// Toggles the listener based on Program.strRuningStatus, with the same steps and the same
        /// run.txt write as the hidden start and stop handlers.
        /// </summary>
        private void btnStartStop_Click(object sender, EventArgs e)
        {
            if (Program.strRuningStatus == "1")
            {
                StopThread();
                try
                {
                    Program.strRuningStatus = "0";
                    File.WriteAllText(Program.strAppDataPath + "run.txt", Program.strRuningStatus);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
            }
            else
            {
                StartThread();
                try
                {
                    Program.strRuningStatus = "1";
                    File.WriteAllText(Program.strAppDataPath + "run.txt", Program.strRuningStatus);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
            }
        }

    }
}
