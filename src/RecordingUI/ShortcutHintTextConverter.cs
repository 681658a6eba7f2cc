/*
 * Builds text runs from a multi-binding's stop shortcut and two brushes. It splits the localized
 * hint template at its placeholder and puts the shortcut text, in its own brush, where the
 * placeholder stood. An empty shortcut yields null.
 */
using CamtasiaRecorder.Properties;
using NeverTranslateNS;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using WPFSharedFiles.Shortcuts;

namespace CamtasiaRecorder.RecordingUI
{
	public class ShortcutHintTextConverter : IMultiValueConverter
	{
		private static readonly string[] _delimiter = new string[] { NeverTranslateClass.NeverTranslate("{0}") };

		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			Run CreateRun(string text, Brush foreground)
			{
				return new Run(text) { Foreground = foreground };
			}

			// Expected values: [0] the stop shortcut, [1] the hint text brush, [2] the shortcut
			// brush.
			ShortcutCombination stopShortcut = (ShortcutCombination)values[0];
			if (stopShortcut == ShortcutCombination.EmptyShortcut)
			{
				return null;
			}
			string shortcutText = ShortcutHelper.KeystrokeToString(stopShortcut.Key, stopShortcut.Modifiers);
			string stopShortcutText = GetStopShortcutText.Invoke();
			Brush textBrush = (Brush)values[1];
			Brush shortcutBrush = (Brush)values[2];
			List<Run> runs = new List<Run>();
			// RemoveEmptyEntries drops the empty piece left by a leading or trailing placeholder,
			// so runTexts[0] holds the hint text in those cases. For a template "A P B", with P
			// the placeholder, the pieces are A and B and three runs result.
			string[] runTexts = stopShortcutText.Split(_delimiter, StringSplitOptions.RemoveEmptyEntries);
			if (stopShortcutText.StartsWith(NeverTranslateClass.NeverTranslate("{0}")))
			{
				runs.Add(CreateRun(shortcutText, shortcutBrush));
				runs.Add(CreateRun(runTexts[0], textBrush));
			}
			else if (stopShortcutText.EndsWith(NeverTranslateClass.NeverTranslate("{0}")))
			{
				runs.Add(CreateRun(runTexts[0], textBrush));
				runs.Add(CreateRun(shortcutText, shortcutBrush));
			}
			else
			{
				runs.Add(CreateRun(runTexts[0], textBrush));
				runs.Add(CreateRun(shortcutText, shortcutBrush));
				runs.Add(CreateRun(runTexts[1], textBrush));
			}

			return runs.ToArray();
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
			CultureInfo culture)
		{
			throw new NotSupportedException();
		}
		/// <summary>
		/// Replaceable source of the template, read on each conversion.
		/// </summary>
		public Func<string> GetStopShortcutText { get; set; } = () => Resources.IDS_StopRecordingShortcut;
	}
}
