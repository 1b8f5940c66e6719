using System.Configuration;
using System.Data;

using MySql.Data.MySqlClient;

namespace POSMySQL.POSControl
{
    // Database access for the page: opens the connection named POSMySQL in Web.config and runs its SQL.
    public class CDBUtil
    {
        public MySqlConnection EstablishConnection()
        {
            MySqlConnection con = new MySqlConnection(ConfigurationManager.ConnectionStrings["POSMySQL"].ConnectionString);
            con.Open();
            return con;
        }

        public DataTable List(string sql, MySqlConnection con)
        {
            DataTable table = new DataTable();
            new MySqlDataAdapter(sql, con).Fill(table);
            return table;
        }

        public void sqlExecute(string sql, MySqlConnection con)
        {
            new MySqlCommand(sql, con).ExecuteNonQuery();
        }
    }
}
