/*
 * Picks a data template for each option view model by its runtime type. The templates are supplied
 * through the settable properties. Types are tested in a fixed order and the first match wins, so
 * a subclass of an earlier-tested type would get that earlier template. Items that match none of
 * the seven types get null.
 */
using CamtasiaRecorder.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace CamtasiaRecorder.Views
{
    public class OptionsTemplateSelector : DataTemplateSelector
    {
        public DataTemplate RecordingSavePreferenceTemplate { get; set; }

        public DataTemplate FolderSelectionTemplate { get; set; }

        public DataTemplate WorkflowTemplate { get; set; }

        public DataTemplate ShortcutsTemplate { get; set; }

        public DataTemplate ScreenOptionsTemplate { get; set; }

        public DataTemplate CameraOptionsTemplate { get; set; }

        public DataTemplate NoCameraOptionsTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // as yields null for any item that is not a RecorderOptionViewModel. Every is test
            // below is then false, so such items fall through to null.
            var optionViewModel = item as RecorderOptionViewModel;
            if (optionViewModel is RecordingSavePreferenceViewModel)
            {
                return RecordingSavePreferenceTemplate;
            }
            else if (optionViewModel is FolderSelectionViewModel)
            {
                return FolderSelectionTemplate;
            }
            else if (optionViewModel is RecorderOptionWorkflowViewModel)
            {
                return WorkflowTemplate;
            }
            else if (optionViewModel is RecorderOptionShortcutsViewModel)
            {
                return ShortcutsTemplate;
            }
            else if (optionViewModel is RecorderOptionScreenViewModel)
            {
                return ScreenOptionsTemplate;
            }
            else if (optionViewModel is RecorderOptionCameraViewModel)
            {
                return CameraOptionsTemplate;
            }
            else if (optionViewModel is RecorderOptionNoCameraViewModel)
            {
                return NoCameraOptionsTemplate;
            }
            return null;
        }
    }
}
