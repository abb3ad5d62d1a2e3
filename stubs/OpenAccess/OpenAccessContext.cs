// Stand-in: the persistence runtime's context (see README), on the SQLite database and the mapping
// convention (Telerik.OpenAccess.Metadata.PersistentType) that the schema adapter uses.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Telerik.OpenAccess.Data.Common;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess
{
    /// <summary>
    /// Reads entities and collects the inserts, changes and deletes that SaveChanges writes.
    /// </summary>
    public interface IUnitOfWork
    {
        IQueryable<T> GetAll<T>();
        void Add(object entity);
        void Delete(object entity);
        void SaveChanges();
    }

    /// <summary>
    /// Keeps one instance per key; a loaded entity's reference property P is set from its P + "ID"
    /// column (OrderDetail.Product from ProductID).
    /// </summary>
    public class OpenAccessContext : IUnitOfWork, IDisposable
    {
        private readonly string connectionString;
        private DbConnection connection;
        private readonly Dictionary<Type, Dictionary<string, object>> loaded = new Dictionary<Type, Dictionary<string, object>>();
        private readonly Dictionary<object, object[]> snapshots = new Dictionary<object, object[]>(new ReferenceComparer());
        private readonly List<object> inserts = new List<object>();
        private readonly List<object> deletes = new List<object>();

        /// <summary>
        /// Takes the name of a connection string of the application's config, or a connection
        /// string.
        /// </summary>
        public OpenAccessContext(string connection)
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[connection];
            connectionString = settings != null ? settings.ConnectionString : connection;
        }

        private DbConnection Connection
        {
            get { return connection ?? (connection = SqliteDatabase.Open(connectionString)); }
        }

        public IQueryable<T> GetAll<T>()
        {
            // Reads every row of the table into memory at once, so any later LINQ filtering runs
            // on objects. The OpenAccess runtime instead translates a GetAll query to SQL and runs
            // it when the query is enumerated.
            return Load(typeof(T)).Cast<T>().ToList().AsQueryable();
        }

        /// <summary>
        /// Schedules an insert; a zero integer key gets the next free value at once.
        /// </summary>
        public void Add(object entity)
        {
            PersistentType type = Mapping(entity.GetType());
            if (type.Keys.Length == 1 && type.Keys[0].PropertyType == typeof(int) && (int)type.Keys[0].GetValue(entity, null) == 0)
            {
                PropertyInfo key = type.Keys[0];
                object max;
                using (DbCommand command = SqliteDatabase.Command(Connection, "SELECT MAX([" + key.Name + "]) FROM [" + type.Table + "]"))
                    max = command.ExecuteScalar();
                int next = max is DBNull ? 0 : System.Convert.ToInt32(max, CultureInfo.InvariantCulture);
                foreach (object pending in inserts.Where(i => i.GetType() == entity.GetType()))
                    next = Math.Max(next, (int)key.GetValue(pending, null));
                key.SetValue(entity, next + 1, null);
            }
            inserts.Add(entity);
        }

        public void Delete(object entity)
        {
            if (!inserts.Remove(entity))
                deletes.Add(entity);
        }

        /// <summary>
        /// Writes the inserts, the changes made to loaded entities, and the deletes, in one
        /// transaction.
        /// </summary>
        public void SaveChanges()
        {
            using (DbTransaction transaction = Connection.BeginTransaction())
            {
                foreach (object entity in inserts)
                {
                    PersistentType type = Mapping(entity.GetType());
                    object[] values = Values(type, entity);
                    Execute(transaction, "INSERT INTO [" + type.Table + "] (" + string.Join(", ", type.Columns.Select(c => "[" + c.Name + "]"))
                        + ") VALUES (" + string.Join(", ", values.Select((v, i) => "@p" + i)) + ")", values);
                    Remember(type, entity, values);
                }
                foreach (KeyValuePair<object, object[]> entry in snapshots.ToList())
                {
                    if (deletes.Contains(entry.Key)) continue;
                    PersistentType type = Mapping(entry.Key.GetType());
                    object[] values = Values(type, entry.Key);
                    if (values.SequenceEqual(entry.Value, new ValueComparer())) continue;
                    string set = string.Join(", ", type.Columns.Select((c, i) => "[" + c.Name + "] = @p" + i));
                    Execute(transaction, "UPDATE [" + type.Table + "] SET " + set + " WHERE " + KeyCondition(type, values.Length), values.Concat(KeyValues(type, entry.Value)).ToArray());
                    snapshots[entry.Key] = values;
                }
                foreach (object entity in deletes)
                {
                    PersistentType type = Mapping(entity.GetType());
                    object[] old;
                    if (!snapshots.TryGetValue(entity, out old)) old = Values(type, entity);
                    Execute(transaction, "DELETE FROM [" + type.Table + "] WHERE " + KeyCondition(type, 0), KeyValues(type, old));
                    snapshots.Remove(entity);
                    Instances(type).Remove(Key(type, old));
                }
                transaction.Commit();
            }
            inserts.Clear();
            deletes.Clear();
        }

        public void Dispose()
        {
            if (connection != null)
                connection.Dispose();
            connection = null;
        }

        private static PersistentType Mapping(Type type)
        {
            PersistentType mapping = PersistentType.For(type);
            if (mapping == null)
                throw new InvalidOperationException("Type " + type.FullName + " is not persistent.");
            return mapping;
        }

        /// <summary>
        /// The entities of a table, reusing the instances already loaded, with their references set.
        /// </summary>
        private List<object> Load(Type classType)
        {
            PersistentType type = Mapping(classType);
            var result = new List<object>();
            using (DbCommand command = SqliteDatabase.Command(Connection, "SELECT * FROM [" + type.Table + "]"))
            using (DbDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    object[] values = type.Columns.Select(c => Convert(reader[c.Name], c.PropertyType)).ToArray();
                    object entity;
                    if (!Instances(type).TryGetValue(Key(type, values), out entity))
                    {
                        entity = Activator.CreateInstance(classType);
                        for (int i = 0; i < values.Length; i++)
                            type.Columns[i].SetValue(entity, values[i], null);
                        Remember(type, entity, values);
                    }
                    result.Add(entity);
                }
            }
            foreach (PropertyInfo reference in classType.GetProperties().Where(p => p.CanWrite && !PersistentType.IsScalar(p.PropertyType)))
            {
                PropertyInfo foreignKey = type.Columns.FirstOrDefault(c => c.Name == reference.Name + "ID");
                PersistentType target = PersistentType.For(reference.PropertyType);
                if (foreignKey == null || target == null) continue;
                Dictionary<string, object> targets = Load(reference.PropertyType).ToDictionary(t => Key(target, Values(target, t)));
                foreach (object entity in result)
                {
                    object id = foreignKey.GetValue(entity, null), found = null;
                    if (id != null) targets.TryGetValue(Text(id), out found);
                    reference.SetValue(entity, found, null);
                }
            }
            return result;
        }

        private Dictionary<string, object> Instances(PersistentType type)
        {
            Dictionary<string, object> instances;
            if (!loaded.TryGetValue(type.ClassType, out instances))
                loaded[type.ClassType] = instances = new Dictionary<string, object>();
            return instances;
        }

        private void Remember(PersistentType type, object entity, object[] values)
        {
            Instances(type)[Key(type, values)] = entity;
            snapshots[entity] = values;
        }

        private void Execute(DbTransaction transaction, string sql, object[] values)
        {
            using (DbCommand command = SqliteDatabase.Command(Connection, sql, values))
            {
                command.Transaction = transaction;
                command.ExecuteNonQuery();
            }
        }

        private static object[] Values(PersistentType type, object entity)
        {
            return type.Columns.Select(c => c.GetValue(entity, null)).ToArray();
        }

        private static object[] KeyValues(PersistentType type, object[] values)
        {
            return type.Keys.Select(k => values[Array.IndexOf(type.Columns, k)]).ToArray();
        }

        /// <summary>
        /// "[A] = @pN AND [B] = @pN+1", numbering the parameters from the given offset.
        /// </summary>
        private static string KeyCondition(PersistentType type, int offset)
        {
            return string.Join(" AND ", type.Keys.Select((k, i) => "[" + k.Name + "] = @p" + (offset + i)));
        }

        private static string Key(PersistentType type, object[] values)
        {
            return string.Join("|", KeyValues(type, values).Select(Text));
        }

        private static string Text(object value)
        {
            return System.Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static object Convert(object value, Type type)
        {
            if (value == null || value is DBNull)
                return PersistentType.IsNullable(type) ? null : Activator.CreateInstance(type);
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsEnum)
                return Enum.ToObject(target, value);
            return target.IsInstanceOfType(value) ? value : System.Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }

        private sealed class ReferenceComparer : IEqualityComparer<object>
        {
            public new bool Equals(object x, object y) { return ReferenceEquals(x, y); }
            public int GetHashCode(object obj) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj); }
        }

        private sealed class ValueComparer : IEqualityComparer<object>
        {
            public new bool Equals(object x, object y)
            {
                var a = x as byte[];
                var b = y as byte[];
                return a != null && b != null ? a.SequenceEqual(b) : object.Equals(x, y);
            }

            public int GetHashCode(object obj) { return 0; }
        }
    }
}
