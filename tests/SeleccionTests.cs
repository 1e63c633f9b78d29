/*
 * Checks the Seleccion scene: paging through animals, locked ones, buying with coins, the timed
 * load into Game, and coins earned from videos. Purchases write a cNLock key and dineroFull at
 * once, and the test rereads the prefs file to check them. Environment variables switch between
 * the video outcomes, and Dispose clears them even if an assert fails.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SeleccionTests : Partida
{
	[Fact]
	public void Elegir_animal_da_la_vuelta_bloquea_y_carga_el_juego_a_los_17_segundos()
	{
		// With c2Lock cleared, animal 2 is unlocked. Paging left from animal 1 lands on a locked
		// one, with its unlock tap shown and OK disabled.
		PlayerPrefs.SetInt("c2Lock", 0);
		Globale.esFarming = false;
		Carga("Seleccion");
		Ejecuta("call Seleccion OnIzq");
		Assert.Equal("l5", Imagen("cocheImage"));
		Assert.True(Activo("tap_unlock"));
		Assert.False(Objeto("OK_bt").GetComponent<Button>().interactable);
		Ejecuta("call Seleccion OnDone");
		Assert.Contains("Toast: Blocked animal!", salida.ToString());
		Assert.False(Activo("loading"));
		Ejecuta("call Seleccion OnDer", "call Seleccion OnDer");
		Assert.Equal("b2", Imagen("cocheImage"));
		Assert.True(Objeto("OK_bt").GetComponent<Button>().interactable);
		// Escape during loading does not leave the scene. Seventeen seconds after OnDone, 16.9 s
		// still shows Seleccion at 100% and 17.1 s reaches Game.
		Ejecuta("call Seleccion OnDone", "escape", "wait 16.9");
		Assert.Equal(2, Globale.animal_act);
		Assert.Equal("Seleccion", Escena);
		Assert.Equal("100%", Texto("porcentajer"));
		Ejecuta("wait 0.2");
		Assert.Equal("Game", Escena);
		Carga("Seleccion");
		Ejecuta("escape");
		Assert.Equal("Modo", Escena);
		Globale.esFarming = true;
		Carga("Seleccion");
		Ejecuta("escape");
		Assert.Equal("Farming", Escena);
	}

	[Fact]
	public void Comprar_animal_cobra_su_precio_para_siempre_y_sin_monedas_no_cambia_nada()
	{
		PlayerPrefs.SetInt("dineroFull", 1800);
		Globale.animal_act = 3;
		Carga("Seleccion");
		// Animal 3 costs 1500, so 1800 coins leave 300 after OnYes, and the next animal cannot be
		// bought with what is left.
		Ejecuta("call Seleccion OnTapUnlock");
		Assert.Equal("1500", Texto("pregunta_precio"));
		Ejecuta("escape");
		Assert.False(Activo("emergente_buy"));
		Assert.Equal("Seleccion", Escena);
		Ejecuta("call Seleccion OnTapUnlock", "call Seleccion OnYes");
		Assert.Equal("300", Texto("dinerito"));
		Assert.Equal("b3", Imagen("cocheImage"));
		PlayerPrefs.UseFile(prefs);
		Assert.Equal(0, PlayerPrefs.GetInt("c3Lock", 1));
		Assert.Equal(300, Monedas);
		Ejecuta("call Seleccion OnDer", "call Seleccion OnTapUnlock", "call Seleccion OnYes");
		Assert.True(Activo("emergente_suficiente"));
		Assert.False(Activo("emergente_buy"));
		Assert.Equal(1, PlayerPrefs.GetInt("c4Lock", 1));
		Assert.Equal(300, Monedas);
		Ejecuta("call Seleccion OnNo_Back");
		Assert.False(Activo("emergente_suficiente"));
		PlayerPrefs.SetInt("dineroFull", 5500);
		Carga("Seleccion");
		// The 5500 coins are spent to exactly zero by the three purchases, which end on animal 2.
		Ejecuta("call Seleccion OnDer", "call Seleccion OnYes", "call Seleccion OnDer", "call Seleccion OnYes");
		Ejecuta("call Seleccion OnDer", "call Seleccion OnDer", "call Seleccion OnYes");
		Assert.Equal(0, Monedas);
		Assert.Equal("b2", Imagen("cocheImage"));
	}

	[Fact]
	public void Un_video_da_100_monedas_con_anuncio_o_sin_el_y_sin_conexion_ninguna()
	{
		// The active manager is read once before the first scene loads, and its value is
		// discarded.
		_ = UnityManager.GetActiveUnityManager;
		Environment.SetEnvironmentVariable("NO_VIDEO_FILL", "1");
		Carga("Seleccion");
		Ejecuta("call Seleccion OnVideo");
		Assert.Contains("Ad: interstitial shown", salida.ToString());
		Assert.Equal(100, Monedas);
		Environment.SetEnvironmentVariable("NO_VIDEO_FILL", null);
		Carga("Seleccion");
		Ejecuta("call Seleccion OnVideo");
		Assert.Contains("Ad: rewarded video shown", salida.ToString());
		Assert.Equal("200", Texto("dinerito"));
		Environment.SetEnvironmentVariable("OFFLINE", "1");
		Globale.animal_act = 2;
		Carga("Seleccion");
		Ejecuta("call Seleccion OnTapUnlock", "call Seleccion OnVideo");
		Assert.Contains("Toast: You need internet connection", salida.ToString());
		Assert.False(Activo("emergente_buy"));
		Assert.Equal(200, Monedas);
		Environment.SetEnvironmentVariable("OFFLINE", null);
		Ejecuta("call Seleccion OnVideo");
		Assert.Equal(300, Monedas);
		// Splitting on the marker gives one more piece than there are matches, so 2 means only the
		// two videos that paid out started: the plain one and the one after going back online.
		Assert.Equal(2, salida.ToString().Split("HandleRewardBasedVideoStarted").Length - 1);
	}
}
