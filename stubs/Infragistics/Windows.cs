// Stand-in for the Infragistics controls: CardPanel, Utilities, and the XAML namespaces the window declares.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://infragistics.com/DataPresenter", "Infragistics.Windows.DataPresenter")]
[assembly: XmlnsDefinition("http://infragistics.com/Windows", "Infragistics.Windows")]
[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.DragDrop")]

namespace Infragistics.Windows
{
    /// <summary>
    /// Lays each child out over its whole area. Its transparent background lets a drag find the card
    /// anywhere on it, not only over its text.
    /// </summary>
    public class CardPanel : Panel
    {
        public CardPanel()
        {
            Background = Brushes.Transparent;
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            Size size = new Size();
            foreach (UIElement child in InternalChildren)
            {
                child.Measure(availableSize);
                size.Width = Math.Max(size.Width, child.DesiredSize.Width);
                size.Height = Math.Max(size.Height, child.DesiredSize.Height);
            }
            return size;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            foreach (UIElement child in InternalChildren)
            {
                child.Arrange(new Rect(finalSize));
            }
            return finalSize;
        }
    }

    public static class Utilities
    {
        /// <summary>
        /// The element itself or its nearest visual ancestor of the given type; of exactly that type
        /// unless subclasses are allowed.
        /// </summary>
        public static DependencyObject GetAncestorFromType(DependencyObject descendant, Type type, bool allowSubclasses)
        {
            for (DependencyObject d = descendant; d != null; d = VisualTreeHelper.GetParent(d))
            {
                if (allowSubclasses ? type.IsInstanceOfType(d) : d.GetType() == type)
                {
                    return d;
                }
            }
            return null;
        }

        /// <summary>
        /// The first element below the given one in the visual tree, depth first, with that Name.
        /// </summary>
        public static FrameworkElement GetDescendantFromName(DependencyObject parent, string name)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                FrameworkElement element = child as FrameworkElement;
                if (element != null && element.Name == name)
                {
                    return element;
                }
                FrameworkElement found = GetDescendantFromName(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
