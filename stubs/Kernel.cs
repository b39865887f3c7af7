// Stand-in for the HMI runtime that loads the screen logic (not the runtime itself): its kernel, with the tag store
// in memory.
using System;
using System.Collections.Generic;
using Kernel.Tag;
using Kernel.Utility.Dynamics;

namespace Kernel.Logic {
	/// <summary>What sends a script section: here the screen document.</summary>
	public interface ILogicalUnit {
	}
}

namespace Kernel.Tag {
	/// <summary>One property of a tag.</summary>
	public interface ITagProperty {
		object Value { get; set; }
		/// <summary>The value as a script value.</summary>
		ScriptVar ValueScript { get; }
	}

	/// <summary>A screen tag's binding to a real tag, made from the tag's name.</summary>
	public class ScriptTagWrapper {
		/// <summary>Binds no tag.</summary>
		public static readonly ScriptTagWrapper Default = new ScriptTagWrapper(null);

		public readonly string _Name;

		public ScriptTagWrapper(string name) {
			_Name = name;
		}

		/// <summary>The bound tag's value in the tag store.</summary>
		public object Value {
			get {
				return GetSubscribedProperty(0).Value;
			}
			set {
				GetSubscribedProperty(0).Value = value;
			}
		}

		public ITagProperty GetSubscribedProperty(int index) {
			if (_Name == null)
				throw new InvalidOperationException("The screen tag is bound to no tag.");
			return Kernel.Viewer.ViewerTagManager.GetTagProperty(_Name + ";" + index, true);
		}
	}
}

namespace Kernel.Viewer {
	/// <summary>The tag store: one property a reference NAME;INDEX, the same object for the same reference.</summary>
	public static class ViewerTagManager {
		private static readonly Dictionary<string, ITagProperty> properties = new Dictionary<string, ITagProperty>();

		public static ITagProperty GetTagProperty(string reference, bool subscribe) {
			ITagProperty property;
			if (!properties.TryGetValue(reference, out property))
				properties[reference] = property = new TagProperty();
			return property;
		}

		private class TagProperty : ITagProperty {
			public object Value { get; set; }

			public ScriptVar ValueScript {
				get {
					return (ScriptVar)Convert.ToString(Value);
				}
			}
		}
	}
}

namespace Kernel.Utility.Dynamics {
	/// <summary>A script value, held as its text.</summary>
	public class ScriptVar {
		private readonly string text;

		private ScriptVar(string text) {
			this.text = text;
		}

		public static explicit operator ScriptVar(string text) {
			return new ScriptVar(text);
		}

		public static ScriptVar operator +(ScriptVar left, ScriptVar right) {
			return new ScriptVar(left.text + right.text);
		}

		public override string ToString() {
			return text;
		}
	}
}

namespace Kernel.CoreUtility {
	public static class ScreenTagItem {
		/// <summary>The call as text: no runtime evaluates it here.</summary>
		public static object NormalizeRuntimeCall(string call) {
			return call;
		}
	}
}

namespace Kernel.AppClient {
	public static class RunServiceClientHelper {
		/// <summary>No service runs here: only says which section asked for it.</summary>
		public static void RunServiceClient(string section) {
			Console.WriteLine("Service client: " + section);
		}
	}
}
