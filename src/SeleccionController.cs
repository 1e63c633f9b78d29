/*
 * Runs the animal selection screen. Start reads the coin balance and the lock flags for animals 2
 * to 5 from PlayerPrefs, then draws the current animal. The left and right buttons cycle through
 * animals 1 to 5 and redraw the view with inicia_animal. Locked animals can be bought through a
 * price popup, and a rewarded video adds 100 coins. Once an unlocked animal is confirmed, its
 * number goes into Globale.animal_act and a loading panel is shown. After a fixed wait, a
 * coroutine raises a flag, and Update then loads the Game scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using GoogleMobileAds.Api;

public class SeleccionController : MonoBehaviour {

	public Text dinerito;
	/// <summary>
	/// Mirrors the PlayerPrefs key "dineroFull". Every change here is written back to that key and
	/// to the dinerito label.
	/// </summary>
	private int moneyActual;
	public Image cocheImage;

	/// <summary>
	/// b1 to b5 are the unlocked sprites and l1 to l5 the locked ones. inicia_animal picks one by
	/// animal number and lock state.
	/// </summary>
	public Sprite b1;
	public Sprite b2;
	public Sprite b3;
	public Sprite b4;
	public Sprite b5;
	public Sprite l1;
	public Sprite l2;
	public Sprite l3;
	public Sprite l4;
	public Sprite l5;

	public GameObject tap_unlock;
	public Text pregunta_precio;
	public GameObject emergente_buy;
	public GameObject emergente_suficiente;

	/// <summary>
	/// Index of the animal on screen. OnIzq and OnDer keep it between 1 and 5.
	/// </summary>
	private int animalActual;
	private int precio_objetivo;
	/// <summary>
	/// Animal 1 is never locked: this flag is only ever set to false, and OnTapUnlock ignores
	/// animal 1.
	/// </summary>
	private bool esta1bloqueado;
	private bool esta2bloqueado;
	private bool esta3bloqueado;
	private bool esta4bloqueado;
	private bool esta5bloqueado;

	public GameObject loading;
	/// <summary>
	/// Set by the _wait coroutine and cleared by Update on the frame it starts the scene load.
	/// </summary>
	private bool esta_cargado;
	public Button OK_bt;
	public Slider barra_loading;
	public Text porcentajer;

	string clave_video;
	private RewardBasedVideoAd rewardBasedVideo;
	private AdRequest request_v;
	private bool tiene_publi_video;
	/// <summary>
	/// Set by the rewarded event and read, then reset, by the closed event. Only a video that was
	/// both rewarded and closed grants coins.
	/// </summary>
	private bool video_terminado;

	void Start () {
		
		// WaitForSeconds runs on scaled time. If a time scale of 0 carried over, the loading wait
		// in _wait would never end.
		Time.timeScale = 1;

		if (Globale.sonido) {
			AudioListener.volume = 1;
		} else {
			AudioListener.volume = 0;
		}

		moneyActual = PlayerPrefs.GetInt("dineroFull",0);
		dinerito.text = moneyActual.ToString();

		esta1bloqueado = false;
		// A missing key reads as 1, so animals 2 to 5 start locked on first run. OnYes writes 0 to
		// unlock them.
		if (PlayerPrefs.GetInt("c2Lock",1) == 1){
			esta2bloqueado = true;
		}
		else{
			esta2bloqueado = false;
		}

		if (PlayerPrefs.GetInt("c3Lock",1) == 1){
			esta3bloqueado = true;
		}
		else{
			esta3bloqueado = false;
		}

		if (PlayerPrefs.GetInt("c4Lock",1) == 1){
			esta4bloqueado = true;
		}
		else{
			esta4bloqueado = false;
		}

		if (PlayerPrefs.GetInt("c5Lock",1) == 1){
			esta5bloqueado = true;
		}
		else{
			esta5bloqueado = false;
		}

		// Expected to be 1–5. Any other value matches no case in inicia_animal or OnDone, so the
		// view and the OK action stay unchanged.
		animalActual = Globale.animal_act;
		inicia_animal ();
		init_video ();
	}

	private void init_video(){
		// With no connection, no ad instance is taken: rewardBasedVideo stays null until OnVideo
		// runs online.
		if(!AndroidNativeFunctions.isConnectInternet())
		{
			tiene_publi_video = false;
		}
		else{
			tiene_publi_video = true;
			clave_video = UnityManager.GetActiveUnityManager.getVideoRewardKey();
			rewardBasedVideo = RewardBasedVideoAd.Instance;
			// The handlers added here are removed in OnDestroy, but only when rewardBasedVideo was
			// set.
			rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded_v;
			rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad_v;
			rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened_v;
			rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted_v;
			rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded_v;
			rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed_v;
			rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication_v;
			RequestRewardedVideo();
		}
	}

	private void RequestRewardedVideo()
	{
		request_v = new AdRequest.Builder().Build();
		rewardBasedVideo.LoadAd(request_v,clave_video);
	}

	public void HandleRewardBasedVideoLoaded_v(object sender, EventArgs args)
	{
		print ("HandleRewardBasedVideoLoaded event received");
	}

	public void HandleRewardBasedVideoFailedToLoad_v(object sender, AdFailedToLoadEventArgs args)
	{
		print(
			"HandleRewardBasedVideoFailedToLoad event received with message: "
			+ args.Message);
		// Requests again right away, so each failure starts a new load.
		RequestRewardedVideo();
	}

	public void HandleRewardBasedVideoOpened_v(object sender, EventArgs args)
	{
		print ("HandleRewardBasedVideoOpened event received");
	}

	public void HandleRewardBasedVideoStarted_v(object sender, EventArgs args)
	{
		print ("HandleRewardBasedVideoStarted event received");
		video_terminado = false;
	}

	public void HandleRewardBasedVideoClosed_v(object sender, EventArgs args)
	{
		print ("HandleRewardBasedVideoClosed event received");
		//cargamos otra publi
		RequestRewardedVideo();

		//si video terminado sumamos 100 monedas
		if (video_terminado) {
			video_terminado = false;
			//cerramos emergente
			emergente_buy.SetActive(false);
			emergente_suficiente.SetActive(false);
			//sumamos 100 monedas
			moneyActual = moneyActual + 100;
			PlayerPrefs.SetInt("dineroFull",moneyActual);
			//enseñamos dinero
			dinerito.text = moneyActual.ToString();
			
		} else {
			emergente_buy.SetActive(false);
			emergente_suficiente.SetActive(false);
		}
	}

	public void HandleRewardBasedVideoRewarded_v(object sender, Reward args)
	{
		string type = args.Type;
		double amount = args.Amount;
		print(
			"HandleRewardBasedVideoRewarded event received for "
			+ amount.ToString() + " " + type);
		video_terminado = true;
	}

	public void HandleRewardBasedVideoLeftApplication_v(object sender, EventArgs args)
	{
		print ("HandleRewardBasedVideoLeftApplication event received");
	}

	void OnDestroy(){
		if(rewardBasedVideo != null){
			rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded_v;
			rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad_v;
			rewardBasedVideo.OnAdOpening -= HandleRewardBasedVideoOpened_v;
			rewardBasedVideo.OnAdStarted -= HandleRewardBasedVideoStarted_v;
			rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded_v;
			rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed_v;
			rewardBasedVideo.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication_v;
		}
	}

	/// <summary>
	/// A locked animal gets its locked sprite, the tap_unlock overlay and a disabled OK button. An
	/// unlocked one gets the reverse.
	/// </summary>
	private void inicia_animal(){
		switch (animalActual) {
		case 1:
			if (esta1bloqueado) {
				tap_unlock.SetActive (true);
				cocheImage.sprite = l1;
				OK_bt.interactable = false;
			} else {
				tap_unlock.SetActive (false);
				cocheImage.sprite = b1;
				OK_bt.interactable = true;
			}
			break;
		case 2:
			if (esta2bloqueado) {
				tap_unlock.SetActive (true);
				cocheImage.sprite = l2;
				OK_bt.interactable = false;
			} else {
				tap_unlock.SetActive (false);
				cocheImage.sprite = b2;
				OK_bt.interactable = true;
			}
			break;
		case 3:
			if (esta3bloqueado) {
				tap_unlock.SetActive (true);
				cocheImage.sprite = l3;
				OK_bt.interactable = false;
			} else {
				tap_unlock.SetActive (false);
				cocheImage.sprite = b3;
				OK_bt.interactable = true;
			}
			break;
		case 4:
			if (esta4bloqueado) {
				tap_unlock.SetActive (true);
				cocheImage.sprite = l4;
				OK_bt.interactable = false;
			} else {
				tap_unlock.SetActive (false);
				cocheImage.sprite = b4;
				OK_bt.interactable = true;
			}
			break;
		case 5:
			if (esta5bloqueado) {
				tap_unlock.SetActive (true);
				cocheImage.sprite = l5;
				OK_bt.interactable = false;
			} else {
				tap_unlock.SetActive (false);
				cocheImage.sprite = b5;
				OK_bt.interactable = true;
			}
			break;
		}
	}

	void Update () 
	{
		// Back is ignored while the loading panel is up. Otherwise the first press closes any open
		// popup, and a press with no popup open leaves the scene.
		if(Input.GetKeyUp(KeyCode.Escape) && !loading.activeInHierarchy)
		{
			if (emergente_buy.activeInHierarchy || emergente_suficiente.activeInHierarchy){
				emergente_buy.SetActive(false);
				emergente_suficiente.SetActive(false);
			}
			else if (!emergente_buy.activeInHierarchy && !emergente_suficiente.activeInHierarchy){
				OnBack();
			}
		}

		// The flag is cleared before the load so that LoadSceneAsync is called only once.
		if (esta_cargado) {
			esta_cargado = false;
			SceneManager.LoadSceneAsync ("Game");
		}
	}

	public void OnBack(){
		// Returns to "Farming" or "Modo", depending on Globale.esFarming.
		if(Globale.esFarming)
		{
			UnityManager.GetActiveUnityManager.LoadSceneMute("Farming");
		}
		else
		{
			UnityManager.GetActiveUnityManager.LoadSceneMute("Modo");
		}
	}

	/// <summary>
	/// Only an unlocked animal starts the game. A locked one shows a toast and changes nothing.
	/// </summary>
	public void OnDone(){
		
		switch (animalActual) {
		case 1:
			if (!esta1bloqueado) {
				Globale.animal_act = 1;
				loading.SetActive(true);
				WaitCarrera (17.0f);
			} else {
				AndroidNativeFunctions.ShowToast ("Blocked animal!");
			}
			break;
		case 2:
			if (!esta2bloqueado) {
				Globale.animal_act = 2;
				loading.SetActive(true);
				WaitCarrera (17.0f);
			} else {
				AndroidNativeFunctions.ShowToast ("Blocked animal!");
			}
			break;
		case 3:
			if (!esta3bloqueado) {
				Globale.animal_act = 3;
				loading.SetActive(true);
				WaitCarrera (17.0f);
			} else {
				AndroidNativeFunctions.ShowToast ("Blocked animal!");
			}
			break;
		case 4:
			if (!esta4bloqueado) {
				Globale.animal_act = 4;
				loading.SetActive(true);
				WaitCarrera (17.0f);
			} else {
				AndroidNativeFunctions.ShowToast ("Blocked animal!");
			}
			break;
		case 5:
			if (!esta5bloqueado) {
				Globale.animal_act = 5;
				loading.SetActive(true);
				WaitCarrera (17.0f);
			} else {
				AndroidNativeFunctions.ShowToast ("Blocked animal!");
			}
			break;
		}
	}

	/// <summary>
	/// Wraps around: going left from animal 1 shows animal 5, and OnDer goes from 5 back to 1.
	/// </summary>
	public void OnIzq(){
		if (animalActual > 1) {
			animalActual--;
		} else {
			animalActual = 5;
		}
		inicia_animal ();
	}

	public void OnDer(){
		if (animalActual < 5) {
			animalActual++;
		} else {
			animalActual = 1;
		}
		inicia_animal ();
	}

	/// <summary>
	/// Opens the price popup only for a locked animal 2 to 5. Animal 1 and unlocked animals do
	/// nothing.
	/// </summary>
	public void OnTapUnlock(){
		switch (animalActual) {
		case 1:
			break;
		case 2:
			if(esta2bloqueado){
				desbloquea_animal();
			}
			break;
		case 3:
			if(esta3bloqueado){
				desbloquea_animal();
			}
			break;
		case 4:
			if(esta4bloqueado){
				desbloquea_animal();
			}
			break;
		case 5:
			if(esta5bloqueado){
				desbloquea_animal();
			}
			break;
		}
	}

	public void OnYes(){
		// These prices must match those shown by desbloquea_animal. Example: with 1200 coins,
		// animal 3 (1500) opens the not-enough popup; with 1800 coins, the purchase leaves 300.
		precio_objetivo = get_precio_objetivo ();
		if (moneyActual >= precio_objetivo) {
			if (animalActual == 2) {
				esta2bloqueado = false;
				PlayerPrefs.SetInt("c2Lock",0);
			} else if (animalActual == 3) {
				esta3bloqueado = false;
				PlayerPrefs.SetInt("c3Lock",0);
			} else if (animalActual == 4) {
				esta4bloqueado = false;
				PlayerPrefs.SetInt("c4Lock",0);
			} else if (animalActual == 5) {
				esta5bloqueado = false;
				PlayerPrefs.SetInt("c5Lock",0);
			}
			// Only runs after the balance check, so the balance cannot go below zero.
			moneyActual = moneyActual - precio_objetivo;
			PlayerPrefs.SetInt("dineroFull",moneyActual);
			// Save flushes both the lock key and the new balance at once.
			PlayerPrefs.Save ();
			dinerito.text = moneyActual.ToString();
			// Redraws with the new lock state, which swaps in the unlocked sprite and enables OK.
			inicia_animal ();
			emergente_buy.SetActive(false);
			emergente_suficiente.SetActive(false);
		} else {
			emergente_buy.SetActive(false);
			emergente_suficiente.SetActive(true);
		}
	}

	public void OnNo_Back(){
		emergente_buy.SetActive(false);
		emergente_suficiente.SetActive(false);
	}

	/// <summary>
	/// When a video is loaded, it is shown and the coins come later from
	/// HandleRewardBasedVideoClosed_v. When none is loaded, 100 coins are granted here at once
	/// after ForcePub. When offline, only a toast is shown.
	/// </summary>
	public void OnVideo(){
		if(AndroidNativeFunctions.isConnectInternet())
		{
			// Start may have run offline, which leaves rewardBasedVideo null. Setting it up here
			// first keeps the IsLoaded call below from running on null.
			if(rewardBasedVideo == null){
				init_video();
			}
			if(rewardBasedVideo.IsLoaded())
			{
				rewardBasedVideo.Show();
				emergente_buy.SetActive(false);
				emergente_suficiente.SetActive(false);
			}
			else
			{
				RequestRewardedVideo();
				//forzamos publi
				UnityManager.GetActiveUnityManager.ForcePub();
				//si no hay video sumamos 100 monedas
				moneyActual = moneyActual + 100;
				PlayerPrefs.SetInt("dineroFull",moneyActual);
				//enseñamos dinero
				dinerito.text = moneyActual.ToString();
				emergente_buy.SetActive(false);
				emergente_suficiente.SetActive(false);
			}
		}
		else{
			emergente_buy.SetActive(false);
			emergente_suficiente.SetActive(false);
			AndroidNativeFunctions.ShowToast("You need internet connection");
		}
	}

	/// <summary>
	/// Shows the price and opens the buy popup. OnYes then charges the amount from
	/// get_precio_objetivo.
	/// </summary>
	private void desbloquea_animal(){
		if (animalActual == 2) {
			pregunta_precio.text = "1000";
		} else if (animalActual == 3) {
			pregunta_precio.text = "1500";
		} else if (animalActual == 4) {
			pregunta_precio.text = "2000";
		} else if (animalActual == 5) {
			pregunta_precio.text = "2500";
		}

		emergente_buy.SetActive(true);
		emergente_suficiente.SetActive(false);
	}

	private int get_precio_objetivo(){
		// Stays 0 for animal 1 or any value outside 2 to 5.
		int p = 0;
		if (animalActual == 2) {
			p = 1000;
		} else if (animalActual == 3) {
			p = 1500;
		} else if (animalActual == 4) {
			p = 2000;
		} else if (animalActual == 5) {
			p = 2500;
		}
		return p;
	}

	/// <summary>
	/// Both coroutines run side by side with the same duration. One drives the bar, and the other
	/// sets esta_cargado when the time is up.
	/// </summary>
	public void WaitCarrera (float seconds) {
		StartCoroutine (_wait (seconds));
		StartCoroutine (_wait_barra_loading (seconds));
	}

	IEnumerator _wait_barra_loading (float time) {
		// The bar runs 100 steps of (time − 1)/100 s each. For 17 s that is 0.16 s per step, so
		// the bar reaches 100 about one second before _wait ends. The value is added to rather
		// than set, so the label shows 100% only if the bar starts at 0.
		for (int i= 0; i < 100; i++){
			barra_loading.value = barra_loading.value + 1;
			porcentajer.text = barra_loading.value + "%";
			yield return new WaitForSeconds (((time - 1.0f)/100.0f));
		}
	}

	IEnumerator _wait (float time) {
		yield return new WaitForSeconds (time);
		esta_cargado = true;
	}
}
