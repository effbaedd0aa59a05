/*
 * Integration tests for OrmPlanar<T>, the where-atom classes, WhereList, DBAccess and ExSql, run
 * against the provider from TestDb.NewProvider. Attributes on the small entity classes declare
 * tables, keys, columns, an index and a join. The tests create tables from them, add rows, then
 * read back through GetEntity, Query, BlurryQuery, counts and raw SQL. NewStaffOrm seeds two
 * departments and three staff rows, and the expected names in most asserts follow from that data.
 * xUnit builds a new OrmTests for each test, so each test works through the provider from its own
 * NewProvider call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using TorsaRen.DB;
using TorsaRen.Framework.CommWhere;
using TorsaRen.Framework.ORM;
using TorsaRen.ObneVan.Extend;
using TorsaRen.Stubs;
using Xunit;

namespace TorsaRen.Tests
{
    /// <summary>
    /// Add fills the long key. The Title is read back by TableFieldAndIndexCreation as the table's
    /// extended property, and Index = true lets an index on FName be created.
    /// </summary>
    [OrmEntity(Title = "部门")]
    public class Dept
    {
        [OrmPK]
        public long Id { get; set; }
        [OrmValue(Title = "名称", Index = true)]
        public string Name { get; set; }
    }

    /// <summary>
    /// The table and columns get T and F prefixes on the class and property names, as in TStaff and
    /// FName.
    /// </summary>
    [OrmEntity(Title = "员工")]
    public class Staff
    {
        [OrmPK]
        public int Id { get; set; }
        [OrmValue(Title = "姓名")]
        public string Name { get; set; }
        [OrmValue]
        public int Age { get; set; }
        [OrmValue]
        public bool Active { get; set; }
        [OrmValue]
        public DateTime Joined { get; set; }
        [OrmValue]
        public decimal Salary { get; set; }
        /// <summary>
        /// Rate may be null in the table, and the second seeded row leaves it unset.
        /// </summary>
        [OrmValue(AllowNull = true)]
        public decimal Rate { get; set; }
        [OrmValue]
        public string Code { get; set; }
        /// <summary>
        /// DeptId points at a Dept row, and the ORM fills DeptName from that row's Name through it.
        /// </summary>
        [OrmJoinFK(JoinEntity = typeof(Dept), AllowNull = true)]
        public long DeptId { get; set; }
        /// <summary>
        /// The joined name can be both read and filtered on, as the DeptName counts and deletes
        /// show.
        /// </summary>
        [OrmJoinProperty(JoinProperty = "DeptId", JoinToProperty = "Name")]
        public string DeptName { get; set; }
        /// <summary>
        /// NotMapped has no ORM attribute, so naming it in Field, where atoms or updates throws.
        /// </summary>
        public string NotMapped { get; set; }
    }

    /// <summary>
    /// The explicit TableName and FieldName replace the default prefixed names. Add fills the Guid
    /// key.
    /// </summary>
    [OrmEntity(TableName = "TNote")]
    public class Note
    {
        [OrmPK(FieldName = "Id")]
        public Guid Id { get; set; }
        [OrmValue(FieldName = "FText", Size = 20)]
        public string Text { get; set; }
    }

    /// <summary>
    /// The caller sets the string key before Add, and GetEntity finds the row by that same text.
    /// </summary>
    [OrmEntity]
    public class Code
    {
        [OrmPK(IsCustomerBuild = true)]
        public string Id { get; set; }
        [OrmValue]
        public string Name { get; set; }
    }

    /// <summary>
    /// NoPk has no key attribute, so key-based calls on it throw.
    /// </summary>
    public class NoPk
    {
        public string Name { get; set; }
    }

    public class OrmTests
    {
        /// <summary>
        /// TableFieldAndIndexCreation asserts that no Dept table exists at the start, so it needs
        /// the provider from this test's own NewProvider call to hold no Dept table.
        /// </summary>
        private readonly SqlServerStubProvider provider = TestDb.NewProvider();

        /// <summary>
        /// Both departments are added in one list call and their Id is read afterwards, so Add must
        /// write the generated keys back into the entities. Staff ids then follow insertion order,
        /// which is why GetEntity(1) finds the first row and DeleteEntity(2) the second. The codes
        /// 0101, 0102 and 02 feed the code and tree-code tests.
        /// </summary>
        private OrmPlanar<Staff> NewStaffOrm(out long deptA, out long deptB)
        {
            OrmPlanar<Dept> depts = new OrmPlanar<Dept>(provider);
            depts.TryCreateTable();
            Dept a = new Dept { Name = "研发" };
            Dept b = new Dept { Name = "销售" };
            depts.Add(new List<Dept> { a, b });
            deptA = a.Id;
            deptB = b.Id;
            OrmPlanar<Staff> staff = new OrmPlanar<Staff>(provider);
            staff.TryCreateTable();
            staff.Add(new Staff { Name = "张三", Age = 30, Active = true, Joined = new DateTime(2020, 1, 5), Salary = 1200.5m, Rate = 0.25m, Code = "0101", DeptId = a.Id });
            staff.Add(new Staff { Name = "李四", Age = 40, Active = false, Joined = new DateTime(2021, 6, 1), Salary = 800m, Code = "0102", DeptId = b.Id });
            staff.Add(new Staff { Name = "王五", Age = 25, Active = true, Joined = new DateTime(2022, 3, 9), Salary = 950m, Code = "02", DeptId = a.Id });
            return staff;
        }

        [Fact]
        public void AddGetUpdateDeleteThroughTheStandIn()
        {
            long deptA, deptB;
            OrmPlanar<Staff> orm = NewStaffOrm(out deptA, out deptB);
            Assert.True(orm.TestTableExist());
            Assert.Equal("TStaff", orm.Table);
            Assert.Equal("FName", orm.Field["Name"]);

            Staff first = orm.GetEntity(1);
            Assert.Equal("张三", first.Name);
            Assert.True(first.Active);
            Assert.Equal(new DateTime(2020, 1, 5), first.Joined);
            Assert.Equal(1200.5m, first.Salary);
            Assert.Equal(0.25m, first.Rate);
            // DeptName comes through the join from department A's name.
            Assert.Equal("研发", first.DeptName);

            first.Name = "张三丰";
            first.Age = 31;
            // Update with property names writes only those columns. Age stays 30 in the table even
            // though the object holds 31, until the full Update below writes every column.
            orm.Update(first, "Name");
            Staff read = orm.GetEntity(first.Id);
            Assert.Equal("张三丰", read.Name);
            Assert.Equal(30, read.Age);
            orm.Update(first);
            Assert.Equal(31, orm.GetEntity(first.Id).Age);

            // Deleting by entity uses its key. After DeleteEntity(2) only the third row remains,
            // so the count is 1.
            orm.Delete(read);
            Assert.Null(orm.GetEntity(first.Id));
            orm.DeleteEntity(2);
            Assert.Equal(1, orm.GetCount());
            Assert.False(orm.IdIsEmpty(orm.QueryOne()));
            // A new Staff has Id 0, which counts as empty.
            Assert.True(orm.IdIsEmpty(new Staff()));
        }

        [Fact]
        public void KeysMadeInCodeOrGiven()
        {
            OrmPlanar<Note> notes = new OrmPlanar<Note>(provider);
            notes.TryCreateTable();
            Note a = new Note { Text = "a" };
            Note b = new Note { Text = "b" };
            notes.Add(a);
            notes.Add(b);
            // Add assigns a non-empty Guid to a Note created without a key.
            Assert.NotEqual(Guid.Empty, a.Id);
            Assert.Equal("b", notes.GetEntity(b.Id).Text);
            // A list Delete removes every listed entity.
            notes.Delete(new List<Note> { a, b });
            Assert.Equal(0, notes.GetCount());

            OrmPlanar<Code> codes = new OrmPlanar<Code>(provider);
            codes.TryCreateTable();
            codes.Add(new Code { Id = "K1", Name = "一" });
            codes.Add(new Code { Id = "K2", Name = "二" });
            Assert.Equal("二", codes.GetEntity("K2").Name);
        }

        [Fact]
        public void QueryWithWhereOrderAndLimit()
        {
            long deptA, deptB;
            OrmPlanar<Staff> orm = NewStaffOrm(out deptA, out deptB);
            // OrderAtom with true sorts descending: the active rows are ages 30 and 25, and age 30
            // comes first.
            IList<Staff> active = orm.Query(new List<WhereAtom> { new WhereAtomBoolean("Active", true) },
                new List<OrderAtom> { new OrderAtom("Age", true) });
            Assert.Equal(new[] { "张三", "王五" }, active.Select(s => s.Name));
            // Ascending by Age with the third argument 1 returns only the youngest row (age 25).
            Assert.Equal(new[] { "王五" }, orm.Query(new List<WhereAtom>(), new List<OrderAtom> { new OrderAtom("Age") }, 1).Select(s => s.Name));
            // Filtering on the joined DeptName counts the two rows in department A.
            Assert.Equal(2, orm.GetCount(new WhereAtomString("DeptName", "研发")));
            // The text is matched inside any of the listed properties, and empty text matches all
            // three rows.
            Assert.Equal(new[] { "李四" }, orm.BlurryQuery("四", 0, "Name", "DeptName").Select(s => s.Name));
            Assert.Equal(3, orm.BlurryQuery("", 0, "Name").Count);
            Assert.Equal("李四", orm.QueryOne(new WhereAtomInt("DeptId", deptB)).Name);

            // A delete filtered on the joined name removes both department A rows and leaves only
            // the second row.
            orm.Delete(new WhereAtomString("DeptName", "研发"));
            Assert.Equal(new[] { "李四" }, orm.Query().Select(s => s.Name));
        }

        [Fact]
        public void EveryWhereAtomKindBecomesSql()
        {
            long deptA, deptB;
            OrmPlanar<Staff> orm = NewStaffOrm(out deptA, out deptB);
            // The returned names are sorted so that each assert does not depend on the row order
            // the query returns.
            Func<WhereAtom, string> names = w => string.Join(",", orm.Query(w).Select(s => s.Name).OrderBy(n => n));
            // No Name is null, so the IS NULL form returns nothing and the NOT NULL form returns
            // all three rows.
            Assert.Equal("", names(new WhereAtomNull("Name", true)));
            Assert.Equal("张三,李四,王五", names(new WhereAtomNull("Name", false)));
            Assert.Equal("李四", names(new WhereAtomBoolean("Active", false)));
            Assert.Equal("张三,王五", names(new WhereAtomString { Bind = "Name", Compare = eStringCompare.UnEqual, CompareValue = "李四" }));
            Assert.Equal("张三", names(new WhereAtomString { Bind = "Name", Compare = eStringCompare.StartsWith, CompareValue = "张" }));
            Assert.Equal("王五", names(new WhereAtomString { Bind = "Name", Compare = eStringCompare.EndsWith, CompareValue = "五" }));
            Assert.Equal("李四", names(new WhereAtomDate("Joined", new DateTime(2021, 6, 1))));
            // StartsWith with IncludeLow acts as >= low, EndsWith without IncludeLow as < low, and
            // Contains as between low and top with both ends included. Ages >= 30 give the first
            // two rows, ages < 30 the third, and salaries 900..1300 take 1200.5 and 950.
            Assert.Equal("李四,王五", names(new WhereAtomDate { Bind = "Joined", Compare = eValueCompare.StartsWith, CompareValueLow = new DateTime(2021, 1, 1), IncludeLow = true }));
            Assert.Equal("李四", names(new WhereAtomDate { Bind = "Joined", Compare = eValueCompare.Contains, CompareValueLow = new DateTime(2021, 1, 1), CompareValueTop = new DateTime(2021, 12, 31), IncludeLow = true, IncludeTop = true }));
            // ThisMonth is measured against the current clock, and every seeded join date lies
            // years back, so nothing matches.
            Assert.Equal("", names(new WhereAtomDate { Bind = "Joined", CompareKind = eTimeCompareKind.ThisMonth }));
            Assert.Equal("张三,李四", names(new WhereAtomInt { Bind = "Age", Compare = eValueCompare.StartsWith, CompareValueLow = 30, IncludeLow = true }));
            Assert.Equal("王五", names(new WhereAtomInt { Bind = "Age", Compare = eValueCompare.EndsWith, CompareValueLow = 30 }));
            Assert.Equal("张三,王五", names(new WhereAtomDecimal { Bind = "Salary", Compare = eValueCompare.Contains, CompareValueLow = 900m, CompareValueTop = 1300m, IncludeLow = true, IncludeTop = true }));
            Assert.Equal("王五", names(new WhereAtomStringCode { Bind = "Code", Compare = eCodeCompare.Equal, CompareValue = "02" }));
            // UnEqual on department A leaves only the department B row.
            Assert.Equal("李四", names(new WhereAtomIntCode { Bind = "DeptId", Compare = eCodeCompare.UnEqual, CompareValue = deptA }));
            // Include matches codes under the prefix "01" (0101 and 0102), while UnInclude below
            // keeps only "02".
            Assert.Equal("张三,李四", names(new WhereAtomTreeCode { Bind = "Code", Compare = eTreeCodeCompare.Include, CompareValue = "01" }));
            Assert.Equal("王五", names(new WhereAtomTreeCode { Bind = "Code", Compare = eTreeCodeCompare.UnInclude, CompareValue = "01" }));
            // The At atoms match a row whose value equals any element of the array.
            Assert.Equal("张三,王五", names(new WhereAtomIntAt { Bind = "Age", CompareValue = new long[] { 25, 30 } }));
            Assert.Equal("张三,李四", names(new WhereAtomStringAt { Bind = "Code", CompareValue = new[] { "0101", "0102" } }));

            OrmPlanar<Note> notes = new OrmPlanar<Note>(provider);
            notes.TryCreateTable();
            Note note = new Note { Text = "x" };
            notes.Add(note);
            notes.Add(new Note { Text = "y" });
            // A second note is present, so only a correct equality filter on the Guid key returns
            // "x".
            Assert.Equal("x", notes.QueryOne(new WhereAtomGuidCode { Bind = "Id", Compare = eCodeCompare.Equal, CompareValue = note.Id }).Text);
        }

        [Fact]
        public void WhereListRoundTripsThroughText()
        {
            WhereList list = new WhereList(new WhereAtom[] {
                new WhereAtomString("Name", "张三"),
                new WhereAtomInt { Bind = "Age", Compare = eValueCompare.Contains, CompareValueLow = 1, CompareValueTop = 9 },
                new WhereAtomBoolean { Bind = "Active" } });
            // The Boolean atom built with only Bind set does not come back, leaving 2 atoms. Types
            // and bounds survive the text form, so CompareValueTop is still 9. An empty list gives
            // "".
            IList<WhereAtom> back = WhereList.StringToList(WhereList.ListToString(list));
            Assert.Equal(2, back.Count);
            Assert.Equal("张三", ((WhereAtomString)back[0]).CompareValue);
            Assert.Equal(9, ((WhereAtomInt)back[1]).CompareValueTop);
            Assert.Equal("", WhereList.ListToString(new List<WhereAtom>()));
        }

        [Fact]
        public void TableFieldAndIndexCreation()
        {
            OrmPlanar<Dept> depts = new OrmPlanar<Dept>(provider);
            Assert.False(depts.TestTableExist());
            // The second TryCreateTable must be harmless once the table exists.
            depts.TryCreateTable();
            depts.TryCreateTable();
            depts.TryCreateIndex("Name");
            // The entity Title is stored against the table with a null column_name.
            Assert.Equal("部门", depts.ExecuteScalar("select value from sys_extended_properties where table_name = @t and column_name is null",
                new SGKeyValuePair<string, object>("@t", "TDept")));
            // The index name is expected in the form "TDept.IX_TDept_FName".
            Assert.Equal(1L, depts.ExecuteScalar("select count(1) from sqlite_master where type = 'index' and name = 'TDept.IX_TDept_FName'"));
            depts.DeleteTable();
            Assert.False(depts.TestTableExist());
            // TryDeleteTable returns false when there is no table left to delete.
            Assert.False(depts.TryDeleteTable());
        }

        [Fact]
        public void RawSqlThroughOrmAndDBAccess()
        {
            long deptA, deptB;
            OrmPlanar<Staff> orm = NewStaffOrm(out deptA, out deptB);
            orm.ExecuteNonQuery("update TStaff set FAge = @Age where FName = @Name",
                new SGKeyValuePair<string, object>("@Age", 50), new SGKeyValuePair<string, object>("@Name", "李四"));
            // Assert.Equal compares boxed values, so FAge must come back as an Int32 here, while
            // the count(1) scalars must come back as a long (1L).
            Assert.Equal(50, orm.ExecuteScalar("select FAge from TStaff where FName = @Name", new SGKeyValuePair<string, object>("@Name", "李四")));
            // GetSqlResult maps the selected FId and FName columns onto Staff objects.
            Assert.Equal("李四", orm.GetSqlResult("select FId, FName from TStaff where FAge = @Age", new SGKeyValuePair<string, object>("@Age", 50))[0].Name);

            DBAccess db = new DBAccess(provider);
            db.ExecuteNonQuery("create table TLog (Id bigint IDENTITY(1,1) NOT NULL, FText nvarchar(50), CONSTRAINT [PK_TLog] PRIMARY KEY CLUSTERED (Id))");
            // Convert.ToInt64 makes the assert independent of the returned identity's numeric
            // type. The identity starts at 1 and rises by 1.
            Assert.Equal(1L, Convert.ToInt64(db.InsertAndReturnId_MS("insert into TLog (FText) values (@t)", new SGKeyValuePair<string, object>("@t", "a"))));
            Assert.Equal(2L, Convert.ToInt64(db.InsertAndReturnId_MS("insert into TLog (FText) values (@t)", new SGKeyValuePair<string, object>("@t", "b"))));
            Assert.Equal(2L, db.ExecuteScalar("select count(1) from TLog"));
            List<string> texts = new List<string>();
            // EachRows yields one IDataReader per row, so the values are read inside the loop
            // body.
            foreach (IDataReader row in db.EachRows("select FText from TLog where Id >= @id order by Id", new SGKeyValuePair<string, object>("@id", 1)))
            {
                texts.Add(row.GetString(0));
            }
            Assert.Equal(new[] { "a", "b" }, texts);
            // A null parameter value is stored as SQL NULL.
            db.ExecuteNonQuery("insert into TLog (FText) values (@t)", new SGKeyValuePair<string, object>("@t", null));
            Assert.Equal(1L, db.ExecuteScalar("select count(1) from TLog where FText is null"));
        }

        [Fact]
        public void DateLiteralsDoNotHangOnTheLocale()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // en-GB reverses the day and month order, so the expected literals show that ExSql
            // formats dates independently of the current culture. The finally block restores the
            // thread's culture for later tests.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
            try
            {
                DateTime date = new DateTime(2024, 3, 4, 5, 6, 7);
                // SQL Server gets a quoted yyyyMMdd HH:mm:ss literal. Oracle gets to_Date with the
                // date part only, and a string input passes through unchanged.
                Assert.Equal("'20240304 05:06:07'", new ExSql(eDBKind.MicrosoftSqlServer).GetToDateSql(date));
                ExSql oracle = new ExSql(eDBKind.Oracle);
                Assert.Equal("to_Date('2024-03-04', 'yyyy-mm-dd')", oracle.GetToDateSql(date));
                Assert.Equal("to_Date('2024-03-04', 'yyyy-mm-dd')", oracle.GetToDateSql("2024-03-04"));
                // to_char wraps the given column name.
                Assert.Equal("to_char(FDate, 'yyyy-mm-dd')", oracle.getDateTimeToStrSql("FDate"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void MistakesTheOrmChecks()
        {
            OrmPlanar<Staff> orm = new OrmPlanar<Staff>(provider);
            // Looking up an unmapped property throws, and the message names it.
            Exception e = Assert.Throws<Exception>(() => orm.Field["NotMapped"]);
            Assert.Contains("NotMapped", e.Message);
            Assert.Throws<Exception>(() => orm.Query(new WhereAtomString("NotMapped", "x")));
            // An Update naming "Id" on a blank Staff throws.
            Assert.Throws<Exception>(() => orm.Update(new Staff(), "Id"));
            OrmPlanar<NoPk> noPk = new OrmPlanar<NoPk>(provider);
            // Without a key attribute, both Delete and IdIsEmpty throw.
            Assert.Throws<Exception>(() => noPk.Delete(new NoPk()));
            Assert.Throws<Exception>(() => noPk.IdIsEmpty(new NoPk()));
        }
    }
}
