/*
 * Handles command-line arguments forwarded to the recorder by publishing an event that asks for
 * the recorder to be shown.
 */
using CamtasiaRecorder.Events;
using Prism.Events;
using System;
using WPFSharedFiles.CommandLine;

namespace CamtasiaRecorder.CommandLine
{
    public class RecorderCommandLineHandler : ICommandLineArgHandler
    {
        private readonly IEventAggregator _eventAggregator;

        public RecorderCommandLineHandler(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
        }

        /// <summary>
        /// Handles the command line arguments.
        /// </summary>
        /// <param name="args">The command line arguments.</param>
        public void HandleArgs(string[] args)
        {
            // The arguments are not read; every call publishes the same event, whatever arguments
            // arrive.
            _eventAggregator.GetEvent<ShowRecorderFromCommandLineEvent>().Publish();
        }
    }
}
