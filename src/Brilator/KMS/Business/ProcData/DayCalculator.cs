/*
 * Turns one employee's day into an AttendInfo, using the attendance rule, the shift for that day,
 * the employee's punches, and adjustments for leave, trip and overtime. Calc picks the day's
 * periods from the shift cycle and treats sign-in and sum shifts as a whole day. For normal shifts
 * it runs Period once per period, and Period claims punches through Punch. Claimed punches go into
 * the shared used list, so the caller must pass one list across consecutive days of an employee; a
 * claimed punch is never taken again. All minute figures come from Overlap, which truncates to
 * whole minutes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brilator.KMS.Domain;
using Brilator.KMS.Types;
using Brilator.KMS.Types.Arrange;
using Brilator.KMS.Types.Rules;

namespace Brilator.KMS.Business.ProcData
{
    /// <summary>
    /// 按考勤规则计算一人一天的结果
    /// </summary>
    internal class DayCalculator
    {
        /// <summary>
        /// 日类型：工作日，休息日（班次当天没有时段）
        /// </summary>
        public const short DAY_WORK = 0, DAY_REST = 1;

        private readonly BasicInfo basic;
        private readonly List<LateLevelInfo> lateLevels, earlyLevels;
        private readonly List<UnNormalDayInfo> unNormalDays;

        public DayCalculator(AttRuleInfo rule)
        {
            // Only the first BasicInfo is used. A rule without one gets a default BasicInfo with
            // its default allowances.
            basic = rule.BasicInfoList?.FirstOrDefault() ?? new BasicInfo();
            lateLevels = rule.LateLevelList ?? new List<LateLevelInfo>();
            // Early-leave levels are copied into LateLevelInfo so that one Level method maps both
            // lateness and early leave.
            earlyLevels = rule.LeaveEarlyLevelList?.Select(l => new LateLevelInfo { Level = l.Level, MinMinutes = l.MinMinutes, MaxMinutes = l.MaxMinutes }).ToList() ?? new List<LateLevelInfo>();
            unNormalDays = rule.UnNormalDayList ?? new List<UnNormalDayInfo>();
        }

        /// <summary>
        /// rcds、adjusts 为此人的打卡（按时间）与调整；本日所用的卡加入 used
        /// </summary>
        public AttendInfo Calc(long employeeID, DateTime day, ShiftInfoBase shift, List<RcdRet> rcds, List<PeriodBase> adjusts, List<RcdRet> used)
        {
            // Only a ShiftInfo has periods. Any other shift type, or null, gives an empty list.
            List<PeriodNormal> periods = Periods(shift as ShiftInfo, day);
            AttendInfo att = new AttendInfo { EmployeeID = employeeID, AttDate = day, ShiftID = shift?.ShiftID ?? 0, ShiftType = shift?.ShiftType ?? SHIFT_TYPE.NORMAL };
            bool whole = shift is ShiftInfoSignin || shift is ShiftInfoSum;
            // A normal shift with no periods means a rest day. Otherwise the first special day
            // covering this date sets the type; with none, FirstOrDefault yields 0, which is
            // DAY_WORK.
            att.DayType = periods.Count == 0 && !whole ? DAY_REST : unNormalDays.Where(u => u.BeginDate.Date <= day && u.EndDate.Date >= day).Select(u => u.DayType).FirstOrDefault();
            // Marks where this day's punches start in used, so Punches lists only the ones claimed
            // below.
            int usedBefore = used.Count;
            if (whole && att.DayType == DAY_WORK)
                Whole(att, shift as ShiftInfoSum, rcds, used);
            foreach (PeriodNormal prd in periods)
                Period(att, prd, rcds, adjusts, used);
            // Approved overtime counts by its overlap with the calendar day [day, day+1). It adds
            // to any rest-day work already counted in Period.
            att.OverTimeMinutes += Overlap(day, day.AddDays(1), adjusts.Where(a => a.AdjustType == PeriodBase.OVERTIME && a.OverTimeStatus == OVERTIMESTATUS.APPROVED));
            // Overtime below the rule minimum is dropped entirely. With a minimum of 30, 20
            // minutes becomes 0 while 45 stays 45.
            if (att.OverTimeMinutes < basic.OverTimeMinMinutes)
                att.OverTimeMinutes = 0;
            att.LateLevel = Level(lateLevels, att.LateMinutes);
            att.EarlyLevel = Level(earlyLevels, att.EarlyMinutes);
            att.Punches = string.Join(",", used.Skip(usedBefore).OrderBy(r => r.RcdTime).Select(r => r.RcdTime.ToString("HH:mm")));
            return att;
        }

        /// <summary>
        /// 一个时段：取窗口内的上下班卡，算迟到、早退、旷工、缺卡、请假、出差与工作分钟
        /// </summary>
        private void Period(AttendInfo att, PeriodNormal prd, List<RcdRet> rcds, List<PeriodBase> adjusts, List<RcdRet> used)
        {
            // Period times are minutes from midnight of the attendance date. Values past 1440
            // reach into the next day.
            DateTime on = att.AttDate.AddMinutes(prd.OnTime), off = att.AttDate.AddMinutes(prd.OffTime);
            // Punches are claimed before the day type is checked, so they are consumed on rest
            // days too. The on punch is taken first, so one punch lying in both windows becomes
            // the on punch.
            RcdRet onRcd = Punch(att.AttDate, prd.OnBegin, prd.OnEnd, rcds, used, true);
            RcdRet offRcd = Punch(att.AttDate, prd.OffBegin, prd.OffEnd, rcds, used, false);
            if (att.DayType != DAY_WORK)
            {
                // 休息日、节假日上班计为加班
                att.OverTimeMinutes += Worked(on, off, onRcd, offRcd);
                return;
            }
            // Due, leave and trip minutes use the scheduled times, before the loop below moves
            // them.
            att.DueMinutes += Minutes(on, off);
            att.LeaveMinutes += Overlap(on, off, adjusts.Where(a => a.AdjustType == PeriodBase.VACATION));
            att.TripMinutes += Overlap(on, off, adjusts.Where(a => a.AdjustType == PeriodBase.OUT));
            // 请假、出差盖住的上班（下班）时刻移到其结束（开始）
            foreach (PeriodBase a in adjusts.Where(a => a.AdjustType == PeriodBase.VACATION || a.AdjustType == PeriodBase.OUT))
            {
                // One pass in list order. Example: period 09:00–18:00 with leave 08:00–12:00 moves
                // on to 12:00, and a trip 15:00–19:00 moves off to 15:00. Lateness and early leave
                // are then measured from 12:00 and 15:00.
                on = a.BeginTime <= on && a.EndTime > on ? a.EndTime : on;
                off = a.BeginTime < off && a.EndTime >= off ? a.BeginTime : off;
            }
            // When leave or trip covers the whole period, no absence, lateness or work is
            // recorded.
            if (on >= off)
                return;
            if (onRcd == null && offRcd == null)
            {
                att.AbsentCount++;
                // Absence counts only the span not covered by leave or trip, not the full period.
                att.AbsentMinutes += Minutes(on, off);
                return;
            }
            // One missing punch counts once. Lateness or early leave is still measured from the
            // punch that exists.
            if (onRcd == null || offRcd == null)
                att.MissCount++;
            // Minutes gives 0 for an on-time or early punch. With on at 09:00, a punch at 08:50
            // gives 0 and one at 09:07 gives 7.
            int late = onRcd == null ? 0 : Minutes(on, onRcd.RcdTime), early = offRcd == null ? 0 : Minutes(offRcd.RcdTime, off);
            // Past the allowance the whole lateness counts. With an allowance of 5, being 7
            // minutes late adds 7, not 2.
            if (late > basic.LateAllowMinutes)
            {
                att.LateCount++;
                att.LateMinutes += late;
            }
            if (early > basic.EarlyAllowMinutes)
            {
                att.EarlyCount++;
                att.EarlyMinutes += early;
            }
            // Work is the part of the adjusted period between the two punches, and 0 if either
            // punch is missing.
            att.WorkMinutes += Worked(on, off, onRcd, offRcd);
        }

        /// <summary>
        /// 签到、计时班次：当天有卡即出勤，无卡旷工；计时班次应出勤 sum.SumMinutes，工作为当天首末卡之间
        /// </summary>
        private static void Whole(AttendInfo att, ShiftInfoSum sum, List<RcdRet> rcds, List<RcdRet> used)
        {
            // Takes every unclaimed punch dated this day. rcds is in time order, so day[0] is the
            // first punch and Last() the last.
            List<RcdRet> day = rcds.Where(r => r.RcdTime.Date == att.AttDate && !used.Contains(r)).ToList();
            used.AddRange(day);
            // Fields are assigned here, not added. When the shift is not a ShiftInfoSum, sum is
            // null, so due, absent and work minutes are 0 and only the absence count is set.
            att.DueMinutes = sum?.SumMinutes ?? 0;
            att.AbsentCount = day.Count == 0 ? 1 : 0;
            att.AbsentMinutes = att.AbsentCount * att.DueMinutes;
            att.WorkMinutes = sum == null || day.Count == 0 ? 0 : Minutes(day[0].RcdTime, day.Last().RcdTime);
        }

        /// <summary>
        /// 班次在这一天的时段：周期中的第几天从 0 起，自 0001-01-01（星期一）算起
        /// </summary>
        private static List<PeriodNormal> Periods(ShiftInfo shift, DateTime day)
        {
            List<PeriodNormal> list = null;
            // With CycleDays 7, every Monday maps to 0 and every Sunday to 6. CycleDays of 0 or
            // less is treated as 1, and a day missing from DayPrdList gives no periods.
            shift?.DayPrdList?.TryGetValue((day - DateTime.MinValue).Days % Math.Max(1, shift.CycleDays), out list);
            return list ?? new List<PeriodNormal>();
        }

        /// <summary>
        /// 窗口 [begin, end]（当天零点起的分钟）内未用的第一张（first）或最后一张卡
        /// </summary>
        private static RcdRet Punch(DateTime day, int begin, int end, List<RcdRet> rcds, List<RcdRet> used, bool first)
        {
            // Both window ends are inclusive. The chosen punch is marked used at once, so the same
            // punch cannot also be the period's off punch.
            List<RcdRet> inWindow = rcds.Where(r => r.RcdTime >= day.AddMinutes(begin) && r.RcdTime <= day.AddMinutes(end) && !used.Contains(r)).ToList();
            RcdRet rcd = first ? inWindow.FirstOrDefault() : inWindow.LastOrDefault();
            if (rcd != null)
                used.Add(rcd);
            return rcd;
        }

        private static int Worked(DateTime on, DateTime off, RcdRet onRcd, RcdRet offRcd)
        {
            // Work needs both punches and is the overlap of [on, off] with [onRcd, offRcd].
            return onRcd == null || offRcd == null ? 0 : Overlap(on, off, onRcd.RcdTime, offRcd.RcdTime);
        }

        private static int Overlap(DateTime begin, DateTime end, IEnumerable<PeriodBase> adjusts)
        {
            return adjusts.Sum(a => Overlap(begin, end, a.BeginTime, a.EndTime));
        }

        /// <summary>
        /// 两段时间重叠的分钟数
        /// </summary>
        private static int Overlap(DateTime begin1, DateTime end1, DateTime begin2, DateTime end2)
        {
            // Ticks are truncated to whole minutes, so 09:00:00 to 09:07:59 gives 7. Ranges that
            // do not overlap give 0.
            return (int)(Math.Max(0, Math.Min(end1.Ticks, end2.Ticks) - Math.Max(begin1.Ticks, begin2.Ticks)) / TimeSpan.TicksPerMinute);
        }

        private static int Minutes(DateTime from, DateTime to)
        {
            // Returns to - from in minutes, or 0 when to is not after from.
            return Overlap(from, to, from, to);
        }

        private static short Level(List<LateLevelInfo> levels, int minutes)
        {
            // Bounds are inclusive and the first matching level wins. Zero minutes, or no match,
            // gives level 0.
            return levels.Where(l => minutes > 0 && l.MinMinutes <= minutes && minutes <= l.MaxMinutes).Select(l => l.Level).FirstOrDefault();
        }
    }
}
