/*
 * Lists HelpManager's chapters and topics and shows the selected page in a web browser control.
 * The constructor fills the chapter list, reports a startup ERROR and preselects the chapter
 * matching the APPLICATION property. A search either replaces the topic list or highlights text in
 * the current page; searchSavedHtml and searchLastType record a page highlight so a later search
 * or Clear can restore the page's markup.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Collections.Generic;
using Help.HelpSystem;

namespace Help
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
		private string searchSavedHtml = String.Empty;
		/// <summary>
		/// -1 means no page highlight is active; 3 means one is and its original markup is in
		/// searchSavedHtml. Title and content searches leave it at -1.
		/// </summary>
		private int searchLastType = -1;

		public MainWindow()
		{
			InitializeComponent();

			PopulateChapters();
			if (HelpManager.Chapters.Count != 0)
			{
				PopulateTopics();
			}

			if (Application.Current.Properties.Contains("ERROR"))
			{
				var error = Application.Current.Properties["ERROR"] as Exception;
				if (error != null)
				{
					MessageBox.Show(error.Message, "Could not load the help documents.", MessageBoxButton.OK, MessageBoxImage.Error);
				}
			}

			if (Application.Current.Properties.Contains("APPLICATION"))
			{
				// Runs after PopulateChapters so the list already holds the chapters; an unmatched
				// name leaves the first chapter selected.
				SetApplication(Application.Current.Properties["APPLICATION"].ToString());
			}
		}

		public void SetApplication(string application)
		{
			// The list holds the same chapter instances as HelpManager.Chapters, so the found
			// object can be selected directly.
			var index = HelpManager.Chapters.FindIndex(x => x.Application == application);
			if (index != -1)
			{
				listChapters.SelectedItem = HelpManager.Chapters[index];
			}
		}

		public void PopulateChapters()
		{
			foreach (var chapter in Help.HelpSystem.HelpManager.Chapters)
			{
				listChapters.Items.Add(chapter);				
			}

			listChapters.SelectedIndex = 0;
		}

		public void PopulateTopics()
		{
			var chapter = listChapters.SelectedItem as HelpChapter;
			if (chapter == null)
			{
				return;
			}

			listTopics.Items.Clear();
			foreach (var topic in chapter.Topics)
			{
				listTopics.Items.Add(topic);
			}
		}

		/// <summary>
		/// Used by searches to show result topics in place of the chapter's own topic list.
		/// </summary>
		public void PopulateTopics(IEnumerable<HelpTopic> topics)
		{
			listTopics.Items.Clear();
			foreach (var topic in topics)
			{
				listTopics.Items.Add(topic);
			}
		}

		private void Button_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			var button = sender as Button;
			if (button == null)
			{
				return;
			}

			// Disabled buttons are dimmed to half opacity.
			button.Opacity = button.IsEnabled ? 1.0 : 0.5;
		}

		private void bSearchOptions_Click(object sender, RoutedEventArgs e)
		{
			bSearchOptions.ContextMenu.IsOpen = true;
		}

		private void bSearchHandler()
		{
			if (textSearch.Text == "")
			{
				return;
			}

			bClear.Visibility = Visibility.Visible;
			bSearch.Visibility = Visibility.Hidden;

			// Restores the page from an earlier page search first; otherwise the highlighted
			// markup would be saved as the original.
			if (searchLastType != -1)
			{
				clearSearchCommon();
			}

			// The first checked option wins; with none checked only the Search and Clear buttons
			// swap.
			if (searchTitleOnly.IsChecked == true)
			{
				var chapter = listChapters.SelectedItem as HelpChapter;
				if (chapter == null)
				{
					return;
				}

				listTopics.Items.Clear();
				PopulateTopics(HelpManager.SearchTitle(textSearch.Text, chapter));
			}
			else if (searchContent.IsChecked == true)
			{
				var chapter = listChapters.SelectedItem as HelpChapter;
				if (chapter == null)
				{
					return;
				}

				listTopics.Items.Clear();
				PopulateTopics(HelpManager.SearchText(textSearch.Text, chapter));
			}
			else if (searchPage.IsChecked == true)
			{
				// The markup is saved before highlighting so clearSearchCommon can put it back.
				searchSavedHtml = HelpHtmlWrapper.GetHtml(webBrowser.Document);
				HelpHtmlWrapper.Find(webBrowser.Document, textSearch.Text);
				searchLastType = 3;
			}
		}


		private void clearSearchCommon()
		{
			// Any other value restores the selected chapter's full topic list, undoing a title or
			// content search.
			if (searchLastType == 3)
			{
				HelpHtmlWrapper.SetHtml(webBrowser.Document, searchSavedHtml);
			}
			else
			{
				PopulateTopics();
			}
			searchLastType = -1;
		}

		private void bClear_Click(object sender, RoutedEventArgs e)
		{
			bClear.Visibility = Visibility.Hidden;
			bSearch.Visibility = Visibility.Visible;
			textSearch.Clear();
			clearSearchCommon();
		}

		private void bSearch_Click(object sender, RoutedEventArgs e)
		{
			bSearchHandler();
		}

		private void textSearch_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter runs the search; marking it handled stops the key from being processed
			// further.
			if (e.Key == Key.Return)
			{
				e.Handled = true;
				bSearchHandler();
			}
		}

		private void bBrowseBack_Click(object sender, RoutedEventArgs e)
		{
			webBrowser.GoBack();
		}

		private void bBrowseForward_Click(object sender, RoutedEventArgs e)
		{
			webBrowser.GoForward();
		}

		private void bBrowseHome_Click(object sender, RoutedEventArgs e)
		{
			var chapter = listChapters.SelectedItem as HelpChapter;
			if (chapter != null)
			{
				webBrowser.Navigate(new Uri(HelpManager.GetFullPath(chapter.Filename)));
			}
		}

		private void webBrowser_Navigated(object sender, NavigationEventArgs e)
		{
			// Leaving the page ends a page search and switches the toolbar back to Search. The saved
			// markup belongs to the page left, so it is not written into the new one.
			if (searchLastType == 3)
			{
				searchLastType = -1;
				bClear.Visibility = Visibility.Hidden;
				bSearch.Visibility = Visibility.Visible;
				textSearch.Clear();
			}
			// Back and forward availability is refreshed after every navigation.
			bBrowseBack.IsEnabled = webBrowser.CanGoBack;
			bBrowseForward.IsEnabled = webBrowser.CanGoForward;
		}

		private void listTopics_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var topic = listTopics.SelectedItem as HelpTopic;
			if (topic != null)
			{
				// Search results keep their topic's filename, so they open the same page as the
				// topic.
				webBrowser.Navigate(new Uri(HelpManager.GetFullPath(topic.Filename)));
			}
		}

		private void listChapters_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var chapter = listChapters.SelectedItem as HelpChapter;
			if (chapter != null)
			{
				webBrowser.Navigate(new Uri(HelpManager.GetFullPath(chapter.Filename)));
				// Refills the topic list from the new chapter, replacing any search results shown.
				this.PopulateTopics();
			}
		}
	}
}
