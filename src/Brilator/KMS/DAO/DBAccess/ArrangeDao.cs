/*
 * Data access for shift arrangements, adjustments and web vacation types, written as Dapper
 * queries in Firebird syntax (RETURNING, UPDATE OR INSERT ... MATCHING). Department arrangements
 * in ARRANGEBRCH link a department to shifts without dates. Employee arrangements in ARRANGE cover
 * a date range and override the department's shift on those days; View resolves both into one
 * shift per employee per day. Period deletes and splits cut ARRANGE rows at date boundaries
 * through Split. Adjustments are added only when they do not overlap an existing one for the same
 * employee, and multi-statement writes go through InTx with one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Brilator.KMS.Domain;
using Brilator.KMS.Types;
using Brilator.KMS.Types.Arrange;
using Dapper;

namespace Brilator.KMS.DAO.DBAccess
{
    public class ArrangeDao : DaoBase, IArrangeDao
    {
        /// <summary>
        /// Shared by the single add, which appends RETURNING ARRID, and the batch add, where Dapper
        /// runs it once per list item.
        /// </summary>
        private const string ArrInsert = "INSERT INTO ARRANGE (EMPLOYEEID, SHIFTID, SHIFTTYPE, BEGINDATE, ENDDATE) VALUES (@EmployeeID, @ShiftID, @ShiftType, @BeginDate, @EndDate)";
        /// <summary>
        /// Ends in WHERE so callers can append a condition. DISTINCT lists a shift once even when
        /// several rows link it.
        /// </summary>
        private const string BrchShiftSql = "SELECT DISTINCT S.SHIFTID, S.SHIFTNAME, S.SHIFTTYPE FROM ARRANGEBRCH A JOIN SHIFT S ON S.SHIFTID = A.SHIFTID WHERE ";
        private const string EmpSql = "SELECT EMPLOYEEID, BRCHID FROM EMPLOYEE WHERE ";
        /// <summary>
        /// The comparisons are strict, so ranges that only touch, such as 09:00–12:00 and
        /// 12:00–14:00, do not overlap. Parameter names match PeriodBase, so an adjustment object
        /// can be passed as is.
        /// </summary>
        private const string OverlapSql = "SELECT COUNT(*) FROM ADJUST WHERE EMPLOYEEID = @EmployeeID AND BEGINTIME < @EndTime AND ENDTIME > @BeginTime";
        /// <summary>
        /// Name of the SYSTEMPARAM row that holds the SPANMIDNIGHT setting.
        /// </summary>
        private const string SpanParam = "SPANMIDNIGHT";
        /// <summary>WEB 假种，编号从 WebVacationID 起</summary>
        private static readonly string[] WebVacations = { "事假", "病假", "年假", "婚假", "产假", "丧假" };
        /// <summary>
        /// Position in WebVacations gives the id: index 0 is 101 and index 5 is 106, so the list
        /// order must stay fixed.
        /// </summary>
        private const short WebVacationID = 101;

        public ArrangeDao(IExecuteSql conn) : base(conn)
        {
        }

        #region 部门排班

        public long Arr_Brch_Add(ArrangeBrch arrObj)
        {
            // Returns the new ARRID.
            return Scalar<long>("INSERT INTO ARRANGEBRCH (BRCHID, SHIFTID, SHIFTTYPE) VALUES (@BrchID, @ShiftID, @ShiftType) RETURNING ARRID", arrObj);
        }

        public long Arr_Brch_Remove(ArrangeBrch arrObj)
        {
            // Removes every link of the shift to the department and returns the number of rows
            // deleted.
            return Execute("DELETE FROM ARRANGEBRCH WHERE BRCHID = @BrchID AND SHIFTID = @ShiftID", arrObj);
        }

        public long Arr_Brch_RemoveAll()
        {
            return Execute("DELETE FROM ARRANGEBRCH");
        }

        public long Arr_Brch_RemoveByID(long brchID)
        {
            return Execute("DELETE FROM ARRANGEBRCH WHERE BRCHID = @brchID", new { brchID });
        }

        public long Arr_Brch_GetByID(long brchID, out List<ArrangeBrch> listArr)
        {
            listArr = Query<ArrangeBrch>("SELECT * FROM ARRANGEBRCH WHERE BRCHID = @brchID ORDER BY ARRID", new { brchID });
            return listArr.Count;
        }

        public long Arr_Brch_GetByID(long brchID, out ArrangeBrchShift arrBrch)
        {
            return BrchShift(brchID, "", out arrBrch);
        }

        public long Arr_GetBrchNormalShiftByID(long brchID, out ArrangeBrchShift arrBrch)
        {
            // Same as the overload above, but only NORMAL shifts.
            return BrchShift(brchID, " AND S.SHIFTTYPE = @normal", out arrBrch);
        }

        public long Arr_Brch_GetByEmpList(List<long> empList, out List<ShiftInfoBase> shiftInfoBase)
        {
            // Shifts of every department the listed employees belong to, each shift listed once.
            shiftInfoBase = Query<ShiftInfoBase>(BrchShiftSql + "A.BRCHID IN (SELECT BRCHID FROM EMPLOYEE WHERE EMPLOYEEID IN @empList)", new { empList = In(empList) });
            return shiftInfoBase.Count;
        }

        private long BrchShift(long brchID, string where, out ArrangeBrchShift arrBrch)
        {
            arrBrch = new ArrangeBrchShift { BrchID = brchID, ShiftList = Query<ShiftInfoBase>(BrchShiftSql + "A.BRCHID = @brchID" + where, new { brchID, normal = SHIFT_TYPE.NORMAL }) };
            return arrBrch.ShiftList.Count;
        }

        #endregion

        #region 人员排班

        public long Arr_Add(ArrangeInfo arrObj)
        {
            return Scalar<long>(ArrInsert + " RETURNING ARRID", arrObj);
        }

        public long Arr_Add(List<ArrangeInfo> listArr)
        {
            // Returns the total number of rows inserted.
            return InTx(tx => Db.Execute(ArrInsert, listArr, tx));
        }

        public long Arr_Remove(List<long> idList)
        {
            return Execute("DELETE FROM ARRANGE WHERE ARRID IN @idList", new { idList = In(idList) });
        }

        public long Arr_GetByID(long employeeID, DateTime beginDate, DateTime endDate, out List<ArrangeInfo> listArr)
        {
            return Arr_GetByIDList(new List<long> { employeeID }, beginDate, endDate, out listArr);
        }

        /// <summary>
        /// 与 beginDate..endDate 相交的排班，后加的在前
        /// </summary>
        public long Arr_GetByIDList(List<long> empList, DateTime beginDate, DateTime endDate, out List<ArrangeInfo> listArr)
        {
            // Dates are truncated and rows come newest first, so View's FirstOrDefault takes the
            // latest-added arrangement when several cover one day.
            listArr = Query<ArrangeInfo>("SELECT * FROM ARRANGE WHERE EMPLOYEEID IN @empList AND BEGINDATE <= @endDate AND ENDDATE >= @beginDate ORDER BY ARRID DESC", new { empList = In(empList), beginDate = beginDate.Date, endDate = endDate.Date });
            return listArr.Count;
        }

        /// <summary>
        /// 删除人员的全部排班，strIDList 为逗号分隔的人员ID
        /// </summary>
        public long Arr_Employee_RemoveByID(string strIDList)
        {
            // Each comma-separated piece must parse as long. An empty string or an empty piece
            // throws FormatException before any delete runs.
            return Execute("DELETE FROM ARRANGE WHERE EMPLOYEEID IN @ids", new { ids = In(strIDList.Split(',').Select(long.Parse)) });
        }

        public long Arr_Employee_RemoveByID(List<long> empIDList, long shiftID, SHIFT_TYPE shiftType)
        {
            return Execute("DELETE FROM ARRANGE WHERE EMPLOYEEID IN @empIDList AND SHIFTID = @shiftID AND SHIFTTYPE = @shiftType", new { empIDList = In(empIDList), shiftID, shiftType });
        }

        /// <summary>
        /// 有人员排班（引用班次）时返回 1，否则 0
        /// </summary>
        public long Arr_EmployeeIsArranged()
        {
            // Counts all employee arrangements and returns a 1/0 flag rather than the count.
            return Scalar<long>("SELECT COUNT(*) FROM ARRANGE") > 0 ? 1 : 0;
        }

        /// <summary>
        /// 人员排班转为部门排班：人员所排班次加到其部门（已有的不重复），再删去人员排班，返回删去的条数
        /// </summary>
        public long Arr_EmployeeExchange2Brch()
        {
            return InTx(tx =>
            {
                // Existing pairs are matched by department and shift only, ignoring shift type.
                // DISTINCT keeps one row per pair when many employees share it.
                Db.Execute("INSERT INTO ARRANGEBRCH (BRCHID, SHIFTID, SHIFTTYPE) SELECT DISTINCT E.BRCHID, A.SHIFTID, A.SHIFTTYPE FROM ARRANGE A JOIN EMPLOYEE E ON E.EMPLOYEEID = A.EMPLOYEEID " +
                    "WHERE NOT EXISTS (SELECT 1 FROM ARRANGEBRCH B WHERE B.BRCHID = E.BRCHID AND B.SHIFTID = A.SHIFTID)", null, tx);
                // Every employee arrangement is deleted, along with its dates. The result is the
                // number of rows deleted.
                return Db.Execute("DELETE FROM ARRANGE", null, tx);
            });
        }

        /// <summary>
        /// 清除 beginDate..endDate 的排班，跨过两端的排班被截断，返回删去的条数
        /// </summary>
        public long Arr_Delete_Period_Arrange(List<long> empIDList, DateTime beginDate, DateTime endDate)
        {
            return InTx(tx =>
            {
                // Splitting first cuts rows that cross either end, so the delete below removes
                // only days inside the range. Example: an arrangement 1–31 cleared for 10–20
                // becomes 1–9, 10–20 and 21–31; the 10–20 row is deleted and the method returns 1.
                Divide(tx, empIDList, beginDate, endDate);
                return Db.Execute("DELETE FROM ARRANGE WHERE EMPLOYEEID IN @empIDList AND BEGINDATE >= @beginDate AND ENDDATE <= @endDate", new { empIDList = In(empIDList), beginDate = beginDate.Date, endDate = endDate.Date }, tx);
            });
        }

        /// <summary>
        /// 在 beginDate 与 endDate 处拆分排班，使 beginDate..endDate 自成一段，返回拆出的条数
        /// </summary>
        public long Arr_Divide_Period_Arrange(List<long> empIDList, DateTime beginDate, DateTime endDate)
        {
            return InTx(tx => Divide(tx, empIDList, beginDate, endDate));
        }

        private long Divide(IDbTransaction tx, List<long> ids, DateTime beginDate, DateTime endDate)
        {
            // The second cut is at the day after endDate, so endDate stays inside the middle
            // piece.
            return Split(tx, ids, beginDate.Date) + Split(tx, ids, endDate.Date.AddDays(1));
        }

        /// <summary>
        /// 把含 at 前一天和 at 的排班分成 ..at-1 与 at.. 两段
        /// </summary>
        private long Split(IDbTransaction tx, List<long> ids, DateTime at)
        {
            // Matches rows that cover both at-1 and at. A row that already starts on at needs no
            // cut.
            const string where = " WHERE EMPLOYEEID IN @ids AND BEGINDATE < @at AND ENDDATE >= @at";
            object p = new { ids = In(ids), at, before = at.AddDays(-1) };
            // The copy from at onward is inserted before the update, while the original row still
            // reaches at; updating first would leave nothing to copy. The new row starts at at, so
            // it no longer matches the update's WHERE. CAST gives the parameter a DATE type.
            long n = Db.Execute("INSERT INTO ARRANGE (EMPLOYEEID, SHIFTID, SHIFTTYPE, BEGINDATE, ENDDATE) SELECT EMPLOYEEID, SHIFTID, SHIFTTYPE, CAST(@at AS DATE), ENDDATE FROM ARRANGE" + where, p, tx);
            Db.Execute("UPDATE ARRANGE SET ENDDATE = @before" + where, p, tx);
            // Returns the number of rows split.
            return n;
        }

        #endregion

        #region 每人每天的班次

        public long Arr_GetByEmpIDlist(List<long> empList, DateTime beginDate, DateTime endDate, bool isAllEmp, out List<ArrangeShift> ListArrShift)
        {
            // Employees come in id order, so the list is grouped by employee and then by date.
            ListArrShift = View(Query<EmployeeInfo>(EmpSql + "EMPLOYEEID IN @empList ORDER BY EMPLOYEEID", new { empList = In(empList) }), beginDate, endDate, isAllEmp);
            return ListArrShift.Count;
        }

        public long Arr_GetByBrchIDList(long brchID, string empCode, DateTime beginDate, DateTime endDate, bool isAllEmp, out List<ArrangeShift> ListArrShift, int? onlineUserAdminID)
        {
            ListArrShift = View(EmpsOfBrch(brchID, empCode, onlineUserAdminID), beginDate, endDate, isAllEmp);
            return ListArrShift.Count;
        }

        /// <summary>
        /// 部门的人员，可按编号过滤；onlineUserAdminID 不为空时只限该管理员的部门
        /// </summary>
        private List<EmployeeInfo> EmpsOfBrch(long brchID, string empCode, int? onlineUserAdminID)
        {
            string sql = EmpSql + "BRCHID = @brchID";
            if (!string.IsNullOrEmpty(empCode)) sql += " AND EMPLOYEECODE = @empCode";
            // When onlineUserAdminID is set, a department not granted to that admin yields no
            // employees.
            if (onlineUserAdminID != null) sql += " AND BRCHID IN (SELECT BRCHID FROM ADMINBRANCH WHERE ADMINID = @onlineUserAdminID)";
            return Query<EmployeeInfo>(sql + " ORDER BY EMPLOYEEID", new { brchID, empCode, onlineUserAdminID });
        }

        /// <summary>
        /// 每人每天适用的班次：人员排班优先，其次部门的（第一个）班次；isAllEmp 时无班次的也列出（ShiftID 为 0）
        /// </summary>
        private List<ArrangeShift> View(List<EmployeeInfo> emps, DateTime beginDate, DateTime endDate, bool isAllEmp)
        {
            List<ArrangeShift> list = new List<ArrangeShift>();
            // Returns early when there are no employees, before any query with an empty IN list.
            if (emps.Count == 0) return list;
            List<ArrangeInfo> own;
            Arr_GetByIDList(emps.Select(e => e.EmployeeID).ToList(), beginDate, endDate, out own);
            // Department rows carry no dates, so the first one by ARRID stands for the department
            // on every day.
            List<ArrangeBrch> brch = Query<ArrangeBrch>("SELECT * FROM ARRANGEBRCH WHERE BRCHID IN @ids ORDER BY ARRID", new { ids = In(emps.Select(e => e.BrchID).Distinct()) });
            Dictionary<long, string> names = Query<ShiftInfoBase>("SELECT SHIFTID, SHIFTNAME FROM SHIFT").ToDictionary(s => s.ShiftID, s => s.ShiftName);
            foreach (EmployeeInfo emp in emps)
                for (DateTime d = beginDate.Date; d <= endDate.Date; d = d.AddDays(1))
                {
                    ArrangeInfo a = own.FirstOrDefault(x => x.EmployeeID == emp.EmployeeID && x.BeginDate <= d && x.EndDate >= d);
                    ArrangeBrch b = brch.FirstOrDefault(x => x.BrchID == emp.BrchID);
                    // Without isAllEmp, days with neither an employee nor a department arrangement
                    // are skipped.
                    if (a == null && b == null && !isAllEmp) continue;
                    // IsBrchShift is true only when the department supplied the shift.
                    ArrangeShift s = new ArrangeShift { EmployeeID = emp.EmployeeID, ArrDate = d, IsBrchShift = a == null && b != null };
                    if (a != null) { s.ShiftID = a.ShiftID; s.ShiftType = a.ShiftType; }
                    else if (b != null) { s.ShiftID = b.ShiftID; s.ShiftType = b.ShiftType; }
                    string name;
                    // Unknown ids, including 0 when nothing is arranged, leave ShiftName null.
                    names.TryGetValue(s.ShiftID, out name);
                    s.ShiftName = name;
                    list.Add(s);
                }
            return list;
        }

        #endregion

        #region 调整

        /// <summary>
        /// 与已有调整（同一人员）重叠的不加入，列在 OverlapList；返回加入的条数
        /// </summary>
        public long Adjust_Add(List<PeriodBase> adjustObjList, out AddedAdjustReturningInfo addedAdjustReturningInfo)
        {
            AddedAdjustReturningInfo info = new AddedAdjustReturningInfo { AddedList = new List<PeriodBase>(), OverlapList = new List<PeriodBase>() };
            // SPANMIDNIGHT 为 DISABLE 时跨零点的调整按天拆成多条；未设置或 ENABLE 时整条保存
            bool byDay = Scalar<string>("SELECT PARAMVALUE FROM SYSTEMPARAM WHERE PARAMNAME = @SpanParam", new { SpanParam }) == ((int)SPANMIDNIGHT.DISABLE).ToString();
            InTx(tx =>
            {
                // Each item is checked inside the same transaction, so an item that overlaps one
                // inserted earlier in this call also goes to OverlapList.
                foreach (PeriodBase p in byDay ? adjustObjList.SelectMany(ByDay) : adjustObjList)
                {
                    if (Db.ExecuteScalar<long>(OverlapSql, p, tx) > 0)
                    {
                        info.OverlapList.Add(p);
                        continue;
                    }
                    // ALL is a query filter, not a source, so it is stored as CLIENT.
                    if (p.AdjustSource == ADJUSTSOURCE.ALL) p.AdjustSource = ADJUSTSOURCE.CLIENT;
                    // The new id is written back into the object, which then goes to AddedList.
                    p.AdjustID = Db.ExecuteScalar<long>("INSERT INTO ADJUST (EMPLOYEEID, ADJUSTTYPE, VACATIONTYPEID, BEGINTIME, ENDTIME, OVERTIMESTATUS, ADJUSTSOURCE, REMARK) " +
                        "VALUES (@EmployeeID, @AdjustType, @VacationTypeID, @BeginTime, @EndTime, @OverTimeStatus, @AdjustSource, @Remark) RETURNING ADJUSTID", p, tx);
                    info.AddedList.Add(p);
                }
                // The transaction's own result is not used; the added count is returned below.
                return 0;
            });
            addedAdjustReturningInfo = info;
            return info.AddedList.Count;
        }

        private static IEnumerable<PeriodBase> ByDay(PeriodBase p)
        {
            // Cuts at each midnight. 22:00 on day 1 to 06:00 on day 3 gives 22:00–00:00, the whole
            // of day 2, and 00:00–06:00. A range whose BeginTime is not before EndTime gives
            // nothing.
            for (DateTime b = p.BeginTime; b < p.EndTime; b = b.Date.AddDays(1))
                yield return p.Span(b, b.Date.AddDays(1) < p.EndTime ? b.Date.AddDays(1) : p.EndTime);
        }

        public long Adjust_Remove(PeriodBase adjustObj)
        {
            return Execute("DELETE FROM ADJUST WHERE ADJUSTID = @AdjustID", adjustObj);
        }

        public long Adjust_GetByID(long employeeID, DateTime beginDate, DateTime endDate, out List<PeriodBase> listAdjust, ADJUSTSOURCE isCheck)
        {
            listAdjust = Adjusts(new[] { employeeID }, beginDate, endDate, isCheck);
            return listAdjust.Count;
        }

        public long Adjust_GetByBrchIDList(long brchID, string empCode, DateTime beginDate, DateTime endDate, out List<PeriodBase> listAdjust, out List<ArrangeShift> ListArrShift, int? onlineUserAdminID)
        {
            List<EmployeeInfo> emps = EmpsOfBrch(brchID, empCode, onlineUserAdminID);
            listAdjust = Adjusts(emps.Select(e => e.EmployeeID), beginDate, endDate, ADJUSTSOURCE.ALL);
            ListArrShift = View(emps, beginDate, endDate, false);
            return listAdjust.Count;
        }

        public long Adjust_GetByEmpIDList(List<long> empList, DateTime beginDate, DateTime endDate, out List<PeriodBase> listAdjust, out List<ArrangeShift> ListArrShift)
        {
            listAdjust = Adjusts(empList, beginDate, endDate, ADJUSTSOURCE.ALL);
            Arr_GetByEmpIDlist(empList, beginDate, endDate, false, out ListArrShift);
            return listAdjust.Count;
        }

        public long Adjust_GetWebData(List<EmployeeInfo> empInfoList, DateTime beginDate, DateTime endDate, out List<PeriodBase> prdBaseList)
        {
            prdBaseList = Adjusts(empInfoList.Select(e => e.EmployeeID), beginDate, endDate, ADJUSTSOURCE.WEB);
            return prdBaseList.Count;
        }

        /// <summary>
        /// 人员在 beginDate..endDate（含两端日期）内的调整，source 为 ALL 时不限来源
        /// </summary>
        private List<PeriodBase> Adjusts(IEnumerable<long> ids, DateTime beginDate, DateTime endDate, ADJUSTSOURCE source)
        {
            // end is the day after endDate, so endDate counts in full. With source ALL, no
            // ADJUSTSOURCE filter is added.
            return Query<PeriodBase>("SELECT * FROM ADJUST WHERE EMPLOYEEID IN @ids AND BEGINTIME < @end AND ENDTIME > @begin" + (source == ADJUSTSOURCE.ALL ? "" : " AND ADJUSTSOURCE = @source") + " ORDER BY EMPLOYEEID, BEGINTIME",
                new { ids = In(ids), begin = beginDate.Date, end = endDate.Date.AddDays(1), source });
        }

        /// <summary>
        /// 人员在 beginDT..endDT 内有调整时返回 1，否则 0
        /// </summary>
        public long Adjust_IsAttExists(long employeeID, DateTime beginDT, DateTime endDT)
        {
            // Same strict overlap test that Adjust_Add uses.
            return Scalar<long>(OverlapSql, new { EmployeeID = employeeID, BeginTime = beginDT, EndTime = endDT }) > 0 ? 1 : 0;
        }

        public long Adjust_ModifyOverTimePrdStatus(List<PeriodBase> prdList, OVERTIMESTATUS prdStatus)
        {
            return Execute("UPDATE ADJUST SET OVERTIMESTATUS = @prdStatus WHERE ADJUSTID IN @ids", new { prdStatus, ids = In(prdList.Select(p => p.AdjustID)) });
        }

        public long Adjust_GetEmployeeIDByVacationType(short VacationTypeID, out List<long> employeeIDList)
        {
            // Only VACATION rows are searched.
            employeeIDList = Query<long>("SELECT DISTINCT EMPLOYEEID FROM ADJUST WHERE ADJUSTTYPE = @type AND VACATIONTYPEID = @VacationTypeID", new { type = PeriodBase.VACATION, VacationTypeID });
            return employeeIDList.Count;
        }

        public long Adjust_SetAdjustSpanMidnightState(SPANMIDNIGHT spanMidnight)
        {
            // Upserts the row by PARAMNAME, storing the enum as integer text.
            return Execute("UPDATE OR INSERT INTO SYSTEMPARAM (PARAMNAME, PARAMVALUE) VALUES (@SpanParam, @value) MATCHING (PARAMNAME)", new { SpanParam, value = ((int)spanMidnight).ToString() });
        }

        /// <summary>
        /// WEB 假种加入假种表，已有的不再加；返回加入的条数
        /// </summary>
        public long InitWebAttType()
        {
            // The existing ids are read once. Each missing web id is then inserted with ISWEB
            // true.
            List<short> have = Query<short>("SELECT VACATIONTYPEID FROM VACATIONTYPE");
            long n = 0;
            for (short i = 0; i < WebVacations.Length; i++)
                if (!have.Contains((short)(WebVacationID + i)))
                    n += Execute("INSERT INTO VACATIONTYPE (VACATIONTYPEID, VACATIONNAME, ISWEB) VALUES (@id, @name, TRUE)", new { id = (short)(WebVacationID + i), name = WebVacations[i] });
            return n;
        }

        #endregion
    }
}
