/*
 * Describes an option that has an id, a current value, a default value, and a way to clone it.
 */
namespace CamtasiaRecorder.Models
{
    public interface IRecorderOption
    {
        string Id { get; set; }
        object Value { get; set; }
        object DefaultValue { get; set; }
        IRecorderOption  Clone();
    };
}
