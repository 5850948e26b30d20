// STAND-IN for ASP.NET's mobile controls (see MobilePage.cs): the object list.
namespace System.Web.UI.MobileControls
{
	using System;
	using System.Collections;
	using System.Linq.Expressions;
	using System.Web;
	using System.Web.UI;

	/// <summary>A field of an object list; written as &lt;Field DataField="..." Title="..." /&gt;.</summary>
	public class ObjectListField : Control
	{
		private bool _bVisible = true;

		public string DataField { get; set; }
		public string Title { get; set; }

		public new bool Visible
		{
			get { return _bVisible; }
			set { _bVisible = value; }
		}
	}

	/// <summary>A command of an object list; written as &lt;Command Name="..." Text="..." /&gt;.</summary>
	public class ObjectListCommand : Control
	{
		public string Name { get; set; }
		public string Text { get; set; }
	}

	public class ObjectListFieldCollection : CollectionBase
	{
		public ObjectListField this[int index]
		{
			get { return (ObjectListField)List[index]; }
		}

		internal void Add(ObjectListField field)
		{
			List.Add(field);
		}
	}

	/// <summary>One bound object: its field values by field name.</summary>
	public class ObjectListItem
	{
		private readonly Hashtable _values;
		private readonly int _nIndex;

		internal ObjectListItem(int nIndex, Hashtable values)
		{
			_nIndex = nIndex;
			_values = values;
		}

		public int Index
		{
			get { return _nIndex; }
		}

		public string this[string fieldName]
		{
			get { return (string)_values[fieldName]; }
			set { _values[fieldName] = value; }
		}

		internal Hashtable Values
		{
			get { return _values; }
		}
	}

	public class ObjectListItemCollection : CollectionBase
	{
		public ObjectListItem this[int index]
		{
			get { return (ObjectListItem)List[index]; }
		}

		internal void Add(ObjectListItem item)
		{
			List.Add(item);
		}
	}

	public class ObjectListShowCommandsEventArgs : EventArgs
	{
		private readonly ObjectListItem _item;

		public ObjectListShowCommandsEventArgs(ObjectListItem item)
		{
			_item = item;
		}

		public ObjectListItem ListItem
		{
			get { return _item; }
		}
	}

	public class ObjectListCommandEventArgs : EventArgs
	{
		private readonly ObjectListItem _item;
		private readonly string _sCommandName;

		public ObjectListCommandEventArgs(ObjectListItem item, string commandName)
		{
			_item = item;
			_sCommandName = commandName;
		}

		public ObjectListItem ListItem
		{
			get { return _item; }
		}

		public string CommandName
		{
			get { return _sCommandName; }
		}
	}

	public delegate void ObjectListShowCommandsEventHandler(object sender, ObjectListShowCommandsEventArgs e);
	public delegate void ObjectListCommandEventHandler(object sender, ObjectListCommandEventArgs e);

	/// <summary>Lets an object list's markup hold &lt;Field&gt; and &lt;Command&gt; tags.</summary>
	public class ObjectListBuilder : ControlBuilder
	{
		public override Type GetChildControlType(string tagName, IDictionary attribs)
		{
			if (String.Compare(tagName, "Field", true) == 0) return typeof(ObjectListField);
			if (String.Compare(tagName, "Command", true) == 0) return typeof(ObjectListCommand);
			return null;
		}

		public override bool AllowWhitespaceLiterals()
		{
			return false;
		}
	}

	/// <summary>
	/// Lists bound objects by LabelField, with the TableFields beside it; choosing one shows its
	/// visible fields and the commands, and raises ShowItemCommands; a command raises ItemCommand.
	/// </summary>
	[ControlBuilder(typeof(ObjectListBuilder))]
	public class ObjectList : MobileControl, IPostBackEventHandler
	{
		private ObjectListFieldCollection _fields = new ObjectListFieldCollection();
		private ArrayList _commands = new ArrayList();
		private ObjectListItemCollection _items = new ObjectListItemCollection();

		public event ObjectListShowCommandsEventHandler ShowItemCommands;
		public event ObjectListCommandEventHandler ItemCommand;

		public object DataSource { get; set; }

		public ObjectListFieldCollection AllFields
		{
			get { return _fields; }
		}

		public ObjectListItemCollection Items
		{
			get { return _items; }
		}

		public string LabelField
		{
			get { return (string)ViewState["LabelField"] ?? ""; }
			set { ViewState["LabelField"] = value; }
		}

		public string TableFields
		{
			get { return (string)ViewState["TableFields"] ?? ""; }
			set { ViewState["TableFields"] = value; }
		}

		/// <summary>The item whose details are shown, or -1 for the list.</summary>
		private int SelectedIndex
		{
			get { return ViewState["SelectedIndex"] == null ? -1 : (int)ViewState["SelectedIndex"]; }
			set { ViewState["SelectedIndex"] = value; }
		}

		protected override void AddParsedSubObject(object obj)
		{
			if (obj is ObjectListField) _fields.Add((ObjectListField)obj);
			else if (obj is ObjectListCommand) _commands.Add(obj);
		}

		/// <summary>Reads each field's DataField property from each object of DataSource.</summary>
		public override void DataBind()
		{
			_items.Clear();
			SelectedIndex = -1;
			if (DataSource == null) return;
			// Only the Field tags become fields; ASP.NET's ObjectList, with AutoGenerateFields at
			// its default of true, also adds fields for the data's public properties.
			foreach (object data in (IEnumerable)DataSource)
			{
				Hashtable values = new Hashtable();
				foreach (ObjectListField field in _fields)
				{
					object value = ReadProperty(data, field.DataField);
					values[field.DataField] = value == null ? "" : value.ToString();
				}
				_items.Add(new ObjectListItem(_items.Count, values));
			}
		}

		/// <summary>
		/// Reads a property through a compiled call, as code would: Mono's reflection cannot invoke
		/// a getter on a remoting proxy.
		/// </summary>
		private static object ReadProperty(object data, string sProperty)
		{
			ParameterExpression parameter = Expression.Parameter(typeof(object), "data");
			Expression body = Expression.Convert(Expression.Property(Expression.Convert(parameter, data.GetType()), sProperty), typeof(object));
			return Expression.Lambda<Func<object, object>>(body, parameter).Compile()(data);
		}

		public void RaisePostBackEvent(string eventArgument)
		{
			if (eventArgument == "back")
			{
				SelectedIndex = -1;
			}
			else if (eventArgument.StartsWith("show:"))
			{
				SelectedIndex = Int32.Parse(eventArgument.Substring(5));
				if (ShowItemCommands != null) ShowItemCommands(this, new ObjectListShowCommandsEventArgs(_items[SelectedIndex]));
			}
			else if (eventArgument.StartsWith("cmd:") && SelectedIndex >= 0)
			{
				if (ItemCommand != null) ItemCommand(this, new ObjectListCommandEventArgs(_items[SelectedIndex], eventArgument.Substring(4)));
			}
		}

		protected override object SaveViewState()
		{
			ArrayList items = new ArrayList();
			foreach (ObjectListItem item in _items) items.Add(item.Values);
			return new Pair(base.SaveViewState(), items);
		}

		protected override void LoadViewState(object savedState)
		{
			Pair pair = (Pair)savedState;
			base.LoadViewState(pair.First);
			_items.Clear();
			foreach (Hashtable values in (ArrayList)pair.Second) _items.Add(new ObjectListItem(_items.Count, values));
		}

		private string Link(string sArgument, string sText)
		{
			return "<a href=\"" + HttpUtility.HtmlAttributeEncode(MobilePage.GetPostBackUrl(this, sArgument)) + "\">" + HttpUtility.HtmlEncode(sText) + "</a>";
		}

		protected override void Render(HtmlTextWriter writer)
		{
			if (SelectedIndex >= 0 && SelectedIndex < _items.Count)
			{
				ObjectListItem item = _items[SelectedIndex];
				foreach (ObjectListField field in _fields)
				{
					if (field.Visible) writer.Write(HttpUtility.HtmlEncode((field.Title ?? field.DataField) + ": " + item[field.DataField]) + "<br />\n");
				}
				foreach (ObjectListCommand command in _commands) writer.Write(Link("cmd:" + command.Name, command.Text ?? command.Name) + "<br />\n");
				// The Back text is fixed here; ASP.NET's ObjectList takes it from BackCommandText.
				writer.Write(Link("back", "Back") + "<br />\n");
				return;
			}
			string[] asColumns = TableFields.Split(new char[] {';'}, StringSplitOptions.RemoveEmptyEntries);
			string sLabel = LabelField.Length > 0 ? LabelField : (_fields.Count > 0 ? _fields[0].DataField : "");
			foreach (ObjectListItem item in _items)
			{
				writer.Write(Link("show:" + item.Index, item[sLabel] ?? ""));
				foreach (string sColumn in asColumns)
				{
					if (sColumn != sLabel) writer.Write(" | " + HttpUtility.HtmlEncode(item[sColumn] ?? ""));
				}
				writer.Write("<br />\n");
			}
		}
	}
}
