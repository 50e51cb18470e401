/*
 * Fills an out DataTable from a CalculateCondition, either with abnormal entries or with report
 * data.
 */
using System.Data;
using Brilator.KMS.Domain;

namespace Brilator.KMS.DAO
{
    public interface IReportDao
    {
        void GetAbnormal(CalculateCondition calculateCondition, out DataTable dt);
        void GetReportData(CalculateCondition calculateCondition, out DataTable dataTable);
    }
}
