/*
 * Runs the article-list lookup on a worker thread and then raises GetNewArticleList_Completed on
 * the dispatcher thread that owns this object, so handlers can touch UI safely.
 */
using System.Threading.Tasks;

namespace caDiy3D
{
	public class GetNewArticleListEventArgs : System.EventArgs
	{
		public bool ButtonClickFlag = false;
		public string Msg;
		public _2xUpdates Updates;
	}
	/// <summary>
	/// Event args travel from SetGetNewArticleListEventArgs, built off the UI thread, to the
	/// Completed handlers; the Updates instance passed in is handed back unchanged.
	/// </summary>
	public class GetNewArticleList : System.Windows.Threading.DispatcherObject
	{
		public delegate void GetNewArticleListEventHandler(object sender, GetNewArticleListEventArgs e);
		public event GetNewArticleListEventHandler GetNewArticleList_Completed;
		protected virtual void OnGetNewArticleList_Completed(GetNewArticleListEventArgs e)
		{
			if( GetNewArticleList_Completed != null )
			{
				GetNewArticleList_Completed(this, e);
			}
		}

		public async Task GetNewArticelList(bool buttonClickFlag, _2xUpdates updates)
		{
			GetNewArticleListEventArgs e = new GetNewArticleListEventArgs();
			try
			{
				// ConfigureAwait(false) lets the continuation resume on any thread, which is why
				// the event is raised through Dispatcher.Invoke below.
				e = await Task.Run(() => SetGetNewArticleListEventArgs(buttonClickFlag, updates)).ConfigureAwait(false);
			}
			catch( System.Exception ex )
			{
				// On failure the exception is logged and the method returns, so no Completed event
				// is raised at all.
				Log.GetInstance().WriteException(new System.Exception(ex.ToString()));
				return;
			}
			Dispatcher.Invoke(new System.Action<GetNewArticleListEventArgs>(OnGetNewArticleList_Completed), e);
		}
		public GetNewArticleListEventArgs SetGetNewArticleListEventArgs(bool buttonClickFlag, _2xUpdates updates)
		{
			// Msg is empty when the article list was fetched, otherwise the error text; ButtonClickFlag
			// lets handlers tell a manual check from a background one.
			return new GetNewArticleListEventArgs()
			{
				ButtonClickFlag = buttonClickFlag, Msg = updates.GetLatestArticlesID(), Updates = updates
			};
		}
	}
}
