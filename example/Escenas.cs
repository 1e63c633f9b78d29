/*
 * Builds each scene in code: Registra gives Engine one builder per scene name, and every builder
 * puts the scene's controller on an object named after the scene, adds what the scripts need, then
 * calls Rellena. Rellena must come last, since it fills by reflection only the public Object
 * fields still null, reusing an object of the field's name when one exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Vehicles.Car;
using Object = UnityEngine.Object;

/// <summary>
/// The scenes, built as a scene file would hold them. The object that holds a scene's controller is
/// named after the scene.
/// </summary>
public static class Escenas
{
	// Popups and panels that a script opens later start hidden.
	static readonly string[] ocultos = { "emergento", "emergente_buy", "emergente_suficiente", "loading", "tap_unlock",
		"panel_pausa", "panel_cambio_tercio", "panel_success" };

	public static void Registra()
	{
		Engine.RegisterScene("Splash", () =>
		{
			Controlador<SplashController>("Splash");
			// FindObjectOfType sees only active objects; the manager keeps itself across loads in
			// Awake, so returning to Splash adds no second one.
			if (!Object.FindObjectOfType<UnityManager>())
			{
				UnityManager manager = Objeto("UnityManager").AddComponent<UnityManager>();
				// Set after Awake has run; Start, which requests an interstitial with
				// clave_intersticial, runs only in the next frame.
				manager.clave_video = "rewarded-video-unit";
				manager.clave_intersticial = "interstitial-unit";
			}
			Rellena();
		});
		Escena<InicioController>("Inicio");
		Engine.RegisterScene("Menu", () =>
		{
			Controlador<MenuPrincipalController>("Menu");
			Objeto("boton_nuevo").AddComponent<Zoom_boton>().tiempo_empezar = 0.5f;
			Mover_boton mover = Objeto("sitio_ajustes", null, new Vector3(0f, -100f, 0f)).AddComponent<Mover_boton>();
			mover.tiempo_empezar = 1f;
			mover.speed = 600f;
			// Set here because Rellena leaves filled fields alone; the button starts hidden, 600
			// units left of its spot.
			mover.initGameObject = Objeto("boton_ajustes", null, new Vector3(-600f, -100f, 0f));
			mover.initGameObject.SetActive(false);
			Rellena();
		});
		Escena<AjustesController>("Opciones");
		Escena<ControlsController>("Controls");
		Escena<ModeController>("Modo");
		Escena<FarmingController>("Farming");
		Engine.RegisterScene("Seleccion", () =>
		{
			Controlador<SeleccionController>("Seleccion");
			// A child of loading, which starts hidden, so rota gets no Awake or OnEnable until
			// loading is shown.
			Objeto("indicador", Objeto("loading").transform).AddComponent<rota>();
			Rellena();
		});
		Engine.RegisterScene("Game", Juego);
	}

	static void Juego()
	{
		JuegoController juego = Controlador<JuegoController>("Game");
		GameObject player = Objeto("player", null, new Vector3(200f, 332.6f, 250f));
		player.tag = "Player";
		player.AddComponent<Rigidbody>();
		player.AddComponent<CarUserControl>();
		player.AddComponent<ChocaVibra>();
		juego.animaluco_player = player;

		GameObject controles = Objeto("controles");
		controles.AddComponent<MobileControlRig>();
		Objeto("volante", controles.transform).AddComponent<InputAxisScrollbar>().axis = "Horizontal";
		Objeto("pedal", controles.transform).AddComponent<InputAxisScrollbar>().axis = "Vertical";

		juego.cultivop = Objeto("cultivop");
		// All 374 share the name zona, so lookups by name reach only the first; Consola's enter
		// command takes a count.
		for (int i = 0; i < 374; i++)
		{
			GameObject zona = Objeto("zona", juego.cultivop.transform);
			zona.tag = "zona";
			zona.AddComponent<cosa_trigger>();
			zona.AddComponent<MeshRenderer>();
		}
		juego.plantasp = Objeto("plantasp");
		for (int i = 0; i < 60; i++)
		{
			Objeto("cosecha", juego.plantasp.transform).AddComponent<cosecha_trigger>();
		}
		Objeto("remolque").AddComponent<coge_remolque>();
		Objeto("final").AddComponent<check_trigger_final>();

		GameObject flecha = Objeto("flecha", null, new Vector3(200f, 340f, 250f));
		flecha.AddComponent<Helper>().DistanceToHide = 10f;
		flecha.AddComponent<MeshRenderer>();
		Objeto("objetivo", null, new Vector3(215.5f, 332.6f, 309.85f)).tag = "Objetivo";

		GameObject camara = Objeto("camara", null, new Vector3(200f, 345f, 235f));
		camara.AddComponent<SmoothOtherCam>().target = player.transform;
		GameObject camara2 = Objeto("camara2", null, new Vector3(200f, 400f, 250f));
		// CameraSwitch starts at index 0, so its first NextCamera shows camara2 and hides camara,
		// and the next one does the reverse.
		camara2.SetActive(false);
		Objeto("camaras").AddComponent<CameraSwitch>().cameras = new[] { camara, camara2 };

		GameObject waypoints = Objeto("waypoints");
		waypoints.AddComponent<DrawWaypointGizmos_Script>();
		for (int i = 1; i <= 3; i++)
		{
			// Points 20 apart ahead of the player: z 270, 290 and 310.
			Objeto("punto", waypoints.transform, new Vector3(200f, 332.6f, 250f + 20f * i));
		}
		Rellena();
	}

	static void Escena<T>(string nombre) where T : MonoBehaviour
	{
		Engine.RegisterScene(nombre, () => { Controlador<T>(nombre); Rellena(); });
	}

	static T Controlador<T>(string escena) where T : MonoBehaviour
	{
		return Objeto(escena).AddComponent<T>();
	}

	/// <summary>
	/// Hidden before any component is added, so a hidden object's scripts get no Awake or OnEnable
	/// until it is shown.
	/// </summary>
	static GameObject Objeto(string nombre, Transform padre = null, Vector3 posicion = default)
	{
		GameObject objeto = new GameObject(nombre);
		objeto.transform.parent = padre;
		objeto.transform.position = posicion;
		if (ocultos.Contains(nombre)) objeto.SetActive(false);
		return objeto;
	}

	/// <summary>
	/// Fills each public field that the builder left unset the way a scene file does: one object
	/// per field name, carrying a component of the field's type and shared by every script that
	/// names it; arrays element by element; art as blank assets named after the field.
	/// </summary>
	static void Rellena()
	{
		Dictionary<string, Object> arte = new Dictionary<string, Object>();
		// Copied first because Valor adds objects during the loop; those new objects are not
		// visited, so their scripts' fields stay unset.
		foreach (MonoBehaviour b in Engine.Objects.ToList().SelectMany(Consola.Comportamientos))
		{
			foreach (var campo in b.GetType().GetFields().Where(f => !f.IsStatic))
			{
				// Only an existing array is filled, each null element named after the field and
				// its index, as botones0, botones1; a null array is skipped.
				if (campo.FieldType.IsArray && campo.GetValue(b) is Object[] lista)
				{
					for (int i = 0; i < lista.Length; i++)
						lista[i] ??= Valor(campo.Name + i, campo.FieldType.GetElementType(), arte);
				}
				else if (typeof(Object).IsAssignableFrom(campo.FieldType) && campo.GetValue(b) == null)
				{
					// GetValue returns a plain object, so this is a reference test: a destroyed
					// object still counts as set.
					campo.SetValue(b, Valor(campo.Name, campo.FieldType, arte));
				}
			}
		}
	}

	/// <summary>
	/// Texture and Sprite, these exact types, become blank assets kept in arte by name for the rest
	/// of the call; a component field gets that type on the named object, added if missing, so
	/// fields of different types but one name share an object.
	/// </summary>
	static Object Valor(string nombre, Type tipo, Dictionary<string, Object> arte)
	{
		if (tipo == typeof(Texture) || tipo == typeof(Sprite))
		{
			if (!arte.TryGetValue(nombre, out Object asset)) arte[nombre] = asset = (Object)Activator.CreateInstance(tipo, nombre);
			return asset;
		}
		GameObject objeto = Consola.Busca(nombre) ?? Objeto(nombre);
		return tipo == typeof(GameObject) ? objeto : objeto.GetComponent(tipo) ?? objeto.AddComponent(tipo);
	}
}
