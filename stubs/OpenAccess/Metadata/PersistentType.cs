// Stand-in: part of the persistence runtime stand-in (see README). It holds the one mapping
// convention that the schema adapter and OpenAccessContext share.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Telerik.OpenAccess.Metadata
{
    /// <summary>
    /// Maps a class to a table: public non-abstract classes with a key property (<c>&lt;Class&gt;ID</c>,
    /// else <c>ID</c>, else every scalar property whose name ends in <c>ID</c>); the table is named
    /// after the class and holds one column per public read/write scalar property.
    /// </summary>
    public sealed class PersistentType
    {
        public Type ClassType { get; private set; }
        public string Table { get; private set; }
        public PropertyInfo[] Columns { get; private set; }
        public PropertyInfo[] Keys { get; private set; }

        /// <summary>
        /// Returns the mapping of the type, or null when the type is not persistent.
        /// </summary>
        public static PersistentType For(Type type)
        {
            if (!type.IsClass || !type.IsPublic || type.IsAbstract || type.IsGenericTypeDefinition)
                return null;
            PropertyInfo[] columns = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && IsScalar(p.PropertyType))
                .ToArray();
            PropertyInfo[] keys = columns.Where(p => p.Name == type.Name + "ID").ToArray();
            if (keys.Length == 0)
                keys = columns.Where(p => p.Name == "ID").ToArray();
            if (keys.Length == 0)
                keys = columns.Where(p => p.Name.EndsWith("ID", StringComparison.Ordinal)).ToArray();
            if (keys.Length == 0)
                return null;
            return new PersistentType { ClassType = type, Table = type.Name, Columns = columns, Keys = keys };
        }

        /// <summary>
        /// The persistent classes of an assembly, ordered by full name.
        /// </summary>
        public static List<PersistentType> FromAssembly(Assembly assembly)
        {
            return assembly.GetTypes().OrderBy(t => t.FullName, StringComparer.Ordinal)
                .Select(For).Where(p => p != null).ToList();
        }

        public static bool IsScalar(Type type)
        {
            Type t = Nullable.GetUnderlyingType(type) ?? type;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)
                || t == typeof(DateTime) || t == typeof(Guid) || t == typeof(byte[]);
        }

        /// <summary>
        /// True for reference types and Nullable forms, which may hold NULL.
        /// </summary>
        public static bool IsNullable(Type type)
        {
            return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
        }

        /// <summary>
        /// The SQLite column type declared for a property type.
        /// </summary>
        public static string SqlType(Type type)
        {
            Type t = Nullable.GetUnderlyingType(type) ?? type;
            if (t.IsEnum) return "INT";
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.Boolean: return "BIT";
                case TypeCode.Byte: return "TINYINT";
                case TypeCode.Int16: return "SMALLINT";
                case TypeCode.Int32: return "INT";
                case TypeCode.Int64: return "INTEGER";
                case TypeCode.Single: return "REAL";
                case TypeCode.Double: return "FLOAT";
                case TypeCode.Decimal: return "DECIMAL";
                case TypeCode.DateTime: return "DATETIME";
                case TypeCode.String: return "VARCHAR";
            }
            return t == typeof(byte[]) ? "BLOB" : "TEXT";
        }

        /// <summary>
        /// The literal of the type's default value, which SQLite needs as the DEFAULT of a NOT NULL
        /// column that ALTER TABLE adds to a table with rows.
        /// </summary>
        public static string DefaultValue(Type type)
        {
            if (type == typeof(DateTime)) return "'0001-01-01 00:00:00'";
            if (type == typeof(Guid)) return "'" + Guid.Empty + "'";
            return type == typeof(string) ? "''" : "0";
        }

        /// <summary>
        /// Whether the column may hold NULL: a nullable property that is not part of the key.
        /// </summary>
        public bool AllowsNull(PropertyInfo column)
        {
            return IsNullable(column.PropertyType) && !Keys.Contains(column);
        }

        /// <summary>
        /// The column definition used in CREATE TABLE and ALTER TABLE.
        /// </summary>
        public string ColumnDefinition(PropertyInfo column)
        {
            return "[" + column.Name + "] " + SqlType(column.PropertyType) + (AllowsNull(column) ? "" : " NOT NULL");
        }
    }
}
