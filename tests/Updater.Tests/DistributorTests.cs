/*
 * Drives the Distributor form end to end over real loopback sockets, with each test playing the
 * client side of the update protocol. xUnit builds a fresh form for each test and Dispose closes
 * it, so each form's listeners must release their ports before the next test starts. Tests send to
 * the form on TCP 7043 and listen themselves on 7995, 7997, 9782 and the UDP scan port, where the
 * form sends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using ServiceClass;
using ServiceClass.Updater;
using Xunit;

namespace UpdaterTests
{
    public class DistributorTests : IDisposable
    {
        Updater.Distributor m_form = new Updater.Distributor();
        DataGridView m_grid;

        public DistributorTests()
        {
            m_form.Show();
            m_grid = Ui.Get<DataGridView>(m_form, "dataGridView1");
        }

        public void Dispose()
        {
            m_form.Close();
        }

        /// <summary>
        /// ReadToEnd returns only when the form closes or half-closes its side, so one call reads
        /// one whole message.
        /// </summary>
        static string ReadAll(TcpListener listener)
        {
            using (Socket socket = listener.AcceptSocket())
            using (NetworkStream stream = new NetworkStream(socket))
            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                return reader.ReadToEnd();
        }

        [Fact]
        public void StartShowsTheBuildVersion()
        {
            Assert.Equal(typeof(Updater.Distributor).Assembly.GetName().Version.ToString(), Ui.Get<Label>(m_form, "m_lblCurrentVersion").Text);
        }

        [Fact]
        public void AutoScanSendsTheScanWordAndThisAddress()
        {
            using (UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, AutoScan.m_nScanPort)))
            {
                // A 5-second timeout makes a missing datagram fail the test instead of hanging it.
                udp.Client.ReceiveTimeout = 5000;
                Ui.Get<Button>(m_form, "m_btnAutoScan").PerformClick();

                IPEndPoint remote = null;
                string str = Encoding.UTF8.GetString(udp.Receive(ref remote));
                Assert.Equal(UpdaterApplication.m_strAutoScanMsg + "#" + SystemControl.GetMacIpAddress(), str);
            }
        }

        [Fact]
        public void ClientInfoAddsRowsOncePerAddress()
        {
            TCPConnection.SendTCPMessage("127.0.0.1", 7043, UpdaterApplication.m_strSendInfoMsg + "#A:1.0#B:2.0");
            // Each "#model:version" pair becomes one row; grid columns 1, 2 and 3 hold the model,
            // the sender address and the version.
            Ui.WaitFor(() => m_grid.Rows.Count == 2);
            Assert.Equal("B", m_grid[1, 1].Value);
            Assert.Equal("127.0.0.1", m_grid[2, 1].Value);
            Assert.Equal("2.0", m_grid[3, 1].Value);

            //같은 주소의 두번째 정보는 무시되고, 뒤의 상태 메세지는 그 주소의 행들에 표시된다.
            TCPConnection.SendTCPMessage("127.0.0.1", 7043, UpdaterApplication.m_strSendInfoMsg + "#C:3.0");
            TCPConnection.SendTCPMessage("127.0.0.1", 7043, UpdaterApplication.m_strUpdaterMessage + "#done");
            Ui.WaitFor(() => (string)m_grid[4, 0].Value == "done");
            Assert.Equal(2, m_grid.Rows.Count);
            Assert.Equal("done", m_grid[4, 1].Value);
        }

        [Fact]
        public async Task SelectedUpdateSendsThePatchFile()
        {
            string strPath = Path.Combine(Path.GetTempPath(), "patch_test.exe");
            // A fixed seed makes the 40000 bytes the same on every run; that length is what the
            // file-info reply must carry.
            byte[] data = new byte[40000];
            new Random(7).NextBytes(data);
            File.WriteAllBytes(strPath, data);

            TcpListener start = new TcpListener(IPAddress.Loopback, 7995);
            TcpListener info = new TcpListener(IPAddress.Loopback, 7997);
            TcpListener file = new TcpListener(IPAddress.Loopback, 9782);
            start.Start();
            info.Start();
            file.Start();
            try
            {
                TCPConnection.SendTCPMessage("127.0.0.1", 7043, UpdaterApplication.m_strSendInfoMsg + "#A:1.0");
                Ui.WaitFor(() => m_grid.Rows.Count == 1);
                List<string> lstStatus = new List<string>();
                // Hooked after the first row exists, so only status-column changes are recorded,
                // in order.
                m_grid.CellValueChanged += (s, e) => { if (e.ColumnIndex == 4) lstStatus.Add((string)m_grid[4, e.RowIndex].Value); };
                Ui.Get<TextBox>(m_form, "m_textBoxFilePath").Text = strPath;
                m_grid[0, 0].Value = true;

                Ui.Get<Button>(m_form, "m_btnSelectedItemUpdate").PerformClick();
                Assert.Equal(UpdaterApplication.m_strStartUpdateMsg, ReadAll(start));

                TCPConnection.SendTCPMessage("127.0.0.1", 7043, UpdaterApplication.m_strSendPathFileInfo);
                Ui.WaitFor(() => info.Pending());
                // The reply is the word, a space, then "#name#length". The host program strips the
                // word, trims and splits on '#', which leaves an empty first field, the name at
                // index 1 and the length at index 2.
                Assert.Equal(UpdaterApplication.m_strSendPathFileInfo + " #patch_test.exe#40000", ReadAll(info));

                TCPConnection.SendTCPMessage("127.0.0.1", 7043, UpdaterApplication.m_strSendPathFileNow);
                Ui.WaitFor(() => file.Pending());
                // Accepting and reading run in a task because the copy blocks until the form
                // closes the data connection.
                Task<byte[]> received = Task.Run(() =>
                {
                    using (Socket socket = file.AcceptSocket())
                    using (MemoryStream ms = new MemoryStream())
                    {
                        new NetworkStream(socket).CopyTo(ms);
                        return ms.ToArray();
                    }
                });
                Ui.WaitFor(() => received.IsCompleted && lstStatus.Contains("전송 완료"));
                Assert.Equal(data, await received);
                Assert.Equal("파일 전송중 100.00%", lstStatus[0]);
            }
            finally
            {
                // Stopping the listeners in finally frees the ports even when an assertion fails.
                start.Stop();
                info.Stop();
                file.Stop();
            }
        }

        [Fact]
        public void FailedTransferReportsOnlyItsError()
        {
            //파일이 없을 때와 받는 쪽이 없을 때(9782): 에러만 표시되고 화면의 처리에서 예외가 나지 않는다.
            foreach (string strPath in new string[] { Path.Combine(Path.GetTempPath(), "no_such_patch.exe"), typeof(DistributorTests).Assembly.Location })
            {
                List<string> lstMsg = new List<string>();
                List<Exception> lstError = new List<Exception>();
                // Exceptions raised while the form handles the message are kept rather than lost
                // on the transfer thread, so the test can assert that there were none.
                TCPConnection.D_Callback callback = (str, hSocket) =>
                {
                    lstMsg.Add(str);
                    try { Ui.Call(m_form, typeof(Updater.Distributor), "ControlTCPMsg", str, hSocket); }
                    catch (Exception ex) { lstError.Add(ex); }
                };
                // Constructed by type name with the server address, file path and callback, then
                // started by method name.
                object transfer = Activator.CreateInstance(typeof(Updater.Distributor).Assembly.GetType("Updater.DistributorFileTransfer"), "127.0.0.1", strPath, callback);
                transfer.GetType().GetMethod("StartSendFile").Invoke(transfer, null);
                System.Threading.Thread th = Ui.Get<System.Threading.Thread>(transfer, "m_th");
                // Waits until the transfer thread has ended before counting messages.
                Ui.WaitFor(() => !th.IsAlive);

                Assert.Empty(lstError);
                // Exactly one message is allowed, so a progress or completion report alongside the
                // error fails the test.
                Assert.Single(lstMsg);
                Assert.Contains("파일 전송 에러", lstMsg[0]);
            }
        }
    }
}
