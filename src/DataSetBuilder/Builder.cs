/*
 * Builds an ADO.NET DataSet from typed lists by reflecting on attributes of each list's element
 * type. The type's DataTableAttribute names a table, and each property carrying
 * DataColumnAttribute becomes a column whose values are copied from every element into a row.
 * Tables are built and added one at a time in argument order. Any DataRelationAttribute is only
 * recorded, and all relations are created after every table exists. An item whose type lacks
 * DataTableAttribute aborts the whole build with an exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JSON.DataTableConverter;

namespace JSON.DataTableConverter
{
    public static class Builder
    {
        public static DataSet Create(params IBuilderItem[] datas)
        {
            DataSet ds = new DataSet();
            ds.BeginInit();//设置开始修改DataSet
            List<KeyValuePair<DataRelationAttribute, DataTable>> relationList = new List<KeyValuePair<DataRelationAttribute, DataTable>>();

            foreach (var item in datas)//循环遍历DataSet需要创建的表
            {
                // The attribute is looked up with inherit set to true, so a type with no attribute
                // of its own takes its base class's DataTableAttribute.
                DataTableAttribute tableAttribute = item.ItemType.GetCustomAttributes(typeof(DataTableAttribute), true).FirstOrDefault() as DataTableAttribute;
                if (tableAttribute != null)//判断传入的类型是否标记了DataTableAttribute
                {
                    DataTable dt = new DataTable(tableAttribute.Name);
                    dt.BeginInit();//事前开始修改DataTable

                    List<KeyValuePair<DataColumn, System.Reflection.PropertyInfo>> columnMap = new List<KeyValuePair<DataColumn, System.Reflection.PropertyInfo>>();

                    System.Reflection.PropertyInfo[] propertyInfos = item.ItemType.GetProperties();
                    List<DataColumn> primaryKeyList = new List<DataColumn>();
                    foreach (var propertyInfo in propertyInfos)//循环遍历DataTable需要创建的列
                    {
                        DataColumnAttribute columnAttribute = propertyInfo.GetCustomAttributes(typeof(DataColumnAttribute), true).FirstOrDefault() as DataColumnAttribute;
                        if (columnAttribute != null)//判断传入的propertyInfo是否为DataColumn类型
                        {
                            Type propertyType = propertyInfo.PropertyType;

                            //判断当前字段类型是否是Nullable
                            if (propertyType.IsGenericType && propertyType.GetGenericTypeDefinition() == typeof(Nullable<>))
                            {
                                // DataColumn.DataType rejects Nullable<T>, so for example an int?
                                // property becomes an Int32 column and null values are handled
                                // below as missing cells.
                                propertyType = propertyType.GetGenericArguments()[0];
                            }

                            DataColumn column = new DataColumn(columnAttribute.Name);
                            column.DataType = propertyType;
                            // Two properties that map to the same column name make this Add throw.
                            dt.Columns.Add(column);

                            if (columnAttribute.IsPrimaryKey)
                            {
                                primaryKeyList.Add(column);
                            }

                            columnMap.Add(new KeyValuePair<DataColumn, System.Reflection.PropertyInfo>(column, propertyInfo));

                        }
                    }

                    //如果设置了主键添加主键
                    if (primaryKeyList.Count > 0)
                    {
                        // The key is set before any rows are added, so each Rows.Add below checks
                        // uniqueness and rejects null key cells.
                        dt.PrimaryKey = primaryKeyList.ToArray();
                    }

                    //循环行
                    foreach (var entity in item)
                    {
                        DataRow row = dt.NewRow();
                        foreach (var mapItem in columnMap)
                        {
                            // A null property value is skipped, so the cell keeps the new row's
                            // default, which is DBNull unless the column defines a default value.
                            var value = mapItem.Value.GetValue(entity, null);
                            if (value != null)
                            {
                                row[mapItem.Key] = value;
                            }
                        }
                        dt.Rows.Add(row);
                    }

                    dt.EndInit();//设置完成修改DataTable
                    ds.Tables.Add(dt);

                    //记录表关系，所有表创建后再设置
                    DataRelationAttribute relationAttribute = item.ItemType.GetCustomAttributes(typeof(DataRelationAttribute), true).FirstOrDefault() as DataRelationAttribute;
                    if (relationAttribute != null)
                    {
                        // The child table is stored with the attribute because the parent table
                        // named in it may not have been built yet.
                        relationList.Add(new KeyValuePair<DataRelationAttribute, DataTable>(relationAttribute, dt));
                    }
                }
                else
                {
                    // Tables built before this point are lost with the unreturned DataSet.
                    throw new ArgumentException("类型必须添加DataTableAttribute属性");
                }
            }

            //设置表关系，父表可以在子表之后传入
            foreach (var relationItem in relationList)
            {
                // Parent table and column are found by their attribute names in the DataSet, and
                // the child column is found in the recorded table. The relation is created with
                // its default constraints, so child values must match parent rows.
                DataRelation relation = new DataRelation(relationItem.Key.Name, ds.Tables[relationItem.Key.ParentTable].Columns[relationItem.Key.ParentColumn], relationItem.Value.Columns[relationItem.Key.ChildColumn]);
                ds.Relations.Add(relation);
            }

            ds.EndInit();//设置完成修改DataSet
            return ds;
        }
    }
}
