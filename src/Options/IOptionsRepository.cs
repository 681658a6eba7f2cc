/*
 * Loads the stored options and saves a given set of options.
 */
using System.Collections.Generic;
using CamtasiaRecorder.Models;

namespace CamtasiaRecorder.Options
{
    public interface IOptionsRepository
    {
        void LoadOptions();
        void SaveOptions(IEnumerable<IRecorderOption> options);
    }
}
