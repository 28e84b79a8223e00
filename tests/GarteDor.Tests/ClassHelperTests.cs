/*
 * Tests the data helpers on in-memory tables: ClassMapper maps rows to objects and objects back to
 * a table, and the Find and FindAll list extensions look items up by property name and value.
 * SessionHelper is tested inside a request built by RequestContext, with a session attached by
 * hand. The Container control is rendered once visible and once hidden. The tests that need pages
 * build their list from pageTypes, so each test starts from the same two rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using GarteDor.Frame.Common.Helpers.Class;
using GarteDor.Frame.Common.Helpers.Data;
using GarteDor.Frame.Common.UITools;
using GarteDor.Layers.Entity.General;
using Xunit;

namespace GarteDor.Tests
{
    public class ClassHelperTests
    {
        /// <summary>
        /// Value is a nullable int so the test can check how ToDataTable types the column: the
        /// column comes out as plain int, because a DataColumn cannot hold a Nullable type, and
        /// nulls go in as DBNull.
        /// </summary>
        private class Rating
        {
            public string Name { get; set; }
            public int? Value { get; set; }
        }

        /// <summary>
        /// Two rows: a top row whose ParentID is DBNull and a child row whose ParentID points back
        /// to ID 2. This lets the tests check how null maps onto an int property and how lookups by
        /// ParentID behave.
        /// </summary>
        private static DataTable pageTypes()
        {
            DataTable table = new DataTable();
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("ParentID", typeof(int));
            table.Rows.Add(2, "Projects", DBNull.Value);
            table.Rows.Add(7, "Web", 2);
            return table;
        }

        [Fact]
        public void ToClassSetsDbNullAsNullAndLeavesPropertiesWithoutColumn()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Key", typeof(string));
            table.Columns.Add("Value", typeof(string));
            // Value is DBNull and the table has no Guid column, so the test covers both a null
            // column and a property with no matching column.
            table.Rows.Add("footerText", DBNull.Value);

            WebsiteSetting setting = ClassMapper.ToClass<WebsiteSetting>(table.Rows[0]);

            Assert.Equal("footerText", setting.Key);
            Assert.Null(setting.Value);
            Assert.Equal(Guid.Empty, setting.Guid);
        }

        [Fact]
        public void ToClassListMapsEveryRowAndSkipsDbNull()
        {
            List<PageType> types = ClassMapper.ToClassList<PageType>(pageTypes());

            Assert.Equal(2, types.Count);
            Assert.Equal("Projects", types[0].Name);
            // A DBNull column mapped onto a non-nullable int leaves the property at its default of
            // 0.
            Assert.Equal(0, types[0].ParentID);
            Assert.Equal(2, types[1].ParentID);
        }

        [Fact]
        public void ToDataTableStoresNullsAsDbNullInNullableColumns()
        {
            // The second Rating keeps every property null, so both of its cells must come out as
            // DBNull.
            DataTable table = ClassMapper.ToDataTable(new List<Rating> { new Rating { Name = "Ada", Value = 4 }, new Rating() });

            Assert.Equal(typeof(int), table.Columns["Value"].DataType);
            Assert.Equal(4, table.Rows[0]["Value"]);
            Assert.Equal(DBNull.Value, table.Rows[1]["Value"]);
            Assert.Equal(DBNull.Value, table.Rows[1]["Name"]);
        }

        [Fact]
        public void SessionGetOfAMissingStringGivesNull()
        {
            // No session module runs here, so a session container is attached to the fake context
            // before SessionHelper reads from it.
            RequestContext.Run("http://127.0.0.1/", () =>
            {
                SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer("test", new SessionStateItemCollection(),
                    new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
                // A missing key of a reference type gives null rather than throwing.
                Assert.Null(SessionHelper.Get<string>("missing"));
            });
        }

        [Fact]
        public void HiddenContainerRendersNothing()
        {
            Container container = new Container { Tag = ContainerType.h2, InnerText = "Post a comment" };
            StringWriter visible = new StringWriter(), hidden = new StringWriter();

            container.RenderControl(new HtmlTextWriter(visible));
            // Hiding the control between the two renders shows that Visible alone removes all
            // output, tags included.
            container.Visible = false;
            container.RenderControl(new HtmlTextWriter(hidden));

            Assert.Contains("<h2", visible.ToString());
            Assert.Equal("", hidden.ToString());
        }

        [Fact]
        public void FindReturnsTheMatchOrANewInstance()
        {
            List<PageType> types = ClassMapper.ToClassList<PageType>(pageTypes());

            // Find takes a property name and a value. When nothing matches, as with ID 99, it
            // returns a new default instance rather than null, so callers can read members without
            // a null check.
            Assert.Equal("Web", types.Find("ID", 7).Name);
            PageType missing = types.Find("ID", 99);
            Assert.Equal(0, missing.ID);
            Assert.Null(missing.Name);
        }

        [Fact]
        public void FindAllReturnsEveryMatchOrNone()
        {
            List<PageType> types = ClassMapper.ToClassList<PageType>(pageTypes());

            // FindAll matches on ParentID 2 and finds only the child row. With no match it returns
            // an empty list rather than null.
            Assert.Equal("Web", Assert.Single(types.FindAll("ParentID", 2)).Name);
            Assert.Empty(types.FindAll("ParentID", 99));
        }
    }
}
