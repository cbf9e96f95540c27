// Stand-in for the Data Access Block of Enterprise Library, which NuGet does not serve here:
// only what the page calls, running stored procedures on PostgreSQL through Npgsql.
using System;
using Npgsql;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public static class DatabaseFactory
    {
        // The flag is not used by this stand-in.
        public static Database CreateDatabase(string strConnectionString, bool blnFlag)
        {
            return new Database(strConnectionString);
        }
    }

    public class Database
    {
        private readonly string strConnectionString;

        public Database(string strConnectionString)
        {
            this.strConnectionString = strConnectionString;
        }

        public int ExecuteNonQuery(string storedProcedureName, params object[] parameterValues)
        {
            using (NpgsqlConnection objConnection = new NpgsqlConnection(strConnectionString))
            using (NpgsqlCommand objCommand = objConnection.CreateCommand())
            {
                string[] strNames = new string[parameterValues.Length];
                for (int intIndex = 0; intIndex < parameterValues.Length; intIndex++)
                {
                    strNames[intIndex] = "@p" + intIndex;
                    objCommand.Parameters.AddWithValue(strNames[intIndex], parameterValues[intIndex] ?? DBNull.Value);
                }
                objCommand.CommandText = "CALL " + storedProcedureName + "(" + string.Join(", ", strNames) + ")";
                objConnection.Open();
                return objCommand.ExecuteNonQuery();
            }
        }
    }
}
