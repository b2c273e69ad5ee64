/*
 * Base for view models: SetProperty writes a backing field and raises PropertyChanged only when
 * the new value differs by EqualityComparer<T>.Default.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace caDiy3D
{
    /// <summary>
    /// 値が変わったときだけ PropertyChanged を通知するビューモデルの基底
    /// </summary>
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Returns true when the field changed; the property name comes from the calling member
        /// unless it is passed explicitly.
        /// </summary>
        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }
            storage = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }
    }
}
