/*
 * An option entry that holds only its title; OptionsTemplateSelector renders it with
 * NoCameraOptionsTemplate.
 */
using CamtasiaRecorder.Models;
using CamtasiaRecorder.Options;
using System;

namespace CamtasiaRecorder.ViewModels
{
    public class RecorderOptionNoCameraViewModel : RecorderOptionViewModel
    {
        public RecorderOptionNoCameraViewModel(string title)
        {
            Title = title ?? throw new ArgumentNullException(nameof(title));
        }
    }
}
