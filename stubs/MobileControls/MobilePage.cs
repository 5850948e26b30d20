// STAND-IN for ASP.NET's mobile controls, which Mono does not ship (its System.Web.Mobile is empty).
// Only the types and members that the mobile site uses, rendering plain HTML that needs no script:
// one form of the page is active and rendered at a time; links to "#Form_X" switch forms through a
// postback, and the page's state is kept in the session, as the mobile controls keep it.
namespace System.Web.UI.MobileControls
{
	using System;
	using System.Collections;
	using System.Text.RegularExpressions;
	using System.Web;
	using System.Web.UI;

	public class MobilePage : Page
	{
		private const string STATE_KEYS = "__MobilePageStates";
		private Form _activeForm;
		private Form _activatedForm;
		private string _stateKey;
		private bool _bExpired;

		/// <summary>The form rendered by this request; the first form until one is set.</summary>
		public Form ActiveForm
		{
			get
			{
				if (_activeForm == null)
				{
					foreach (Control control in Controls)
					{
						if (control is Form) { _activeForm = (Form)control; break; }
					}
				}
				return _activeForm;
			}
			set { _activeForm = value; }
		}

		public Form GetForm(string id)
		{
			return FindControl(id) as Form;
		}

		public MobileCapabilities Device
		{
			get { return new MobileCapabilities(Request); }
		}

		/// <summary>Called when a postback's state is no longer in the session.</summary>
		protected virtual void OnViewStateExpire(EventArgs e)
		{
			throw new HttpException("The page's state has expired.");
		}

		protected override void OnInit(EventArgs e)
		{
			RegisterViewStateHandler();
			base.OnInit(e);
		}

		/// <summary>The state key that forms and links carry back.</summary>
		internal string StateKey
		{
			get { return _stateKey; }
		}

		/// <summary>The URL of a postback that raises eventArgument on target.</summary>
		internal string GetPostBackUrl(Control target, string eventArgument)
		{
			return Request.Path + "?__VIEWSTATE=" + HttpUtility.UrlEncode(_stateKey) + "&__EVENTTARGET=" + HttpUtility.UrlEncode(target.UniqueID)
				+ "&__EVENTARGUMENT=" + HttpUtility.UrlEncode(eventArgument);
		}

		protected override object LoadPageStateFromPersistenceMedium()
		{
			string sKey = Request.Params["__VIEWSTATE"];
			object[] saved = sKey != null ? Session[sKey] as object[] : null;
			if (saved == null)
			{
				_bExpired = true;
				OnViewStateExpire(EventArgs.Empty);
				return null;
			}
			_activatedForm = GetForm((string)saved[1]);
			if (_activeForm == null) _activeForm = _activatedForm;
			return saved[0];
		}

		protected override void SavePageStateToPersistenceMedium(object state)
		{
			// The last few states are kept, so that a page a few steps back can still post.
			Queue keys = Session[STATE_KEYS] as Queue;
			if (keys == null) Session[STATE_KEYS] = keys = new Queue();
			while (keys.Count > 5) Session.Remove((string)keys.Dequeue());
			_stateKey = "__MP" + Guid.NewGuid().ToString("N");
			keys.Enqueue(_stateKey);
			Session[_stateKey] = new object[] {state, ActiveForm.ID};
		}

		/// <summary>No postback event is raised on a page whose state has expired.</summary>
		protected override void RaisePostBackEvent(IPostBackEventHandler sourceControl, string eventArgument)
		{
			if (!_bExpired) base.RaisePostBackEvent(sourceControl, eventArgument);
		}

		/// <summary>After Load and the postback events, each newly active form gets its Activate event.</summary>
		protected override void OnLoadComplete(EventArgs e)
		{
			base.OnLoadComplete(e);
			while (ActiveForm != _activatedForm)
			{
				_activatedForm = ActiveForm;
				_activatedForm.RaiseActivate();
			}
		}

		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<html><head><meta name=\"viewport\" content=\"width=device-width\" /><title>" + HttpUtility.HtmlEncode(ActiveForm.Title) + "</title></head><body>");
			ActiveForm.RenderControl(writer);
			writer.Write("</body></html>");
		}
	}

	/// <summary>What the site asks of the browser.</summary>
	public class MobileCapabilities
	{
		private readonly HttpRequest _request;

		public MobileCapabilities(HttpRequest request)
		{
			_request = request;
		}

		public bool IsMobileDevice
		{
			get
			{
				return _request.Browser.IsMobileDevice || Regex.IsMatch(_request.UserAgent ?? "",
					"Mobile|Android|iPhone|iPod|BlackBerry|Symbian|Windows CE|Opera Mini|Nokia|UP\\.Browser|Palm", RegexOptions.IgnoreCase);
			}
		}
	}
}
