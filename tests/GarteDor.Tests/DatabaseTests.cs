/*
 * Calls the providers directly against the seeded database, with no HTTP involved. The tests cover
 * the website's page tree, URL lookup, recent pages, storing and reading back content, the rating
 * average and the type lists. The last test runs a separate Website and GeneralProvider, reached
 * by their partial namespace names, that also needs a request context. The Guid fields name seeded
 * pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarteDor.Layers.Core.Provider;
using GarteDor.Layers.Core.Provider.PageItems;
using GarteDor.Layers.Entity.General;
using GarteDor.Layers.Entity.PageItems;
using GarteDor.Layers.Entity.PageItems.Contents;
using GarteDor.Layers.Entity.PageItems.Files;
using Xunit;

namespace GarteDor.Tests
{
    public class DatabaseTests
    {
        public static readonly Guid WebEngine = new Guid("b0000000-0000-0000-0000-000000000021");
        public static readonly Guid Guestbook = new Guid("b0000000-0000-0000-0000-000000000023");
        public static readonly Guid Contact = new Guid("b0000000-0000-0000-0000-000000000004");

        [Fact]
        public void SelectWebsiteBuildsThePageTreeWithHomeFirst()
        {
            // The whole site is loaded in one call. Its top-level pages come back in menu order
            // with Home first.
            Website website = new GeneralProvider().selectWebsite(null);

            Assert.Equal("GarteDor", website.Name);
            Assert.Equal(new[] { "Home", "Projects", "Articles", "Contact" }, website.Pages.Select(p => p.Title));
            // Pages[1] is Projects, and its first child is the page with the WebEngine URL.
            Page child = website.Pages[1].ChildPages[0];
            Assert.Equal("/Projects/WebEngine", child.Url);
            Assert.Equal(new DateTime(2011, 3, 14), child.Date);
            Assert.Equal(7, child.typeID);
        }

        [Fact]
        public void SelectPageByUrlFindsPagesBelowTheSecondLevelAndIgnoresTheQuery()
        {
            Website website = new GeneralProvider().selectWebsite(null);
            Page webEngine = website.Pages[1].ChildPages[0];
            // The Docs page exists only in memory. It is linked both ways, through ParentPage and
            // ChildPages, so that a lookup can find it two levels down.
            Page docs = new Page { Title = "Docs", ParentPage = webEngine };
            webEngine.ChildPages.Add(docs);

            Assert.Same(docs, website.SelectPageByUrl("/Projects/WebEngine/Docs"));
            // A bare last segment resolves to the same page as the full path.
            Assert.Same(docs, website.SelectPageByUrl("/Docs"));
            // Setting RawUrl moves CurrentPage. The query string is dropped before the lookup.
            website.RawUrl = "/Projects/WebEngine?ref=mail";
            Assert.Same(webEngine, website.CurrentPage);
        }

        [Fact]
        public void SelectRecentPageReturnsTheNewestPagesUpToCount()
        {
            GeneralProvider provider = new GeneralProvider();

            // The count of 2 caps the list, and the newest page comes first.
            List<Page> pages = provider.selectRecentPage(provider.selectWebsite(null), 2);

            Assert.Equal(new[] { "VersionTwo", "Guestbook" }, pages.Select(p => p.Title));
            Assert.Equal("/VersionTwo", pages[0].Url);
        }

        [Fact]
        public void InsertContentReturnsTheStoredRowThatSelectContentByPageReadsBack()
        {
            ContentProvider provider = new ContentProvider();
            Page page = new Page(Guestbook);

            // insertContent returns the row as stored, with a new Guid, the page's Guid and the
            // current time. The tests do not reuse the object they passed in.
            Content stored = provider.insertContent(page, new Content { ContentText = "Stored text", ContentTitle = "Title", TypeID = ContentType.PendingComment });

            Assert.NotEqual(Guid.Empty, stored.Guid);
            Assert.Equal(Guestbook, stored.PageGuid);
            Assert.True(DateTime.Now - stored.Date < TimeSpan.FromMinutes(1));
            Content read = provider.selectContentByPage(page).Single(c => c.Guid == stored.Guid);
            Assert.Equal("Stored text", read.ContentText);
            Assert.Equal("Title", read.ContentTitle);
            Assert.Equal(ContentType.PendingComment, read.TypeID);
        }

        [Fact]
        public void RateAverageIsTheMeanOfThePageRatesOrMinusOneWithoutRates()
        {
            RateProvider provider = new RateProvider();

            // WebEngine's seeded rates average 4. The rate posts in ModuleTests go to PhotoAlbum,
            // so they do not move this value. A page with no rates gives -1 rather than 0 or an
            // error.
            Assert.Equal(4m, provider.selectRateAvarageByPage(new Page(WebEngine)));
            Assert.Equal(-1m, provider.selectRateAvarageByPage(new Page(Contact)));
        }

        [Fact]
        public void TypeListsReturnTheEnumValues()
        {
            // Each list follows the declaration order of its enum.
            Assert.Equal(new List<ContentType> { ContentType.PageContent, ContentType.Text, ContentType.About, ContentType.PendingComment, ContentType.Comment },
                new ContentProvider().selectContentType());
            Assert.Equal(new List<FileType> { FileType.Thumb, FileType.Image }, new FileProvider().selectFileType());
            Assert.Equal(new List<PageItemType> { PageItemType.Content, PageItemType.File, PageItemType.StarRate, PageItemType.Comment },
                new PageItemProvider().selectPageItemType());
        }

        [Fact]
        public void OlderLayerLoadsPagesAndProjects()
        {
            // These are the older Website and GeneralProvider, not the Layers types used above.
            // The same seeded data loads through them.
            Common.General.Website website = new Core.Provider.GeneralProvider().selectWebsite(null);

            Assert.Equal("GarteDor", website.Name);
            Assert.Equal("/Projects/WebEngine", website.SelectPage("/Projects/WebEngine").Url);
            Assert.Equal("<p>The projects built on this engine.</p>", website.SelectPage("/Projects").Content);
            Assert.Equal(Common.General.PageEnum.Projects, website.SelectPage("/Projects").Type);
            // Projects come back in their own order, PhotoAlbum first.
            Assert.Equal(new[] { "PhotoAlbum", "WebEngine" }, website.Projects.Select(p => p.Title));
            Assert.Equal(new DateTime(2011, 5, 2), website.Projects[0].Date);
            // CurrentPage on this layer needs a request, so it runs inside RequestContext. The
            // query string must not affect the match.
            RequestContext.Run("http://127.0.0.1/Projects?ref=mail", () => Assert.Equal("/Projects", website.CurrentPage.Url));
        }
    }
}
