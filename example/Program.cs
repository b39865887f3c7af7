// Does the HMI runtime's part for the e-sign screen: opens it with its logic, binds its screen tags and plays the
// operator.
using System;
using Graphics;
using Kernel.Tag;
using Kernel.Viewer;
using PHIFunctionLibrary.Libs;
using PHIFunctionLibrary.Libs.FormControls;
using SmartView.CustomLogic;

namespace ESignExample {
	/// <summary>The e-sign screen as the runtime opens it: its document, its objects and its logic.</summary>
	public class ScreenRun {
		public const string Screen = "ScrTemplates\\ScrCFRESignTpl02";
		public readonly ScreenDocument Document = new ScreenDocument();
		public readonly ComboBox ComboBox1 = new ComboBox();
		public readonly TextBox TextBox1 = new TextBox();
		public readonly Label Label3 = new Label();
		public readonly ScrCFRESignTpl02 Logic = new ScrCFRESignTpl02();

		public ScreenRun(ScreenTagChangedHandler changed) {
			Document.Objects["ComboBox1"] = ComboBox1;
			Document.Objects["TextBox1"] = TextBox1;
			Document.Objects["Button1"] = new Button();
			Document.Objects["Button2"] = new Button();
			Document.Objects["Label1"] = new Label();
			Document.Objects["Label2"] = new Label();
			Document.Objects["Label3"] = Label3;
			Document.Objects["Label4"] = new Label();
			Document.Objects["Image1"] = new Bitmap();
			SVGraphics.Screens[Screen] = Document.Window;
			Logic.Document = Document;
			Logic.RegisterOnScreenTagChanged(changed);
			Logic.setScreenTag("eSignOK", new ScriptTagWrapper("ESign/Ok"));
			Logic.setScreenTag("eSignEnd", new ScriptTagWrapper("ESign/End"));
			Logic.Startup(Document);
			Logic.OnOpen(Document);
		}

		public bool IsOpen {
			get {
				return SVGraphics.Screens.ContainsKey(Screen);
			}
		}

		/// <summary>The operator selects the user (no entry where the user is not listed), types the password and
		/// presses Sign.</summary>
		public void Sign(string user, string password) {
			ComboBox1.SelectedIndex = ComboBox1.Items.IndexOf(user);
			TextBox1.Text = password;
			Logic.Button2_MouseUp(Document);
		}

		/// <summary>The current-user text, computed as the runtime does: GetTags… gives the tags for Func….</summary>
		public string CurrentUserText() {
			return Logic.Func____9636833f_9573_42a7_8772_42b98653c786(Logic.GetTags9636833f_9573_42a7_8772_42b98653c786()).ToString();
		}

		/// <summary>The value of the tag of that name in the tag store.</summary>
		public static object TagValue(string name) {
			return ViewerTagManager.GetTagProperty(name + ";0", true).Value;
		}
	}

	public static class Program {
		public static int Main(string[] args) {
			ScreenRun run = new ScreenRun(screenTag => Console.WriteLine("Screen tag changed: " + screenTag));
			Console.WriteLine("Users: " + string.Join(", ", run.ComboBox1.Items));
			Console.WriteLine("Selected: " + run.ComboBox1.SelectedText);
			Console.WriteLine("#eSignOK.Value: " + run.Logic.getScreenTagValue("#eSignOK.Value"));
			Console.WriteLine(run.CurrentUserText());
			if (args.Length == 3 && args[0] == "sign") {
				run.Sign(args[1], args[2]);
			} else if (args.Length == 1 && args[0] == "end") {
				run.Logic.Button1_MouseUp(run.Document);
			} else if (args.Length > 0) {
				Console.Error.WriteLine("usage: ESignExample.exe [sign USER PASSWORD | end]");
				return 2;
			} else {
				return 0;
			}
			Console.WriteLine(run.CurrentUserText());
			Console.WriteLine("Label3: " + run.Label3.Text);
			Console.WriteLine("TextBox1: " + run.TextBox1.Text);
			Console.WriteLine("ESign/Ok: " + ScreenRun.TagValue("ESign/Ok"));
			Console.WriteLine("ESign/End: " + ScreenRun.TagValue("ESign/End"));
			Console.WriteLine("Screen open: " + run.IsOpen);
			return 0;
		}
	}
}
