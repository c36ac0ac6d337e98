/*
 * Holds a table's catalog, schema, name and type, and builds a dot-joined, quoted table reference
 * from them, leaving out the catalog for PostgreSQL and skipping empty parts.
 */
using System;

namespace VALSANO.UniversalDB
{
	public class CTableName
	{
		//Public (IN)
		public string TableCatalog;
		public string TableSchema;
		public string TableName;
		public string TableType;

		//Constructor
		public CTableName()
		{
			// Empty strings, not null, let CompleteTableName's checks skip unset parts.
			TableCatalog = "";
			TableSchema = "";
			TableName = "";
			TableType = "";
		}

		//Constructor
		public CTableName(string Catalog, string Schema, string Name)
		{
			TableCatalog = Catalog;
			TableSchema = Schema;
			TableName = Name;
			TableType = "";
		}

		//Constructor
		public CTableName(string Catalog, string Schema, string Name, string Type)
		{
			TableCatalog = Catalog;
			TableSchema = Schema;
			TableName = Name;
			TableType = Type;
		}

		public string CompleteTableName(string DBMSName, string Quotes)
		{
			string completeName = "";
			// Any DBMS name containing "POSTGRES" in any case, such as "PostgreSQL", takes this
			// branch. DBMSName must not be null.
			if (DBMSName.ToUpperInvariant().IndexOf("POSTGRES") >= 0)
			{
				if (TableSchema != "")
					completeName += UniversalDB.QuoteIdentifier(TableSchema, Quotes);
				if (TableName != "")
				{
					if (completeName != "")
						completeName += ".";
					completeName += UniversalDB.QuoteIdentifier(TableName, Quotes);
				}
			}
			else
			{
				if (TableCatalog != "")
					completeName += UniversalDB.QuoteIdentifier(TableCatalog, Quotes);
				if (TableSchema != "")
				{
					// A dot is added only after an earlier part, so catalog "" and schema "dbo"
					// give a quoted "dbo" then the name, with no leading dot.
					if (completeName != "")
						completeName += ".";
					completeName += UniversalDB.QuoteIdentifier(TableSchema, Quotes);
				}
				if (TableName != "")
				{
					if (completeName != "")
						completeName += ".";
					completeName += UniversalDB.QuoteIdentifier(TableName, Quotes);
				}
			}
			return completeName;
		}
	}
}
