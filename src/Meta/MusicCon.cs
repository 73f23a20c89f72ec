/*
 * Plays background music per scene by crossfading between two AudioSources. After each scene load
 * it picks a random game song for the game scene, keeps whatever is playing on game over, and
 * fades to the menu song for any other scene. Game songs are set not to loop, and Update starts a
 * new random one once the active source stops. Volume follows the music-volume setting scaled by
 * maxVolume.
 */
using System;
using DG.Tweening;
using UniRx;
using UnityEngine;
using Utils;

namespace Meta {
    public class MusicCon : MonoBehaviour {

        [Range(0, 1)]
        public float maxVolume;
        public float fadeDuration;
        [SerializeField]
        private SongIndex songClips;

        /// <summary>
        /// The song currently assigned to activeMusic; it is empty before the first fade.
        /// </summary>
        private Maybe<Song> current;

        /// <summary>
        /// The two sources swap roles on each fade: the new song fades in on activeMusic while
        /// crossfadeMusic fades the old one out.
        /// </summary>
        private AudioSource activeMusic;
        private AudioSource crossfadeMusic;

        /// <summary>
        /// When true, a stopped active source means the game song has ended, and Update picks the
        /// next one.
        /// </summary>
        private bool gameLoop;
        Song[] gameSongs;

        void Awake() {
            current = Maybe<Song>.Empty;
            activeMusic = gameObject.AddComponent<AudioSource>();
            activeMusic.loop = true;
            activeMusic.volume = 0;
            crossfadeMusic = gameObject.AddComponent<AudioSource>();
            crossfadeMusic.loop = true;
            crossfadeMusic.volume = 0;
            gameSongs = new [] {Song.DownHomeRag, Song.BadAndUgly, Song.RockingCountryMan};
        }

        void Start() {
            var app = AppCon.Instance;
            app.Scenes.AfterSceneLoad += AfterSceneLoad;
            // Live setting changes reach only the active source; a fade reads the setting once
            // when it starts.
            app.SettingsBroker.MusicVolume.Subscribe(v => activeMusic.volume = v * maxVolume).AddTo(this);
        }

        void Update() {
            if (gameLoop && !activeMusic.isPlaying) {
                FadeTo(RandomGameSong().ToMaybe(), true);
            }
        }

        Song RandomGameSong() {
            gameSongs.Shuffle();
            // Skipping the current song means a game song does not repeat back to back, given the
            // three distinct entries.
            if (current.hasValue && current.value == gameSongs[0]) {
                return gameSongs[1];
            }
            return gameSongs[0];
        }

        void AfterSceneLoad(Scene scene) {
            switch (scene) {
                case Scene.Game:
                    FadeTo(RandomGameSong().ToMaybe(), true);
                    break;
                case Scene.GameOver:
                    // Game over leaves both the game music and gameLoop as they are.
                    break;
                default:
                    // The flag is cleared at once so Update stops queuing game songs while the
                    // menu song fades in.
                    gameLoop = false;
                    FadeTo(Song.StompTheCountry.ToMaybe(), false);
                    break;
            }
        }

        void FadeTo(Maybe<Song> song, bool gameLoop) {
            // Asking for the song already assigned does nothing, so repeated loads of one scene
            // don't restart it.
            if (current.Equals(song)) {
                return;
            }
            // Asks DOTween to complete tweens targeting either source, so a half-done fade ends
            // before the roles swap.
            DOTween.Complete(activeMusic, true);
            DOTween.Complete(crossfadeMusic, true);
            var temp = activeMusic;
            activeMusic = crossfadeMusic;
            crossfadeMusic = temp;
            current = song;
            if (song.hasValue) {
                var volume = AppCon.Instance.SettingsBroker.MusicVolume.Value * maxVolume;
                DOTween.Sequence()
                    .AppendCallback(() => {
                        activeMusic.volume = 0;
                        activeMusic.clip = songClips.Get(song.value);
                        // Game songs play once so that their end can trigger the next pick; the
                        // menu song loops.
                        activeMusic.loop = !gameLoop;
                        activeMusic.Play();
                    })
                    .Append(activeMusic.DOFade(volume, fadeDuration))
                    .AppendCallback(() => {
                        // The gameLoop flag is applied only when the fade-in finishes.
                        this.gameLoop = gameLoop;
                    })
                    .Play();
            } else {
                DOTween.Sequence()
                    .Append(activeMusic.DOFade(0, fadeDuration))
                    .AppendCallback(() => {
                        activeMusic.clip = null;
                    })
                    .Play();
            }
            // The old song fades out on what is now the crossfade source, and its clip is then
            // cleared.
            DOTween.Sequence()
                .Append(crossfadeMusic.DOFade(0, fadeDuration))
                .AppendCallback(() => {
                    crossfadeMusic.clip = null;
                })
                .Play();
        }
    }

    [Serializable]
    public class SongIndex {
        public AudioClip badAndUgly;
        public AudioClip downHomeRag;
        public AudioClip rockingCountryMan;
        public AudioClip stompTheCountry;

        /// <summary>
        /// Maps each Song to its clip set in the Inspector; a value without a case throws.
        /// </summary>
        public AudioClip Get(Song song) {
            switch (song) {
                case Song.BadAndUgly:
                    return badAndUgly;
                case Song.DownHomeRag:
                    return downHomeRag;
                case Song.RockingCountryMan:
                    return rockingCountryMan;
                case Song.StompTheCountry:
                    return stompTheCountry;
                default:
                    throw new ArgumentOutOfRangeException(nameof(song), song, null);
            }
        }
    }
}
