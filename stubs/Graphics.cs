// Stand-in for the HMI runtime that loads the screen logic (not the runtime itself): the types screen logic is
// written against.
namespace Graphics {
	/// <summary>The type screen logic is loaded as.</summary>
	public interface IDocumentLogic {
	}

	public delegate void ScreenTagChangingHandler(string screenTag);

	public delegate void ScreenTagChangedHandler(string screenTag);
}

namespace Graphics.Objects.ScriptObjects {
	public interface IGDocumentWrapper {
		IGWindow getWindow();
		/// <summary>The screen object of that name.</summary>
		object getScriptGraphicObjectByName(string name);
	}

	public interface IGWindow {
		double Width { get; set; }
		double Height { get; set; }
		double Left { get; set; }
		double Top { get; set; }
		string Title { get; set; }
		void Maximize();
		void Minimize();
		void Restore();
		void Close();
		void Print(string title);
	}

	public interface IComboBox {
		void RemoveAllItems();
		void InsertItem(string item);
		int SelectedIndex { get; set; }
		/// <summary>The entry at SelectedIndex, empty where there is none.</summary>
		string SelectedText { get; }
	}

	public interface ITextBox {
		string Text { get; set; }
	}

	public interface ILabel {
		string Text { get; set; }
	}

	public interface IButton {
	}

	public interface IBitmap {
	}
}
