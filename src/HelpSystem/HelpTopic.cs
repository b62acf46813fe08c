/*
 * A help page's title and relative filename; as a search result it also carries the matched line
 * in Context.
 */
namespace Help.HelpSystem
{
	public class HelpTopic
	{
		public string Title { get; set; }
		public string Filename { get; set; }
		public string Context { get; set; }
		public bool IsSearchResult { get; set; }

		public HelpTopic(string title = "", string filename = "", string context = "")
		{
			Title = title;
			Filename = filename;
			Context = context;
			IsSearchResult = (context != "");
		}
	}
}
