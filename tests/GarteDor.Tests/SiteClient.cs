using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Web;

// The site's providers are static and share one SqlConnection each: the tests send one request at a time
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace GarteDor.Tests
{
    /// <summary>
    /// A visitor of the started site (run.sh sets SITE_URL): one cookie jar, so one session.
    /// </summary>
    public class SiteClient
    {
        public static readonly string BaseUrl = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:18080";

        private readonly CookieContainer cookies = new CookieContainer();

        public HttpWebResponse Send(string path, IDictionary<string, string> form = null)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(BaseUrl + path);
            request.CookieContainer = cookies;
            // Redirects are not followed, so tests can check a 302 and its Location header.
            request.AllowAutoRedirect = false;
            if (form != null)
            {
                // Keys such as ctl00$Main$Name are escaped along with their values.
                byte[] body = Encoding.UTF8.GetBytes(string.Join("&", form.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value))));
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                using (Stream stream = request.GetRequestStream())
                    stream.Write(body, 0, body.Length);
            }
            try
            {
                return (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                return (HttpWebResponse)e.Response;
            }
        }

        public string Get(string path, IDictionary<string, string> form = null)
        {
            using (HttpWebResponse response = Send(path, form))
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                // Get accepts only 200, so use Send wherever another status is expected.
                Xunit.Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                return reader.ReadToEnd();
            }
        }
    }

    /// <summary>
    /// Runs a test inside an HttpContext of the given URL. Building one hands Mono's ConfigurationManager to System.Web,
    /// which no longer reads the tests' App.config: the client configuration is put back afterwards.
    /// </summary>
    public static class RequestContext
    {
        public static void Run(string url, Action test)
        {
            // The private static configSystem field is captured before HttpContext is built,
            // because building it replaces that field.
            FieldInfo configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            object clientConfiguration = configSystem.GetValue(null);
            // HttpRequest takes the query string separately and without its leading '?'.
            HttpContext.Current = new HttpContext(new HttpRequest("", url, new Uri(url).Query.TrimStart('?')), new HttpResponse(TextWriter.Null));
            try
            {
                test();
            }
            finally
            {
                // Cleared so later tests run without a current request.
                HttpContext.Current = null;
                configSystem.SetValue(null, clientConfiguration);
            }
        }
    }
}
