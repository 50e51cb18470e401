/*
 * ConnCreator for Firebird. Each CreateConn call returns a new FirebirdExecuteSql over the stored
 * string.
 */
using Brilator.KMS.DAO.DBAccess;

namespace Brilator.KMS.DAO.ConnCreatorImpl
{
    public class FirebirdConnCreator : ConnCreator
    {
        public FirebirdConnCreator(string connString) : base(connString)
        {
        }

        public override IExecuteSql CreateConn()
        {
            return new FirebirdExecuteSql(ConnString);
        }
    }
}
