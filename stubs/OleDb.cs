// Stand-in for the Jet (Access) OLE DB provider, which does not exist on Linux, where Mono's System.Data.OleDb
// throws NotImplementedException: the System.Data.OleDb members that the code calls and no more, handing the SQL
// on to Mono.Data.Sqlite as Jet runs it: parameters bound by position, whole numbers (ids, count, max) as Int32.
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace System.Data.OleDb {
	public class OleDbConnection {
		internal readonly SqliteConnection connection;
		public OleDbConnection(string connstr) { connection = new SqliteConnection(connstr); }
		public ConnectionState State { get { return connection.State; } }
		public void Open() { connection.Open(); }
		public void Close() { connection.Close(); }

		// Runs a query, its SQLite errors raised as OleDbException.
		internal static T Run<T>(Func<T> run) {
			try {
				return run();
			} catch (SqliteException e) {
				throw new OleDbException(e.Message, e);
			}
		}
		// Jet reads whole numbers as Int32 where SQLite reads them as Int64.
		internal static object Jet(object value) {
			return value is long ? (object)Convert.ToInt32(value) : value;
		}
	}

	public class OleDbParameter {
		internal readonly object value;
		// OLE DB binds parameters by position and leaves their names aside.
		public OleDbParameter(string name, object value) { this.value = value; }
	}

	public class OleDbCommand {
		private readonly SqliteCommand command;
		public readonly List<OleDbParameter> Parameters = new List<OleDbParameter>();
		public OleDbCommand(string sqlstr, OleDbConnection connection) { command = new SqliteCommand(sqlstr, connection.connection); }

		internal SqliteCommand Bound() {
			command.Parameters.Clear();
			foreach (OleDbParameter parm in Parameters)
				command.Parameters.AddWithValue(null, parm.value);
			return command;
		}
		public int ExecuteNonQuery() { return OleDbConnection.Run(() => Bound().ExecuteNonQuery()); }
		public object ExecuteScalar() { return OleDbConnection.Run(() => OleDbConnection.Jet(Bound().ExecuteScalar())); }
		public OleDbDataReader ExecuteReader(CommandBehavior behavior) {
			return new OleDbDataReader(OleDbConnection.Run(() => Bound().ExecuteReader(behavior)));
		}
	}

	public class OleDbDataReader {
		private readonly SqliteDataReader reader;
		internal OleDbDataReader(SqliteDataReader reader) { this.reader = reader; }
		public bool Read() { return OleDbConnection.Run(() => reader.Read()); }
		public void Close() { reader.Close(); }
	}

	public class OleDbDataAdapter {
		public readonly OleDbCommand SelectCommand;
		public OleDbDataAdapter(string sqlstr, OleDbConnection connection) { SelectCommand = new OleDbCommand(sqlstr, connection); }

		public int Fill(DataSet ds, string tablename) { return Fill(ds, 0, 0, tablename); }
		// Fills the rows from startrecord on, at most maxrecords of them (0: all), into a new table.
		public int Fill(DataSet ds, int startrecord, int maxrecords, string tablename) {
			DataTable table = ds.Tables.Add(tablename);
			return OleDbConnection.Run(() => {
				using (SqliteDataReader reader = SelectCommand.Bound().ExecuteReader()) {
					for (int i = 0; i < reader.FieldCount; i++)
						table.Columns.Add(reader.GetName(i), reader.GetFieldType(i) == typeof(long) ? typeof(int) : reader.GetFieldType(i));
					object[] values = new object[reader.FieldCount];
					for (int row = 0; (maxrecords == 0 || row < startrecord + maxrecords) && reader.Read(); row++) {
						if (row < startrecord)
							continue;
						reader.GetValues(values);
						table.Rows.Add(values);
					}
				}
				return table.Rows.Count;
			});
		}
	}

	public class OleDbException : Exception {
		public OleDbException(string message, Exception inner) : base(message, inner) { }
	}
}
