/*
 * Remoting endpoint for BranchInfo, EmployeeInfo, shift, RcdInfo, rule and report data, exposed as
 * one MarshalByRefObject that implements every DAO interface listed on the class. Almost every
 * member works the same way. It asks DaoManager for a DAO of the matching kind, gets back the
 * IExecuteSql connection that DAO runs on, makes one DAO call with the caller's arguments,
 * releases that connection and returns the DAO's result and out or ref values as they are. No
 * connection or DAO outlives a single call. The constructor prepares the DAO driver through
 * MainForm, backup and restore work directly on the Firebird file named by MainForm.dbFile, and
 * calculation runs go through the static ProcData keyed by a caller-supplied macString. The file
 * members list local folders and move update files in chunks inside the UpdateSoftWare folder
 * beside the executable.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Brilator.KMS.DAO;
using Brilator.KMS.Domain;
using Brilator.KMS.Types.Arrange;
using Brilator.KMS.Types.Rules;
using System.Data;
using System.Windows.Forms;
using Brilator.KMS.Remoting;
using FirebirdSql.Data.Services;
using FirebirdSql.Data.FirebirdClient;
using Brilator.KMS.Business.ProcData;
using System.IO;
using Brilator.KMS.Common.ReportDefine;
using Brilator.KMS.Common.Item;
using Brilator.RCS.DBCommon;
using Brilator.KMS.Common.Report;
using Brilator.KMS.Types;
using Brilator.KMS.DAO.DBAccess;
using Brilator.KMS;
using Brilator.KMS.MRS;



namespace Att_RemoteServer
{
    public class Att_ServerImpl : MarshalByRefObject, IAttServer, IArrangeDao, IAttDao, ICalculatedDao, ICommonDao, IDevDao, IEmployeeDao, IRcdDao, IShiftDao, ISysLogDao, IRuleDao, IversionDao, IReportDao, IRemoteInterface.IRemoteFile, IReportDefineDao
    {
        /// <summary>
        /// Root folder for every update-file operation: UpdateSoftWare, next to the server
        /// executable. Chunk upload, chunk download and GetFileSize resolve names under it through
        /// GetUpdateFileFullPath. GetFilesList, GetUpdateDescription and UpdateFileIsExist read it
        /// directly, so relocating the folder only means changing this one field.
        /// </summary>
        private string updateFilePath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "UpdateSoftWare");
        /// <summary>
        /// Every instance creates a MainForm and disposes it at once, then runs
        /// MainForm.Initialize_DaoDriver_DB, so every DAO member below runs after both steps. An
        /// exception from either step aborts construction and the remoting host gets no object.
        /// </summary>
        public Att_ServerImpl()
        {
            new MainForm().Dispose();

            MainForm.Initialize_DaoDriver_DB();
        }

        #region IArrangeDao 成员

        /// <summary>
        /// Adds arrObj through the arrange DAO. All the forwarding members share this shape:
        /// DaoManager hands out the DAO with the IExecuteSql connection it uses, one DAO call runs,
        /// Release_DbConnection returns the connection, and the DAO's long code goes back
        /// untouched. This class adds no checks or translation of its own.
        /// </summary>
        public long Arr_Brch_Add(ArrangeBrch arrObj)
        {
            long ret;
            IArrangeDao _dao;
            IExecuteSql conn = DaoManager.GetArrangeDao(out _dao);
            ret = _dao.Arr_Brch_Add(arrObj);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Removes the row described by arrObj. How the stored row is matched and what the returned
        /// code means are decided by the DAO; the connection is held only for this call.
        /// </summary>
        public long Arr_Brch_Remove(ArrangeBrch arrObj)
        {
            long ret;
            IArrangeDao _dao;
            IExecuteSql conn = DaoManager.GetArrangeDao(out _dao);
            ret = _dao.Arr_Brch_Remove(arrObj);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        /// <summary>
        /// Clears every Arr_Brch row in one DAO call that takes no filter. A caller that means to
        /// drop a single row uses Arr_Brch_Remove or Arr_Brch_RemoveByID instead.
        /// </summary>
        public long Arr_Brch_RemoveAll()
        {
            long ret;
            IArrangeDao _dao;
            IExecuteSql conn = DaoManager.GetArrangeDao(out _dao);
            ret = _dao.Arr_Brch_RemoveAll();
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        /// <summary>
        /// List overload of Arr_Brch_GetByID. The DAO fills listArr, and remoting carries both the
        /// list and the code back to the client. The two overloads differ only in the type of the
        /// out parameter.
        /// </summary>
        public long Arr_Brch_GetByID(long brchID, out List<ArrangeBrch> listArr)
        {
            long ret;
            IArrangeDao _dao;
            IExecuteSql conn = DaoManager.GetArrangeDao(out _dao);
            ret = _dao.Arr_Brch_GetByID(brchID, out listArr);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        /// <summary>
        /// Single-object overload. Overload resolution picks it when the caller's out variable is
        /// an ArrangeBrchShift, so the declared type at the call site decides which DAO query runs.
        /// </summary>
        public long Arr_Brch_GetByID(long brchID, out ArrangeBrchShift arrBrch)
        {
            long ret;
            IArrangeDao _dao;
            IExecuteSql conn = DaoManager.GetArrangeDao(out _dao);
            ret = _dao.Arr_Brch_GetByID(brchID, out arrBrch);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }


        /// <summary>
        /// 按照指定的人员编号集合查到弹性、白班、晚班、节次、注册、审核排班记录
        /// </summary>
        /// <param name="empList"></param>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <param name="ListArrShift"></param>
        /// <returns></returns>
        public long Arr_GetByEmpIDlist(List<long> empList, DateTime beginDate, DateTime endDate, bool isAllEmp, out List<ArrangeShift> ListArrShift)
        {
            // Forwards the id list, both dates and isAllEmp in the same order the DAO takes them.
            // ListArrShift holds whatever the DAO assigns, and the code is returned as is.
            long ret;
            IArrangeDao _dao;
            IExecuteSql conn = DaoManager.GetArrangeDao(out _dao);
            ret = _dao.Arr_GetByEmpIDlist(empList, beginDate, endDate,isAllEmp, out ListArrShift);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long Arr_GetByBrchIDList(long brchID, string empCode, DateTime beginDate, DateTime endDate, bool isAllEmp, out List<ArrangeShift> ListArrShift, int? onlineUserAdminID)
        {
            // Filters by brchID and empCode over the date range. The nullable onlineUserAdminID is
            // forwarded unchanged, so null and a real id reach the DAO exactly as the client sent
            // them.
            long ret;
            IArrangeDao _dao;
            IExecuteSql conn = DaoManager.GetArrangeDao(out _dao);
            ret = _dao.Arr_GetByBrchIDList(brchID, empCode, beginDate, endDate,isAllEmp, out ListArrShift,onlineUserAdminID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        /// <summary>
        /// 查班次分组信息
        /// </summary>
        /// <param name="brchID"></param>
        /// <param name="arrBrch"></param>
        /// <returns></returns>
        public long Arr_GetBrchNormalShiftByID(long brchID, out ArrangeBrchShift arrBrch)
        {
            // Fills one ArrangeBrchShift for brchID through the out parameter on its own
            // short-lived connection. Callers read arrBrch together with the returned code.
            long ret;
            IArrangeDao _dao;
            IExecuteSql conn = DaoManager.GetArrangeDao(out _dao);
            ret = _dao.Arr_GetBrchNormalShiftByID(brchID, out arrBrch);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        /// <summary>
        /// Deletes by brchID alone, while Arr_Brch_Remove takes the whole object; each is still one
        /// DAO call on one borrowed connection.
        /// </summary>
        public long Arr_Brch_RemoveByID(long brchID)
        {
            long ret;
            IArrangeDao _dao;
            IExecuteSql conn = DaoManager.GetArrangeDao(out _dao);
            ret = _dao.Arr_Brch_RemoveByID(brchID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Single-record add. The list overload below sends many ArrangeInfo objects in one call,
        /// which costs one round trip and one connection checkout instead of one per record.
        /// </summary>
        public long Arr_Add(ArrangeInfo arrObj)
        {
            long ret;
            IArrangeDao _dao;
            IExecuteSql conn = DaoManager.GetArrangeDao(out _dao);
            ret = _dao.Arr_Add(arrObj);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Batch add: the whole listArr reaches the DAO in one call. An empty list is passed
        /// through like any other, and the DAO's code reports what happened.
        /// </summary>
        public long Arr_Add(List<ArrangeInfo> listArr)
        {
            long ret;
            IArrangeDao _dao;
            IExecuteSql conn = DaoManager.GetArrangeDao(out _dao);
            ret = _dao.Arr_Add(listArr);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }


        /// <summary>
        /// 通过ID集合，删除排班记录
        /// </summary>
        public long Arr_Remove(List<long> idList)
        {
            // idList is handed over exactly as received. How an empty list or repeated ids are
            // treated is up to the DAO.
            long ret;
            IArrangeDao _dao;
            IExecuteSql conn = DaoManager.GetArrangeDao(out _dao);
            ret = _dao.Arr_Remove(idList);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }


        /// <summary>
        /// Reads one employeeID's ArrangeInfo rows between beginDate and endDate. listArr is set by
        /// the DAO and travels back with the code.
        /// </summary>
        public long Arr_GetByID(long employeeID, DateTime beginDate, DateTime endDate, out List<ArrangeInfo> listArr)
        {
            long ret;
            IArrangeDao _dao;
            IExecuteSql conn = DaoManager.GetArrangeDao(out _dao);
            ret = _dao.Arr_GetByID(employeeID, beginDate, endDate, out listArr);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Multi-employee form of Arr_GetByID. The same date range applies to every id in empList,
        /// and all of them are read in one DAO call.
        /// </summary>
        public long Arr_GetByIDList(List<long> empList, DateTime beginDate, DateTime endDate, out List<ArrangeInfo> listArr)
        {
            long ret;
            IArrangeDao _dao;
            IExecuteSql conn = DaoManager.GetArrangeDao(out _dao);
            ret = _dao.Arr_GetByIDList(empList, beginDate, endDate, out listArr);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Takes the employee ids as one string, strIDList, rather than a list. Its format is
        /// whatever the DAO expects; this method passes it on without looking at it.
        /// </summary>
        public long Arr_Employee_RemoveByID(string strIDList)
        {
            long ret;
            IArrangeDao _dao;
            IExecuteSql conn = DaoManager.GetArrangeDao(out _dao);
            ret = _dao.Arr_Employee_RemoveByID(strIDList);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// List overload of Arr_Employee_RemoveByID that also narrows by shiftID and shiftType. The
        /// compiler chooses between the two forms by the type of the first argument.
        /// </summary>
        public long Arr_Employee_RemoveByID(List<long> empIDList, long shiftID, SHIFT_TYPE shiftType)
        {
            long ret;
            IArrangeDao _dao;
            IExecuteSql conn = DaoManager.GetArrangeDao(out _dao);
            ret = _dao.Arr_Employee_RemoveByID(empIDList, shiftID, shiftType);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        /// <summary>
        /// 查询人部门异动表，看是否有某个班次id被引用
        /// </summary>
        /// <returns></returns>
        public long Arr_EmployeeIsArranged()
        {
            // Takes no input and has no out value, so the whole answer to the lookup described
            // above is carried in the returned long.
            long ret;
            IArrangeDao _dao;
            IExecuteSql conn = DaoManager.GetArrangeDao(out _dao);
            ret = _dao.Arr_EmployeeIsArranged();
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Runs with no arguments and no out values. The entire operation happens in the DAO and is
        /// reported only through the returned code.
        /// </summary>
        public long Arr_EmployeeExchange2Brch()
        {
            long ret;
            IArrangeDao _dao;
            IExecuteSql conn = DaoManager.GetArrangeDao(out _dao);
            ret = _dao.Arr_EmployeeExchange2Brch();
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Adds a list of PeriodBase adjustments in one call. addedAdjustReturningInfo is produced
        /// by the DAO and returned with the code, so the caller learns about the inserted rows
        /// without a second query.
        /// </summary>
        public long Adjust_Add(List<PeriodBase> adjustObjList, out AddedAdjustReturningInfo addedAdjustReturningInfo)
        {
            long ret;
            IArrangeDao _dao;
            IExecuteSql conn = DaoManager.GetArrangeDao(out _dao);
            ret = _dao.Adjust_Add(adjustObjList, out addedAdjustReturningInfo);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Removes one adjustment. The DAO decides which stored row corresponds to adjustObj.
        /// </summary>
        public long Adjust_Remove(PeriodBase adjustObj)
        {
            long ret;
            IArrangeDao _dao;
            IExecuteSql conn = DaoManager.GetArrangeDao(out _dao);
            ret = _dao.Adjust_Remove(adjustObj);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Reads one employee's adjustments over the date range. isCheck, an ADJUSTSOURCE value, is
        /// forwarded as the source filter, and listAdjust comes back through out.
        /// </summary>
        public long Adjust_GetByID(long employeeID, DateTime beginDate, DateTime endDate, out List<PeriodBase> listAdjust, ADJUSTSOURCE isCheck)
        {
            long ret;
            IArrangeDao _dao;
            IExecuteSql conn = DaoManager.GetArrangeDao(out _dao);
            ret = _dao.Adjust_GetByID(employeeID, beginDate, endDate, out listAdjust, isCheck);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }


        /// <summary>
        /// One DAO call fills two out lists, listAdjust and ListArrShift, filtered by brchID,
        /// empCode, the dates and the nullable onlineUserAdminID. Both lists come from the same
        /// connection.
        /// </summary>
        public long Adjust_GetByBrchIDList(long brchID, string empCode, DateTime beginDate, DateTime endDate, out List<PeriodBase> listAdjust, out List<ArrangeShift> ListArrShift, int? onlineUserAdminID)
        {
            long ret;
            IArrangeDao _dao;
            IExecuteSql conn = DaoManager.GetArrangeDao(out _dao);
            ret = _dao.Adjust_GetByBrchIDList(brchID, empCode, beginDate, endDate, out listAdjust, out ListArrShift,onlineUserAdminID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Employee-list counterpart of Adjust_GetByBrchIDList. It fills the same two out lists but
        /// has no admin id argument.
        /// </summary>
        public long Adjust_GetByEmpIDList(List<long> empList, DateTime beginDate, DateTime endDate, out List<PeriodBase> listAdjust, out List<ArrangeShift> ListArrShift)
        {
            long ret;
            IArrangeDao _dao;
            IExecuteSql conn = DaoManager.GetArrangeDao(out _dao);
            ret = _dao.Adjust_GetByEmpIDList(empList, beginDate, endDate, out listAdjust, out ListArrShift);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Deletes data for every id in empIDList within beginDate to endDate in one DAO call; the
        /// two dates reach the DAO as given.
        /// </summary>
        public long Arr_Delete_Period_Arrange(List<long> empIDList, DateTime beginDate, DateTime endDate)
        {
            long ret;
            IArrangeDao _dao;
            IExecuteSql conn = DaoManager.GetArrangeDao(out _dao);
            ret = _dao.Arr_Delete_Period_Arrange(empIDList, beginDate, endDate);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Same signature as Arr_Delete_Period_Arrange but a different DAO operation. Because the
        /// argument lists match, swapping one call for the other compiles without complaint.
        /// </summary>
        public long Arr_Divide_Period_Arrange(List<long> empIDList, DateTime beginDate, DateTime endDate)
        {
            long ret;
            IArrangeDao _dao;
            IExecuteSql conn = DaoManager.GetArrangeDao(out _dao);
            ret = _dao.Arr_Divide_Period_Arrange(empIDList, beginDate, endDate);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Checks one employeeID against the beginDT to endDT window. There is no out value; the
        /// returned code is the answer.
        /// </summary>
        public long Adjust_IsAttExists(long employeeID, DateTime beginDT, DateTime endDT)
        {
            long ret;
            IArrangeDao _dao;
            IExecuteSql conn = DaoManager.GetArrangeDao(out _dao);
            ret = _dao.Adjust_IsAttExists(employeeID, beginDT, endDT);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Takes whole EmployeeInfo objects rather than ids. prdBaseList is set by the DAO for the
        /// given range.
        /// </summary>
        public long Adjust_GetWebData(List<EmployeeInfo> empInfoList, DateTime beginDate, DateTime endDate, out List<PeriodBase> prdBaseList)
        {
            long ret;
            IArrangeDao _dao;
            IExecuteSql conn = DaoManager.GetArrangeDao(out _dao);
            ret = _dao.Adjust_GetWebData(empInfoList, beginDate, endDate, out prdBaseList);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }


        /// <summary>
        /// 修改加班的状态
        /// </summary>
        /// <param name="prdList">加班调整列表</param>
        /// <param name="prdStatus">要修改为的状态</param>
        /// <returns></returns>
        public long Adjust_ModifyOverTimePrdStatus(List<PeriodBase> prdList, OVERTIMESTATUS prdStatus)
        {
            // The list and one target OVERTIMESTATUS go to the DAO together, so every adjustment
            // in prdList is given the same status in a single call.
            long ret;
            IArrangeDao _dao;
            IExecuteSql conn = DaoManager.GetArrangeDao(out _dao);
            ret = _dao.Adjust_ModifyOverTimePrdStatus(prdList, prdStatus);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }


        /// <summary>
        /// 根据类型查找有该假种登记的人员ID
        /// </summary>
        /// <param name="VacationTypeID"></param>
        /// <returns></returns>
        public long Adjust_GetEmployeeIDByVacationType(short VacationTypeID, out List<long> employeeIDList)
        {
            // employeeIDList is filled by the DAO for the given short VacationTypeID. The returned
            // long is only the status code.
            long ret;
            IArrangeDao _dao;
            IExecuteSql conn = DaoManager.GetArrangeDao(out _dao);
            ret = _dao.Adjust_GetEmployeeIDByVacationType(VacationTypeID, out employeeIDList);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        /// <summary>
        /// 设置调整跨零天功能是否启用
        /// </summary>
        /// <param name="spanMidnight">0：不启用  1：启用</param>
        /// <returns></returns>
        public long Adjust_SetAdjustSpanMidnightState(SPANMIDNIGHT spanMidnight)
        {
            // Forwards the SPANMIDNIGHT value to the DAO as received and returns its code.
            long ret;
            IArrangeDao _dao;
            IExecuteSql conn = DaoManager.GetArrangeDao(out _dao);
            ret = _dao.Adjust_SetAdjustSpanMidnightState(spanMidnight);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        /// <summary>
        /// 初始化WEB假种数据到假种表
        /// </summary>
        public long InitWebAttType()
        {
            // Runs the DAO's initialisation with no input. Calling it a second time simply repeats
            // the same DAO call.
            long ret;
            IArrangeDao _dao;
            IExecuteSql conn = DaoManager.GetArrangeDao(out _dao);
            ret = _dao.InitWebAttType();
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Returns the ShiftInfoBase items for the employees in empList through out, read on one
        /// connection.
        /// </summary>
        public long Arr_Brch_GetByEmpList(List<long> empList, out List<ShiftInfoBase> shiftInfoBase)
        {
            long ret;
            IArrangeDao _dao;
            IExecuteSql conn = DaoManager.GetArrangeDao(out _dao);
            ret = _dao.Arr_Brch_GetByEmpList(empList, out shiftInfoBase);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        #endregion

        #region IAttDao 成员

        /// <summary>
        /// ret starts at 0, but the DAO's result always replaces it. All filters travel inside the
        /// one CalculateCondition object rather than as separate arguments.
        /// </summary>
        public long Att_GetByID(CalculateCondition calculatedCondition, out List<AttendInfo> attInfoList)
        {
            long ret = 0;
            IAttDao _dao;
            IExecuteSql conn = DaoManager.GetAttDao(out _dao);
            ret = _dao.Att_GetByID(calculatedCondition, out attInfoList);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Same CalculateCondition input as Att_GetByID. The two differ only in which DAO query
        /// runs, and listAtt is set by the DAO.
        /// </summary>
        public long Att_GetByBrchID(CalculateCondition calculatedCondition, out List<AttendInfo> listAtt)
        {
            long ret;
            IAttDao _dao;
            IExecuteSql conn = DaoManager.GetAttDao(out _dao);
            ret = _dao.Att_GetByBrchID(calculatedCondition, out listAtt);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Writes the whole ShiftResult list in one DAO call, so one connection covers every item
        /// the client sends.
        /// </summary>
        public long Att_UpdateShiftResult(List<ShiftResult> shiftResult)
        {
            long ret;
            IAttDao _dao;
            IExecuteSql conn = DaoManager.GetAttDao(out _dao);
            ret = _dao.Att_UpdateShiftResult(shiftResult);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Answers through the out ifCalculate, a long rather than a bool. Its values for this
        /// employeeid and calculateDate are set by the DAO.
        /// </summary>
        public long Att_IfCalculate(long employeeid, DateTime calculateDate, out long ifCalculate)
        {
            long ret;
            IAttDao _dao;
            IExecuteSql conn = DaoManager.GetAttDao(out _dao);
            ret = _dao.Att_IfCalculate(employeeid, calculateDate, out ifCalculate);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        #endregion

        #region ICalculatedDao 成员

        /// <summary>
        /// 获得系统中全部人员的ID
        /// </summary>
        /// <returns></returns>
        public long Cal_GetAllEmployeeIDList(out List<long> employeeIDList)
        {
            // List overload. The string overload below returns the same kind of ids as text, and
            // the type of the caller's out variable picks which one runs.
            long ret;
            ICalculatedDao _dao;
            IExecuteSql conn = DaoManager.GetCalculatedDao(out _dao);
            ret = _dao.Cal_GetAllEmployeeIDList(out employeeIDList);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// 获得系统中全部人员的ID字符串
        /// </summary>
        /// <returns></returns>
        public long Cal_GetAllEmployeeIDList(out string employeeIDList)
        {
            // String overload of Cal_GetAllEmployeeIDList, reached when the caller declares a
            // string out variable.
            long ret;
            ICalculatedDao _dao;
            IExecuteSql conn = DaoManager.GetCalculatedDao(out _dao);
            ret = _dao.Cal_GetAllEmployeeIDList(out employeeIDList);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// 基于指定日期段内考勤时间调整的人员ID字符串
        /// </summary>
        /// <returns></returns>
        public long Cal_GetEmployeeIDListByPrdID(List<long> prdIDList, out string employeeIDList)
        {
            // prdIDList selects the adjustments. The DAO returns the matching employee ids joined
            // into one string through employeeIDList.
            long ret;
            ICalculatedDao _dao;
            IExecuteSql conn = DaoManager.GetCalculatedDao(out _dao);
            ret = _dao.Cal_GetEmployeeIDListByPrdID(prdIDList, out employeeIDList);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// 基于指定的排班方案ID和班次类型ID获得相关人员的ID字符串
        /// </summary>
        /// <returns></returns>
        public long Cal_GetEmployeeIDListByShift(List<long> shiftIDList, SHIFT_TYPE shiftType, out string employeeIDList)
        {
            // Pairs shiftIDList with one SHIFT_TYPE, so every id in the list is read as that
            // single type. The ids come back as one string.
            long ret;
            ICalculatedDao _dao;
            IExecuteSql conn = DaoManager.GetCalculatedDao(out _dao);
            ret = _dao.Cal_GetEmployeeIDListByShift(shiftIDList, shiftType, out employeeIDList);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        #region 计算表格数据,需要的所有信息

        /// <summary>
        /// 计算表格数据,需要的所有信息
        /// </summary>
        /// <param name="brchID"></param>
        /// <param name="calculateNeedInfo"></param>
        /// <returns></returns>
        public long Cal_GetCalculateNeedInfo(long brchID, string employeeNameOrCode, DateTime beginDate, DateTime endDate, out CalculateNeedInfo calculateNeedInfo, int? onlineUserAdminID)
        {
            // Gathers everything a calculation grid needs in one DAO call. The brchID, the
            // name-or-code filter, both dates and the nullable admin id go in, and one
            // CalculateNeedInfo comes out.
            long ret;
            ICalculatedDao _dao;
            IExecuteSql conn = DaoManager.GetCalculatedDao(out _dao);
            ret = _dao.Cal_GetCalculateNeedInfo(brchID, employeeNameOrCode, beginDate, endDate, out calculateNeedInfo,onlineUserAdminID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        #endregion
        #endregion

        #region IConfigDao 成员

        /// <summary>
        /// 备份数据
        /// </summary>
        /// <param name="dbFile">数据库文件地址</param>
        /// <param name="backupFile">备份文件地址</param>
        private void BackupDB(string dbFile, string backupFile)
        {
            // Runs a Firebird service backup of dbFile into backupFile. The connection string is
            // built per call from dbFile with pooling turned off. One FbBackupFile entry is added
            // with the size argument shown, Verbose is on, and the IgnoreLimbo flag is set.
            // Execute blocks until the service finishes or throws, so the public BackupDB returns
            // only after the backup ends.
            FbBackup backup = new FbBackup();
            backup.ConnectionString = string.Format("ServerType=1;data source=localhost;user=sysdba;password=masterkey;CharSet=utf8;pooling=False;Dialect=3;PageSize=8192;"
                                            + "connection timeout=0;connection lifetime=0;Database={0};", dbFile);
            backup.BackupFiles.Add(new FbBackupFile(backupFile, 2048));
            backup.Verbose = true;
            backup.Options = FbBackupFlags.IgnoreLimbo;
            backup.Execute();
        }

        /// <summary>
        /// 还原数据库
        /// </summary>
        /// <param name="backupFile">备份文件地址</param>
        /// <param name="dbFile">数据库文件地址</param>
        private void RestoreDB(string backupFile, string dbFile)
        {
            // Restores backupFile into the database file dbFile through the Firebird service.
            // Create and Replace are both set, so an existing file at dbFile is overwritten
            // instead of failing the restore. PageSize is set on the restore object itself,
            // separately from the value in the connection string.
            FbRestore restore = new FbRestore();
            restore.ConnectionString = string.Format("ServerType=1;user=sysdba;password=masterkey;CharSet=utf8;Dialect=3;PageSize=8192;Database={0}", dbFile);
            restore.BackupFiles.Add(new FbBackupFile(backupFile, 2048));
            restore.Verbose = true;
            restore.PageSize = 4096;
            restore.Options = FbRestoreFlags.Create | FbRestoreFlags.Replace;
            restore.Execute();
            //清除数据库连接
            FbConnection.ClearAllPools();
        }

        /// <summary>
        /// Backs up the live database named by MainForm.dbFile into BackupFileName and returns 0
        /// whenever the backup does not throw. A failure reaches the caller as the exception from
        /// the private BackupDB. HandleProgress is not passed on.
        /// </summary>
        public long BackupDB(string BackupFileName, OperationProgress2Message HandleProgress)
        {
            BackupDB(MainForm.dbFile, BackupFileName);
            return 0;
        }

        public void RestoreDB(string BackupFileName, OperationProgress2Message HandleProgress)
        {
            // Restores into MainForm.tempFile first and swaps that file over MainForm.dbFile
            // afterwards. The live file is deleted only after RestoreDB has returned, so a restore
            // that throws leaves the current database in place.
            string restoreFile = MainForm.tempFile;

            // An existing tempFile stops the whole restore with OperationCanceledException before
            // anything is touched. A leftover file from an earlier attempt has to be removed
            // before a retry can succeed.
            if (File.Exists(restoreFile))//先判断有没有
            {
                throw new OperationCanceledException(string.Format(MrsRes.Tip_FileExistedWhenRestorDB, restoreFile));
            }
            // Pooled connections are cleared before the restore starts, and RestoreDB clears them
            // again once it has finished.
            FbConnection.ClearAllPools();
            RestoreDB(BackupFileName, restoreFile);
            // The delete and the move of the database file run only between KeepDB(false) and
            // KeepDB(true).
            MainForm.KeepDB(false);
            // The old file goes first because File.Move does not overwrite an existing target.
            // Between this line and the next, no file exists at MainForm.dbFile.
            System.IO.File.Delete(MainForm.dbFile);
            System.IO.File.Move(restoreFile, MainForm.dbFile);
            MainForm.KeepDB(true);
        }

        /// <summary>
        /// Runs the common DAO's InitializeDB. Nothing is returned, so success shows only as the
        /// absence of an exception.
        /// </summary>
        public void InitializeDB()
        {
            ICommonDao dao;
            IExecuteSql conn = DaoManager.GetCommonDao(out dao);
            dao.InitializeDB();
            DaoManager.Release_DbConnection(conn);
        }

        /// <summary>
        /// dbType comes back through out, as the DAO reports it for the connection DaoManager
        /// handed out.
        /// </summary>
        public long GetDbType(out DB_TYPE dbType)
        {
            long ret;
            ICommonDao _dao;
            IExecuteSql conn = DaoManager.GetCommonDao(out _dao);
            ret = _dao.GetDbType(out dbType);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Sends the caller's sql text to the common DAO and returns the rows in dt. The text is
        /// passed unchanged, so its dialect must suit the database DaoManager is configured for.
        /// </summary>
        public long DataTable_GetBySql(string sql, out DataTable dt)
        {
            long ret;
            ICommonDao _dao;
            IExecuteSql conn = DaoManager.GetCommonDao(out _dao);
            ret = _dao.DataTable_GetBySql(sql, out dt);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Returns the DAO's bool for isJudge as it is. The connection is released before the value
        /// is returned.
        /// </summary>
        public bool JudgeVersion(bool isJudge)
        {
            bool retval;
            ICommonDao dao;
            IExecuteSql conn = DaoManager.GetCommonDao(out dao);
            retval = dao.JudgeVersion(isJudge);
            DaoManager.Release_DbConnection(conn);
            return retval;
        }

        /// <summary>
        /// Returns the DAO's system parameter string unchanged. Unlike most members it has no
        /// status code.
        /// </summary>
        public string GetSystemParam()
        {
            string retval;
            ICommonDao dao;
            IExecuteSql conn = DaoManager.GetCommonDao(out dao);
            retval = dao.GetSystemParam();
            DaoManager.Release_DbConnection(conn);
            return retval;
        }

        /// <summary>
        /// Obtains an id string from the common DAO, so each id is produced over a borrowed
        /// database connection rather than by local code.
        /// </summary>
        public string GetGuidID()
        {
            string retval;
            ICommonDao dao;
            IExecuteSql conn = DaoManager.GetCommonDao(out dao);
            retval = dao.GetGuidID();
            DaoManager.Release_DbConnection(conn);
            return retval;
        }

        #endregion

        #region IDevDao 成员

        /// <summary>
        /// Adds DevObj. The nullable onlineUserAdminID is forwarded with it unchanged, and the
        /// DAO's code is returned.
        /// </summary>
        public long Dev_Add(DevInfo DevObj, int? onlineUserAdminID)
        {
            long ret;
            IDevDao _dao;
            IExecuteSql conn = DaoManager.GetDevDao(out _dao);
            ret = _dao.Dev_Add(DevObj, onlineUserAdminID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Deletes one DevInfo row by DevID. The returned code reports the outcome.
        /// </summary>
        public long Dev_RemoveByID(long DevID)
        {
            long ret;
            IDevDao _dao;
            IExecuteSql conn = DaoManager.GetDevDao(out _dao);
            ret = _dao.Dev_RemoveByID(DevID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Deletes every DevInfo row in one DAO call that takes no filter.
        /// </summary>
        public long Dev_RemoveAll()
        {
            long ret;
            IDevDao _dao;
            IExecuteSql conn = DaoManager.GetDevDao(out _dao);
            ret = _dao.Dev_RemoveAll();
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Updates the stored row from the fields of DevObj. Which field identifies the row is the
        /// DAO's choice.
        /// </summary>
        public long Dev_Modify(DevInfo DevObj)
        {
            long ret;
            IDevDao _dao;
            IExecuteSql conn = DaoManager.GetDevDao(out _dao);
            ret = _dao.Dev_Modify(DevObj);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Reads one DevInfo by DevID into the out parameter alongside the code.
        /// </summary>
        public long Dev_GetByID(long DevID, out DevInfo DevObj)
        {
            long ret;
            IDevDao _dao;
            IExecuteSql conn = DaoManager.GetDevDao(out _dao);
            ret = _dao.Dev_GetByID(DevID, out DevObj);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Lists DevInfo rows. The nullable onlineUserAdminID is the only filter and reaches the
        /// DAO unchanged.
        /// </summary>
        public long Dev_GetAll(out List<DevInfo> DevList, int? onlineUserAdminID)
        {
            long ret;
            IDevDao _dao;
            IExecuteSql conn = DaoManager.GetDevDao(out _dao);
            ret = _dao.Dev_GetAll(out DevList, onlineUserAdminID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// The same dev DAO serves both the DevInfo members above and the DevAdmin members from
        /// here on.
        /// </summary>
        public long DevAdmin_Add(DevAdminInfo devAdmin)
        {
            long ret;
            IDevDao _dao;
            IExecuteSql conn = DaoManager.GetDevDao(out _dao);
            ret = _dao.DevAdmin_Add(devAdmin);
            DaoManager.Release_DbConnection(conn);
            return ret;

        }

        /// <summary>
        /// Deletes one DevAdminInfo row by devAdminID and returns the DAO's code.
        /// </summary>
        public long DevAdmin_RemoveByID(long devAdminID)
        {
            long ret;
            IDevDao _dao;
            IExecuteSql conn = DaoManager.GetDevDao(out _dao);
            ret = _dao.DevAdmin_RemoveByID(devAdminID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Updates a DevAdminInfo from the passed object. The DAO decides which row it matches.
        /// </summary>
        public long DevAdmin_Modify(DevAdminInfo devAdmin)
        {
            long ret;
            IDevDao _dao;
            IExecuteSql conn = DaoManager.GetDevDao(out _dao);
            ret = _dao.DevAdmin_Modify(devAdmin);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Reads one DevAdminInfo by devAdminID through the out parameter.
        /// </summary>
        public long DevAdmin_GetByID(long devAdminID, out DevAdminInfo devAdmin)
        {
            long ret;
            IDevDao _dao;
            IExecuteSql conn = DaoManager.GetDevDao(out _dao);
            ret = _dao.DevAdmin_GetByID(devAdminID, out devAdmin);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// condition is a string handed to the DAO as written. Its expected form is defined by the
        /// DAO, and this method never reads it.
        /// </summary>
        public long DevAdmin_GetByCondition(string condition, out List<DevAdminInfo> devAdmin)
        {
            long ret;
            IDevDao _dao;
            IExecuteSql conn = DaoManager.GetDevDao(out _dao);
            ret = _dao.DevAdmin_GetByCondition(condition, out devAdmin);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Lists all DevAdminInfo rows through the out list in one call.
        /// </summary>
        public long DevAdmin_GetAll(out List<DevAdminInfo> devAdminList)
        {
            long ret;
            IDevDao _dao;
            IExecuteSql conn = DaoManager.GetDevDao(out _dao);
            ret = _dao.DevAdmin_GetAll(out devAdminList);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        #endregion

        #region IEmployeeDao 成员

        /// <summary>
        /// Adds brchObj through the employee DAO. The BranchInfo members and the employee members
        /// share that DAO kind.
        /// </summary>
        public long Brch_Add(BranchInfo brchObj)
        {
            long ret;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.Brch_Add(brchObj);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// isDeleteEmployee travels with brchID, so a single DAO call decides both the removal and
        /// what happens to that BranchInfo's employees.
        /// </summary>
        public long Brch_RemoveByID(long brchID, bool isDeleteEmployee)
        {
            long ret;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.Brch_RemoveByID(brchID, isDeleteEmployee);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Updates the stored BranchInfo from brchObj and returns the DAO's code.
        /// </summary>
        public long Brch_Modify(BranchInfo brchObj)
        {
            long ret;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.Brch_Modify(brchObj);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Both the new position (newPID, newOrder) and the old one (oldPID, oldOrder) are sent in
        /// one call. newOrder is a short while oldOrder is a long, so values from one cannot always
        /// be passed into the other without a cast.
        /// </summary>
        public long Brch_ModifyBrchPID(long brchID, long newPID, short newOrder, long oldPID, long oldOrder)
        {
            long ret;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.Brch_ModifyBrchPID(brchID, newPID, newOrder, oldPID, oldOrder);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Lists every BranchInfo through the out list in one call.
        /// </summary>
        public long Brch_GetAll(out List<BranchInfo> brchList)
        {
            long ret;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.Brch_GetAll(out brchList);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// brchName is ref. The DAO may replace it with another name under fatherBrchID, and
        /// whatever value it leaves is what remoting copies back to the caller.
        /// </summary>
        public long Brch_GetUniqueBrchName(ref string brchName, long fatherBrchID)
        {
            long ret;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.Brch_GetUniqueBrchName(ref brchName, fatherBrchID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        //获得指定部门ID集的所有部门信息
        public long Brch_GetBrchInfo(List<long> brchIDList, out List<BranchInfo> brchObjList)
        {
            // Reads the BranchInfo rows for every id in brchIDList into brchObjList.
            long ret;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.Brch_GetBrchInfo(brchIDList, out brchObjList);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Returns short employee records for brchID. empCode and the nullable admin id are
        /// forwarded unchanged.
        /// </summary>
        public long EmployeeShortInfo_GetByBrch(long brchID, string empCode, out List<EmployeeShortInfo> employeeShortInfoList, int? onlineAdminID)
        {
            long ret;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.EmployeeShortInfo_GetByBrch(brchID, empCode, out employeeShortInfoList, onlineAdminID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }


        /// <summary>
        /// 根据部门集ID得到部门信息
        /// </summary>
        /// <param name="branchIDList">部门集ID</param>
        /// <returns>部门信息</returns>
        public List<BranchInfo> GetBranchInfoList_ByBranchIDList(List<long> branchIDList)
        {
            // Returns the list itself rather than a status code, so the caller has no separate
            // result value to check.
            List<BranchInfo> brchList;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            brchList = _dao.GetBranchInfoList_ByBranchIDList(branchIDList);
            DaoManager.Release_DbConnection(conn);
            return brchList;
        }


        //获得某部门下的所有子部门列表
        public long Brch_GetChildBrchID(long brchID, ref List<long> brchIDList, bool withSubBrch, int? onlineUserAdminID)
        {
            // brchIDList is ref: the caller passes in a list and gets back whatever list the DAO
            // leaves in it. withSubBrch and the nullable admin id are forwarded alongside.
            long ret;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.Brch_GetChildBrchID(brchID, ref brchIDList, withSubBrch, onlineUserAdminID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Adds one EmployeeInfo. The list and import members below handle many employees per call.
        /// </summary>
        public long Employee_Add(EmployeeInfo employee)
        {
            long ret;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.Employee_Add(employee);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Adds the whole listEmployee in one DAO call on one connection.
        /// </summary>
        public long Employee_AddList(List<EmployeeInfo> listEmployee)
        {
            long ret;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.Employee_AddList(listEmployee);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// 批量导入
        /// </summary>
        /// <param name="listEmployee"></param>
        public long Employee_ImportList(List<EmployeeInfo> listEmployee, OperationProgress2Message funcProgress)
        {
            // funcProgress is handed to the DAO unchanged, so any progress it reports goes through
            // the caller's callback while this call is still running.
            long ret;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.Employee_ImportList(listEmployee, funcProgress);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }



        #region 对接MLS新增的部分
        /// <summary>
        /// 新增人员接口 对接MLS
        /// </summary>
        /// <param name="employee"></param>
        /// <returns></returns>
        public long Employee_Add_ToShift(EmployeeInfo employee)
        {
            // ret starts at 0, but the DAO's result always replaces it.
            long ret = 0;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.Employee_Add_ToShift(employee);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// 批量导入 对接MLS
        /// </summary>
        /// <param name="listEmployee">要导入的人员集合</param>
        /// <param name="funcProgress">进度条</param>
        /// <returns></returns>
        public long Employee_ImportList_ToShift(List<EmployeeInfo> listEmployee, OperationProgress2Message funcProgress)
        {
            // Same pattern as Employee_ImportList. The list and the progress callback both reach
            // the DAO unchanged, and ret is overwritten by its result.
            long ret = 0;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.Employee_ImportList_ToShift(listEmployee, funcProgress);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// 将未与MLS相关联的人员 关联到MLS
        /// </summary>
        /// <param name="employeeID">要关联的人员</param>
        /// <returns></returns>
        public long AddEmployeeToShift(long employeeID)
        {
            // Forwards one employeeID. ret's initial 0 is always replaced by the DAO's result.
            long ret = 0;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.AddEmployeeToShift(employeeID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        #endregion



        /// <summary>
        /// Updates the stored EmployeeInfo from the passed object and returns the DAO's code.
        /// </summary>
        public long Employee_Modify(EmployeeInfo employee)
        {
            long ret;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.Employee_Modify(employee);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// listEmployeeIDs is one string of ids, not a list. Every employee it names is moved to
        /// new_brchID in one DAO call.
        /// </summary>
        public long Employee_modify_brch_by_employeeIDs(long new_brchID, string listEmployeeIDs)
        {
            long ret;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.Employee_modify_brch_by_employeeIDs(new_brchID, listEmployeeIDs);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Deletes the employees named in the single id string listEmployeeIDs in one DAO call.
        /// </summary>
        public long Employee_delete_by_employeeIDs(string listEmployeeIDs)
        {
            long ret;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.Employee_delete_by_employeeIDs(listEmployeeIDs);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Reads the EmployeeInfo for every id in empList into employeeList.
        /// </summary>
        public long Employee_GetByID(List<long> empList, out List<EmployeeInfo> employeeList)
        {
            long ret;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.Employee_GetByID(empList, out employeeList);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Short-record counterpart of Employee_GetByID, filling employeeShortList for the given
        /// ids.
        /// </summary>
        public long EmployeeShort_GetByListID(List<long> employeeIDList, out List<EmployeeShortInfo> employeeShortList)
        {
            long ret;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.EmployeeShort_GetByListID(employeeIDList, out employeeShortList);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// withSubBrch, containHdcp and containPhoto are forwarded as given, along with the
        /// nullable admin id. Passing false for a flag asks the DAO to leave that part out of the
        /// returned EmployeeInfo objects.
        /// </summary>
        public long Employee_GetByBrchID(long brchID, bool withSubBrch, bool containHdcp, bool containPhoto, out List<EmployeeInfo> listEmployee,int? onlineUserAdminID)
        {
            long ret;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.Employee_GetByBrchID(brchID, withSubBrch, containHdcp, containPhoto, out listEmployee,onlineUserAdminID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// employeeCode is ref, and its final value is what the DAO leaves there. employeeID may be
        /// null and is forwarded as given.
        /// </summary>
        public long Employee_GetUniqueEmployeeCode(ref string employeeCode, long? employeeID)
        {
            long ret;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.Employee_GetUniqueEmployeeCode(ref employeeCode, employeeID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// 根据人员ID集得到人员信息
        /// </summary>
        /// <param name="employeeIDList">人员id集</param>
        /// <returns>人员信息</returns>
        public List<EmployeeInfo> GetEmployeeInfoList_ByEmployeeIDList(List<long> employeeIDList)
        {
            // Returns the EmployeeInfo list directly rather than a status code.
            List<EmployeeInfo> empInfoList;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            empInfoList = _dao.GetEmployeeInfoList_ByEmployeeIDList(employeeIDList);
            DaoManager.Release_DbConnection(conn);
            return empInfoList;
        }
        /// <summary>
        /// 用sql字符串检索数据时使用
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="listEmployee"></param>
        /// <returns></returns>
        public long Employee_GetByStr(string condition, out List<EmployeeInfo> listEmployee, long brchID,int? onlineAdminID)
        {
            // condition is text handed to the DAO together with brchID and the nullable admin id.
            // Its format is the DAO's.
            long ret;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.Employee_GetByStr(condition, out listEmployee, brchID,onlineAdminID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        /// <summary>
        /// Overload that also carries containHdcp and containPhoto. The two Employee_GetByStr forms
        /// differ by argument count.
        /// </summary>
        public long Employee_GetByStr(string condition, bool containHdcp, bool containPhoto, out List<EmployeeInfo> listEmployee, long brchID,int? onlineAdminID)
        {
            long ret;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.Employee_GetByStr(condition, containHdcp, containPhoto, out listEmployee, brchID,onlineAdminID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Looks up by employCode. isRecycle_Brch is forwarded with it, and matches come back in
        /// listEmployee.
        /// </summary>
        public long Employee_GetByEmployCode(string employCode, out List<EmployeeInfo> listEmployee, bool isRecycle_Brch)
        {
            long ret;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.Employee_GetByEmployCode(employCode, out listEmployee, isRecycle_Brch);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Adds one EmployeeAdditionDef through the employee DAO.
        /// </summary>
        public long Employee_Addition_Add(EmployeeAdditionDef addDef)
        {
            long ret;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.Employee_Addition_Add(addDef);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Updates the stored EmployeeAdditionDef from addDef.
        /// </summary>
        public long Employee_Addition_Modify(EmployeeAdditionDef addDef)
        {
            long ret;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.Employee_Addition_Modify(addDef);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        /// <summary>
        /// Deletes one EmployeeAdditionDef by AddDefID.
        /// </summary>
        public long Employee_Addition_DeleteByID(long AddDefID)
        {
            long ret;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.Employee_Addition_DeleteByID(AddDefID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Lists every EmployeeAdditionDef through the out list.
        /// </summary>
        public long Employee_Addition_GetAll(out List<EmployeeAdditionDef> listAddDef)
        {
            long ret;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.Employee_Addition_GetAll(out listAddDef);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Returns an int rather than a long, unlike the neighbouring admin members. The DAO's int
        /// result comes back unchanged.
        /// </summary>
        public int Admin_Add(AdminInfo AdminObj)
        {
            int ret;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.Admin_Add(AdminObj);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        /// <summary>
        /// Deletes one AdminInfo by AdminID and returns the DAO's code.
        /// </summary>
        public long Admin_RemoveByID(long AdminID)
        {
            long ret;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.Admin_RemoveByID(AdminID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Updates the stored AdminInfo from AdminObj and returns the DAO's code.
        /// </summary>
        public long Admin_Modify(AdminInfo AdminObj)
        {
            long ret;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.Admin_Modify(AdminObj);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Returns nothing. The DAO updates from AdminObj, and the caller can tell success only by
        /// the absence of an exception.
        /// </summary>
        public void Admin_ModifyBranchPrivilege(AdminInfo AdminObj)
        {
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            _dao.Admin_ModifyBranchPrivilege(AdminObj);
            DaoManager.Release_DbConnection(conn);
        }

        /// <summary>
        /// Reads one AdminInfo by AdminID through the out parameter.
        /// </summary>
        public long Admin_GetByID(long AdminID, out AdminInfo AdminObj)
        {
            long ret;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.Admin_GetByID(AdminID, out AdminObj);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Looks up an AdminInfo by adminName and returns it through out.
        /// </summary>
        public long Admin_GetByAdminName(string adminName, out AdminInfo AdminObj)
        {
            long ret;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.Admin_GetByAdminName(adminName, out AdminObj);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Lists every AdminInfo through the out list.
        /// </summary>
        public long Admin_GetAll(out List<AdminInfo> AdminList)
        {
            long ret;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.Admin_GetAll(out AdminList);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        /// <summary>
        /// adminName is ref and adminID is nullable, the same shape as
        /// Employee_GetUniqueEmployeeCode. The name the DAO leaves is what the caller receives.
        /// </summary>
        public long Admin_GetUniqueAdminName(ref string adminName, int? adminID)
        {
            long ret;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            ret = _dao.Admin_GetUniqueAdminName(ref adminName, adminID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        /// <summary>
        /// moduleIDs is one string of ids handed to the DAO unchanged. Nothing is returned.
        /// </summary>
        public void AddModule_TO_AdminModule(int adminID, string moduleIDs)
        {
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            _dao.AddModule_TO_AdminModule(adminID, moduleIDs);
            DaoManager.Release_DbConnection(conn);
        }

        /// <summary>
        /// Same shape as AddModule_TO_AdminModule: deviceIDs is one id string, and nothing is
        /// returned.
        /// </summary>
        public void AddDevice_TO_AdminDevice(int adminID, string deviceIDs)
        {
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            _dao.AddDevice_TO_AdminDevice(adminID, deviceIDs);
            DaoManager.Release_DbConnection(conn);
        }

        /// <summary>
        /// Returns the EmployeeAdditionInfo list for one employeeid directly, with no status code.
        /// </summary>
        public List<EmployeeAdditionInfo> Employee_GetAdditionInfoList(long employeeid)
        {
            List<EmployeeAdditionInfo> retList;
            IEmployeeDao _dao;
            IExecuteSql conn = DaoManager.GetEmployeeDao(out _dao);
            retList = _dao.Employee_GetAdditionInfoList(employeeid);
            DaoManager.Release_DbConnection(conn);
            return retList;
        }
        #endregion

        #region IRcdDao 成员

        /// <summary>
        /// Adds one RcdInfo with the isManual flag and admInfo. isNewRcd comes back through out
        /// next to the code.
        /// </summary>
        public long Rcd_Add(RcdInfo rcdObj, bool isManual, AdminInfo admInfo, out bool isNewRcd)
        {
            long ret;
            IRcdDao _dao;
            IExecuteSql conn = DaoManager.GetRcdDao(out _dao);
            ret = _dao.Rcd_Add(rcdObj, isManual, admInfo, out isNewRcd);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// rcdList is ref. The DAO works on the caller's list, and the list it leaves behind is
        /// copied back, so changes it makes to the items reach the client.
        /// </summary>
        public long Rcd_AddList(ref List<RcdInfo> rcdList)
        {
            long ret;
            IRcdDao _dao;
            IExecuteSql conn = DaoManager.GetRcdDao(out _dao);
            ret = _dao.Rcd_AddList(ref rcdList);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        #region 复试业务导入
        /// <summary>
        /// 单条插入数据库
        /// </summary>
        /// <param name="rcdObj"></param>
        /// <param name="isManual"></param>
        /// <param name="admInfo"></param>
        /// <param name="isNewRcd"></param>
        /// <returns></returns>
        public long Rcd_Add_EmpToShift(RcdInfo rcdObj, bool isManual, AdminInfo admInfo, out bool isNewRcd)
        {
            // Same arguments and out value as Rcd_Add, routed to a different DAO operation.
            long ret;
            IRcdDao _dao;
            IExecuteSql conn = DaoManager.GetRcdDao(out _dao);
            ret = _dao.Rcd_Add_EmpToShift(rcdObj, isManual, admInfo, out isNewRcd);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// 批量插入 与复试业务结合操作
        /// </summary>
        /// <param name="listRcd"></param>
        /// <returns></returns>
        public long Rcd_AddList_EmpToShift(ref List<RcdInfo> listRcd)
        {
            // ref list, as in Rcd_AddList. The list the DAO leaves is copied back to the caller.
            long ret;
            IRcdDao _dao;
            IExecuteSql conn = DaoManager.GetRcdDao(out _dao);
            ret = _dao.Rcd_AddList_EmpToShift(ref listRcd);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        #endregion


        /// <summary>
        /// Deletes one RcdInfo row by rcdID.
        /// </summary>
        public long Rcd_RemoveByID(long rcdID)
        {
            long ret;
            IRcdDao _dao;
            IExecuteSql conn = DaoManager.GetRcdDao(out _dao);
            ret = _dao.Rcd_RemoveByID(rcdID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Deletes records in the beginDate to endDate range, with admInfo forwarded alongside.
        /// </summary>
        public long Rcd_RemoveByDate(DateTime beginDate, DateTime endDate, AdminInfo admInfo)
        {
            long ret;
            IRcdDao _dao;
            IExecuteSql conn = DaoManager.GetRcdDao(out _dao);
            ret = _dao.Rcd_RemoveByDate(beginDate, endDate, admInfo);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Deletes every record in one DAO call that takes no filter.
        /// </summary>
        public long Rcd_RemoveAll()
        {
            long ret;
            IRcdDao _dao;
            IExecuteSql conn = DaoManager.GetRcdDao(out _dao);
            ret = _dao.Rcd_RemoveAll();
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Applies one IMG_STATUS to every id in rcdIDList in a single call.
        /// </summary>
        public long Rcd_ModifyImgStatus(List<long> rcdIDList, IMG_STATUS imgStatus)
        {
            long ret;
            IRcdDao _dao;
            IExecuteSql conn = DaoManager.GetRcdDao(out _dao);
            ret = _dao.Rcd_ModifyImgStatus(rcdIDList, imgStatus);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// withImg is forwarded, so the caller chooses whether the image comes back with the
        /// record.
        /// </summary>
        public long Rcd_GetByID(long RcdID, bool withImg, out RcdInfo rcdObj)
        {
            long ret;
            IRcdDao _dao;
            IExecuteSql conn = DaoManager.GetRcdDao(out _dao);
            ret = _dao.Rcd_GetByID(RcdID, withImg, out rcdObj);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Forwards the condition object, isAllEMp and the nullable admin id. listRcd is set by the
        /// DAO.
        /// </summary>
        public long Rcd_GetByCondition(RcdQueryCondition rcdCondition, out List<RcdInfo> listRcd, bool isAllEMp,int? onlineUserAdminID)
        {
            long ret;
            IRcdDao _dao;
            IExecuteSql conn = DaoManager.GetRcdDao(out _dao);
            ret = _dao.Rcd_GetByCondition(rcdCondition, out listRcd, isAllEMp,onlineUserAdminID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }


        /// <summary>
        /// 根据 人员ID集合和日期区间 查找打卡 （打卡按时间从小到大排序）
        /// </summary>
        /// <param name="calculatedCondition"></param>
        /// <param name="isValidate"></param>
        /// <param name="dicListRcd"></param>
        /// <returns></returns>
        public long Rcd_GetByEmpIdAndTime(CalculateCondition calculatedCondition, RCD_ISVALIDATE isValidate, out Dictionary<long, List<RcdRet>> dicListRcd)
        {
            // Returns a dictionary keyed by long whose values are lists of RcdRet, built by the
            // DAO from the condition and the RCD_ISVALIDATE filter.
            long ret;
            IRcdDao _dao;
            IExecuteSql conn = DaoManager.GetRcdDao(out _dao);
            ret = _dao.Rcd_GetByEmpIdAndTime(calculatedCondition, isValidate, out dicListRcd);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public int CancelCardOP(long OPID, AdminInfo admInfo)
        {
            // int result. OPID and admInfo are forwarded, and the DAO's value comes back
            // unchanged.
            int ret;
            IRcdDao _dao;
            IExecuteSql conn = DaoManager.GetRcdDao(out _dao);
            ret = _dao.CancelCardOP(OPID, admInfo);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        #endregion

        #region IShiftDao 成员

        #region 处理班次时段记录

        /// <summary>
        /// Adds one PeriodNormal through the shift DAO. The Prd and Shift members below all share
        /// that DAO kind.
        /// </summary>
        public long Prd_Add(PeriodNormal prdObj)
        {
            long ret;
            IShiftDao _dao;
            IExecuteSql conn = DaoManager.GetShiftDao(out _dao);
            ret = _dao.Prd_Add(prdObj);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        #region 复试业务导入
        /// <summary>
        /// 添加一个时段(跟MLS结合的班次时段修改接口)
        /// </summary>
        /// <param name="prdObj">待修改的时段</param>
        /// <returns>-1有重名班次</returns>
        public long Prd_Add_ToShift(PeriodNormal prdObj)
        {
            // Shares the shift DAO with Prd_Add. Only the DAO operation differs, and its code is
            // returned untouched.
            long ret;
            IShiftDao _dao;
            IExecuteSql conn = DaoManager.GetShiftDao(out _dao);
            ret = _dao.Prd_Add_ToShift(prdObj);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// 修改时段(跟MLS结合的班次时段修改接口)
        /// </summary>
        /// <param name="prdObj">待修改的时段</param>
        /// <returns>-1有重名班次</returns>
        public long Prd_Modify_ToShift(PeriodNormal prdObj)
        {
            // Update counterpart of Prd_Add_ToShift, passing the same single PeriodNormal.
            long ret;
            IShiftDao _dao;
            IExecuteSql conn = DaoManager.GetShiftDao(out _dao);
            ret = _dao.Prd_Modify_ToShift(prdObj);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        #endregion

        /// <summary>
        /// Deletes one PeriodNormal by prdID.
        /// </summary>
        public long Prd_RemoveByID(long prdID)
        {
            long ret;
            IShiftDao _dao;
            IExecuteSql conn = DaoManager.GetShiftDao(out _dao);
            ret = _dao.Prd_RemoveByID(prdID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Updates the stored PeriodNormal from prdObj.
        /// </summary>
        public long Prd_Modify(PeriodNormal prdObj)
        {
            long ret;
            IShiftDao _dao;
            IExecuteSql conn = DaoManager.GetShiftDao(out _dao);
            ret = _dao.Prd_Modify(prdObj);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Reads one PeriodNormal by prdID through the out parameter.
        /// </summary>
        public long Prd_GetByID(long prdID, out PeriodNormal prdObj)
        {
            long ret;
            IShiftDao _dao;
            IExecuteSql conn = DaoManager.GetShiftDao(out _dao);
            ret = _dao.Prd_GetByID(prdID, out prdObj);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Looks up a PeriodNormal by prdName through the out parameter.
        /// </summary>
        public long Prd_GetByName(string prdName, out PeriodNormal prdObj)
        {
            long ret;
            IShiftDao _dao;
            IExecuteSql conn = DaoManager.GetShiftDao(out _dao);
            ret = _dao.Prd_GetByName(prdName, out prdObj);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Lists every PeriodNormal through the out list.
        /// </summary>
        public long Prd_GetAll(out List<PeriodNormal> listPrd)
        {
            long ret;
            IShiftDao _dao;
            IExecuteSql conn = DaoManager.GetShiftDao(out _dao);
            ret = _dao.Prd_GetAll(out listPrd);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Returns the ShiftInfoBase items that reference prdID, read in one DAO call.
        /// </summary>
        public long Prd_GetUsedShiftByID(long prdID, out List<ShiftInfoBase> listShift)
        {
            long ret;
            IShiftDao _dao;
            IExecuteSql conn = DaoManager.GetShiftDao(out _dao);
            ret = _dao.Prd_GetUsedShiftByID(prdID, out listShift);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        #endregion

        #region 处理班次记录

        /// <summary>
        /// 添加班次
        /// </summary>
        public long Shift_Add(ShiftInfoBase shiftObj)
        {
            // Takes the ShiftInfoBase base type, so every kind of shift arrives through this one
            // member.
            long ret;
            IShiftDao _dao;
            IExecuteSql conn = DaoManager.GetShiftDao(out _dao);
            ret = _dao.Shift_Add(shiftObj);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// 删除班次
        /// </summary>
        public long Shift_RemoveByID(SHIFT_TYPE shiftType, long shiftID)
        {
            // Identifies the shift by the pair shiftType and shiftID. Both values are forwarded in
            // that order.
            long ret;
            IShiftDao _dao;
            IExecuteSql conn = DaoManager.GetShiftDao(out _dao);
            ret = _dao.Shift_RemoveByID(shiftType, shiftID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// 删除班次排班记录
        /// </summary>
        public long Shift_RemoveArrangeByID(SHIFT_TYPE shiftType, long shiftID)
        {
            // A separate DAO call from Shift_RemoveByID that takes the same shiftType and shiftID
            // pair.
            long ret;
            IShiftDao _dao;
            IExecuteSql conn = DaoManager.GetShiftDao(out _dao);
            ret = _dao.Shift_RemoveArrangeByID(shiftType, shiftID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// 修改班次
        /// </summary>
        public long Shift_Modify(ShiftInfoBase shiftObj)
        {
            // Updates from the ShiftInfoBase passed in, whatever its concrete type.
            long ret;
            IShiftDao _dao;
            IExecuteSql conn = DaoManager.GetShiftDao(out _dao);
            ret = _dao.Shift_Modify(shiftObj);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        //根据shiftid 取 一个班次 的时段记录
        public long Shift_Get_Normal(long shiftID, SHIFT_TYPE shifttype, out ShiftInfo shiftInfo)
        {
            // Fills ShiftInfo for shiftID and shifttype through out.
            long ret;
            IShiftDao _dao;
            IExecuteSql conn = DaoManager.GetShiftDao(out _dao);
            ret = _dao.Shift_Get_Normal(shiftID, shifttype, out shiftInfo);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// 根据nShiftID取一个班次的签到记录
        /// </summary>
        public long Shift_Get_Signin(long shiftID, out ShiftInfoSignin shiftInfo)
        {
            // Signin counterpart of Shift_Get_Normal. It takes only shiftID, with no type
            // argument.
            long ret;
            IShiftDao _dao;
            IExecuteSql conn = DaoManager.GetShiftDao(out _dao);
            ret = _dao.Shift_Get_Signin(shiftID, out shiftInfo);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        /// <summary>
        /// Sum counterpart, again keyed by shiftID alone.
        /// </summary>
        public long Shift_Get_Sum(long shiftID, out ShiftInfoSum shiftInfo)
        {
            long ret;
            IShiftDao _dao;
            IExecuteSql conn = DaoManager.GetShiftDao(out _dao);
            ret = _dao.Shift_Get_Sum(shiftID, out shiftInfo);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }


        public long Shift_Get_Normal_Dr(ref IDataReader drShift, SHIFT_TYPE shifttype, ref ShiftInfo shiftInfo)
        {
            // drShift and shiftInfo are both ref. The caller supplies a reader and a ShiftInfo and
            // gets back whatever the DAO leaves in each, while this method still takes and
            // releases its own connection.
            long ret;
            IShiftDao _dao;
            IExecuteSql conn = DaoManager.GetShiftDao(out _dao);
            ret = _dao.Shift_Get_Normal_Dr(ref drShift, shifttype, ref shiftInfo);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long Shift_Get_Signin_Dr(ref IDataReader drShift, ref ShiftInfoSignin shiftInfo)
        {
            // Same ref reader and ref result pattern as Shift_Get_Normal_Dr, for ShiftInfoSignin.
            long ret;
            IShiftDao _dao;
            IExecuteSql conn = DaoManager.GetShiftDao(out _dao);
            ret = _dao.Shift_Get_Signin_Dr(ref drShift, ref shiftInfo);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long Shift_Get_Sum_Dr(ref IDataReader drShift, ref ShiftInfoSum shiftInfo)
        {
            // Same ref pattern again, for ShiftInfoSum.
            long ret;
            IShiftDao _dao;
            IExecuteSql conn = DaoManager.GetShiftDao(out _dao);
            ret = _dao.Shift_Get_Sum_Dr(ref drShift, ref shiftInfo);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long Shift_GetByID(SHIFT_TYPE shiftType, long shiftID, out ShiftInfoBase shiftObj)
        {
            // Reads one shift by type and id into the base-typed out parameter.
            long ret;
            IShiftDao _dao;
            IExecuteSql conn = DaoManager.GetShiftDao(out _dao);
            ret = _dao.Shift_GetByID(shiftType, shiftID, out shiftObj);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long Shift_GetByName(string shiftName, out ShiftInfoBase shiftObj)
        {
            // Looks up a shift by name into the base-typed out parameter.
            long ret;
            IShiftDao _dao;
            IExecuteSql conn = DaoManager.GetShiftDao(out _dao);
            ret = _dao.Shift_GetByName(shiftName, out shiftObj);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long Shift_GetAll(out List<ShiftInfoBase> listShift)
        {
            // Lists every shift as ShiftInfoBase in one call.
            long ret;
            IShiftDao _dao;
            IExecuteSql conn = DaoManager.GetShiftDao(out _dao);
            ret = _dao.Shift_GetAll(out listShift);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long Shift_GetAllNormal(out List<ShiftInfoBase> listShift)
        {
            // A separate DAO query from Shift_GetAll with the same out type.
            long ret;
            IShiftDao _dao;
            IExecuteSql conn = DaoManager.GetShiftDao(out _dao);
            ret = _dao.Shift_GetAllNormal(out listShift);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long Shift_GetUsedBrchByID(SHIFT_TYPE shiftType, long shiftID, out List<BranchInfo> listBrch)
        {
            // Lists the BranchInfo rows that use the given shift.
            long ret;
            IShiftDao _dao;
            IExecuteSql conn = DaoManager.GetShiftDao(out _dao);
            ret = _dao.Shift_GetUsedBrchByID(shiftType, shiftID, out listBrch);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long Shift_GetUsedEmployeeByID(SHIFT_TYPE shiftType, long shiftID, out List<EmployeeInfo> listEmployee)
        {
            // Lists the EmployeeInfo rows that use the given shift.
            long ret;
            IShiftDao _dao;
            IExecuteSql conn = DaoManager.GetShiftDao(out _dao);
            ret = _dao.Shift_GetUsedEmployeeByID(shiftType, shiftID, out listEmployee);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long Shift_GetEmployeeByBrchAndShift(long brchID, long shiftID, SHIFT_TYPE shiftType,
                                                  out List<long> employeeIDList)
        {
            // Intersects a brchID with one shift. Only employee ids come back, not full records.
            long ret;
            IShiftDao _dao;
            IExecuteSql conn = DaoManager.GetShiftDao(out _dao);
            ret = _dao.Shift_GetEmployeeByBrchAndShift(brchID, shiftID, shiftType, out employeeIDList);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long Shift_IsUse(SHIFT_TYPE shiftType, long shiftid, out bool isUse)
        {
            // isUse is a separate bool out, so the call's status code and the answer travel apart.
            long ret;
            IShiftDao _dao;
            IExecuteSql conn = DaoManager.GetShiftDao(out _dao);
            ret = _dao.Shift_IsUse(shiftType, shiftid, out isUse);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        #endregion
        #endregion

        #region ISysLogDao 成员

        public long Log_Add(SysLogItem logObj)
        {
            // Adds one SysLogItem and returns the DAO's code.
            long ret;
            ISysLogDao _dao;
            IExecuteSql conn = DaoManager.GetSysLogDao(out _dao);
            ret = _dao.Log_Add(logObj);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long Log_Query(SysLogFilter logFilter, out List<SysLogItem> listLog)
        {
            // Filters by the SysLogFilter object and returns matches in listLog.
            long ret;
            ISysLogDao _dao;
            IExecuteSql conn = DaoManager.GetSysLogDao(out _dao);
            ret = _dao.Log_Query(logFilter, out listLog);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long Log_Clear()
        {
            // Clears the log in one DAO call that takes no filter.
            long ret;
            ISysLogDao _dao;
            IExecuteSql conn = DaoManager.GetSysLogDao(out _dao);
            ret = _dao.Log_Clear();
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        /// <summary>
        /// Works as a connection test: it re-runs MainForm.Initialize_DaoDriver_DB and returns
        /// true. Any failure reaches the client as an exception, never as false.
        /// </summary>
        public bool HelloWorld_TestConn()
        {
            MainForm.Initialize_DaoDriver_DB();
            return true;
        }
        #endregion

        #region IRemoteInterface.IRemoteFile 成员

        /// <summary>
        /// Lists what lies under parentName on the server machine. The special name mycomputer\0
        /// yields the fixed drives, and any other value is treated as a folder whose visible
        /// subfolders are returned.
        /// </summary>
        public List<string> GetDisk_Path(string parentName)
        {
            List<string> retList = new List<string>();
            // The verbatim literal is the text mycomputer, a backslash and the digit zero, not a
            // null character. The comparison ignores surrounding spaces and case.
            if (parentName.Trim().ToLower() == @"mycomputer\0")
            {
                System.IO.DriveInfo[] drives = System.IO.DriveInfo.GetDrives();
                foreach (System.IO.DriveInfo drive in drives)
                {
                    if (drive.DriveType == System.IO.DriveType.Fixed)
                    {
                        // Only fixed drives are listed, with every backslash stripped, so a drive
                        // named C:\ is returned as C:.
                        retList.Add(drive.Name.Replace("\\", ""));
                    }
                }
            }
            else
            {
                // The whole path is lowercased before desktop\0 is swapped for the server's
                // desktop folder, so Desktop\0\Backups becomes the desktop path followed by
                // \backups\. The trailing backslash is added for the string joins below. Trim was
                // applied only in the comparison above, so spaces stay in the path.
                parentName = parentName.ToLower().Replace(@"desktop\0", System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop)) + @"\";
                System.IO.DirectoryInfo directory = new System.IO.DirectoryInfo(parentName);

                // A missing folder is not an error: the method falls through and returns an empty
                // list.
                if (directory.Exists)
                {
                    DirectoryInfo[] dirs = directory.GetDirectories();
                    foreach (DirectoryInfo d in dirs)
                    {
                        // Subfolders flagged hidden, system or encrypted are left out. Each flag
                        // is tested on its own bit.
                        if ((d.Attributes & System.IO.FileAttributes.Hidden) != System.IO.FileAttributes.Hidden
                            && (d.Attributes & System.IO.FileAttributes.System) != System.IO.FileAttributes.System
                            && (d.Attributes & System.IO.FileAttributes.Encrypted) != System.IO.FileAttributes.Encrypted)
                        {
                            // Each entry is the lowercased parent path plus the subfolder name in
                            // its stored case.
                            retList.Add(parentName + d.Name);
                        }

                    }
                }
            }
            return retList;
        }

        public void Remoting_CreateDirectory(string path)
        {
            // Applies the same desktop\0 substitution and lowercasing as GetDisk_Path.
            // Directory.CreateDirectory also creates missing parent folders and does nothing if
            // the folder already exists.
            System.IO.Directory.CreateDirectory(path.ToLower().Replace(@"desktop\0", System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop)));
        }

        public List<string> GetFile_Path(string parentName, string searchPattern)
        {
            List<string> retList = new List<string>();
            // No file list is offered under the mycomputer\0 name, so that case returns an empty
            // list at once.
            if (parentName.Trim().ToLower() == @"mycomputer\0")
            {
                /*暂时不支持获取MyComputer下的文件列表*/
                return retList;
            }
            else
            {
                // Same lowercasing, desktop\0 substitution and trailing backslash as GetDisk_Path,
                // so the returned paths share that prefix form.
                parentName = parentName.ToLower().Replace(@"desktop\0", System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop)) + @"\";
                System.IO.DirectoryInfo directory = new System.IO.DirectoryInfo(parentName);
                if (directory.Exists)
                {
                    // searchPattern goes straight to DirectoryInfo.GetFiles, so a pattern such as
                    // *.txt keeps only matching names in this one folder, without subfolders.
                    FileInfo[] files = directory.GetFiles(searchPattern);
                    foreach (FileInfo f in files)
                    {
                        // Files flagged hidden, system or encrypted are skipped, using the same
                        // bit tests as for folders.
                        if ((f.Attributes & System.IO.FileAttributes.Hidden) != System.IO.FileAttributes.Hidden
                            && (f.Attributes & System.IO.FileAttributes.System) != System.IO.FileAttributes.System
                            && (f.Attributes & System.IO.FileAttributes.Encrypted) != System.IO.FileAttributes.Encrypted)
                        {
                            retList.Add(parentName + f.Name);
                        }

                    }
                }
            }

            return retList;

        }

        #endregion

        #region IDeviceDao 成员
        public int ProcBrch(long brchID, bool withSubBrch, string employeeIDorName, DateTime beginDate, DateTime endDate, out Dictionary<long, List<RcdRet>> dicEmployeeRcdList, int? onlineAdminID, OperationProgress2Message funcProgress, string macString)
        {
            // Runs the calculation through the static ProcData while holding a connection from
            // DaoManager for the whole run. The finally block returns that connection whether
            // ProcData finishes or throws. The same macString value is what GetProgressMessage and
            // Cancel_ProcBrch take for this run.
            int iReturn;
            IAttDao _dao;
            IExecuteSql conn = DaoManager.GetAttDao(out _dao);

            try
            {
                iReturn = ProcData.ProcBrch(brchID, withSubBrch, employeeIDorName, beginDate, endDate, out dicEmployeeRcdList, onlineAdminID, funcProgress, macString);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                DaoManager.Release_DbConnection(conn);
            }
            return iReturn;
        }

        public object[] GetProgressMessage(string macString, Remote_Operator remote_Operator)
        {
            // Reads progress for the run keyed by macString straight from ProcData. No DAO
            // connection is taken here.
            return ProcData.GetProgressMessage(macString, remote_Operator);
        }

        public void Cancel_ProcBrch(string macString)
        {
            // Passes macString to ProcData's cancel. Nothing is returned, so the caller sees the
            // effect only through later progress or through ProcBrch's result.
            ProcData.Cancel_ProcBrch(macString);
        }

        #endregion

        #region IRuleDao Members

        public long AttRule_Init()
        {
            // Runs the rule DAO's initialisation with no input and returns its code.
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            ret = _dao.AttRule_Init();
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long Rule_GetByID(long ruleID, out RuleInfo ruleInfo)
        {
            // Reads a RuleInfo by ruleID. AttRule_GetByID below reads the richer AttRuleInfo for
            // the same kind of id.
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            ret = _dao.Rule_GetByID(ruleID, out ruleInfo);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        public long AttRule_GetByID(long ruleID, out AttRuleInfo attRule)
        {
            // Fills an AttRuleInfo for ruleID through out, on one connection.
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            ret = _dao.AttRule_GetByID(ruleID, out attRule);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long AttRule_Add(AttRuleInfo attRule)
        {
            // Saves attRule through the rule DAO and releases the connection before touching
            // ProcData.
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            ret = _dao.AttRule_Add(attRule);
            DaoManager.Release_DbConnection(conn);

            // The static ProcData.ruleInfo is set to the passed object whatever ret holds, so
            // later code in this process that reads ProcData.ruleInfo gets this rule.
            ProcData.ruleInfo = attRule;

            return ret;
        }

        public long AttRule_Delete(long ruleID)
        {
            // Deletes a rule by ruleID and returns the DAO's code.
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            ret = _dao.AttRule_Delete(ruleID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long AttRule_GetAll(out List<AttRuleInfo> listAttRule)
        {
            // Lists every AttRuleInfo through the out list.
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            ret = _dao.AttRule_GetAll(out listAttRule);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        public long AttRule_Recover(AttRuleInfo attRule)
        {
            // Passes the whole AttRuleInfo to the DAO's recover operation and returns its code.
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            ret = _dao.AttRule_Recover(attRule);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }


        #region Rule Basic Operationgs
        public void GetBasicInfoByRuleID(long ruleID, ref AttRuleInfo attRule)
        {
            // attRule is ref: the caller passes a rule object and gets it back as the DAO leaves
            // it. The other Get...ByRuleID members follow the same pattern, each on its own
            // connection.
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            _dao.GetBasicInfoByRuleID(ruleID, ref attRule);
            DaoManager.Release_DbConnection(conn);
        }
        public long AttRule_BasicInfo_Add(List<BasicInfo> listBasicInfo)
        {
            // Adds the whole BasicInfo list in one call.
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            ret = _dao.AttRule_BasicInfo_Add(listBasicInfo);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long AttRule_BasicInfo_Change(List<BasicInfo> listBasicInfo)
        {
            // Updates from the BasicInfo list in one call.
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            ret = _dao.AttRule_BasicInfo_Change(listBasicInfo);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long AttRule_BasicInfo_ReSet(long ruleID1, long ruleID2)
        {
            // Forwards two rule ids in the order received. The doc on AttRule_UnNormalDay_ReSet
            // describes a pair of this shape as the target rule and the default rule.
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            ret = _dao.AttRule_BasicInfo_ReSet(ruleID1, ruleID2);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long AttRule_BasicInfo_Delete(long ruleID)
        {
            // Deletes the basic section for ruleID and returns the DAO's code.
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            ret = _dao.AttRule_BasicInfo_Delete(ruleID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        #endregion

        #region Rule ShiftRule Operationgs
        public void GetShiftRuleInfoByRuleID(long ruleID, ref AttRuleInfo attRule)
        {
            // ref attRule, as in GetBasicInfoByRuleID, for the shift rule section.
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            _dao.GetShiftRuleInfoByRuleID(ruleID, ref attRule);
            DaoManager.Release_DbConnection(conn);
        }
        public long AttRule_ShiftRule_Add(List<ShiftRulesInfo> listShiftRuleInfo)
        {
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // Adds the whole ShiftRulesInfo list in one call.
            ret = _dao.AttRule_ShiftRule_Add(listShiftRuleInfo);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long AttRule_ShiftRule_Change(List<ShiftRulesInfo> listShiftRuleInfo)
        {
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // Updates from the ShiftRulesInfo list in one call.
            ret = _dao.AttRule_ShiftRule_Change(listShiftRuleInfo);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long AttRule_ShiftRule_Reset(long retRuleID, long defaultRuleID)
        {
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // retRuleID and defaultRuleID are forwarded in that order.
            ret = _dao.AttRule_ShiftRule_Reset(retRuleID, defaultRuleID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        #endregion


        #region Rule UnNormalDay Operations
        public void GetUnnormalDayInfoByRuleID(long ruleID, ref AttRuleInfo attRule)
        {
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // ref attRule again, for the unnormal day section.
            _dao.GetUnnormalDayInfoByRuleID(ruleID, ref attRule);
            DaoManager.Release_DbConnection(conn);
        }

        public long AttRule_UnNormalDay_Add(List<UnNormalDayInfo> ListUnNormalDay)
        {
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // Adds the whole UnNormalDayInfo list in one call.
            ret = _dao.AttRule_UnNormalDay_Add(ListUnNormalDay);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long AttRule_UnNormalDay_Delete(List<UnNormalDayInfo> listUnNormalDay)
        {
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // This section deletes by list, while the late and early sections delete by ruleID.
            ret = _dao.AttRule_UnNormalDay_Delete(listUnNormalDay);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        public long AttRule_UnNormalDay_Change(List<UnNormalDayInfo> listUnNormalDay)
        {
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // Updates from the UnNormalDayInfo list in one call.
            ret = _dao.AttRule_UnNormalDay_Change(listUnNormalDay);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        /// <summary>
        /// 恢复考勤类规则为默认格式
        /// </summary>
        /// <param name="ruleID">要恢复的考勤规则id</param>
        /// <param name="defaultRuleID">默认考勤规则id</param>
        /// <returns></returns>
        public long AttRule_UnNormalDay_ReSet(long ruleID, long defaultRuleID)
        {
            // ruleID and defaultRuleID are forwarded in that order, and the DAO's code is
            // returned.
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            ret = _dao.AttRule_UnNormalDay_ReSet(ruleID, defaultRuleID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        #endregion

        #region Rule Late Operations
        public void GetLateLevelInfoByRuleID(long ruleID, ref AttRuleInfo attRule)
        {
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // ref attRule again, for the late level section.
            _dao.GetLateLevelInfoByRuleID(ruleID, ref attRule);
            DaoManager.Release_DbConnection(conn);
        }

        public long AttRule_LaterLevel_Add(List<LateLevelInfo> listLateLevelInfo)
        {
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // Adds the whole LateLevelInfo list in one call.
            ret = _dao.AttRule_LaterLevel_Add(listLateLevelInfo);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long AttRule_LaterLevel_Delete(long ruleID)
        {
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // Deletes by ruleID rather than by list.
            ret = _dao.AttRule_LaterLevel_Delete(ruleID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        public long AttRule_LaterLevel_Change(List<LateLevelInfo> listLateLevelInfo)
        {
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // Updates from the LateLevelInfo list in one call.
            ret = _dao.AttRule_LaterLevel_Change(listLateLevelInfo);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long AttRule_LateLevel_Reset(long retRuleID, long defaultRuleID)
        {
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // Reset pair, forwarded in the order retRuleID, defaultRuleID.
            ret = _dao.AttRule_LateLevel_Reset(retRuleID, defaultRuleID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        #endregion

        #region Rule LeaveEarly Operations

        public void GetLeaveEarlyInfoByRuleID(long ruleID, ref AttRuleInfo attRule)
        {
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // ref attRule again, for the leave early section.
            _dao.GetLeaveEarlyInfoByRuleID(ruleID, ref attRule);
            DaoManager.Release_DbConnection(conn);
        }

        public long AttRule_EarlyLevel_Add(List<LeaveEarlyLevelInfo> listLeaveEarlyLevelInfo)
        {
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // Adds the whole LeaveEarlyLevelInfo list in one call.
            ret = _dao.AttRule_EarlyLevel_Add(listLeaveEarlyLevelInfo);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long AttRule_EarlyLevel_Delete(long ruleID)
        {
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // Deletes by ruleID, like the late level delete.
            ret = _dao.AttRule_EarlyLevel_Delete(ruleID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        public long AttRule_EarlyLevel_Change(List<LeaveEarlyLevelInfo> listLeaveEarlyLevelInfo)
        {
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // Updates from the LeaveEarlyLevelInfo list in one call.
            ret = _dao.AttRule_EarlyLevel_Change(listLeaveEarlyLevelInfo);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long AttRule_EarlyLevel_Reset(long retRuleID, long defaultRuleID)
        {
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // Reset pair, forwarded in the order retRuleID, defaultRuleID.
            ret = _dao.AttRule_EarlyLevel_Reset(retRuleID, defaultRuleID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        #endregion

        #region Rule OutShiftRatio Operations

        public void GetOutShiftRatioInfoByRuleID(long ruleID, ref AttRuleInfo attRule)
        {
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // ref attRule again, for the out shift ratio section.
            _dao.GetOutShiftRatioInfoByRuleID(ruleID, ref attRule);
            DaoManager.Release_DbConnection(conn);
        }

        public long AttRule_OutShiftRatio_Add(List<OutShiftRatioInfo> listOutShiftRatioInfo)
        {
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // Adds the whole OutShiftRatioInfo list in one call.
            ret = _dao.AttRule_OutShiftRatio_Add(listOutShiftRatioInfo);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long AttRule_OutShiftRatio_Change(List<OutShiftRatioInfo> listOutShiftRatio)
        {
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // Updates from the OutShiftRatioInfo list in one call.
            ret = _dao.AttRule_OutShiftRatio_Change(listOutShiftRatio);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long AttRule_OutShiftRatio_Delete(List<OutShiftRatioInfo> listOutShiftRatio)
        {
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // Deletes by list, like the unnormal day section.
            ret = _dao.AttRule_OutShiftRatio_Delete(listOutShiftRatio);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long AttRule_OutShiftRatio_Reset(long retRuleID, long defaultRuleID)
        {
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // Reset pair, forwarded in the order retRuleID, defaultRuleID.
            ret = _dao.AttRule_OutShiftRatio_Reset(retRuleID, defaultRuleID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        #endregion

        #region Rule VacationShiftRatio Operations

        public void GetVacationShiftRatioInfoByRuleID(long ruleID, ref AttRuleInfo attRule)
        {
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // ref attRule again, for the vacation ratio section.
            _dao.GetVacationShiftRatioInfoByRuleID(ruleID, ref attRule);
            DaoManager.Release_DbConnection(conn);
        }

        public long AttRule_VacationShiftRatio_Add(List<VacationShiftRatioInfo> listVacationShiftRatio)
        {
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // Adds the whole VacationShiftRatioInfo list in one call.
            ret = _dao.AttRule_VacationShiftRatio_Add(listVacationShiftRatio);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long AttRule_VacationShiftRatio_Change(List<VacationShiftRatioInfo> listVacationRatio)
        {
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // Updates from the VacationShiftRatioInfo list in one call.
            ret = _dao.AttRule_VacationShiftRatio_Change(listVacationRatio);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long AttRule_VacationShiftRatio_Delete(List<VacationShiftRatioInfo> listVacationRatio)
        {
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // Deletes by list in one call.
            ret = _dao.AttRule_VacationShiftRatio_Delete(listVacationRatio);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long AttRule_VacationShiftRation_Reset(long retRuleID, long defaultRuleID)
        {
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // The member name ends in Ration, unlike its neighbours. The reset pair is forwarded
            // in the order retRuleID, defaultRuleID.
            ret = _dao.AttRule_VacationShiftRation_Reset(retRuleID, defaultRuleID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        #endregion

        #region Rule OverTimeShiftRatio Operations

        public void GetOverTimeShiftRationInfoByRuleID(long ruleID, ref AttRuleInfo attRule)
        {
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // ref attRule again, for the overtime ratio section.
            _dao.GetOverTimeShiftRationInfoByRuleID(ruleID, ref attRule);
            DaoManager.Release_DbConnection(conn);
        }

        public long AttRule_OverTimeShiftRatio_Add(List<OverTimeShiftRatioInfo> listOverTimeShiftRatio)
        {
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // Adds the whole OverTimeShiftRatioInfo list in one call.
            ret = _dao.AttRule_OverTimeShiftRatio_Add(listOverTimeShiftRatio);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long AttRule_OverTimeShiftRatio_Change(List<OverTimeShiftRatioInfo> listOverTimeRatio)
        {
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // Updates from the OverTimeShiftRatioInfo list in one call.
            ret = _dao.AttRule_OverTimeShiftRatio_Change(listOverTimeRatio);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long AttRule_OverTimeShiftRatio_Delete(List<OverTimeShiftRatioInfo> listOverTimeRatio)
        {
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // Deletes by list in one call.
            ret = _dao.AttRule_OverTimeShiftRatio_Delete(listOverTimeRatio);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long AttRule_OverTimeShiftRatio_Reset(long retRuleID, long defaultRuleID)
        {
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // Reset pair, forwarded in the order retRuleID, defaultRuleID.
            ret = _dao.AttRule_OverTimeShiftRatio_Reset(retRuleID, defaultRuleID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        #endregion

        #region Rule ReportItem Operations
        public void GetReportItemInfoByRuleID(long ruleID, ref AttRuleInfo attRule)
        {
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // ref attRule again, for the report item section.
            _dao.GetReportItemInfoByRuleID(ruleID, ref attRule);
            DaoManager.Release_DbConnection(conn);
        }

        public long AttRule_ReportItem_Add(List<ReportItemInfo> listReportItemInfo)
        {
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // Adds the whole ReportItemInfo list in one call.
            ret = _dao.AttRule_ReportItem_Add(listReportItemInfo);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long AttRule_ReportItem_Reset(long retRuleID, long defaultRuleID)
        {
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // Reset pair, forwarded in the order retRuleID, defaultRuleID.
            ret = _dao.AttRule_ReportItem_Reset(retRuleID, defaultRuleID);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long AttRule_ReportItem_Change(List<ReportItemInfo> listReportItemInfo)
        {
            long ret;
            IRuleDao _dao;
            IExecuteSql conn = DaoManager.GetRuleDao(out _dao);
            // Updates from the ReportItemInfo list in one call.
            ret = _dao.AttRule_ReportItem_Change(listReportItemInfo);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        #endregion

        #endregion

        #region IversionDao Members

        public long Admin_hasVersionTable(out bool hasVersion)
        {
            // hasVersion comes back as a separate bool out, apart from the status code.
            long ret;
            IversionDao _dao;
            IExecuteSql conn = DaoManager.GetVersionDao(out _dao);
            ret = _dao.Admin_hasVersionTable(out hasVersion);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        /// <summary>
        /// 执行sql脚本 支持多行执行
        /// </summary>
        /// <param name="strSql"></param>
        /// <returns>是否执行成功</returns>
        public long ExcuteSqlScript(string[] strSql)
        {
            // The whole script array goes to the DAO in one call, so every statement runs over the
            // same borrowed connection.
            long ret;
            IversionDao _dao;
            IExecuteSql conn = DaoManager.GetVersionDao(out _dao);
            ret = _dao.ExcuteSqlScript(strSql);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long GetDbVersion(out long dbVersion)
        {
            // dbVersion is a long out, set by the DAO.
            long ret;
            IversionDao _dao;
            IExecuteSql conn = DaoManager.GetVersionDao(out _dao);
            ret = _dao.GetDbVersion(out dbVersion);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public long Update_LockStatus(int status)
        {
            // The int status is forwarded as received, and the DAO's code is returned.
            long ret;
            IversionDao _dao;
            IExecuteSql conn = DaoManager.GetVersionDao(out _dao);
            ret = _dao.Update_LockStatus(status);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }

        public void Get_LockStatus()
        {
            // The connection is released in finally, so it goes back even when the DAO call
            // throws; the exception is then rethrown to the caller.
            IversionDao _dao;
            IExecuteSql conn = DaoManager.GetVersionDao(out _dao);
            try
            {
                _dao.Get_LockStatus();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                DaoManager.Release_DbConnection(conn);
            }
        }

        /// <summary>
        /// 调用存储过程创建数据库以及表
        /// </summary>
        /// <param name="dbName"></param>
        /// <param name="mdfPath"></param>
        /// <returns>是否执行成功</returns>
        public long CreateDataBase(string dbName, string mdfPath)
        {
            // dbName and mdfPath reach the DAO unchanged, and its code is returned.
            long ret;
            IversionDao _dao;
            IExecuteSql conn = DaoManager.GetVersionDao(out _dao);
            ret = _dao.CreateDataBase(dbName, mdfPath);
            DaoManager.Release_DbConnection(conn);
            return ret;
        }
        #endregion

        #region IReportDao 成员

        public void GetAbnormal(CalculateCondition calculateCondition, out DataTable dt)
        {
            // Fills dt with the abnormal rows for the condition. There is no status code, so
            // failures arrive only as exceptions.
            IReportDao _dao;
            IExecuteSql conn = DaoManager.GetReportDao(out _dao);
            _dao.GetAbnormal(calculateCondition, out dt);
            DaoManager.Release_DbConnection(conn);
        }

        public void GetReportData(CalculateCondition calculateCondition, out DataTable dataTable)
        {
            // Fills dataTable for the condition, again with no status code.
            IReportDao _dao;
            IExecuteSql conn = DaoManager.GetReportDao(out _dao);
            _dao.GetReportData(calculateCondition, out dataTable);
            DaoManager.Release_DbConnection(conn);
        }

        #endregion

        #region IRemoteInterface.IRemoteFile Members

        private string GetUpdateFileFullPath(string fileName)
        {
            // Resolves a client-supplied update file name to a full path and refuses any result
            // outside the update folder. Path.GetFullPath collapses .. segments before the prefix
            // test. A rooted fileName makes Path.Combine return fileName itself, which then fails
            // the test.
            string basePath = Path.GetFullPath(updateFilePath);
            // Backslashes become forward slashes first, so sub\a.dll resolves to the update folder
            // plus sub\a.dll and passes the test. ..\a.dll resolves to the executable's own folder
            // and is refused.
            string fullPath = Path.GetFullPath(Path.Combine(basePath, fileName.Replace('\\', '/')));
            // The trailing separator keeps a sibling folder whose name merely starts with
            // UpdateSoftWare, such as UpdateSoftWare2, from passing the test.
            string prefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? basePath : basePath + Path.DirectorySeparatorChar;
            // Comparison ignores case. A refused name raises UnauthorizedAccessException, although
            // its message uses the file-not-found text.
            if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                throw new UnauthorizedAccessException(ResPub.Att_ServerImpl_FileNotFind + ": " + fileName);
            return fullPath;
        }

        public void AppendChunk(string FileName, byte[] buffer, long Offset)
        {
            // Writes one chunk of an uploaded update file at Offset. The client sends chunks in
            // order, starting at 0; with 16384-byte chunks the offsets are 0, 16384, 32768 and so
            // on.
            string filepath = GetUpdateFileFullPath(FileName);
            // Offset 0 creates the file or truncates an existing one to empty, and Close frees the
            // handle before the stream below opens it again.
            if (Offset == 0)
                File.Create(filepath).Close();
            // FileMode.Open requires the file to exist, so a chunk with a nonzero offset for a
            // file that has never received offset 0 fails here. FileShare.Read lets readers open
            // the file while the chunk is written.
            using (FileStream fs = new FileStream(filepath, FileMode.Open, FileAccess.ReadWrite, FileShare.Read))
            {
                // Seek places the write at Offset, and the whole buffer is written from there.
                fs.Seek(Offset, SeekOrigin.Begin);
                fs.Write(buffer, 0, buffer.Length);
            }
        }

        public byte[] DownloadChunk(string clientID, string FileName, long Offset, int BufferSize)
        {
            // Reads at most BufferSize bytes of an update file from Offset and returns exactly the
            // bytes read. The name goes through the same folder check as uploads.
            string filepath = GetUpdateFileFullPath(FileName);
            if (!File.Exists(filepath))
                throw new Exception(ResPub.Att_ServerImpl_FileNotFind + ": " + filepath);

            long fileLength = new FileInfo(filepath).Length;
            // Offset equal to the file length is allowed and returns an empty array, because Read
            // then reports 0 bytes; only offsets past the end throw.
            if (Offset > fileLength)
                throw new Exception(ResPub.Att_ServerImpl_InvalidatePosition + ": " + String.Format(ResPub.Att_ServerImpl_DownHint, fileLength, Offset));

            try
            {
                byte[] result;
                int readLength;
                using (FileStream fs = new FileStream(filepath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    fs.Seek(Offset, SeekOrigin.Begin);
                    // Example: for a 40000-byte file, BufferSize 16384 and Offset 32768, Read
                    // returns 7232, so the branch below copies those 7232 bytes into a shorter
                    // array.
                    result = new byte[BufferSize];
                    readLength = fs.Read(result, 0, BufferSize);
                }
                // A short read happens only at the end of the file here. Trimming the array lets
                // the client use its length as the count of real bytes.
                if (readLength != BufferSize)
                {
                    byte[] temp = new byte[readLength];
                    Array.Copy(result, temp, readLength);
                    return temp;
                }
                return result;
            }
            catch (Exception ex)
            {
                // Any read failure is rethrown as a plain Exception that keeps only the original
                // message, not the original type.
                throw new Exception(ResPub.Att_ServerImpl_ReadFileError + ": " + ex.Message);
            }

        }

        /// <summary>
        /// 得到文件大小
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public long GetFileSize(string FileName)
        {
            // Returns the byte length of a file under the update folder, after the same folder
            // check used for chunk transfers.
            string filepath = GetUpdateFileFullPath(FileName);
            if (!File.Exists(filepath))
            {
                throw new Exception(ResPub.Att_ServerImpl_FileNotFind + ": " + filepath);
            }

            return new FileInfo(filepath).Length;
        }

        /// <summary>
        /// 得到服务实列升级文件夹里的文件
        /// </summary>
        /// <returns></returns>
        public string[] GetFilesList()
        {
            // Lists only the top-level files of the update folder and returns their names without
            // paths. Directory.GetFiles throws if the folder does not exist.
            List<string> list = new List<string>();
            foreach (string file in Directory.GetFiles(updateFilePath))
            {
                list.Add(Path.GetFileName(file));
            }
            // Copies the list into an array of the same length, keeping the order
            // Directory.GetFiles returned.
            string[] FilesList = new string[list.Count];

            for (var i = 0; i < list.Count; i++)
            {
                FilesList[i] = list[i];
            }
            return FilesList;
        }

        /// <summary>
        /// 获取客户端最大交互长度
        /// </summary>
        /// <returns></returns>
        public long GetMaxRequestLength()
        {
            try
            {
                // Always returns the constant 0x4000, which is 16384, for every caller.
                return 0x4000;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.GetType().Name + ": " + ex.Message);
            }
        }

        /// <summary>
        /// 返回服务器端要升级的版本号
        /// </summary>
        /// <returns>返回一个版本号string</returns>
        public string GetLatestVersion()
        {
            // Returns the ProductVersion of the running server executable, so the version offered
            // to clients changes only when the server itself is replaced.
            return Application.ProductVersion;
        }

        /// <summary>
        /// 读取要升级的事项
        /// </summary>
        /// <returns></returns>
        public string GetUpdateDescription()
        {
            // Reads ReadRemoteUpdate.txt from the update folder as UTF-8. The name is fixed, so it
            // does not go through GetUpdateFileFullPath, and a missing file throws.
            return File.ReadAllText(Path.Combine(updateFilePath, "ReadRemoteUpdate.txt"), Encoding.UTF8);
        }

        /// <summary>
        /// 文件是否存在
        /// </summary>
        /// <returns></returns>
        public bool UpdateFileIsExist()
        {
            // Checks for Update.zip in the update folder, joining the path with a backslash rather
            // than Path.Combine.
            return File.Exists(updateFilePath + "\\Update.zip");
        }
        #endregion

        #region IReportDefine 成员

        /// <summary>
        /// 获得报表信息
        /// </summary>
        /// <returns></returns>
        public void GetReportInfo(out Dictionary<string, ReportInfo> dicReprotInfo)
        {
            // Fills the dictionary of ReportInfo keyed by string through out. There is no status
            // code, so failures show only as exceptions.
            IReportDefineDao _dao;
            IExecuteSql conn = DaoManager.GetReportDefineDao(out _dao);
            _dao.GetReportInfo(out dicReprotInfo);
            DaoManager.Release_DbConnection(conn);
        }

        /// <summary>
        /// 删除报表
        /// </summary>
        /// <param name="reportID"></param>
        public void DeleteReport(string reportID)
        {
            // Deletes one report by its string reportID through the report define DAO.
            IReportDefineDao _dao;
            IExecuteSql conn = DaoManager.GetReportDefineDao(out _dao);
            _dao.DeleteReport(reportID);
            DaoManager.Release_DbConnection(conn);
        }

        /// <summary>
        /// 根据报表ID删除Where字段
        /// </summary>
        /// <param name="reportID"></param>
        public void DeleteConditionByReportID(string reportID)
        {
            // Deletes the condition rows for reportID. The caller decides whether to call it
            // alongside DeleteReport.
            IReportDefineDao _dao;
            IExecuteSql conn = DaoManager.GetReportDefineDao(out _dao);
            _dao.DeleteConditionByReportID(reportID);
            DaoManager.Release_DbConnection(conn);
        }

        /// <summary>
        /// 根据报表ID删除表关系表的信息
        /// </summary>
        /// <param name="reportID"></param>
        public void DeleteTableJoinByReportID(string reportID)
        {
            // Deletes the table join rows for reportID, again as a separate call.
            IReportDefineDao _dao;
            IExecuteSql conn = DaoManager.GetReportDefineDao(out _dao);
            _dao.DeleteTableJoinByReportID(reportID);
            DaoManager.Release_DbConnection(conn);
        }

        /// <summary>
        /// 保存Where字段信息
        /// </summary>
        /// <param name="listReportWhere"></param>
        public void SaveCondition(List<ReportInfoWhere> listReportWhere)
        {
            // Saves the whole ReportInfoWhere list in one call.
            IReportDefineDao _dao;
            IExecuteSql conn = DaoManager.GetReportDefineDao(out _dao);
            _dao.SaveCondition(listReportWhere);
            DaoManager.Release_DbConnection(conn);
        }

        /// <summary>
        /// 保存表关系
        /// </summary>
        /// <param name="listReportTableJoin"></param>
        public void SaveTableJoin(List<ReportTableJoin> listReportTableJoin)
        {
            // Saves the whole ReportTableJoin list in one call.
            IReportDefineDao _dao;
            IExecuteSql conn = DaoManager.GetReportDefineDao(out _dao);
            _dao.SaveTableJoin(listReportTableJoin);
            DaoManager.Release_DbConnection(conn);
        }

        /// <summary>
        /// 保存报表信息至数据库
        /// </summary>
        /// <param name="reportInfo"></param>
        public void SaveReport(ReportInfo reportInfo)
        {
            // Saves one ReportInfo. Conditions and joins are saved through their own members.
            IReportDefineDao _dao;
            IExecuteSql conn = DaoManager.GetReportDefineDao(out _dao);
            _dao.SaveReport(reportInfo);
            DaoManager.Release_DbConnection(conn);
        }

        /// <summary>
        /// 根据数据取数
        /// </summary>
        /// <param name="reportInfo"></param>
        /// <returns></returns>
        public DataTable GetDtByStr(ReportInfo reportInfo)
        {
            // Returns the DataTable the DAO builds from reportInfo.
            IReportDefineDao _dao;
            IExecuteSql conn = DaoManager.GetReportDefineDao(out _dao);
            DataTable dt = _dao.GetDtByStr(reportInfo);
            DaoManager.Release_DbConnection(conn);
            return dt;
        }

        /// <summary>
        /// 验证报表
        /// </summary>
        /// <param name="strSql"></param>
        /// <returns></returns>
        public bool valiDateReport(string strSql)
        {
            // Returns the DAO's bool for strSql as it is.
            IReportDefineDao _dao;
            IExecuteSql conn = DaoManager.GetReportDefineDao(out _dao);
            bool bl = _dao.valiDateReport(strSql);
            DaoManager.Release_DbConnection(conn);
            return bl;
        }

        /// <summary>
        /// 获得数据库表信息
        /// </summary>
        /// <param name="DBTableInfo"></param>
        /// <returns></returns>
        public long GetDBTableInfo(out List<DBTable> DBTableInfo)
        {
            // Fills the DBTable list through out and returns the DAO's code.
            IReportDefineDao _dao;
            IExecuteSql conn = DaoManager.GetReportDefineDao(out _dao);
            long returnvalue = _dao.GetDBTableInfo(out DBTableInfo);
            DaoManager.Release_DbConnection(conn);
            return returnvalue;
        }

        /// <summary>
        /// 获得数据库原子属性信息
        /// </summary>
        /// <param name="DBItemInfo"></param>
        /// <returns></returns>
        public long GetDBItemInfo(out List<DBAtomItem> DBItemInfo)
        {
            // Fills the DBAtomItem list through out and returns the DAO's code.
            IReportDefineDao _dao;
            IExecuteSql conn = DaoManager.GetReportDefineDao(out _dao);
            long returnvalue = _dao.GetDBItemInfo(out DBItemInfo);
            DaoManager.Release_DbConnection(conn);
            return returnvalue;
        }

        /// <summary>
        /// 获得数据库计算公式信息
        /// </summary>
        /// <param name="DBFuctionInfo"></param>
        /// <returns></returns>
        public long GetDBFunctionInfo(out List<DBFunction> DBFuctionInfo)
        {
            // Fills the DBFunction list through out and returns the DAO's code.
            IReportDefineDao _dao;
            IExecuteSql conn = DaoManager.GetReportDefineDao(out _dao);
            long returnvalue = _dao.GetDBFunctionInfo(out DBFuctionInfo);
            DaoManager.Release_DbConnection(conn);
            return returnvalue;
        }

        /// <summary>
        /// 获得报表背景色信息
        /// </summary>
        /// <param name="ReportBackgroundColorInfo"></param>
        /// <returns></returns>
        public long GetReportBackgroundColor(out List<ReportBackgroundColor> ReportBackgroundColorInfo)
        {
            // Fills the ReportBackgroundColor list through out and returns the DAO's code.
            IReportDefineDao _dao;
            IExecuteSql conn = DaoManager.GetReportDefineDao(out _dao);
            long returnvalue = _dao.GetReportBackgroundColor(out ReportBackgroundColorInfo);
            DaoManager.Release_DbConnection(conn);
            return returnvalue;
        }

        /// <summary>
        /// 获得表关系
        /// </summary>
        /// <param name="DBTableRelationsInfo"></param>
        /// <returns></returns>
        public long GetTableRelations(out List<DBTableRelations> DBTableRelationsInfo)
        {
            // Fills the DBTableRelations list through out and returns the DAO's code.
            IReportDefineDao _dao;
            IExecuteSql conn = DaoManager.GetReportDefineDao(out _dao);
            long returnvalue = _dao.GetTableRelations(out DBTableRelationsInfo);
            DaoManager.Release_DbConnection(conn);
            return returnvalue;
        }

        /// <summary>
        /// 获得原子属性是可表达式时该属性列表
        /// </summary>
        /// <param name="DBExpressCalcutedInfo"></param>
        /// <returns></returns>
        public long GetDBExpressCalcutedInfo(out List<DBExpressCalcuted> DBExpressCalcutedInfo)
        {
            // Fills the DBExpressCalcuted list through out and returns the DAO's code.
            IReportDefineDao _dao;
            IExecuteSql conn = DaoManager.GetReportDefineDao(out _dao);
            long returnvalue = _dao.GetDBExpressCalcutedInfo(out DBExpressCalcutedInfo);
            DaoManager.Release_DbConnection(conn);
            return returnvalue;
        }

        /// <summary>
        /// 获得时间加减信息
        /// </summary>
        /// <param name="DBCalInfo"></param>
        /// <returns></returns>
        public long GetDBCalInfo(out List<DBCal> DBCalInfo)
        {
            // Fills the DBCal list through out and returns the DAO's code.
            IReportDefineDao _dao;
            IExecuteSql conn = DaoManager.GetReportDefineDao(out _dao);
            long returnvalue = _dao.GetDBCalInfo(out DBCalInfo);
            DaoManager.Release_DbConnection(conn);
            return returnvalue;
        }

        /// <summary>
        /// 获得数据连接方式信息
        /// </summary>
        /// <param name="DBJoinInfo"></param>
        /// <returns></returns>
        public long GetDBJoinInfo(out List<DBJoin> DBJoinInfo)
        {
            // Fills the DBJoin list through out and returns the DAO's code.
            IReportDefineDao _dao;
            IExecuteSql conn = DaoManager.GetReportDefineDao(out _dao);
            long returnvalue = _dao.GetDBJoinInfo(out DBJoinInfo);
            DaoManager.Release_DbConnection(conn);
            return returnvalue;
        }

        /// <summary>
        /// 获得可以连接的表集合，字符串以','分隔
        /// </summary>
        /// <param name="DBSameTableInfo"></param>
        /// <returns></returns>
        public long GetDBSameTableInfo(out List<DBSameTableInfo> DBSameTableInfo)
        {
            // Fills the DBSameTableInfo list through out and returns the DAO's code.
            IReportDefineDao _dao;
            IExecuteSql conn = DaoManager.GetReportDefineDao(out _dao);
            long returnvalue = _dao.GetDBSameTableInfo(out DBSameTableInfo);
            DaoManager.Release_DbConnection(conn);
            return returnvalue;
        }

        //根据数据源类型和数据类型获得Double类型
        public object GetDbDataTypeByNumber(int dataType)
        {
            // The answer comes from the IExecuteSql connection that GetReportDefineDao hands out,
            // not from the report DAO, so it follows the kind of database behind that connection.
            IReportDefineDao _dao;
            IExecuteSql conn = DaoManager.GetReportDefineDao(out _dao);
            object o = conn.GetDbDataTypeByNumber(dataType);
            DaoManager.Release_DbConnection(conn);
            return o;
        }

        //获取数据源类型和数据类型所有组合所对应的Double类型
        public Dictionary<string, int> GetAllDbDataType()
        {
            // Also answered by the connection itself, as in GetDbDataTypeByNumber.
            IReportDefineDao _dao;
            IExecuteSql conn = DaoManager.GetReportDefineDao(out _dao);
            Dictionary<string, int> dic = conn.GetAllDbDataType();
            DaoManager.Release_DbConnection(conn);
            return dic;
        }

        public string GetCastStr(string columnName, int dbType, int len)
        {
            // Builds the cast text on the connection, so the produced string follows that
            // connection's database kind.
            IReportDefineDao _dao;
            IExecuteSql conn = DaoManager.GetReportDefineDao(out _dao);
            string str = conn.GetCastStr(columnName, dbType, len);
            DaoManager.Release_DbConnection(conn);
            return str;
        }

        public int GetIDByName(string strType)
        {
            // Maps strType to an id through the connection itself.
            IReportDefineDao _dao;
            IExecuteSql conn = DaoManager.GetReportDefineDao(out _dao);
            int id = conn.GetIDByName(strType);
            DaoManager.Release_DbConnection(conn);
            return id;
        }


        /// <summary>
        /// 删除数据库自定义属性
        /// </summary>
        /// <param name="dbItem"></param>
        /// <param name="isModify"></param>
        public void RemoveDbItem(DBItem dbItem, bool isModify)
        {
            // isModify is forwarded with dbItem, and nothing is returned.
            IReportDefineDao _dao;
            IExecuteSql conn = DaoManager.GetReportDefineDao(out _dao);
            _dao.RemoveDbItem(dbItem, isModify);
            DaoManager.Release_DbConnection(conn);
        }

        /// <summary>
        /// 保存数据库自定义属性
        /// </summary>
        /// <param name="dbItem"></param>
        public void SaveDbItem(DBItem dbItem)
        {
            // Saves one DBItem. Nothing is returned.
            IReportDefineDao _dao;
            IExecuteSql conn = DaoManager.GetReportDefineDao(out _dao);
            _dao.SaveDbItem(dbItem);
            DaoManager.Release_DbConnection(conn);
        }

        /// <summary>
        /// 读取数据库中所有自定义属性
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, DBItem> GetAllDBItemInfo()
        {
            // Returns the DBItem dictionary keyed by string directly.
            IReportDefineDao _dao;
            IExecuteSql conn = DaoManager.GetReportDefineDao(out _dao);
            Dictionary<string, DBItem> dic = _dao.GetAllDBItemInfo();
            DaoManager.Release_DbConnection(conn);
            return dic;
        }

        /// <summary>
        /// 获取数据库原子属性
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, DBAtomItem> GetAllAtomItem()
        {
            // Returns the DBAtomItem dictionary keyed by string directly.
            IReportDefineDao _dao;
            IExecuteSql conn = DaoManager.GetReportDefineDao(out _dao);
            Dictionary<string, DBAtomItem> dic = _dao.GetAllAtomItem();
            DaoManager.Release_DbConnection(conn);
            return dic;
        }

        /// <summary>
        /// 获取数据库常量属性
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, DBConstantItem> GetAllConstantItem()
        {
            // Returns the DBConstantItem dictionary keyed by string directly.
            IReportDefineDao _dao;
            IExecuteSql conn = DaoManager.GetReportDefineDao(out _dao);
            Dictionary<string, DBConstantItem> dic = _dao.GetAllConstantItem();
            DaoManager.Release_DbConnection(conn);
            return dic;
        }

        /// <summary>
        /// 获取数据库函数属性
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, DBFunctionItem> GetAllFunctionItemInfo()
        {
            // Returns the DBFunctionItem dictionary keyed by string directly.
            IReportDefineDao _dao;
            IExecuteSql conn = DaoManager.GetReportDefineDao(out _dao);
            Dictionary<string, DBFunctionItem> dic = _dao.GetAllFunctionItemInfo();
            DaoManager.Release_DbConnection(conn);
            return dic;
        }

        /// <summary>
        /// 获取数据库表达式属性
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, DBExpressCalcutedItem> GetAllExpressItemInfo()
        {
            // Returns the DBExpressCalcutedItem dictionary keyed by string directly.
            IReportDefineDao _dao;
            IExecuteSql conn = DaoManager.GetReportDefineDao(out _dao);
            Dictionary<string, DBExpressCalcutedItem> dic = _dao.GetAllExpressItemInfo();
            DaoManager.Release_DbConnection(conn);
            return dic;
        }

        /// <summary>
        /// 获取数据库Cast属性
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, DBCastItem> GetAllCastInfo()
        {
            // Returns the DBCastItem dictionary keyed by string directly.
            IReportDefineDao _dao;
            IExecuteSql conn = DaoManager.GetReportDefineDao(out _dao);
            Dictionary<string, DBCastItem> dic = _dao.GetAllCastInfo();
            DaoManager.Release_DbConnection(conn);
            return dic;
        }

        /// <summary>
        /// 获取数据库Case属性
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, DBCaseItem> GetAllCaseInfo()
        {
            // Returns the DBCaseItem dictionary keyed by string directly.
            IReportDefineDao _dao;
            IExecuteSql conn = DaoManager.GetReportDefineDao(out _dao);
            Dictionary<string, DBCaseItem> dic = _dao.GetAllCaseInfo();
            DaoManager.Release_DbConnection(conn);
            return dic;
        }

        /// <summary>
        /// 获取数据库Case具体信息
        /// </summary>
        /// <returns></returns>
        public void GetAllCaseWhenInfo(out Dictionary<string, Dictionary<string, string>> caseThenWhen)
        {
            // Fills a two-level string dictionary through out. Each outer key maps to its own
            // inner string-to-string dictionary.
            IReportDefineDao _dao;
            IExecuteSql conn = DaoManager.GetReportDefineDao(out _dao);
            _dao.GetAllCaseWhenInfo(out caseThenWhen);
            DaoManager.Release_DbConnection(conn);
        }

        /// <summary>
        /// 组织选中的属性列，需要从哪些表取数及表的连接关系
        /// </summary>
        /// <param name="sourceReportInfo"></param>
        /// <returns></returns>
        public ReportInfo CreateDataTable(ReportInfo sourceReportInfo)
        {
            // Passes sourceReportInfo to the DAO and returns the ReportInfo it produces. Whether
            // that is the same object or a new one is up to the DAO.
            IReportDefineDao _dao;
            IExecuteSql conn = DaoManager.GetReportDefineDao(out _dao);
            ReportInfo ri = _dao.CreateDataTable(sourceReportInfo);
            DaoManager.Release_DbConnection(conn);
            return ri;
        }
        #endregion
    }
}
