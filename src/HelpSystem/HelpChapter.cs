/*
 * Holds one chapter from the help index: its application key, title, page filename and the topics
 * HelpManager.Load appends to it in index order.
 */
using System.Collections.Generic;

namespace Help.HelpSystem
{
	public class HelpChapter
	{
		public List<HelpTopic> Topics { get { return topics; } }

		public string Application { get; set; }
		public string Title { get; set; }
		public string Filename { get; set; }

		private List<HelpTopic> topics = new List<HelpTopic>();

		public HelpChapter(string app = "", string title = "", string filename = "")
		{
			Application = app;
			Title = title;
			Filename = filename;
		}
	}
}
