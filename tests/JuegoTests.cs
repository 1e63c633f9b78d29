using UnityEngine;
using Xunit;

public class JuegoTests : Partida
{
	public JuegoTests()
	{
		Globale.esFarming = true;
		Globale.accion_act = 1;
		Globale.animal_act = 1;
		Carga("Game");
		Ejecuta("call Game OnOk");
	}

	[Fact]
	public void Arar_guarda_como_mejor_el_tiempo_que_queda_y_lo_enseña()
	{
		Ejecuta("wait 30", "enter zona remolque 374");
		Assert.True(Objeto("panel_success").activeSelf);
		Assert.Equal("current time 06:29", Texto("txt_current"));
		Assert.Equal(389.98f, PlayerPrefs.GetFloat("best1", 0f), 2);
		Ejecuta("call Game continua");
		Assert.Equal("06.29", Texto("plowText"));
	}

	[Fact]
	public void Acelerar_mueve_al_jugador_y_soltar_lo_para()
	{
		Ejecuta("call player Throttle", "wait 1");
		Vector3 movido = Objeto("player").transform.position;
		Assert.Equal(260f, movido.z, 0);
		Ejecuta("call player ThrottleRelease", "wait 1");
		Assert.Equal(movido, Objeto("player").transform.position);
	}
}
