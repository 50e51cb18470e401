/*
 * Stores devices, the per-device DEVADMIN records and the ADMINDEVICE grants that limit which
 * devices an admin sees. Adding a device can grant it to the online admin in the same transaction.
 * Listing with an admin ID joins through ADMINDEVICE. Removing devices clears the two link tables
 * before the devices themselves, using one WHERE text for all three tables.
 */
using System.Collections.Generic;
using Brilator.KMS.Domain;

namespace Brilator.KMS.DAO.DBAccess
{
    public class DevDao : DaoBase, IDevDao
    {
        public DevDao(IExecuteSql conn) : base(conn)
        {
        }

        #region 设备

        /// <summary>
        /// 新增设备；给出在线管理员时同时把设备授权给该管理员
        /// </summary>
        public long Dev_Add(DevInfo DevObj, int? onlineUserAdminID)
        {
            return InTx(() =>
            {
                // RETURNING hands back the generated DEVID as the scalar result.
                long id = Scalar<long>("INSERT INTO DEVICE (DEVNAME, DEVIP, DEVPORT, DEVSN) VALUES (@DevName, @DevIP, @DevPort, @DevSN) RETURNING DEVID", DevObj);
                // Without an admin, the device is added with no grant.
                if (onlineUserAdminID.HasValue)
                    Execute("INSERT INTO ADMINDEVICE (ADMINID, DEVID) VALUES (@onlineUserAdminID, @id)", new { onlineUserAdminID, id });
                return id;
            });
        }

        public long Dev_RemoveByID(long DevID)
        {
            // The same WHERE works on all three tables because each one has a DEVID column.
            return RemoveDev("WHERE DEVID = @DevID", new { DevID });
        }

        public long Dev_RemoveAll()
        {
            // An empty WHERE empties ADMINDEVICE, DEVADMIN and DEVICE entirely.
            return RemoveDev("", null);
        }

        /// <summary>
        /// 删除设备，连同它的设备管理员和管理员授权；返回删除的设备数
        /// </summary>
        private long RemoveDev(string where, object param)
        {
            // Rows that point at the devices are deleted first, while the device rows still exist.
            Execute("DELETE FROM ADMINDEVICE " + where, param);
            Execute("DELETE FROM DEVADMIN " + where, param);
            // Only this count is returned; rows removed from the other two tables are not counted.
            return Execute("DELETE FROM DEVICE " + where, param);
        }

        public long Dev_Modify(DevInfo DevObj)
        {
            // Every column is overwritten, so the object must carry all current values.
            return Execute("UPDATE DEVICE SET DEVNAME = @DevName, DEVIP = @DevIP, DEVPORT = @DevPort, DEVSN = @DevSN WHERE DEVID = @DevID", DevObj);
        }

        public long Dev_GetByID(long DevID, out DevInfo DevObj)
        {
            DevObj = QueryFirst<DevInfo>("SELECT * FROM DEVICE WHERE DEVID = @DevID", new { DevID });
            // Returns 1 when found, and 0 with a null object otherwise.
            return DevObj == null ? 0 : 1;
        }

        /// <summary>
        /// 全部设备；给出在线管理员时只列该管理员被授权的设备
        /// </summary>
        public long Dev_GetAll(out List<DevInfo> DevList, int? onlineUserAdminID)
        {
            // With an admin, only devices granted through ADMINDEVICE are listed; without one, all
            // devices are.
            DevList = onlineUserAdminID.HasValue
                ? Query<DevInfo>("SELECT d.* FROM DEVICE d JOIN ADMINDEVICE a ON a.DEVID = d.DEVID WHERE a.ADMINID = @onlineUserAdminID ORDER BY d.DEVID", new { onlineUserAdminID })
                : Query<DevInfo>("SELECT * FROM DEVICE ORDER BY DEVID");
            return DevList.Count;
        }

        #endregion

        #region 设备管理员

        public long DevAdmin_Add(DevAdminInfo devAdmin)
        {
            // Returns the new DEVADMINID.
            return Scalar<long>("INSERT INTO DEVADMIN (DEVID, EMPLOYEEID, ADMINLEVEL) VALUES (@DevID, @EmployeeID, @AdminLevel) RETURNING DEVADMINID", devAdmin);
        }

        public long DevAdmin_RemoveByID(long devAdminID)
        {
            return Execute("DELETE FROM DEVADMIN WHERE DEVADMINID = @devAdminID", new { devAdminID });
        }

        public long DevAdmin_Modify(DevAdminInfo devAdmin)
        {
            // Can move the record to another device or employee as well as change its level.
            return Execute("UPDATE DEVADMIN SET DEVID = @DevID, EMPLOYEEID = @EmployeeID, ADMINLEVEL = @AdminLevel WHERE DEVADMINID = @DevAdminID", devAdmin);
        }

        public long DevAdmin_GetByID(long devAdminID, out DevAdminInfo devAdmin)
        {
            devAdmin = QueryFirst<DevAdminInfo>("SELECT * FROM DEVADMIN WHERE DEVADMINID = @devAdminID", new { devAdminID });
            return devAdmin == null ? 0 : 1;
        }

        /// <summary>
        /// condition 是客户端给的 SQL 条件（WHERE 之后的部分），原样拼接
        /// </summary>
        public long DevAdmin_GetByCondition(string condition, out List<DevAdminInfo> devAdmin)
        {
            devAdmin = Query<DevAdminInfo>("SELECT * FROM DEVADMIN WHERE " + condition + " ORDER BY DEVADMINID");
            return devAdmin.Count;
        }

        public long DevAdmin_GetAll(out List<DevAdminInfo> devAdminList)
        {
            devAdminList = Query<DevAdminInfo>("SELECT * FROM DEVADMIN ORDER BY DEVADMINID");
            return devAdminList.Count;
        }

        #endregion
    }
}
