/*
 * Drives the report-definition side of the server. It reads table and item metadata, builds a
 * report from atom items and lets the server work out tables and joins. It then saves the report,
 * reads it back and runs it. Reports and custom items get random prefixed IDs, and each check uses
 * only data inserted by the same test.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Brilator.KMS.Common.Item;
using Brilator.KMS.Common.ReportDefine;
using Brilator.KMS.Domain;
using Xunit;

namespace Att_RemoteServer.Tests
{
    [Collection("Server")]
    public class ReportDefineTests
    {
        private readonly ServerFixture fixture;

        public ReportDefineTests(ServerFixture fixture)
        {
            this.fixture = fixture;
        }

        private static string Uid(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        [Fact]
        public void Metadata_DescribesTheProgramsTables()
        {
            var s = fixture.Server;
            // Every metadata call returns a count and fills an out collection. A positive count
            // shows each lookup is populated, and BRANCH must appear among the table descriptions.
            Assert.True(s.GetDBTableInfo(out var tables) > 0 && tables.Any(t => t.TableName == "BRANCH"));
            Assert.True(s.GetDBItemInfo(out _) > 0 && s.GetDBFunctionInfo(out _) > 0 && s.GetReportBackgroundColor(out _) > 0 && s.GetDBExpressCalcutedInfo(out _) > 0
                && s.GetDBCalInfo(out _) > 0 && s.GetDBJoinInfo(out _) > 0 && s.GetDBSameTableInfo(out _) > 0);
        }

        [Fact]
        public void Report_PutTogetherSavedReadBackAndRun()
        {
            var s = fixture.Server;
            string dept = Uid("dept-"), code = Uid("e-");
            // A second branch lets the condition be seen filtering: employees 0 and 1 go to dept,
            // and employee 2 goes to the other branch.
            long id = s.Brch_Add(new BranchInfo { BrchName = dept }), other = s.Brch_Add(new BranchInfo { BrchName = Uid("dept-") });
            for (int i = 0; i < 3; i++)
                s.Employee_Add(new EmployeeInfo { EmployeeCode = code + i, EmployeeName = "N" + i, BrchID = i < 2 ? id : other });
            var atoms = s.GetAllAtomItem();
            var report = new ReportInfo { ReportID = Uid("r-") };
            // Atom items are keyed by TABLE.COLUMN names.
            report.Items.AddRange(new[] { "EMPLOYEE.EMPLOYEECODE", "EMPLOYEE.EMPLOYEENAME", "BRANCH.BRCHNAME" }.Select(n => atoms[n]));
            // The returned report has TableNames and TableJoins filled in from the items' tables.
            // Here there are two tables and one join, from the employee's branch ID to the branch.
            report = s.CreateDataTable(report);
            Assert.Equal("EMPLOYEE,BRANCH", report.TableNames);
            var j = report.TableJoins.Single();
            Assert.Equal("EMPLOYEE.BRCHID=BRANCH.BRCHID", $"{j.Table1}.{j.Column1}={j.Table2}.{j.Column2}");
            // Conditions are raw SQL fragments, added after the tables and joins are worked out.
            report.Conditions.Add(new ReportInfoWhere { WhereStr = "BRANCH.BRCHID = " + id });
            s.SaveReport(report);

            s.GetReportInfo(out var reports);
            // Result columns carry the same TABLE.COLUMN keys. The sorted rows show only dept's
            // two employees, so the third employee is filtered out.
            DataTable dt = s.GetDtByStr(reports[report.ReportID]);
            Assert.Equal(new[] { code + "0/N0/" + dept, code + "1/N1/" + dept },
                dt.Rows.Cast<DataRow>().Select(r => r["EMPLOYEE.EMPLOYEECODE"] + "/" + r["EMPLOYEE.EMPLOYEENAME"] + "/" + r["BRANCH.BRCHNAME"]).OrderBy(r => r));

            s.DeleteReport(report.ReportID);
            s.GetReportInfo(out reports);
            // After deletion the report ID is gone from the map that GetReportInfo returns.
            Assert.False(reports.ContainsKey(report.ReportID));
        }

        [Fact]
        public void Report_EmployeeAndDevice_JoinedThroughRcd_MissingItemLeftOut()
        {
            var s = fixture.Server;
            string code = Uid("e-"), dev = Uid("d-");
            long emp = s.Employee_Add(new EmployeeInfo { EmployeeCode = code, BrchID = 1 });
            // The record ties the employee to a new device. This gives the server a path from
            // EMPLOYEE to DEVICE through RCD.
            s.Rcd_Add(new RcdInfo { EmployeeID = emp, RcdTime = DateTime.Now, DevID = s.Dev_Add(new DevInfo { DevName = dev }, null) }, false, null, out _);
            var atoms = s.GetAllAtomItem();
            var report = new ReportInfo { ReportID = Uid("r-") };
            // The constant item has a fresh ID that the server never saved. The query still yields
            // one row carrying both known columns.
            report.Items.AddRange(new DBItem[] { atoms["EMPLOYEE.EMPLOYEECODE"], atoms["DEVICE.DEVNAME"], new DBConstantItem { ItemID = Uid("gone-") } });
            report = s.CreateDataTable(report);
            report.Conditions.Add(new ReportInfoWhere { WhereStr = "EMPLOYEE.EMPLOYEEID = " + emp });
            s.SaveReport(report);
            s.GetReportInfo(out var reports);
            DataRow r = s.GetDtByStr(reports[report.ReportID]).Rows.Cast<DataRow>().Single();
            Assert.Equal(code + "/" + dev, r["EMPLOYEE.EMPLOYEECODE"] + "/" + r["DEVICE.DEVNAME"]);
        }

        [Fact]
        public void CustomItem_SavedChangedRemoved()
        {
            var s = fixture.Server;
            // The item supplies both its CASE expression and its WhenThen map. Saving again with
            // the same ItemID updates the item rather than adding a second one.
            var item = new DBCaseItem { ItemID = Uid("case-"), ItemName = "m", ItemExpress = "CASE RCD.ISMANUAL WHEN TRUE THEN 'M' END", TableNames = "RCD", WhenThen = new Dictionary<string, string> { { "TRUE", "'M'" } } };
            s.SaveDbItem(item);
            Assert.IsType<DBCaseItem>(s.GetAllDBItemInfo()[item.ItemID]);
            item.ItemName = "changed";
            item.WhenThen["FALSE"] = "'D'";
            s.SaveDbItem(item);
            Assert.Equal("changed", s.GetAllCaseInfo()[item.ItemID].ItemName);
            s.GetAllCaseWhenInfo(out var caseWhen);
            // The FALSE branch added before the second save appears in the case-when map read
            // back.
            Assert.Equal("'D'", caseWhen[item.ItemID]["FALSE"]);
            s.RemoveDbItem(item, false);
            Assert.False(s.GetAllDBItemInfo().ContainsKey(item.ItemID));
        }

        [Fact]
        public void ValiDateReport_FailsOnSqlThatCannotRun()
        {
            Assert.True(fixture.Server.valiDateReport("SELECT EMPLOYEECODE FROM EMPLOYEE"));
            // An unknown column gives false rather than an exception.
            Assert.False(fixture.Server.valiDateReport("SELECT NOSUCHCOLUMN FROM EMPLOYEE"));
        }

        [Fact]
        public void TypeHelpers_GiveFirebirdsTypes()
        {
            var s = fixture.Server;
            Assert.Equal(16, s.GetAllDbDataType()["BIGINT"]);
            // A type name converted to its number and back yields the same name.
            Assert.Equal("VARCHAR", s.GetDbDataTypeByNumber(s.GetIDByName("VARCHAR")));
            // GetCastStr builds a CAST of the expression to the given type number with the given
            // length.
            Assert.Equal("CAST(X AS VARCHAR(20))", s.GetCastStr("X", 37, 20));
        }
    }
}
