/*
 * Implements IDictionary over a List of ObservableKeyValuePair, so every lookup is a linear scan
 * using EqualityComparer<TKey>.Default. All changes go through Add, Remove, SetItem or Clear. Each
 * one changes the list first and then raises CollectionChanged with the affected pair and its
 * index; the indexer setter routes to SetItem. Values, CopyTo and enumeration all copy the list
 * into new lists before handing anything out.
 */
namespace BeltaFen.Desktop;

using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

/// <summary>
/// A dictionary in insertion order that reports each add, remove, replace and clear. A missing
/// key reads as default, and Keys is a snapshot, so entries may be removed while looping over it.
/// </summary>
internal class ObservableDictionary<TKey, TValue> : IDictionary<TKey, TValue>, INotifyCollectionChanged
{
	/// <summary>
	/// This list is the only storage. An item's position in it is the index reported in events and
	/// used by this[int].
	/// </summary>
	private readonly List<ObservableKeyValuePair<TKey, TValue>> items = new();

	public event NotifyCollectionChangedEventHandler CollectionChanged;

	public TValue this[TKey key]
	{
		get => Find(key) is { } item ? item.Value : default;
		set => SetItem(key, value);
	}

	/// <summary>
	/// Returns the live pair. Setting its Value directly bypasses SetItem, so no CollectionChanged
	/// is raised.
	/// </summary>
	public ObservableKeyValuePair<TKey, TValue> this[int index] => items[index];

	public ICollection<TKey> Keys => items.Select(x => x.Key).ToList();

	public ICollection<TValue> Values => items.Select(x => x.Value).ToList();

	public int Count => items.Count;

	public bool IsReadOnly => false;

	/// <summary>
	/// Adds the key, or replaces its value.
	/// </summary>
	public void SetItem(TKey key, TValue value)
	{
		var item = Find(key);
		if (item == null)
		{
			Add(key, value);
			return;
		}

		// The old value is copied into a new pair before overwriting, because item itself is
		// mutated and sent as the new item. For example, replacing a=1 with 2 reports new (a,2)
		// and old (a,1) at a's index.
		var old = new ObservableKeyValuePair<TKey, TValue> { Key = key, Value = item.Value };
		item.Value = value;
		OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, item, old, items.IndexOf(item)));
	}

	public void Add(TKey key, TValue value)
	{
		// A duplicate key throws as Dictionary does; SetItem or the indexer overwrite instead.
		if (ContainsKey(key)) throw new System.ArgumentException("An item with the same key has already been added.");

		var item = new ObservableKeyValuePair<TKey, TValue> { Key = key, Value = value };
		items.Add(item);
		// The index is Count - 1 because the pair was just appended.
		OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, items.Count - 1));
	}

	public void Add(KeyValuePair<TKey, TValue> item) => Add(item.Key, item.Value);

	public bool Remove(TKey key)
	{
		var item = Find(key);
		if (item == null) return false;

		// The index is taken before removal so the event reports where the pair was.
		var index = items.IndexOf(item);
		items.RemoveAt(index);
		OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
		return true;
	}

	/// <summary>
	/// Removes only when both key and value match, with values compared by object.Equals.
	/// </summary>
	public bool Remove(KeyValuePair<TKey, TValue> item) => Contains(item) && Remove(item.Key);

	public void Clear()
	{
		items.Clear();
		// Reset carries no items, so listeners must re-read the whole dictionary.
		OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
	}

	public bool ContainsKey(TKey key) => Find(key) != null;

	public bool Contains(KeyValuePair<TKey, TValue> item) => Find(item.Key) is { } found && Equals(found.Value, item.Value);

	public bool TryGetValue(TKey key, out TValue value)
	{
		var item = Find(key);
		value = item != null ? item.Value : default;
		return item != null;
	}

	public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) => items.Select(x => new KeyValuePair<TKey, TValue>(x.Key, x.Value)).ToList().CopyTo(array, arrayIndex);

	/// <summary>
	/// Enumerates a copy, so the dictionary may change inside a foreach without throwing; the loop
	/// sees the entries as they were when it began.
	/// </summary>
	public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() =>
		items.Select(x => new KeyValuePair<TKey, TValue>(x.Key, x.Value)).ToList().GetEnumerator();

	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

	private ObservableKeyValuePair<TKey, TValue> Find(TKey key) => items.FirstOrDefault(x => EqualityComparer<TKey>.Default.Equals(x.Key, key));

	private void OnCollectionChanged(NotifyCollectionChangedEventArgs e) => CollectionChanged?.Invoke(this, e);
}
