/*
 * Holds one automatic-update schedule: a cycle of day, week or month, plus a list of dates whose
 * fields apply according to that cycle.
 */
using System;
using System.Collections.Generic;

namespace CommonLib.Channels
{
    /// <summary>
    /// 자동 업데이트 예약정보
    /// </summary>
    public class ScheduleInfo
    {
        public enum TIME_CYCLE
        {
            DAY,
            WEEK,
            MONTH
        }

        public class ScheduleDateInfo
        {
            public DateTime m_nHolidayDate;     //시간만 사용
            public uint m_nDayofWeek;           //매주: 요일 (0 = 일요일)
            public uint m_nDay;                 //매달: 날짜
        }

        /// <summary>
        /// New instances default to a daily cycle with an empty date list.
        /// </summary>
        public TIME_CYCLE m_nTimeCycle = TIME_CYCLE.DAY;
        public List<ScheduleDateInfo> m_lstScheduleDay = new List<ScheduleDateInfo>();
    }
}
