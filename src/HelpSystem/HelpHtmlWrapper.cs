/*
 * Reads, replaces and highlights the body markup of an MSHTML document passed as a plain object;
 * each method does nothing, or returns an empty string, when the object is not an IHTMLDocument2
 * or has no body.
 */
using System;
using mshtml;

namespace Help.HelpSystem
{
	public static class HelpHtmlWrapper
	{
		public static void Find(object document, string text)
		{
			var d = document as IHTMLDocument2;
			if (d == null || d.body == null || text == "")
			{
				return;
			}

			string bodyHtml = d.body.innerHTML;
			string highlighter = "";

			int currentIndex = bodyHtml.IndexOf(text, StringComparison.CurrentCultureIgnoreCase);
			while (currentIndex != -1)
			{
				int openIndex = bodyHtml.IndexOf('<', currentIndex);
				int closeIndex = bodyHtml.IndexOf('>', currentIndex);

				// A match counts as text when the next '<' comes no later than the next '>'; in
				// "<b>key</b>" the "key" match sees '<' at 6 before '>' at 9, while a "b" match
				// inside "<b>" sees '>' at 2 first and is skipped.
				if (openIndex <= closeIndex)
				{
					highlighter = "<span style=\"background: magenta;\">" + bodyHtml.Substring(currentIndex, text.Length) + "</span>";
					bodyHtml = bodyHtml.Substring(0, currentIndex) + highlighter + bodyHtml.Substring(currentIndex + text.Length);
					// Shifting by the added markup makes the next search, one character further
					// on, start beyond this match so it is not found again.
					currentIndex += (highlighter.Length - text.Length);
				}

				currentIndex = bodyHtml.IndexOf(text, currentIndex + 1, StringComparison.CurrentCultureIgnoreCase);
			}
			d.body.innerHTML = bodyHtml;
		}		

		public static string GetHtml(object document)
		{
			var d = document as IHTMLDocument2;
			if (d == null || d.body == null)
			{
				return "";
			}

			return d.body.innerHTML;
		}

		public static void SetHtml(object document, string html)
		{
			var d = document as IHTMLDocument2;
			if (d == null || d.body == null)
			{
				return;
			}

			d.body.innerHTML = html;
		}
	}
}
