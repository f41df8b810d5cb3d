using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GalviZa.ViewModels
{
    /// <summary>
    /// Base class for all ViewModels
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Property Changed Event handler
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Protected constructor for derived view models.
        /// </summary>
        protected ViewModelBase()
        {
        }

        /// <summary>
        /// Create Property Changed Event
        /// </summary>
        /// <param name="propertyName">Property Name effected by the change in the view model.</param>
        public void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            // The caller-name default supplies the name when it is left out; only an explicit null
            // is rejected here, while an empty string passes through.
            if (propertyName == null)
                throw new ArgumentNullException("propertyName", "Paramater cannot be null");

            // Copying the delegate first means a handler removed on another thread cannot leave a
            // null between the check and the call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                //Create args and send event
                var args = new PropertyChangedEventArgs(propertyName);
                handler(this, args);
            }
        }
    }
}
