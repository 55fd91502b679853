/*
 * Marks a property as a DataTable column, giving the column name and whether it joins the table's
 * primary key. Builder reads these values and builds a composite key when several properties set
 * the flag.
 */
using System;

namespace JSON.DataTableConverter
{
    /// <summary>
    /// 标识DataColumn的属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DataColumnAttribute : Attribute
    {
        /// <summary>
        /// DataColumn名称
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 是否是DataColumn主键
        /// </summary>
        public bool IsPrimaryKey { get; private set; }

        /// <summary>
        /// DataColumn构造函数
        /// </summary>
        /// <param name="name">名称</param>
        public DataColumnAttribute(string name, bool isPrimaryKey = false)
        {
            // An empty name is rejected the same way as null, so every column has a usable name.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            this.Name = name;
            this.IsPrimaryKey = isPrimaryKey;
        }
    }
}
