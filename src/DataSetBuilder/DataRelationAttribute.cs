/*
 * Placed on the child row type to describe one parent-child DataRelation between two tables.
 * Builder resolves ParentTable against DataTableAttribute names and both column names against
 * DataColumnAttribute names. The child table is the one built from the type that carries this
 * attribute.
 */
using System;

namespace JSON.DataTableConverter
{
    /// <summary>
    /// 标识DataRelation的属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface)]
    public class DataRelationAttribute : Attribute
    {
        /// <summary>
        /// DataRelation名称
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 父亲表名称
        /// </summary>
        public string ParentTable { get; private set; }

        /// <summary>
        /// 父亲表的字段
        /// </summary>
        public string ParentColumn { get; private set; }

        /// <summary>
        /// 子表的字段
        /// </summary>
        public string ChildColumn { get; private set; }

        /// <summary>
        /// DataRelation构造函数
        /// </summary>
        /// <param name="name">名称</param>
        /// <param name="parentTable">父亲表名称</param>
        /// <param name="parentColumn">父亲表的字段</param>
        /// <param name="childColumn">子表的字段</param>
        public DataRelationAttribute(string name, string parentTable, string parentColumn, string childColumn)
        {
            // Each of the four values is checked in order, and an empty string raises
            // ArgumentNullException just as null does. The first empty value found names the
            // failing parameter.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            if (string.IsNullOrEmpty(parentTable))
            {
                throw new ArgumentNullException("parentTable");
            }
            if (string.IsNullOrEmpty(parentColumn))
            {
                throw new ArgumentNullException("parentColumn");
            }
            if (string.IsNullOrEmpty(childColumn))
            {
                throw new ArgumentNullException("childColumn");
            }

            this.Name = name;
            this.ParentTable = parentTable;
            this.ParentColumn = parentColumn;
            this.ChildColumn = childColumn;
        }
    }
}
