using System;
using System.Collections.Generic;

namespace Ralsaza.RegistreraConfig
{
    /// <summary>
    /// Remembers what the user changed on the function-mode panels since the last send: whether
    /// the function mode changed, and the last choice made for each kind of setting.
    /// </summary>
    public static class InternalChangeState
    {
        private static readonly Dictionary<Type, NameId> Changes = new Dictionary<Type, NameId>();
        private static bool _functionMode;

        public static event EventHandler StateChanged;

        public static bool DontReactToChanges { get; set; }

        public static bool FunctionMode
        {
            get { return _functionMode; }
            set
            {
                _functionMode = value;
                OnStateChanged();
            }
        }

        public static bool IsChanged
        {
            get { return _functionMode || Changes.Count > 0; }
        }

        public static IEnumerable<NameId> GetConfigurationChanges()
        {
            return new List<NameId>(Changes.Values);
        }

        public static void Changed(NameId changed)
        {
            if (changed == null)
                return;
            Changes[changed.ConfigType] = changed;
            OnStateChanged();
        }

        public static void Reset()
        {
            Changes.Clear();
            _functionMode = false;
            OnStateChanged();
        }

        private static void OnStateChanged()
        {
            StateChanged?.Invoke(null, EventArgs.Empty);
        }
    }
}
