// Stand-in for the host editor's driver SDK: the tag, data type and scope lists of the tag-file
// editor.
using System;
using System.Collections;
using System.Windows.Forms;
using BradeVel.UI.Control;

namespace BradeVel.BaseClasses.EditDriver.TagData.Control.VirtualMode
{
	public class TAGLISTVIEW_PAGE_INFO
	{
		public enum KIND
		{
			TAG, DATATYPE, SCOPE,
			// the older SDK's name
			eTAGPAGE = TAG
		}
	}

	public class TagListViewControl : UserControl
	{
		protected internal TabControl _TagListViewTab = new TabControl { Name = "_TagListViewTab", Dock = DockStyle.Fill };
		protected internal TabPage _TagPage = new TabPage("Tags");
		protected internal TabPage _DataTypePage = new TabPage("Data types");
		protected internal TabPage _ScopePage = new TabPage("Scopes");
		protected internal TreeListView _TagView = new TreeListView { Name = "_TagView", Dock = DockStyle.Fill };
		protected ColumnHeader _NameCHeaderInTag = new ColumnHeader { Text = "Name", Width = 140 };
		protected ColumnHeader _DataTypeCHeaderInTag = new ColumnHeader { Text = "Type", Width = 80 };
		private readonly TreeListView _DataTypeView = new TreeListView { Dock = DockStyle.Fill };
		private readonly TreeListView _ScopeView = new TreeListView { Dock = DockStyle.Fill };
		private TreeListViewItemComparer[] _Comparers;
		private bool[] _SelectFamily;

		public TagListViewControl()
		{
			_TagView.Columns.AddRange(new ColumnHeader[] { _NameCHeaderInTag, _DataTypeCHeaderInTag });
			_DataTypeView.Columns.Add("Name", 140);
			_ScopeView.Columns.Add("Name", 140);
			_TagPage.Controls.Add(_TagView);
			_DataTypePage.Controls.Add(_DataTypeView);
			_ScopePage.Controls.Add(_ScopeView);
			_TagListViewTab.TabPages.AddRange(new TabPage[] { _TagPage, _DataTypePage, _ScopePage });
			Controls.Add(_TagListViewTab);
		}

		public TreeListViewItemComparer[] TagViewComparer
		{
			get { return _Comparers; }
			set { _Comparers = value; SortTags(); }
		}

		internal void SortTags()
		{
			if (_Comparers != null && _Comparers.Length > 0) _TagView.Sort(_Comparers[0]);
		}

		public virtual void Initialize(IDriverAPIs DrvAPIs, UInt16 model)
		{
			Initialize(DrvAPIs, model, null, null);
		}

		/// <summary>isCheckedView: check boxes on a page's list; isSelectFamilyItems: a selected parent row selects its children.</summary>
		public virtual void Initialize(IDriverAPIs DrvAPIs, UInt16 model, bool[] isCheckedView, bool[] isSelectFamilyItems)
		{
			TreeListView[] views = { _TagView, _DataTypeView, _ScopeView };
			for (int i = 0; i < views.Length; i++)
				views[i].CheckBoxes = isCheckedView != null && i < isCheckedView.Length && isCheckedView[i];
			_SelectFamily = isSelectFamilyItems;
		}

		protected internal virtual string[] TagInfoToAdditionalViewItem(TagInfo tagInfo, object addressInfo) { return null; }

		public TAGLISTVIEW_PAGE_INFO.KIND GetCurrentPage()
		{
			return (TAGLISTVIEW_PAGE_INFO.KIND)Math.Max(0, _TagListViewTab.SelectedIndex);
		}

		public TabPage GetTabPage(TAGLISTVIEW_PAGE_INFO.KIND kind)
		{
			return _TagListViewTab.TabPages[(int)kind];
		}

		public TreeListView GetTreeListView(TAGLISTVIEW_PAGE_INFO.KIND kind)
		{
			switch (kind)
			{
				case TAGLISTVIEW_PAGE_INFO.KIND.DATATYPE: return _DataTypeView;
				case TAGLISTVIEW_PAGE_INFO.KIND.SCOPE: return _ScopeView;
			}
			return _TagView;
		}

		public SelectedTreeListViewItemCollection SelectedTagInfo()
		{
			ArrayList items = new ArrayList();
			bool family = _SelectFamily != null && _SelectFamily.Length > 0 && _SelectFamily[0];
			foreach (TreeListViewItem item in _TagView.Items)
				if (item.Selected || (family && item.Parent != null && item.Parent.Selected)) items.Add(item);
			return new SelectedTreeListViewItemCollection(items);
		}

		/// <summary>Lists the file's data types and scopes on their pages.</summary>
		internal void ShowNames(TagFile file)
		{
			_DataTypeView.Items.Clear();
			foreach (TagDataType dataType in file.DataTypes) _DataTypeView.Items.Add(new TreeListViewItem(new string[] { dataType.Name }, null));
			_ScopeView.Items.Clear();
			foreach (ScopeInfo scope in file.Scopes) _ScopeView.Items.Add(new TreeListViewItem(new string[] { scope.Name }, null));
		}
	}
}
