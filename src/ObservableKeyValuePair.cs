/*
 * Holds a mutable key and value. It raises PropertyChanged with the property's name only when a
 * set actually changes the stored value.
 */
namespace BeltaFen.Desktop;

using System;
using System.ComponentModel;

[Serializable]
internal class ObservableKeyValuePair<TKey, TValue> : INotifyPropertyChanged
{
	private TKey key;

	public TKey Key
	{
		get => key;
		set
		{
			// Setting an equal key returns early, so no notification is raised and listeners never
			// see redundant updates.
			if (Equals(key, value)) return;
			key = value;
			OnPropertyChanged("Key");
		}
	}

	private TValue value;
		
	public TValue Value
	{
		get => value;
		set
		{
			if (Equals(this.value, value)) return;
			this.value = value;
			OnPropertyChanged("Value");
		}
	}

	/// <summary>
	/// The event's backing field is excluded from serialization, so serializing a pair never tries
	/// to serialize its subscribers.
	/// </summary>
	[field: NonSerialized]
	public event PropertyChangedEventHandler PropertyChanged;

	// Create the OnPropertyChanged method to raise the event
	public void OnPropertyChanged(string name)
	{
		PropertyChangedEventHandler handler = PropertyChanged;
		handler?.Invoke(this, new PropertyChangedEventArgs(name));
	}
}
