/*
 * Binding helpers for the grid columns: each finds a property's binding expression on an element
 * and pushes the value to the source or pulls it to the target.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;

namespace TorriMex.iBolt.DataGrid
{
        internal static class iBDataGridHelper
        {
            /// <summary>
            /// Returns null for a null element, so callers check only the result.
            /// </summary>
            internal static BindingExpression GetBindingExpression(FrameworkElement element, DependencyProperty dp)
            {
                if (element != null)
                {
                    return element.GetBindingExpression(dp);
                }

                return null;
            }

            internal static void UpdateSource(FrameworkElement element, DependencyProperty dp)
            {
                BindingExpression binding = GetBindingExpression(element, dp);
                // No binding on the property means nothing to write, so the call does nothing.
                if (binding != null)
                {
                    binding.UpdateSource();
                }
            }

            internal static void UpdateTarget(FrameworkElement element, DependencyProperty dp)
            {
                BindingExpression binding = GetBindingExpression(element, dp);
                if (binding != null)
                {
                    binding.UpdateTarget();
                }
            }
        }
}
