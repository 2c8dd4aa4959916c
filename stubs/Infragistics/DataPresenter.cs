// Stand-in for the Infragistics controls: a data grid that shows one DataRecordPresenter per item.
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
    public class XamDataGrid : ItemsControl
    {
        public ItemCollection DataItems => Items;

        public object ActiveDataItem { get; set; }

        public FieldLayoutSettings FieldLayoutSettings { get; } = new FieldLayoutSettings();

        protected override DependencyObject GetContainerForItemOverride() => new DataRecordPresenter();

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            DataRecordPresenter presenter = (DataRecordPresenter)element;
            presenter.DataRecord = new DataRecord(this, item);
            // The item's public property values on one line.
            presenter.SetValue(DataRecordPresenter.RecordContentAreaProperty,
                string.Join("  ", item.GetType().GetProperties().Select(p => p.GetValue(item))));
        }
    }

    public class FieldLayoutSettings
    {
        public bool HighlightAlternateRecords { get; set; } = true;
    }

    /// <summary>
    /// One row of the grid; the window's implicit Style gives its template.
    /// </summary>
    public class DataRecordPresenter : Control
    {
        public static readonly DependencyProperty HeaderContentProperty =
            DependencyProperty.Register("HeaderContent", typeof(object), typeof(DataRecordPresenter));

        public static readonly DependencyProperty RecordContentAreaProperty =
            DependencyProperty.Register("RecordContentArea", typeof(object), typeof(DataRecordPresenter));

        public object HeaderContent => GetValue(HeaderContentProperty);

        public object RecordContentArea => GetValue(RecordContentAreaProperty);

        public DataRecord DataRecord { get; internal set; }
    }

    public class DataRecord
    {
        private readonly ItemsControl owner;

        internal DataRecord(ItemsControl owner, object dataItem)
        {
            this.owner = owner;
            DataItem = dataItem;
        }

        public object DataItem { get; }

        public bool IsDataRecord => true;

        /// <summary>
        /// The item's current position in the grid's items, so it follows a move.
        /// </summary>
        public int DataItemIndex => owner.Items.IndexOf(DataItem);
    }
}
