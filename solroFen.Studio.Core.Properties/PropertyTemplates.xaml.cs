/*
 * Code-behind of the template dictionary that writes slider values to ValuePropertyViewModel.Value
 * as an int. While a thumb drag is under way, value changes are ignored and the value is written
 * once when the drag completes. Changes made without a drag, such as clicks or keys, are written
 * each time.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace solroFen.Studio.Core.Properties
{
    public partial class PropertyTemplates : ResourceDictionary
    {
        /// <summary>
        /// One flag shared by every slider that uses these handlers.
        /// </summary>
        private bool _dragStarted;

        private void Slider_DragStarted(object sender, DragStartedEventArgs e)
        {
            _dragStarted = true;
        }

        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (sender is not Slider slider)
            {
                return;
            }

            if (!slider.IsInitialized)
            {
                return;
            }

            if (_dragStarted)
            {
                return;
            }

            UpdateValue(slider);
        }

        private void Slider_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            if (sender is not Slider slider)
            {
                return;
            }

            if (!slider.IsInitialized)
            {
                return;
            }

            UpdateValue(slider);
            _dragStarted = false;
        }

        private void UpdateValue(Slider slider)
        {
            if (slider.DataContext is ValuePropertyViewModel vm)
            {
                // The cast truncates toward zero, so 3.7 is stored as 3.
                vm.Value = (int)slider.Value;
            }
        }
    }
}
