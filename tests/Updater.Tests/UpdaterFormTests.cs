/*
 * Drives the updater form against fake installed applications written under HKCU
 * Software\UC\Updater. The form's outgoing requests are captured as "command:items" strings. xUnit
 * builds a new instance for each test, so the constructor seeds the registry and Dispose wipes it
 * and closes the form. Settings must be written with Store before Open, since the tests expect the
 * form to pick them up when created. Results are pushed in through ControlDatagrdiview. Schedule
 * and scan paths are reached through a private timer handler and a UDP datagram.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using CommonLib;
using ServiceClass;
using ServiceClass.Updater;
using Xunit;

namespace UpdaterTests
{
    public class UpdaterFormTests : IDisposable
    {
        const string m_strKey = "Software\\UC\\Updater";
        Updater.Updater m_form;
        /// <summary>
        /// The request callback can run on network threads, so every access is locked.
        /// </summary>
        List<string> m_lstRequests = new List<string>();

        public UpdaterFormTests()
        {
            Registry.CurrentUser.DeleteSubKeyTree("Software\\UC", false);
            // Each entry splits into subkey (model), display name and version. For example,
            // "model_b:App B:2.0" becomes subkey model_b, shown as App B, version 2.0.
            foreach (string strApp in new string[] { "model_a:App A:1.0", "model_b:App B:2.0" })
            {
                string[] arr = strApp.Split(':');
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(m_strKey + "\\" + arr[0]))
                {
                    key.SetValue("DisplayName", arr[1]);
                    key.SetValue("DisplayVersion", arr[2]);
                }
            }
        }

        public void Dispose()
        {
            // m_form stays null in a test that never calls Open.
            if (m_form != null)
            {
                m_form.Release();
                m_form.Close();
            }
            Registry.CurrentUser.DeleteSubKeyTree("Software\\UC", false);
        }

        void Store(string strName, object value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(m_strKey))
                key.SetValue(strName, value);
        }

        /// <summary>
        /// The request callback is registered before Show, so no request is missed. Grid columns
        /// used below: 0 check box, 1 display name (Tag holds the model), 2 version, 3 status, 4
        /// update button.
        /// </summary>
        DataGridView Open()
        {
            m_form = new Updater.Updater();
            m_form.RegisterRequestFunc((cmd, lst) => { lock (m_lstRequests) m_lstRequests.Add(cmd + ":" + String.Join(",", lst)); });
            m_form.Show();
            return Ui.Get<PostReviewBoard.HeaderCheckedDatagridView>(m_form, "headerCheckedDatagridView1").DataGridView;
        }

        static UpdaterMsgObject Result(UPDATER_RES_CODE nCode, string strAppName)
        {
            UpdaterMsgObject obj = new UpdaterMsgObject();
            obj.m_nCode = nCode;
            obj.m_strAppName = strAppName;
            return obj;
        }

        [Fact]
        public void ListsInstalledApplicationsWithStoredChoices()
        {
            // All values are strings except AutoUpdateList, a multi-string of model subkey names.
            // The expected result is that only model_b's row is checked.
            Store("AutoUpdate", "True");
            Store("AutoUpdateList", new string[] { "model_b" });
            Store("CheckInterval", "1");
            Store("UpdateWeek", "3");
            Store("UpdateTime", "7:30:0");
            DataGridView grid = Open();

            Assert.Equal(2, grid.Rows.Count);
            // The indexer is [column, row]. Rows follow model_a then model_b.
            Assert.Equal("App A", grid[1, 0].Value);
            Assert.Equal("model_a", grid[1, 0].Tag);
            Assert.Equal("2.0", grid[2, 1].Value);
            Assert.Equal(false, grid[0, 0].Value);
            Assert.Equal(true, grid[0, 1].Value);
            Assert.True(Ui.Get<CheckBox>(m_form, "m_chkBoxUseAutoUpdate").Checked);
            Assert.Equal(1, Ui.Get<ComboBox>(m_form, "m_cmboxSelectCycle").SelectedIndex);
            Assert.Equal(3, Ui.Get<ComboBox>(m_form, "m_cmBoxWeekly").SelectedIndex);
            Assert.Equal("07:30", Ui.Get<DateTimePicker>(m_form, "m_dateTimePickerTime").Value.ToString("HH:mm"));
        }

        [Fact]
        public void NothingStoredLeavesAutoUpdateOffAndMonthly()
        {
            Open();
            Assert.False(Ui.Get<CheckBox>(m_form, "m_chkBoxUseAutoUpdate").Checked);
            // Index 2 is the default cycle. The combo is disabled because auto update is off.
            Assert.Equal(2, Ui.Get<ComboBox>(m_form, "m_cmboxSelectCycle").SelectedIndex);
            Assert.False(Ui.Get<ComboBox>(m_form, "m_cmboxSelectCycle").Enabled);
        }

        [Fact]
        public void UpdateButtonRequestsThatModel()
        {
            DataGridView grid = Open();
            // Column 4, row 1 is model_b's update button. The click must produce command 1 with
            // that model.
            Ui.Call(grid, typeof(DataGridView), "OnCellContentClick", new DataGridViewCellEventArgs(4, 1));
            Assert.Equal(new[] { "1:model_b" }, m_lstRequests);
        }

        [Fact]
        public void CheckBoxesRebuildTheAutoUpdateList()
        {
            DataGridView grid = Open();
            // Auto update is switched on first, before any row check box is changed.
            Ui.Get<CheckBox>(m_form, "m_chkBoxUseAutoUpdate").Checked = true;

            grid[0, 1].Value = true;
            Assert.Equal(new[] { "model_b" }, m_form.m_lstAutoUpdate);

            PostReviewBoard.HeaderCheckedDatagridView view = Ui.Get<PostReviewBoard.HeaderCheckedDatagridView>(m_form, "headerCheckedDatagridView1");
            // Clicking the header check box checks every row. The list is then rebuilt in row
            // order.
            Ui.Call(Ui.Get<CheckBox>(view, "m_chkHeaderCheckBox"), typeof(CheckBox), "OnClick", EventArgs.Empty);
            Assert.Equal(true, grid[0, 0].Value);
            Assert.Equal(new[] { "model_a", "model_b" }, m_form.m_lstAutoUpdate);
        }

        [Fact]
        public void ScanDatagramRequestsTheServer()
        {
            Open();
            // The scan message carries a server address after '#'. The form is expected to request
            // command 0 with it. The datagram arrives on another thread, hence WaitFor.
            AutoScan.SendUDPMessage(UpdaterApplication.m_strAutoScanMsg + "#127.0.0.1");
            Ui.WaitFor(() => { lock (m_lstRequests) return m_lstRequests.Count == 1; });
            Assert.Equal("0:127.0.0.1", m_lstRequests[0]);
        }

        [Fact]
        public void ScheduleRequestsTheCheckedModelsOnceAtItsTime()
        {
            // Near the end of a minute, waits so the stored hour:minute still matches the clock
            // when the handler runs.
            if (DateTime.Now.Second > 55)
                Thread.Sleep(6000);
            Store("AutoUpdate", "True");
            Store("AutoUpdateList", new string[] { "model_a" });
            Store("CheckInterval", "0");
            Store("UpdateTime", DateTime.Now.Hour + ":" + DateTime.Now.Minute + ":0");
            Open();

            Ui.Call(m_form, typeof(Updater.Updater), "m_UpdateTimer_Elapsed", null, null);
            // The second call at the same minute must not request again.
            Ui.Call(m_form, typeof(Updater.Updater), "m_UpdateTimer_Elapsed", null, null);
            Assert.Equal(new[] { "1:model_a" }, m_lstRequests);
        }

        [Fact]
        public void ResultsShowInTheStatusColumn()
        {
            DataGridView grid = Open();
            // Called from a worker thread, so the form must marshal the update to the UI thread.
            // WaitFor pumps the messages that let it land.
            new Thread(() => m_form.ControlDatagrdiview(Result(UPDATER_RES_CODE.NETWORK_ERROR, "model_a"))).Start();
            Ui.WaitFor(() => "네트워크 에러".Equals(grid[3, 0].Value));

            UpdaterMsgObject obj = Result(UPDATER_RES_CODE.UPDATE_COMPLETE, "model_b");
            obj.m_lstMsg.Add("patch.exe");
            // On the UI thread the cell is set at once. A completed update shows its message text.
            m_form.ControlDatagrdiview(obj);
            Assert.Equal("patch.exe", grid[3, 1].Value);
        }

        [Fact]
        public void EnglishRelabelsTheForm()
        {
            DataGridView grid = Open();
            m_form.ControlDatagrdiview(Result(UPDATER_RES_CODE.ERR_RECV_FILE, "model_a"));

            // The status set before the switch must also be relabelled in English.
            m_form.SetLanguage(LANGUAGE_TYPE.ENGLISH);
            Assert.Equal("Model", grid.Columns[1].HeaderText);
            Assert.Equal("Update", grid[4, 1].Value);
            Assert.Equal("Could not receive the file.", grid[3, 0].Value);
            Assert.Equal("Weekly", Ui.Get<ComboBox>(m_form, "m_cmboxSelectCycle").Items[1]);
            Assert.Equal("Installed List", Ui.Get<Label>(m_form, "m_lblInstalledList").Text);
        }
    }
}
