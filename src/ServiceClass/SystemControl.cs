/*
 * Reads the Updater registry section under the current model type. This covers the installed
 * applications, the auto-update flag and list, and the stored schedule, which is rebuilt as a
 * ScheduleInfo. It also finds this machine's IPv4 address and appends timestamped lines to a log
 * file beside the executable, which the network classes share across threads. Each reader opens
 * the key itself and returns an empty, false or null result when the key is absent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Microsoft.Win32;

using CommonLib;
using CommonLib.Channels;

namespace ServiceClass
{
    /// <summary>
    /// 설치된 Application과 자동 업데이트 설정은 HKEY_CURRENT_USER\Software\<모델 타입>\Updater 아래에 있다.
    /// 모델마다 하위 키 하나(DisplayName, DisplayVersion, TimeStamp),
    /// 설정은 값(AutoUpdate, AutoUpdateDate, UpdateTime, UpdateWeek, CheckInterval, AutoUpdateList)
    /// </summary>
    public class SystemControl
    {
        public const string m_strUpdaterSection = "Updater";
        static object m_lockLog = new object();

        /// <summary>
        /// 이 기기의 IPv4 주소, loopback 밖에 없으면 127.0.0.1
        /// </summary>
        public static string GetMacIpAddress()
        {
            // Interface and address order come from the system. The first IPv4 address of an up,
            // non-loopback interface wins, even on a machine with several adapters.
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.OperationalStatus != OperationalStatus.Up || nic.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                    continue;
                foreach (UnicastIPAddressInformation addr in nic.GetIPProperties().UnicastAddresses)
                {
                    if (addr.Address.AddressFamily == AddressFamily.InterNetwork)
                        return addr.Address.ToString();
                }
            }
            return "127.0.0.1";
        }

        public static void WriteLog(string strLog)
        {
            // The lock keeps lines from the UDP, TCP and UI threads from interleaving or colliding
            // on the file.
            lock (m_lockLog)
            {
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Updater.log"),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + strLog + Environment.NewLine);
            }
        }

        static RegistryKey OpenUpdaterKey()
        {
            // Opened read-only; null when the section does not exist.
            return Registry.CurrentUser.OpenSubKey(CommUtil.GetRegKeyPath(m_strUpdaterSection));
        }

        public static List<ApplicationUpdateInfo> GetInstalledUpdater()
        {
            List<ApplicationUpdateInfo> lst = new List<ApplicationUpdateInfo>();
            using (RegistryKey key = OpenUpdaterKey())
            {
                if (key == null)
                    return lst;

                string[] arrModels = key.GetSubKeyNames();
                // Sorted by key name so the list order does not depend on registry enumeration.
                Array.Sort(arrModels);
                foreach (string strModel in arrModels)
                {
                    using (RegistryKey model = key.OpenSubKey(strModel))
                    {
                        // A model key without DisplayName shows its key name; one without
                        // DisplayVersion shows an empty version.
                        lst.Add(new ApplicationUpdateInfo(strModel, Convert.ToString(model.GetValue("DisplayName", strModel)), Convert.ToString(model.GetValue("DisplayVersion", ""))));
                    }
                }
            }
            return lst;
        }

        public static void GetAutoUpdateListFromReg(ref List<string> lst)
        {
            lst.Clear();
            using (RegistryKey key = OpenUpdaterKey())
            {
                // Only a multi-string value reads as string[]; any other value kind leaves the
                // list empty.
                string[] arrModels = key == null ? null : key.GetValue("AutoUpdateList") as string[];
                if (arrModels != null)
                    lst.AddRange(arrModels);
            }
        }

        public static bool GetAutoUpdate()
        {
            using (RegistryKey key = OpenUpdaterKey())
            {
                // Compares case-sensitively with Boolean.TrueString, "True", so a stored "true" or
                // "1" reads as off.
                return key != null && Convert.ToString(key.GetValue("AutoUpdate")) == Boolean.TrueString;
            }
        }

        /// <summary>
        /// 저장된 스케줄, 없으면 null (Updater.GetValues()와 같은 방식으로 만든다)
        /// </summary>
        public static ScheduleInfo GetScheduleInfo()
        {
            using (RegistryKey key = OpenUpdaterKey())
            {
                // CheckInterval marks a saved schedule; without it, no schedule exists.
                if (key == null || key.GetValue("CheckInterval") == null)
                    return null;

                TimeSpan time;
                // An unparsable or missing time leaves TimeSpan zero, which is midnight; "14:30"
                // gives 14:30:00.
                TimeSpan.TryParse(Convert.ToString(key.GetValue("UpdateTime", "")), out time);

                ScheduleInfo info = new ScheduleInfo();
                ScheduleInfo.ScheduleDateInfo scheduleinfo = new ScheduleInfo.ScheduleDateInfo();
                scheduleinfo.m_nHolidayDate = new DateTime(1987, 1, 1, time.Hours, time.Minutes, time.Seconds);

                int nInterval = CommUtil.GetRegIntValue(key, "CheckInterval");
                // 0 is daily, 1 weekly and 2 monthly; any other number keeps the default DAY with
                // no day fields set.
                if (nInterval == 0)
                {
                    info.m_nTimeCycle = ScheduleInfo.TIME_CYCLE.DAY;
                }
                else if (nInterval == 1)
                {
                    info.m_nTimeCycle = ScheduleInfo.TIME_CYCLE.WEEK;
                    scheduleinfo.m_nDayofWeek = (uint)CommUtil.GetRegIntValue(key, "UpdateWeek");
                }
                else if (nInterval == 2)
                {
                    info.m_nTimeCycle = ScheduleInfo.TIME_CYCLE.MONTH;
                    scheduleinfo.m_nDay = (uint)CommUtil.GetRegIntValue(key, "AutoUpdateDate");
                }
                info.m_lstScheduleDay.Add(scheduleinfo);
                return info;
            }
        }
    }
}
