/*
 * Base for view models: SetField stores the value, then raises PropertyChanged with the given name
 * every time, even when the value is unchanged.
 */
using System.ComponentModel;

namespace IXVANOR.Cam.GenericCamUI.Helpers
{
	public abstract class NotifyPropertyChanged : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void SetField<T>(ref T field, T value, string propertyName)
		{
			field = value;
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
