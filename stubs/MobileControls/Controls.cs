// STAND-IN for ASP.NET's mobile controls (see MobilePage.cs): the forms and simple controls.
namespace System.Web.UI.MobileControls
{
	using System;
	using System.Collections;
	using System.Collections.Specialized;
	using System.Web;
	using System.Web.UI;

	/// <summary>The base of the visible controls: each ends its line unless BreakAfter is false.</summary>
	public class MobileControl : Control
	{
		public bool BreakAfter
		{
			get { return ViewState["BreakAfter"] == null || (bool)ViewState["BreakAfter"]; }
			set { ViewState["BreakAfter"] = value; }
		}

		public string Text
		{
			get { return (string)ViewState["Text"] ?? ""; }
			set { ViewState["Text"] = value; }
		}

		internal MobilePage MobilePage
		{
			get { return (MobilePage)Page; }
		}

		internal Form ParentForm
		{
			get
			{
				Control control = Parent;
				while (control != null && !(control is Form)) control = control.Parent;
				return (Form)control;
			}
		}

		/// <summary>A link that switches to the form "#Form_X" names, or a plain link.</summary>
		internal void RenderLink(HtmlTextWriter writer, string sUrl, string sText)
		{
			string sHref = sUrl.StartsWith("#") ? MobilePage.GetPostBackUrl(ParentForm, sUrl.Substring(1)) : sUrl;
			writer.Write("<a href=\"" + HttpUtility.HtmlAttributeEncode(sHref) + "\">" + HttpUtility.HtmlEncode(sText) + "</a>");
		}

		protected void RenderBreak(HtmlTextWriter writer)
		{
			writer.Write(BreakAfter ? "<br />\n" : " ");
		}
	}

	/// <summary>One screen of the page; only the active form is rendered.</summary>
	public class Form : Control, IPostBackEventHandler
	{
		public event EventHandler Activate;

		public string Title
		{
			get { return (string)ViewState["Title"] ?? ""; }
			set { ViewState["Title"] = value; }
		}

		internal void RaiseActivate()
		{
			if (Activate != null) Activate(this, EventArgs.Empty);
		}

		/// <summary>A link to "#Form_X" posts back here with Form_X.</summary>
		public void RaisePostBackEvent(string eventArgument)
		{
			Form form = ((MobilePage)Page).GetForm(eventArgument);
			if (form != null) ((MobilePage)Page).ActiveForm = form;
		}

		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<form id=\"" + ClientID + "\" method=\"post\" action=\"" + HttpUtility.HtmlAttributeEncode(Page.Request.Path) + "\">\n");
			writer.Write("<input type=\"hidden\" name=\"__VIEWSTATE\" value=\"" + ((MobilePage)Page).StateKey + "\" />\n");
			if (Title.Length > 0) writer.Write("<b>" + HttpUtility.HtmlEncode(Title) + "</b><br />\n");
			RenderChildren(writer);
			writer.Write("</form>\n");
		}
	}

	public class Panel : Control
	{
	}

	/// <summary>Device-specific templates; none are used, so it renders nothing.</summary>
	public class DeviceSpecific : Control
	{
		/// <summary>
		/// Writes nothing and applies no choices, whereas ASP.NET's DeviceSpecific picks a choice
		/// by device filter and sets its parent's properties and templates from it.
		/// </summary>
		protected override void Render(HtmlTextWriter writer)
		{
		}
	}

	public class Label : MobileControl
	{
		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<span id=\"" + ClientID + "\">" + HttpUtility.HtmlEncode(Text) + "</span>");
			RenderBreak(writer);
		}
	}

	public class TextBox : MobileControl, IPostBackDataHandler
	{
		public bool Password
		{
			get { return ViewState["Password"] != null && (bool)ViewState["Password"]; }
			set { ViewState["Password"] = value; }
		}

		public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			Text = postCollection[postDataKey] ?? "";
			// Always returns false, so RaisePostDataChangedEvent is never called and this TextBox
			// has no change event; ASP.NET's mobile TextBox returns true on a changed value and
			// raises TextChanged.
			return false;
		}

		public void RaisePostDataChangedEvent()
		{
		}

		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<input type=\"" + (Password ? "password" : "text") + "\" name=\"" + UniqueID + "\" id=\"" + ClientID + "\" value=\"" + HttpUtility.HtmlAttributeEncode(Text) + "\" />");
			RenderBreak(writer);
		}
	}

	/// <summary>A submit button.</summary>
	public class Command : MobileControl, IPostBackEventHandler
	{
		public event EventHandler Click;

		public void RaisePostBackEvent(string eventArgument)
		{
			Page.Validate();
			if (Click != null) Click(this, EventArgs.Empty);
		}

		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<input type=\"submit\" name=\"" + UniqueID + "\" id=\"" + ClientID + "\" value=\"" + HttpUtility.HtmlAttributeEncode(Text) + "\" />");
			RenderBreak(writer);
		}
	}

	public class Link : MobileControl
	{
		public string NavigateUrl
		{
			get { return (string)ViewState["NavigateUrl"] ?? ""; }
			set { ViewState["NavigateUrl"] = value; }
		}

		protected override void Render(HtmlTextWriter writer)
		{
			RenderLink(writer, NavigateUrl, Text);
			RenderBreak(writer);
		}
	}

	/// <summary>Checks that a text box is not blank, when its form is the one posted.</summary>
	public class RequiredFieldValidator : MobileControl, IValidator
	{
		private bool _bValid = true;

		public string ControlToValidate { get; set; }
		public string ErrorMessage { get; set; }

		public bool IsValid
		{
			get { return _bValid; }
			set { _bValid = value; }
		}

		public void Validate()
		{
			TextBox box = NamingContainer.FindControl(ControlToValidate) as TextBox;
			// A ControlToValidate that finds no TextBox counts as valid here, whereas ASP.NET's
			// validators throw when no control has that id.
			_bValid = ParentForm != MobilePage.ActiveForm || box == null || box.Text.Trim().Length > 0;
		}

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			Page.Validators.Add(this);
		}

		protected override void Render(HtmlTextWriter writer)
		{
			if (!_bValid)
			{
				writer.Write("<span id=\"" + ClientID + "\">" + HttpUtility.HtmlEncode(ErrorMessage) + "</span>");
				RenderBreak(writer);
			}
		}
	}

	/// <summary>An item of a List or SelectionList; written as &lt;Item Text="..." Value="..." /&gt;.</summary>
	public class MobileListItem : Control
	{
		private string _sText = "";
		private string _sValue;

		public MobileListItem()
		{
		}

		public MobileListItem(string text)
		{
			_sText = text;
		}

		public MobileListItem(string text, string value)
		{
			_sText = text;
			_sValue = value;
		}

		public string Text
		{
			get { return _sText; }
			set { _sText = value; }
		}

		public string Value
		{
			get { return _sValue ?? _sText; }
			set { _sValue = value; }
		}

		public bool Selected { get; set; }
	}

	public class MobileListItemCollection : CollectionBase
	{
		public MobileListItem this[int index]
		{
			get { return (MobileListItem)List[index]; }
		}

		public void Add(MobileListItem item)
		{
			List.Add(item);
		}

		public void Add(string text)
		{
			List.Add(new MobileListItem(text));
		}
	}

	/// <summary>Lets a list's markup hold &lt;Item&gt; tags.</summary>
	public class ListItemsBuilder : ControlBuilder
	{
		public override Type GetChildControlType(string tagName, IDictionary attribs)
		{
			return String.Compare(tagName, "Item", true) == 0 ? typeof(MobileListItem) : null;
		}

		public override bool AllowWhitespaceLiterals()
		{
			return false;
		}
	}

	/// <summary>The base of List and SelectionList: items from the markup or from code, kept across postbacks.</summary>
	public class MobileListBase : MobileControl
	{
		private MobileListItemCollection _items = new MobileListItemCollection();

		public MobileListItemCollection Items
		{
			get { return _items; }
		}

		protected override void AddParsedSubObject(object obj)
		{
			if (obj is MobileListItem) _items.Add((MobileListItem)obj);
		}

		protected override object SaveViewState()
		{
			ArrayList items = new ArrayList();
			foreach (MobileListItem item in _items) items.Add(new object[] {item.Text, item.Value, item.Selected});
			return new Pair(base.SaveViewState(), items);
		}

		protected override void LoadViewState(object savedState)
		{
			Pair pair = (Pair)savedState;
			base.LoadViewState(pair.First);
			_items.Clear();
			foreach (object[] item in (ArrayList)pair.Second)
			{
				MobileListItem listItem = new MobileListItem((string)item[0], (string)item[1]);
				listItem.Selected = (bool)item[2];
				_items.Add(listItem);
			}
		}
	}

	/// <summary>A menu: an item whose Value is "#Form_X" links to that form, others are plain text.</summary>
	[ControlBuilder(typeof(ListItemsBuilder))]
	public class List : MobileListBase
	{
		protected override void Render(HtmlTextWriter writer)
		{
			foreach (MobileListItem item in Items)
			{
				// Items without a leading "#" are plain text and this List has no ItemCommand;
				// ASP.NET's List can render items as links that post back and raise ItemCommand,
				// or, with ItemsAsLinks, as links to their Value.
				if (item.Value.StartsWith("#")) RenderLink(writer, item.Value, item.Text);
				else writer.Write(HttpUtility.HtmlEncode(item.Text));
				writer.Write("<br />\n");
			}
		}
	}

	public enum ListSelectType { DropDown, ListBox, Radio, MultiSelectListBox, CheckBox }

	/// <summary>A drop-down, or a multiple choice when SelectType says so; options post their positions.</summary>
	[ControlBuilder(typeof(ListItemsBuilder))]
	public class SelectionList : MobileListBase, IPostBackDataHandler
	{
		public ListSelectType SelectType { get; set; }

		private bool IsMultiSelect
		{
			get { return SelectType == ListSelectType.MultiSelectListBox || SelectType == ListSelectType.CheckBox; }
		}

		public int SelectedIndex
		{
			get
			{
				for (int i = 0; i < Items.Count; i++) if (Items[i].Selected) return i;
				return -1;
			}
			set
			{
				for (int i = 0; i < Items.Count; i++) Items[i].Selected = i == value;
			}
		}

		public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			string[] values = postCollection.GetValues(postDataKey) ?? new string[0];
			for (int i = 0; i < Items.Count; i++) Items[i].Selected = Array.IndexOf(values, i.ToString()) >= 0;
			// Always returns false, so no SelectedIndexChanged event is raised, unlike ASP.NET's
			// SelectionList.
			return false;
		}

		public void RaisePostDataChangedEvent()
		{
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			// A multiple choice with nothing chosen posts nothing, so its data is always loaded.
			if (IsMultiSelect && ParentForm == MobilePage.ActiveForm) Page.RegisterRequiresPostBack(this);
		}

		protected override void Render(HtmlTextWriter writer)
		{
			// Every type but DropDown becomes a select box of up to six rows; ASP.NET's
			// SelectionList draws Radio and CheckBox as input buttons and takes a list box's
			// height from Rows.
			writer.Write("<select name=\"" + UniqueID + "\" id=\"" + ClientID + "\"" + (IsMultiSelect ? " multiple=\"multiple\"" : "")
				+ (SelectType != ListSelectType.DropDown ? " size=\"" + Math.Min(Items.Count, 6) + "\"" : "") + ">");
			for (int i = 0; i < Items.Count; i++)
			{
				writer.Write("<option value=\"" + i + "\"" + (Items[i].Selected ? " selected=\"selected\"" : "") + ">" + HttpUtility.HtmlEncode(Items[i].Text) + "</option>");
			}
			writer.Write("</select>");
			RenderBreak(writer);
		}
	}
}
