using System.ComponentModel;

namespace Lanvolia.WcfClient.Plugins.Eplan2
{
    /// <summary>Base of the add-in's view models: tells bound views which property changed.</summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Bound views subscribe to this event. With no subscribers, raising it does nothing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The name must match the property exactly. In WPF, a null or empty name means all
        /// properties changed.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call reads the handler once, so a handler removed between the
            // check and the call does not cause a throw.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
