/*
 * Logs in to PlayFab and then buys one item, one step at a time: login, start purchase, pay,
 * confirm. Each step starts only inside the success callback of the step before it. A failure at
 * any step logs the error wrapped in a PlayFabException, and nothing after it runs. The calls are
 * asynchronous, so Start returns before any of them finishes.
 */
using LorveRo.Meta;
using PlayFab;
using PlayFab.ClientModels;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Tools.PurchaseTest {
	public class RunPurchaseTest : MonoBehaviour {

		void Start() {
			PlayFabSettings.TitleId  = "YOUR_TITLE_ID";
			Login("YOUR_TITLE_ID");
		}

		private void Login(string titleId){
			Debug.Log("Logging in.");
			// The custom id is the device identifier, so the same device logs in to the same
			// account each time. CreateAccount makes a new account the first time an id is seen,
			// and NewlyCreated reports which case happened.
			LoginWithCustomIDRequest loginRequest = new LoginWithCustomIDRequest {
				TitleId = titleId,
				CreateAccount = true,
				CustomId = SystemInfo.deviceUniqueIdentifier
			};
			PlayFabClientAPI.LoginWithCustomID(loginRequest, (LoginResult result) => {
				string newlyCreated = result.NewlyCreated ? "(new account)" : "(existing account)";
				Debug.Log("Got PlayFabID " + newlyCreated + ": " + result.PlayFabId);
				StartPurchase();
			}, (PlayFabError error) => {
				Debug.Log("Log in failed.\n" + new PlayFabException(error));
			});
		}

		private void StartPurchase(){
			Debug.Log("Starting purchase.");
			StartPurchaseRequest request = new StartPurchaseRequest {
				Items = new List<ItemPurchaseRequest> { new ItemPurchaseRequest {
					ItemId = "VikingAxe",
					Quantity = 1
				}}
			};
			PlayFabClientAPI.StartPurchase(request, (StartPurchaseResult result) => {
				StartPayment(result);
			}, (PlayFabError error) => {
				Debug.Log("Start purchase failed.\n" + new PlayFabException(error));
			});
		}

		private void StartPayment(StartPurchaseResult purchase) {
			Debug.Log("Starting payment.");
			// Find returns the first payment option whose Currency equals "BC". Its provider name
			// and currency are sent back as they are.
			PaymentOption payment = purchase.PaymentOptions.Find(opt => opt.Currency == "BC");
			PayForPurchaseRequest request = new PayForPurchaseRequest {
				OrderId = purchase.OrderId,
				ProviderName = payment.ProviderName,
				Currency = payment.Currency
			};
			PlayFabClientAPI.PayForPurchase(request, (PayForPurchaseResult result) => {
				ConfirmPurchase(result);
			}, (PlayFabError error) => {
				Debug.Log("Pay for purchase failed.\n" + new PlayFabException(error));
			});
		}

		private void ConfirmPurchase(PayForPurchaseResult payment) {
			Debug.Log("Confirming payment.");
			ConfirmPurchaseRequest request = new ConfirmPurchaseRequest();
			// The order id comes from the payment result, so this confirms the same order that was
			// started and paid for.
			request.OrderId = payment.OrderId;
			PlayFabClientAPI.ConfirmPurchase(request, (ConfirmPurchaseResult result) => {
				Debug.Log("Confirmed: " + result.OrderId);
			}, (PlayFabError error) => {
				Debug.Log("Confirm purchase failed.\n" + new PlayFabException(error));
			});
		}
	}
}
