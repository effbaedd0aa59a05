/*
 * Tests ORConvert's mapping of DataTable rows and data readers onto objects and its generated
 * class source, then the tree code helpers, where a child's code is its parent's code followed by
 * a fixed-length segment. Person and Region are plain models, and RegionHelper answers
 * TreeCodeHelper's lookups from its All list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using TorsaRen.DB;
using TorsaRen.Extend;
using TorsaRen.Framework.ORM;
using TorsaRen.ObneVan.Extend;
using TorsaRen.ObneVan.Framework.TreeCode;
using Xunit;

namespace TorsaRen.Tests
{
    public class Person
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }

    public class ORConvertTests
    {
        /// <summary>
        /// Column names differ in case from Person's properties, Extra has no matching property,
        /// and the second row's name is DBNull, so the table covers case-insensitive matching, an
        /// ignored column and null mapping.
        /// </summary>
        private static DataTable People()
        {
            DataTable table = new DataTable("Person");
            table.Columns.Add("ID", typeof(long));
            table.Columns.Add("name", typeof(string)).Caption = "姓名";
            table.Columns.Add("Extra", typeof(string));
            table.Rows.Add(1L, "甲", "x");
            table.Rows.Add(2L, DBNull.Value, "y");
            return table;
        }

        [Fact]
        public void RowsBecomeObjectsByColumnName()
        {
            // The cast selects the string-taking constructor, called with null.
            ORConvert<Person> convert = new ORConvert<Person>((string)null);
            DataTable table = People();
            IList<Person> people = convert.ToObject(table);
            Assert.Equal(new long[] { 1, 2 }, people.Select(p => p.Id));
            Assert.Equal("甲", people[0].Name);
            Assert.Null(people[1].Name);
            Assert.Equal(2, convert.ToObject(table.Rows[1]).Id);
            Assert.Equal(2, convert.ToObject(table.CreateDataReader()).Count);
            // The generated source is expected to have one property per column typed by its
            // DataType, and a Title attribute taken from the column Caption.
            Assert.Contains("public Int64 ID{ get; set; }", ORConvert<Person>.CreateOrmClass(table));
            Assert.Contains("[Title(\"姓名\")]", ORConvert<Person>.CreateOrmClass(table));
        }

        [Fact]
        public void EntityMappingUsesFieldNamesAndReportsTypeMismatch()
        {
            // With "F", Text is expected to be read from column FTEXT while Id is still read from
            // ID.
            ORConvert<Note> notes = new ORConvert<Note>("F");
            DataTable table = new DataTable();
            table.Columns.Add("ID", typeof(Guid));
            table.Columns.Add("FTEXT", typeof(string));
            Guid id = Guid.NewGuid();
            table.Rows.Add(id, "记");
            Note note = notes.ToObject(table)[0];
            Assert.Equal(id, note.Id);
            Assert.Equal("记", note.Text);

            DataTable wrong = new DataTable();
            wrong.Columns.Add("Id", typeof(string));
            wrong.Rows.Add("五");
            // A string column cannot fill the long Id, and the thrown message must name the
            // property.
            Exception e = Assert.Throws<Exception>(() => new ORConvert<Person>((string)null).ToObject(wrong));
            Assert.Contains("Id", e.Message);
        }
    }

    /// <summary>
    /// Children are kept in the order AddItem receives them and returned by EachItem.
    /// </summary>
    public class Region : ITreeCodeNode<Region>
    {
        private readonly List<Region> items = new List<Region>();
        public long Id { get; set; }
        public string Code { get; set; }
        public void AddItem(Region item) { items.Add(item); }
        public IEnumerable<Region> EachItem() { return items; }
    }

    public class RegionHelper : TreeCodeHelper<Region>
    {
        public List<Region> All = new List<Region>();
        /// <summary>
        /// Exact code match, or null when no region has that code.
        /// </summary>
        protected override Region GetEntityByCode(string code) { return All.FirstOrDefault(r => r.Code == code); }
        /// <summary>
        /// Length of the longest code that starts with parentCode and is not parentCode itself, or
        /// 0 if there is none: with 01, 0101 and 010101 present, parent 01 gives 6.
        /// </summary>
        protected override int GetChildrenCodeLengthMax(string parentCode)
        {
            return All.Where(r => r.Code.StartsWith(parentCode) && r.Code != parentCode).Select(r => r.Code.Length).DefaultIfEmpty(0).Max();
        }
    }

    public class TreeCodeTests
    {
        [Fact]
        public void NextCodeCarriesWithinEachRange()
        {
            // Digits and letters each carry within their own range: a9 becomes b0. When the
            // leftmost character carries, a character is added, so zz becomes aaa and 99 becomes
            // 000; an empty code gives null.
            Assert.Equal("02", ExTreeCode.GetNextStringCode("01"));
            Assert.Equal("b0", ExTreeCode.GetNextStringCode("a9"));
            Assert.Equal("aaa", ExTreeCode.GetNextStringCode("zz"));
            Assert.Equal("000", ExTreeCode.GetNextStringCode("99"));
            Assert.Null(ExTreeCode.GetNextStringCode(""));
            Assert.False(ExTreeCode.TestCodeChar("0-1"));
        }

        [Fact]
        public void TreeIsBuiltSearchedAndExtended()
        {
            string[] codes = { "0102", "01", "02", "010201", "0101" };
            List<Region> flat = codes.Select((c, i) => new Region { Id = i, Code = c }).ToList();
            // Segment length 2: the input is unordered, yet the roots come out as 01 and 02, with
            // longer codes nested under their prefixes.
            IList<Region> tree = TreeCodeBuilder<Region>.BuildTree(flat, 2);
            Assert.Equal(new[] { "01", "02" }, tree.Select(r => r.Code));
            Assert.Equal("010201", TreeCodeBuilder<Region>.Find(tree, "010201").Code);
            Assert.Null(TreeCodeBuilder<Region>.Find(tree, "03"));
            // For 010201 with arguments 1 and 2, the expected result is 0102.
            Assert.Equal("0102", TreeCodeBuilder<Region>.FindParent(tree, "010201", 1, 2).Code);
            Assert.Equal(5, TreeCodeBuilder<Region>.EachNode(tree).Count());
            // With 1 and 2 the result is 0101 and 0102, the four character codes, in order.
            Assert.Equal(new[] { "0101", "0102" }, TreeCodeBuilder<Region>.EachFaceNode(tree, 1, 2).Select(r => r.Code));
            IList<Region> children = TreeCodeBuilder<Region>.GetChileren(tree, "01");
            // After 0101 and 0102 the next code is 0103; with no children it starts at 0201;
            // children of another parent throw; and when 0199 is taken the two-digit segment is
            // full, giving null.
            Assert.Equal("0103", TreeCodeBuilder<Region>.GetNewCode("01", children, 2));
            Assert.Equal("0201", TreeCodeBuilder<Region>.GetNewCode("02", new List<Region>(), 2));
            Assert.Throws<Exception>(() => TreeCodeBuilder<Region>.GetNewCode("02", children, 2));
            Assert.Null(TreeCodeBuilder<Region>.GetNewCode("01", new[] { "0198", "0199" }.Select(c => new Region { Code = c }).ToList(), 2));
        }

        [Fact]
        public void HelperChecksNewAndMovedCodes()
        {
            RegionHelper helper = new RegionHelper();
            helper.All.AddRange(new[] { "01", "0101", "010101", "02" }.Select(c => new Region { Code = c }));
            // 0102 passes, 0301 fails because 03 is missing, 0101 is already used, and both 011
            // and 0a-1 are refused.
            Assert.True(helper.TestNewCode("0102").Key);
            Assert.Equal("父节点不存在", helper.TestNewCode("0301").Value);
            Assert.Equal("newCode已被使用", helper.TestNewCode("0101").Value);
            Assert.False(helper.TestNewCode("011").Key);
            Assert.False(helper.TestNewCode("0a-1").Key);
            // Moving a code onto itself, or to a free code under an existing parent, is allowed;
            // moving 01 under its own child 0103 is refused, and moving a code that does not exist
            // throws.
            Assert.True(helper.TestReplaceCode("0101", "0101").Key);
            Assert.True(helper.TestReplaceCode("0101", "0201").Key);
            Assert.Equal("不可以把一个分支移动到其子节点下!", helper.TestReplaceCode("01", "0103").Value);
            Assert.Throws<Exception>(() => helper.TestReplaceCode("09", "03"));
        }
    }
}
