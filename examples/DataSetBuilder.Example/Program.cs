/*
 * Builds in-memory lists of customers and orders and turns both into one DataSet with a single
 * Builder.Create call. It then prints every table's rows, and each customer's orders through the
 * CustomerOrder relation. The attributes on the two classes supply the table names, column names,
 * key columns and relation that both printing loops look up by name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using JSON.DataTableConverter;

namespace DataSetBuilder.Example
{
    [DataTable("Customer")]
    public class Customer
    {
        /// <summary>
        /// The second argument true marks a key column; the composite-key test expects such columns
        /// in the table's PrimaryKey.
        /// </summary>
        [DataColumn("Id", true)]
        public int Id { get; set; }

        [DataColumn("Name")]
        public string Name { get; set; }

        [DataColumn("Phone")]
        public string Phone { get; set; }
    }

    [DataTable("Order")]
    [DataRelation("CustomerOrder", "Customer", "Id", "CustomerId")]
    public class Order
    {
        [DataColumn("OrderNo", true)]
        public string OrderNo { get; set; }

        [DataColumn("CustomerId")]
        public int CustomerId { get; set; }

        [DataColumn("Amount")]
        public decimal? Amount { get; set; }
    }

    public static class Program
    {
        public static void Main()
        {
            List<Customer> customers = new List<Customer>
            {
                new Customer { Id = 1, Name = "张三", Phone = "13800000001" },
                new Customer { Id = 2, Name = "李四", Phone = null }
            };
            List<Order> orders = new List<Order>
            {
                new Order { OrderNo = "A001", CustomerId = 1, Amount = 99.5m },
                new Order { OrderNo = "A002", CustomerId = 2, Amount = 20m },
                new Order { OrderNo = "A003", CustomerId = 1, Amount = null }
            };

            // Both items go into one call because the relation needs the Customer and Order tables
            // in the same DataSet.
            DataSet ds = Builder.Create(new BuilderItem<Customer>(customers), new BuilderItem<Order>(orders));

            //打印每个表的行
            foreach (DataTable table in ds.Tables)
            {
                Console.WriteLine("表 " + table.TableName + ":");
                foreach (DataRow row in table.Rows)
                {
                    Console.WriteLine("  " + string.Join(", ", row.ItemArray));
                }
            }

            //打印每个父行及其子行
            DataRelation relation = ds.Relations["CustomerOrder"];
            foreach (DataRow customer in ds.Tables["Customer"].Rows)
            {
                Console.WriteLine("客户 " + customer["Name"] + " 的订单:");
                // Child rows are the orders whose CustomerId equals this customer's Id. Customer 1
                // gets A001 and A003, and customer 2 gets A002.
                foreach (DataRow order in customer.GetChildRows(relation))
                {
                    Console.WriteLine("  " + order["OrderNo"] + " " + order["Amount"]);
                }
            }
        }
    }
}
