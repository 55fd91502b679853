/*
 * xUnit tests that declare small attributed classes and check the DataSet that Builder.Create
 * builds from them. They cover table and column names and types, row values, a composite primary
 * key, a parent-child relation whichever order the items are passed, and the exceptions for a
 * class without a table attribute or an attribute with an empty name. People() supplies the
 * two-row Person fixture that several tests reuse.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Xunit;

namespace JSON.DataTableConverter.Tests
{
    [DataTable("Person")]
    public class Person
    {
        [DataColumn("Id", true)]
        public int Id { get; set; }

        [DataColumn("Name")]
        public string Name { get; set; }

        [DataColumn("Age")]
        public int? Age { get; set; }

        /// <summary>
        /// Note has no DataColumn attribute, and the first test expects only Id, Name and Age
        /// columns, so unmarked properties are left out even when set.
        /// </summary>
        public string Note { get; set; }
    }

    [DataTable("Score")]
    public class Score
    {
        /// <summary>
        /// Class and Seat are both marked as keys, and the test expects PrimaryKey to list them in
        /// declaration order.
        /// </summary>
        [DataColumn("Class", true)]
        public string Class { get; set; }

        [DataColumn("Seat", true)]
        public int Seat { get; set; }

        [DataColumn("Value")]
        public double Value { get; set; }
    }

    [DataTable("Pet")]
    [DataRelation("PersonPet", "Person", "Id", "OwnerId")]
    public class Pet
    {
        [DataColumn("Name")]
        public string Name { get; set; }

        [DataColumn("OwnerId")]
        public int OwnerId { get; set; }
    }

    /// <summary>
    /// Unmarked has no DataTable attribute, so Create is expected to throw ArgumentException for
    /// it.
    /// </summary>
    public class Unmarked
    {
        public int Id { get; set; }
    }

    public class BuilderTests
    {
        /// <summary>
        /// Builds a new item on each call. The first person sets the skipped Note property, and the
        /// second has a null Age to exercise null handling.
        /// </summary>
        private static BuilderItem<Person> People()
        {
            return new BuilderItem<Person>(new List<Person>
            {
                new Person { Id = 1, Name = "张三", Age = 30, Note = "不是列" },
                new Person { Id = 2, Name = "李四", Age = null }
            });
        }

        [Fact]
        public void Create_BuildsTableColumnsAndRows()
        {
            DataSet ds = Builder.Create(People());

            Assert.True(ds.IsInitialized);
            DataTable dt = Assert.Single(ds.Tables.Cast<DataTable>());
            Assert.Equal("Person", dt.TableName);
            Assert.Equal(new[] { "Id", "Name", "Age" }, dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new[] { typeof(int), typeof(string), typeof(int) }, dt.Columns.Cast<DataColumn>().Select(c => c.DataType));
            Assert.Equal(2, dt.Rows.Count);
            Assert.Equal(new object[] { 1, "张三", 30 }, dt.Rows[0].ItemArray);
            Assert.Equal(new object[] { 2, "李四", DBNull.Value }, dt.Rows[1].ItemArray);
        }

        [Fact]
        public void Create_SetsCompositePrimaryKey()
        {
            DataSet ds = Builder.Create(new BuilderItem<Score>(new List<Score>
            {
                new Score { Class = "一班", Seat = 1, Value = 90 },
                new Score { Class = "一班", Seat = 2, Value = 80 },
                new Score { Class = "二班", Seat = 1, Value = 70 }
            }));

            DataTable dt = ds.Tables["Score"];
            Assert.Equal(new[] { dt.Columns["Class"], dt.Columns["Seat"] }, dt.PrimaryKey);
            // Find takes values in PrimaryKey order (Class, then Seat), which matches the second
            // Score. Its stored double 80 is compared with 80.0.
            Assert.Equal(80.0, dt.Rows.Find(new object[] { "一班", 2 })["Value"]);
        }

        [Fact]
        public void Create_LinksChildTableToParent()
        {
            BuilderItem<Pet> pets = new BuilderItem<Pet>(new List<Pet>
            {
                new Pet { Name = "猫", OwnerId = 1 },
                new Pet { Name = "鱼", OwnerId = 2 },
                new Pet { Name = "狗", OwnerId = 1 }
            });
            DataSet ds = Builder.Create(People(), pets);

            DataRelation relation = ds.Relations["PersonPet"];
            Assert.Same(ds.Tables["Person"].Columns["Id"], Assert.Single(relation.ParentColumns));
            Assert.Same(ds.Tables["Pet"].Columns["OwnerId"], Assert.Single(relation.ChildColumns));
            DataRowCollection parents = ds.Tables["Person"].Rows;
            // Child rows come back in insertion order, so owner 1 gets the first and third pets.
            Assert.Equal(new[] { "猫", "狗" }, parents[0].GetChildRows(relation).Select(r => r["Name"]));
            Assert.Equal(new[] { "鱼" }, parents[1].GetChildRows(relation).Select(r => r["Name"]));

            // 子表在父表之前传入时也要建立关系
            DataSet reversed = Builder.Create(pets, People());
            // Uses the overload of GetChildRows that looks the relation up by name on the reversed
            // DataSet.
            Assert.Equal(new[] { "猫", "狗" }, reversed.Tables["Person"].Rows[0].GetChildRows("PersonPet").Select(r => r["Name"]));
        }

        [Fact]
        public void Create_And_Attributes_RejectMissingTableOrEmptyName()
        {
            Assert.Throws<ArgumentException>(() => Builder.Create(new BuilderItem<Unmarked>(new List<Unmarked> { new Unmarked { Id = 1 } })));
            // Assert.Throws requires the exact exception type, so empty names must raise
            // ArgumentNullException and not its base ArgumentException.
            Assert.Throws<ArgumentNullException>(() => new DataTableAttribute(""));
            Assert.Throws<ArgumentNullException>(() => new DataColumnAttribute(""));
            Assert.Throws<ArgumentNullException>(() => new DataRelationAttribute("", "Person", "Id", "OwnerId"));
        }
    }
}
