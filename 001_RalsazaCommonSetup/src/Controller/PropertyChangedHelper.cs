/*
 * Base class that gives view-model types change notification. PropertyIsChanged raises
 * PropertyChanged with the caller's member name. Set also writes the value into the matching
 * private field by reflection and then raises the event, whether or not such a field was found.
 */
namespace Ralsaza.Common.Setup.Controller
{
    using System.ComponentModel;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    public class PropertyChangedHelper : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void PropertyIsChanged([CallerMemberName] string name = "")
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public void Set(object value = null, [CallerMemberName] string name = "")
        {
            // The field name comes from lowercasing the first letter and adding an underscore in
            // front, so a caller named StepTitle maps to _stepTitle; an empty name makes Substring
            // throw.
            var privateName = "_" + name.Substring(0, 1).ToLower() + name.Substring(1);
            var field = this.GetType().GetField(privateName, BindingFlags.NonPublic | BindingFlags.Instance);

            var oldValue = field?.GetValue(this);

            if (field != null && value != oldValue)
            {
                field?.SetValue(this, value);
            }

            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
