using System.Collections.Generic;

namespace EvviRa.Bookmarks {
	/// <summary>
	/// Carries the list passed to onBookmarksChanged. The list is stored privately and
	/// exposed through Bookmarks.
	/// </summary>
	public class BookmarksChangedEventArgs : global::System.EventArgs {
		IList<Bookmark> p0;

		public IList<Bookmark> Bookmarks {
			get { return p0; }
		}

		public BookmarksChangedEventArgs (IList<Bookmark> p0)
		{
			this.p0 = p0;
		}
	}
}
