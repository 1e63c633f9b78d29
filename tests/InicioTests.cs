/*
 * Drives the Splash, Inicio and Opciones scenes through console commands and checks the scene
 * changes, the sound and vibration flags and the prefs they save.
 */
using UnityEngine;
using Xunit;

public class InicioTests : Partida
{
	[Fact]
	public void Splash_abre_Inicio_a_los_diez_segundos_e_inicia_abre_Menu()
	{
		Carga("Splash");
		// Carga has already advanced 0.02 s, so this reaches 9.92 s, just short of the switch; the
		// next wait brings it to 10.12 s.
		Ejecuta("wait 9.9");
		Assert.Equal("Splash", Escena);
		Ejecuta("wait 0.2");
		Assert.Equal("Inicio", Escena);
		Ejecuta("call Inicio inicia");
		Assert.Equal("Menu", Escena);
	}

	[Fact]
	public void Inicio_lee_sonido_y_vibracion_guardados_y_sin_clave_los_enciende()
	{
		// Both flags start false, so only the load itself can turn them on when no keys are saved.
		Globale.sonido = Globale.vibracion = false;
		Carga("Inicio");
		Assert.True(Globale.sonido && Globale.vibracion);
		PlayerPrefs.SetInt("sonido", 0);
		Carga("Inicio");
		Assert.False(Globale.sonido);
		Assert.True(Globale.vibracion);
	}

	[Fact]
	public void Ajustes_cambian_el_icono_y_se_guardan_al_momento()
	{
		Globale.vibracion = false;
		Carga("Opciones");
		Ejecuta("call Opciones pulsa_sonido");
		Assert.False(Globale.sonido);
		Assert.Equal("sonido_off", Imagen("bt_sonido"));
		// Reopening the same prefs file makes the next read come from what was stored, which shows
		// the toggle saved at once.
		PlayerPrefs.UseFile(prefs);
		Assert.Equal(0, PlayerPrefs.GetInt("sonido", 1));
		Ejecuta("call Opciones pulsa_vibracion");
		Assert.Equal("vibra_on", Imagen("bt_vibracion"));
		Assert.Contains("Vibration", salida.ToString());
		PlayerPrefs.UseFile(prefs);
		Assert.Equal(1, PlayerPrefs.GetInt("vibracion", 0));
		salida.GetStringBuilder().Clear();
		Ejecuta("call Opciones pulsa_vibracion");
		Assert.Equal("vibra_off", Imagen("bt_vibracion"));
		Assert.DoesNotContain("Vibration", salida.ToString());
		Ejecuta("escape");
		Assert.Equal("Menu", Escena);
	}
}
