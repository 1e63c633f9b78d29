using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test runs the scenes as the example builds them, from cleared prefs in a temporary file,
/// with what the stand-ins print kept in salida.
/// </summary>
public abstract class Partida : IDisposable
{
	protected readonly StringWriter salida = new StringWriter();
	protected readonly string prefs = Path.GetTempFileName();

	protected Partida()
	{
		PlayerPrefs.UseFile(prefs);
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1f;
		Globale.sonido = Globale.vibracion = Globale.tiene_info = true;
		Globale.animal_act = 1;
		CrossPlatformInputManager.SetAxis("Horizontal", 0f);
		CrossPlatformInputManager.SetAxis("Vertical", 0f);
		Console.SetOut(salida);
		Escenas.Registra();
	}

	public void Dispose()
	{
		File.Delete(prefs);
		Environment.SetEnvironmentVariable("OFFLINE", null);
		Environment.SetEnvironmentVariable("NO_VIDEO_FILL", null);
	}

	protected static void Carga(string escena)
	{
		SceneManager.LoadScene(escena);
		Consola.Ejecuta("wait 0.02");
	}

	protected static void Ejecuta(params string[] ordenes)
	{
		foreach (string orden in ordenes) Consola.Ejecuta(orden);
	}

	protected static string Escena => SceneManager.GetActiveScene().name;

	protected static GameObject Objeto(string nombre) => Consola.Busca(nombre);

	protected static string Texto(string nombre) => Objeto(nombre).GetComponent<Text>().text;

	protected static string Imagen(string nombre) => Objeto(nombre).GetComponent<Image>().sprite.name;

	protected static bool Activo(string nombre) => Objeto(nombre).activeInHierarchy;

	protected static int Monedas => PlayerPrefs.GetInt("dineroFull", 0);

	// A task of the Game scene, its info dialog closed.
	protected static void Juega(int accion)
	{
		Globale.accion_act = accion;
		Carga("Game");
		Ejecuta("call Game OnOk");
	}
}
