/*
 * Checks two modules over HTTP. Posting star rates changes the average written into the page.
 * Every WebResource.axd URL found on two pages serves the exact bytes and content type of a module
 * source file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace GarteDor.Tests
{
    public class ModuleTests
    {
        /// <summary>
        /// Climbs five folders up from the test output folder to the modules' source tree, so the
        /// test depends on the standard build output layout.
        /// </summary>
        private static readonly string modules = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../src/GarteDor.Frame.Modules");

        [Fact]
        public void PostedRateChangesThePageAverage()
        {
            SiteClient visitor = new SiteClient();
            string html = visitor.Get("/Projects/PhotoAlbum");
            // The page starts with an average of 2, passed to the StarRate script.
            Assert.Contains("StarRate(2, '", html);
            // The rate handler's URL and the page Guid are read from the page's inline script.
            string ratePage = Regex.Match(html, "_ajaxRatePage='([^']+)'").Groups[1].Value;
            string pageGuid = Regex.Match(html, "var PageGuid = '([^']+)'").Groups[1].Value;

            visitor.Get(ratePage, new Dictionary<string, string> { { "PageGuid", pageGuid }, { "value", "3" } });
            visitor.Get(ratePage, new Dictionary<string, string> { { "PageGuid", pageGuid }, { "value", "4" } });

            // After the two posts the rendered average is 3.5.
            Assert.Contains("StarRate(3.5, '", visitor.Get("/Projects/PhotoAlbum"));
        }

        [Fact]
        public void EveryWebResourceThePagesNameAnswersWithItsFile()
        {
            SiteClient visitor = new SiteClient();
            string html = visitor.Get("/Projects") + visitor.Get("/Home");
            List<Tuple<string, byte[]>> served = new List<Tuple<string, byte[]>>();
            // Entities are decoded from the attribute values, and Distinct makes a resource that
            // appears on both pages count once.
            foreach (string url in Regex.Matches(html, @"/WebResource\.axd\?[^""']+").Cast<Match>().Select(m => m.Value.Replace("&amp;", "&")).Distinct())
                using (HttpWebResponse response = visitor.Send(url))
                using (MemoryStream body = new MemoryStream())
                {
                    response.GetResponseStream().CopyTo(body);
                    served.Add(Tuple.Create(response.ContentType, body.ToArray()));
                }

            string[,] files =
            {
                { "Navigation/Menu.js", "text/javascript" },
                { "Gallery/PageGallery.js", "text/javascript" },
                { "Gallery/Slider/Slider.js", "text/javascript" },
                { "Rating/StarRating/star.js", "text/javascript" },
                { "Rating/StarRating/star.css", "text/css" },
                { "Rating/StarRating/star.png", "image/png" },
            };
            // The counts must match, so no resource is served beyond these six files.
            Assert.Equal(files.GetLength(0), served.Count);
            for (int i = 0; i < files.GetLength(0); i++)
            {
                byte[] file = File.ReadAllBytes(Path.Combine(modules, files[i, 0]));
                // Contains is used because the order in which resources were served does not
                // matter.
                Assert.Contains(served, s => s.Item1 == files[i, 1] && s.Item2.SequenceEqual(file));
            }
        }
    }
}
