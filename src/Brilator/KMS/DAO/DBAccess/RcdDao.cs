using System;
using System.Collections.Generic;
using System.Linq;
using Brilator.KMS.Domain;
using Brilator.KMS.Types;

namespace Brilator.KMS.DAO.DBAccess
{
    /// <summary>
    /// Stores and queries punch records in RCD. Every insert goes through the private Add, which
    /// first looks for a punch with the same employee and time and returns that punch's ID instead
    /// of inserting a duplicate. Manual punches get their own RCDID as OPID, and CancelCardOP
    /// deletes by that OPID. The MLS variants add the punch first and then pass the employees to
    /// EmployeeDao. The queries join EMPLOYEE so that employees without punches can also be listed.
    /// </summary>
    public class RcdDao : DaoBase, IRcdDao
    {
        /// <summary>
        /// COALESCE makes EMPLOYEEID come from EMPLOYEE when the LEFT JOIN finds no punch, so those
        /// rows still carry the employee.
        /// </summary>
        private const string RcdSelect = "SELECT r.RCDID, COALESCE(r.EMPLOYEEID, e.EMPLOYEEID) EMPLOYEEID, e.EMPLOYEECODE, r.DEVID, r.RCDTIME, r.ISMANUAL, r.ADMINID, r.OPID, r.IMGSTATUS, r.ISVALIDATE";

        /// <summary>
        /// 部门及其全部下级部门
        /// </summary>
        private const string SubBrch = "WITH RECURSIVE B AS (SELECT BRCHID FROM BRANCH WHERE BRCHID = @BrchID UNION ALL SELECT c.BRCHID FROM BRANCH c JOIN B ON c.BRCHPID = B.BRCHID) ";

        public RcdDao(IExecuteSql conn) : base(conn)
        {
        }

        #region 新增

        /// <summary>
        /// 新增一条打卡；手工补卡记下管理员，操作号 OPID 取新打卡的 RCDID
        /// </summary>
        public long Rcd_Add(RcdInfo rcdObj, bool isManual, AdminInfo admInfo, out bool isNewRcd)
        {
            rcdObj.IsManual = isManual;
            // admInfo is read only for manual punches; for a non-manual punch AdminID keeps
            // whatever value the caller set.
            if (isManual) rcdObj.AdminID = admInfo.AdminID;
            return Add(rcdObj, out isNewRcd);
        }

        /// <summary>
        /// 设备的一批打卡；列表返回实际存下的打卡（带 ID，重复的略去）
        /// </summary>
        public long Rcd_AddList(ref List<RcdInfo> rcdList)
        {
            bool isNew;
            List<RcdInfo> stored = new List<RcdInfo>();
            foreach (RcdInfo rcd in rcdList)
            {
                // isNew is false when a punch with the same employee and time already exists; that
                // punch is left out of the returned list, but its RcdID is still set.
                Add(rcd, out isNew);
                if (isNew) stored.Add(rcd);
            }
            // The caller's list is replaced, so afterwards it holds only the newly inserted
            // punches; for example, 5 sent with 2 duplicates leaves 3 and returns 3.
            rcdList = stored;
            return stored.Count;
        }

        /// <summary>
        /// 同一人员同一时间已有打卡时不再存，返回已有打卡的 ID
        /// </summary>
        private long Add(RcdInfo rcd, out bool isNew)
        {
            // Duplicates are detected only by an exact match on EMPLOYEEID and RCDTIME; DEVID
            // plays no part.
            long? id = QueryFirst<long?>("SELECT RCDID FROM RCD WHERE EMPLOYEEID = @EmployeeID AND RCDTIME = @RcdTime", rcd);
            isNew = id == null;
            if (isNew)
            {
                // RETURNING hands back the generated RCDID, so no second query is needed to learn
                // the new key.
                id = Scalar<long>("INSERT INTO RCD (EMPLOYEEID, DEVID, RCDTIME, ISMANUAL, ADMINID, IMGSTATUS, RCDIMG, ISVALIDATE) VALUES (@EmployeeID, @DevID, @RcdTime, @IsManual, @AdminID, @ImgStatus, @RcdImg, @IsValidate) RETURNING RCDID", rcd);
                if (rcd.IsManual)
                {
                    // A manual punch becomes its own operation: its OPID equals its RCDID, and
                    // CancelCardOP uses that value to find it.
                    Execute("UPDATE RCD SET OPID = RCDID WHERE RCDID = @id", new { id });
                    rcd.OPID = id.Value;
                }
            }
            // For a duplicate this is the ID of the punch already stored, so callers always get
            // back a usable RcdID.
            rcd.RcdID = id.Value;
            return id.Value;
        }

        #endregion

        #region MLS

        public long Rcd_Add_EmpToShift(RcdInfo rcdObj, bool isManual, AdminInfo admInfo, out bool isNewRcd)
        {
            long ret = Rcd_Add(rcdObj, isManual, admInfo, out isNewRcd);
            new EmployeeDao(conn).AddEmployeeToShift(rcdObj.EmployeeID);
            return ret;
        }

        public long Rcd_AddList_EmpToShift(ref List<RcdInfo> listRcd)
        {
            // The IDs are collected before Rcd_AddList replaces listRcd with only the new punches,
            // so employees whose punches were all duplicates are still passed to
            // AddEmployeeToShift.
            List<long> employeeIDs = listRcd.Select(r => r.EmployeeID).Distinct().ToList();
            long ret = Rcd_AddList(ref listRcd);
            EmployeeDao employeeDao = new EmployeeDao(conn);
            foreach (long employeeID in employeeIDs) employeeDao.AddEmployeeToShift(employeeID);
            return ret;
        }

        #endregion

        #region 删除、修改

        public long Rcd_RemoveByID(long rcdID)
        {
            return Execute("DELETE FROM RCD WHERE RCDID = @rcdID", new { rcdID });
        }

        public long Rcd_RemoveByDate(DateTime beginDate, DateTime endDate, AdminInfo admInfo)
        {
            return Execute("DELETE FROM RCD WHERE RCDTIME BETWEEN @beginDate AND @endDate", new { beginDate, endDate });
        }

        public long Rcd_RemoveAll()
        {
            return Execute("DELETE FROM RCD");
        }

        public long Rcd_ModifyImgStatus(List<long> rcdIDList, IMG_STATUS imgStatus)
        {
            return Execute("UPDATE RCD SET IMGSTATUS = @imgStatus WHERE RCDID IN @rcdIDList", new { imgStatus, rcdIDList = In(rcdIDList) });
        }

        /// <summary>
        /// 撤销一次手工补卡操作；返回删除的打卡数
        /// </summary>
        public int CancelCardOP(long OPID, AdminInfo admInfo)
        {
            // ISMANUAL = TRUE limits the delete to manual punches, so device punches are never
            // removed this way.
            return (int)Execute("DELETE FROM RCD WHERE OPID = @OPID AND ISMANUAL = TRUE", new { OPID });
        }

        #endregion

        #region 查询

        public long Rcd_GetByID(long RcdID, bool withImg, out RcdInfo rcdObj)
        {
            rcdObj = QueryFirst<RcdInfo>(RcdSelect + (withImg ? ", r.RCDIMG" : "") + " FROM RCD r LEFT JOIN EMPLOYEE e ON e.EMPLOYEEID = r.EMPLOYEEID WHERE r.RCDID = @RcdID", new { RcdID });
            // Returns 1 when the punch is found and 0 when it is not, in which case rcdObj is
            // null.
            return rcdObj == null ? 0 : 1;
        }

        /// <summary>
        /// 按条件查打卡；isAllEMp 时没有打卡的人员也列出（RcdID 为 0）；onlineUserAdminID 只查该管理员所管部门的人员
        /// </summary>
        public long Rcd_GetByCondition(RcdQueryCondition rcdCondition, out List<RcdInfo> listRcd, bool isAllEMp,int? onlineUserAdminID)
        {
            RcdQueryCondition c = rcdCondition;
            // A BrchID of 0 means no branch filter, so the recursive CTE SubBrch is added only
            // when a branch is given and its sub-branches are wanted.
            bool withSub = c.BrchID != 0 && c.WithSubBrch;
            // The time and device filters are in the ON clause rather than in WHERE, so employees
            // with no matching punch survive the LEFT JOIN with null punch columns.
            string sql = (withSub ? SubBrch : "") + RcdSelect + " FROM EMPLOYEE e LEFT JOIN RCD r ON r.EMPLOYEEID = e.EMPLOYEEID AND r.RCDTIME BETWEEN @BeginTime AND @EndTime"
                + (c.DevID.HasValue ? " AND r.DEVID = @DevID" : "") + " WHERE 1 = 1";
            // With sub-branches included, B holds the given branch and every branch reached
            // through BRCHPID.
            if (c.BrchID != 0) sql += withSub ? " AND e.BRCHID IN (SELECT BRCHID FROM B)" : " AND e.BRCHID = @BrchID";
            if (!string.IsNullOrEmpty(c.EmployeeCodeOrName)) sql += " AND (e.EMPLOYEECODE CONTAINING @EmployeeCodeOrName OR e.EMPLOYEENAME CONTAINING @EmployeeCodeOrName)";
            if (onlineUserAdminID.HasValue) sql += " AND e.BRCHID IN (SELECT BRCHID FROM ADMINBRANCH WHERE ADMINID = @onlineUserAdminID)";
            // Requiring a punch turns the LEFT JOIN into an inner join, so only actual punches are
            // returned.
            if (!isAllEMp) sql += " AND r.RCDID IS NOT NULL";
            // Every possible parameter is always passed, including ones the SQL does not use in
            // this call.
            listRcd = Query<RcdInfo>(sql + " ORDER BY e.EMPLOYEECODE, r.RCDTIME", new { c.BeginTime, c.EndTime, c.DevID, c.BrchID, c.EmployeeCodeOrName, onlineUserAdminID });
            return listRcd.Count;
        }

        /// <summary>
        /// 每个人员 BeginDate 到 EndDate 整天的打卡，按时间排序；返回打卡总数
        /// </summary>
        public long Rcd_GetByEmpIdAndTime(CalculateCondition calculatedCondition, RCD_ISVALIDATE isValidate, out Dictionary<long, List<RcdRet>> dicListRcd)
        {
            string sql = "SELECT RCDID, EMPLOYEEID, RCDTIME, ISVALIDATE FROM RCD WHERE EMPLOYEEID = @id AND RCDTIME >= @begin AND RCDTIME < @end"
                + (isValidate == RCD_ISVALIDATE.ALL ? "" : " AND ISVALIDATE = @isValidate") + " ORDER BY RCDTIME";
            // end is midnight after EndDate and is exclusive, so the whole last day is covered
            // even if EndDate carries a time such as 17:30.
            DateTime begin = calculatedCondition.BeginDate.Date, end = calculatedCondition.EndDate.Date.AddDays(1);
            long count = 0;
            dicListRcd = new Dictionary<long, List<RcdRet>>();
            foreach (long id in calculatedCondition.EmployeeIDList)
            {
                // Every employee in EmployeeIDList gets an entry, which is an empty list when that
                // employee has no punches in the range.
                dicListRcd[id] = Query<RcdRet>(sql, new { id, begin, end, isValidate });
                count += dicListRcd[id].Count;
            }
            return count;
        }

        #endregion
    }
}
