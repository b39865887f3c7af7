// Stand-in for the HMI runtime that loads the screen logic (not the runtime itself): the screen document and its
// objects, plain objects holding what an operator would see.
using System;
using System.Collections.Generic;
using Graphics.Objects.ScriptObjects;
using Kernel.Logic;

namespace PHIFunctionLibrary.Libs.FormControls {
	/// <summary>A screen: its window and its objects by name. It is also the sender of its script sections.</summary>
	public class ScreenDocument : IGDocumentWrapper, ILogicalUnit {
		public readonly Window Window = new Window();
		public readonly Dictionary<string, object> Objects = new Dictionary<string, object>();

		public IGWindow getWindow() {
			return Window;
		}

		public object getScriptGraphicObjectByName(string name) {
			return Objects[name];
		}
	}

	public class Window : IGWindow {
		public double Width { get; set; }
		public double Height { get; set; }
		public double Left { get; set; }
		public double Top { get; set; }
		public string Title { get; set; }
		/// <summary>Normal, Maximized, Minimized or Closed.</summary>
		public string State = "Normal";

		public void Maximize() {
			State = "Maximized";
		}

		public void Minimize() {
			State = "Minimized";
		}

		public void Restore() {
			State = "Normal";
		}

		public void Close() {
			State = "Closed";
		}

		public void Print(string title) {
			Console.WriteLine("Print: " + title);
		}
	}

	public class ComboBox : IComboBox {
		public readonly List<string> Items = new List<string>();
		public int SelectedIndex { get; set; } = -1;

		public string SelectedText {
			get {
				return SelectedIndex >= 0 && SelectedIndex < Items.Count ? Items[SelectedIndex] : "";
			}
		}

		public void RemoveAllItems() {
			Items.Clear();
			SelectedIndex = -1;
		}

		public void InsertItem(string item) {
			Items.Add(item);
		}
	}

	public class TextBox : ITextBox {
		public string Text { get; set; } = "";
	}

	public class Label : ILabel {
		public string Text { get; set; } = "";
	}

	public class Button : IButton {
	}

	public class Bitmap : IBitmap {
	}
}
