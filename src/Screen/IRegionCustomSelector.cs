/*
 * Lets the user select a custom region asynchronously and returns the selection result.
 */
using System.Threading.Tasks;

namespace CamtasiaRecorder.Screen
{
    public interface IRegionCustomSelector
    {
        Task<RegionCustomSelectionResult> GetSelectionAsync();
    }
}
