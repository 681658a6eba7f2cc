/*
 * A Border-based control that exposes one bindable dependency property, AudioTypeTemplate, holding
 * a ControlTemplate that XAML can set or bind. The code-behind only loads its markup; what the
 * template shows is decided by the markup that uses it.
 */
using System.Windows;
using System.Windows.Controls;

namespace CamtasiaRecorder.AudioMeter
{
    /// <summary>
    /// Interaction logic for MinimalAudioVolumeMeter.xaml
    /// </summary>
    public partial class MinimalAudioVolumeMeter : Border
    {
        /// <summary>
        /// Registered without metadata, so the default is null until a template is assigned or
        /// bound.
        /// </summary>
        public static readonly DependencyProperty AudioTypeTemplateProperty = DependencyProperty.Register(nameof(AudioTypeTemplate),
                                                                                                          typeof(ControlTemplate),
                                                                                                          typeof(MinimalAudioVolumeMeter));

        public MinimalAudioVolumeMeter()
        {
            InitializeComponent();
        }

        public ControlTemplate AudioTypeTemplate
        {
            get { return (ControlTemplate)GetValue(AudioTypeTemplateProperty); }
            set { SetValue(AudioTypeTemplateProperty, value); }
        }
    }
}
