/*
 * Acts as a small browser for the web tests. Browser sends every request through one cookie
 * container, so a session lasts across calls, and wraps each response in a Page. Page reads the
 * HTML with regular expressions to rebuild what a browser would submit from the first form: its
 * fields, its action and the full field names. Post, PostBack and PostFiles start from those
 * fields, overlay the caller's changes through Submitted and send the result to the form's action,
 * so each call works on the Page returned by the call before it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace PelleTro.Tests.Web
{
    /// <summary>A page as the browser received it, with the fields of its form.</summary>
    public class Page
    {
        public Uri Url;
        public string Html;
        /// <summary>
        /// This holds the HTTP status code, error codes included, because Send keeps error
        /// responses.
        /// </summary>
        public int Status;
        /// <summary>The Content-Type header, with the character set the browser is told.</summary>
        public string ContentType;
        /// <summary>Where a redirect points when the browser does not follow redirects.</summary>
        public string Location;

        public bool Contains(string text)
        {
            return Html.Contains(text);
        }

        /// <summary>The form's fields as a browser would send them (name → value).</summary>
        public Dictionary<string, string> Fields()
        {
            var fields = new Dictionary<string, string>();
            // Inputs are read in document order, and a later field with the same name replaces an
            // earlier one.
            foreach (Match input in Regex.Matches(Html, @"<input\b[^>]*>", RegexOptions.IgnoreCase))
            {
                string type = (Attribute(input.Value, "type") ?? "text").ToLowerInvariant();
                string name = Attribute(input.Value, "name");
                // Buttons are left out here and are added by Submitted only when pressed. Unnamed,
                // file and disabled inputs are never sent.
                if (name == null || type == "submit" || type == "button" || type == "image" || type == "file" || Regex.IsMatch(input.Value, @"\sdisabled\b"))
                {
                    continue;
                }
                // An unchecked checkbox or radio button is not sent, as in a browser.
                if ((type == "checkbox" || type == "radio") && !Regex.IsMatch(input.Value, @"\schecked\b"))
                {
                    continue;
                }
                // A checked box with no value attribute sends on. Other inputs without a value
                // attribute send an empty string.
                fields[name] = Attribute(input.Value, "value") ?? (type == "checkbox" || type == "radio" ? "on" : "");
            }
            foreach (Match area in Regex.Matches(Html, @"<textarea\b([^>]*)>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                string name = Attribute(area.Groups[1].Value, "name");
                if (name != null)
                {
                    // One leading line break is dropped, as browsers drop the newline right after
                    // the opening tag, and entities are decoded.
                    fields[name] = HttpUtility.HtmlDecode(Regex.Replace(area.Groups[2].Value, "^\r?\n", ""));
                }
            }
            foreach (Match select in Regex.Matches(Html, @"<select\b([^>]*)>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                string name = Attribute(select.Groups[1].Value, "name");
                MatchCollection options = Regex.Matches(select.Groups[2].Value, @"<option\b[^>]*>", RegexOptions.IgnoreCase);
                // The option marked selected wins; otherwise the first option is used, as a
                // browser picks for a single select.
                Match chosen = options.Cast<Match>().FirstOrDefault(o => Regex.IsMatch(o.Value, @"\sselected\b")) ?? options.Cast<Match>().FirstOrDefault();
                if (name != null && chosen != null)
                {
                    fields[name] = Attribute(chosen.Value, "value");
                }
            }
            return fields;
        }

        /// <summary>The full name of the one field whose name is, or ends with "$" + key.</summary>
        public string Name(string key)
        {
            // ASP.NET names controls inside containers like outer$inner. A short key is therefore
            // matched exactly first, then as the part after a "$".
            if (Regex.IsMatch(Html, "name=\"" + Regex.Escape(key) + "\""))
            {
                return key;
            }
            var names = Regex.Matches(Html, "name=\"([^\"]*\\$" + Regex.Escape(key) + ")\"").Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToList();
            // Zero or several matches throw, so an ambiguous short name cannot quietly pick the
            // wrong field.
            if (names.Count != 1)
            {
                throw new InvalidOperationException("no single field named " + key + " on " + Url + ": " + string.Join(", ", names));
            }
            return names[0];
        }

        public string Action()
        {
            Match form = Regex.Match(Html, @"<form\b[^>]*>", RegexOptions.IgnoreCase);
            // Only the first form is used. With no action attribute, the relative path is empty
            // and the page's own URL becomes the target.
            string action = HttpUtility.HtmlDecode(Attribute(form.Value, "action") ?? "");
            return new Uri(Url, action).ToString();
        }

        private static string Attribute(string tag, string name)
        {
            // Only quoted values are read, in double or single quotes. The required whitespace
            // before the name keeps, for example, data-name from matching name.
            Match m = Regex.Match(tag, @"\s" + name + @"\s*=\s*(?:""([^""]*)""|'([^']*)')", RegexOptions.IgnoreCase);
            return m.Success ? HttpUtility.HtmlDecode(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value) : null;
        }
    }

    /// <summary>Requests pages the way a browser does: one cookie session, redirects followed, forms posted back.</summary>
    public class Browser
    {
        /// <summary>
        /// All requests share one container, so cookies set by any response, such as the session
        /// cookie, go out with the next request.
        /// </summary>
        private readonly CookieContainer cookies = new CookieContainer();
        private readonly Uri root;

        /// <summary>False stops at redirects (e.g. to an outside payment gateway); Page.Location then holds the target.</summary>
        public bool FollowRedirects = true;

        public Browser(Site site)
        {
            root = new Uri(site.Url);
        }

        public CookieCollection Cookies
        {
            // These are the cookies held for the site root.
            get { return cookies.GetCookies(root); }
        }

        public Page Get(string path)
        {
            return Send(new Uri(root, path), null, null);
        }

        public byte[] GetBytes(string path)
        {
            // The request uses the same cookie container as page requests, so an image such as the
            // CAPTCHA is fetched in the same session as its login page. An error status throws
            // here, unlike in Send.
            HttpWebRequest request = Request(new Uri(root, path));
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (MemoryStream copy = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(copy);
                return copy.ToArray();
            }
        }

        /// <summary>Posts the page's form back with the given fields changed (short names are matched as suffixes),
        /// pressing the button whose name ends with the given one (null for none).</summary>
        public Page Post(Page page, string button, params string[] fieldsAndValues)
        {
            Dictionary<string, string> fields = Submitted(page, button, fieldsAndValues);
            // Each key and value is URL-encoded, and the body is sent as UTF-8.
            string body = string.Join("&", fields.Select(f => HttpUtility.UrlEncode(f.Key) + "=" + HttpUtility.UrlEncode(f.Value)));
            return Send(new Uri(page.Action()), Encoding.UTF8.GetBytes(body), "application/x-www-form-urlencoded");
        }

        /// <summary>A link button or other __doPostBack control (matched by its id's end): posts back with __EVENTTARGET set.</summary>
        public Page PostBack(Page page, string target, string argument = "", params string[] fieldsAndValues)
        {
            // Targets are read from the decoded HTML because the calls sit in attributes where
            // quotes may be entities. A target matches exactly or as the part after "$".
            var targets = Regex.Matches(HttpUtility.HtmlDecode(page.Html), @"__doPostBack\('([^']*)'").Cast<Match>()
                .Select(m => m.Groups[1].Value).Where(t => t == target || t.EndsWith("$" + target)).Distinct().ToList();
            if (targets.Count != 1)
            {
                throw new InvalidOperationException("no single postback target " + target + " on " + page.Url);
            }
            // The event fields are appended after the caller's pairs, so Submitted applies them
            // last. The page must carry the hidden __EVENTTARGET field, because Name has to
            // resolve it.
            var all = new List<string>(fieldsAndValues) { "__EVENTTARGET", targets[0], "__EVENTARGUMENT", argument };
            return Post(page, null, all.ToArray());
        }

        /// <summary>Posts a multipart form (for uploads); files maps field name → (file name, bytes).</summary>
        public Page PostFiles(Page page, string button, Dictionary<string, Tuple<string, byte[]>> files, params string[] fieldsAndValues)
        {
            Dictionary<string, string> fields = Submitted(page, button, fieldsAndValues);
            // A Guid gives a boundary that is unlikely to occur in the file bytes.
            string boundary = "----pelletro" + Guid.NewGuid().ToString("N");
            MemoryStream body = new MemoryStream();
            Action<string> write = s => { byte[] b = Encoding.UTF8.GetBytes(s); body.Write(b, 0, b.Length); };
            foreach (var f in fields)
            {
                write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\n\r\n" + f.Value + "\r\n");
            }
            foreach (var f in files)
            {
                // File field names go through Name like other short names. Field values and file
                // names are written as given, without encoding.
                write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + page.Name(f.Key) + "\"; filename=\"" + f.Value.Item1 + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                body.Write(f.Value.Item2, 0, f.Value.Item2.Length);
                write("\r\n");
            }
            // The closing boundary ends with two extra dashes.
            write("--" + boundary + "--\r\n");
            return Send(new Uri(page.Action()), body.ToArray(), "multipart/form-data; boundary=" + boundary);
        }

        /// <summary>The form's fields with the given ones changed (a null value leaves the field out) and the pressed button.</summary>
        private static Dictionary<string, string> Submitted(Page page, string button, string[] fieldsAndValues)
        {
            Dictionary<string, string> fields = page.Fields();
            // The array is read in pairs, name then value.
            for (int i = 0; i < fieldsAndValues.Length; i += 2)
            {
                string name = page.Name(fieldsAndValues[i]);
                if (fieldsAndValues[i + 1] == null)
                {
                    fields.Remove(name);
                }
                else
                {
                    fields[name] = fieldsAndValues[i + 1];
                }
            }
            if (button != null)
            {
                string name = page.Name(button);
                Match tag = Regex.Match(page.Html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>");
                // Fields skips submit inputs, so the pressed button is added here with the value
                // from its own tag.
                fields[name] = HttpUtility.HtmlDecode(Regex.Match(tag.Value, "value=\"([^\"]*)\"").Groups[1].Value);
            }
            return fields;
        }

        private HttpWebRequest Request(Uri url)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.CookieContainer = cookies;
            request.AllowAutoRedirect = FollowRedirects;
            // This is 120000 milliseconds, two minutes per request.
            request.Timeout = 120000;
            return request;
        }

        private Page Send(Uri url, byte[] body, string contentType)
        {
            HttpWebRequest request = Request(url);
            if (body != null)
            {
                request.Method = "POST";
                request.ContentType = contentType;
                request.ContentLength = body.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                // Error statuses raise a WebException. Taking its response lets tests inspect 4xx
                // and 5xx pages, while failures that have no response still throw.
                response = (HttpWebResponse)e.Response;
            }
            using (response)
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                // ResponseUri is the address after any followed redirects, which the tests check
                // with EndsWith. The body is always read as UTF-8.
                return new Page { Url = response.ResponseUri, Html = reader.ReadToEnd(), Status = (int)response.StatusCode, ContentType = response.ContentType, Location = response.Headers["Location"] };
            }
        }
    }
}
