// Stand-in for the Infragistics controls: drag-and-drop between elements that carry a DragSource.
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Infragistics.DragDrop
{
    public class DragDropEventArgs : EventArgs
    {
        internal DragDropEventArgs(UIElement dragSource, UIElement dropTarget)
        {
            DragSource = dragSource;
            DropTarget = dropTarget;
        }

        /// <summary>The element being dragged.</summary>
        public UIElement DragSource { get; }

        /// <summary>The element under the pointer.</summary>
        public UIElement DropTarget { get; }
    }

    public class DragDropCancelEventArgs : DragDropEventArgs
    {
        internal DragDropCancelEventArgs(UIElement dragSource, UIElement dropTarget) : base(dragSource, dropTarget) { }

        public bool Cancel { get; set; }
    }

    public class DragDropStartEventArgs : DragDropCancelEventArgs
    {
        internal DragDropStartEventArgs(UIElement dragSource) : base(dragSource, null) { }
    }

    public class DragDropMoveEventArgs : DragDropEventArgs
    {
        internal DragDropMoveEventArgs(UIElement dragSource, UIElement dropTarget) : base(dragSource, dropTarget) { }
    }

    public class DropEventArgs : DragDropEventArgs
    {
        internal DropEventArgs(UIElement dragSource, UIElement dropTarget) : base(dragSource, dropTarget) { }
    }

    /// <summary>
    /// Set on an element through DragDropManager.DragSource: whether it can be dragged and dropped on,
    /// and the events of a drag.
    /// </summary>
    public class DragSource
    {
        public bool IsDraggable { get; set; }

        public bool IsDropTarget { get; set; }

        public event EventHandler<DragDropStartEventArgs> DragStart;

        public event EventHandler<DragDropCancelEventArgs> DragEnter;

        public event EventHandler<DragDropMoveEventArgs> DragOver;

        public event EventHandler<DragDropEventArgs> DragLeave;

        public event EventHandler<DropEventArgs> Drop;

        internal void OnDragStart(DragDropStartEventArgs e) => DragStart?.Invoke(this, e);

        internal void OnDragEnter(DragDropCancelEventArgs e) => DragEnter?.Invoke(this, e);

        internal void OnDragOver(DragDropMoveEventArgs e) => DragOver?.Invoke(this, e);

        internal void OnDragLeave(DragDropEventArgs e) => DragLeave?.Invoke(this, e);

        internal void OnDrop(DropEventArgs e) => Drop?.Invoke(this, e);
    }

    /// <summary>
    /// Drives a drag with the mouse: a left-button press on an element whose DragSource is draggable,
    /// then a move past the system's drag distance, starts it; while the button is held, elements
    /// whose DragSource is a drop target are entered, moved over and left; releasing over one drops.
    /// </summary>
    public static class DragDropManager
    {
        public static readonly DependencyProperty DragSourceProperty = DependencyProperty.RegisterAttached(
            "DragSource", typeof(DragSource), typeof(DragDropManager), new PropertyMetadata(null, OnDragSourceChanged));

        private static UIElement pressed;

        private static Point pressPoint;

        private static bool dragging;

        private static UIElement target;

        public static DragSource GetDragSource(DependencyObject element) => (DragSource)element.GetValue(DragSourceProperty);

        public static void SetDragSource(DependencyObject element, DragSource value) => element.SetValue(DragSourceProperty, value);

        private static void OnDragSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UIElement element = d as UIElement;
            if (element != null && e.OldValue == null)
            {
                // Preview events, since an element inside may mark the mouse-down handled.
                element.PreviewMouseLeftButtonDown += OnMouseDown;
                element.PreviewMouseMove += OnMouseMove;
                element.PreviewMouseLeftButtonUp += OnMouseUp;
            }
        }

        private static void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            UIElement element = (UIElement)sender;
            DragSource source = GetDragSource(element);
            if (source != null && source.IsDraggable)
            {
                pressed = element;
                pressPoint = e.GetPosition(element);
            }
        }

        private static void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (sender != pressed)
            {
                return;
            }
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                EndDrag();
                return;
            }
            if (!dragging)
            {
                Vector moved = e.GetPosition(pressed) - pressPoint;
                if (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance
                    && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
                {
                    return;
                }
                DragDropStartEventArgs start = new DragDropStartEventArgs(pressed);
                GetDragSource(pressed).OnDragStart(start);
                if (start.Cancel)
                {
                    pressed = null;
                    return;
                }
                // Capture, so that the dragged element hears every move until the button is released.
                dragging = true;
                pressed.CaptureMouse();
            }

            UIElement over = DropTargetAt(e);
            if (over != target)
            {
                if (target != null)
                {
                    GetDragSource(target).OnDragLeave(new DragDropEventArgs(pressed, target));
                }
                target = over;
                if (target != null)
                {
                    DragDropCancelEventArgs enter = new DragDropCancelEventArgs(pressed, target);
                    GetDragSource(target).OnDragEnter(enter);
                    if (enter.Cancel)
                    {
                        target = null;
                    }
                }
            }
            if (target != null)
            {
                GetDragSource(target).OnDragOver(new DragDropMoveEventArgs(pressed, target));
            }
        }

        private static void OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (sender == pressed)
            {
                if (dragging && target != null)
                {
                    GetDragSource(target).OnDrop(new DropEventArgs(pressed, target));
                }
                EndDrag();
            }
        }

        private static void EndDrag()
        {
            UIElement element = pressed;
            pressed = null;
            target = null;
            dragging = false;
            element?.ReleaseMouseCapture();
        }

        /// <summary>
        /// The nearest element at the pointer, or above it in the visual tree, whose DragSource is a drop target.
        /// </summary>
        private static UIElement DropTargetAt(MouseEventArgs e)
        {
            Window window = Window.GetWindow(pressed);
            HitTestResult hit = VisualTreeHelper.HitTest(window, e.GetPosition(window));
            for (DependencyObject d = hit?.VisualHit; d != null; d = VisualTreeHelper.GetParent(d))
            {
                DragSource source = GetDragSource(d);
                if (source != null && source.IsDropTarget)
                {
                    return d as UIElement;
                }
            }
            return null;
        }
    }
}
