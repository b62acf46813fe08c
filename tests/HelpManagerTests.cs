/*
 * Tests HelpManager against the index shipped beside the program and against a temporary one: what
 * Load reads into chapters and topics, where DocumentationPath points after loading, and how
 * SearchTitle and SearchText match within a chapter.
 */
using System.IO;
using System.Linq;
using DynamicLink;
using Help.HelpSystem;
using Xunit;

namespace Help.Tests
{
	/// <summary>
	/// HelpManager's state is static and Load appends to it, so every test that loads stays in
	/// this class and starts from no chapters.
	/// </summary>
	public class HelpManagerTests
	{
		public HelpManagerTests()
		{
			HelpManager.Chapters.Clear();
		}

		private static HelpChapter LoadShipped()
		{
			HelpManager.Load(Launcher.FindHelpFiles());
			// Single throws unless exactly one chapter is loaded, so this also checks that the
			// list started empty.
			return HelpManager.Chapters.Single();
		}

		[Fact]
		public void LoadReadsTheShippedIndex()
		{
			var chapter = LoadShipped();

			Assert.Equal("Help", chapter.Application);
			Assert.Equal("Using Help", chapter.Title);
			Assert.Equal("help.html", chapter.Filename);
			Assert.Equal(new[] { "Finding a topic", "Searching" }, chapter.Topics.Select(x => x.Title));
			Assert.Equal(new[] { "topics.html", "search.html" }, chapter.Topics.Select(x => x.Filename));
			// After loading, DocumentationPath must be absolute and end in the documentation
			// folder, and GetFullPath must turn a chapter's page name into a file that exists.
			Assert.True(Path.IsPathRooted(HelpManager.DocumentationPath));
			Assert.Equal("documentation", Path.GetFileName(HelpManager.DocumentationPath));
			Assert.True(File.Exists(HelpManager.GetFullPath(chapter.Filename)));
		}

		[Fact]
		public void LoadListsATopicOnceWithAnEndTagOrAChildElement()
		{
			var indexfile = Path.GetTempFileName();
			File.WriteAllText(indexfile, "<help><chapter title=\"Editor\" filename=\"editor.html\">"
				+ "<topic title=\"Opening files\" filename=\"open.html\"><keyword/></topic>"
				+ "<topic title=\"Saving files\" filename=\"save.html\"></topic></chapter></help>");
			HelpManager.Load(indexfile);
			// Load has read the file by now, so it can be removed before the asserts.
			File.Delete(indexfile);

			Assert.Equal(new[] { "Opening files", "Saving files" }, HelpManager.Chapters.Single().Topics.Select(x => x.Title));
		}

		[Fact]
		public void SearchTitleMatchesPartOfATitleIgnoringCase()
		{
			var result = HelpManager.SearchTitle("SEARCH", LoadShipped());

			Assert.Equal(new[] { "Searching" }, result.Select(x => x.Title));
		}

		[Fact]
		public void SearchTextGivesEachMatchingLineChapterPageFirst()
		{
			var result = HelpManager.SearchText("topic", LoadShipped());

			// The chapter's own page comes before its topics' pages, and topics.html appears three
			// times because each matching line gives its own result.
			Assert.Equal(new[] { "help.html", "topics.html", "topics.html", "topics.html", "search.html" }, result.Select(x => x.Filename));
			Assert.Equal("Finding a topic", result[1].Context);
			Assert.All(result, x => Assert.True(x.IsSearchResult));
		}
	}
}
