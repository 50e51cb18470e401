/*
 * Persists shifts and their periods. SHIFT holds one row per shift of any type, PERIOD holds
 * periods, and SHIFTPERIOD links a normal shift's day index to its periods, while ARRANGE and
 * ARRANGEBRCH record which employees and branches a shift is arranged to. Reads go through
 * ShiftList, which picks the subclass per row by SHIFTTYPE and, for normal shifts, loads the
 * day-to-period map with a second query. Writes that touch several tables run inside InTx, with
 * the same transaction passed to each statement. SHIFTPERIOD links are removed before the rows
 * they point to.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Dapper;
using Brilator.KMS.Domain;
using Brilator.KMS.Types;

namespace Brilator.KMS.DAO.DBAccess
{
    public class ShiftDao : DaoBase, IShiftDao
    {
        /// <summary>
        /// Shared by Prd_Add and Prd_Add_ToShift, and returns the generated PRDID.
        /// </summary>
        private const string PrdInsert = "insert into PERIOD (PRDNAME, ONTIME, OFFTIME, ONBEGIN, ONEND, OFFBEGIN, OFFEND) values (@PrdName, @OnTime, @OffTime, @OnBegin, @OnEnd, @OffBegin, @OffEnd) returning PRDID";
        /// <summary>
        /// The leading space lets it follow a table name directly. Every caller must supply both
        /// shiftID and shiftType, and it is applied alike to SHIFT, ARRANGE and ARRANGEBRCH.
        /// </summary>
        private const string ArrWhere = " where SHIFTID = @shiftID and SHIFTTYPE = @shiftType";

        public ShiftDao(IExecuteSql conn) : base(conn)
        {
        }

        #region 私有
        private static object ShiftRow(ShiftInfoBase s)
        {
            ShiftInfo normal = s as ShiftInfo;
            ShiftInfoSum sum = s as ShiftInfoSum;
            // Flattens any subclass into SHIFT's columns. Shifts that are not ShiftInfo store
            // CycleDays 1, and shifts that are not ShiftInfoSum store SumMinutes 0, so a
            // ShiftInfoSignin is written with 1 and 0.
            return new { s.ShiftID, s.ShiftName, s.ShiftType, CycleDays = normal == null ? 1 : normal.CycleDays, SumMinutes = sum == null ? 0 : sum.SumMinutes };
        }

        /// <summary>
        /// 重写普通班次的 SHIFTPERIOD 行
        /// </summary>
        private void SavePrds(long shiftID, ShiftInfoBase s, IDbTransaction tx)
        {
            // Existing links are removed first, so saving a shift of another type, or one with a
            // null DayPrdList, leaves it with no periods.
            Db.Execute("delete from SHIFTPERIOD where SHIFTID = @shiftID", new { shiftID }, tx);
            ShiftInfo normal = s as ShiftInfo;
            if (normal == null || normal.DayPrdList == null) return;
            // Flattens the day map into one parameter object per period: {0:[A,B], 1:[C]} yields
            // (id,0,A), (id,0,B) and (id,1,C). Each PeriodNormal must already carry a stored
            // PrdID.
            var rows = normal.DayPrdList.SelectMany(d => d.Value.Select(p => new { shiftID, day = d.Key, p.PrdID }));
            // Given a sequence, Dapper runs the insert once per element, all within the same
            // transaction.
            Db.Execute("insert into SHIFTPERIOD (SHIFTID, DAYINDEX, PRDID) values (@shiftID, @day, @PrdID)", rows, tx);
        }

        private long AddShift(ShiftInfoBase s, IDbTransaction tx)
        {
            // The new SHIFTID keys the period links saved next. It is returned but not written
            // back to s.
            long id = Db.ExecuteScalar<long>("insert into SHIFT (SHIFTNAME, SHIFTTYPE, CYCLEDAYS, SUMMINUTES) values (@ShiftName, @ShiftType, @CycleDays, @SumMinutes) returning SHIFTID", ShiftRow(s), tx);
            SavePrds(id, s, tx);
            return id;
        }

        /// <summary>
        /// 按条件读 SHIFT 行，按类型得各子类（普通班次带时段）
        /// </summary>
        private List<ShiftInfoBase> ShiftList(string where, object param)
        {
            List<ShiftInfoBase> list = new List<ShiftInfoBase>();
            // The where text is spliced in as raw SQL after the table name, so an empty string
            // reads every shift.
            using (IDataReader dr = Db.ExecuteReader("select * from SHIFT " + where + " order by SHIFTID", param))
            {
                // A using variable is read-only and cannot be passed by ref, so FromDr receives
                // this copy.
                IDataReader r = dr;
                while (r.Read()) list.Add(FromDr(ref r));
            }
            return list;
        }

        private ShiftInfoBase FromDr(ref IDataReader dr)
        {
            // SIGNIN and SUM get their own subclasses. Every other type value is read as a normal
            // ShiftInfo with periods.
            SHIFT_TYPE type = (SHIFT_TYPE)Convert.ToInt32(dr["SHIFTTYPE"]);
            if (type == SHIFT_TYPE.SIGNIN)
            {
                ShiftInfoSignin s = null;
                Shift_Get_Signin_Dr(ref dr, ref s);
                return s;
            }
            if (type == SHIFT_TYPE.SUM)
            {
                ShiftInfoSum s = null;
                Shift_Get_Sum_Dr(ref dr, ref s);
                return s;
            }
            ShiftInfo n = null;
            Shift_Get_Normal_Dr(ref dr, type, ref n);
            return n;
        }

        private long First<T>(List<ShiftInfoBase> list, out T obj) where T : ShiftInfoBase
        {
            // If the first row was built as a subclass other than T, the as cast gives null and 0
            // is returned, the same as when there is no row.
            obj = list.FirstOrDefault() as T;
            return obj == null ? 0 : 1;
        }
        #endregion

        #region 时段
        public long Prd_Add(PeriodNormal prdObj)
        {
            return Scalar<long>(PrdInsert, prdObj);
        }

        /// <summary>
        /// 添加时段及同名的一天一时段普通班次；-1 已有同名班次
        /// </summary>
        public long Prd_Add_ToShift(PeriodNormal prdObj)
        {
            // The name check runs before the transaction. A positive count returns -1 and nothing
            // is inserted.
            if (Scalar<int>("select count(*) from SHIFT where SHIFTNAME = @PrdName", prdObj) > 0) return -1;
            return InTx(tx =>
            {
                // PrdID is set on prdObj first because the new shift's day-0 list holds this same
                // object, and SavePrds reads its PrdID.
                prdObj.PrdID = Db.ExecuteScalar<long>(PrdInsert, prdObj, tx);
                AddShift(new ShiftInfo { ShiftName = prdObj.PrdName, CycleDays = 1, DayPrdList = new Dictionary<int, List<PeriodNormal>> { { 0, new List<PeriodNormal> { prdObj } } } }, tx);
                return prdObj.PrdID;
            });
        }

        /// <summary>
        /// 修改时段并改名含它的同名普通班次；-1 别的班次已有此名
        /// </summary>
        public long Prd_Modify_ToShift(PeriodNormal prdObj)
        {
            // Finds a shift that has the period's currently stored name and also links to the
            // period. This must run before Prd_Modify renames the period, or the name join would
            // no longer match.
            long shiftID = Scalar<long>("select first 1 s.SHIFTID from SHIFT s join PERIOD p on p.PRDNAME = s.SHIFTNAME join SHIFTPERIOD sp on sp.SHIFTID = s.SHIFTID and sp.PRDID = p.PRDID where p.PRDID = @PrdID", prdObj);
            // The shift itself is excluded, so keeping the same name passes the check.
            if (Scalar<int>("select count(*) from SHIFT where SHIFTNAME = @PrdName and SHIFTID <> @shiftID", new { prdObj.PrdName, shiftID }) > 0) return -1;
            Execute("update SHIFT set SHIFTNAME = @PrdName where SHIFTID = @shiftID", new { prdObj.PrdName, shiftID });
            return Prd_Modify(prdObj);
        }

        public long Prd_RemoveByID(long prdID)
        {
            return InTx(tx =>
            {
                // Links go first so that no SHIFTPERIOD row keeps pointing at the removed period,
                // and shifts that used it lose it. The result counts PERIOD rows deleted.
                Db.Execute("delete from SHIFTPERIOD where PRDID = @prdID", new { prdID }, tx);
                return Db.Execute("delete from PERIOD where PRDID = @prdID", new { prdID }, tx);
            });
        }

        public long Prd_Modify(PeriodNormal prdObj)
        {
            return Execute("update PERIOD set PRDNAME = @PrdName, ONTIME = @OnTime, OFFTIME = @OffTime, ONBEGIN = @OnBegin, ONEND = @OnEnd, OFFBEGIN = @OffBegin, OFFEND = @OffEnd where PRDID = @PrdID", prdObj);
        }

        public long Prd_GetByID(long prdID, out PeriodNormal prdObj)
        {
            prdObj = QueryFirst<PeriodNormal>("select * from PERIOD where PRDID = @prdID", new { prdID });
            return prdObj == null ? 0 : 1;
        }

        public long Prd_GetByName(string prdName, out PeriodNormal prdObj)
        {
            prdObj = QueryFirst<PeriodNormal>("select * from PERIOD where PRDNAME = @prdName", new { prdName });
            return prdObj == null ? 0 : 1;
        }

        public long Prd_GetAll(out List<PeriodNormal> listPrd)
        {
            listPrd = Query<PeriodNormal>("select * from PERIOD order by PRDID");
            return listPrd.Count;
        }

        /// <summary>
        /// 用到该时段的班次
        /// </summary>
        public long Prd_GetUsedShiftByID(long prdID, out List<ShiftInfoBase> listShift)
        {
            listShift = ShiftList("where SHIFTID in (select SHIFTID from SHIFTPERIOD where PRDID = @prdID)", new { prdID });
            return listShift.Count;
        }
        #endregion

        #region 班次
        public long Shift_Add(ShiftInfoBase shiftObj)
        {
            return InTx(tx => AddShift(shiftObj, tx));
        }

        public long Shift_RemoveByID(SHIFT_TYPE shiftType, long shiftID)
        {
            return InTx(tx =>
            {
                // Links are found through a subquery on SHIFT, so this must run while the SHIFT
                // row still exists. Arrangements are left to Shift_RemoveArrangeByID.
                Db.Execute("delete from SHIFTPERIOD where SHIFTID in (select SHIFTID from SHIFT" + ArrWhere + ")", new { shiftID, shiftType }, tx);
                return Db.Execute("delete from SHIFT" + ArrWhere, new { shiftID, shiftType }, tx);
            });
        }

        public long Shift_RemoveArrangeByID(SHIFT_TYPE shiftType, long shiftID)
        {
            return InTx(tx => Db.Execute("delete from ARRANGE" + ArrWhere, new { shiftID, shiftType }, tx)
                + Db.Execute("delete from ARRANGEBRCH" + ArrWhere, new { shiftID, shiftType }, tx));
        }

        public long Shift_Modify(ShiftInfoBase shiftObj)
        {
            return InTx(tx =>
            {
                long ret = Db.Execute("update SHIFT set SHIFTNAME = @ShiftName, SHIFTTYPE = @ShiftType, CYCLEDAYS = @CycleDays, SUMMINUTES = @SumMinutes where SHIFTID = @ShiftID", ShiftRow(shiftObj), tx);
                // Period links are rewritten from shiftObj even when only the header changed. The
                // result counts SHIFT rows updated.
                SavePrds(shiftObj.ShiftID, shiftObj, tx);
                return ret;
            });
        }

        public long Shift_Get_Normal(long shiftID, SHIFT_TYPE shifttype, out ShiftInfo shiftInfo)
        {
            return First(ShiftList(ArrWhere, new { shiftID, shiftType = shifttype }), out shiftInfo);
        }

        public long Shift_Get_Signin(long shiftID, out ShiftInfoSignin shiftInfo)
        {
            return First(ShiftList(ArrWhere, new { shiftID, shiftType = SHIFT_TYPE.SIGNIN }), out shiftInfo);
        }

        public long Shift_Get_Sum(long shiftID, out ShiftInfoSum shiftInfo)
        {
            return First(ShiftList(ArrWhere, new { shiftID, shiftType = SHIFT_TYPE.SUM }), out shiftInfo);
        }

        /// <summary>
        /// 由 SHIFT 行取普通班次，再读其各天的时段
        /// </summary>
        public long Shift_Get_Normal_Dr(ref IDataReader drShift, SHIFT_TYPE shifttype, ref ShiftInfo shiftInfo)
        {
            // Dapper's row parser maps the reader's current row, so the caller must already have
            // advanced it with Read.
            shiftInfo = drShift.GetRowParser<ShiftInfo>()(drShift);
            // The multi-map splits each row at PRDID: DAYINDEX becomes the int and the rest a
            // PeriodNormal. Rows are then grouped into a day-to-periods map ordered by ONTIME,
            // days without periods are absent, and @ShiftID comes from shiftInfo.
            shiftInfo.DayPrdList = Db.Query<int, PeriodNormal, KeyValuePair<int, PeriodNormal>>(
                "select sp.DAYINDEX, p.* from SHIFTPERIOD sp join PERIOD p on p.PRDID = sp.PRDID where sp.SHIFTID = @ShiftID order by sp.DAYINDEX, p.ONTIME",
                (d, p) => new KeyValuePair<int, PeriodNormal>(d, p), shiftInfo, splitOn: "PRDID")
                .GroupBy(kv => kv.Key).ToDictionary(g => g.Key, g => g.Select(kv => kv.Value).ToList());
            return 1;
        }

        public long Shift_Get_Signin_Dr(ref IDataReader drShift, ref ShiftInfoSignin shiftInfo)
        {
            shiftInfo = drShift.GetRowParser<ShiftInfoSignin>()(drShift);
            return 1;
        }

        public long Shift_Get_Sum_Dr(ref IDataReader drShift, ref ShiftInfoSum shiftInfo)
        {
            shiftInfo = drShift.GetRowParser<ShiftInfoSum>()(drShift);
            return 1;
        }

        public long Shift_GetByID(SHIFT_TYPE shiftType, long shiftID, out ShiftInfoBase shiftObj)
        {
            return First(ShiftList(ArrWhere, new { shiftID, shiftType }), out shiftObj);
        }

        public long Shift_GetByName(string shiftName, out ShiftInfoBase shiftObj)
        {
            return First(ShiftList("where SHIFTNAME = @shiftName", new { shiftName }), out shiftObj);
        }

        public long Shift_GetAll(out List<ShiftInfoBase> listShift)
        {
            listShift = ShiftList("", null);
            return listShift.Count;
        }

        public long Shift_GetAllNormal(out List<ShiftInfoBase> listShift)
        {
            listShift = ShiftList("where SHIFTTYPE = @t", new { t = SHIFT_TYPE.NORMAL });
            return listShift.Count;
        }
        #endregion

        #region 班次使用情况（排班）
        /// <summary>
        /// 排了该班次的部门
        /// </summary>
        public long Shift_GetUsedBrchByID(SHIFT_TYPE shiftType, long shiftID, out List<BranchInfo> listBrch)
        {
            listBrch = Query<BranchInfo>("select * from BRANCH where BRCHID in (select BRCHID from ARRANGEBRCH" + ArrWhere + ") order by BRCHID", new { shiftID, shiftType });
            return listBrch.Count;
        }

        /// <summary>
        /// 排了该班次的人员
        /// </summary>
        public long Shift_GetUsedEmployeeByID(SHIFT_TYPE shiftType, long shiftID, out List<EmployeeInfo> listEmployee)
        {
            // The left join keeps employees that have no matching branch, with BRCHNAME left null.
            listEmployee = Query<EmployeeInfo>("select e.EMPLOYEEID, e.EMPLOYEECODE, e.EMPLOYEENAME, e.BRCHID, e.CARDNO, b.BRCHNAME from EMPLOYEE e left join BRANCH b on b.BRCHID = e.BRCHID where e.EMPLOYEEID in (select EMPLOYEEID from ARRANGE" + ArrWhere + ") order by e.EMPLOYEEID", new { shiftID, shiftType });
            return listEmployee.Count;
        }

        /// <summary>
        /// 部门中排了该班次（本人或其部门）的人员
        /// </summary>
        public long Shift_GetEmployeeByBrchAndShift(long brchID, long shiftID, SHIFT_TYPE shiftType, out List<long> employeeIDList)
        {
            // Picks employees of brchID who are arranged to the shift personally or through their
            // branch. Because BRCHID here is brchID itself, every employee of that branch is
            // returned when the branch is arranged, and otherwise only the personally arranged
            // ones.
            employeeIDList = Query<long>("select EMPLOYEEID from EMPLOYEE where BRCHID = @brchID and (EMPLOYEEID in (select EMPLOYEEID from ARRANGE" + ArrWhere + ") or BRCHID in (select BRCHID from ARRANGEBRCH" + ArrWhere + ")) order by EMPLOYEEID", new { brchID, shiftID, shiftType });
            return employeeIDList.Count;
        }

        /// <summary>
        /// 班次是否排给了部门或人员
        /// </summary>
        public long Shift_IsUse(SHIFT_TYPE shiftType, long shiftid, out bool isUse)
        {
            var p = new { shiftID = shiftid, shiftType };
            // Counts from both arrangement tables are added, so a single row in either sets isUse
            // to true. The return value is always 0.
            isUse = Scalar<int>("select count(*) from ARRANGE" + ArrWhere, p) + Scalar<int>("select count(*) from ARRANGEBRCH" + ArrWhere, p) > 0;
            return 0;
        }
        #endregion
    }
}
