// Stand-in for Internet Explorer's MSHTML interop, which WPF's WebBrowser hands out as its
// Document: only the members HelpHtmlWrapper calls. On Windows the real interop replaces it.
namespace mshtml
{
	public interface IHTMLDocument2
	{
		IHTMLElement body { get; }
	}

	public interface IHTMLElement
	{
		string innerHTML { get; set; }
	}
}
