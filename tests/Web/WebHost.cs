using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Welnetix.Tests.Web
{
    /// <summary>Starts the example site's host (site/host.sh: nginx + fastcgi-mono-server4) for the Web tests, stops it after.</summary>
    public sealed class WebHost : IDisposable
    {
        public const string Url = "http://127.0.0.1:8480/";
        static readonly string Script = Path.Combine(Environment.GetEnvironmentVariable("WELNETIX_HOME"), "..", "site", "host.sh");

        public WebHost() => Assert.Equal(0, Run("start"));
        public void Dispose() => Run("stop");

        public static int Run(string arg)
        {
            using (var p = Process.Start(new ProcessStartInfo("bash", $"\"{Script}\" {arg}") { UseShellExecute = false }))
            {
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        /// <summary>Posts the fields (GET when null; a field set to null is left out) with the client's cookies; returns the status code and body.</summary>
        public static (int Status, string Body) Send(string page, NameValueCollection fields = null, CookieContainer cookies = null)
        {
            var request = (HttpWebRequest)WebRequest.Create(Url + page);
            request.CookieContainer = cookies ?? new CookieContainer();
            if (fields != null)
            {
                var body = new StringBuilder();
                foreach (string key in fields)
                    if (fields[key] != null)
                        body.Append(body.Length > 0 ? "&" : "").Append(key).Append('=').Append(Uri.EscapeDataString(fields[key]));
                byte[] data = Encoding.ASCII.GetBytes(body.ToString());
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                using (var s = request.GetRequestStream())
                    s.Write(data, 0, data.Length);
            }
            HttpWebResponse response;
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream()))
                return ((int)response.StatusCode, reader.ReadToEnd());
        }
    }

    /// <summary>A browser on one page: keeps its session and posts back the page's hidden fields and ticked check boxes.</summary>
    public sealed class WebPage
    {
        readonly CookieContainer _cookies = new CookieContainer();
        readonly string _page;
        public string Html;

        public WebPage(string page)
        {
            _page = page;
            Html = WebHost.Send(page, null, _cookies).Body;
        }

        NameValueCollection Form()
        {
            var form = new NameValueCollection();
            foreach (Match m in Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
            foreach (Match m in Regex.Matches(Html, "<input [^>]*type=\"checkbox\" name=\"([^\"]+)\" checked"))
                form[m.Groups[1].Value] = "on";
            return form;
        }

        /// <summary>Posts the form back as __doPostBack(target, argument) does, with the fields changed as given.</summary>
        public string PostBack(string target, string argument = "", params string[] fields)
        {
            var form = Form();
            form["__EVENTTARGET"] = target;
            form["__EVENTARGUMENT"] = argument;
            for (int i = 0; i < fields.Length; i += 2)
                form[fields[i]] = fields[i + 1];
            var (status, body) = WebHost.Send(_page, form, _cookies);
            Assert.Equal(200, status);
            return Html = body;
        }

        /// <summary>A client callback to the control: returns the answer after the "0|" of success.</summary>
        public string Callback(string argument)
        {
            var form = Form();
            form["__CALLBACKID"] = "os";
            form["__CALLBACKPARAM"] = argument;
            string body = WebHost.Send(_page, form, _cookies).Body;
            Assert.StartsWith("0|", body);
            return body.Substring(2);
        }

        /// <summary>The post-back target of the link with that text.</summary>
        public string Link(string text) =>
            Regex.Match(Html, "__doPostBack\\(&#39;([^&]+)&#39;,&#39;&#39;\\)\"[^>]*>" + Regex.Escape(text) + "</a>").Groups[1].Value;

        public string Find(string pattern) => Regex.Match(Html, pattern).Groups[1].Value;

        public string Count => Regex.Match(Html, "(\\d+) customers").Groups[1].Value;

        /// <summary>The check-box rows as "label count" joined by '|'; an unticked row starts with '-'.</summary>
        public string CheckBoxes => string.Join("|", Regex.Matches(Html, "type=\"checkbox\" name=\"[^\"]+\"( checked)?[^>]*/><label[^>]*>([^<]*)</label></td><td[^>]*>([^<]*)<")
            .Cast<Match>().Select(m => (m.Groups[1].Success ? "" : "-") + m.Groups[2].Value + " " + m.Groups[3].Value));
    }

    [CollectionDefinition("Web")]
    public class WebCollection : ICollectionFixture<WebHost> { }
}
