/*
 * Keeps an immutable list of items and publishes each change. Added and Removed carry the items
 * affected as a list, and Items carries the whole list afterwards. Every change first replaces the
 * list, then sends the Added or Removed event, then the new snapshot. So while an Added or Removed
 * subscriber runs, Items still shows the old list. Dispose disposes all three subjects.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Utils;
using UniRx;

namespace LorveRo.Meta {
  public class Cart<T> : IDisposable where T : IEquatable<T> {
    private IImmutableList<T> items = ImmutableList.Empty<T>();
    private readonly CompositeDisposable disposer = new CompositeDisposable();

    private readonly Subject<IImmutableList<T>> addedSubject;
    private readonly Subject<IImmutableList<T>> removedSubject;
    private readonly Subject<IImmutableList<T>> itemsSubject;

    public Cart() {
      addedSubject = new Subject<IImmutableList<T>>().AddTo(disposer);
      removedSubject = new Subject<IImmutableList<T>>().AddTo(disposer);
      itemsSubject = new Subject<IImmutableList<T>>().AddTo(disposer);
      Added = addedSubject.AsObservable();
      Removed = removedSubject.AsObservable();
      // Items starts as the empty list, so subscribers get a value before anything changes.
      Items = itemsSubject.ToReadOnlyReactiveProperty(items);
    }

    public IObservable<IImmutableList<T>> Added { get; private set; }
    public IObservable<IImmutableList<T>> Removed { get; private set; }
    public ReadOnlyReactiveProperty<IImmutableList<T>> Items { get; private set; }

    public IImmutableList<T> Add(T item) {
      items = items.Add(item);
      addedSubject.OnNext(ImmutableList.Just(item));
      itemsSubject.OnNext(items);
      return items;
    }

    public IImmutableList<T> Remove(T item) {
      items = items.Remove(item);
      removedSubject.OnNext(ImmutableList.Just(item));
      itemsSubject.OnNext(items);
      return items;
    }

    /// <summary>
    /// All previous items go out in one Removed event (skipped when the list was empty). No Added
    /// event is sent for the new items; only Items shows them.
    /// </summary>
    public IImmutableList<T> Set(IEnumerable<T> ts) {
      if (!items.Empty()) removedSubject.OnNext(items);
      items = ImmutableList.From(ts);
      itemsSubject.OnNext(items);
      return items;
    }

    public void Dispose() {
      disposer.Dispose();
    }
  }
}
