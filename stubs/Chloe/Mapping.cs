// Stand-in for the Chloe package (not served here): entity-to-table mapping and value conversion.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Chloe.Annotations;

namespace Chloe
{
    /// <summary>
    /// How a class maps to a table: the table is [Table] (inherited) or the class name; the columns
    /// are the public read/write properties of simple types without [NotMapped]; the key is the
    /// [Column(IsPrimaryKey = true)] property, else one named "Id".
    /// </summary>
    internal sealed class EntityMap
    {
        static readonly ConcurrentDictionary<Type, EntityMap> Cache = new ConcurrentDictionary<Type, EntityMap>();

        public readonly string Table;
        public readonly List<PropertyInfo> Columns = new List<PropertyInfo>();
        /// <summary>Every writable simple property, mapped or not: what a result row may fill.</summary>
        public readonly List<PropertyInfo> Settable = new List<PropertyInfo>();
        public readonly PropertyInfo Key;

        public static EntityMap Get(Type type) => Cache.GetOrAdd(type, t => new EntityMap(t));

        EntityMap(Type type)
        {
            var table = type.GetCustomAttribute<TableAttribute>(true);
            Table = table != null && !string.IsNullOrEmpty(table.Name) ? table.Name : type.Name;

            // Walk from the class itself to its bases, so a property hidden with "new" counts once.
            var seen = new HashSet<string>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (var p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if (!p.CanWrite || p.GetIndexParameters().Length > 0 || !Values.IsSimple(p.PropertyType) || !seen.Add(p.Name))
                        continue;
                    Settable.Add(p);
                    if (p.CanRead && p.GetCustomAttribute<NotMappedAttribute>(true) == null)
                        Columns.Add(p);
                }
            }
            Key = Columns.FirstOrDefault(p => p.GetCustomAttribute<ColumnAttribute>(true)?.IsPrimaryKey == true)
                ?? Columns.FirstOrDefault(p => p.Name == "Id");
        }

        public PropertyInfo Column(string name) => Columns.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));

        public PropertyInfo RequireKey()
        {
            if (Key == null)
                throw new InvalidOperationException("Entity for table " + Table + " has no primary key ([Column(IsPrimaryKey = true)] or Id).");
            return Key;
        }

        public static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";
    }

    /// <summary>Converts values to what is stored in SQLite and back to property types.</summary>
    internal static class Values
    {
        /// <summary>DateTime is stored as text in this sortable form.</summary>
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static bool IsSimple(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)
                || t == typeof(DateTime) || t == typeof(Guid) || t == typeof(byte[]);
        }

        public static object ToDb(object v)
        {
            if (v == null) return DBNull.Value;
            if (v is DateTime) return ((DateTime)v).ToString(DateFormat, Inv);
            if (v is bool) return (bool)v ? 1L : 0L;
            if (v is Enum) return Convert.ToInt64(v, Inv);
            if (v is Guid || v is char) return v.ToString();
            return v;
        }

        public static object FromDb(object v, Type t)
        {
            Type u = Nullable.GetUnderlyingType(t);
            if (v == null || v is DBNull)
                return t.IsValueType && u == null ? Activator.CreateInstance(t) : null;
            u = u ?? t;
            if (u.IsInstanceOfType(v)) return v;
            string s = v as string;
            if (u == typeof(string))
            {
                if (v is DateTime) return ((DateTime)v).ToString(DateFormat, Inv);
                if (v is byte[]) return Encoding.UTF8.GetString((byte[])v);
                return Convert.ToString(v, Inv);
            }
            if (u.IsEnum) return s != null ? Enum.Parse(u, s, true) : Enum.ToObject(u, Convert.ToInt64(v, Inv));
            if (u == typeof(DateTime) && s != null) return DateTime.Parse(s, Inv, DateTimeStyles.None);
            if (u == typeof(bool) && s != null) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
            if (u == typeof(Guid)) return s != null ? Guid.Parse(s) : new Guid((byte[])v);
            return Convert.ChangeType(v, u, Inv);
        }
    }
}
