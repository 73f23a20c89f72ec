using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

using LorveRo.Game.Features.Director;
using LorveRo.Game.Views.UI;

namespace LorveRo.Game.Configurations {
	/// <summary>
	/// The tutorial run: one lesson each for jumping, long jumps, rolling and chopping. A lesson
	/// shows its instructions, plays its indicators, then sends stanzas of its obstacle until
	/// enough of them have passed without a hit, filling the progress bar. After the last lesson
	/// the standard config takes over.
	/// </summary>
	public class TutorialConfig : BaseConfig {
		/// <summary> Stanzas to pass without a hit in each lesson. </summary>
		const int PassesPerLesson = 3;

		class Lesson {
			public string instructions;
			public Func<TutorialUI, TutorialAnimation[]> indicators;
			public bool chopGuide;
			public List<Stanza> stanzas;
		}

		/// <summary> Tutorial stanzas, id from 1001 on, with a long respite. </summary>
		static List<Stanza> Stanzas(int id, params string[] lines) {
			var stanzas = new List<Stanza>();
			foreach (var l in lines) {
				stanzas.Add(new Stanza(id++, 0, 4, l));
			}
			return stanzas;
		}

		static readonly Lesson[] Lessons = {
			new Lesson {
				instructions = "Tap to jump over the boulders!",
				indicators = ui => new[] { ui.jumpShortIndicator },
				stanzas = Stanzas(1001, "B")
			},
			new Lesson {
				instructions = "Hold to jump long over the brambles!",
				indicators = ui => new[] { ui.gripIndicator, ui.jumpLongIndicator },
				stanzas = Stanzas(1011, "MMM", "MMMMM")
			},
			new Lesson {
				instructions = "Swipe down to roll under the birds!",
				indicators = ui => new[] { ui.rollIndicator },
				stanzas = Stanzas(1021, "R", "E")
			},
			new Lesson {
				instructions = "Swipe right to chop the fallen trees!",
				indicators = ui => new[] { ui.chopIndicator },
				chopGuide = true,
				stanzas = Stanzas(1031, "T")
			},
		};

		protected override IEnumerator SetupDirector() {
			var game = GameController.Instance;
			var ui = Views.Views.Instance.ui.tutorial;

			yield return new WaitForSeconds(game.properties.startingRespite);

			foreach (var lesson in Lessons) {
				ui.ShowInstructions(lesson.instructions);
				ui.ShowProgressBar(0f);
				ui.chopGuide.SetActive(lesson.chopGuide);
				foreach (var indicator in lesson.indicators(ui)) {
					yield return StartCoroutine(indicator.Play());
				}

				var passes = 0;
				var counting = game.events.StanzaPassed
					.Where(p => !p.hit && lesson.stanzas.Contains(p.stanza))
					.Subscribe(_ => {
						passes++;
						ui.ShowProgressBar((float) passes / PassesPerLesson);
					});
				pool.ReplaceDirector(new SimpleStanzaSequence(lesson.stanzas)).IsDestroyOnGameOver(true);
				pool.isSpawn = true;

				while (passes < PassesPerLesson) {
					yield return null;
				}
				counting.Dispose();
				pool.RemoveDirector();
				ui.chopGuide.SetActive(false);
				ui.HideProgressBar();
				ui.ShowInstructions("Well done!");
				yield return new WaitForSeconds(1f);
			}

			ui.HideInstructions();
			game.SetConfig<StandardConfig>();
		}
	}
}
