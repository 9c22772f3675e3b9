// The host's typed commands: frames, wait, send, call and show, one a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

namespace SlotsHost
{
	public static class Commands
	{
		/// <summary>
		/// Public members only, static and instance alike; FlattenHierarchy adds public static
		/// members inherited from base types, which GetMethods, GetField and GetProperty would
		/// otherwise leave out. Every reflection lookup below uses these flags, so commands reach
		/// only public members.
		/// </summary>
		const BindingFlags Members = BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.FlattenHierarchy;

		/// <summary>
		/// Reads until the end of input. Each line is echoed after "&gt; " and its output or error
		/// follows it, so the transcript reads in order.
		/// </summary>
		public static void Run(TextReader input)
		{
			string line;
			while ((line = input.ReadLine()) != null)
			{
				line = line.Trim();
				// Blank lines and lines starting with # are skipped as comments.
				if (line.Length == 0 || line.StartsWith("#"))
				{
					continue;
				}
				Console.WriteLine("> " + line);
				// Each line's failure is caught here, so one bad command prints an error and the
				// next line still runs. A missing word, such as "frames" with no count, shows up
				// as an ArgumentOutOfRangeException from the list indexer.
				try
				{
					Execute(Split(line));
				}
				catch (Exception e)
				{
					// Reflection's Invoke and DynamicInvoke wrap whatever the called code throws
					// in a TargetInvocationException; unwrapping it shows the game's own exception
					// type and message instead.
					Exception inner = e is TargetInvocationException ? e.InnerException : e;
					Console.WriteLine("Error: " + inner.GetType().Name + ": " + inner.Message);
				}
			}
		}

		static void Execute(List<string> words)
		{
			// Run passes only nonblank lines, and Split returns at least one word for those, so
			// words[0] exists.
			switch (words[0])
			{
				case "frames":
					Engine.Frames(int.Parse(words[1]));
					break;
				case "wait":
					// Invariant culture makes "0.5" parse the same whatever the system locale is.
					Engine.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
					break;
				case "send":
					// The fourth word is optional; without it the message is sent with no value.
					Send(Find(words[1]), words[2], words.Count > 3 ? words[3] : null);
					break;
				case "call":
					Call(words[1], words[2], words.Skip(3).ToList());
					break;
				case "show":
					// The rest of the line is rejoined with single spaces, so a path containing a
					// space works unquoted, but runs of spaces collapse to one.
					Show(Find(string.Join(" ", words.Skip(1))));
					break;
				default:
					throw new ArgumentException("unknown command " + words[0]);
			}
		}

		/// <summary>
		/// Splits on whitespace outside double quotes; the quotes group text and are dropped.
		/// Example: send "Game/Spin Button" OnClick gives send, Game/Spin Button and OnClick. A
		/// bare "" gives one empty word, because a quote marks the word as present.
		/// </summary>
		static List<string> Split(string line)
		{
			List<string> words = new List<string>();
			StringBuilder word = new StringBuilder();
			bool quoted = false;
			bool any = false;
			foreach (char c in line)
			{
				if (c == '"')
				{
					quoted = !quoted;
					any = true;
				}
				else if (char.IsWhiteSpace(c) && !quoted)
				{
					// A word is added only once it has begun, so repeated spaces give no empty
					// words.
					if (any)
					{
						words.Add(word.ToString());
					}
					word.Clear();
					any = false;
				}
				else
				{
					word.Append(c);
					any = true;
				}
			}
			if (any)
			{
				words.Add(word.ToString());
			}
			return words;
		}

		/// <summary>A scene object by its path from the root, inactive ones too; null when none.
		/// Name[n] stands for the nth of several children of one name.</summary>
		public static GameObject Find(string path)
		{
			string[] names = path.Split('/');
			// Takes the first root with a matching name; the && root check uses Unity's bool
			// conversion to pass over destroyed roots.
			GameObject found = Engine.Roots.FirstOrDefault(root => root.name == names[0] && root);
			// The loop stops once a step finds nothing, and Find then returns null.
			for (int i = 1; i < names.Length && found != null; i++)
			{
				// Name[n] is the nth child of that name, from 0.
				Match indexed = Regex.Match(names[i], @"^(.*)\[(\d+)\]$");
				string name = indexed.Success ? indexed.Groups[1].Value : names[i];
				// skip is decremented only for children whose name matches, because &&
				// short-circuits. Example: for Tab[1], skip starts at 1; the first Tab leaves it
				// at 0 and fails, and the second Tab matches.
				int skip = indexed.Success ? int.Parse(indexed.Groups[2].Value) : 0;
				GameObject parent = found;
				found = null;
				for (int c = 0; c < parent.transform.childCount && found == null; c++)
				{
					if (parent.transform.GetChild(c).name == name && skip-- == 0)
					{
						found = parent.transform.GetChild(c).gameObject;
					}
				}
			}
			return found;
		}

		/// <summary>
		/// Builds a path in the form Find reads, but without [n] indices, so siblings that share a
		/// name print the same path.
		/// </summary>
		static string PathOf(GameObject go)
		{
			return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
		}

		static void Show(GameObject go)
		{
			if (go == null)
			{
				throw new ArgumentException("no such object");
			}
			// Uses activeInHierarchy, so an object whose own flag is on still shows as off under
			// an inactive parent.
			string shown = PathOf(go) + " " + (go.activeInHierarchy ? "on" : "off");
			UILabel label = go.GetComponent<UILabel>();
			UISprite sprite = go.GetComponent<UISprite>();
			// When an object has both, the label's text is shown instead of the sprite name.
			// Newlines are escaped so that each object stays on one line.
			if (label != null)
			{
				shown += " \"" + label.text.Replace("\n", "\\n") + "\"";
			}
			else if (sprite != null)
			{
				shown += " [" + sprite.spriteName + "]";
			}
			Console.WriteLine(shown);
			// Recurses depth first, printing each child on its own line with its full path.
			for (int i = 0; i < go.transform.childCount; i++)
			{
				Show(go.transform.GetChild(i).gameObject);
			}
		}

		static void Send(GameObject go, string message, string argument)
		{
			if (go == null)
			{
				throw new ArgumentException("no such object");
			}
			if (argument == null)
			{
				go.SendMessage(message);
				return;
			}
			// If no component has a matching one-parameter public method, the text is sent as a
			// plain string.
			object value = argument;
			foreach (Component component in go.GetComponents(typeof(Component)))
			{
				// The first component, in GetComponents order, with a public one-parameter method
				// of that name decides the type. For example, an int parameter turns "3" into 3.
				MethodInfo method = component.GetType().GetMethods(Members).FirstOrDefault(m => m.Name == message && m.GetParameters().Length == 1);
				if (method != null)
				{
					value = Convert(argument, method.GetParameters()[0].ParameterType);
					break;
				}
			}
			go.SendMessage(message, value);
		}

		static void Call(string target, string memberName, List<string> arguments)
		{
			Type type;
			object subject = Target(target, out type);
			// When the target is a type, the subject is null and only static methods qualify.
			// Overloads are tried in reflection's order, and the first whose argument count fits
			// and whose words all convert is called.
			foreach (MethodInfo method in type.GetMethods(Members).Where(m => m.Name == memberName && (subject != null || m.IsStatic)))
			{
				ParameterInfo[] parameters = method.GetParameters();
				// The word count must lie between the number of required parameters and the number
				// of all parameters; optional parameters left out take their defaults in
				// TryConvert.
				if (arguments.Count > parameters.Length || arguments.Count < parameters.Count(p => !p.IsOptional))
				{
					continue;
				}
				object[] values;
				if (TryConvert(arguments, parameters, out values))
				{
					object result = method.Invoke(method.IsStatic ? null : subject, values);
					if (method.ReturnType != typeof(void))
					{
						Print(result);
					}
					return;
				}
			}
			// No method matched or converted, so the code falls back to a field, then a property,
			// of that name; a field is taken before a property.
			FieldInfo field = type.GetField(memberName, Members);
			PropertyInfo property = field == null ? type.GetProperty(memberName, Members) : null;
			if (field == null && property == null)
			{
				throw new MissingMemberException(type.Name, memberName);
			}
			Type memberType = field != null ? field.FieldType : property.PropertyType;
			// Static members are read and written with a null owner.
			object owner = (field != null ? field.IsStatic : property.GetMethod.IsStatic) ? null : subject;
			// A delegate-typed member is invoked with the converted words rather than printed.
			if (typeof(Delegate).IsAssignableFrom(memberType))
			{
				Delegate handler = (Delegate)field.GetValue(owner);
				object[] values;
				TryConvert(arguments, memberType.GetMethod("Invoke").GetParameters(), out values);
				object result = handler.DynamicInvoke(values);
				if (memberType.GetMethod("Invoke").ReturnType != typeof(void))
				{
					Print(result);
				}
			}
			else if (arguments.Count == 0)
			{
				// With no words the member is read and printed. Otherwise only the first word is
				// converted to the member's type and written, for example call Levels:LevelManager
				// startLevel Plato; any further words are ignored.
				Print(field != null ? field.GetValue(owner) : property.GetValue(owner));
			}
			else if (field != null)
			{
				field.SetValue(owner, Convert(arguments[0], memberType));
			}
			else
			{
				property.SetValue(owner, Convert(arguments[0], memberType));
			}
		}

		/// <summary>A scene object (OBJECT or OBJECT:Component) or a type, then .name steps through
		/// fields and properties. A type gives a null subject (its static members).</summary>
		static object Target(string target, out Type type)
		{
			string[] steps = target.Split('.');
			object subject = null;
			int used = 0;
			type = null;
			// Tries the shortest dotted prefix first, growing it one step at a time. For A.B.c it
			// tries A, then A.B; if A.B is a type, c becomes a member step on it.
			while (type == null && used < steps.Length)
			{
				type = FindType(string.Join(".", steps.Take(++used)));
			}
			if (type == null)
			{
				// With no type found, only the first step is looked up as a scene object, so a
				// scene path used here can't contain a dot.
				subject = SceneTarget(steps[0]);
				if (subject == null)
				{
					throw new ArgumentException("no object or type " + target);
				}
				type = subject.GetType();
				// The scene object used up exactly one step.
				used = 1;
			}
			for (int i = used; i < steps.Length; i++)
			{
				FieldInfo field = type.GetField(steps[i], Members);
				PropertyInfo property = field == null ? type.GetProperty(steps[i], Members) : null;
				if (field == null && property == null)
				{
					throw new MissingMemberException(type.Name, steps[i]);
				}
				// With a type target, the first step reads a static member with a null subject.
				subject = field != null ? field.GetValue(subject) : property.GetValue(subject);
				if (subject == null)
				{
					throw new NullReferenceException(string.Join(".", steps.Take(i + 1)) + " is null");
				}
				// The value's runtime type is used, so the next step can reach members that a
				// subclass declares.
				type = subject.GetType();
			}
			return subject;
		}

		static object SceneTarget(string text)
		{
			string[] parts = text.Split(':');
			GameObject go = Find(parts[0]);
			if (go == null || parts.Length == 1)
			{
				return go;
			}
			// Components are matched on their simple class name, and the first match wins.
			Component component = go.GetComponents(typeof(Component)).FirstOrDefault(c => c.GetType().Name == parts[1]);
			if (component == null)
			{
				throw new ArgumentException(parts[0] + " has no " + parts[1]);
			}
			return component;
		}

		/// <summary>A public type of the game or of the stand-ins by its full name (Outer.Inner for
		/// a nested one).</summary>
		static Type FindType(string name)
		{
			// The assembly holding App is searched first, then the one holding GameObject; the
			// first match is returned.
			foreach (Assembly assembly in new[] { typeof(App).Assembly, typeof(GameObject).Assembly })
			{
				// Reflection writes nested types as Outer+Inner; replacing + lets them be written
				// Outer.Inner. The name must be the full name, including the namespace.
				Type found = assembly.GetTypes().FirstOrDefault(t => (t.IsPublic || t.IsNestedPublic) && t.FullName.Replace('+', '.') == name);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		static bool TryConvert(List<string> arguments, ParameterInfo[] parameters, out object[] values)
		{
			values = new object[parameters.Length];
			try
			{
				for (int i = 0; i < parameters.Length; i++)
				{
					// Parameters past the given words take their declared defaults; Call has
					// already checked that those parameters are optional.
					values[i] = i < arguments.Count ? Convert(arguments[i], parameters[i].ParameterType) : parameters[i].DefaultValue;
				}
				return true;
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
			{
				// Only format, argument and overflow failures count as not fitting, which lets
				// Call try the next overload; any other exception goes up to Run.
				return false;
			}
		}

		static object Convert(string text, Type type)
		{
			// "-" stands for null, whatever the type.
			if (text == "-")
			{
				return null;
			}
			if (type == typeof(string))
			{
				return text;
			}
			if (type.IsEnum)
			{
				// Parsing ignores case, so reelsone parses as ReelsOne.
				return Enum.Parse(type, text, true);
			}
			if (type == typeof(DateTime))
			{
				return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
			}
			if (type == typeof(Color))
			{
				// The text can name one of Color's static properties, such as red. Otherwise it is
				// r,g,b or r,g,b,a, with alpha 1 when left out: "1,0,0" is opaque red.
				PropertyInfo named = typeof(Color).GetProperty(text, BindingFlags.Public | BindingFlags.Static);
				if (named != null)
				{
					return named.GetValue(null);
				}
				float[] c = Floats(text);
				return new Color(c[0], c[1], c[2], c.Length > 3 ? c[3] : 1f);
			}
			if (type == typeof(Vector3) || type == typeof(Quaternion))
			{
				float[] v = Floats(text);
				Vector3 vector = new Vector3(v[0], v[1], v[2]);
				// A quaternion is written as Euler angles, for example "0,0,30".
				return type == typeof(Vector3) ? (object)vector : Quaternion.Euler(vector);
			}
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				// The text is a scene path, optionally followed by :Component. A bare path for a
				// component type takes that object's component of the type, for example Game/Reels
				// as a ReelsManager.
				object found = SceneTarget(text);
				if (found is GameObject && type != typeof(GameObject))
				{
					found = ((GameObject)found).GetComponent(type);
				}
				if (found == null)
				{
					throw new ArgumentException("no such object " + text);
				}
				return found;
			}
			if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
			{
				Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				// Items are comma-separated and each is converted on its own, so an item can't
				// contain a comma. An empty text gives an empty collection.
				string[] items = text.Length == 0 ? new string[0] : text.Split(',');
				// A List is built first; for an array type, the items are copied out of it at the
				// end.
				IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
				foreach (string item in items)
				{
					list.Add(Convert(item, element));
				}
				if (!type.IsArray)
				{
					return list;
				}
				Array array = Array.CreateInstance(element, list.Count);
				list.CopyTo(array, 0);
				return array;
			}
			if (type == typeof(object))
			{
				// An object parameter takes a scene object when the text names one, and the text
				// itself otherwise.
				return (object)SceneTarget(text) ?? text;
			}
			// Every other type, including nullable types by their underlying type, goes through
			// ChangeType with invariant culture: "1.5" converted to float gives 1.5.
			return System.Convert.ChangeType(text, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.InvariantCulture);
		}

		static float[] Floats(string text)
		{
			return text.Split(',').Select(part => float.Parse(part, CultureInfo.InvariantCulture)).ToArray();
		}

		static void Print(object value)
		{
			// Destroyed Unity objects compare as false through Unity's bool conversion, so they
			// print as null too.
			if (value == null || (value is UnityEngine.Object && !(UnityEngine.Object)value))
			{
				Console.WriteLine("null");
			}
			else if (value is IEnumerable && !(value is string))
			{
				foreach (object item in (IEnumerable)value)
				{
					Print(item);
				}
			}
			else if (value is IConvertible)
			{
				// Invariant formatting makes numbers print with a dot on any locale.
				Console.WriteLine(((IConvertible)value).ToString(CultureInfo.InvariantCulture));
			}
			else
			{
				Console.WriteLine(value);
			}
		}
	}
}
