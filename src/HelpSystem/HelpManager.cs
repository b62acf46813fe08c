/*
 * Keeps the parsed help index in shared static state and searches its pages. Load must run first:
 * it appends chapters to Chapters and then sets DocumentationPath, which GetFullPath joins with
 * each relative filename. SearchTitle matches topic titles; SearchText strips tags from each page
 * file and returns one result topic per matching line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace Help.HelpSystem
{
	internal static class HelpManager
	{
		public static List<HelpChapter> Chapters = new List<HelpChapter>();
		public static string DocumentationPath = "";

		public static string GetFullPath(string relative)
		{
			return Path.Combine(DocumentationPath, relative);
		}

		public static void Load(string indexfile)
		{
			var xmlreader = new XmlTextReader(indexfile);
			// Clearing the resolver keeps the reader from fetching external DTDs or entities.
			xmlreader.XmlResolver = null;

			// Attributes of any element are written to the most recently opened chapter or topic,
			// and isTopic decides which one.
			HelpChapter helpChapter = new HelpChapter();
			HelpTopic helpTopic = new HelpTopic();
			bool isTopic = false;

			while (xmlreader.Read())
			{
				switch (xmlreader.NodeType)
				{
					case XmlNodeType.Element:
						if (xmlreader.Name == "chapter")
						{
							isTopic = false;
							helpChapter = new HelpChapter();
						}
						else if (xmlreader.Name == "topic")
						{
							isTopic = true;
							helpTopic = new HelpTopic();
							helpChapter.Topics.Add(helpTopic);
						}

						while (xmlreader.MoveToNextAttribute())
						{
							switch (xmlreader.Name)
							{
								// The application key is taken only while a chapter, not a topic,
								// is current.
								case "application":
									if (!isTopic)
									{
										helpChapter.Application = xmlreader.Value;
									}
									break;
								case "title":
									if (isTopic)
									{
										helpTopic.Title = xmlreader.Value;
									}
									else
									{
										helpChapter.Title = xmlreader.Value;
									}
									break;
								case "filename":
									if (isTopic)
									{
										helpTopic.Filename = xmlreader.Value;
									}
									else
									{
										helpChapter.Filename = xmlreader.Value;
									}
									break;
							}
						}
						break;

					// A chapter is added only at its end tag, so a self-closing chapter element,
					// which has no EndElement, is never added; calling Load again appends
					// duplicates.
					case XmlNodeType.EndElement:
						if (xmlreader.Name == "chapter")
						{
							Chapters.Add(helpChapter);
						}
						break;
				}
			}

			xmlreader.Close();

			// Set after parsing so relative page filenames resolve against the index file's
			// folder.
			DocumentationPath = Path.GetDirectoryName(indexfile);
		}

		private static string[] FindInFile(string file, string q)
		{
			string page = File.ReadAllText(file);
			List<string> strings = new List<string>();

			// Removes '<...>' spans from the front; the loop stops once the first '>' precedes the
			// first '<' or either is missing, so in "a > b <i>c" no tag is removed.
			int openIndexTag = page.IndexOf('<');
			int closeIndexTag = page.IndexOf('>');
			while (openIndexTag != -1 && closeIndexTag != -1 && openIndexTag < closeIndexTag)
			{
				page = page.Remove(openIndexTag, closeIndexTag - openIndexTag + 1);
				openIndexTag = page.IndexOf('<');
				closeIndexTag = page.IndexOf('>');
			}

			// Splitting on both CR and LF turns CRLF into an empty entry between lines, which
			// matches only when q is empty.
			foreach (string line in page.Split('\n', '\r'))
			{
				if (line.ToLower().Contains(q.ToLower()))
				{
					strings.Add(line.TrimStart(' ', '\t', '\n', '\r'));
				}
			}

			return strings.ToArray();
		}

		public static HelpTopic[] SearchText(string text, HelpChapter chapter)
		{
			List<HelpTopic> result = new List<HelpTopic>();
			List<HelpTopic> topics = new List<HelpTopic>();
			// The chapter's own page is searched too, by wrapping it as a topic.
			topics.Add(new HelpTopic(chapter.Title, chapter.Filename));
			topics.AddRange(chapter.Topics);
			foreach (var topic in topics)
			{
				string[] lines = FindInFile(GetFullPath(topic.Filename), text);
				foreach (var line in lines)
				{
					// IsSearchResult is set explicitly because the parameterless constructor
					// derived it from an empty context as false.
					result.Add(new HelpTopic { Title = topic.Title, Filename = topic.Filename, Context = line, IsSearchResult = true });
				}
			}
			return result.ToArray();
		}

		public static HelpTopic[] SearchTitle(string text, HelpChapter chapter)
		{
			// Only the chapter's topics are matched, case-insensitively; the chapter's own page is
			// not.
			return chapter.Topics.Where(x => x.Title.ToLower().Contains(text.ToLower())).ToArray();
		}
	}
}
