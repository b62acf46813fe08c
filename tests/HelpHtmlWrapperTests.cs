/*
 * Tests HelpHtmlWrapper on an in-memory page: Find wraps each match in a magenta span whatever its
 * case, but not inside the tag's attribute, and saved markup put back by SetHtml undoes it.
 */
using Help.HelpSystem;
using mshtml;
using Xunit;

namespace Help.Tests
{
	public class HelpHtmlWrapperTests
	{
		/// <summary>
		/// Stands in for the browser's document, as WebBrowser.Document hands it to the wrapper.
		/// </summary>
		private class Page : IHTMLDocument2, IHTMLElement
		{
			/// <summary>
			/// Body is the page itself, so the wrapper's edits show in innerHTML.
			/// </summary>
			public IHTMLElement body { get { return this; } }
			public string innerHTML { get; set; }
		}

		private const string Html = "<p class=\"help\">Help me, help</p>";

		[Fact]
		public void FindHighlightsMatchesOutsideTagsAndClearRestoresThePage()
		{
			var page = new Page { innerHTML = Html };
			var saved = HelpHtmlWrapper.GetHtml(page);

			HelpHtmlWrapper.Find(page, "help");
			Assert.Equal("<p class=\"help\"><span style=\"background: magenta;\">Help</span> me, <span style=\"background: magenta;\">help</span></p>", page.innerHTML);

			HelpHtmlWrapper.SetHtml(page, saved);
			Assert.Equal(Html, page.innerHTML);

			HelpHtmlWrapper.Find(page, "");
			Assert.Equal(Html, page.innerHTML);
		}
	}
}
