/*
 * Runs one payment at a time through the mp library and reports its result once. MakePayment
 * starts the purchase, keeps its service id and callback, and starts a coroutine that polls for a
 * broadcast message id every second. The first message found is queried, and its answer ends the
 * polling and calls the callback with a success flag and a status text.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Assets.Scripts.Managers
{
	public class FortumoManager : MonoBehaviour {

		//================================================
		// Constants
		//================================================
		
		private const string DEBUG_TAG = "FortumoManager => ";
		
		//================================================
		// Attributes
		//================================================
		
		private static FortumoManager instance;

		/// <summary>
		/// True from MakePayment until a query answer arrives or StopPayment runs; while true, new
		/// MakePayment calls are dropped and polling goes on.
		/// </summary>
		private bool makingPayment = false;
		private string serviceId;
		private Action<bool, string> callback;
		
		//================================================
		// FortumoManager Instance
		//================================================
		
		public static FortumoManager Instance 
		{	
			get 
			{	    
				if (instance == null) 
				{			
					GameObject fortumoManager = SelveFenUtils.NewGameObject("FortumoManager", Tags.Untagged, 
					                                                         SelveFenUtils.IconType.Tab, SelveFenUtils.IconColor.Blue);		
					fortumoManager.AddComponent<FortumoManager> ();
				}
				return instance;	
			}		
		}

		//================================================
		// FortumoManager Properties
		//================================================

		public bool MakingPayment
		{
			get { return makingPayment; }
		}
		
		//================================================
		// FortumoManager Methods
		//================================================
		
		void Awake ()
		{	    
			instance = this;
			
			mp.MpUtils.SetLoggingEnabled(true);
			mp.MpUtils.EnablePaymentBroadcast("br.org.beldevex.woodysummer.permissions.PAYMENT_BROADCAST");	
		}
		
		public void MakePayment(mp.PaymentRequest payment, Action<bool, string> paymentCallback)
		{
			// A second request while one is pending returns without ever calling its callback.
			if (makingPayment)
			{
				return;
			}

			mp.MpUtils.MakePayment(payment);
			makingPayment = true;
			serviceId = payment.serviceId;
			callback = paymentCallback;

			StartCoroutine(makePayment());
		}

		/// <summary>
		/// Only clears the flag: polling stops after its current one-second wait, but an answer to
		/// a query already sent still calls the callback.
		/// </summary>
		public void StopPayment()
		{
			makingPayment = false;
		}

		IEnumerator makePayment()
		{
			IEnumerator paymentRoutine = queryPayment ();
			
			while (paymentRoutine.MoveNext()) 
			{
				yield return paymentRoutine.Current;
			}
		}

		IEnumerator queryPayment()
		{
			while (makingPayment) 
			{
				// Zero or less means no message yet, so the loop waits a second and asks again.
				long messageId = mp.MpUtils.PullBroadcastMessageId();

				if(messageId > 0)
				{
					mp.MpUtils.QueryPaymentResponse(messageId, response => 
					{
						bool success = false;
						string debug = string.Empty;
						if (response != null) 
						{
							// Success needs both the requested service id and a Billed status; a
							// message for another service still ends the payment as a failure,
							// with its status as the text.
							if (serviceId.Equals(response.serviceId) && response.billingStatus == mp.MessageStatus.Billed)
							{
								success = true;
							}
							else
							{
								debug = response.billingStatus.ToString();
							}
						} 
						else
						{
							debug = "response empty";
						}

						makingPayment = false;

						if (callback != null)
						{
							callback (success, debug);
						}
					});
				}

				yield return new WaitForSeconds(1);
			}
		}
	}
}
