// Stand-in for the AspNetPager paging control (Wuqi.Webdiyer), which can't be had. It draws plain
// page links (first, previous, numbers, next, last) for RecordCount, PageSize and the 1-based
// CurrentPageIndex. With UrlPaging or EnableUrlRewriting the index comes from the query string and
// the first request raises PageChanging then PageChanged; its links keep the query string and change
// only the index, or follow UrlRewritePattern ({0} = index, %Name% = query value Name) resolved from
// the page's folder. Otherwise the links post back and raise the same two events.
namespace Wuqi.Webdiyer
{
	using System;
	using System.Collections.Specialized;
	using System.Globalization;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	public delegate void PageChangingEventHandler(object src, PageChangingEventArgs e);

	public class PageChangingEventArgs : EventArgs
	{
		public PageChangingEventArgs(int newPageIndex)
		{
			NewPageIndex = newPageIndex;
		}

		public int NewPageIndex { get; private set; }
	}

	public class AspNetPager : WebControl, IPostBackEventHandler
	{
		private static readonly Regex QueryValueName = new Regex("%(\\w+)%");
		private int _requestedPageIndex;
		private bool _invalidPageIndex;

		public AspNetPager() : base(HtmlTextWriterTag.Div)
		{
			PageSize = 10;
			UrlPageIndexName = "page";
		}

		public event PageChangingEventHandler PageChanging;

		public event EventHandler PageChanged;

		/// <summary>The 1-based page index, kept within the pages RecordCount gives.</summary>
		public int CurrentPageIndex
		{
			get { return Math.Max(1, Math.Min((int)(ViewState["CurrentPageIndex"] ?? 1), PageCount)); }
			set { ViewState["CurrentPageIndex"] = value; }
		}

		public int RecordCount
		{
			get { return (int)(ViewState["RecordCount"] ?? 0); }
			set { ViewState["RecordCount"] = value; }
		}

		public int PageSize { get; set; }

		public bool UrlPaging { get; set; }

		public string UrlPageIndexName { get; set; }

		public bool EnableUrlRewriting { get; set; }

		public string UrlRewritePattern { get; set; }

		public string PageIndexOutOfRangeErrorMessage { get; set; }

		public string InvalidPageIndexErrorMessage { get; set; }

		/// <summary>
		/// This stub stores SubmitButtonText but draws no page-index box or button, so the value
		/// has no effect here; in the real control it labels the go-to-page button.
		/// </summary>
		public string SubmitButtonText { get; set; }

		private int PageCount
		{
			get { return Math.Max(1, (RecordCount + Math.Max(1, PageSize) - 1) / Math.Max(1, PageSize)); }
		}

		private bool PagesByUrl
		{
			get { return UrlPaging || EnableUrlRewriting; }
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (PagesByUrl && !Page.IsPostBack)
			{
				ChangePage(Page.Request.QueryString[UrlPageIndexName] ?? "1");
			}
		}

		public void RaisePostBackEvent(string eventArgument)
		{
			ChangePage(eventArgument);
		}

		/// <summary>
		/// Unlike the real control, which sets CurrentPageIndex to the new index itself when
		/// PageChanging is not cancelled, this stub only raises the events, so a PageChanging
		/// handler must set CurrentPageIndex.
		/// </summary>
		private void ChangePage(string pageIndexText)
		{
			int pageIndex;
			if (!int.TryParse(pageIndexText, NumberStyles.Integer, CultureInfo.InvariantCulture, out pageIndex))
			{
				_invalidPageIndex = true;
				pageIndex = 1;
			}
			_requestedPageIndex = pageIndex;
			if (PageChanging != null)
			{
				PageChanging(this, new PageChangingEventArgs(pageIndex));
			}
			if (PageChanged != null)
			{
				PageChanged(this, EventArgs.Empty);
			}
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			int pageCount = PageCount;
			int current = CurrentPageIndex;
			int first = Math.Max(1, current - 5);
			int last = Math.Min(pageCount, first + 9);
			RenderLink(writer, 1, "&lt;&lt;", current);
			RenderLink(writer, Math.Max(1, current - 1), "&lt;", current);
			for (int i = first; i <= last; i++)
			{
				RenderLink(writer, i, i.ToString(CultureInfo.InvariantCulture), current);
			}
			RenderLink(writer, Math.Min(pageCount, current + 1), "&gt;", current);
			RenderLink(writer, pageCount, "&gt;&gt;", current);
			string message = null;
			if (_invalidPageIndex)
			{
				message = InvalidPageIndexErrorMessage;
			}
			else if (_requestedPageIndex != 0 && (_requestedPageIndex < 1 || _requestedPageIndex > pageCount))
			{
				message = PageIndexOutOfRangeErrorMessage;
			}
			if (!string.IsNullOrEmpty(message))
			{
				writer.Write("<span>" + HttpUtility.HtmlEncode(message) + "</span>");
			}
		}

		private void RenderLink(HtmlTextWriter writer, int pageIndex, string text, int current)
		{
			if (pageIndex == current)
			{
				writer.Write("<span>" + text + "</span> ");
			}
			else
			{
				writer.Write("<a href=\"" + HttpUtility.HtmlAttributeEncode(PageUrl(pageIndex)) + "\">" + text + "</a> ");
			}
		}

		private string PageUrl(int pageIndex)
		{
			string index = pageIndex.ToString(CultureInfo.InvariantCulture);
			NameValueCollection query = Page.Request.QueryString;
			if (EnableUrlRewriting)
			{
				return ResolveUrl(QueryValueName.Replace((UrlRewritePattern ?? "").Replace("{0}", index),
					match => Uri.EscapeDataString(query[match.Groups[1].Value] ?? "")));
			}
			if (!UrlPaging)
			{
				return Page.ClientScript.GetPostBackClientHyperlink(this, index);
			}
			StringBuilder url = new StringBuilder("?");
			foreach (string name in query.AllKeys)
			{
				if (name != null && !string.Equals(name, UrlPageIndexName, StringComparison.OrdinalIgnoreCase))
				{
					foreach (string value in query.GetValues(name))
					{
						url.Append(HttpUtility.UrlEncode(name)).Append('=').Append(HttpUtility.UrlEncode(value)).Append('&');
					}
				}
			}
			return url.Append(HttpUtility.UrlEncode(UrlPageIndexName)).Append('=').Append(index).ToString();
		}
	}
}
