/*
 * Wraps one OleDb connection string and runs SQL text against it. Every call opens a fresh
 * connection and closes it before returning, except the reader helpers, which leave it open until
 * the reader closes. Pages build an instance per request with a Jet provider string. The
 * parameterized overloads add OleDbParameter objects in array order, because OleDb binds them to
 * the ? placeholders by position and ignores their names.
 */
using System.Data;
using System.Data.OleDb;
using System.Configuration;
namespace Fentavo.Web.Gbnet
{
	public class AccessDb {
		/*
		*数据库连接对象实例
		*
		*/
		private readonly string _connstr;
		/// <summary>
		/// Reads the string from the connstr application setting; if the key is missing it stays
		/// null, and the first query cannot open a connection with it.
		/// </summary>
		public AccessDb() {
			_connstr = ConfigurationSettings.AppSettings["connstr"];
		}
		public AccessDb(string _conntemp) {
			_connstr = _conntemp;
		}
		public string connstr {
			get { return _connstr; }
		}
		public void ExecuteNonQuery(string sqlstr) {
			OleDbConnection _connection = new OleDbConnection(_connstr);
			_connection.Open();
			try {
				OleDbCommand _command = new OleDbCommand(sqlstr, _connection);
				_command.ExecuteNonQuery();
			} catch (OleDbException oleExc) {
				throw (oleExc);
			} finally {
				if (_connection.State == ConnectionState.Open)
					_connection.Close();
			}
		}

		/// <summary>
		/// Each parameter joins this command's collection, and an OleDbParameter can belong to only
		/// one collection, so callers must pass new instances on every call.
		/// </summary>
		public void ExecuteNonQuery(string sqlstr, params OleDbParameter[] parms) {
			OleDbConnection _connection = new OleDbConnection(_connstr);
			_connection.Open();
			try {
				OleDbCommand _command = new OleDbCommand(sqlstr, _connection);
				foreach (OleDbParameter parm in parms)
					_command.Parameters.Add(parm);
				_command.ExecuteNonQuery();
			} finally {
				if (_connection.State == ConnectionState.Open)
					_connection.Close();
			}
		}

		public OleDbDataReader ExecuteReader(string sqlstr) {
			OleDbConnection _connection = new OleDbConnection(_connstr);
			_connection.Open();
			try {
				OleDbCommand _command = new OleDbCommand(sqlstr, _connection);
				// CloseConnection ties the connection to the reader, so the caller must close the
				// reader or the connection stays open.
				return _command.ExecuteReader(CommandBehavior.CloseConnection);
			} catch (OleDbException oleExc) {
				_connection.Close();
				throw (oleExc);
			}
		}

		public OleDbDataReader ExecuteReader(string sqlstr, params OleDbParameter[] parms) {
			OleDbConnection _connection = new OleDbConnection(_connstr);
			_connection.Open();
			try {
				OleDbCommand _command = new OleDbCommand(sqlstr, _connection);
				foreach (OleDbParameter parm in parms)
					_command.Parameters.Add(parm);
				return _command.ExecuteReader(CommandBehavior.CloseConnection);
			} catch (OleDbException) {
				_connection.Close();
				throw;
			}
		}

		public DataSet ExecuteDataSet(string sqlstr) {
			OleDbConnection _connection = new OleDbConnection(_connstr);
			_connection.Open();
			try {
				OleDbDataAdapter mydataadapter = new OleDbDataAdapter(sqlstr, _connection);
				DataSet ds = new DataSet();
				// Rows go into a table named mytable, and callers that bind the returned DataSet
				// show that single table.
				mydataadapter.Fill(ds, "mytable");
				return ds;
			} catch (OleDbException oleExc) {
				throw (oleExc);
			} finally {
				if (_connection.State == ConnectionState.Open)
					_connection.Close();
			}
		}
		public DataSet ExecuteDataSet(string sqlstr, string tablename) {
			OleDbConnection _connection = new OleDbConnection(_connstr);
			_connection.Open();
			try {
				OleDbDataAdapter mydataadapter = new OleDbDataAdapter(sqlstr, _connection);
				DataSet ds = new DataSet();
				mydataadapter.Fill(ds, tablename);
				return ds;
			} catch (OleDbException oleExc) {
				throw (oleExc);
			} finally {
				if (_connection.State == ConnectionState.Open)
					_connection.Close();
			}
		}
		public DataSet ExecuteDataSet(string sqlstr, string tablename, params OleDbParameter[] parms) {
			OleDbConnection _connection = new OleDbConnection(_connstr);
			_connection.Open();
			try {
				OleDbDataAdapter mydataadapter = new OleDbDataAdapter(sqlstr, _connection);
				foreach (OleDbParameter parm in parms)
					mydataadapter.SelectCommand.Parameters.Add(parm);
				DataSet ds = new DataSet();
				mydataadapter.Fill(ds, tablename);
				return ds;
			} finally {
				if (_connection.State == ConnectionState.Open)
					_connection.Close();
			}
		}
		public DataSet ExecuteDataSet(string sqlstr, string tablename,int sp,int ps) {
			OleDbConnection _connection = new OleDbConnection(_connstr);
			_connection.Open();
			try {
				OleDbDataAdapter mydataadapter = new OleDbDataAdapter(sqlstr, _connection);
				DataSet ds = new DataSet();
                // Fill skips the first sp rows and keeps at most ps of them: sp=10 and ps=5 yield
                // rows 10 to 14 of the result. The skipped rows are still read from the provider.
                mydataadapter.Fill(ds, sp, ps, tablename);
				return ds;
			} catch (OleDbException oleExc) {
				throw (oleExc);
			} finally {
				if (_connection.State == ConnectionState.Open)
					_connection.Close();
			}
		}
		public int ExecuteScalar(string sqlstr) {
			OleDbConnection _connection = new OleDbConnection(_connstr);
			_connection.Open();
			try {
				OleDbCommand _command = new OleDbCommand(sqlstr, _connection);
				// The unboxing cast needs the first column of the first row to be an Int32. Any
				// other type throws InvalidCastException, and an empty result (null) throws
				// NullReferenceException.
				return (int)_command.ExecuteScalar();
			} catch (OleDbException oleExc) {
				throw (oleExc);
			} finally {
				if (_connection.State == ConnectionState.Open)
					_connection.Close();
			}
		}		
	}
}
