// Stand-in for ObjectListView (BrightIdeasSoftware): a plain ListView with one row per object; each
// OLVColumn shows the object's property or field named by AspectName.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public class OLVColumn : ColumnHeader
    {
        public string AspectName { get; set; }
        public bool FillsFreeSpace { get; set; }
        public Rectangle? CellPadding { get; set; }

        /// <summary>
        /// Only one member name is looked up; a dotted AspectName, which ObjectListView follows
        /// part by part, gives an empty cell here.
        /// </summary>
        internal string GetStringValue(object row)
        {
            if (row == null || string.IsNullOrEmpty(AspectName)) return "";
            const BindingFlags f = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            PropertyInfo p = row.GetType().GetProperty(AspectName, f);
            object v = p != null ? p.GetValue(row, null) : row.GetType().GetField(AspectName, f)?.GetValue(row);
            return v == null ? "" : v.ToString();
        }
    }

    public class OLVListItem : ListViewItem
    {
        public OLVListItem(object rowObject) { RowObject = rowObject; }
        public object RowObject { get; }
    }

    public class ObjectListView : ListView, ISupportInitialize
    {
        public enum ColumnSelectBehaviour { None, InlineMenu, Submenu, ModelDialog }

        public List<OLVColumn> AllColumns { get; } = new List<OLVColumn>();
        public ColumnSelectBehaviour SelectColumnsOnRightClickBehaviour { get; set; }
        public bool HeaderUsesThemes { get; set; }
        public bool HeaderWordWrap { get; set; }
        public Color HighlightBackgroundColor { get; set; }
        public Color HighlightForegroundColor { get; set; }
        public bool IncludeColumnHeadersInCopy { get; set; }
        public int RowHeight { get; set; }
        public bool ShowImagesOnSubItems { get; set; }
        public bool UseSubItemCheckBoxes { get; set; }
        public bool UseExplorerTheme { get; set; }
        public bool UseFiltering { get; set; }
        // Kept apart from ListView.VirtualMode: rows are always real items here.
        public new bool VirtualMode { get; set; }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        public OLVListItem SelectedItem => Items.Cast<OLVListItem>().FirstOrDefault(i => i.Selected);

        public int GetItemCount() => Items.Count;

        public void AddObject(object modelObject) => AddObjects(new[] { modelObject });

        public void AddObjects(ICollection modelObjects)
        {
            BeginUpdate();
            foreach (object o in modelObjects)
            {
                var item = new OLVListItem(o);
                Fill(item);
                Items.Add(item);
            }
            EndUpdate();
        }

        public void RefreshObject(object modelObject)
        {
            foreach (OLVListItem item in Items)
                if (ReferenceEquals(item.RowObject, modelObject)) Fill(item);
        }

        void Fill(OLVListItem item)
        {
            var cols = Columns.OfType<OLVColumn>().ToList();
            for (int i = 0; i < cols.Count; i++)
            {
                string text = cols[i].GetStringValue(item.RowObject);
                if (i == 0) item.Text = text;
                else if (i < item.SubItems.Count) item.SubItems[i].Text = text;
                else item.SubItems.Add(text);
            }
        }

        /// <summary>
        /// Only the first fill column grows here, never below 60; ObjectListView shares free space
        /// among all fill columns.
        /// </summary>
        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            var fill = Columns.OfType<OLVColumn>().FirstOrDefault(c => c.FillsFreeSpace);
            if (fill == null) return;
            int others = Columns.Cast<ColumnHeader>().Where(c => c != fill).Sum(c => c.Width);
            fill.Width = System.Math.Max(60, ClientSize.Width - others);
        }
    }

    public class FastObjectListView : ObjectListView { }
}
