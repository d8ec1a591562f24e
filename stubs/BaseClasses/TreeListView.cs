// Stand-in for the host editor's UI library (BradeVel.UI.Control): a list view whose rows can
// have child rows.
using System;
using System.Collections;
using System.Windows.Forms;

namespace BradeVel.UI.Control
{
	public class TreeListView : ListView
	{
		private int _Suspended;

		public TreeListView()
		{
			View = View.Details;
			FullRowSelect = true;
			HideSelection = false;
		}

		public void SuspendEvent() { _Suspended++; }
		public void ResumeEvent() { if (_Suspended > 0) _Suspended--; }

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			if (_Suspended == 0) base.OnSelectedIndexChanged(e);
		}

		/// <summary>Puts the rows in order: each parent sorted, its children sorted under it.</summary>
		internal void Sort(IComparer comparer)
		{
			ArrayList parents = new ArrayList();
			Hashtable children = new Hashtable();
			foreach (TreeListViewItem item in Items)
			{
				if (item.Parent == null) { parents.Add(item); continue; }
				if (children[item.Parent] == null) children[item.Parent] = new ArrayList();
				((ArrayList)children[item.Parent]).Add(item);
			}
			parents.Sort(comparer);
			BeginUpdate();
			Items.Clear();
			foreach (TreeListViewItem parent in parents)
			{
				Items.Add(parent);
				ArrayList list = (ArrayList)children[parent];
				if (list == null) continue;
				list.Sort(comparer);
				foreach (TreeListViewItem child in list) Items.Add(child);
			}
			EndUpdate();
		}
	}

	public class TreeListViewItem : ListViewItem
	{
		// Mono's ListViewSubItem.ToString() is not the cell's text; this one is.
		private class Cell : ListViewSubItem
		{
			public Cell(string text) { Text = text; }
			public override string ToString() { return Text; }
		}

		public TreeListViewItem(string[] cells, TreeListViewItem parent) : base(cells)
		{
			SubItems[0] = new Cell(cells[0]);
			Parent = parent;
			if (parent != null) IndentCount = 1;
		}

		public TreeListViewItem Parent { get; private set; }
	}

	public class SelectedTreeListViewItemCollection : IEnumerable
	{
		private readonly ArrayList _Items;

		internal SelectedTreeListViewItemCollection(ArrayList items) { _Items = items; }

		public int Count { get { return _Items.Count; } }
		public IEnumerator GetEnumerator() { return _Items.GetEnumerator(); }
	}

	public class TreeListViewItemComparer : IComparer
	{
		private readonly SortOrder _Order;
		private readonly int _Column;

		public TreeListViewItemComparer(SortOrder order, int column)
		{
			_Order = order;
			_Column = column;
		}

		public int Compare(object x, object y)
		{
			ListViewItem a = (ListViewItem)x, b = (ListViewItem)y;
			string ta = _Column < a.SubItems.Count ? a.SubItems[_Column].Text : "";
			string tb = _Column < b.SubItems.Count ? b.SubItems[_Column].Text : "";
			int result = string.Compare(ta, tb, StringComparison.OrdinalIgnoreCase);
			return _Order == SortOrder.Descending ? -result : result;
		}
	}
}
