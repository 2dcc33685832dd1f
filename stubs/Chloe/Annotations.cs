// Stand-in for the Chloe package (not served here): the mapping attributes the entities carry.
using System;

namespace Chloe.Annotations
{
    /// <summary>Names the table an entity class maps to.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class TableAttribute : Attribute
    {
        public TableAttribute(string name) { Name = name; }
        public string Name { get; private set; }
    }

    /// <summary>Marks a mapped property; IsPrimaryKey marks the key.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnAttribute : Attribute
    {
        public bool IsPrimaryKey { get; set; }
    }

    /// <summary>Keeps a property out of the table.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NotMappedAttribute : Attribute
    {
    }
}
