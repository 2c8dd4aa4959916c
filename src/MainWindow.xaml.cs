/*
 * Fills a grid with three sample rows and lets the user reorder them by dragging one row onto
 * another. Drag start records the source row and its data index and turns off alternate-row
 * shading. Drag enter and drag over find the target row's highlight border and index, then draw a
 * line on the side where the item will land. Drop moves the item to the target index and turns
 * shading back on. The handlers share their state through fields, so each one relies on the values
 * the earlier events of the same drag left behind.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Infragistics.Windows.DataPresenter;
using Infragistics.DragDrop;

namespace DragDrop
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Row presenter where the current drag started; Drop reads it to get the item to move.
        /// </summary>
        private DataRecordPresenter draggedRow;

        /// <summary>
        /// Set on every drag over and used there only to read the target's data index.
        /// </summary>
        private DataRecordPresenter dragOver;

        /// <summary>
        /// Data index of the dragged item, captured at drag start and compared with overIndex by
        /// SetBorder.
        /// </summary>
        private int currentIndex;

        /// <summary>
        /// Data index of the row under the pointer, updated on each drag over; Drop uses it as the
        /// insertion index and skips the move when it is negative.
        /// </summary>
        private int overIndex;

        /// <summary>
        /// Border inside the current target row that shows the drop line; when it is null,
        /// SetBorder and ResetBorder change nothing.
        /// </summary>
        private Border dropHighlightBorder;

        public MainWindow()
        {
            // Must run first so that dgTable exists before items are added to it.
            InitializeComponent();

            // Populate the query results
            dgTable.DataItems.Add(new Item
            {
                Action = "Action 1",
                Player1 = "Player 1",
                Player2 = "Player 2",
                Team1 = "1",
                Team2 = "2",
                Period = 1,
                In = 12,
                Out = 35,
                Timecode = "00:12:34.12",
                Time = 47,
                Export = true,
                ActionType = "TestType",
                Frame = 12035,
                FrameOut = 12095,
                InValue = 10.4d,
                OutValue = 5.67d,
                ProjectPath = @"c:\",
                VideoFilePath = "",
                VideoSyncPath = "",
                Font = null
            });

            // Differs from the first item only in Action.
            dgTable.DataItems.Add(new Item
            {
                Action = "Action 2",
                Player1 = "Player 1",
                Player2 = "Player 2",
                Team1 = "1",
                Team2 = "2",
                Period = 1,
                In = 12,
                Out = 35,
                Timecode = "00:12:34.12",
                Time = 47,
                Export = true,
                ActionType = "TestType",
                Frame = 12035,
                FrameOut = 12095,
                InValue = 10.4d,
                OutValue = 5.67d,
                ProjectPath = @"c:\",
                VideoFilePath = "",
                VideoSyncPath = "",
                Font = null
            });

            dgTable.DataItems.Add(new Item
            {
                Action = "Action 3",
                Player1 = "Player 1",
                Player2 = "Player 2",
                Team1 = "1",
                Team2 = "2",
                Period = 1,
                In = 12,
                Out = 35,
                Timecode = "00:12:34.12",
                Time = 47,
                Export = true,
                ActionType = "TestType",
                Frame = 12035,
                FrameOut = 12095,
                InValue = 10.4d,
                OutValue = 5.67d,
                ProjectPath = @"c:\",
                VideoFilePath = "",
                VideoSyncPath = "",
                Font = null
            });
        }


        #region .:.DragDrop.:.
        private void DragSource_Drop(object sender, DropEventArgs e)
        {
            ResetBorder();

            // Move item
            if (overIndex >= 0)
            {
                // The as-cast gives null for a data item that is not an Item, and then nothing is
                // moved.
                Item item = draggedRow.DataRecord.DataItem as Item;
                if (item != null)
                {
                    // Remove then Insert at overIndex: with A,B,C, dragging A (0) onto C (2) gives
                    // B,C then B,C,A, so A lands after C; dragging C (2) onto A (0) gives A,B then
                    // C,A,B, so C lands before A, matching the line SetBorder drew.
                    dgTable.DataItems.Remove(item);
                    dgTable.DataItems.Insert(overIndex, item);

                    // Makes the moved item the active record.
                    dgTable.ActiveDataItem = item;
                }
            }

            // Reset alternate records highlighting
            dgTable.FieldLayoutSettings.HighlightAlternateRecords = true;
        }

        private void DragSource_DragStart(object sender, DragDropStartEventArgs e)
        {
            // e.DragSource can be an element inside the row, so the code walks up the tree to the
            // row presenter.
            draggedRow = Infragistics.Windows.Utilities.GetAncestorFromType(e.DragSource, typeof(DataRecordPresenter), false) as DataRecordPresenter;

            // Only data records can be dragged; for any other record the drag is cancelled.
            if (draggedRow.DataRecord.IsDataRecord)
            {
                // Turn off alternate records highlighting
                dgTable.FieldLayoutSettings.HighlightAlternateRecords = false;

                currentIndex = draggedRow.DataRecord.DataItemIndex;
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void CardPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the press as handled stops ordinary handlers further along the routed event
            // from running for it.
            e.Handled = true;
        }

        private void DragSource_DragOver(object sender, DragDropMoveEventArgs e)
        {
            dragOver = Infragistics.Windows.Utilities.GetAncestorFromType(e.DropTarget, typeof(DataRecordPresenter), false) as DataRecordPresenter;

            overIndex = dragOver.DataRecord.DataItemIndex;
			
            SetBorder();
        }

        private void DragSource_DragEnter(object sender, DragDropCancelEventArgs e)
        {
            // The name must match the Border in the row template in MainWindow.xaml; if it is not
            // found, dropHighlightBorder is null and no line is shown.
            dropHighlightBorder = Infragistics.Windows.Utilities.GetDescendantFromName(e.DropTarget, "DropHighlightBorder") as Border;

            // This handler does not update overIndex, so SetBorder compares against the index from
            // the most recent drag over.
            SetBorder();
        }

        private void SetBorder()
        {
            // Dropping a row on itself leaves the order unchanged, so no line is drawn.
            if (currentIndex == overIndex)
            {
                ResetBorder();
            }
            else
            {
                if (dropHighlightBorder != null)
                {
                    dropHighlightBorder.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#72FF0000"));
                    // A 5-pixel bottom edge when moving down and a top edge when moving up; for 0
                    // onto 2 the line appears under the target, where Drop puts the item.
                    dropHighlightBorder.BorderThickness = currentIndex < overIndex ? new Thickness(0, 0, 0, 5) : new Thickness(0, 5, 0, 0);
                }
            }
        }

        private void ResetBorder()
        {
            if (dropHighlightBorder != null)
            {
                // Only the brush is reset; the thickness stays as set but cannot be seen while the
                // brush is transparent.
                dropHighlightBorder.BorderBrush = Brushes.Transparent;
            }
        }

        private void DragSource_DragLeave(object sender, DragDropEventArgs e)
        {
            // Clears the line when the pointer leaves a target; the next drag enter looks up that
            // target's border again.
            ResetBorder();
        }
        #endregion //.:.DragDrop.:.




        /// <summary>
        /// Row type shown in the grid; Drop moves only instances of this type.
        /// </summary>
        public class Item
        {
            public string Action { get; set; }

            public string Player1 { get; set; }

            public string Player2 { get; set; }

            public string Team1 { get; set; }

            public string Team2 { get; set; }

            public int Period { get; set; }

            public int In { get; set; }

            public int Out { get; set; }

            public string Timecode { get; set; }

            public int Time { get; set; }

            public bool Export { get; set; }

            public string ActionType { get; set; }

            public int Frame { get; set; }

            public int FrameOut { get; set; }

            public double InValue { get; set; }

            public double OutValue { get; set; }

            public string ProjectPath { get; set; }

            public string VideoFilePath { get; set; }

            public string VideoSyncPath { get; set; }

            public object Font { get; set; }
        }
    }
}
