/*
 * Runs an e-sign dialog screen in which a user is picked from a list, a password is typed and
 * checked, and the result is written back through two bound screen tags. Setting Document binds
 * the window and every named control, so it must happen before OnOpen or any button handler, since
 * those fields stay null until then. OnOpen fills the user list, Button2_MouseUp checks the login
 * and on success sets eSignOK and closes the screen, and Button1_MouseUp sets both eSignEnd and
 * eSignOK and closes it. Changing a screen tag raises ScreenTagChanging and ScreenTagChanged
 * around the swap, and the GetTags/GetScreenTags pairs return the tag properties each id-suffixed
 * script depends on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Kernel.Tag;
using System.Drawing;
using System.Runtime.Remoting;
using Kernel.Logic;
using Kernel.CoreUtility;
using PHIFunctionLibrary.Libs;
using Kernel.Viewer;
using Graphics.Objects;
using Graphics;
using Kernel.Utility.Dynamics;
using System.Windows.Automation;
using PHIFunctionLibrary.Libs.FormControls;
namespace SmartView.CustomLogic {
	/// <summary>
	/// Document Logic
	/// </summary>
	public  class ScrCFRESignTpl02: Graphics.IDocumentLogic {
		
		private static  bool IsRunningWeb = false;
		
		/// <summary>
		/// Static, so every instance shares one window reference, and each Document assignment
		/// overwrites it with the latest window.
		/// </summary>
		private static  Graphics.Objects.ScriptObjects.IGWindow m_oWindow;
		
		private Graphics.Objects.ScriptObjects.IComboBox m_ComboBox1;
		
		private Graphics.Objects.ScriptObjects.ITextBox m_TextBox1;
		
		private Graphics.Objects.ScriptObjects.IButton m_Button2;
		
		private Graphics.Objects.ScriptObjects.IButton m_Button1;
		
		private Graphics.Objects.ScriptObjects.ILabel m_Label4;
		
		private Graphics.Objects.ScriptObjects.ILabel m_Label2;
		
		private Graphics.Objects.ScriptObjects.ILabel m_Label1;
		
		private Graphics.Objects.ScriptObjects.IBitmap m_Image1;
		
		private Graphics.Objects.ScriptObjects.ILabel m_Label3;
		
		/// <summary>
		/// Each control is looked up by its exact name and cast; a missing name leaves the field
		/// null, and an object of another type makes the cast throw InvalidCastException.
		/// </summary>
		public Graphics.Objects.ScriptObjects.IGDocumentWrapper Document {
			set {
				m_oWindow = value.getWindow();
				m_ComboBox1 = ((Graphics.Objects.ScriptObjects.IComboBox)(value.getScriptGraphicObjectByName("ComboBox1")));
				m_TextBox1 = ((Graphics.Objects.ScriptObjects.ITextBox)(value.getScriptGraphicObjectByName("TextBox1")));
				m_Button2 = ((Graphics.Objects.ScriptObjects.IButton)(value.getScriptGraphicObjectByName("Button2")));
				m_Button1 = ((Graphics.Objects.ScriptObjects.IButton)(value.getScriptGraphicObjectByName("Button1")));
				m_Label4 = ((Graphics.Objects.ScriptObjects.ILabel)(value.getScriptGraphicObjectByName("Label4")));
				m_Label2 = ((Graphics.Objects.ScriptObjects.ILabel)(value.getScriptGraphicObjectByName("Label2")));
				m_Label1 = ((Graphics.Objects.ScriptObjects.ILabel)(value.getScriptGraphicObjectByName("Label1")));
				m_Image1 = ((Graphics.Objects.ScriptObjects.IBitmap)(value.getScriptGraphicObjectByName("Image1")));
				m_Label3 = ((Graphics.Objects.ScriptObjects.ILabel)(value.getScriptGraphicObjectByName("Label3")));
			}
		}
		
		private static Graphics.Objects.ScriptObjects.IGWindow Window {
			get {
				return m_oWindow;
			}
		}
		
		private static double Width {
			get {
				return m_oWindow.Width;
			}
			set {
				m_oWindow.Width = value;
			}
		}
		
		private static double Height {
			get {
				return m_oWindow.Height;
			}
			set {
				m_oWindow.Height = value;
			}
		}
		
		private static double Left {
			get {
				return m_oWindow.Left;
			}
			set {
				m_oWindow.Left = value;
			}
		}
		
		private static double Top {
			get {
				return m_oWindow.Top;
			}
			set {
				m_oWindow.Top = value;
			}
		}
		
		private static string Title {
			get {
				return m_oWindow.Title;
			}
			set {
				m_oWindow.Title = value;
			}
		}

		private static void  Maximize() {
			m_oWindow.Maximize();
		}
		
		private static void  Minimize() {
			m_oWindow.Minimize();
		}
		
		private static void  Restore() {
			m_oWindow.Restore();
		}
		
		private static void  Close() {
			m_oWindow.Close();
		}
		
		private static void  Print(string title) {
			m_oWindow.Print(title);
		}
		
		private Graphics.Objects.ScriptObjects.IComboBox ComboBox1 {
			get {
				return m_ComboBox1;
			}
		}
		
		private Graphics.Objects.ScriptObjects.ITextBox TextBox1 {
			get {
				return m_TextBox1;
			}
		}
		
		private Graphics.Objects.ScriptObjects.IButton Button2 {
			get {
				return m_Button2;
			}
		}
		
		private Graphics.Objects.ScriptObjects.IButton Button1 {
			get {
				return m_Button1;
			}
		}
		
		private Graphics.Objects.ScriptObjects.ILabel Label4 {
			get {
				return m_Label4;
			}
		}
		
		private Graphics.Objects.ScriptObjects.ILabel Label2 {
			get {
				return m_Label2;
			}
		}
		
		private Graphics.Objects.ScriptObjects.ILabel Label1 {
			get {
				return m_Label1;
			}
		}
		
		private Graphics.Objects.ScriptObjects.IBitmap Image1 {
			get {
				return m_Image1;
			}
		}
		
		private Graphics.Objects.ScriptObjects.ILabel Label3 {
			get {
				return m_Label3;
			}
		}
		
		/// <summary>
		/// Holds ScriptTagWrapper.Default until setScreenTag binds a real tag.
		/// </summary>
		private Kernel.Tag.ScriptTagWrapper m_eSignOK = Kernel.Tag.ScriptTagWrapper.Default;
		
		private Kernel.Tag.ScriptTagWrapper eSignOK {
			get {
				return m_eSignOK;
			}
			set {
                // Wrappers are compared by _Name only, so assigning a different wrapper with the
                // same name keeps the old one and raises no events.
                if (m_eSignOK._Name != value._Name)
                {
                    // Changing fires before the field is replaced and Changed after, so handlers
                    // can see the old binding and then the new one.
                    OnScreenTagChanging("eSignOK");
					m_eSignOK = value;
                    OnScreenTagChanged("eSignOK");
				}
			}
		}
		
		private Kernel.Tag.ScriptTagWrapper m_eSignEnd = Kernel.Tag.ScriptTagWrapper.Default;
		
		private Kernel.Tag.ScriptTagWrapper eSignEnd {
			get {
				return m_eSignEnd;
			}
			set {
                if (m_eSignEnd._Name != value._Name)
                {
                    OnScreenTagChanging("eSignEnd");
					m_eSignEnd = value;
                    OnScreenTagChanged("eSignEnd");
				}
			}
		}

		public  void setScreenTag(string varName, Kernel.Tag.ScriptTagWrapper tag) {
			// Matching ignores case because the name is upper-cased, so "eSignOk" selects eSignOK;
			// any other name is ignored without error.
			switch (varName.ToUpper()) {
				case "ESIGNOK":
					eSignOK = tag;
					break;
				case "ESIGNEND":
					eSignEnd = tag;
					break;
			}
		}
		
		public  Kernel.Tag.ScriptTagWrapper getScreenTag(string varName) {
			switch (varName.ToUpper()) {
				case "ESIGNOK":
					return eSignOK;
				case "ESIGNEND":
					return eSignEnd;
			}
			// Unknown names give null, which getScreenTagValue turns into a caught exception and a
			// null result.
			return null;
		}
		
		/// <summary>
		/// Example: "#eSignOK.Value" splits into "#eSignOK" and "Value", the '#' is dropped, a tag
		/// named "Area/Flag" becomes "Flag", and "Flag.Value" is normalized; any failure along the
		/// way returns null.
		/// </summary>
		public  object getScreenTagValue(string screenTagExpr) {
			try {
				String[] expr = {screenTagExpr};
				if (screenTagExpr.Contains('.'))
					expr = screenTagExpr.Split('.');
                string realName = getScreenTag(expr[0].Replace("#", ""))._Name;
				string name = realName.Split('/').Last();
				if (expr.Length > 1)
					for (int i = 1; i < expr.Length; i++)
						name += "." + expr[i];
                return ScreenTagItem.NormalizeRuntimeCall(name);
			}
			catch {}
			return null;
		}
		
		public  event  Graphics.ScreenTagChangingHandler ScreenTagChanging;
		
		/// <summary>
		/// The handler is removed first when others exist, so a given method and target is
		/// subscribed at most once however often this is called.
		/// </summary>
		public  void RegisterOnScreenTagChanging(Graphics.ScreenTagChangingHandler handler) {
			if (ScreenTagChanging == null)
			{
				ScreenTagChanging += handler;
			}
			else
			{
				UnregisterOnScreenTagChanging(handler);
				ScreenTagChanging += handler;
			}
		}
		
		public  void UnregisterOnScreenTagChanging(Graphics.ScreenTagChangingHandler handler) {
			if (ScreenTagChanging != null)
			{
				// GetInvocationList returns an array snapshot, so removing from the event inside
				// this loop does not disturb the iteration.
				foreach (Delegate d in ScreenTagChanging.GetInvocationList())
				{
					if (d.Method == handler.Method && d.Target == handler.Target)
					{
						ScreenTagChanging -= (Graphics.ScreenTagChangingHandler)d;
					}
				}
			}
		}
		
		private  void OnScreenTagChanging(string screenTag) {
			if (ScreenTagChanging != null) {
				ScreenTagChanging(screenTag);
			}
		}
		
		public  event Graphics.ScreenTagChangedHandler ScreenTagChanged;
		
		/// <summary>
		/// Same once-only rule as RegisterOnScreenTagChanging, applied to the changed event.
		/// </summary>
		public  void RegisterOnScreenTagChanged(Graphics.ScreenTagChangedHandler handler) {
			if (ScreenTagChanged == null)
			{
				ScreenTagChanged += handler;
			}
			else
			{
				UnregisterOnScreenTagChanged(handler);
				ScreenTagChanged += handler;
			}
		}
		
		public  void UnregisterOnScreenTagChanged(Graphics.ScreenTagChangedHandler handler) {
			if (ScreenTagChanged != null)
			{
				foreach (Delegate d in ScreenTagChanged.GetInvocationList())
				{
					if (d.Method == handler.Method && d.Target == handler.Target)
					{
						ScreenTagChanged -= (Graphics.ScreenTagChangedHandler)d;
					}
				}
			}
		}
		
		private  void OnScreenTagChanged(string screenTag) {
			if (ScreenTagChanged != null) {
				ScreenTagChanged(screenTag);
			}
		}
		
		public  void OnOpen(Kernel.Logic.ILogicalUnit sender) {
			// Script section 'OnOpen'
            List<string> users = SVSecurity.AllUsers();
            // Clearing first keeps a reopened screen from listing users twice.
            ComboBox1.RemoveAllItems();
            foreach (string user in users)
                ComboBox1.InsertItem(user);
            // Preselects the first user in the order SVSecurity.AllUsers returns them.
            ComboBox1.SelectedIndex = 0;
		}

		public  void Button2_MouseUp(Kernel.Logic.ILogicalUnit sender) {
			// Script section 'Button2_MouseUp'
            var user = ComboBox1.SelectedText;
            var password = TextBox1.Text;
            // The profile is fetched before the login so every event message below can include it,
            // whatever the outcome.
            var profile = SVSecurity.GetUserProfile(user);
            SVApplications.Output("E-Sign: " + user);
            // Result 0 is handled as success, 1 as unknown user and 2 as wrong password; any other
            // value leaves Label3 unchanged and sends no event.
            int login = SVSecurity.Login(user, password);
            if (login == 0)
            {
                Label3.Text = "E-Sign " + user + " successful";
                SVEvent.Send("Security", "E-Sign: " + user + " - Profile: " + profile);
                // Setting the tag value is what signals success to whatever is bound to eSignOK;
                // the screen is closed only after a 500 ms pause.
                eSignOK.Value = true;
                SVApplications.Sleep(500);
                SVGraphics.Close("ScrTemplates\\ScrCFRESignTpl02");
            }
            if (login == 1)
            {
                Label3.Text = "User not found";
                SVEvent.Send("Security", "E-Sign failed - User not found: " + user + " - Profile: " + profile);
            }
            if (login == 2)
            {
                Label3.Text = "Password incorrect";
                SVEvent.Send("Security", "E-Sign failed - Password incorrect: " + user + " - Profile: " + profile);
            }
            // The password box is cleared after every attempt, successful or not.
            TextBox1.Text = "";
		}

		public  Kernel.Tag.ITagProperty[] GetTags0c6c7ee1_d160_404c_b1f2_c0ed2852fbaf() {
			
			return new ITagProperty[0];
		}
		
		public  Kernel.Tag.ITagProperty[] GetScreenTags0c6c7ee1_d160_404c_b1f2_c0ed2852fbaf() {
			
			// If GetSubscribedProperty throws, the exception is swallowed and the single slot
			// stays null while the array is still returned.
			ITagProperty[] tags = new ITagProperty[1];
			try {
				tags[0] = eSignOK.GetSubscribedProperty(0);
			} catch (Exception) {}
			return tags;
		}

		public  void Button1_MouseUp(Kernel.Logic.ILogicalUnit sender) {
			// Script section 'Button1_MouseUp'
            eSignEnd.Value = true;
            eSignOK.Value = true;
            SVGraphics.Close("ScrTemplates\\ScrCFRESignTpl02");
		}
		
		public  Kernel.Tag.ITagProperty[] GetTags690d4fe0_7c4c_4c9e_9144_b4af082c3f19() {
			
			return new ITagProperty[0];
		}
		
		public  Kernel.Tag.ITagProperty[] GetScreenTags690d4fe0_7c4c_4c9e_9144_b4af082c3f19() {
			
			// Two slots are filled in order; if the eSignEnd lookup throws, eSignOK is never read
			// and both slots stay null.
			ITagProperty[] tags = new ITagProperty[2];
			try {
				tags[0] = eSignEnd.GetSubscribedProperty(0);
				tags[1] = eSignOK.GetSubscribedProperty(0);
			} catch (Exception) {}
			return tags;
		}
		
		/// <summary>
		/// Expects at least one tag in the array, the CURRENTUSER property from the matching
		/// GetTags method, and prefixes its script value with "Current user: ".
		/// </summary>
		public  object Func____9636833f_9573_42a7_8772_42b98653c786(Kernel.Tag.ITagProperty[] Dynamic_Tag_Var_For_Script) {
			return ((ScriptVar)"Current user: ") + Dynamic_Tag_Var_For_Script[0].ValueScript;
		}
		
		public  Kernel.Tag.ITagProperty[] GetTags9636833f_9573_42a7_8772_42b98653c786() {
			
			ITagProperty[] tags = new ITagProperty[1];
			// The second argument passed here is true.
			tags[0] = ViewerTagManager.GetTagProperty("CURRENTUSER;0", true);
			return tags;
		}
		
		public  Kernel.Tag.ITagProperty[] GetScreenTags9636833f_9573_42a7_8772_42b98653c786() {
			
			return new ITagProperty[0];
		}
		
		public  void Startup(Kernel.Logic.ILogicalUnit sender) {
			// Script section 'Startup'
			Kernel.AppClient.RunServiceClientHelper.RunServiceClient("Startup");
		}
	}
}
