/*
 * Animates the cart total on each cart update from the character UI. The number scrambles to the
 * new total and flashes when it exceeds the player's coins, and the coin icon punches. When a paid
 * item is added, coins cascade from the button's coin icon to the total. Then the number changes
 * in the cascade's first callback and the icon punches on each coin. textSeq and iconSeq hold the
 * running animations, and each new one completes the previous one.
 */
using Assets.Scripts.Utils;
using DG.Tweening;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Meta.Character {
  public class CartTotalUI : MonoBehaviour {
    public CharacterUI characterUi;
    public Image icon;
    public Text text;
    public Color32 normalColor = "FFFF0FFF".ToColor32();
    public Color32 isfColor = "FF0000FF".ToColor32();

    private Sequence textSeq;
    private Sequence iconSeq;

    void Start() {
      characterUi.cartUpdate.Subscribe(AnimateCartUpdate).AddTo(this);
      // These start as empty sequences so the first ScrambleIt or PunchIt can call Complete on
      // them.
      textSeq = DOTween.Sequence();
      iconSeq = DOTween.Sequence();
    }

    void AnimateCartUpdate(CartUpdate update) {
      var currentAmount = AppCon.Instance.InventoryBroker.BuffCoins.Value;
      var total = update.nextValue;
      // With a total of 120 and 100 coins this is true, and the text flashes instead of just
      // taking the normal color.
      var insufficientFunds = total > currentAmount;

      int addCost;
      // Only an item added through a button not marked Free has a cost here; removals and free
      // items take the instant path.
      if (update.add != null && !update.button.Free) {
        addCost = update.add.Value.cost;
      } else {
        addCost = 0;
      }

      // A cost of 0 or less also updates at once, without coins.
      if (addCost <= 0) {
        ScrambleIt(total.ToString(), insufficientFunds);
        PunchIt(icon.transform);
      } else {
        var buttonCoinIcon = update.button.coin.transform;
        characterUi.coinCascade.Cascade(new CoinCascadeConfig {
          canvas = characterUi.canvas,
          src = buttonCoinIcon,
          dst = icon.transform,
          count = Utils.ValueGenerator.For(10),
          angle = Utils.ValueGenerator.For(160F, 220F),
          velocity = Utils.ValueGenerator.For(300F, 600F),
          time = Utils.ValueGenerator.For(0.3F, 0.5F),
          scale = Utils.ValueGenerator.For(0.8F, 1.0F),
          sinkGravity = 2000F,
          beforeCallback = () => PunchIt(buttonCoinIcon),
          firstCallback = () => {
            ScrambleIt(total.ToString(), insufficientFunds);
            Utils.AudioUtils.Play(SFX.Coin_01);
          },
          eachCallback = () => PunchIt(icon.transform)
        });
      }
    }

    void PunchIt(Transform t) {
      // Complete takes the previous punch to its end before the next one starts, rather than
      // leaving it midway.
      iconSeq.Complete();
      iconSeq = Utils.AnimationUtils.Punch(t, 0.2F);
      iconSeq.Play();
    }

    void ScrambleIt(string total, bool insufficientFunds) {
      textSeq.Complete();
      var randomNumbers = Utils.AnimationUtils.ScrambleNumbers(text, total, 0.2F);
      var flash = insufficientFunds
                    ? Utils.AnimationUtils.ColorFlash(text, normalColor, isfColor, 0.2F, 3)
                    : Utils.AnimationUtils.SetColor(text, normalColor);
      // Join runs the color change alongside the number scramble in one sequence.
      textSeq = randomNumbers.Join(flash);
      textSeq.Play();
    }
  }
}
