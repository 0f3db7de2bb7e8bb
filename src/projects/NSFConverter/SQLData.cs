/*
 * Keeps a SQLite table, smtpcnaddess, that pairs an smtp_address with a cn_address, stored in
 * vmailsmtpcn.db under the expanded %APPDATA% folder. Init must run first: it opens the shared
 * sqlite_conn field, then creates the table if it is not already listed in sqlite_master. Every
 * other method runs its SQL over that one connection. EditCNSMTP counts the rows that match
 * cn_address through sqlRecordCount, then either inserts a row through AddCNSMTP or updates
 * smtp_address. Each method catches its own errors: open and AddCNSMTP show the message in a box,
 * while the rest drop it and return zero, null or the list built so far.
 */
using System.Data.SQLite;
using System.Data;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Linq;
using System.Windows.Forms;
using System;
using System.IO;
namespace TorbeTo.projects.NSFConverter
{
    //数据库
    public class SQLData
    {

        /// <summary>
        /// Shared by every query below and null until open constructs it. If the constructor
        /// throws, it stays null and the methods that check it do nothing. If Open itself throws,
        /// the field is set but the connection is unopened.
        /// </summary>
        public SQLiteConnection sqlite_conn = null;
        public void Init()
        {
            // Must come before create_smtp_cn, which does nothing while sqlite_conn is null.
            this.open();


            create_smtp_cn();
        }

        private void open()
        {
            try
            {
                string LocalFilePath = "%APPDATA%\\";
                LocalFilePath = Environment.ExpandEnvironmentVariables(LocalFilePath);
                if (!string.IsNullOrEmpty(LocalFilePath))
                {
                    LocalFilePath = Path.Combine(LocalFilePath, "vmailsmtpcn.db");
                }
                else
                {
                    LocalFilePath = "vmailsmtpcn.db";
                }
                // With New=false an existing file is reused; any failure here leaves sqlite_conn
                // unopened and is shown.
                sqlite_conn = new SQLiteConnection("Data Source=" + LocalFilePath + ";Version=3;New=false;Compress=True;");
                sqlite_conn.Open();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void close()
        {

            if (sqlite_conn != null)
            {
                sqlite_conn.Close();
            }
        }
        private int sqlRecordCount(NSSMTPCN data)
        {

            int ret = 0;
            // Only the number of returned rows is used. It counts rows whose cn_address equals the
            // argument exactly.
            string cmdText = "select * from smtpcnaddess where cn_address=@cn_address";

            try
            {


                if (sqlite_conn != null)
                {

                    System.Data.DataTable dt = new System.Data.DataTable();

                    using SQLiteCommand cmd = sqlite_conn.CreateCommand();
                    cmd.CommandText = cmdText;
                    // A null cn_address is matched as an empty string, the same value AddCNSMTP
                    // and EditCNSMTP store in place of a missing one.
                    cmd.Parameters.AddWithValue("@cn_address", data.cn_address ?? "");

                    SQLiteDataReader reader = cmd.ExecuteReader();
                    dt.Load(reader);



                    if (dt.Rows.Count > 0)
                    {

                        ret = dt.Rows.Count;

                        dt.Clear();

                    }
                }
            }
            catch (Exception ex)
            {
            }

            // Zero means no match, no connection or a failed query, and the callers cannot tell
            // these apart.
            return ret;

        }
        public void AddCNSMTP(NSSMTPCN data)
        {
            try
            {


                if (data != null)
                {

                    // The blank values are written back onto the caller's object, so the caller
                    // sees the change after the call.
                    if (string.IsNullOrEmpty(data.smtp_address))
                    {
                        data.smtp_address = "";
                    }
                    if (string.IsNullOrEmpty(data.cn_address))
                    {
                        data.cn_address = "";
                    }

                    // There is no existence check. Calling this directly with a cn_address that is
                    // already stored adds a second row, and EditCNSMTP's update later changes both
                    // rows together.
                    using (SQLiteCommand cmd = new SQLiteCommand("insert into smtpcnaddess(smtp_address,cn_address) values(@smtp_address,@cn_address)", sqlite_conn))
                    {
                        cmd.Parameters.AddWithValue("@smtp_address", data.smtp_address);
                        cmd.Parameters.AddWithValue("@cn_address", data.cn_address);
                        cmd.ExecuteNonQuery();
                    }


                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public void EditCNSMTP(NSSMTPCN data)
        {
            try
            {


                if (data != null)
                {

                    if (string.IsNullOrEmpty(data.smtp_address))
                    {
                        data.smtp_address = "";
                    }
                    if (string.IsNullOrEmpty(data.cn_address))
                    {
                        data.cn_address = "";
                    }

                    // Zero matches, as in a fresh table, lead to an insert through AddCNSMTP; so
                    // does a failed count, since it also yields zero. One or more matches update
                    // smtp_address on every row with this cn_address, and errors in either path
                    // are dropped without a message.
                    if (sqlRecordCount(data) == 0)
                    {
                        AddCNSMTP(data);
                    }
                    else
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand("update smtpcnaddess set smtp_address=@smtp_address where cn_address=@cn_address", sqlite_conn))
                        {
                            cmd.Parameters.AddWithValue("@smtp_address", data.smtp_address);
                            cmd.Parameters.AddWithValue("@cn_address", data.cn_address);

                            cmd.ExecuteNonQuery();


                        }
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Loads every row into a DataTable, then copies the two address columns into new NSSMTPCN
        /// objects and leaves ID behind. A NULL column comes back as an empty string, because
        /// DBNull.ToString returns one.
        /// </summary>
        public List<NSSMTPCN> GetSTMPCNList()
        {
            List<NSSMTPCN> list = new List<NSSMTPCN>();

            try
            {
                if (sqlite_conn != null)
                {
                    string sql = "select * from smtpcnaddess";


                    System.Data.DataTable dt = new System.Data.DataTable();

                    using (SQLiteCommand cmd = new SQLiteCommand(sql, sqlite_conn))
                    {
                        using (SQLiteDataReader reader = cmd.ExecuteReader())
                        {
                            dt.Load(reader);
                        }
                    }

                    if (dt != null && dt.Rows != null)
                    {
                        foreach (DataRow row in dt.Rows)
                        {
                            NSSMTPCN data = new NSSMTPCN();

                            data.smtp_address = row["smtp_address"].ToString();
                            data.cn_address = row["cn_address"].ToString();
                            list.Add(data);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }

            // Empty when there is no connection or the query throws.
            return list;
        }
        public void create_smtp_cn()
        {
            try
            {

                bool table_exists = false;


                if (sqlite_conn != null)
                {

                    // 查询数据库中的所有表名
                    List<string> tablenames = new List<string>();

                    if (tablenames.Count == 0)
                    {
                        // Reads table names from SQLite's catalog. If GetDataTable returns null,
                        // reading Rows throws and the inner catch leaves the list empty, so the
                        // create step still runs.
                        string cmdText = "SELECT name FROM sqlite_master WHERE type = 'table' ORDER BY 1";
                        try
                        {
                            foreach (DataRow row in GetDataTable(cmdText).Rows)
                            {
                                tablenames.Add(row.ItemArray[0].ToString());
                            }


                        }
                        catch (Exception ex)
                        {
                        }

                    }
                    foreach (string tablename in tablenames)
                    {
                        if (tablename == "smtpcnaddess")
                        {
                            table_exists = true;
                            break;
                        }

                    }
                    // Because of IF NOT EXISTS, an existing table is left untouched even when the
                    // name listing failed.
                    if (!table_exists)
                    {
                        try
                        {
                            string sqltext;
                            sqltext = "CREATE TABLE IF NOT EXISTS 'smtpcnaddess' (";
                            // ID is an autoincrementing key. Neither address column has a NOT NULL
                            // or UNIQUE constraint, so several rows may share one cn_address.
                            sqltext = sqltext + "ID INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT,";
                            sqltext = sqltext + "smtp_address Text,";
                            sqltext = sqltext + "cn_address Text)";
                            SQLiteCommand command = sqlite_conn.CreateCommand();
                            command.CommandText = sqltext;
                            command.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                        }

                    }





                }


            }
            catch
            {
            }
        }
        /// <summary>
        /// Runs the SQL text as given, with no parameters, and loads the whole result. Returns null
        /// both when there is no connection and when the query fails, so callers must check the
        /// result before reading Rows.
        /// </summary>
        public DataTable GetDataTable(string sql)
        {
            try
            {
                if (sqlite_conn != null)
                {
                    DataTable table = new DataTable();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, sqlite_conn))
                    {
                        using (SQLiteDataReader reader = cmd.ExecuteReader())
                        {

                            table.Load(reader);
                            return table;
                        }
                    }

                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {


                return null;
            }
        }
    }
}
