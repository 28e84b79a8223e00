/*
 * Renders pages of the running site and matches their HTML. The tests cover the master page parts
 * of a child page, the fallback for an unknown URL, the redirect of Default.aspx, the project
 * gallery with its type filter and the home page slider. SiteClient.Get also asserts a 200 status,
 * so every page here must render without error. The patterns allow whitespace where the markup
 * breaks lines.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace GarteDor.Tests
{
    public class SiteTests
    {
        [Fact]
        public void ChildPageRendersTitleMenuHeaderDateContentAndFooter()
        {
            string html = new SiteClient().Get("/Projects/WebEngine");

            Assert.Matches(@"<title>\s*WebEngine - GarteDor\s*</title>", html);
            Assert.Contains("<a href=\"/Home\">GarteDor</a>", html);
            // Projects has child pages, so its item gets the hasSub class and a nested list that
            // starts with WebEngine.
            Assert.Matches(@"<ul id=""menu"">\s*<li title=""Home""><a href=""/Home"">Home</a></li><li class=""hasSub"" title=""Projects""><a href=""/Projects"">Projects</a><ul>\s*<li title=""WebEngine""><a href=""/Projects/WebEngine"">", html);
            Assert.Matches(@"<h1>\s*WebEngine\s*</h1>", html);
            Assert.Contains("Mar 14, 2011", html);
            // The content title is followed directly by the page's own content. The next assertion
            // checks that another page's content does not leak in.
            Assert.Contains("The web engine<p>A page engine over stored procedures, with modules for menus, galleries and comments.</p>", html);
            Assert.DoesNotContain("Pages, modules and a database.", html);
            Assert.Contains("GarteDor. All rights reserved.", html);
            Assert.Contains("class='socialLinks'", html);
            Assert.Contains("_getTracker('UA-00000000-1')", html);
            // The like button gets an absolute URL, on a host other than the one the test calls.
            Assert.Contains("<fb:like href='http://www.gartedor.example/Projects/WebEngine'", html);
            // The form posts back to the friendly URL, not to an .aspx path.
            Assert.Contains("<form method=\"post\" id=\"ctl00_form\" action=\"/Projects/WebEngine\">", html);
        }

        [Fact]
        public void UnknownUrlRendersTheHomePageWithoutItsHeader()
        {
            // An unknown URL still returns 200, with the home page rendered without its h1 header.
            string html = new SiteClient().Get("/No/Such/Page");

            Assert.Matches(@"<title>\s*Home - GarteDor\s*</title>", html);
            Assert.Contains("<p>Welcome to GarteDor, a small content-managed website.</p>", html);
            Assert.DoesNotContain("<h1>", html);
        }

        [Fact]
        public void AspxUrlRedirectsToContact()
        {
            // Send is used rather than Get: Get would fail on the non-200 status, and Send does
            // not follow the redirect.
            using (HttpWebResponse response = new SiteClient().Send("/Default.aspx"))
            {
                Assert.Equal(HttpStatusCode.Found, response.StatusCode);
                Assert.Equal("/Contact", response.Headers["Location"]);
            }
        }

        [Fact]
        public void GalleryListsTheChildPagesAndThePageTypesUnderThePage()
        {
            string html = new SiteClient().Get("/Projects");

            // The filter starts with a selected All entry, followed by the page types under
            // Projects in order.
            Assert.Matches(@"<ul id=""filter"">\s*<li class=""selected""><a href=""#"" rel=""All"">All</a></li><li><a href=""#"" rel=""Web"">Web</a></li><li><a href=""#"" rel=""Desktop"">Desktop</a></li>\s*</ul>", html);
            // Items are numbered from id1. The type name is written into both class and rel for
            // the filter. An item with a thumbnail shows the image in the link and its title after
            // it.
            Assert.Contains("<li id=\"id1\" class=\"Web\"><a href=\"/Projects/WebEngine\" class=\"item\" rel=\"Web\" title=\"WebEngine\"><img src=\"/Assets/images/webengine-thumb.png\" alt=\"WebEngine\" /></a><p>WebEngine</p></li>", html);
            Assert.Contains("<li id=\"id2\" class=\"Desktop\"><a href=\"/Projects/PhotoAlbum\"", html);
            // An item without a thumbnail puts its title paragraph inside the link instead.
            Assert.Contains("<li id=\"id3\" class=\"Web\"><a href=\"/Projects/Guestbook\" class=\"item\" rel=\"Web\" title=\"Guestbook\"><p>Guestbook</p></a></li>", html);
            // A page from another branch of the tree is not listed.
            Assert.DoesNotContain("GettingStarted</p>", html);
        }

        [Fact]
        public void SliderShowsThePageImagesInTurn()
        {
            string html = new SiteClient().Get("/Home");

            // Each slide is a link holding a caption span and an image, in the order of the page's
            // images.
            Assert.Matches(@"<div id=""slider"">\s*<a href=""#""><span>The photo album</span><img src=""/Assets/images/photoalbum.png"" alt="""" title="""" /></a><a href=""#""><span>The web engine</span><img src=""/Assets/images/webengine.png""", html);
            Assert.Contains("var pauseTime = 4000;", html);
            // Thumbnails are left out of the slider.
            Assert.DoesNotContain("thumb.png", html);
        }
    }
}
