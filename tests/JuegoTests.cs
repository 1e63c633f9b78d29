/*
 * Plays the three Game tasks (plow, plant, harvest) through console commands and checks the
 * dialogs, the clock, best times, coins, driving, animal animations, cameras and the arrow. The
 * setup is shared: Juega loads Game for a task and closes its info dialog, and the constructor
 * starts every test in farming mode. Trigger commands name a zone and the object entering it, and
 * the asserts check which entries count. Best times are stored as seconds and shown as minutes and
 * seconds, so 389.98 reads 06:29 and 399.95 reads 06.39.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class JuegoTests : Partida
{
	public JuegoTests()
	{
		Globale.esFarming = true;
	}

	static string Textura(string objeto) => Objeto(objeto).GetComponent<Renderer>().material.mainTexture.name;

	static string Animacion(string objeto) => Objeto(objeto).GetComponent<Animator>().state;

	[Fact]
	public void Cada_tarea_empieza_con_su_texto_su_animal_y_parada_hasta_OnOk()
	{
		Globale.animal_act = 2;
		// Game is reloaded for each task, and the loop ends on task 3, so the checks after it see
		// the harvest scene.
		foreach (var (accion, titulo) in new[] { (1, "PLOW"), (2, "PLANT"), (3, "HARVEST") })
		{
			Globale.accion_act = accion;
			Carga("Game");
			Assert.Equal(titulo, Texto("txt_titulo"));
			Assert.Equal(accion == 3, Activo("plantasp"));
			Assert.Equal(accion != 3, Activo("cultivop"));
		}
		Assert.Equal("harvest the cereal\nbefore time runs out!", Texto("txt_info"));
		Assert.Equal("t_ver", Textura("modelo"));
		Assert.Equal("textu2", Textura("bueyes11"));
		// Time stays frozen while the info dialog is open, and OnOk releases it.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(380f, Globale.tiempo_juego);
		Ejecuta("call Game OnOk");
		Assert.False(Activo("dialogo_info"));
		Assert.Equal(1f, Time.timeScale);
		// With no info dialog and sound off, play starts running at once and the listener is
		// muted.
		Globale.tiene_info = Globale.sonido = false;
		Carga("Game");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0f, AudioListener.volume);
	}

	[Fact]
	public void Escape_pausa_y_reanuda_y_el_reloj_no_corre_en_pausa_ni_baja_de_cero_reinicia_recarga_y_exit_va_a_Inicio()
	{
		Globale.accion_act = 1;
		Carga("Game");
		// Escape while the info dialog is still open leaves time frozen; it opens the pause panel
		// only after OnOk.
		Ejecuta("escape");
		Assert.Equal(0f, Time.timeScale);
		Ejecuta("call Game OnOk", "escape");
		Assert.True(Activo("panel_pausa"));
		float tiempo = Globale.tiempo_juego;
		Ejecuta("wait 1");
		Assert.Equal(tiempo, Globale.tiempo_juego);
		Ejecuta("escape");
		Assert.False(Activo("panel_pausa"));
		// A 0.1 s step from 0.01 s left would go below zero, and the test expects
		// tiempo_success_float to read 0, not a negative value.
		Globale.tiempo_juego = 0.01f;
		Ejecuta("wait 0.1");
		Assert.Equal(0f, Globale.tiempo_success_float);
		Ejecuta("call Game reinicia_juego");
		Assert.Equal("Game", Escena);
		Assert.True(Activo("dialogo_info"));
		Ejecuta("call Game exit");
		Assert.Equal("Inicio", Escena);
	}

	[Fact]
	public void Arar_guarda_como_mejor_el_tiempo_que_queda_y_lo_enseña()
	{
		Juega(1);
		Ejecuta("wait 30", "enter zona remolque 374");
		Assert.True(Activo("panel_success"));
		Assert.Equal("current time 06:29", Texto("txt_current"));
		Assert.Equal(389.98f, PlayerPrefs.GetFloat("best1", 0f), 2);
		Assert.Equal("texturica_barbecho", Textura("zona"));
		Ejecuta("call Game continua");
		Assert.Equal("06.29", Texto("plowText"));
	}

	[Fact]
	public void Sembrar_cuenta_cada_zona_una_vez_solo_con_el_remolque_y_no_empeora_el_mejor_tiempo()
	{
		// The preset best must survive this run unchanged, both in prefs and in the best text.
		PlayerPrefs.SetFloat("best2", 399.95f);
		Juega(2);
		// Neither the horse entering nor a second trailer entry on the same zone adds to
		// num_cosas.
		Ejecuta("enter zona caballo", "enter zona remolque", "enter zona remolque");
		Assert.Equal(1, Globale.num_cosas);
		Assert.Equal("texturica_sembrao", Textura("zona"));
		// 373 more entries are not enough, and 374 finishes the task with num_cosas at 374.
		Ejecuta("enter zona remolque 373");
		Assert.False(Activo("panel_success"));
		Ejecuta("enter zona remolque 374");
		Assert.Equal(374, Globale.num_cosas);
		Assert.True(Activo("panel_success"));
		Assert.Equal(399.95f, PlayerPrefs.GetFloat("best2", 0f));
		Assert.Equal("best time BEST: 06.39", Texto("txt_best"));
		Assert.Equal(100, Monedas);
	}

	[Fact]
	public void Cosechar_60_acaba_la_tarea_3_y_fuera_de_ella_no_cuenta()
	{
		Juega(3);
		// Switching to task 2 during the harvest scene shows that harvest entries count only while
		// task 3 is active.
		Globale.accion_act = 2;
		Ejecuta("enter cosecha remolque");
		Assert.Equal(0, Globale.num_cosas);
		Globale.accion_act = 3;
		Ejecuta("enter cosecha remolque 60");
		Assert.True(Activo("panel_success"));
		Assert.True(PlayerPrefs.GetFloat("best3", 0f) > 379f);
		Assert.Equal(100, Monedas);
	}

	[Fact]
	public void El_caballo_coge_el_remolque_y_la_parte_dos_trae_los_bueyes_de_la_tarea()
	{
		Juega(2);
		Ejecuta("enter remolque caballo");
		Assert.True(Activo("panel_cambio_tercio"));
		Assert.Equal(0f, Time.timeScale);
		// pos_terreno moves the player to the field, locks its height, swaps the horse for the
		// oxen whose number matches the task, and lets time run again.
		Ejecuta("call Game pos_terreno");
		Transform player = Objeto("player").transform;
		Assert.Equal(new Vector3(215.5f, 332.6f, 309.85f), player.position);
		Assert.Equal(RigidbodyConstraints.FreezePositionY, player.GetComponent<Rigidbody>().constraints);
		Assert.True(Activo("buey2_stop"));
		Assert.False(Activo("caballo_stop"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void Llegar_al_final_enseña_el_exito_y_da_100_monedas()
	{
		Juega(1);
		Ejecuta("enter final Player");
		Assert.True(Activo("panel_success"));
		Assert.Equal(100, Monedas);
	}

	[Fact]
	public void Continua_hace_las_tres_tareas_en_libre_y_en_farming_vuelve_a_Farming()
	{
		Globale.esFarming = false;
		Juega(1);
		// In free mode the button reads next until the last task, where it becomes exit_only and
		// continua returns to Inicio. In farming mode one continua goes back to Farming.
		Assert.Equal("next", Imagen("bt_final"));
		Ejecuta("call Game continua");
		Assert.Equal("PLANT", Texto("txt_titulo"));
		Ejecuta("call Game continua");
		Assert.Equal("HARVEST", Texto("txt_titulo"));
		Assert.Equal("exit_only", Imagen("bt_final"));
		Ejecuta("call Game continua");
		Assert.Equal("Inicio", Escena);
		Globale.esFarming = true;
		Juega(1);
		Ejecuta("call Game continua");
		Assert.Equal("Farming", Escena);
	}

	[Fact]
	public void Acelerar_mueve_al_jugador_y_soltar_lo_para()
	{
		Juega(1);
		Ejecuta("call player Throttle", "wait 1");
		Vector3 movido = Objeto("player").transform.position;
		Assert.Equal(260f, movido.z, 0);
		Ejecuta("call player ThrottleRelease", "wait 1");
		// After the throttle is released, a further second leaves the position exactly where it
		// was.
		Assert.Equal(movido, Objeto("player").transform.position);
	}

	[Fact]
	public void Volante_y_pedal_conducen_y_el_animal_anda_segun_parte_y_tarea()
	{
		Juega(3);
		// Full pedal and steering for one second must move the player forward and to the right and
		// turn it past 30 degrees.
		Ejecuta("call pedal HandleInput 1", "call volante HandleInput 1", "wait 1");
		Transform player = Objeto("player").transform;
		Assert.True(player.position.z > 255f && player.position.x > 200f);
		Assert.True(player.eulerAngles.y > 30f);
		Ejecuta("call Game anima_animal_adelante");
		Assert.Equal("Walk", Animacion("animacionCaballo"));
		Assert.True(Activo("caballo_play"));
		Ejecuta("call Game anima_animal_atras");
		Assert.Equal("Walk Inv", Animacion("animacionCaballo"));
		// Before pos_terreno the horse animates. Afterwards the same calls drive buey3 and its
		// mower, and para_animal swaps the play object for the stop one.
		Ejecuta("call Game pos_terreno", "call Game anima_animal_adelante");
		Assert.Equal("Default Take", Animacion("animacionBuey3"));
		Assert.True(Activo("buey3_play") && Activo("segadora_giro"));
		Ejecuta("call Game anima_animal_atras");
		Assert.Equal("Default Take Inverse", Animacion("animacionBuey3"));
		Ejecuta("call Game para_animal");
		Assert.True(Activo("buey3_stop"));
		Assert.False(Activo("buey3_play"));
	}

	[Fact]
	public void NextCamera_cambia_de_camara_y_la_camara_sigue_al_jugador_solo_con_su_giro()
	{
		Juega(1);
		Transform camara = Objeto("camara").transform;
		// The camera is given pitch and roll on purpose. Following must keep only the 45 degree
		// yaw and clear the other two angles.
		camara.eulerAngles = new Vector3(30f, 45f, 10f);
		Ejecuta("move player 300 332.6 250", "wait 1");
		Assert.True(camara.position.x > 290f);
		Assert.Equal(345f, camara.position.y, 1);
		Assert.Equal(new Vector3(0f, 45f, 0f), camara.eulerAngles);
		Ejecuta("call Game NextCamera");
		Assert.True(Activo("camara2"));
		Assert.False(Activo("camara"));
	}

	[Fact]
	public void La_flecha_mira_al_objetivo_y_se_esconde_cerca()
	{
		Juega(1);
		Ejecuta("wait 0.1");
		Assert.Equal(14.52f, Objeto("flecha").transform.eulerAngles.y, 1);
		Assert.True(Objeto("flecha").GetComponent<MeshRenderer>().enabled);
		// Placing the arrow near the target hides its renderer after one short step.
		Ejecuta("move flecha 215 332.6 305", "wait 0.02");
		Assert.False(Objeto("flecha").GetComponent<MeshRenderer>().enabled);
	}

	[Fact]
	public void Chocar_con_trafico_vibra_solo_con_la_vibracion_puesta()
	{
		Juega(1);
		Ejecuta("hit player trafico");
		Assert.Contains("Vibration", salida.ToString());
		// The output is cleared so the second hit proves that no new vibration is printed.
		salida.GetStringBuilder().Clear();
		Globale.vibracion = false;
		Ejecuta("hit player trafico");
		Assert.DoesNotContain("Vibration", salida.ToString());
	}

	[Fact]
	public void Los_gizmos_marcan_cada_waypoint_y_el_rig_crea_el_EventSystem()
	{
		Juega(1);
		Ejecuta("gizmos waypoints");
		// One sphere is expected for each of the four waypoints.
		Assert.Equal(4, Gizmos.spheres.Count);
		Assert.NotNull(Objeto("EventSystem").GetComponent<EventSystem>());
	}
}
