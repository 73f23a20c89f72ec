/*
 * A text console that runs typed commands when the input field ends editing. "exit" closes it, and
 * "ls session" and "ls settings" print the current session or settings value. Any other text is
 * taken as a topic name, and the console entries with that topic are listed. Each command clears
 * the previous output and drops the previous topic subscription, so only one topic stream adds
 * lines at a time.
 */
using System;
using System.Linq;
using Meta;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace LorveRo.Meta {
    public class ConsoleDialog : MonoBehaviour {
        [Header("References")]
        public GameObject dialogScreen;
        public GameObject linesContainer;
        public InputField input;

        private CompositeDisposable disposables;

        public void Awake() {
            // onEndEdit fires both on submit and when the field loses focus, so leaving the field
            // also runs its text.
            input.onEndEdit.AddListener(Execute);
            disposables = new CompositeDisposable();
            // Removes any lines already placed under the container before first use.
            UnityUtils.DestroyChildren(linesContainer.transform);
        }

        public void Open() {
            dialogScreen.SetActive(true);
            gameObject.SetActive(true);

            input.Select();
            input.ActivateInputField();
        }

        public void Execute(string command) {
            UnityUtils.DestroyChildren(linesContainer.transform);
            disposables.Clear();
            var commandTrimmed = command.Trim();
            // Blank or whitespace-only input only clears the output.
            if(commandTrimmed == string.Empty) {
                return;
            }

            // Matching is exact and case-sensitive after trimming, so "ls  session" with two
            // spaces falls through to the topic case.
            switch(commandTrimmed) {
                case "exit":
                    Close();
                break;

                case "ls session":
                    AddLine(AppCon.Instance.SessionBroker.Current.Value.ToString());
                break;

                case "ls settings":
                    AddLine(AppCon.Instance.SettingsBroker.Current.Value.ToString());
                break;

                default:
                    // The feed replays stored entries, so earlier lines for this topic appear at
                    // once and new ones are appended live until the next command or Close.
                    AppCon.Instance.Console.Feed
                          .Where(e => e.topic == commandTrimmed)
                          .Select(FormatEntry)
                          .Subscribe(AddLine)
                          .AddTo(disposables);
                break;
            }
        }

        static string FormatEntry(Entry e) {
            // For topic "net" and message "ok" this yields the timestamp followed by " [net]> ok".
            return e.created.ToString("yyyy-MM-dd HH:mm:ss") + " [" + e.topic + "]> " + e.message;
        }

        private void AddLine(string message) {
            var go = Instantiate(Prefabs.ConsoleLine);
            go.GetComponent<Text>().text = message;
            go.transform.SetParent(linesContainer.transform);
            // SetParent keeps world scale by default, which can alter local scale under a scaled
            // parent; resetting keeps each line at prefab size.
            go.transform.localScale = Vector3.one;
        }

        public void Close() {
            disposables.Clear();
            UnityUtils.DestroyChildren(linesContainer.transform);
            gameObject.SetActive(false);
            dialogScreen.SetActive(false);
        }
    }
}
