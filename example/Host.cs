/*
 * Runs the game frame by frame and drives it with typed text commands. Each command is looked up
 * by its first word in the case-insensitive Commands table, and the static constructor adds
 * [HostCommand] methods to that table. Boot loads the boot scene and runs frames until the first
 * scene opens. Execute dispatches one line and turns any thrown exception into an "error:" line.
 * Most commands end with Settle, which runs frames until the game has been idle for five frames in
 * a row. Resolve and Show both name objects by path, and both number same-named active siblings as
 * "#2", "#3".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Galmeza;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
	/// <summary>Marks `public static string Name(string args)` as a host command word.</summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class HostCommandAttribute : Attribute
	{
		/// <summary>
		/// This is the key in Commands, so it is matched case-insensitively.
		/// </summary>
		public string Word { get; private set; }
		public HostCommandAttribute(string word) { Word = word; }
	}

	/// <summary>
	/// The typed commands: show, tap PATH, call PATH METHOD [ARGS], key KEY, wait SECONDS, jump MESSAGE,
	/// quit. PATH = object names from a root ("Boot" for the overlays) joined by '/'; "Name#2" is the 2nd
	/// active sibling of that name. After a command the host runs frames until the game is idle.
	/// </summary>
	public static class Host
	{
		/// <summary>
		/// The table is public and is the only dispatch point, so Execute sees every entry added
		/// here or later. The "quit" entry only sets the flag and runs no frames.
		/// </summary>
		public static readonly Dictionary<string, Func<string, string>> Commands = new Dictionary<string, Func<string, string>>(StringComparer.OrdinalIgnoreCase) {
			{ "show", args => Show() },
			{ "tap", Tap },
			{ "call", Call },
			{ "key", Key },
			{ "wait", args => { EngineHost.RunSeconds(float.Parse(args, CultureInfo.InvariantCulture)); Settle(); return "ok: wait " + args; } },
			{ "jump", args => { SceneChangeManager.jump(args); Settle(); return "ok: jump " + args; } },
			{ "quit", args => { QuitRequested = true; return "bye"; } },
		};

		/// <summary>
		/// Only Show skips these roots; Resolve can still reach objects under them.
		/// </summary>
		static readonly HashSet<string> HiddenRoots = new HashSet<string> { "ApiRunner" };
		/// <summary>
		/// This caps each wait in Boot and Settle at 20 s of wall-clock time, not game time.
		/// Reaching it ends the wait silently.
		/// </summary>
		static readonly TimeSpan SettleTimeout = TimeSpan.FromSeconds(20);

		/// <summary>
		/// The "quit" command sets this, and so does Application.QuitRequested after any command.
		/// Boot clears it.
		/// </summary>
		public static bool QuitRequested { get; private set; }

		static Host()
		{
			// Every public static method in the assembly is scanned. A marked method that is not
			// string(string) makes CreateDelegate throw, so Host fails to initialize.
			foreach (MethodInfo method in typeof(Host).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static))) {
				var attribute = method.GetCustomAttribute<HostCommandAttribute>();
				if (attribute != null) {
					// The indexer assignment lets a marked method replace a built-in command of
					// the same word.
					Commands[attribute.Word] = (Func<string, string>)Delegate.CreateDelegate(typeof(Func<string, string>), method);
				}
			}
		}

		/// <summary>Registers the builders, builds the boot scene and runs until firstScene is open.</summary>
		public static string Boot(SceneID firstScene)
		{
			QuitRequested = false;
			Galmeza.Boot.FirstScene = firstScene;
			Scenes.RegisterAll();
			UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.BootSceneName, UnityEngine.SceneManagement.LoadSceneMode.Single);
			var watch = Stopwatch.StartNew();
			Galmeza.Boot boot = null;
			// The loop stops on the timeout, on an open SystemDialog, or once the Boot component
			// reports IsDone and the game is idle. The component is looked up after each frame
			// because it only exists once the boot scene has been built.
			while (watch.Elapsed < SettleTimeout && !SystemDialog.IsOpen && !(boot != null && boot.IsDone && IsIdle())) {
				Frame();
				boot = boot ?? UnityEngine.Object.FindObjectOfType<Galmeza.Boot>();
			}
			// This picks up work that started in the last frame of the loop.
			Settle();
			bool open = Galmeza.SceneManager.CurrentSceneId == firstScene;
			// For example, "ok: Home", or "error: Home did not open (a dialog is open)".
			return (open ? "ok: " : "error: ") + firstScene + (open ? string.Empty : " did not open" + (SystemDialog.IsOpen ? " (a dialog is open)" : string.Empty));
		}

		public static string Execute(string commandLine)
		{
			// A null line is treated like an empty one and yields an empty output, not an error.
			string line = (commandLine ?? string.Empty).Trim();
			int space = line.IndexOf(' ');
			// For example, "call UI/Panel SetValue 3" gives the word "call" and the args "UI/Panel
			// SetValue 3".
			string word = space < 0 ? line : line.Substring(0, space);
			Func<string, string> command;
			if (line.Length == 0 || !Commands.TryGetValue(word, out command)) {
				return line.Length == 0 ? string.Empty : "error: unknown command " + word + " (" + string.Join(", ", Commands.Keys) + ")";
			}
			try {
				string output = command(space < 0 ? string.Empty : line.Substring(space + 1).Trim());
				// The |= keeps the flag set once any command has requested a quit.
				QuitRequested |= Application.QuitRequested;
				return output;
			}
			catch (Exception e) {
				// Call's MethodInfo.Invoke wraps exceptions from the invoked method, so the inner
				// exception is reported. For example, a bad path gives "error: ArgumentException:
				// no object X".
				Exception inner = e is TargetInvocationException ? e.InnerException : e;
				return "error: " + inner.GetType().Name + ": " + inner.Message;
			}
		}

		/// <summary>Runs frames until nothing is on its way (load, request, scene change) for a few frames; a request waiting on an open SystemDialog counts as idle.</summary>
		public static void Settle()
		{
			var watch = Stopwatch.StartNew();
			// IsIdle is checked after each frame. Any busy frame resets the count, so at least
			// five frames always run, and the loop ends after five idle frames in a row.
			for (int idleFrames = 0; idleFrames < 5 && watch.Elapsed < SettleTimeout; idleFrames = IsIdle() ? idleFrames + 1 : 0) {
				Frame();
			}
		}

		static void Frame()
		{
			EngineHost.RunFrame();
			if (!IsIdle()) {
				// The sleep runs only while work is pending, which gives loads and requests
				// wall-clock time to finish.
				System.Threading.Thread.Sleep(1);
			}
		}

		static bool IsIdle()
		{
			// Connecting counts as idle while a SystemDialog is open, so a command can return and
			// the dialog can then be tapped.
			return !ProgressManager.IsLoading && (!ProgressManager.IsConnecting || SystemDialog.IsOpen) && !Galmeza.SceneManager.ChangingScene && !ResourceManager.isLoadingAsync;
		}

		static string Tap(string path)
		{
			// Resolve throws for a missing path, and Execute reports that as an error.
			GameObject go = Resolve(path);
			Button button = go.GetComponent<Button>();
			var down = go.GetComponents<IPointerDownHandler>();
			var up = go.GetComponents<IPointerUpHandler>();
			if (!go.activeInHierarchy) {
				return "error: " + path + " is not shown";
			}
			// Because && binds tighter than ||, this fails for a button that is not interactable,
			// or for an object with no button and no pointer handlers.
			if (button != null && !button.interactable || button == null && down.Length + up.Length == 0) {
				return "error: " + path + (button != null ? " is not interactable" : " has no button");
			}
			if (button != null) {
				button.onClick.Invoke();
			}
			else {
				// A Button takes precedence. Otherwise every down handler runs, then every up
				// handler, with event data that has no EventSystem.
				var data = new PointerEventData(null);
				Array.ForEach(down, h => h.OnPointerDown(data));
				Array.ForEach(up, h => h.OnPointerUp(data));
			}
			Settle();
			return "ok: tap " + path;
		}

		/// <summary>call PATH METHOD [ARGS]: a public method (or property setter, set_x) of any component of the object, args converted to its parameters.</summary>
		static string Call(string args)
		{
			// Splitting on spaces means no single argument can contain a space.
			string[] parts = args.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length < 2) {
				return "error: call PATH METHOD [ARGS]";
			}
			string[] values = parts.Skip(2).ToArray();
			foreach (Component c in Resolve(parts[0]).GetComponents<Component>()) {
				// Walking the base types with DeclaredOnly visits each declaring type once,
				// derived types first. The first method whose name matches and whose arguments
				// convert is invoked. Property setters match as "set_x".
				for (Type type = c.GetType(); type != null; type = type.BaseType) {
					foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
						object[] arguments;
						if (method.Name != parts[1] || !TryConvert(values, method.GetParameters(), out arguments)) {
							continue;
						}
						object result = method.Invoke(method.IsStatic ? null : c, arguments);
						// A returned IEnumerator is started as a coroutine on the component and
						// not printed. The Settle that follows runs it.
						if (result is IEnumerator && c is MonoBehaviour) {
							((MonoBehaviour)c).StartCoroutine((IEnumerator)result);
							result = null;
						}
						Settle();
						return "ok: call " + parts[0] + " " + parts[1] + (result != null ? " -> " + result : string.Empty);
					}
				}
			}
			return "error: no method " + parts[1] + " with " + values.Length + " argument(s) on " + parts[0];
		}

		static bool TryConvert(string[] values, ParameterInfo[] parameters, out object[] arguments)
		{
			// The array is allocated before the count check, and the caller ignores it on false.
			arguments = new object[values.Length];
			if (parameters.Length != values.Length) {
				return false;
			}
			try {
				for (int i = 0; i < values.Length; i++) {
					Type type = parameters[i].ParameterType;
					// Strings pass through unchanged. Enums parse by name, ignoring case. Other
					// types go through ChangeType with the invariant culture, so "1.5" becomes a
					// float 1.5 and "true" a bool.
					arguments[i] = type == typeof(string) ? values[i] : type.IsEnum ? Enum.Parse(type, values[i], true) : System.Convert.ChangeType(values[i], type, CultureInfo.InvariantCulture);
				}
				return true;
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException) {
				return false;
			}
		}

		static string Key(string name)
		{
			// An unknown key name makes Enum.Parse throw ArgumentException, which becomes the
			// error output.
			KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
			// The key is held for exactly one frame and then released.
			Input.SetKey(key, true);
			EngineHost.RunFrame();
			Input.SetKey(key, false);
			Settle();
			return "ok: key " + key;
		}

		/// <summary>The object at PATH, shown or hidden (among same-named ones the active first).</summary>
		public static GameObject Resolve(string path)
		{
			GameObject found = null;
			IEnumerable<GameObject> candidates = EngineHost.RootObjects;
			// Leading and trailing slashes are ignored. Each segment searches only the direct
			// children of the previous match.
			foreach (string segment in path.Trim('/').Split('/')) {
				int hash = segment.LastIndexOf('#');
				// With hash > 0, a name that starts with '#' stays literal. For "Button#2": name
				// "Button", index 2, Skip(1). An index of 0 or less skips nothing, and a
				// non-number throws FormatException.
				int index = hash > 0 ? int.Parse(segment.Substring(hash + 1)) : 1;
				string name = hash > 0 ? segment.Substring(0, hash) : segment;
				// The sort is stable, so active matches come first in sibling order, then inactive
				// ones. This matches Show's numbering of active siblings.
				found = candidates.Where(go => go != null && go.name == name).OrderByDescending(go => go.activeSelf).Skip(index - 1).FirstOrDefault();
				if (found == null) {
					throw new ArgumentException("no object " + path);
				}
				candidates = found.transform.Cast<Transform>().Select(t => t.gameObject);
			}
			return found;
		}

		/// <summary>The screen: the open scene's and the overlays' active objects with texts, sprites and buttons; what plays, the web page, asked URLs, tracked ad events.</summary>
		public static string Show()
		{
			var text = new StringBuilder("scene: " + LabelAttribute.GetLabel(Galmeza.SceneManager.CurrentSceneId) + "\n");
			foreach (GameObject root in EngineHost.RootObjects) {
				// Inactive roots and hidden roots are left out together with everything under
				// them.
				if (root != null && root.activeSelf && !HiddenRoots.Contains(root.name)) {
					// The overlays (boot scene) show only what has something to show.
					ShowObject(text, root, root.name, 0, root.name == Scenes.BootSceneName);
				}
			}
			GUI.Labels.ForEach(label => text.AppendLine("gui: " + label));
			if (SystemDialog.IsOpen) {
				text.AppendLine("dialog open");
			}
			text.AppendLine("sound: sheets [" + string.Join(", ", CriAtom.CueSheetsLoaded) + "] bgm " + (CriAtom.CurrentBgm ?? "-") + " se [" + string.Join(", ", CriAtom.PlayedSe)
				+ "] volumes [" + string.Join(", ", CriAtom.CategoryVolumes.Select(v => v.Key + "=" + v.Value.ToString(CultureInfo.InvariantCulture))) + "]");
			text.AppendLine("frame rate: " + Application.targetFrameRate);
			foreach (WebViewObject view in EngineHost.RootObjects.Where(go => go != null).SelectMany(go => go.GetComponentsInChildren<WebViewObject>(true)).Where(v => v.Url != null)) {
				text.AppendLine("web page: " + view.Url + (view.Visible ? " (visible)" : " (hidden)"));
			}
			Application.OpenedUrls.ForEach(url => text.AppendLine("opened url: " + url));
			// A null revenue prints as an empty field between two spaces.
			com.adjust.sdk.Adjust.TrackedEvents.ForEach(e => text.AppendLine("ad event: " + e.eventToken + " " + e.revenue?.ToString(CultureInfo.InvariantCulture) + " " + e.currency));
			return text.ToString().TrimEnd();
		}

		/// <summary>go and its active children, one line each, as `show` prints them.</summary>
		public static string ShowTree(GameObject go)
		{
			var text = new StringBuilder();
			ShowObject(text, go, go.name, 0, false);
			return text.ToString().TrimEnd();
		}

		/// <summary>With onlyContent, objects with nothing shown in or under them are left out.</summary>
		static void ShowObject(StringBuilder text, GameObject go, string name, int depth, bool onlyContent)
		{
			// Each component adds at most one part, from the first type test it passes. An Image
			// with no sprite adds nothing.
			var parts = new List<string>();
			foreach (Component c in go.GetComponents<Component>()) {
				if (c is Text) parts.Add("\"" + ((Text)c).text + "\"");
				else if (c is Image && ((Image)c).sprite != null) parts.Add("sprite " + ((Image)c).sprite.name + (((Image)c).enabled ? string.Empty : " (off)"));
				else if (c is Button) parts.Add(((Button)c).interactable ? "[button]" : "[button disabled]");
				else if (c is InputField) parts.Add("input \"" + ((InputField)c).text + "\"");
				else if (c is Dropdown) parts.Add("dropdown " + ((Dropdown)c).value);
			}
			var children = new StringBuilder();
			// The second active child with a given name prints as "Name#2", which Resolve maps
			// back to that same child.
			var seen = new Dictionary<string, int>();
			foreach (Transform child in go.transform) {
				if (child.gameObject.activeSelf) {
					string childName = child.gameObject.name;
					seen[childName] = seen.TryGetValue(childName, out int n) ? n + 1 : 1;
					// Children go into their own builder, so the parent knows whether any
					// descendant printed before it decides to print itself.
					ShowObject(children, child.gameObject, seen[childName] > 1 ? childName + "#" + seen[childName] : childName, depth + 1, onlyContent);
				}
			}
			// With onlyContent, an object prints if it is the root, has parts, or has printed
			// descendants. Each line is indented two spaces per depth and followed by its
			// children's lines.
			if (!onlyContent || depth == 0 || parts.Count > 0 || children.Length > 0) {
				text.Append(' ', depth * 2).Append(name).AppendLine(parts.Count > 0 ? ": " + string.Join(" ", parts) : string.Empty).Append(children);
			}
		}
	}
}
