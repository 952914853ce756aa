// Stand-in for the OLE DB provider (System.Data.OleDb), which Mono does not implement, and for the
// file database that the site's SQL was written for. It holds only the types and members that the
// site calls and hands each call on to MySqlConnector against MariaDB, which takes the SQL's "?"
// parameters in order as OLE DB does. Compiled into the site, it wins over the framework's types.
namespace System.Data.OleDb
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Data.Common;
	using MySqlConnector;

	/// <summary>
	/// Only two of the framework enum's members are here, and Add maps every value other than
	/// Integer to VarChar.
	/// </summary>
	public enum OleDbType
	{
		Integer,
		VarChar
	}

	/// <summary>
	/// Unlike the framework's class, this one does not derive from DbConnection. The connection
	/// string goes to MySqlConnection unchanged, so it must use MySqlConnector's keywords rather
	/// than an OLE DB string.
	/// </summary>
	public class OleDbConnection
	{
		internal MySqlConnection m_Connection;

		public OleDbConnection(string connectionString)
		{
			m_Connection = new MySqlConnection(connectionString);
		}

		public void Open()
		{
			m_Connection.Open();
		}

		public void Close()
		{
			m_Connection.Close();
		}

		public void Dispose()
		{
			m_Connection.Dispose();
		}

		public OleDbCommand CreateCommand()
		{
			return new OleDbCommand(m_Connection.CreateCommand());
		}
	}

	public class OleDbParameterCollection
	{
		private MySqlParameterCollection m_Parameters;

		internal OleDbParameterCollection(MySqlParameterCollection parameters)
		{
			m_Parameters = parameters;
		}

		public MySqlParameter Add(string name, OleDbType type)
		{
			return Add(name, type, 0);
		}

		/// <summary>
		/// Returns a MySqlParameter, where the framework returns an OleDbParameter.
		/// </summary>
		public MySqlParameter Add(string name, OleDbType type, int size)
		{
			MySqlDbType dbType = MySqlDbType.VarChar;
			if (type == OleDbType.Integer)
				dbType = MySqlDbType.Int32;

			return m_Parameters.Add(name, dbType, size);
		}
	}

	public class OleDbCommand
	{
		internal MySqlCommand m_Command;

		internal OleDbCommand(MySqlCommand command)
		{
			m_Command = command;
		}

		public string CommandText
		{
			get { return m_Command.CommandText; }
			set { m_Command.CommandText = value; }
		}

		public OleDbParameterCollection Parameters
		{
			get { return new OleDbParameterCollection(m_Command.Parameters); }
		}

		/// <summary>
		/// The file database has no 64-bit integers, so OLE DB gives count(*) as Int32, which
		/// callers cast to int. MariaDB gives it as Int64; it is handed on as OLE DB would.
		/// </summary>
		public object ExecuteScalar()
		{
			CutToSize();
			object value = m_Command.ExecuteScalar();
			// A 64-bit result above Int32.MaxValue makes Convert.ToInt32 throw OverflowException
			// instead of being returned.
			if (value is long)
				return Convert.ToInt32(value);

			return value;
		}

		public int ExecuteNonQuery()
		{
			CutToSize();
			return m_Command.ExecuteNonQuery();
		}

		public OleDbDataReader ExecuteReader(CommandBehavior behavior)
		{
			CutToSize();
			return new OleDbDataReader(m_Command.ExecuteReader(behavior));
		}

		/// <summary>
		/// OLE DB sends no more of a string parameter than its size, so a page address longer than
		/// the column is cut off rather than refused.
		/// </summary>
		private void CutToSize()
		{
			foreach (MySqlParameter parameter in m_Command.Parameters)
			{
				string text = parameter.Value as string;
				if (parameter.Size > 0 && text != null && text.Length > parameter.Size)
					parameter.Value = text.Substring(0, parameter.Size);
			}
		}
	}

	public class OleDbDataReader : DbDataReader
	{
		private MySqlDataReader m_Reader;

		internal OleDbDataReader(MySqlDataReader reader)
		{
			m_Reader = reader;
		}

		public override int Depth { get { return m_Reader.Depth; } }
		public override int FieldCount { get { return m_Reader.FieldCount; } }
		public override bool HasRows { get { return m_Reader.HasRows; } }
		public override bool IsClosed { get { return m_Reader.IsClosed; } }
		public override int RecordsAffected { get { return m_Reader.RecordsAffected; } }
		public override object this[int ordinal] { get { return m_Reader[ordinal]; } }
		public override object this[string name] { get { return m_Reader[name]; } }

		public override void Close() { m_Reader.Close(); }
		public override bool Read() { return m_Reader.Read(); }
		public override bool NextResult() { return m_Reader.NextResult(); }
		public override DataTable GetSchemaTable() { return m_Reader.GetSchemaTable(); }
		public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }

		public override bool GetBoolean(int ordinal) { return m_Reader.GetBoolean(ordinal); }
		public override byte GetByte(int ordinal) { return m_Reader.GetByte(ordinal); }
		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return m_Reader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
		public override char GetChar(int ordinal) { return m_Reader.GetChar(ordinal); }
		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return m_Reader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
		public override string GetDataTypeName(int ordinal) { return m_Reader.GetDataTypeName(ordinal); }
		public override DateTime GetDateTime(int ordinal) { return m_Reader.GetDateTime(ordinal); }
		public override decimal GetDecimal(int ordinal) { return m_Reader.GetDecimal(ordinal); }
		public override double GetDouble(int ordinal) { return m_Reader.GetDouble(ordinal); }
		public override Type GetFieldType(int ordinal) { return m_Reader.GetFieldType(ordinal); }
		public override float GetFloat(int ordinal) { return m_Reader.GetFloat(ordinal); }
		public override Guid GetGuid(int ordinal) { return m_Reader.GetGuid(ordinal); }
		public override short GetInt16(int ordinal) { return m_Reader.GetInt16(ordinal); }
		public override int GetInt32(int ordinal) { return m_Reader.GetInt32(ordinal); }
		public override long GetInt64(int ordinal) { return m_Reader.GetInt64(ordinal); }
		public override string GetName(int ordinal) { return m_Reader.GetName(ordinal); }
		public override int GetOrdinal(string name) { return m_Reader.GetOrdinal(name); }
		public override string GetString(int ordinal) { return m_Reader.GetString(ordinal); }
		public override object GetValue(int ordinal) { return m_Reader.GetValue(ordinal); }
		public override int GetValues(object[] values) { return m_Reader.GetValues(values); }
		public override bool IsDBNull(int ordinal) { return m_Reader.IsDBNull(ordinal); }
	}

	public class OleDbDataAdapter
	{
		internal MySqlDataAdapter m_Adapter;

		public OleDbDataAdapter(string selectCommandText, OleDbConnection connection)
		{
			m_Adapter = new MySqlDataAdapter(selectCommandText, connection.m_Connection);
		}

		/// <summary>
		/// This property and InsertCommand can only be set here, while the framework's properties
		/// can also be read.
		/// </summary>
		public OleDbCommand UpdateCommand
		{
			set { m_Adapter.UpdateCommand = value.m_Command; }
		}

		public OleDbCommand InsertCommand
		{
			set { m_Adapter.InsertCommand = value.m_Command; }
		}

		public int Fill(DataSet dataSet, string srcTable)
		{
			return m_Adapter.Fill(dataSet, srcTable);
		}

		public int Update(DataSet dataSet, string srcTable)
		{
			return m_Adapter.Update(dataSet, srcTable);
		}
	}

	public class OleDbCommandBuilder
	{
		private MySqlCommandBuilder m_Builder;

		public OleDbCommandBuilder(OleDbDataAdapter adapter)
		{
			m_Builder = new MySqlCommandBuilder(adapter.m_Adapter);
		}

		public OleDbCommand GetUpdateCommand()
		{
			return new OleDbCommand(m_Builder.GetUpdateCommand());
		}

		public OleDbCommand GetInsertCommand()
		{
			return new OleDbCommand(m_Builder.GetInsertCommand());
		}
	}
}
