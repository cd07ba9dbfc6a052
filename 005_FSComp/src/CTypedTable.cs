namespace FSComp
{
	using System;
	using System.Collections;
	using System.Data;

	/// <summary>
	/// Common part of the typed tables of udf_image and NewDataSet. A column is given as
	/// "name:type[:kind]", type u=uint, l=ulong, i=int, s=string, b=bool, d=DateTime, and kind
	/// k = hidden auto-increment key, h = hidden parent key, a = attribute, t = element text,
	/// r = required element.
	/// </summary>
	public abstract class CTypedTable<TRow> : DataTable, IEnumerable where TRow : DataRow
	{
		protected CTypedTable(string name, params string[] columns)
			: base(name)
		{
			this.BeginInit();
			foreach (string spec in columns)
			{
				string[] part = spec.Split(':');
				string kind = (part.Length > 2) ? part[2] : "";
				Type type = (part[1] == "u") ? typeof(uint) : (part[1] == "l") ? typeof(ulong) : (part[1] == "i") ? typeof(int)
					: (part[1] == "b") ? typeof(bool) : (part[1] == "d") ? typeof(DateTime) : typeof(string);
				MappingType mapping = (kind == "k" || kind == "h") ? MappingType.Hidden : (kind == "a") ? MappingType.Attribute
					: (kind == "t") ? MappingType.SimpleContent : MappingType.Element;
				DataColumn column = new DataColumn(part[0], type, null, mapping);
				base.Columns.Add(column);
				if (kind == "a")
				{
					column.Namespace = "";
				}
				if (kind == "k")
				{
					base.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] { column }, true));
					column.AutoIncrement = true;
				}
				column.AllowDBNull = (kind != "k" && kind != "r");
			}
			this.EndInit();
		}

		public int Count
		{
			get { return this.Rows.Count; }
		}

		public TRow this[int index]
		{
			get { return (TRow)this.Rows[index]; }
		}

		public virtual IEnumerator GetEnumerator()
		{
			return this.Rows.GetEnumerator();
		}

		/// <summary>
		/// Columns are looked up by name on each use, so there are no fields to refresh.
		/// </summary>
		internal void InitVars()
		{
		}

		protected override Type GetRowType()
		{
			return typeof(TRow);
		}

		/// <summary>
		/// Adds a row from values in column order; null leaves a key to its auto-increment.
		/// </summary>
		protected TRow AddRow(params object[] values)
		{
			TRow row = (TRow)this.NewRow();
			row.ItemArray = values;
			this.Rows.Add(row);
			return row;
		}

		protected static object Key(DataRow parent, string column)
		{
			return (parent == null) ? null : parent[column];
		}
	}

	/// <summary>
	/// Common part of the hand-written typed rows: typed reads that fail like generated ones.
	/// </summary>
	public abstract class CTypedRow : DataRow
	{
		protected CTypedRow(DataRowBuilder rb)
			: base(rb)
		{
		}

		protected T Get<T>(string column)
		{
			object value = this[column];
			if (value is DBNull)
			{
				throw new StrongTypingException(string.Format("The value for column '{0}' in table '{1}' is DBNull.", column, this.Table.TableName), null);
			}
			return (T)value;
		}

		protected TChild[] Children<TChild>(string relation) where TChild : DataRow
		{
			DataRelation rel = this.Table.ChildRelations[relation];
			return (rel == null) ? new TChild[0] : (TChild[])this.GetChildRows(rel);
		}
	}

	/// <summary>
	/// Common part of the row event argument classes.
	/// </summary>
	public class CRowChangeEvent<TRow> : EventArgs
	{
		public CRowChangeEvent(TRow row, DataRowAction action)
		{
			this.Row = row;
			this.Action = action;
		}

		public TRow Row { get; private set; }

		public DataRowAction Action { get; private set; }
	}
}
