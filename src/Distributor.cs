/*
 * Lets an operator find update clients on the network, choose which ones to update, and stream a
 * chosen exe to them while showing each client's reported status. The form listens for TCP
 * messages on port 7043. Every reply, whether from a client or from a local transfer thread, goes
 * through ControlTCPMsg, which runs on the UI thread and updates the grid. A checked row's IP
 * address (column 2) is the key that links a grid row, a start-update request and a
 * DistributorFileTransfer. Closing the form sets m_bClosing before stopping the listener and every
 * transfer, so that worker callbacks stop marshalling to the UI.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

using ServiceClass;
using ServiceClass.Updater;
using CommonLib;

namespace Updater
{
    public partial class Distributor : Form
    {
        /// <summary>
        /// Select-all box placed as a child control over the header cell of the check column, since
        /// that column's header text is empty.
        /// </summary>
        CheckBox m_chkHeaderCheckBox;
        /// <summary>
        /// True only while HeaderCheckBoxClick writes every row, so the CellValueChanged events it
        /// raises do not change the running count.
        /// </summary>
        bool IsHeaderCheckBoxClicked = false;
        /// <summary>
        /// Running count of checked rows, compared with Rows.Count to decide whether the header box
        /// shows checked.
        /// </summary>
        Int32 TotalCheckedCheckBoxes = 0;
        /// <summary>
        /// One transfer object per client IP, reused when the same client asks again.
        /// </summary>
        List<DistributorFileTransfer> m_lstFileTransfer = new List<DistributorFileTransfer>();

        /// <summary>
        /// Listener whose received messages are handed to ControlTCPMsg.
        /// </summary>
        TCPConnection m_tcp = null;
        /// <summary>
        /// Volatile because transfer threads read it while the UI thread sets it during closing.
        /// </summary>
        volatile bool m_bClosing = false;

        public Distributor()
        {
            InitializeComponent();

            // The header box is created here because it is not part of the designer layout.
            m_chkHeaderCheckBox = new CheckBox();
            m_chkHeaderCheckBox.Size = new System.Drawing.Size(15, 15);
            m_chkHeaderCheckBox.KeyUp += new KeyEventHandler(m_chkHeaderCheckBox_KeyUp);
            m_chkHeaderCheckBox.MouseClick += new MouseEventHandler(m_chkHeaderCheckBox_MouseClick);
            dataGridView1.Controls.Add(m_chkHeaderCheckBox);
            dataGridView1.CellValueChanged += new DataGridViewCellEventHandler(dataGridView1_CellValueChanged);
            dataGridView1.CurrentCellDirtyStateChanged += new EventHandler(dataGridView1_CurrentCellDirtyStateChanged);
            dataGridView1.CellPainting += new DataGridViewCellPaintingEventHandler(dataGridView1_CellPainting);
                

            // Places the box once before the first paint; CellPainting keeps it in place
            // afterwards.
            ResetHeaderCheckBoxLocation();

            m_lblCurrentVersion.Text = CommUtil.GetVersion();

            // Starts listening right away, so clients can report in before any button is pressed.
            m_tcp = new TCPConnection(ControlTCPMsg, 7043);
            m_tcp.StartTCPThread();

        }

        private void Distributor_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Must be set before the transfers are joined; otherwise a transfer thread could block
            // in Invoke while the UI thread waits for it in StopSendFile.
            m_bClosing = true;
            m_tcp.Release();
            for (int i = 0; i < m_lstFileTransfer.Count; i++)
            {
                // Each call can block for up to 7 seconds (a 5 s join plus a 2 s join after
                // Abort).
                m_lstFileTransfer[i].StopSendFile();
            }
        }

        private void dataGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Commits a checkbox edit at once, so CellValueChanged fires on the click rather than
            // only when the cell loses focus.
            if (dataGridView1.CurrentCell is DataGridViewCheckBoxCell)
                dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only column 0 holds checkboxes; the cast below depends on that.
            if (!IsHeaderCheckBoxClicked)
                if (e.ColumnIndex == 0)
                    RowCheckBoxClick((DataGridViewCheckBoxCell)dataGridView1[e.ColumnIndex, e.RowIndex]);
        }
    
        private void RowCheckBoxClick(DataGridViewCheckBoxCell RCheckBox)
        {
            if (RCheckBox != null)
            {
                // Moves the count by one in the direction of the new value. Example with 3 rows
                // and 2 checked: checking the third row gives 3, which equals Rows.Count, so the
                // header box becomes checked.
                if ((bool)RCheckBox.Value == true && TotalCheckedCheckBoxes < dataGridView1.Rows.Count)
                    TotalCheckedCheckBoxes++;
                else if (TotalCheckedCheckBoxes > 0)
                    TotalCheckedCheckBoxes--;

                // Any unchecked row clears the header box; only a full count sets it.
                if (TotalCheckedCheckBoxes < dataGridView1.Rows.Count)
                    m_chkHeaderCheckBox.Checked = false;
                else if (TotalCheckedCheckBoxes == dataGridView1.Rows.Count)
                    m_chkHeaderCheckBox.Checked = true;
            }
        }

        void m_chkHeaderCheckBox_MouseClick(object sender, MouseEventArgs e)
        {
            HeaderCheckBoxClick((CheckBox)sender);
        }

        void m_chkHeaderCheckBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Space)
                HeaderCheckBoxClick((CheckBox)sender);
        }

        /// <summary>
        /// Writes the header box's current state into every row, then sets the count directly
        /// instead of counting row by row.
        /// </summary>
        private void HeaderCheckBoxClick(CheckBox HCheckBox)
        {
            IsHeaderCheckBoxClicked = true;

            foreach (DataGridViewRow Row in dataGridView1.Rows)
                ((DataGridViewCheckBoxCell)Row.Cells[0]).Value = HCheckBox.Checked;

            // Refreshes a cell that is being edited, so it shows the value written here rather
            // than its stale edit value.
            dataGridView1.RefreshEdit();
            TotalCheckedCheckBoxes = HCheckBox.Checked ? dataGridView1.Rows.Count : 0;
            IsHeaderCheckBoxClicked = false;
        }

        private void dataGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Row -1 is the header row, so the box is moved whenever the check column's header is
            // repainted, for example after scrolling or resizing.
            if (e.RowIndex == -1 && e.ColumnIndex == 0)
                ResetHeaderCheckBoxLocation();
        }

        private void ResetHeaderCheckBoxLocation()
        {
            int columnIndex = 0;
            int HeaderColumnIndex = -1;

            //Getting the column rectangle
            System.Drawing.Rectangle oRectangle = dataGridView1.GetCellDisplayRectangle(columnIndex, HeaderColumnIndex, true);

            System.Drawing.Point oPoint;
            oPoint = new System.Drawing.Point();
            // Centres the 15-pixel box in the header cell. Example: a cell at X 0 that is 100 wide
            // gives (100 - 15) / 2 + 1 = 43.
            oPoint.X = oRectangle.Location.X + (oRectangle.Width - m_chkHeaderCheckBox.Width) / 2 + 1;
            oPoint.Y = oRectangle.Location.Y + (oRectangle.Height - m_chkHeaderCheckBox.Height) / 2 + 1;
            m_chkHeaderCheckBox.Location = oPoint;
        }

        private void m_btnAutoScan_Click(object sender, EventArgs e)
        {
            // Sends the scan request over UDP with this machine's address appended after '#'.
            // Clients that answer are expected to send the info message back over TCP, which adds
            // them as rows.
            AutoScan.SendUDPMessage(UpdaterApplication.m_strAutoScanMsg + "#" + SystemControl.GetMacIpAddress());
        }

        private void m_btnSelectFilePath_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "exe files (*.exe)| *.exe";
            ofd.Multiselect = false;

            // Cancelling the dialog clears the path, so a later transfer request would have no
            // file to read.
            if (ofd.ShowDialog() == DialogResult.OK)
                m_textBoxFilePath.Text = ofd.FileName;
            else
                m_textBoxFilePath.Text = "";

        }

        /// <summary>
        /// Collects the distinct IPs of checked rows, because one client may report several rows.
        /// Each IP then gets exactly one start-update message on port 7995.
        /// </summary>
        private void m_btnSelectedItemUpdate_Click(object sender, EventArgs e)
        {
            List<string> lstIPAddress = new List<string>();
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                if ((bool)dataGridView1[0, i].Value == true)
                {

                    bool bAdd = false;
                    for (int j = 0; j < lstIPAddress.Count; j++)
                    {
                        if (lstIPAddress[j] == dataGridView1[2, i].Value.ToString())
                        {
                            bAdd = true;
                            break;
                        }
                    }

                    if (bAdd == false)
                        lstIPAddress.Add(dataGridView1[2, i].Value.ToString());
                }
            }

            for (int i = 0; i < lstIPAddress.Count; i++)
            {
                TCPConnection.SendTCPMessage(lstIPAddress[i], 7995, UpdaterApplication.m_strStartUpdateMsg);
                // Spaces the requests one second apart; this runs on the UI thread, so the form
                // stays unresponsive for one second per client.
                Thread.Sleep(1000);
            }
        }

        private void ControlTCPMsg(string str, Socket hClientSocket)
        {
            // Calls from the listener or from transfer threads are re-run synchronously on the UI
            // thread, because they touch the grid.
            if (this.InvokeRequired)
            {
                //닫는 중에는 UI 쓰레드가 전송 쓰레드를 기다리므로 Invoke하지 않는다.
                if (m_bClosing)
                    return;
                TCPConnection.D_Callback d = new TCPConnection.D_Callback(ControlTCPMsg);
                this.Invoke(d, new object[] { str, hClientSocket });
            }
            else
            {
                // Messages are matched by substring, in this order, so the first matching marker
                // decides the branch.
                if (str.IndexOf(UpdaterApplication.m_strSendInfoMsg) >= 0)
                {
                    System.Net.IPEndPoint remoteIpEndPoint = hClientSocket.RemoteEndPoint as System.Net.IPEndPoint;
                    string strIpAddress = "";
                    if (remoteIpEndPoint != null)
                        strIpAddress = remoteIpEndPoint.Address.ToString();

                    // A client already in the grid is ignored, so repeated scans do not add
                    // duplicate rows.
                    for (int i = 0; i < dataGridView1.Rows.Count; i++)
                    {
                        if (dataGridView1[2, i].Value.ToString() == strIpAddress)
                        {
                            return;
                        }
                    }

                    // The payload is a '#'-separated list of type:version pairs. Example:
                    // "A:1.0#B:2.0" adds two unchecked rows for the same IP, with status "-".
                    string strData = str.Replace(UpdaterApplication.m_strSendInfoMsg, "").Trim();
                    string[] arrData = strData.Split('#');
                    for (int i = 0; i < arrData.Length; i++)
                    {
                        if (arrData[i] != "")
                        {
                            string[] arrInfo = arrData[i].Split(':');
                            dataGridView1.Rows.Add(false, arrInfo[0], strIpAddress, arrInfo[1], "-");
                        }
                    }
                }
                else if (str.IndexOf(UpdaterApplication.m_strSendPathFileInfo) >= 0)
                {
                    // Answers with the name and byte length of the exe chosen in the text box,
                    // sent back to the requesting client on port 7997.
                    FileInfo fileInfo = new FileInfo(m_textBoxFilePath.Text);
                    long nLength = fileInfo.Length;
                    string strFileName = fileInfo.Name;

                    System.Net.IPEndPoint remoteIpEndPoint = hClientSocket.RemoteEndPoint as System.Net.IPEndPoint;
                    string strIpAddress = "";
                    if (remoteIpEndPoint != null)
                        strIpAddress = remoteIpEndPoint.Address.ToString();
                    TCPConnection.SendTCPMessage(strIpAddress, 7997, UpdaterApplication.m_strSendPathFileInfo + " #" + strFileName + "#" + nLength.ToString());
                }
                else if (str.IndexOf(UpdaterApplication.m_strSendPathFileNow) >= 0)
                {
                    System.Net.IPEndPoint remoteIpEndPoint = hClientSocket.RemoteEndPoint as System.Net.IPEndPoint;
                    string strIpAddress = "";
                    if (remoteIpEndPoint != null)
                        strIpAddress = remoteIpEndPoint.Address.ToString();

                    // An IP that already has a transfer object reuses it and starts a fresh send
                    // thread.
                    for (int i = 0; i < m_lstFileTransfer.Count; i++)
                    {
                        if (m_lstFileTransfer[i].m_strIP == strIpAddress)
                        {
                            m_lstFileTransfer[i].StartSendFile();
                            return;
                        }
                        
                    }

                    // The transfer reports progress through this same method, so the status
                    // updates arrive as the updater-message branch below.
                    DistributorFileTransfer filetransfer = new DistributorFileTransfer( strIpAddress, m_textBoxFilePath.Text, ControlTCPMsg);
                    m_lstFileTransfer.Add(filetransfer);
                    m_lstFileTransfer[m_lstFileTransfer.Count - 1].StartSendFile();
                }
                else if (str.IndexOf(UpdaterApplication.m_strUpdaterMessage) >= 0)
                {
                    // For messages from a transfer thread, the socket is the outgoing connection,
                    // so its remote endpoint is the target client's IP.
                    System.Net.IPEndPoint remoteIpEndPoint = hClientSocket.RemoteEndPoint as System.Net.IPEndPoint;
                    string strIpAddress = "";
                    if (remoteIpEndPoint != null)
                        strIpAddress = remoteIpEndPoint.Address.ToString();

                    // Uses the second '#' field as the status text. Example: " #전송 완료" is trimmed
                    // to "#전송 완료", splits into "" and "전송 완료", and the latter is written to column
                    // 4 of every row for that IP.
                    string strData = str.Replace(UpdaterApplication.m_strUpdaterMessage, "").Trim();
                    string[] arrData = strData.Split('#');
                    for (int i = 0; i < dataGridView1.Rows.Count; i++)
                    {
                        if (dataGridView1[2, i].Value.ToString() == strIpAddress)
                        {
                            dataGridView1[4, i].Value = arrData[1];
                        }
                    }
                }
            }
        }

    }


    /// <summary>
    /// Sends a single file to a single client over its own TCP connection on port 9782, on a
    /// background thread.
    /// </summary>
    class DistributorFileTransfer
    {
        /// <summary>
        /// Block size in bytes for each Send call.
        /// </summary>
        private const int BUFFER = 16384;
        Thread m_th = null;
        Socket client = null;
        public string m_strIP = "";
        string m_strFilePath = "";
        TCPConnection.D_Callback Callback;

        private DistributorFileTransfer()
        {

        }

        public DistributorFileTransfer(string strIP, string strFilePath, TCPConnection.D_Callback d)
        {
            m_strIP = strIP;
            m_strFilePath = strFilePath;
            Callback = d;
        }

        ~DistributorFileTransfer()
        {
        }

        /// <summary>
        /// Each call creates a new thread and a new connection, and the file is sent again from its
        /// start.
        /// </summary>
        public void StartSendFile()
        {
            m_th = new Thread(SendFileData);
            m_th.Start();
        }

        public void StopSendFile()
        {
            // Closing the socket first unblocks a pending Send, so the join below can finish.
            if (client != null)
            {
                client.Close();
                client.Dispose();
            }

            if (m_th != null && m_th.IsAlive)
            {
                // Waits up to 5 seconds, then aborts the thread and waits another 2 seconds.
                if (m_th.Join(5000) == false)
                {
                    m_th.Abort();
                    m_th.Join(2000);
                }
            }
        }

        void SendFileData()
        {
            FileStream stream = null;
            BinaryReader reader = null;
            try
            {
                client = new Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
                FileInfo info = new FileInfo(m_strFilePath);

                // Fixed at 0, so the seek branch below is never taken and the whole file is sent.
                long StartPosition = 0;
                long nTotalLength = info.Length;

                //데이터 전송 길이
                long DataLength = info.Length - StartPosition;
                // Splits the file into full blocks plus a remainder. Example: 1,000,000 bytes
                // gives 61 blocks of 16384 (999,424 bytes) and a remainder of 576.
                int TotalBlockCount = (int)(DataLength / BUFFER);
                int RestBlockSize = (int)(DataLength % BUFFER);

                long TotalSendLength = 0;
                long SendBlockCount = 0;

                IPEndPoint endPoint = new IPEndPoint(System.Net.IPAddress.Parse(m_strIP), 9782);
                client.Connect(endPoint);

                //이어받기를 한다면 해당 시작위치까지 이동
                stream = info.Open(FileMode.Open, FileAccess.Read, FileShare.Read);
                if (StartPosition > 0)
                {
                    stream.Seek(StartPosition, SeekOrigin.Begin);
                    TotalSendLength += StartPosition;
                }

                reader = new BinaryReader(stream);

                byte[] bytes = new byte[BUFFER];
                long nSendLength = 0;

                // A send that stalls for 5 seconds throws, which leads to the error callback.
                client.SendTimeout = 5000; 

                while (SendBlockCount < TotalBlockCount)
                {
                    reader.Read(bytes, 0, BUFFER);
                    client.Send(bytes, 0, BUFFER, SocketFlags.None);

                    SendBlockCount++;
                    nSendLength += BUFFER;

                    // Reports progress every 17 blocks. The megabyte divisions cancel out, and the
                    // remainder is counted ahead of time. Example for 1,000,000 bytes: after 17
                    // blocks, (278,528 + 576) / 1,000,000 gives "27.91%".
                    if ((SendBlockCount % 17) == 0)
                    {
                        string strLength = String.Format("{0:F2}%", (double)(nSendLength + RestBlockSize) / 1024.0 / 1024.0 / ((double)nTotalLength / 1024.0 / 1024.0)  * 100);
                        Callback(UpdaterApplication.m_strUpdaterMessage + "#파일 전송중 " + strLength, client);
                    }

                    // Waits 10 ms after each block, which limits the send rate.
                    Thread.Sleep(10);
                }

                if (RestBlockSize > 0)
                {
                    reader.Read(bytes, 0, RestBlockSize);
                    client.Send(bytes, 0, RestBlockSize, SocketFlags.None);
                    string strLength = String.Format("{0:F2}%", (double)(nSendLength + RestBlockSize) / 1024.0 / 1024.0 / ((double)nTotalLength / 1024.0 / 1024.0) * 100);
                    Callback(UpdaterApplication.m_strUpdaterMessage + "#파일 전송중 " + strLength, client);
                }

                // The leading space before '#' is removed by Trim in ControlTCPMsg, so the split
                // still yields the text as field 1.
                Callback(UpdaterApplication.m_strUpdaterMessage + " #전송 완료", client);
            }
            catch (Exception ex)
            {
                // Reports the exception text as the client's status. The finally block then closes
                // the same resources again.
                Callback(UpdaterApplication.m_strUpdaterMessage + " #파일 전송 에러 " + ex.Message, client);
                if (client != null)
                    client.Close();

                if (reader != null)
                    reader.Close();
                if (stream != null)
                    stream.Close();
            }
            finally
            {
                if (client != null)
                    client.Close();

                if (reader != null)
                    reader.Close();
                if (stream != null)
                    stream.Close();
            }
        }

    }
}
