/*
 * Drives the game from standard input: Main loads Splash, prints the full state, then hands each
 * line to Ejecuta until end of input or quit. Ejecuta answers show at once; any other command goes
 * to Orden and, when Orden reports no error, is followed by a frame and a print of the state lines
 * that changed, or of all of them after a scene change.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part from typed commands, one a line: loads Splash, then runs frames, presses
/// buttons and delivers triggers, and prints what each command changed.
/// </summary>
public static class Consola
{
	/// <summary>
	/// Simulated seconds per frame, so 50 frames make a second at timeScale 1.
	/// </summary>
	public const float Paso = 0.02f;

	public static void Main()
	{
		Escenas.Registra();
		SceneManager.LoadScene("Splash");
		// LoadScene only marks Splash pending: this frame loads it, and the second one runs its
		// Start calls.
		Frame();
		Console.WriteLine(string.Join("\n", Estado()));
		string linea;
		while ((linea = Console.ReadLine()) != null && linea.Trim() != "quit")
		{
			Ejecuta(linea);
		}
		// Unity saves the prefs on quit.
		PlayerPrefs.Save();
	}

	public static void Ejecuta(string linea)
	{
		string[] p = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0) return;
		if (p[0] == "show")
		{
			Console.WriteLine(p.Length > 1 ? Detalle(p[1]) : string.Join("\n", Estado()));
			return;
		}
		string escena = SceneManager.GetActiveScene().name;
		List<string> antes = Estado();
		string error;
		try
		{
			// The Parse and ChangeType calls in Orden throw FormatException on text that is not a
			// number.
			error = Orden(p);
		}
		catch (FormatException)
		{
			error = "not a number in: " + linea;
		}
		// A rejected command runs no frame, so it costs no simulated time.
		if (error != null)
		{
			Console.WriteLine(error);
			return;
		}
		Frame();
		List<string> despues = Estado();
		if (escena != SceneManager.GetActiveScene().name)
		{
			Console.WriteLine(string.Join("\n", despues));
			return;
		}
		// Except compares distinct lines, and added ones are listed first: 374 active zona objects
		// dropping to 373 prints + active zona x373 and - active zona x374.
		List<string> cambios = despues.Except(antes).Select(l => "+ " + l).Concat(antes.Except(despues).Select(l => "- " + l)).ToList();
		Console.WriteLine(cambios.Count > 0 ? string.Join("\n", cambios) : "(nothing changed)");
	}

	// One frame, and one more when it loaded a scene, so that the scene's Start calls take effect.
	static void Frame()
	{
		if (Engine.Frame(Paso)) Engine.Frame(Paso);
	}

	// Carries out a command up to its last frame; a line saying what is wrong, or null.
	static string Orden(string[] p)
	{
		string uso = "usage: call <object> <method> [arg] | escape | wait <seconds> | enter <object> <tag> [n] | hit <object> <tag> | move <object> x y z | gizmos <object> | show [object] | quit";
		GameObject objeto = p.Length > 1 ? Busca(p[1]) : null;
		// Only escape and wait need no object; an unknown command falls through to the usage.
		if (p[0] != "escape" && p[0] != "wait" && objeto == null) return p.Length > 1 ? "no object named " + p[1] : uso;
		switch (p[0])
		{
			case "call":
				// The first of the object's own scripts, in the order they were added, with a
				// public method of that name.
				var (script, metodo) = Comportamientos(objeto).Select(b => (b, p.Length < 3 ? null : b.GetType().GetMethod(p[2]))).FirstOrDefault(x => x.Item2 != null);
				if (metodo == null) return "no method " + (p.Length < 3 ? "given" : p[2]) + " on " + p[1];
				// Every parameter gets the one argument, or 0 when none is given: call x f 3 on
				// f(int, float) passes 3 and 3.0.
				object[] args = metodo.GetParameters().Select(x => Convert.ChangeType(p.Length > 3 ? p[3] : "0", x.ParameterType, CultureInfo.InvariantCulture)).ToArray();
				try
				{
					// An exception from the method is printed, but the frame still runs.
					metodo.Invoke(script, args);
				}
				catch (TargetInvocationException e) { Console.WriteLine("Exception: " + e.InnerException); }
				return null;
			case "escape":
				Engine.ReleaseKey(KeyCode.Escape);
				return null;
			case "wait":
				if (p.Length < 2 || !float.TryParse(p[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float segundos)) return uso;
				// Runs all but one of round(seconds / Paso) frames; Ejecuta's frame is the last.
				// wait 1 gives 50: 49 here and one after.
				for (int i = 1; i < Math.Round(segundos / Paso); i++) Engine.Frame(Paso);
				return null;
			case "enter":
			case "hit":
				if (p.Length < 3) return uso;
				// The probe, named and tagged as the third word, stays inactive, so it adds no
				// active line, and it lasts until the next scene load; enter passes a Collider on
				// it, hit a Collision naming it.
				GameObject sonda = new GameObject(p[2]) { tag = p[2] };
				sonda.SetActive(false);
				object mensaje = p[0] == "enter" ? sonda.AddComponent<Collider>() : new Collision { gameObject = sonda };
				int n = p.Length > 3 ? int.Parse(p[3]) : 1;
				// The first n active objects of that name in creation order, 1 by default;
				// inactive ones get nothing.
				foreach (GameObject g in Engine.Objects.Where(g => g.name == p[1] && g.activeInHierarchy).Take(n).ToList())
				{
					g.SendMessage(p[0] == "enter" ? "OnTriggerEnter" : "OnCollisionEnter", mensaje);
				}
				return null;
			case "move":
				if (p.Length < 5) return uso;
				float[] v = p.Skip(2).Take(3).Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
				objeto.transform.position = new Vector3(v[0], v[1], v[2]);
				return null;
			case "gizmos":
				Gizmos.spheres.Clear();
				objeto.SendMessage("OnDrawGizmos");
				Console.WriteLine(string.Join("\n", Gizmos.spheres.Select(s => "sphere " + s.center + " radius " + s.radius)));
				return null;
		}
		return uso;
	}

	/// <summary>
	/// The object of that name, an active one first.
	/// </summary>
	public static GameObject Busca(string nombre)
	{
		// OrderBy is stable and false sorts first: active objects come first, each group in
		// creation order.
		return Engine.Objects.Where(g => g.name == nombre).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();
	}

	// The scripts on the object itself.
	internal static IEnumerable<MonoBehaviour> Comportamientos(GameObject g)
	{
		return g.GetComponentsInChildren<MonoBehaviour>().Where(b => b.gameObject == g);
	}

	static string F(float f)
	{
		return f.ToString("0.##", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The active scene, time scale, volume, each text, image, button and slider, and the active
	/// objects, those that share a name counted once.
	/// </summary>
	public static List<string> Estado()
	{
		List<GameObject> todos = Engine.Objects.ToList();
		List<string> lineas = new List<string> { "scene " + SceneManager.GetActiveScene().name, "timeScale " + F(Time.timeScale), "volume " + F(AudioListener.volume) };
		foreach (GameObject g in todos)
		{
			// These lines cover inactive objects too, so hiding a panel changes only its active
			// lines; escaped newlines keep each entry on one line.
			if (g.GetComponent<Text>() is Text t) lineas.Add("text " + g.name + ": \"" + t.text.Replace("\n", "\\n") + "\"");
			if (g.GetComponent<Image>() is Image i) lineas.Add("image " + g.name + ": " + (i.sprite?.name ?? "none"));
			if (g.GetComponent<Button>() is Button b) lineas.Add("button " + g.name + ": interactable " + b.interactable);
			if (g.GetComponent<Slider>() is Slider s) lineas.Add("slider " + g.name + ": " + F(s.value));
		}
		foreach (var grupo in todos.Where(g => g.activeInHierarchy).GroupBy(g => g.name))
		{
			lineas.Add("active " + grupo.Key + (grupo.Count() > 1 ? " x" + grupo.Count() : ""));
		}
		return lineas;
	}

	static string Detalle(string nombre)
	{
		GameObject g = Busca(nombre);
		if (g == null) return "no object named " + nombre;
		Transform t = g.transform;
		string s = nombre + ": active " + g.activeInHierarchy + ", position " + t.position + ", euler " + t.eulerAngles + ", scale " + t.localScale;
		if (g.GetComponent<Renderer>() is Renderer r) s += ", texture " + (r.material.mainTexture?.name ?? "none") + (r.enabled ? "" : ", renderer disabled");
		if (g.GetComponent<Animator>() is Animator a) s += ", animator " + (a.state ?? "none");
		if (g.GetComponent<Rigidbody>() is Rigidbody rb) s += ", constraints " + rb.constraints;
		return s;
	}
}
