// Replacement for the shared WPF controls library: element tree helpers.
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace WPFCommonControls.ExtensionMethods
{
    /// <summary>
    /// Walks up the element tree.
    /// </summary>
    public static class DependencyObjectExtensions
    {
        /// <summary>
        /// The nearest ancestor of type T (visual parents first, else logical), or null.
        /// </summary>
        public static T FindVisualAncestor<T>(this DependencyObject element) where T : DependencyObject
        {
            var current = GetParent(element);
            while (current != null && !(current is T))
            {
                current = GetParent(current);
            }

            return current as T;
        }

        private static DependencyObject GetParent(DependencyObject element)
        {
            var visualParent = element is Visual || element is Visual3D ? VisualTreeHelper.GetParent(element) : null;
            return visualParent ?? LogicalTreeHelper.GetParent(element);
        }
    }
}
