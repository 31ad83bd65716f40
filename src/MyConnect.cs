/*
 * Wraps two database providers behind one lazily created singleton. Methods prefixed Ce open a
 * SqlCeConnection, and the rest open a SqlConnection using the same pattern. Each call builds a
 * fresh connection from the given string, binds the KomutArgumanlari_ pairs with AddWithValue,
 * runs one command and closes the connection in finally, so no connection outlives a call.
 * Failures are caught and turned into default results such as an empty table, false or 0. The
 * SqlConnection methods also keep the exception in the shared _hata property, while the Ce
 * methods, except CeExecuteReaderHatali, keep no error text. The _WithTransaction methods run
 * several commands as one all-or-nothing unit.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using System.Data.SqlServerCe;

namespace EVSAZO
{
    public sealed class MyConnect
    {

        /// <summary>
        /// The lock guards creation of the single instance, so Instance always returns the same
        /// MyConnect even when threads race on first use.
        /// </summary>
        static readonly object __kilit = new object();
        static MyConnect __ornek;
        public static MyConnect Instance
        {
            get
            {
                lock (__kilit)
                {
                    if (__ornek == null)
                    {
                        __ornek = new MyConnect();
                    }
                    return __ornek;
                }
            }
        }
        /// <summary>
        /// Only constructs the connection. It is not opened, and the caller opens and disposes it.
        /// </summary>
        public SqlCeConnection ConnectionCeString(string str)
        {
            return new SqlCeConnection(str);
        }
        /// <summary>
        /// Tests a connection string by opening and closing a connection. It returns true on
        /// success, and otherwise returns false with msg set to the error text. msg is left
        /// unchanged on success.
        /// </summary>
        public bool CeConnectionControl(string ConnectionStrings, ref string msg)
        {
            SqlCeConnection conn;
            try
            {
                conn = new SqlCeConnection(ConnectionStrings);
                // A just-built connection is always Closed, so Open runs every time, and Open is
                // where a bad string surfaces.
                if (conn.State == ConnectionState.Closed)
                {
                    conn.Open();
                }
                conn.Close();
                return true;
            }
            catch (SqlCeException ex)
            {
                // For provider errors, msg is built as Source, then " - ", then Message.
                msg = ex.Source.ToString() + " - " + ex.Message;
                return false;

            }
            catch (Exception ex)
            {
                // Other exceptions put the inner exception, converted by clsExtension._ToString,
                // in front of the message instead of Source.
                msg = clsExtension._ToString(ex.InnerException) + " - " + ex.Message; return false;
            }
        }
        /// <summary>
        /// Runs a query on SQL Server Compact and loads the rows into a new DataTable. Any
        /// exception during open, execute or load is caught and discarded, so the caller gets
        /// whatever the table holds, usually empty, with no sign of failure. Use
        /// CeExecuteReaderHatali when the error text is needed.
        /// </summary>
        public DataTable CeExecuteReader(string ConnectionStrings, string komut, CommandType komutTipi, params KomutArgumanlari_[] arguman)
        {
            DataTable dtbl = new DataTable();
            SqlCeConnection conn = new SqlCeConnection(ConnectionStrings);
            SqlCeCommand cmnd = new SqlCeCommand(komut, conn);
            cmnd.CommandType = komutTipi;
            // Parameters are bound in array order before the try block, so an exception while
            // binding reaches the caller instead of being caught.
            if (arguman.ToList().Count > 0)
            {
                foreach (KomutArgumanlari_ item in arguman.ToList())
                    cmnd.Parameters.AddWithValue(item.ParametreAdi, item.Parametre);
            }

            try
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                SqlCeDataReader reader = cmnd.ExecuteReader();
                // DataTable.Load reads the reader to its end, so every row is in memory before
                // finally closes the connection.
                dtbl.Load(reader);
            }
            catch (Exception ex)
            {
                SqlCeException exMain = ex as SqlCeException;
                string HataMesaji = ex.Message;
            }
            finally
            {
                conn.Close();
            }
            return dtbl;
        }
        /// <summary>
        /// Behaves like CeExecuteReader but reports failure through hata. hata is set empty first
        /// and holds the exception message only when open, execute or load threw. For example, a
        /// query on an unknown table returns an empty table with a non-empty hata.
        /// </summary>
        public DataTable CeExecuteReaderHatali(string ConnectionStrings, string komut, CommandType komutTipi, out string hata, params KomutArgumanlari_[] arguman)
        {
            DataTable dtbl = new DataTable();
            hata = "";
            SqlCeConnection conn = new SqlCeConnection(ConnectionStrings);
            SqlCeCommand cmnd = new SqlCeCommand(komut, conn);
            cmnd.CommandType = komutTipi;
            if (arguman.ToList().Count > 0)
            {
                foreach (KomutArgumanlari_ item in arguman.ToList())
                    cmnd.Parameters.AddWithValue(item.ParametreAdi, item.Parametre);
            }
                
            try
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                SqlCeDataReader reader = cmnd.ExecuteReader();
                dtbl.Load(reader);
            }
            catch (Exception ex)
            {
                SqlCeException exMain = ex as SqlCeException;
                hata = ex.Message;
            }
            finally
            {
                conn.Close();
            }
            return dtbl;
        }
        /// <summary>
        /// Returns true only when ExecuteNonQuery reports more than zero affected rows. An update
        /// that matches nothing and a command that throws both give false, and the error is
        /// dropped, so callers cannot tell them apart.
        /// </summary>
        public bool CeExecuteNonQuery(string ConnectionStrings, string komut, CommandType komutTipi, params KomutArgumanlari_[] arguman)
        {
            bool Rtrn = false;
            SqlCeConnection conn = new SqlCeConnection(ConnectionStrings);
            SqlCeCommand cmnd = new SqlCeCommand(komut, conn);
            cmnd.CommandType = komutTipi;
            if (arguman.ToList().Count > 0)
            {
                foreach (KomutArgumanlari_ item in arguman.ToList())
                    cmnd.Parameters.AddWithValue(item.ParametreAdi, item.Parametre);
            }
                
            try
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                Rtrn = cmnd.ExecuteNonQuery() > 0 ? true : false;
            }
            catch (Exception ex)
            {
                string HataMesaji = ex.Message;
            }
            finally
            {
                conn.Close();
            }
            return Rtrn;
        }
        /// <summary>
        /// Returns the first column of the first row as an int via Convert.ToInt32. No rows (null)
        /// gives 0. A DBNull value makes Convert throw, and the catch also returns 0. A decimal 3.6
        /// rounds to 4.
        /// </summary>
        public int CeExecuteScalar_Int(string ConnectionStrings, string komut, CommandType komutTipi, params KomutArgumanlari_[] arguman)
        {
            int rslt = 0;
            SqlCeConnection conn = new SqlCeConnection(ConnectionStrings);
            SqlCeCommand cmnd = new SqlCeCommand(komut, conn);
            cmnd.CommandType = komutTipi;
            if (arguman.ToList().Count > 0)
            {
                foreach (KomutArgumanlari_ item in arguman.ToList())
                    cmnd.Parameters.AddWithValue(item.ParametreAdi, item.Parametre);
            }
            try
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                rslt = Convert.ToInt32(cmnd.ExecuteScalar());
            }
            catch (Exception ex)
            {
                try
                {
                    SqlCeException exMain = (SqlCeException)ex;
                }
                catch (Exception)
                {
                }
                rslt = 0;
            }
            finally
            {
                conn.Close();
            }
            return rslt;
        }
        /// <summary>
        /// Returns the raw first value with three distinct outcomes: the value itself (DBNull.Value
        /// stays DBNull), an empty string when the query returns no rows, or a boxed int 0 when
        /// anything throws. Callers that compare or cast the result must allow for all three types.
        /// </summary>
        public object CeExecuteScalar(string ConnectionStrings, string komut, CommandType komutTipi, params KomutArgumanlari_[] arguman)
        {
            object rslt = 0;
            SqlCeConnection conn = new SqlCeConnection(ConnectionStrings);
            SqlCeCommand cmnd = new SqlCeCommand(komut, conn);
            cmnd.CommandType = komutTipi;
            if (arguman.ToList().Count > 0)
            {
                foreach (KomutArgumanlari_ item in arguman.ToList())
                    cmnd.Parameters.AddWithValue(item.ParametreAdi, item.Parametre);
            }
            try
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                rslt = cmnd.ExecuteScalar();
                if (rslt == null)
                {
                    rslt = "";
                }
            }
            catch (Exception ex)
            {
                SqlCeException exMain = ex as SqlCeException;
                rslt = 0;
            }
            finally
            {
                conn.Close();
            }
            return rslt;
        }
        /// <summary>
        /// Works like CeExecuteScalar_Int but goes through Convert.ToDecimal. No rows give 0, and a
        /// DBNull result or any exception is caught and also gives 0.
        /// </summary>
        public decimal CeExecuteScalar_Decimal(string ConnectionStrings, string komut, CommandType komutTipi, params KomutArgumanlari_[] arguman)
        {
            decimal rslt = 0;
            SqlCeConnection conn = new SqlCeConnection(ConnectionStrings);
            SqlCeCommand cmnd = new SqlCeCommand(komut, conn);
            cmnd.CommandType = komutTipi;
            if (arguman.ToList().Count > 0)
            {
                foreach (KomutArgumanlari_ item in arguman.ToList())
                    cmnd.Parameters.AddWithValue(item.ParametreAdi, item.Parametre);
            }
            try
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                rslt = Convert.ToDecimal(cmnd.ExecuteScalar());
            }
            catch (Exception ex)
            {
                rslt = 0;
                SqlCeException exMain = ex as SqlCeException;
            }
            finally
            {
                conn.Close();
            }
            return rslt;
        }
        
        /// <summary>
        /// Runs each entry's Komut, with its KomutArgumanDizisi parameters, in array order inside
        /// one transaction on one connection. Commit happens only after every command succeeds, and
        /// the first exception rolls back all earlier commands and returns false. An empty array
        /// commits an empty transaction and returns true. The commands keep the default
        /// CommandType, so Komut is run as text, and KomutArgumanDizisi must be non-null.
        /// </summary>
        public bool CeExecuteNonQuery_WithTransaction(string ConnectionStrings, TransacsionArgumanlari_[] transactionArgs)
        {
            bool Rtrn = true;
            SqlCeConnection conn = new SqlCeConnection(ConnectionStrings);
            SqlCeTransaction transaction = null;
            
            try
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                    transaction = conn.BeginTransaction();
                    foreach (TransacsionArgumanlari_ transactionArg in transactionArgs)
                    {
                        SqlCeCommand command = new SqlCeCommand(transactionArg.Komut, conn, transaction);
                        foreach (var item in transactionArg.KomutArgumanDizisi)
                        {
                            command.Parameters.AddWithValue(item.ParametreAdi, item.Parametre);
                        }
                        command.ExecuteNonQuery();
                    }

                    transaction.Commit();
                
                
            }
            catch (Exception ex)
            {
                SqlCeException exMain = ex as SqlCeException;
                Rtrn = false;
                // transaction is still null when Open or BeginTransaction failed, so there is
                // nothing to roll back. An exception thrown by Rollback itself leaves the method
                // after finally has closed the connection.
                if (transaction != null)
                    transaction.Rollback();
                //HATA OLUŞTUĞUNDA GERİ ALIYORUZ
            }
            finally
            {
                conn.Close();
            }
            return Rtrn;
        }

        public SqlConnection ConnectionString(string str)
        {
            return new SqlConnection(str);
        }
        /// <summary>
        /// SQL Server counterpart of CeConnectionControl. A connection string exactly equal to
        /// string.Empty returns false at once, without opening anything and without touching msg.
        /// </summary>
        public bool ConnectionControl(string ConnectionStrings, ref string msg)
        {
            SqlConnection conn;
            try
            {
                if (ConnectionStrings == string.Empty)
                {
                    return false;
                }
                conn = new SqlConnection(ConnectionStrings);
                if (conn.State == ConnectionState.Closed)
                {
                    conn.Open();
                }
                conn.Close();
                return true;
            }
            catch (SqlException ex)
            {
                msg = ex.Source.ToString() + " - " + ex.Message;
                return false;

            }
            catch (Exception ex)
            {
                msg = clsExtension._ToString(ex.InnerException) + " - " + ex.Message; return false;
            }
        }
        /// <summary>
        /// Runs a query on SQL Server into a new DataTable. On failure the exception is stored in
        /// _hata, and the table comes back with whatever it holds at that point.
        /// </summary>
        public DataTable ExecuteReader(string ConnectionStrings, string komut, CommandType komutTipi, params KomutArgumanlari_[] arguman)
        {
            DataTable dtbl = new DataTable();
            SqlConnection conn = new SqlConnection(ConnectionStrings);
            SqlCommand cmnd = new SqlCommand(komut, conn);
            cmnd.CommandType = komutTipi;
            // With a timeout of int.MaxValue seconds, the client in practice never cuts off a
            // long-running query.
            cmnd.CommandTimeout = int.MaxValue;
            if (arguman.ToList().Count > 0)
            {
                foreach (KomutArgumanlari_ item in arguman.ToList())
                    cmnd.Parameters.AddWithValue(item.ParametreAdi, item.Parametre);
            }
               
            try
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                SqlDataReader reader = cmnd.ExecuteReader();
                dtbl.Load(reader);
            }
            catch (Exception ex) { _hata = ex; }
            finally { conn.Close(); }
            return dtbl;
        }
        public bool ExecuteNonQuery(string ConnectionStrings, string komut, CommandType komutTipi, params KomutArgumanlari_[] arguman)
        {
            bool Rtrn = false;
            SqlConnection conn = new SqlConnection(ConnectionStrings);
            SqlCommand cmnd = new SqlCommand(komut, conn);
            cmnd.CommandType = komutTipi;
            cmnd.CommandTimeout = int.MaxValue;
            if (arguman.ToList().Count > 0)
            { foreach (KomutArgumanlari_ item in arguman.ToList()) cmnd.Parameters.AddWithValue(item.ParametreAdi, item.Parametre); }
            try
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                // True only when at least one row was affected. Zero rows and errors both give
                // false, and only an error sets _hata.
                Rtrn = cmnd.ExecuteNonQuery() > 0 ? true : false;
            }
            catch (Exception ex) { _hata = ex; }
            finally { conn.Close(); }
            return Rtrn;
        }
        /// <summary>
        /// Holds the most recent exception from any SqlConnection method on this instance. No
        /// method resets it on success, and since Instance is shared, a value here may come from an
        /// earlier call or another caller.
        /// </summary>
        public Exception _hata { get; set; }
        /// <summary>
        /// These shortcut overloads default CommandType to Text and forward to the full versions.
        /// </summary>
        public DataTable ExecuteReader(string ConnectionStrings, string komut, params KomutArgumanlari_[] arguman)
        {
            return ExecuteReader(ConnectionStrings, komut, CommandType.Text, arguman);
        }
        public bool ExecuteNonQuery(string ConnectionStrings, string komut, params KomutArgumanlari_[] arguman)
        {
            return ExecuteNonQuery(ConnectionStrings, komut, CommandType.Text, arguman);
        }
        public object ExecuteScalar(string ConnectionStrings, string komut, params KomutArgumanlari_[] arguman)
        {
            return ExecuteScalar(ConnectionStrings, komut, CommandType.Text, arguman);
        }
        public int ExecuteScalar_Int(string ConnectionStrings, string komut, params KomutArgumanlari_[] arguman)
        {
            return ExecuteScalar_Int(ConnectionStrings, komut, CommandType.Text, arguman);
        }
        public int ExecuteScalar_Int(string ConnectionStrings, string komut, CommandType komutTipi, params KomutArgumanlari_[] arguman)
        {
            // Passes int.MaxValue as the timeout, matching the other SQL Server methods.
            return ExecuteScalar_Int(ConnectionStrings, komut, komutTipi, int.MaxValue, arguman);
        }
        /// <summary>
        /// The only method that lets the caller set CommandTimeout. Conversion follows
        /// CeExecuteScalar_Int: no rows, DBNull or an error all give 0, and an error is also stored
        /// in _hata.
        /// </summary>
        public int ExecuteScalar_Int(string ConnectionStrings, string komut, CommandType komutTipi, int timeOut, params KomutArgumanlari_[] arguman)
        {
            int rslt = 0;
            SqlConnection conn = new SqlConnection(ConnectionStrings);
            SqlCommand cmnd = new SqlCommand(komut, conn);
            cmnd.CommandType = komutTipi;
            cmnd.CommandTimeout = timeOut;
            if (arguman.ToList().Count > 0)
            {
                foreach (KomutArgumanlari_ item in arguman.ToList())
                    cmnd.Parameters.AddWithValue(item.ParametreAdi, item.Parametre);
            }
            try
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                rslt = Convert.ToInt32(cmnd.ExecuteScalar());
            }
            catch (Exception ex) { _hata = ex; rslt = 0; }
            finally { conn.Close(); }
            return rslt;
        }
        /// <summary>
        /// Gives the same three-way result as CeExecuteScalar: the value, an empty string for no
        /// rows, or a boxed 0 on error. It also stores the exception in _hata.
        /// </summary>
        public object ExecuteScalar(string ConnectionStrings, string komut, CommandType komutTipi, params KomutArgumanlari_[] arguman)
        {
            object rslt = 0;
            SqlConnection conn = new SqlConnection(ConnectionStrings);
            SqlCommand cmnd = new SqlCommand(komut, conn);
            cmnd.CommandType = komutTipi;
            cmnd.CommandTimeout = int.MaxValue;
            if (arguman.ToList().Count > 0)
            {
                foreach (KomutArgumanlari_ item in arguman.ToList())
                    cmnd.Parameters.AddWithValue(item.ParametreAdi, item.Parametre);
            }
            try
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                rslt = cmnd.ExecuteScalar();
                if (rslt == null)
                {
                    rslt = "";
                }
            }
            catch (Exception ex) { _hata = ex; rslt = 0; }
            finally { conn.Close(); }
            return rslt;
        }
        /// <summary>
        /// Decimal counterpart. No rows, DBNull or an error all return 0, and only an error sets
        /// _hata.
        /// </summary>
        public decimal ExecuteScalar_Decimal(string ConnectionStrings, string komut, CommandType komutTipi, params KomutArgumanlari_[] arguman)
        {
            decimal rslt = 0;
            SqlConnection conn = new SqlConnection(ConnectionStrings);
            SqlCommand cmnd = new SqlCommand(komut, conn);
            cmnd.CommandType = komutTipi;
            cmnd.CommandTimeout = int.MaxValue;
            if (arguman.ToList().Count > 0)
            {
                foreach (KomutArgumanlari_ item in arguman.ToList())
                    cmnd.Parameters.AddWithValue(item.ParametreAdi, item.Parametre);
            }
            try
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                rslt = Convert.ToDecimal(cmnd.ExecuteScalar());
            }
            catch (Exception ex) { rslt = 0; _hata = ex; }
            finally { conn.Close(); }
            return rslt;
        }
        /// <summary>
        /// SQL Server counterpart of CeExecuteNonQuery_WithTransaction, with the same rule of
        /// committing everything or rolling back everything, and the failure is also kept in _hata.
        /// These commands keep the default CommandTimeout rather than the int.MaxValue the other
        /// methods set.
        /// </summary>
        public bool ExecuteNonQuery_WithTransaction(string ConnectionStrings, TransacsionArgumanlari_[] transactionArgs)
        {
            bool Rtrn = true;
            SqlConnection conn = new SqlConnection(ConnectionStrings);
            SqlTransaction transaction = null;
            try
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                transaction = conn.BeginTransaction();
                foreach (TransacsionArgumanlari_ transactionArg in transactionArgs)
                {
                    SqlCommand command = new SqlCommand(transactionArg.Komut, conn, transaction);
                    foreach (var item in transactionArg.KomutArgumanDizisi)
                        command.Parameters.AddWithValue(item.ParametreAdi, item.Parametre);
                    command.ExecuteNonQuery();
                }
                transaction.Commit();
            }
            catch (Exception ex) { _hata = ex; Rtrn = false; if (transaction != null) transaction.Rollback(); /*HATA OLUŞTUĞUNDA GERİ ALIYORUZ*/ }
            finally { conn.Close(); }
            return Rtrn;
        }
    }
}
