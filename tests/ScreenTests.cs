/*
 * Drives the e-sign screen through ScreenRun and ScrCFRESignTpl02 and checks labels, console
 * output, tag store values and whether the screen stays in SVGraphics.Screens. Each test builds a
 * fresh screen and passes heard.Add as its screen-tag handler, so heard records the bindings in
 * order. The constructor clears the shared tags and captures the console first, which lets event
 * and service lines be asserted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ESignExample;
using Kernel.Tag;
using Kernel.Viewer;
using SmartView.CustomLogic;
using Xunit;

// The runtime stand-in's stores are static: these tests run one after another in this one class, and each starts
// from the same tags.
public class ScreenTests {
	private readonly StringWriter output = new StringWriter();
	private readonly List<string> heard = new List<string>();

	public ScreenTests() {
		// The store returns the same property object for a reference, so values are reset to null
		// rather than removed; this keeps ESign/Ok null for the failed-sign cases and makes the
		// current-user text start as "Current user: ".
		foreach (string reference in new[] { "ESign/Ok;0", "ESign/End;0", "CURRENTUSER;0" })
			ViewerTagManager.GetTagProperty(reference, true).Value = null;
		// Console output is process-wide, so SVEvent and service lines from this test land in this
		// instance's buffer.
		Console.SetOut(output);
	}

	[Fact]
	public void OpeningListsTheUsersAndSelectsTheFirst() {
		ScreenRun run = new ScreenRun(heard.Add);
		Assert.Equal(new[] { "eSignOK", "eSignEnd" }, heard);
		Assert.Contains("Service client: Startup", output.ToString());
		// Reads users.txt from the working directory, which matches the file SVSecurity reads only
		// when tests run from the build directory.
		string[] users = File.ReadAllLines("users.txt").Select(line => line.Split(';')[0]).ToArray();
		Assert.Equal(users, run.ComboBox1.Items);
		Assert.Equal(users[0], run.ComboBox1.SelectedText);
	}

	[Fact]
	public void SignWithTheRightPasswordSetsOkAndCloses() {
		ScreenRun run = new ScreenRun(heard.Add);
		// Relies on users.txt listing alice with password wonderland and profile Operator.
		run.Sign("alice", "wonderland");
		Assert.Equal("E-Sign alice successful", run.Label3.Text);
		Assert.Contains("Event [Security] E-Sign: alice - Profile: Operator", output.ToString());
		Assert.Equal(true, ScreenRun.TagValue("ESign/Ok"));
		Assert.False(run.IsOpen);
		Assert.Equal("", run.TextBox1.Text);
	}

	/// <summary>
	/// For "nobody", IndexOf returns -1, so SelectedText is "" and GetUserProfile("") gives "",
	/// hence the empty user and profile in the event line.
	/// </summary>
	[Theory]
	[InlineData("alice", "wrong", "Password incorrect", "Event [Security] E-Sign failed - Password incorrect: alice - Profile: Operator")]
	[InlineData("nobody", "x", "User not found", "Event [Security] E-Sign failed - User not found:  - Profile: ")]
	public void FailedSignKeepsTheScreenOpen(string user, string password, string label, string eventLine) {
		ScreenRun run = new ScreenRun(heard.Add);
		run.Sign(user, password);
		Assert.Equal(label, run.Label3.Text);
		Assert.Contains(eventLine, output.ToString());
		Assert.Null(ScreenRun.TagValue("ESign/Ok"));
		Assert.True(run.IsOpen);
		Assert.Equal("", run.TextBox1.Text);
	}

	[Fact]
	public void EndSetsBothTagsAndCloses() {
		ScreenRun run = new ScreenRun(heard.Add);
		run.Logic.Button1_MouseUp(run.Document);
		Assert.Equal(true, ScreenRun.TagValue("ESign/End"));
		Assert.Equal(true, ScreenRun.TagValue("ESign/Ok"));
		Assert.False(run.IsOpen);
	}

	[Fact]
	public void CurrentUserShowsWhoSigned() {
		ScreenRun run = new ScreenRun(heard.Add);
		Assert.Equal("Current user: ", run.CurrentUserText());
		run.Sign("bob", "builder");
		Assert.Equal("Current user: bob", run.CurrentUserText());
	}

	[Fact]
	public void BindingRaisesEachHandlerOnceAndOnlyForANewName() {
		ScrCFRESignTpl02 logic = new ScrCFRESignTpl02();
		Graphics.ScreenTagChangingHandler changing = screenTag => heard.Add("changing " + screenTag);
		logic.RegisterOnScreenTagChanging(changing);
		// Registered twice, yet heard gets one "changing" entry.
		logic.RegisterOnScreenTagChanging(changing);
		logic.RegisterOnScreenTagChanged(screenTag => heard.Add("changed " + screenTag));
		Graphics.ScreenTagChangedHandler removed = screenTag => heard.Add("removed " + screenTag);
		logic.RegisterOnScreenTagChanged(removed);
		logic.UnregisterOnScreenTagChanged(removed);
		ScriptTagWrapper first = new ScriptTagWrapper("ESign/Ok");
		logic.setScreenTag("esignok", first);
		// Names match without regard to case and are reported as "eSignOK"; rebinding an existing
		// name raises nothing and keeps the first wrapper.
		logic.setScreenTag("ESIGNOK", new ScriptTagWrapper("ESign/Ok"));
		Assert.Equal(new[] { "changing eSignOK", "changed eSignOK" }, heard);
		Assert.Same(first, logic.getScreenTag("eSignOK"));
		Assert.Null(logic.getScreenTag("eSignNone"));
	}

	[Fact]
	public void ScreenTagValueNamesTheBoundTag() {
		ScrCFRESignTpl02 logic = new ScrCFRESignTpl02();
		logic.setScreenTag("eSignOK", new ScriptTagWrapper("Area/Ok"));
		// Bound to "Area/Ok", the value is the name after the slash plus the given suffix.
		Assert.Equal("Ok.Value", logic.getScreenTagValue("#eSignOK.Value"));
		Assert.Equal("Ok", logic.getScreenTagValue("#eSignOK"));
		Assert.Null(logic.getScreenTagValue("#eSignNone.Value"));
	}

	[Fact]
	public void ScreenTagsOfTheButtonSectionsAreTheBoundTags() {
		ScreenRun run = new ScreenRun(heard.Add);
		ITagProperty ok = ViewerTagManager.GetTagProperty("ESign/Ok;0", true);
		ITagProperty end = ViewerTagManager.GetTagProperty("ESign/End;0", true);
		Assert.Equal(new[] { ok }, run.Logic.GetScreenTags0c6c7ee1_d160_404c_b1f2_c0ed2852fbaf());
		Assert.Equal(new[] { end, ok }, run.Logic.GetScreenTags690d4fe0_7c4c_4c9e_9144_b4af082c3f19());
		ScrCFRESignTpl02 endUnbound = new ScrCFRESignTpl02();
		endUnbound.setScreenTag("eSignOK", new ScriptTagWrapper("ESign/Ok"));
		// An unbound eSignEnd leaves its slot null, giving two null entries.
		Assert.Equal(new ITagProperty[2], endUnbound.GetScreenTags690d4fe0_7c4c_4c9e_9144_b4af082c3f19());
	}
}
