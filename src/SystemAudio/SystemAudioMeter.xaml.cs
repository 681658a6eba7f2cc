using System.Windows.Controls;

namespace CamtasiaRecorder.SystemAudio
{
	/// <summary>
	/// Interaction logic for SystemAudioMeter.xaml
	/// </summary>
	public partial class SystemAudioMeter : UserControl
	{
		/// <summary>
		/// Code-behind for the empty system audio meter control.
		/// </summary>
		public SystemAudioMeter()
		{
			InitializeComponent();
		}
	}
}
