namespace EvviRa.Bookmarks {
	/// <summary>
	/// Carries the bookmark passed to OnBookmarkAdded. The bookmark is stored privately and no
	/// accessor exposes it.
	/// </summary>
	public class BookmarkAddedEventArgs : global::System.EventArgs {
		Bookmark bookmark;

		public BookmarkAddedEventArgs (Bookmark bookmark)
		{
			this.bookmark = bookmark;
		}
	}
}
