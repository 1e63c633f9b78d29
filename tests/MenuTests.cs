/*
 * Walks the menu scenes, Menu, Controls, Modo and Farming, through console commands and checks
 * where each button and Escape lead. In Modo and Farming the first Escape only closes the open
 * popup, and a second Escape leaves the scene. Farming shows stored best times as minutes and
 * seconds, so 125.7 reads 02.05 and an unset best reads --.--.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Partida
{
	[Fact]
	public void Menu_abre_Modo_Opciones_y_Controls_y_Escape_vuelve_a_Inicio_en_silencio()
	{
		// Menu is reloaded each round because every button leaves it.
		foreach (var (boton, escena) in new[] { ("OnNewGame", "Modo"), ("OnSettings", "Opciones"), ("OnControls", "Controls") })
		{
			Carga("Menu");
			Ejecuta("call Menu " + boton);
			Assert.Equal(escena, Escena);
		}
		Globale.sonido = false;
		Carga("Menu");
		Ejecuta("escape");
		Assert.Equal("Inicio", Escena);
		Assert.Equal(0f, AudioListener.volume);
	}

	[Fact]
	public void Controls_con_Escape_vuelve_al_Menu()
	{
		Carga("Controls");
		Ejecuta("escape");
		Assert.Equal("Menu", Escena);
	}

	[Fact]
	public void Modo_libre_abre_Seleccion_en_la_tarea_1_y_farming_abre_Farming_y_Escape_cierra_antes_de_volver()
	{
		// The preset task 3 shows that free mode resets the task to 1.
		Globale.accion_act = 3;
		Carga("Modo");
		Ejecuta("call Modo pulsa_free", "call Modo pulsa_ok");
		Assert.Equal("Seleccion", Escena);
		Assert.Equal(1, Globale.accion_act);
		Carga("Modo");
		// The first Escape closes the emergento popup without leaving Modo.
		Ejecuta("call Modo pulsa_farming", "escape");
		Assert.False(Activo("emergento"));
		Assert.Equal("Modo", Escena);
		Ejecuta("escape");
		Assert.Equal("Menu", Escena);
		Carga("Modo");
		Ejecuta("call Modo pulsa_farming", "call Modo pulsa_ok");
		Assert.Equal("Farming", Escena);
	}

	[Fact]
	public void Farming_enseña_los_mejores_tiempos_elige_tarea_y_Escape_cierra_antes_de_volver()
	{
		PlayerPrefs.SetFloat("best2", 125.7f);
		Carga("Farming");
		Assert.Equal("--.--", Texto("plowText"));
		Assert.Equal("02.05", Texto("plantText"));
		Ejecuta("call Farming pulsa_accion 3");
		Assert.Equal(3, Globale.accion_act);
		Assert.Equal("ventana3", Imagen("ventana"));
		Ejecuta("escape");
		Assert.False(Activo("emergento"));
		Assert.Equal("Farming", Escena);
		Ejecuta("escape");
		Assert.Equal("Modo", Escena);
		Carga("Farming");
		Ejecuta("call Farming pulsa_accion 1", "call Farming pulsa_ok");
		Assert.Equal("Seleccion", Escena);
	}

	[Fact]
	public void Los_botones_del_menu_y_los_indicadores_se_animan()
	{
		Carga("Menu");
		// Four seconds let the menu animations settle: the new-game button is back to scale 1 and
		// the settings button sits on its marker.
		Ejecuta("wait 4");
		Assert.Equal(1f, Objeto("boton_nuevo").transform.localScale.x, 1);
		Assert.True(Activo("boton_ajustes"));
		Assert.Equal(Objeto("sitio_ajustes").transform.position, Objeto("boton_ajustes").transform.position);
		Carga("Splash");
		Ejecuta("wait 0.1");
		Assert.Equal(273.6f, Objeto("rota").transform.eulerAngles.z, 0);
		Carga("Seleccion");
		Ejecuta("call Seleccion OnDone", "wait 0.1");
		Assert.Equal(26.4f, Objeto("indicador").transform.eulerAngles.z, 0);
	}
}
