// Replacement for the Prism MVVM library: named values passed to and from a dialog.
using System.Collections;
using System.Collections.Generic;

namespace Prism.Services.Dialogs
{
    /// <summary>
    /// Named values for a dialog; fillable with a collection initializer.
    /// </summary>
    public class DialogParameters : IDialogParameters, IEnumerable<KeyValuePair<string, object>>
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        /// <summary>
        /// Stores a value under a key.
        /// </summary>
        public void Add(string key, object value)
        {
            _values.Add(key, value);
        }

        /// <summary>
        /// Gets the value stored under the key, or default when there is none.
        /// </summary>
        public T GetValue<T>(string key)
        {
            return _values.TryGetValue(key, out object value) ? (T)value : default;
        }

        /// <summary>
        /// Enumerates the stored values.
        /// </summary>
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return _values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
