using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;

public class Global : System.Web.HttpApplication
{
    public Global()
    {
    }

    void Application_Start(Object sender, EventArgs e)
    {
        // Code that runs on application startup

    }

    void Application_End(Object sender, EventArgs e)
    {
        //  Code that runs on application shutdown

    }

    void Application_Error(Object sender, EventArgs e)
    {
        // Code that runs when an unhandled error occurs

    }

    void Session_Start(Object sender, EventArgs e)
    {
        // Code that runs when a new session is started
    }

    void Session_End(Object sender, EventArgs e)
    {
        // Code that runs when a session ends. 
        // Note: The Session_End event is raised only when the sessionstate mode
        // is set to InProc in the Web.config file. If session mode is set to StateServer 
        // or SQLServer, the event is not raised.

    }

    /// <summary>
    /// WebResource.axd and static files have an extension and pass through. "/About" is served by
    /// Default.aspx, and BasePage redirects requests that name an .aspx file.
    /// </summary>
    void Application_BeginRequest(Object sender, EventArgs e)
    {
        // Extensionless URLs are pages of the website: the page template renders them, Request.RawUrl keeps the URL asked for
        if (!System.IO.Path.HasExtension(Request.Path))
            Context.RewritePath("~/Default.aspx");
    }

    void Application_EndRequest(Object sender, EventArgs e)
    {
    }
       
}
