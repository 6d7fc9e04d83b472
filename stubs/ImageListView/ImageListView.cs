// Stand-in for the third-party ImageListView control that the project's designer serializer
// (006 Controls/ImgListView/ImageListViewSerializer.cs) names: a list view with column headers;
// 022's equipment layout dialog fills it with image files (an item's text is the file's name
// without extension), sorts them by text, selects them and hears their clicks.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace WelviVio.Controls.ImgListView
{
    public enum ColumnType { Name, FileSize, DateModified, Dimensions }

    /// <summary>
    /// Paints nothing and loads no images, unlike the real control, which draws a thumbnail for
    /// each item. Here an item is clicked only through a call to OnItemClick.
    /// </summary>
    public class ImageListView : Control
    {
        public class ImageListViewColumnHeader
        {
            public ImageListViewColumnHeader(ColumnType type, int displayIndex, bool visible)
            {
                Type = type;
                DefaultText = type.ToString();
                Text = DefaultText;
                DisplayIndex = displayIndex;
                Visible = visible;
            }

            public ColumnType Type { get; }
            public string DefaultText { get; }
            public string Text { get; set; }
            public int Width { get; set; } = 100;
            public int DisplayIndex { get; set; }
            public bool Visible { get; set; }
        }

        public ImageListView()
        {
            foreach (ColumnType type in new[] { ColumnType.Name, ColumnType.FileSize, ColumnType.DateModified, ColumnType.Dimensions })
                Columns.Add(new ImageListViewColumnHeader(type, Columns.Count, Columns.Count < 4));
        }

        public List<ImageListViewColumnHeader> Columns { get; } = new List<ImageListViewColumnHeader>();

        public ImageListViewItemCollection Items { get; } = new ImageListViewItemCollection();
        public Size ThumbnailSize { get; set; }
        public Image DefaultImage { get; set; }
        public Image ErrorImage { get; set; }
        public Font HeaderFont { get; set; }
        public SortOrder SortOrder { get; set; }
        public ImageListViewRenderer Renderer { get; private set; }
        public event ItemClickEventHandler ItemClick;

        public void SetRenderer(ImageListViewRenderer renderer)
        {
            Renderer = renderer;
        }

        /// <summary>Orders the items by text, as SortOrder says.</summary>
        public void Sort()
        {
            if (SortOrder == SortOrder.None) return;
            List<ImageListViewItem> sorted = Items.OrderBy(item => item.Text, StringComparer.CurrentCulture).ToList();
            if (SortOrder == SortOrder.Descending) sorted.Reverse();
            Items.Clear();
            foreach (ImageListViewItem item in sorted) Items.Add(item);
        }

        /// <summary>What a click on an item raises.</summary>
        public void OnItemClick(ImageListViewItem item)
        {
            item.Selected = true;
            ItemClick?.Invoke(this, new ItemClickEventArgs(item));
        }

        public class ImageListViewRenderer
        {
        }
    }

    public class ImageListViewItem
    {
        public ImageListViewItem(string fileName)
        {
            FileName = fileName;
            Text = Path.GetFileNameWithoutExtension(fileName.Replace('\\', '/'));
        }

        public string FileName { get; }
        public string Text { get; set; }
        public bool Selected { get; set; }
        public int Index { get; internal set; }
    }

    public class ImageListViewItemCollection : IEnumerable<ImageListViewItem>
    {
        private readonly List<ImageListViewItem> m_Items = new List<ImageListViewItem>();

        public int Count => m_Items.Count;
        public ImageListViewItem this[int index] => m_Items[index];

        public void Add(string fileName)
        {
            Add(new ImageListViewItem(fileName));
        }

        public void Add(ImageListViewItem item)
        {
            item.Index = m_Items.Count;
            m_Items.Add(item);
        }

        public void Clear()
        {
            m_Items.Clear();
        }

        public IEnumerator<ImageListViewItem> GetEnumerator() => m_Items.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(ImageListViewItem item)
        {
            Item = item;
        }

        public ImageListViewItem Item { get; }
    }
}

namespace WelviVio.Controls.ImgListView.ImageListViewRenderers
{
    /// <summary>Draws the thumbnails scaled by the zoom ratio; here it only keeps the ratio.</summary>
    public class ZoomingRenderer : ImageListView.ImageListViewRenderer
    {
        public ZoomingRenderer(float zoomRatio)
        {
            ZoomRatio = zoomRatio;
        }

        public float ZoomRatio { get; }
    }
}
