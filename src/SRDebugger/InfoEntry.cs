using System;

namespace SRDebugger {

    /// <summary>
    /// Information entry data.
    /// </summary>
    public sealed class InfoEntry {
        /// <summary>
        /// Title of the information entry.
        /// </summary>
        public string Title { get; set; }

        private Func<object> _valueGetter;

        /// <summary>
        /// Value of the information entry.
        /// </summary>
        public object Value {
            get {
                // A throwing getter is caught, so the entry shows text such as "Error
                // (NullReferenceException)" instead of passing the exception to whoever reads
                // Value. A null getter ends up here the same way.
                try {
                    return _valueGetter();
                } catch (Exception ex) {
                    return string.Format("Error ({0})", ex.GetType().Name);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is private.
        /// </summary>
        /// <value><c>true</c> if this instance is private; otherwise, <c>false</c>.</value>
        public bool IsPrivate { get; private set; }

        /// <summary>
        /// Creates a new info entry with a lazy value getter.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="getter">Getter.</param>
        /// <param name="isPrivate">If set to <c>true</c> is private.</param>
        public static InfoEntry Create(string name, Func<object> getter, bool isPrivate = false) {
            // The getter runs again on every read of Value, so the entry reflects the current
            // state rather than the state at creation.
            return new InfoEntry() { Title = name, _valueGetter = getter, IsPrivate = isPrivate };
        }

        /// <summary>
        /// Creates a new info entry with a constant value.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="value">Value.</param>
        /// <param name="isPrivate">If set to <c>true</c> is private.</param>
        public static InfoEntry Create(string name, object value, bool isPrivate = false) {
            // The value is captured once, and every read returns that same object.
            return new InfoEntry() { 
                Title = name, _valueGetter = () => value, 
                IsPrivate = isPrivate
            
            };
        }

    }
}
