// Stand-in for the FCKeditor rich-text editor control (FredCK.FCKeditorV2), which can't be had.
// It is a plain <textarea>: Value (the HTML) is written into it and read back from the post.
namespace FredCK.FCKeditorV2
{
	using System.Collections.Specialized;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	public class FCKeditor : WebControl, IPostBackDataHandler
	{
		private string _value = string.Empty;

		public FCKeditor() : base(HtmlTextWriterTag.Textarea)
		{
		}

		public string Value
		{
			get { return _value; }
			set { _value = value ?? string.Empty; }
		}

		public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			Value = postCollection[postDataKey];
			return false;
		}

		public void RaisePostDataChangedEvent()
		{
		}

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
			writer.AddAttribute(HtmlTextWriterAttribute.Rows, "15");
			writer.AddAttribute(HtmlTextWriterAttribute.Cols, "80");
			base.AddAttributesToRender(writer);
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			// A browser drops one newline right after <textarea>, so one is written first.
			writer.WriteLine();
			writer.Write(HttpUtility.HtmlEncode(Value));
		}
	}
}
