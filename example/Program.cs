// The console host: builds the scenes, loads MainMenu and plays the commands typed on
// standard input, one a line, each followed by a frame (see the README).
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Builders must be registered before the first load, because a load looks its scene up by name
// only when the frame ends.
Scenes.Register ();
Scenes.Load ("MainMenu");
string line;
while ((line = System.Console.ReadLine ()) != null) {
	var words = line.Split (' ', System.StringSplitOptions.RemoveEmptyEntries);
	// A blank or all-space line is skipped without running a frame.
	if (words.Length == 0)
		continue;
	// A failing command prints its message, and the frame below still runs. Examples are an
	// inactive object name, too few words or a bad number.
	try {
		Run (words);
	} catch (System.Exception e) {
		System.Console.WriteLine ("error: " + e.Message);
	}
	FrameLoop.Step ();
	// Mouse input is cleared after the frame, so one drag command moves the mouse for exactly that
	// one frame.
	Input.mouseButtons [0] = false;
	Input.axes.Clear ();
}

static void Run (string[] w)
{
	switch (w [0]) {
	case "load":
		Scenes.Load (w [1]);
		break;
	case "press":
		if (w.Length > 3)
			Find (w [1]).SendMessage (w [2], Value (w [3]));
		else
			Find (w [1]).SendMessage (w [2]);
		break;
	case "set":
		Set (Find (w [1]), w [2], w [3]);
		break;
	case "enter":
	case "exit":
		// The second object's first Collider is passed. If it has none, null matches no parameter
		// and the message finds no receiver.
		Find (w [1]).SendMessage (w [0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", Find (w [2]).GetComponent<Collider> ());
		break;
	case "hit":
		Find (w [1]).SendMessage ("OnCollisionEnter", new Collision { gameObject = Find (w [2]) });
		break;
	case "drag":
		Input.mouseButtons [0] = true;
		Input.axes ["Mouse X"] = float.Parse (w [1], CultureInfo.InvariantCulture);
		Input.axes ["Mouse Y"] = float.Parse (w [2], CultureInfo.InvariantCulture);
		break;
	case "wait":
		// With deltaTime 0.02, "wait 1" runs about 50 frames, and the usual frame after the
		// command follows them.
		FrameLoop.Run (float.Parse (w [1], CultureInfo.InvariantCulture));
		break;
	case "show":
		foreach (var t in Object.FindObjectsOfType<Transform> ()) {
			var text = t.GetComponent<Text> ();
			System.Console.WriteLine (t.name + (text != null ? ": " + text.text : ""));
		}
		System.Console.WriteLine ("prefs: " + string.Join (", ", PlayerPrefs.values.Select (p => p.Key + "=" + p.Value)));
		System.Console.WriteLine ("volume: " + AudioListener.volume + ", fade: " + iTween.cameraFade.ToString ("F2", CultureInfo.InvariantCulture));
		break;
	case "where":
		var at = Find (w [1]).transform;
		System.Console.WriteLine (w [1] + " at " + at.position + " turned " + at.eulerAngles);
		break;
	default:
		System.Console.WriteLine ("unknown command: " + w [0]);
		break;
	}
}

static GameObject Find (string name) => GameObject.Find (name) ?? throw new System.Exception ("no active object " + name);

// An active object's name wins over a number. "3" becomes an int, "0.5" becomes a float, and
// anything else stays a string.
static object Value (string word)
{
	if (GameObject.Find (word) is GameObject g)
		return g;
	if (int.TryParse (word, out int i))
		return i;
	return float.TryParse (word, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : word;
}

// Sets the member on the first component, in adding order with Transform first, that has a public
// field or property of that name. The text is converted with ChangeType, so "set CarSoundToggle
// isOn true" sets the toggle.
static void Set (GameObject g, string member, string value)
{
	foreach (var c in g.GetComponents<Component> ()) {
		var field = c.GetType ().GetField (member);
		var property = c.GetType ().GetProperty (member);
		var type = field?.FieldType ?? property?.PropertyType;
		if (type == null)
			continue;
		var v = System.Convert.ChangeType (value, type, CultureInfo.InvariantCulture);
		if (field != null)
			field.SetValue (c, v);
		else
			property.SetValue (c, v);
		return;
	}
	throw new System.Exception ("no " + member + " on " + g.name);
}
