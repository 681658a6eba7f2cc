// Replacement for the Prism MVVM library: attached property that gives a view its view model.
using System;
using System.Windows;
using Prism.Unity;

namespace Prism.Mvvm
{
    /// <summary>
    /// Sets a view's DataContext to a view model resolved from the application's container by naming convention.
    /// </summary>
    public static class ViewModelLocator
    {
        /// <summary>
        /// When true, the view model named after the view (its full name plus "Model" or "ViewModel") becomes its DataContext.
        /// </summary>
        public static readonly DependencyProperty AutoWireViewModelProperty = DependencyProperty.RegisterAttached(
            "AutoWireViewModel", typeof(bool), typeof(ViewModelLocator), new PropertyMetadata(false, OnAutoWireViewModelChanged));

        /// <summary>
        /// Gets the AutoWireViewModel value of an element.
        /// </summary>
        public static bool GetAutoWireViewModel(DependencyObject element)
        {
            return (bool)element.GetValue(AutoWireViewModelProperty);
        }

        /// <summary>
        /// Sets the AutoWireViewModel value of an element.
        /// </summary>
        public static void SetAutoWireViewModel(DependencyObject element, bool value)
        {
            element.SetValue(AutoWireViewModelProperty, value);
        }

        private static void OnAutoWireViewModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(bool)e.NewValue || !(d is FrameworkElement view))
            {
                return;
            }

            Type viewType = view.GetType();
            Type viewModelType = viewType.Assembly.GetType(viewType.FullName + "Model")
                ?? viewType.Assembly.GetType(viewType.FullName + "ViewModel")
                ?? throw new InvalidOperationException("No view model found for " + viewType.FullName);
            view.DataContext = ((PrismApplication)Application.Current).Container.Resolve(viewModelType);
        }
    }
}
