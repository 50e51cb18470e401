/*
 * Covers punch records: adding one record or a list, removing, changing image status and querying.
 * Single adds also hand back a bool through out isNewRcd. List adds take the list by ref, so the
 * caller's variable may point to a different list afterwards. Rcd_GetByEmpIdAndTime returns RcdRet
 * lists grouped in a Dictionary keyed by long.
 */
using System;
using System.Collections.Generic;
using Brilator.KMS.Domain;
using Brilator.KMS.Types;

namespace Brilator.KMS.DAO
{
    public interface IRcdDao
    {
        long Rcd_Add(RcdInfo rcdObj, bool isManual, AdminInfo admInfo, out bool isNewRcd);
        long Rcd_AddList(ref List<RcdInfo> rcdList);
        long Rcd_Add_EmpToShift(RcdInfo rcdObj, bool isManual, AdminInfo admInfo, out bool isNewRcd);
        long Rcd_AddList_EmpToShift(ref List<RcdInfo> listRcd);
        long Rcd_RemoveByID(long rcdID);
        long Rcd_RemoveByDate(DateTime beginDate, DateTime endDate, AdminInfo admInfo);
        long Rcd_RemoveAll();
        long Rcd_ModifyImgStatus(List<long> rcdIDList, IMG_STATUS imgStatus);
        long Rcd_GetByID(long RcdID, bool withImg, out RcdInfo rcdObj);
        long Rcd_GetByCondition(RcdQueryCondition rcdCondition, out List<RcdInfo> listRcd, bool isAllEMp,int? onlineUserAdminID);
        long Rcd_GetByEmpIdAndTime(CalculateCondition calculatedCondition, RCD_ISVALIDATE isValidate, out Dictionary<long, List<RcdRet>> dicListRcd);
        int CancelCardOP(long OPID, AdminInfo admInfo);
    }
}
