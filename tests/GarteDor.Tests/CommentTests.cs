/*
 * Drives the comment form of a running site through SiteClient, then reads the database through
 * the providers to see what was stored. postComment replays a WebForms postback. It copies the
 * hidden fields from the HTML of the previous response, fills in the visible fields and posts to
 * the form's action, so each post needs a fresh page to start from. The seeded approved comments
 * are checked as rendered HTML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using GarteDor.Frame.Common;
using GarteDor.Frame.Common.Helpers.Class;
using GarteDor.Layers.Core.Provider.PageItems;
using GarteDor.Layers.Core.Provider.Users;
using GarteDor.Layers.Entity.General;
using GarteDor.Layers.Entity.PageItems.Contents;
using GarteDor.Layers.Entity.Users;
using Xunit;

namespace GarteDor.Tests
{
    public class CommentTests
    {
        /// <summary>
        /// Content, users and links are read back by this Guid after the test posts to
        /// /Articles/GettingStarted.
        /// </summary>
        private static readonly Page gettingStarted = new Page(new Guid("b0000000-0000-0000-0000-000000000031"));

        private static string postComment(SiteClient visitor, string html, string name, string website, string comment)
        {
            // Only hidden inputs written with their name, id and value attributes in that order
            // are captured. These carry the page's postback state.
            Dictionary<string, string> form = Regex.Matches(html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
                .Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
            form["ctl00$Main$Name"] = name;
            form["ctl00$Main$Email"] = "visitor@example.org";
            form["ctl00$Main$Website"] = website;
            form["ctl00$Main$Comment"] = comment;
            // Sending the submit button's name and caption is how WebForms tells which button
            // raised the postback.
            form["ctl00$Main$postcomment"] = "Post Comment";

            // The target is the action of the first form tag. Passing a form dictionary makes
            // SiteClient send a POST.
            return visitor.Get(Regex.Match(html, "<form [^>]*action=\"([^\"]+)\"").Groups[1].Value, form);
        }

        [Fact]
        public void PostingStoresThePendingCommentTheUserOnceAndTheirLinks()
        {
            SiteClient ada = new SiteClient();
            ada.Get("/Projects/WebEngine");
            string html = ada.Get("/Articles/GettingStarted");
            // The name field must appear exactly once, or the posted field names would be
            // ambiguous.
            Assert.Single(Regex.Matches(html, "name=\"ctl00\\$Main\\$Name\"").Cast<Match>());

            // The second post is built from the HTML this first post returns.
            html = postComment(ada, html, "Ada Lovelace", "http://ada.example.org", "First note");
            postComment(ada, html, "Ada Lovelace", "http://ada.example.org", "Second note");
            SiteClient charles = new SiteClient();
            string posted = postComment(charles, charles.Get("/Articles/GettingStarted"), "Charles Babbage", "", "Third note");

            // New comments are stored as pending, so the page returned after posting still counts
            // 0 comments.
            Assert.Matches(@"<h2>\s*0 Comments\s*</h2>", html);
            // The form is still shown in the response to the third visitor's post.
            Assert.Contains("name=\"ctl00$Main$Website\"", posted);
            List<Content> comments = new ContentProvider().selectContentByPage(gettingStarted).FindAll("TypeID", ContentType.PendingComment);
            // The pending comments come back in the order they were posted.
            Assert.Equal(new[] { "First note", "Second note", "Third note" }, comments.Select(c => c.ContentText));
            List<User> users = new UserProvider().selectUserByPage(gettingStarted);
            // Two posts under the same full name leave one user row. The name is split into Name
            // and Surname, and the email and website are kept.
            User stored = Assert.Single(users.FindAll("Name", "Ada"));
            Assert.Equal("Lovelace", stored.Surname);
            Assert.Equal("visitor@example.org", stored.Email);
            Assert.Equal("http://ada.example.org", stored.Website);
            // A blank website is stored as an empty string, not null.
            Assert.Equal("", users.Find("Name", "Charles").Website);
            List<UserPageItem> links = new UserProvider().selectUserPageItemByPage(gettingStarted);
            // Each of the first visitor's two comments is linked through a UserPageItem to the
            // single stored user.
            Assert.Equal(new[] { stored.Guid, stored.Guid }, comments.Take(2).Select(c => links.Find("pageItemGuid", c.Guid).userGuid));
        }

        [Fact]
        public void ApprovedCommentsShowTheirAuthorLinkAndAge()
        {
            string html = new SiteClient().Get("/Projects/WebEngine");

            Assert.Matches(@"<h2>\s*2 Comments\s*</h2>", html);
            // The age text comes from Formatter itself, so the expected string still matches as
            // the current date moves on.
            Assert.Contains("By <a href='http://example.org' target='_blank'>Grace Hopper</a> " + Formatter.calculateDateDifference(new DateTime(2011, 3, 20)) + " &mdash; </cite>A tidy engine, thank you.", html);
            // The second seeded author is linked to '#'.
            Assert.Contains("By <a href='#' target='_blank'>Alan Turing</a>", html);
        }
    }
}
