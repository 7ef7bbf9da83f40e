namespace EvviRa.Bookmarks {
	/// <summary>
	/// Carries the bookmark passed to OnBookmarkAdded. The bookmark is stored privately and
	/// exposed through a read-only accessor.
	/// </summary>
	public class BookmarkAddedEventArgs : global::System.EventArgs {
		Bookmark bookmark;

		public Bookmark Bookmark {
			get { return bookmark; }
		}

		public BookmarkAddedEventArgs (Bookmark bookmark)
		{
			this.bookmark = bookmark;
		}
	}
}
