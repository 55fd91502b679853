/*
 * Names the DataTable that Builder creates for a list of this type. Builder requires it on every
 * item type.
 */
using System;

namespace JSON.DataTableConverter
{
    /// <summary>
    /// 标识DataTable的属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface)]
    public class DataTableAttribute : Attribute
    {
        /// <summary>
        /// DataTable名称
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// DataTable构造函数
        /// </summary>
        /// <param name="name">名称</param>
        public DataTableAttribute(string name)
        {
            // An empty name is rejected like null.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            this.Name = name;
        }

    }
}
