/*
 * Keeps the player's settings in a file through DiskPersistence and streams each new value through
 * one subject. That subject feeds both Current and MusicVolume. Save writes to disk before
 * publishing. TryLoad starts an asynchronous load: loaded settings are published, and any load
 * error saves and publishes defaults. Settings are immutable, and Transform produces changed
 * copies through Builder.
 */
using System;
using Assets.Scripts.Utils;
using UniRx;
using UnityEngine;

namespace LorveRo.Meta {
  /// <summary>
  /// The player's settings, kept on disk. Current holds no value until TryLoad has run.
  /// </summary>
  public class SettingsBroker : MonoBehaviour {
    public const float DefaultMusicVolume = 1f;

    private DiskPersistence<Settings> disk;
    private Subject<Settings> settings;

    public ReadOnlyReactiveProperty<Settings> Current { get; private set; }
    public ReadOnlyReactiveProperty<float> MusicVolume { get; private set; }

    void Awake() {
      disk = new DiskPersistence<Settings>("/settings.dat");
      settings = new Subject<Settings>().AddTo(this);
      Current = settings.ToReadOnlyReactiveProperty();
      // Reports 1 until the first settings arrive, then follows each saved or loaded value.
      MusicVolume = settings.Select(s => s.musicVolume).ToReadOnlyReactiveProperty(DefaultMusicVolume);
    }

    public void Save(Settings newSettings) {
      disk.Save(newSettings);
      // The disk write comes first, so listeners are told only after the new value has been handed
      // to disk.
      settings.OnNext(newSettings);
    }

    /// <summary>
    /// Loads the saved settings, or saves the defaults: tutorial on and a random outfit.
    /// </summary>
    public IObservable<Unit> TryLoad() {
      // The error handler ignores which error occurred, so a missing file and an unreadable one
      // both end in fresh defaults being saved.
      disk.LoadAsync().Subscribe(
        s => settings.OnNext(s),
        ex => Save(new Settings(true, Outfits.Random(), DefaultMusicVolume)));
      // Completes at once and does not wait for the load to finish.
      return Observable.ReturnUnit();
    }
  }

  [Serializable]
  public class Settings {
    public readonly bool tutorialOn;
    public readonly Outfit outfit;
    public readonly float musicVolume;

    public Settings(bool tutorialOn, Outfit outfit, float musicVolume) {
      this.tutorialOn = tutorialOn;
      this.outfit = outfit;
      this.musicVolume = musicVolume;
    }

    /// <summary>
    /// A copy with the builder's changes: settings.Transform(b => b.SetTutorialOn(false)).
    /// </summary>
    public Settings Transform(Action<Builder> change) {
      // The builder starts from this object's values, including the same outfit reference; only
      // SetOutfit takes a copy.
      var builder = new Builder(this);
      change(builder);
      return builder.Build();
    }

    public override string ToString() {
      return "Settings: tutorialOn=" + tutorialOn + ", musicVolume=" + musicVolume
             + ", outfit=" + outfit.gender + " " + outfit.outfitColor + ", hat=" + outfit.hat
             + ", axe=" + outfit.axe + ", beard=" + string.Join("/", outfit.beard)
             + ", hair=" + outfit.hair + ", skin=" + outfit.skin;
    }

    public class Builder {
      private bool tutorialOn;
      private Outfit outfit;
      private float musicVolume;

      public Builder(Settings from) {
        tutorialOn = from.tutorialOn;
        outfit = from.outfit;
        musicVolume = from.musicVolume;
      }

      public Builder SetTutorialOn(bool on) {
        tutorialOn = on;
        return this;
      }

      /// <summary>
      /// Copied, so later changes to the caller's outfit leave the settings alone.
      /// </summary>
      public Builder SetOutfit(Outfit newOutfit) {
        outfit = newOutfit.Copy();
        return this;
      }

      public Builder SetMusicVolume(float volume) {
        musicVolume = volume;
        return this;
      }

      public Settings Build() {
        // The original Settings is never changed; the caller gets a new object.
        return new Settings(tutorialOn, outfit, musicVolume);
      }
    }
  }
}
