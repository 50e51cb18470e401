/*
 * Covers devices and device administrators, with add, remove, modify and get members that return a
 * long and hand rows back through out parameters. Dev_Add and Dev_GetAll also take a nullable
 * online admin ID.
 */
using System.Collections.Generic;
using Brilator.KMS.Domain;

namespace Brilator.KMS.DAO
{
    public interface IDevDao
    {
        long Dev_Add(DevInfo DevObj, int? onlineUserAdminID);
        long Dev_RemoveByID(long DevID);
        long Dev_RemoveAll();
        long Dev_Modify(DevInfo DevObj);
        long Dev_GetByID(long DevID, out DevInfo DevObj);
        long Dev_GetAll(out List<DevInfo> DevList, int? onlineUserAdminID);
        long DevAdmin_Add(DevAdminInfo devAdmin);
        long DevAdmin_RemoveByID(long devAdminID);
        long DevAdmin_Modify(DevAdminInfo devAdmin);
        long DevAdmin_GetByID(long devAdminID, out DevAdminInfo devAdmin);
        long DevAdmin_GetByCondition(string condition, out List<DevAdminInfo> devAdmin);
        long DevAdmin_GetAll(out List<DevAdminInfo> devAdminList);
    }
}
