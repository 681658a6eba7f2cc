/*
 * Typed option holding an id, a current value and a default. The explicit interface members expose
 * both values as object, so callers can handle options of mixed types together and cast back to T
 * on set.
 */
namespace CamtasiaRecorder.Models
{
    public class RecorderOption<T> : IRecorderOption
    {
        public string Id { get; set; }
        public T Value { get; set; }
        public T DefaultValue { get; set; }

        object IRecorderOption.Value
        {
            get { return Value; }
            // Setting a value of another type through the interface throws InvalidCastException
            // from this cast.
            set { Value = (T)value; }
        }

        object IRecorderOption.DefaultValue
        {
            get { return DefaultValue; }
            set { DefaultValue = (T)value; }
        }

        /// <summary>
        /// Member-wise copy: for a reference-type T, the clone refers to the same value objects as
        /// this option.
        /// </summary>
        public IRecorderOption Clone()
        {
            return new RecorderOption<T>
            {
                Id = this.Id,
                Value = this.Value,
                DefaultValue = this.DefaultValue
            };
        }
    }
}
