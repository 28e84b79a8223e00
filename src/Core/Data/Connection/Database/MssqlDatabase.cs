/*
 * Wraps one SqlConnection and one reusable SqlCommand for calling stored procedures. Callers clear
 * the parameters, add new ones, then run an execute method, which opens the connection if needed
 * and leaves it open until close() is called.
 */
using Common.Helpers;
using System.Data.SqlClient;
using System.Data;
namespace Data.Connection.Database
{
    public class MssqlDatabase
    {
        private string connectionString { get; set; }
        private SqlConnection connection { get; set; }
        private SqlCommand command { get; set; }


        public MssqlDatabase()
        {
            connection = new SqlConnection(SettingHelper.GetAppSetting("ConnectionString"));
            command = new SqlCommand();
        }
        /// <summary>
        /// Uses the app setting named by key instead of "ConnectionString".
        /// </summary>
        public MssqlDatabase(string key)
        {
            connection = new SqlConnection(SettingHelper.GetAppSetting(key));
            command = new SqlCommand();
        }
        /// <summary>
        /// Any opening error is swallowed as false; the execute methods ignore the result, so a
        /// failure surfaces when the command runs.
        /// </summary>
        private bool open()
        {
            if (connection.State != ConnectionState.Open)
                try
                {
                    connection.Open();
                    return true;
                }
                catch
                {
                    return false;
                }
            else
                return true;
        }


        /// <summary>
        /// Disposes the shared command as well as closing; an already closed connection just
        /// returns true.
        /// </summary>
        public bool close()
        {
            if (connection.State != ConnectionState.Closed)
                try
                {
                    command.Dispose();
                    connection.Close();
                    return true;
                }
                catch
                {
                    return false;
                }
            else
                return true;
        }


        /// <summary>
        /// Values are always passed as strings, so the parameter type is inferred from that.
        /// </summary>
        public void addParameter(string key, string value)
        {
            command.Parameters.Add(new SqlParameter(key, value));
        }


        public void clear()
        {
            if (command.Parameters.Count != 0)
                command.Parameters.Clear();
        }


        public DataTable executeQuery(string fStoredProcedure)
        {
            open();
            command.Connection = connection;
            command.CommandText = fStoredProcedure;
            command.CommandType = CommandType.StoredProcedure;
            DataSet ds = new DataSet();
            SqlDataAdapter adapter = new SqlDataAdapter(command);
            adapter.Fill(ds);
            // Only the first result set is returned; a procedure returning none makes Tables[0]
            // throw.
            return ds.Tables[0];
        }


        public int executeNonQuery(string fStoredProcedure)
        {
            open();
            command.Connection = connection;
            command.CommandText = fStoredProcedure;
            command.CommandType = CommandType.StoredProcedure;
            return command.ExecuteNonQuery();
        }


        public string executeScaler(string fStoredProcedure)
        {
            open();
            command.Connection = connection;
            command.CommandText = fStoredProcedure;
            command.CommandType = CommandType.StoredProcedure;
            // A null result (no rows) makes ToString throw; DBNull yields an empty string.
            return command.ExecuteScalar().ToString();
        }
    }
}
