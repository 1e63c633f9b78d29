/*
 * Holds game state in static fields that the trigger and control scripts read and write, so the
 * values last across scene loads without an instance of this component.
 */
using UnityEngine;

public class Globale : MonoBehaviour {

	public static int num_cosas;
	public static float tiempo_juego;
	public static bool juego_pausado;
	public static bool juego_completado;
	public static float tiempo_success_float;
	public static bool esFarming;
	public static bool finalizadoAudio;
	public static bool esParte2;

	/// <summary>
	/// Sound and vibration start on; the trigger scripts check these flags before playing audio or
	/// vibrating.
	/// </summary>
	public static bool sonido = true;
	public static bool vibracion = true;
	public static int animal_act = 1;
	public static int accion_act = 1;
	public static bool tiene_info = true;
	public static string tiempo_success = "00:00";
}
