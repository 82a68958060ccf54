// Stand-in for uniSWF (namespaces pumpkin.*), the library that shows the Flash-built UI, which cannot
// be had here: only the members that src/ calls. A clip's named children are built from the art
// placeholder under src/Resources/; nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using pumpkin.events;
using pumpkin.text;
using UnityEngine;

namespace pumpkin.events {
	public class CEvent {
		public string type;
		public object currentTarget;
		public CEvent(string type) { this.type = type; }
	}

	public class MouseEvent : CEvent {
		public const string MOUSE_ENTER = "mouseEnter";
		public const string MOUSE_DOWN = "mouseDown";
		public const string MOUSE_LEAVE = "mouseLeave";
		public const string MOUSE_UP = "mouseUp";
		public MouseEvent(string type) : base(type) { }
	}
}

namespace pumpkin.text {
	public class TextField : pumpkin.display.DisplayObject {
		public string text = "";
	}
}

namespace pumpkin.display {
	public class DisplayObject {
		public string name;
		public float x, y, width, height, scaleX = 1f, scaleY = 1f, alpha = 1f;
		public bool visible = true, mouseEnabled = true;
		readonly Dictionary<string, List<Action<CEvent>>> listeners = new Dictionary<string, List<Action<CEvent>>>();

		public void addEventListener(string type, Action<CEvent> listener) {
			if (!listeners.ContainsKey(type)) listeners[type] = new List<Action<CEvent>>();
			listeners[type].Add(listener);
		}

		/// <summary>The mouse's event on this object: it reaches the listeners, in the order they were
		/// added, only while this object is visible and mouseEnabled.</summary>
		public void dispatchEvent(CEvent e) {
			if (!visible || !mouseEnabled || !listeners.TryGetValue(e.type, out List<Action<CEvent>> list)) return;
			e.currentTarget = this;
			foreach (Action<CEvent> listener in list.ToArray()) listener(e);
		}
	}

	public class DisplayObjectContainer : DisplayObject {
		public readonly List<DisplayObject> children = new List<DisplayObject>();
		public void addChild(DisplayObject child) => children.Add(child);
		public DisplayObject getChildByName(string name) => children.Find(c => c.name == name);
	}

	public class Stage : DisplayObjectContainer { }

	public class MovieClip : DisplayObjectContainer {
		public bool mouseChildrenEnabled = true;

		public MovieClip() { }

		/// <summary>"file:symbol": the symbol's children, one a line of the placeholder
		/// Resources/file.txt as "symbol name kind".</summary>
		public MovieClip(string linkage) {
			string[] fileAndSymbol = linkage.Split(':');
			foreach (string line in File.ReadLines(Path.Combine(AppContext.BaseDirectory, "Resources", fileAndSymbol[0] + ".txt"))) {
				string[] f = line.Split(' ');
				if (f[0] != fileAndSymbol[1]) continue;
				DisplayObject child = f[2] == "TextField" ? new TextField() : new MovieClip();
				child.name = f[1];
				addChild(child);
			}
		}
	}

	/// <summary>Owns the stage that the UI is added to.</summary>
	public class MovieClipOverlayCameraBehaviour : MonoBehaviour {
		public static MovieClipOverlayCameraBehaviour instance;
		public Stage stage;

		void Awake() {
			instance = this;
			stage = new Stage();
		}
	}
}
