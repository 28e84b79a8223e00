/*
 * Renders the current page's comments of type Comment as an ordered list, followed by a form for
 * posting a new one. OnLoad builds the form through FormManager on every request. RenderContents
 * writes the list into a buffer and then lets the base class render the form, which is a child
 * control. Post_Click reads the same field IDs back from FormManager and saves the comment as
 * pending. It creates a user for the visitor when none is current, then links user and comment
 * through a UserPageItem record, which generateComments later uses to find each comment's author.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;
using GarteDor.Frame.Common;
using GarteDor.Frame.Common.Helpers.Class;
using GarteDor.Frame.Common.UITools;
using GarteDor.Layers.Application;
using GarteDor.Layers.Application.UITools;
using GarteDor.Layers.Application.Contents;
using GarteDor.Layers.Application.Users;
using GarteDor.Layers.Entity.PageItems.Contents;
using GarteDor.Layers.Entity.Users;
using TextBox = GarteDor.Frame.Common.UITools.TextBox;
using Button = GarteDor.Frame.Common.UITools.Button;
using Content = GarteDor.Layers.Entity.PageItems.Contents.Content;

namespace GarteDor.Frame.Modules
{
    [ToolboxData("<{0}:Comments runat=server/>")]
    public class Comments : WebControl
    {
        /// <summary>
        /// When true, RenderContents skips the comment list but still renders the posting form.
        /// </summary>
        public bool HideComments
        {
            get { return _hideComments; }
            set { _hideComments = value; }
        }

        /// <summary>
        /// When true, the form is built without its "Post a comment" heading.
        /// </summary>
        public bool HideTitle
        {
            get { return _hideTitle; }
            set { _hideTitle = value; }
        }

        private bool _hideComments;
        private bool _hideTitle;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Runs on every load, postbacks included, so the button and its Click handler exist
            // again when the posted event is dispatched after load.
            generatePostComment();
        }

        private void generatePostComment()
        {
            if (!HideTitle)
            {
                Container postComment = new Container();
                postComment.Tag = ContainerType.h2;
                postComment.InnerText = "Post a comment";
                FormManager.Add(postComment);
            }

            // The IDs set here are the keys Post_Click passes to FormManager.GetValue, so renaming
            // one means changing both places; the validate[...] classes carry the client-side
            // rules.
            TextBox name = new TextBox();
            name.ID = "Name";
            name.ShowTitle = true;
            name.CssClass += " validate[required] ";
            FormManager.Add(name);

            TextBox email = new TextBox();
            email.ID = "Email";
            email.ShowTitle = true;
            email.CssClass += " validate[required,custom[email]] ";
            FormManager.Add(email);

            TextBox siteUrl = new TextBox();
            siteUrl.ID = "Website";
            siteUrl.ShowTitle = true;
            siteUrl.CssClass += " validate[custom[url]] ";
            FormManager.Add(siteUrl);

            TextBox comment = new TextBox();
            comment.ID = "Comment";
            comment.ShowTitle = true;
            comment.TextMode = TextBoxMode.MultiLine;
            comment.CssClass += " validate[required] ";
            FormManager.Add(comment);

            Button postcomment = new Button();
            postcomment.ID = "postcomment";
            postcomment.Text = "Post Comment";
            postcomment.CssClass = "button";
            postcomment.Click += new EventHandler(Post_Click);
            FormManager.Add(postcomment);

            // GenerateForm turns the controls collected by the Add calls above into one control
            // added as a child, which base.RenderContents renders later.
            this.Controls.Add(FormManager.GenerateForm(false));
        }

        private void generateComments(HtmlTextWriter output)
        {
            // Only content typed Comment is listed. Post_Click saves new comments as
            // PendingComment, so they stay out of this list and its count until their type
            // changes.
            List<Content> comments = ClassCollection.FindAll(ContentManager.getContentByPage(), "TypeID", ContentType.Comment);
            List<User> users = UserManager.getUserByPage();
            List<UserPageItem> userPageItems = UserManager.getUserPageItemByPage();

            output.RenderBeginTag(HtmlTextWriterTag.H2);
            output.Write(comments.Count + " Comments");
            output.RenderEndTag();

            output.AddAttribute(HtmlTextWriterAttribute.Id, "commentList");
            output.RenderBeginTag(HtmlTextWriterTag.Ol);

            foreach (var item in comments)
            {
                // Each author is found in two steps: first the UserPageItem whose pageItemGuid
                // equals the comment's Guid, then the user whose Guid equals that item's userGuid.
                UserPageItem userPageItem = ClassCollection.Find(userPageItems, "pageItemGuid", item.Guid);

                User user = ClassCollection.Find(users, "Guid", userPageItem.userGuid);

                output.RenderBeginTag(HtmlTextWriterTag.Li);

                output.AddAttribute(HtmlTextWriterAttribute.Style, "margin:10px;");
                output.RenderBeginTag(HtmlTextWriterTag.P);
                output.Write(String.Format("<a href='#'><img src='{0}' alt='' width='56' height='56'/></a>", "/Assets/images/avatar.png"));
                output.RenderEndTag();

                output.RenderBeginTag(HtmlTextWriterTag.P);
                output.RenderBeginTag(HtmlTextWriterTag.Cite);
                // The website passes through linkUrl before attribute encoding, and name, surname
                // and comment text are HTML-encoded, so stored visitor input is written as text
                // rather than markup.
                output.Write(String.Format("By <a href='{0}' target='_blank'>{1} {2}</a> {3} &mdash; ", HttpUtility.HtmlAttributeEncode(linkUrl(Formatter.Url(user.Website))), HttpUtility.HtmlEncode(user.Name), HttpUtility.HtmlEncode(user.Surname), Formatter.calculateDateDifference(item.Date)));
                output.RenderEndTag();
                output.Write(HttpUtility.HtmlEncode(item.ContentText));
                output.RenderEndTag();

                output.RenderEndTag();
            }

            output.RenderEndTag();
        }

        private static string linkUrl(string url)
        {
            if (String.IsNullOrEmpty(url))
                return url;

            Uri uri;
            if (Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                return url;

            return "#";
        }

        protected override void RenderContents(HtmlTextWriter output)
        {
            if (!HideComments)
            {
                StringBuilder sbControl = new StringBuilder();
                HtmlTextWriter htmlWriter = new HtmlTextWriter(new StringWriter(sbControl, CultureInfo.InvariantCulture));

                // The list is rendered into a buffer and written before base.RenderContents, so it
                // appears above the form.
                generateComments(htmlWriter);

                output.Write(sbControl.ToString());
            }
            base.RenderContents(output);
        }

        protected void Post_Click(object sender, EventArgs e)
        {
            Content comment = new Content();
            comment.ContentText = FormManager.GetValue("Comment");
            comment.ContentTitle = String.Empty;
            // Saved as PendingComment rather than Comment, so generateComments does not show it
            // until its type is changed.
            comment.TypeID = ContentType.PendingComment;

            // The returned content is kept because its Guid is what the UserPageItem below links
            // to.
            comment = ContentManager.insertContent(comment);

            // A visitor without a current user gets one built from the form. The full name is
            // split on a space into name and surname, and the inserted user becomes
            // UserManager.User so the link below can read its Guid.
            if (!UserManager.User.Exists)
            {
                User user = new User();
                string fullName = FormManager.GetValue("Name");
                user.Name = Formatter.getName(fullName, ' ');
                user.Surname = Formatter.getSurname(fullName, ' ');
                user.Website = FormManager.GetValue("Website");
                user.Email = FormManager.GetValue("Email");

                UserManager.User = UserManager.insertUser(user);
            }

            UserPageItem userPageItem = new UserPageItem();
            userPageItem.userGuid = UserManager.User.Guid;
            userPageItem.pageItemGuid = comment.Guid;

            UserManager.insertUserPageItem(userPageItem);
        }
    }
}
