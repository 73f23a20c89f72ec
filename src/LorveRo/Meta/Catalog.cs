/*
 * Loads the store catalog once and publishes it. It asks PlayFab once a player id arrives, then
 * saves the result to disk. When that fails it reads the disk cache, and failing that the bundled
 * "catalog" resource. The result goes to an AsyncSubject, which emits only on completion and
 * replays to later subscribers.
 */
using UnityEngine;
using UniRx;

using PlayFab;
using PlayFab.ClientModels;
using System.Collections.Generic;
using System;
using System.Linq;
using Assets.Scripts.Utils;

namespace LorveRo.Meta {
  public class Catalog : MonoBehaviour {
    private DiskPersistence<CatalogInfo> disk;

    public IObservable<CatalogInfo> CatalogInfo { get; private set; }
    private ISubject<CatalogInfo> CatalogSubject;

    void Awake() {
      // An AsyncSubject lets callers of TryLoad subscribe even after loading has finished and
      // still get the catalog.
      CatalogSubject = new AsyncSubject<CatalogInfo>().AddTo(this);
      CatalogInfo = CatalogSubject.AsObservable();
      disk = new DiskPersistence<CatalogInfo>("/catalog.dat");
    }

    public IObservable<Unit> TryLoad() {
      // An error from the PlayFab request and an error in the player id stream both fall back to
      // disk.
      PlayFabInit.PlayFabId.Subscribe(id => {
        PlayFabClientAPI.GetCatalogItems(
          new GetCatalogItemsRequest(),
          result => {
            var catalog = new CatalogInfo(result.Catalog.Select(i => CatalogItem.From(i)).ToList());
            disk.Save(catalog);
            CatalogSubject.OnNext(catalog);
            CatalogSubject.OnCompleted();
          }, error => {
            LoadFromDisk();
          });
      }, ex => {
        LoadFromDisk();
      });
      return CatalogInfo.AsUnitObservable();
    }

    private void LoadFromDisk() {
      disk.LoadAsync().ObserveOnMainThread().Subscribe(catalog => {
        CatalogSubject.OnNext(catalog);
        CatalogSubject.OnCompleted();
      }, ex => {
        // When the disk cache can't be read, the bundled asset is parsed, published and written
        // back to disk. If that also throws, nothing is published and TryLoad never emits.
        try {
          var asset = Resources.Load<TextAsset>("catalog");
          var catalog = disk.LoadFromBytes(asset);
          Resources.UnloadAsset(asset);
          CatalogSubject.OnNext(catalog);
          CatalogSubject.OnCompleted();
          disk.Save(catalog);
        } catch {}
      });
    }
  }

  [Serializable]
  public struct CatalogInfo : IEquatable<CatalogInfo> {
    public readonly List<CatalogItem> items;

    public CatalogInfo(List<CatalogItem> items) {
      this.items = items;
    }

    /// <summary>
    /// Compares the item lists in order, with each item matched by itemId.
    /// </summary>
    public bool Equals(CatalogInfo other) {
      return items.SequenceEqual(other.items);
    }
  }
}
