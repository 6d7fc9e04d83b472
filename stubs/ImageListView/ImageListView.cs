// Stand-in for the third-party ImageListView control that the project's designer serializer
// (006 Controls/ImgListView/ImageListViewSerializer.cs) names: a list view with column headers.
using System.Collections.Generic;
using System.Windows.Forms;

namespace WelviVio.Controls.ImgListView
{
    public enum ColumnType { Name, FileSize, DateModified, Dimensions }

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
    }
}
