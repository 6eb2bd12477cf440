/*
 * Lists the installed applications in a checkable grid, keeps an auto-update schedule (daily,
 * weekly or monthly at a chosen minute) and asks the delegate registered with RegisterRequestFunc
 * to update apps. InitControl loads the apps, the remembered checks and the stored schedule, and
 * the constructor then starts a 10-second timer only if auto update is on. On each tick the timer
 * compares the current minute with m_UpdateScheduleinfo and, on a match, sends command 1 with the
 * checked model names. GetValues copies the on-screen choices into that shared schedule, so the
 * timer only follows changes after GetValues runs. Every settings change is reported through the
 * ChangeUI delegate, and a UDP scan listener passes the server IP on as command 0.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Timers;
using System.Net.Sockets;

using ServiceClass;
using CommonLib.Channels;
using CommonLib;

namespace Updater
{
    public partial class Updater : Form
    {
        /// <summary>
        /// Plain string snapshot of the settings, filled by GetValues; the time is "H:m:s" without
        /// zero padding, so 09:05 becomes "9:5:0".
        /// </summary>
        public class UpdaterValues
        {
            public string m_strAutoUpdate = "";								//사용자 선택값: 자동업데이트 사용여부 
            public string m_strAutoUpdateDate = "";							//사용자 선택값:  자동 업데이트를 할 날짜(월마다 지정, 매주 지정 시에는 사용되지 않음)
            public string m_strUpdateTime = "";								//사용자 선택값:  자동 업데이트 시간
            /// <summary>
            /// GetValues stores the weekday combo's selected index here: 0 for Sunday through 6 for
            /// Saturday, in the order the constructor adds the items.
            /// </summary>
            public string m_strUpdateWeek = "";								//사용자 선택값:  자동 업데이트 요일 (매달,매주,매일) 
            /// <summary>
            /// GetValues stores the cycle combo's selected index as text: "0" daily, "1" weekly,
            /// "2" monthly, "-1" if nothing is selected.
            /// </summary>
            public string m_strCheckInterval = "";							//사용자 선택값:  자동 업데이트 주기 (ex : 매달, 매일, 매주, ...), 스케줄이 무엇인가
        }

        //--------------------------------
        //업데이트 관련 변수들
        private ScheduleInfo m_UpdateScheduleinfo = new ScheduleInfo();	//업데이트 예약정보
        /// <summary>
        /// One-shot guard: CompareDaily clears it after sending a request and sets it again only
        /// once the current minute no longer matches the schedule, so the several ticks within the
        /// matching minute send at most one request.
        /// </summary>
        private bool m_bUpdate = true;
        /// <summary>
        /// Filled by InitControl; each entry becomes one grid row.
        /// </summary>
        private List<ApplicationUpdateInfo> m_lstAppInfo = new List<ApplicationUpdateInfo>();	//UI에 Display될 update 대상 app 목록
        /// <summary>
        /// Model names (the Tag of grid column 1) of the checked rows. The constructor loads it
        /// from the registry before InitControl uses it to restore the checks; it is rebuilt when
        /// the checkbox is toggled or the -200 button callback fires.
        /// </summary>
        public List<string> m_lstAutoUpdate = new List<string>();	//자동 업데이트 목록
        //-------------------
        private System.Timers.Timer m_UpdateTimer;
        private bool m_bCheckedEvent = true;
        private object m_lockObj = new object();
        //--------------------------
        //Callback function
        public delegate void ChangeUI(bool value);
        /// <summary>
        /// Called through CallBack, always with true, whenever a schedule or selection setting
        /// changes.
        /// </summary>
        private ChangeUI D_CallBackFunc;

        /// <summary>
        /// cmd 1 carries model names to update; cmd 0 carries a one-element list holding the server
        /// IP taken from a UDP scan message.
        /// </summary>
        public delegate void UpdaterRequest(int cmd, List<string> lstModelName);
        private UpdaterRequest D_Request;

        private ServiceClass.TCPConnection m_tcp;
        private ServiceClass.AutoScan m_udp;
        /// <summary>
        /// Set while SetLanguage replaces the cycle combo's items, so any SelectedValueChanged
        /// raised meanwhile is ignored and neither ChangeScheduleUI nor CallBack runs.
        /// </summary>
        private bool m_bLockcmBoxSelectCycle = false;

        /// <summary>
        /// The order matters: the registry list must exist before InitControl, and both combos must
        /// already hold 3 and 7 items because SetLanguage overwrites them by index.
        /// </summary>
        public Updater()
        {
            InitializeComponent();
            //--------------------------------------
            m_chkBoxUseAutoUpdate.Visible = true;
            
            // Must run before InitControl, which checks the grid rows whose model names appear in
            // this list.
            SystemControl.GetAutoUpdateListFromReg(ref m_lstAutoUpdate);

            // Created stopped; it is started below only if InitControl turned the auto-update
            // checkbox on.
            m_UpdateTimer = new System.Timers.Timer();
			m_UpdateTimer.Elapsed += new ElapsedEventHandler(m_UpdateTimer_Elapsed);
			m_UpdateTimer.Interval = 10 * 1000;	// 10초에 1회씩 예약 업데이트 시간인지 체크한다.
			m_UpdateTimer.SynchronizingObject = this;	// 목록을 읽으므로 UI 쓰레드에서 체크한다.

            //---------------------
            //UI
            m_cmboxSelectCycle.Items.Clear();
            // Indexes 0, 1 and 2 are read as DAY, WEEK and MONTH by GetValues, InitControl and
            // ChangeScheduleUI.
            m_cmboxSelectCycle.Items.Add(UpdaterLanguage.m_strDaily);   //"매일"
            m_cmboxSelectCycle.Items.Add(UpdaterLanguage.m_strWeekly);  //"매주"
            m_cmboxSelectCycle.Items.Add(UpdaterLanguage.m_StrMonthly); //"매월"

            m_cmBoxWeekly.Items.Clear();
            // Sunday comes first so each index equals (int)DayOfWeek, which InitControl and the
            // timer rely on.
            m_cmBoxWeekly.Items.Add(UpdaterLanguage.m_strSunday);
            m_cmBoxWeekly.Items.Add(UpdaterLanguage.m_strMonday);
            m_cmBoxWeekly.Items.Add(UpdaterLanguage.m_strTuesday);
            m_cmBoxWeekly.Items.Add(UpdaterLanguage.m_strWednesday);
            m_cmBoxWeekly.Items.Add(UpdaterLanguage.m_strThursday);
            m_cmBoxWeekly.Items.Add(UpdaterLanguage.m_strFriday);
            m_cmBoxWeekly.Items.Add(UpdaterLanguage.m_strSaturday);
            //----------------
            SetLanguage(CommonLib.LANGUAGE_TYPE.KOREAN);

            //Java Updater등 App을 자동으로 찾아 DataGridView에 표시한다.
            InitControl();
            // Checked was set by InitControl from the stored setting, or left false when no
            // schedule was stored.
            if(m_chkBoxUseAutoUpdate.Checked == true) {
                m_UpdateTimer.Start();
            }
            //----
            //Client에서 Server의 IP를 자동으로 알아내기 위해
			m_udp = new AutoScan(ControlUDPMessage, AutoScan.m_nScanPort);
			// Each received message is handed to ControlUDPMessage.
			m_udp.StartUDPThread();
			//=========================================
            //수동 업데이트
            headerCheckedDatagridView1.RegisterBtnCallback(CallbackManualUpdateBtn);
            //---
            //자동 업데이트를 사용하지 않으면 UI를 disabled 시킨다.
            if(m_chkBoxUseAutoUpdate.Checked == false) {
                // Needed for the no-schedule path: there InitControl returns before its own
                // disabling block, after selecting the monthly entry has already run SetMonthly
                // and enabled these controls.
                m_cmboxSelectCycle.Enabled = false;
                m_numericUpDownSelectMonthly.Enabled = false;
                m_cmBoxWeekly.Enabled = false;
                m_dateTimePickerTime.Enabled = false;
            }
        }
        /// <summary>
        /// Only the UDP listener is released here; Release also stops and disposes the timer.
        /// </summary>
        private void Updater_FormClosing(object sender, FormClosingEventArgs e)
        {
            m_udp.Release();
        }
        /// <summary>
        /// DataGridView의 Button이 눌렸을 때 반응하는 함수
        /// RowIndex == -200 : 자동 업데이트 목록을 다시 만든다.
        /// 그 외 : 해당 행의 수동 Update를 시작한다.
        /// </summary>
        /// <param name="RowIndex"></param>
        private void CallbackManualUpdateBtn(int RowIndex)
        {
            // -200 is the grid's signal to rebuild the auto-update list; the list is left empty
            // when auto update is off.
            if(RowIndex == -200)	
            {
                CallBack(true);
                m_lstAutoUpdate.Clear();
                if(m_chkBoxUseAutoUpdate.Checked == true) {
                    for(int i = 0; i < headerCheckedDatagridView1.DataGridView.Rows.Count; i++) {
                        // Cast is safe for rows built by InitControl, which sets every check cell
                        // to false or true.
                        if((bool)headerCheckedDatagridView1.DataGridView[0, i].Value == true) {
                            m_lstAutoUpdate.Add(headerCheckedDatagridView1.DataGridView[1, i].Tag.ToString());
                        }
                    }
                }
            }
            else
            {
                // Any other value is a row index; StartUpdate ignores -1.
                StartUpdate(RowIndex);
            }
            return;
        }
		/// <summary>
		/// Updater 종료시 호출
		/// </summary>
		public void Release()
        {
			// Stops and disposes the timer, then releases the UDP listener.
			if (m_UpdateTimer != null)
			{
				m_UpdateTimer.Stop();
				m_UpdateTimer.Dispose();
			}

			m_udp.Release();
        }
		/// <summary>
        /// Updater 화면 안의 DataGridview에 업데이트 상태를 표시한다.
        /// </summary>
        /// <param name="obj"></param>
        public void ControlDatagrdiview(UpdaterMsgObject obj)
        {
            // Calls from other threads are re-sent synchronously through Invoke, because the grid
            // may only be touched on the thread that created it.
            if(this.InvokeRequired == true)	//윈도우 창 제어하는 쓰레드가 건너왔다면
            {
                UpdaterMsgCallback d = new UpdaterMsgCallback(this.ControlDatagrdiview);	//다시 호출
                this.Invoke(d, new object[] { obj });
                return;
            }
            //업데이트 완료 시에는 m_lstMsg[0]의 메세지를 상태로 표시한다.
            if(obj.m_nCode == UPDATER_RES_CODE.UPDATE_COMPLETE)
            {
                for(int nRow = 0; nRow < headerCheckedDatagridView1.DataGridView.Rows.Count; nRow++)
                {
                    // Rows are matched by model name in the column-1 Tag; every matching row is
                    // updated.
                    if(headerCheckedDatagridView1.DataGridView[1, nRow].Tag.ToString().Equals(obj.m_strAppName) == false)
                    { continue; }
                    headerCheckedDatagridView1.DataGridView[3, nRow].Value = (string)obj.m_lstMsg[0];
                }

                SystemControl.WriteLog(obj.m_strAppName + " " + obj.m_nCode.ToString() + " " + (string)obj.m_lstMsg[0]);
                return;
            }
            //----------------
            for(int nRow = 0; nRow < headerCheckedDatagridView1.DataGridView.Rows.Count; nRow++)
            {
                if(headerCheckedDatagridView1.DataGridView[1, nRow].Tag.ToString().Equals(obj.m_strAppName) == false)
                { continue; }
                // The code is also kept in the Tag so SetLanguage can translate the status again
                // later.
                headerCheckedDatagridView1.DataGridView[3, nRow].Value = UpdaterLanguage.ConvertResCode(obj.m_nCode);
                headerCheckedDatagridView1.DataGridView[3, nRow].Tag = obj.m_nCode;
            }
            SystemControl.WriteLog(obj.m_strAppName + " " + obj.m_nCode.ToString());
            return;
        }
		/// <summary>
		/// 각종 셋팅값들을 UpdaterValues 객체에 리턴
		/// </summary>
		/// <returns></returns>
		public UpdaterValues GetValues()
        {
            // The timer is stopped while the schedule is rebuilt and restarted at the end only if
            // auto update is checked.
            m_UpdateTimer.Stop();

            UpdaterValues rt = new UpdaterValues();
            rt.m_strAutoUpdate = m_chkBoxUseAutoUpdate.Checked.ToString();
            rt.m_strAutoUpdateDate = m_numericUpDownSelectMonthly.Value.ToString();
            rt.m_strUpdateTime = m_dateTimePickerTime.Value.Hour + ":" + m_dateTimePickerTime.Value.Minute + ":" + m_dateTimePickerTime.Value.Second;
            rt.m_strUpdateWeek = m_cmBoxWeekly.SelectedIndex.ToString();
            rt.m_strCheckInterval = m_cmboxSelectCycle.SelectedIndex.ToString();

            //-------------
            //GetUpdateScheduleInfoValues
            ScheduleInfo.ScheduleDateInfo scheduleinfo = new ScheduleInfo.ScheduleDateInfo();
            // Only the time of day matters: CompareDaily reads just Hour and Minute, so the date
            // part is fixed.
            scheduleinfo.m_nHolidayDate = new DateTime(1987, 1, 1, m_dateTimePickerTime.Value.Hour, m_dateTimePickerTime.Value.Minute, m_dateTimePickerTime.Value.Second);
            // If no cycle is selected (index -1), m_nTimeCycle keeps its previous value, but the
            // schedule entry is still replaced.
            if(m_cmboxSelectCycle.SelectedIndex == 0)	//일정의 조견에 매일이 선택되어 있다면
            {
                m_UpdateScheduleinfo.m_nTimeCycle = ScheduleInfo.TIME_CYCLE.DAY;
            }
            else if(m_cmboxSelectCycle.SelectedIndex == 1)	//매주
            {
                m_UpdateScheduleinfo.m_nTimeCycle = ScheduleInfo.TIME_CYCLE.WEEK;
                // Weekday index 0 is Sunday, matching the (uint)DateTime.Now.DayOfWeek comparison
                // in the timer handler.
                scheduleinfo.m_nDayofWeek = (uint)m_cmBoxWeekly.SelectedIndex;
            }
            else if(m_cmboxSelectCycle.SelectedIndex == 2) // 매달
            {
                m_UpdateScheduleinfo.m_nTimeCycle = ScheduleInfo.TIME_CYCLE.MONTH;
                scheduleinfo.m_nDay = (uint)m_numericUpDownSelectMonthly.Value;
            }

            // After this the list holds exactly one entry, the one that the timer handler and
            // CompareDaily read at index 0.
            m_UpdateScheduleinfo.m_lstScheduleDay.Clear();
            m_UpdateScheduleinfo.m_lstScheduleDay.Add(scheduleinfo);
            if(m_chkBoxUseAutoUpdate.Checked == true) {
                m_UpdateTimer.Start();
            }
            else {
                m_UpdateTimer.Stop();
            }
            // Re-armed so a schedule newly set to the current minute can still fire.
            m_bUpdate = true;
            return rt;
        }
        public void RegisterCallBackFunc(ChangeUI func)
        {
            D_CallBackFunc = func;
        }
        /// <summary>
        /// Does nothing if no ChangeUI delegate has been registered.
        /// </summary>
        private void CallBack(bool value)
        {
            Console.WriteLine("Callback 불림");
            if(D_CallBackFunc != null)
            {
                D_CallBackFunc(value);
            }
        }
        public void RegisterRequestFunc(UpdaterRequest func)
        {
            D_Request = func;
        }
        /// <summary>
        /// Used for the UDP server-IP request (command 0); it does nothing when no delegate is
        /// registered.
        /// </summary>
        private void RequestCallBack(int cmd, List<string> lstName)
        {
            if(D_Request != null)
            {
                D_Request(cmd, lstName);
            }
        }
        /// <summary>
        /// Stopped during the check and started again afterwards, so the next tick comes a full
        /// interval after this one ends.
        /// </summary>
        private void m_UpdateTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            m_UpdateTimer.Stop();

            ScheduleInfo.ScheduleDateInfo scheduleinfo = m_UpdateScheduleinfo.m_lstScheduleDay[0];
            if(m_UpdateScheduleinfo.m_nTimeCycle == ScheduleInfo.TIME_CYCLE.DAY)	//'매일'이 UI에서 선택되었다면
            {
                CompareDaily();
            }
            else if(m_UpdateScheduleinfo.m_nTimeCycle == ScheduleInfo.TIME_CYCLE.WEEK)
            {
                // Weekly: runs the minute check only when today's DayOfWeek, Sunday = 0, equals
                // the stored weekday.
                if((uint)DateTime.Now.DayOfWeek == scheduleinfo.m_nDayofWeek) {
                    CompareDaily();
                }
            }
            else if(m_UpdateScheduleinfo.m_nTimeCycle == ScheduleInfo.TIME_CYCLE.MONTH)
            {
                // Monthly: runs the minute check only when today's day of the month equals the
                // stored day, so a stored 31 never matches in a 30-day month.
                if(scheduleinfo.m_nDay == DateTime.Now.Day) {
                    CompareDaily();
                }
            }
            m_UpdateTimer.Start();
        }
        /// <summary>
        /// Timer에서 반복 실행 되는 함수
        /// Updater Timer
		/// Checkbox가 체크되어있을때 Updater_UI에 하루에 한번 가동
        /// </summary>
        private void CompareDaily()
        {
            ScheduleInfo.ScheduleDateInfo scheduleinfo = m_UpdateScheduleinfo.m_lstScheduleDay[0];
            // Both times are turned into minutes since midnight; for example, a schedule of 14:30
            // gives 870.
            int nTime1 = scheduleinfo.m_nHolidayDate.Hour * 60 + scheduleinfo.m_nHolidayDate.Minute; //설정된 시간을 분으로 변환
            int nTime2 = DateTime.Now.Hour * 60 + DateTime.Now.Minute;		//현재 시간을 분으로 변환
            // Because both values are whole minutes, this holds only when nTime2 equals nTime1,
            // that is, during the scheduled minute; with 10-second ticks, about six ticks fall
            // inside it.
            if(nTime1 <= nTime2 && nTime2 < nTime1 + 1)
            {
                if(m_bUpdate == true)
                {
                    //------------------------------
                    //체크된 App들을 찾아서 업데이트를 요청.
                    Console.WriteLine("업데이트 하자");

                    List<string> lst = new List<string>();
                    for(int i = 0; i < headerCheckedDatagridView1.DataGridView.Rows.Count; i++) {
                        if((bool)headerCheckedDatagridView1.DataGridView[0, i].Value == true) {
                            lst.Add(headerCheckedDatagridView1.DataGridView[1, i].Tag.ToString());
                        }
                    }
                    // If no rows are checked, it returns without clearing m_bUpdate, so later
                    // ticks in the same minute check again.
                    if(lst.Count == 0) {
                        return;
                    }
                    // Command 1 with all checked model names; the flag below stops repeats within
                    // this minute.
                    D_Request(1, lst);
                    SystemControl.WriteLog("Auto Update Start");
                    m_bUpdate = false;
                }
            }
            else
            {
                // Outside the scheduled minute the guard is re-armed for the next match.
                m_bUpdate = true;
            }
        }
        //--------------


        private void InitControl()
        {
            //자동으로 설치된 Application(JavaUpdater,DCDM, M-Program 등)을 찾는다.
            m_lstAppInfo = SystemControl.GetInstalledUpdater();        //Model,Version,Timestamp를 채춰서 List로 반환

            // Each row gets a check cell (false), the display name with the model name in its Tag,
            // the version, "-" as the status, and the update-button text.
            for(int i = 0; i < m_lstAppInfo.Count; i++)
            {
                DataGridViewRow row = new DataGridViewRow();
                row.CreateCells(headerCheckedDatagridView1.DataGridView);
                row.Cells[0].Value = false;
                row.Cells[1].Value = m_lstAppInfo[i].GetDisplayedName;
                row.Cells[1].Tag = m_lstAppInfo[i].GetModelName;
                row.Cells[2].Value = m_lstAppInfo[i].GetDisplayVersion();
                row.Cells[3].Value = "-";
                row.Cells[4].Value = UpdaterLanguage.m_strUpdate;
                headerCheckedDatagridView1.DataGridView.Rows.Add(row);
            }

            //이전에 선택했었던 것들을 모두 기억하여 체크박스 표시해준다.
            for(int i = 0; i < headerCheckedDatagridView1.DataGridView.Rows.Count; i++)
            {
                // Restores the checks for models remembered in the registry list.
                if(m_lstAutoUpdate.Contains(headerCheckedDatagridView1.DataGridView[1, i].Tag.ToString()) == true)
                {
                    headerCheckedDatagridView1.DataGridView[0, i].Value = true;
                }
            }
            //======================================
            //자동 업데이트 사용 시간 지정
            m_cmboxSelectCycle.SelectedIndex = -1;
            m_cmBoxWeekly.SelectedIndex = 0;
            m_UpdateScheduleinfo = SystemControl.GetScheduleInfo();		//설정되어있는 스케줄값을 읽어온다.
            // No stored schedule: auto update is off and the defaults are monthly with today's day
            // and weekday. The early return skips the disabling block below, so the constructor
            // disables the controls instead.
            if(m_UpdateScheduleinfo == null) {
                m_chkBoxUseAutoUpdate.Checked = false;
                m_UpdateScheduleinfo = new CommonLib.Channels.ScheduleInfo();
                m_UpdateScheduleinfo.m_nTimeCycle = ScheduleInfo.TIME_CYCLE.MONTH;
                if(m_cmboxSelectCycle.SelectedIndex == -1) {
                    m_cmboxSelectCycle.SelectedIndex = 2;
                }
                m_numericUpDownSelectMonthly.Value = DateTime.Now.Day;
                m_cmBoxWeekly.SelectedIndex = (int)DateTime.Now.DayOfWeek;
                return;
            }
            else {
                // This runs before the cycle index is set, so if it turns the box on, the
                // CheckedChanged handler finds index -1 and selects monthly. The branches below
                // then overwrite that, and the handler also rebuilds m_lstAutoUpdate from the rows
                // just checked.
                m_chkBoxUseAutoUpdate.Checked = SystemControl.GetAutoUpdate();					//자동 업데이트 사용여부를 읽어온다.
                ScheduleInfo.ScheduleDateInfo scheduleinfo = m_UpdateScheduleinfo.m_lstScheduleDay[0];
                m_dateTimePickerTime.Value = scheduleinfo.m_nHolidayDate;
                if(m_UpdateScheduleinfo.m_nTimeCycle == ScheduleInfo.TIME_CYCLE.DAY)	//스케줄값이 '매일'인가?
                {
                    // Setting SelectedIndex raises SelectedValueChanged, which runs
                    // ChangeScheduleUI as well as the explicit SetDaily call.
                    m_cmboxSelectCycle.SelectedIndex = 0;				//"매일"에 포커스
                    SetDaily();
                }
                else if(m_UpdateScheduleinfo.m_nTimeCycle == ScheduleInfo.TIME_CYCLE.WEEK)	//매주인가?
                {
                    m_cmboxSelectCycle.SelectedIndex = 1;				//"매주"에 포커스
                    m_cmBoxWeekly.SelectedIndex = (int)scheduleinfo.m_nDayofWeek;
                    SetWeekly();
                }
                else if(m_UpdateScheduleinfo.m_nTimeCycle == ScheduleInfo.TIME_CYCLE.MONTH)	//매달인가?
                {
                    m_cmboxSelectCycle.SelectedIndex = 2;
                    // A stored 0 would be below the control's Minimum of 1, and NumericUpDown
                    // throws ArgumentOutOfRangeException for that.
                    if(scheduleinfo.m_nDay == 0) {
                        scheduleinfo.m_nDay = 1;
                    }
                    m_numericUpDownSelectMonthly.Value = scheduleinfo.m_nDay;
                    SetMonthly();
                }
            }
            //------------------------
            //자동 업데이트를 사용하지 않으면 UI를 disabled 시킨다.
            if(m_chkBoxUseAutoUpdate.Checked == false) {
                m_cmboxSelectCycle.Enabled = false;
                m_numericUpDownSelectMonthly.Enabled = false;
                m_cmBoxWeekly.Enabled = false;
                m_dateTimePickerTime.Enabled = false;
            }
        }

        /// <summary>
        /// Switches the shared language, reapplies the default font, and rewrites combo items,
        /// labels, column headers, button texts and translated status codes in place.
        /// </summary>
        public void SetLanguage(CommonLib.LANGUAGE_TYPE lng)
        {
            //전역 언어 스태틱 클래스의 값을 바꾼다.
            UpdaterLanguage.SetLanguage(lng);

            string font = CommUtil.GetDefaultFont();
            this.Font = new System.Drawing.Font(font, 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
            headerCheckedDatagridView1.Font = new System.Drawing.Font(font, 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));

			//------------------
			//컨트롤의 언어는 바꾼다.
			//---
			//Combo Box 설정창 
			// 매일, 매주, 매월 설정창
			m_bLockcmBoxSelectCycle = true;
			m_cmboxSelectCycle.Items[0] = UpdaterLanguage.m_strDaily;
			m_cmboxSelectCycle.Items[1] = UpdaterLanguage.m_strWeekly;
			m_cmboxSelectCycle.Items[2] = UpdaterLanguage.m_StrMonthly;
			m_bLockcmBoxSelectCycle = false;
			// 월요일, 화요일, 수요일 ..... 요일 설정창 
			m_cmBoxWeekly.Items[0] = UpdaterLanguage.m_strSunday;
			m_cmBoxWeekly.Items[1] = UpdaterLanguage.m_strMonday;
			m_cmBoxWeekly.Items[2] = UpdaterLanguage.m_strTuesday;
			m_cmBoxWeekly.Items[3] = UpdaterLanguage.m_strWednesday;
			m_cmBoxWeekly.Items[4] = UpdaterLanguage.m_strThursday;
			m_cmBoxWeekly.Items[5] = UpdaterLanguage.m_strFriday;
			m_cmBoxWeekly.Items[6] = UpdaterLanguage.m_strSaturday;
			//자동 업데이트 사용
			m_chkBoxUseAutoUpdate.Text = UpdaterLanguage.m_strUseAutoDate;
			//---
			//설치 목록 라벨
			m_lblInstalledList.Text = UpdaterLanguage.m_strInstalledList;
			//---
			//DataGridView 언어는 각각 별도로 설정해준다.
			headerCheckedDatagridView1.DataGridView.Columns[1].HeaderText = UpdaterLanguage.m_strModel;
			headerCheckedDatagridView1.DataGridView.Columns[2].HeaderText = UpdaterLanguage.m_strVersion;
			headerCheckedDatagridView1.DataGridView.Columns[3].HeaderText = UpdaterLanguage.m_strStatus;
        	headerCheckedDatagridView1.DataGridView.Columns[4].HeaderText = UpdaterLanguage.m_strUpdate;
            for(int i = 0; i < headerCheckedDatagridView1.DataGridView.Rows.Count; i++) {
                // The last column is the button column (index 4 as InitControl builds the rows).
                headerCheckedDatagridView1.DataGridView[headerCheckedDatagridView1.DataGridView.Columns.Count - 1, i].Value = UpdaterLanguage.m_strUpdate;

                // Only rows that received a non-completion result have a code in the Tag; other
                // rows keep their current text.
                if(headerCheckedDatagridView1.DataGridView[3, i].Tag != null) {
                    UPDATER_RES_CODE code = (UPDATER_RES_CODE)headerCheckedDatagridView1.DataGridView[3, i].Tag;
                    headerCheckedDatagridView1.DataGridView[3, i].Value = UpdaterLanguage.ConvertResCode(code);
                }
			}
        }
        public void SetDataGridViewWidth(int nWidth)
        {
            headerCheckedDatagridView1.Width = nWidth;
        }
        /// <summary>
        /// Moves the bottom controls under the grid with 3-pixel gaps; for example, a grid at Y 23
        /// with height 170 puts the checkbox at 196 and the schedule row at 196 + 18 + 3 = 217.
        /// </summary>
        public void SetDataGridViewHeight(int nHeight)
        {
            headerCheckedDatagridView1.Height = nHeight;
            int nSize = 3;
            m_chkBoxUseAutoUpdate.Location = new Point(m_chkBoxUseAutoUpdate.Location.X, headerCheckedDatagridView1.Location.Y + headerCheckedDatagridView1.Height + nSize);
            m_cmboxSelectCycle.Location = new Point(m_cmboxSelectCycle.Location.X, m_chkBoxUseAutoUpdate.Location.Y + m_chkBoxUseAutoUpdate.Height + nSize);
            m_numericUpDownSelectMonthly.Location = new Point(m_numericUpDownSelectMonthly.Location.X, m_cmboxSelectCycle.Location.Y);
            m_cmBoxWeekly.Location = new Point(m_cmBoxWeekly.Location.X, m_cmboxSelectCycle.Location.Y);
            m_dateTimePickerTime.Location = new Point(m_dateTimePickerTime.Location.X, m_cmboxSelectCycle.Location.Y);
        }
        /// <summary>
        /// Checkbox height plus cycle-combo height plus a 20-pixel margin; with the designer sizes
        /// that is 18 + 22 + 20 = 60.
        /// </summary>
        public int GetBottomControlHeight()
        {
            return m_chkBoxUseAutoUpdate.Height + m_cmboxSelectCycle.Height + (20);
        }
        public int GetDataGridViewLocationY()
        {
            return headerCheckedDatagridView1.Location.Y;
        }
        #region DropDownComboBoxControlWidth
        /// <summary>
        /// Widens the drop-down list to fit its widest item. It starts from the current width minus
        /// two scroll-bar widths, so the list never shrinks; for example, with a 17-pixel bar,
        /// width 84 and a widest item of 70, the result is 70 + 34 = 104.
        /// </summary>
        private void DropDown(object sender)
        {
            ComboBox item = (ComboBox)sender;
            int maxWidth = item.DropDownWidth - SystemInformation.VerticalScrollBarWidth * 2;
            Graphics g = item.CreateGraphics();
            Font font = item.Font;
            // A scroll-bar width is added to each measured item only when there are more items
            // than MaxDropDownItems.
            int vertScrollBarWidth = (item.Items.Count > item.MaxDropDownItems) ? SystemInformation.VerticalScrollBarWidth : 0;

            foreach(var i in item.Items)
            {
                int newWidth = (int)g.MeasureString(i.ToString(), font).Width + vertScrollBarWidth;
                if(maxWidth < newWidth)
                {
                    maxWidth = newWidth;
                }
            }
            item.DropDownWidth = maxWidth + SystemInformation.VerticalScrollBarWidth * 2;
            g.Dispose();
        }
        /// <summary>
        /// Turning auto update on rebuilds the list from the checked rows and enables the controls
        /// for the current cycle; turning it off disables them and leaves the list empty. Either
        /// way, the change is reported.
        /// </summary>
        private void ChkBoxUseAutoUpdate_CheckedChanged(object sender, EventArgs e)
        {
            m_lstAutoUpdate.Clear();
            if(m_chkBoxUseAutoUpdate.Checked == true) {
                for(int i = 0; i < headerCheckedDatagridView1.DataGridView.Rows.Count; i++) {
                    if((bool)headerCheckedDatagridView1.DataGridView[0, i].Value == true) {
                        m_lstAutoUpdate.Add(headerCheckedDatagridView1.DataGridView[1, i].Tag.ToString());
                    }
                }
                ChangeScheduleUI();
                if(m_cmboxSelectCycle.SelectedIndex == -1) {
                    // Selecting monthly raises SelectedValueChanged, which runs ChangeScheduleUI
                    // again and enables the monthly controls.
                    m_cmboxSelectCycle.SelectedIndex = 2;
                }
            }
            else {
                m_cmboxSelectCycle.Enabled = false;
                m_numericUpDownSelectMonthly.Enabled = false;
                m_cmBoxWeekly.Enabled = false;
                m_dateTimePickerTime.Enabled = false;
            }

            CallBack(true);
            return;
        }
        #endregion
        #region ControlEvent
        private void ComboBoxSelectCycle_DropDown(object sender, EventArgs e)
        {
            DropDown(sender);
            return;
        }
        private void ComboBoxWeekly_DropDown(object sender, EventArgs e)
        {
            DropDown(sender);
            return;

        }
        private void ComboBoxSelectCycle_SelectedValueChanged(object sender, EventArgs e)
        {
            if(m_bLockcmBoxSelectCycle == true) return;
            ChangeScheduleUI();
            return;
        }
        /// <summary>
        /// Enables the controls for the selected cycle and reports a change only when the selection
        /// differs from the cycle last saved by GetValues or InitControl; index -1 does nothing.
        /// </summary>
        private void ChangeScheduleUI()
        {
            if(m_cmboxSelectCycle.SelectedIndex == 0)	//매일로 선택되었다면
            {
                SetDaily();
                if(m_UpdateScheduleinfo.m_nTimeCycle != ScheduleInfo.TIME_CYCLE.DAY)
                {
                    CallBack(true);
                }
            }
            else if(m_cmboxSelectCycle.SelectedIndex == 1)	//매주로 선택되었다면
            {
                SetWeekly();
                if(m_UpdateScheduleinfo.m_nTimeCycle != ScheduleInfo.TIME_CYCLE.WEEK)
                {
                    CallBack(true);
                }
            }
            else if(m_cmboxSelectCycle.SelectedIndex == 2)	//매달로 선택되었다면
            {
                SetMonthly();
                if(m_UpdateScheduleinfo.m_nTimeCycle != ScheduleInfo.TIME_CYCLE.MONTH)
                {
                    CallBack(true);
                }
            }
            return;
        }
        private void ComboBoxWeekly_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Reports a change when there is no saved entry or the weekday differs from the
                // saved one; any exception is swallowed.
                if(m_UpdateScheduleinfo.m_lstScheduleDay.Count == 0 || m_cmBoxWeekly.SelectedIndex != m_UpdateScheduleinfo.m_lstScheduleDay[0].m_nDayofWeek)
                {
                    CallBack(true);
                }
            }
            catch { }
            return;
        }
        private void SelectMonthly_ValueChanged(object sender, EventArgs e)
        {
            CallBack(true);
            return;
        }
        private void DateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            CallBack(true);
            return;
        }
        private void SelectMonthly_Keyup(object sender, KeyEventArgs e)
        {
            // Forces the value back into the designer's range of 1 to 31.
            if(m_numericUpDownSelectMonthly.Value > 31)
            {
                m_numericUpDownSelectMonthly.Value = 31;
                return;
            }
            else if(m_numericUpDownSelectMonthly.Value < 1)
            {
                m_numericUpDownSelectMonthly.Value = 1;
                return;
            }
        }
        /// <summary>
        /// Reports a change from the keyboard when there is no saved entry, or when both the hour
        /// and the minute differ from the saved time; a change to only one of them is reported just
        /// by the ValueChanged handler.
        /// </summary>
        private void DateTimePicker_Keyup(object sender, KeyEventArgs e)
        {
            if(m_UpdateScheduleinfo.m_lstScheduleDay.Count == 0) {
                this.CallBack(true);
                return;
            }
            DateTime time1 = m_dateTimePickerTime.Value;
            if(time1.Hour != m_UpdateScheduleinfo.m_lstScheduleDay[0].m_nHolidayDate.Hour)
            {
                if(m_dateTimePickerTime.Value.Minute != m_UpdateScheduleinfo.m_lstScheduleDay[0].m_nHolidayDate.Minute)
                {
                    CallBack(true);
                }
            }
        }
        #endregion
        #region DailyWeeklyMonthlyUI
        /// <summary>
        /// Daily uses only the time, so the day-of-month and weekday inputs are disabled.
        /// </summary>
        private void SetDaily()						//'매일'로 선택되었다면 콤보박스, 숫자업다운, 데이트타임피커 설정
        {
            m_cmboxSelectCycle.Enabled = true;
            m_numericUpDownSelectMonthly.Enabled = false;
            m_cmBoxWeekly.Enabled = false;
            m_dateTimePickerTime.Enabled = true;
        }
        private void SetWeekly()						//'매주'로 선택되었다면 콤보박스, 숫자업다운, 데이트타임피커 설정
        {
            m_cmboxSelectCycle.Enabled = true;
            m_numericUpDownSelectMonthly.Enabled = false;
            m_cmBoxWeekly.Enabled = true;
            m_dateTimePickerTime.Enabled = true;
        }
        /// <summary>
        /// Monthly enables the cycle combo, the day-of-month input and the time picker, and
        /// disables the weekday combo.
        /// </summary>
        private void SetMonthly()						//'매달'로 선택되었다면 숫자업다운과 데이트타임피커만 사용가능하도록 설정
        {
            m_cmboxSelectCycle.Enabled = true;
            m_numericUpDownSelectMonthly.Enabled = true;
            m_cmBoxWeekly.Enabled = false;
            m_dateTimePickerTime.Enabled = true;
        }
        #endregion
        #region
		/// <summary>
		/// 선택한 행의 App에 대해 Update를 요청한다.
        /// </summary>
        /// <param name="RowIndex"></param>
        private void StartUpdate(int RowIndex)
        {
            // The model name in the row's column-1 Tag is sent with command 1, and the start is
            // logged.
            if(RowIndex == -1) return;   //Index가 -1일 경우 대비
            List<string> lst = new List<string>();
            lst.Add(headerCheckedDatagridView1.DataGridView[1, RowIndex].Tag.ToString());
            D_Request(1, lst);
            SystemControl.WriteLog(headerCheckedDatagridView1.DataGridView[1, RowIndex].Tag.ToString() + " Start Update");
        }
		/// <summary>
		/// AutoScan 메세지를 받으면 '#'로 나눈 두번째 값(Server의 IP)으로 연결을 요청한다.
		/// </summary>
		private void ControlUDPMessage(string str)
        {
			// Messages without the scan marker are ignored. For a match, the marker is removed,
			// the rest is split on '#', and the second field goes out as command 0; for example,
			// "x#y" forwards "y". A message with fewer than two fields throws, and the exception
			// is caught and dropped.
			if (str.IndexOf(ServiceClass.Updater.UpdaterApplication.m_strAutoScanMsg) >= 0)
            {
				try
				{
					string strData = str.Replace(ServiceClass.Updater.UpdaterApplication.m_strAutoScanMsg, "").Trim();

					string[] arrData = strData.Split('#');

					List<string> val = new List<string>();
					val.Add(arrData[1]);

					this.RequestCallBack(0, val);
				}
				catch { }

				return;
			}
        }
        #endregion
    }
}
