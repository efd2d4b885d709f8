// Stand-in for the device around the Unity player: the typed commands (touches, keys, tilt, time) that drive a run.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace PlayerHost
{
	/// <summary>
	/// Reads one command per line (see the README). The game runs only during wait, so the same
	/// commands always give the same output. Each command is echoed as "> command".
	/// </summary>
	public sealed partial class Commands
	{
		readonly TextWriter output;
		bool quit;

		public Commands(TextWriter output)
		{
			this.output = output;
		}

		/// <summary>
		/// True once quit was typed or the game called Application.Quit.
		/// </summary>
		public bool Done
		{
			get { return quit || Engine.QuitRequested; }
		}

		/// <summary>
		/// Resets the engine into dataPath, hands it the level setups and loads the first level.
		/// </summary>
		public void Start(string level, string dataPath)
		{
			Engine.Reset(dataPath);
			ResetGameStatics();
			Engine.Output = output;
			Levels.Register();
			Engine.LoadLevel(level);
		}

		/// <summary>
		/// A start is a new process for the game: its static fields go back to their first values.
		/// </summary>
		public static void ResetGameStatics()
		{
			List<ConstructorInfo> initializers = new List<ConstructorInfo>();
			Type[] types = Array.FindAll(typeof(GameManager).Assembly.GetTypes(), type => !type.IsGenericTypeDefinition);
			// The runtime's own first run of each initializer comes before any field is cleared.
			foreach (Type type in types)
			{
				RuntimeHelpers.RunClassConstructor(type.TypeHandle);
			}
			foreach (Type type in types)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (!field.IsLiteral && !field.IsInitOnly)
					{
						field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
					}
				}
				if (type.TypeInitializer != null)
				{
					initializers.Add(type.TypeInitializer);
				}
			}
			// An initializer that reads another type's static fails until that one has run again.
			while (initializers.RemoveAll(Initialized) > 0)
			{
			}
		}

		static bool Initialized(ConstructorInfo initializer)
		{
			try
			{
				// Invoke on a type initializer does nothing once the runtime has run it; a call does.
				DynamicMethod call = new DynamicMethod("Rerun", null, null, initializer.Module, true);
				ILGenerator il = call.GetILGenerator();
				il.Emit(OpCodes.Call, initializer);
				il.Emit(OpCodes.Ret);
				call.Invoke(null, null);
				return true;
			}
			catch (TargetInvocationException)
			{
				return false;
			}
		}

		/// <summary>
		/// Runs the commands until quit or the end of input, then quits as the player does.
		/// </summary>
		public void Run(TextReader input)
		{
			string line;
			while (!Done && (line = input.ReadLine()) != null)
			{
				Execute(line);
			}
			Engine.Shutdown();
		}

		public void Execute(string line)
		{
			string[] args = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (args.Length == 0 || args[0].StartsWith("#"))
			{
				return;
			}
			output.WriteLine("> " + string.Join(" ", args));
			try
			{
				Run(args);
			}
			catch (FormatException)
			{
				Usage(args[0]);
			}
			catch (IndexOutOfRangeException)
			{
				Usage(args[0]);
			}
		}

		void Run(string[] args)
		{
			switch (args[0])
			{
			case "wait":
				Engine.RunSeconds(Number(args[1]));
				break;
			case "tap":
				Touch(Number(args[1]), Number(args[2]), 0f);
				break;
			case "hold":
				if (args.Length == 3)
				{
					Press(args[1], Number(args[2]));
				}
				else
				{
					Touch(Number(args[1]), Number(args[2]), Number(args[3]));
				}
				break;
			case "press":
				Press(args[1], 0f);
				break;
			case "drag":
				Engine.QueueDrag(new[] { ScreenPoint(args[1], args[2]) }, new[] { ScreenPoint(args[3], args[4]) }, Number(args[5]));
				break;
			case "key":
				Key(args[1]);
				break;
			case "tilt":
				Engine.Acceleration = new Vector3(Number(args[1]), Number(args[2]), Number(args[3]));
				break;
			case "fps":
				Engine.FrameTime = 1f / Number(args[1]);
				break;
			case "show":
				Show();
				break;
			case "move":
				Move(args[1], args[2]);
				break;
			case "add":
				Add(args[1], args.Length > 2 ? args[2] : args[1]);
				break;
			case "where":
				Where(args[1]);
				break;
			case "prefs":
				foreach (string pref in Engine.Prefs)
				{
					output.WriteLine(pref);
				}
				break;
			case "quit":
				quit = true;
				break;
			default:
				output.WriteLine("Unknown command: " + args[0]);
				break;
			}
		}

		void Usage(string command)
		{
			output.WriteLine("Usage: wait <seconds> | tap <x> <y> | hold <x> <y> <seconds> | press <item id> | hold <item id> <seconds> | drag <x1> <y1> <x2> <y2> <seconds> | key escape|q|d | tilt <x> <y> <z> | fps <frames a second> | show | move <object> <target object> | add <script> [<object>] | where <object> | prefs | quit (" + command + ")");
		}

		static float Number(string text)
		{
			return float.Parse(text, CultureInfo.InvariantCulture);
		}

		// GUI coordinates (origin top-left) become Unity screen coordinates (origin bottom-left).
		void Touch(float x, float y, float seconds)
		{
			Engine.QueueTouch(new Vector2(x, UnityEngine.Screen.height - y), seconds);
		}

		static Vector2 ScreenPoint(string x, string y)
		{
			return new Vector2(Number(x), UnityEngine.Screen.height - Number(y));
		}

		void Press(string itemId, float seconds)
		{
			Rect rect;
			if (FindItem(itemId, out rect))
			{
				Touch(rect.x + rect.width / 2f, rect.y + rect.height / 2f, seconds);
			}
			else
			{
				output.WriteLine("No visible item '" + itemId + "'");
			}
		}

		void Key(string name)
		{
			switch (name)
			{
			case "escape":
				Engine.QueueKey(KeyCode.Escape);
				break;
			case "q":
				Engine.QueueKey(KeyCode.Q);
				break;
			case "d":
				Engine.QueueKey(KeyCode.D);
				break;
			default:
				output.WriteLine("Unknown key: " + name);
				break;
			}
		}

		// Stands in for driving: nothing is simulated, so the object is put where the target is.
		void Move(string objectName, string targetName)
		{
			GameObject moved = GameObject.Find(objectName);
			GameObject target = GameObject.Find(targetName);
			if (moved == null || target == null)
			{
				output.WriteLine("No object '" + (moved == null ? objectName : targetName) + "'");
				return;
			}
			moved.transform.position = target.transform.position;
		}

		// Stands in for the editor's Add Component: on the level's object of that name, else on a new one.
		void Add(string script, string objectName)
		{
			Type type = typeof(GameManager).Assembly.GetType(script) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + script);
			if (type == null || !type.IsSubclassOf(typeof(Component)))
			{
				output.WriteLine("No script '" + script + "'");
				return;
			}
			GameObject target = GameObject.Find(objectName);
			(target != null ? target : new GameObject(objectName)).AddComponent(type);
		}

		// Stands in for the editor's inspector: the object's position, rotation and body's velocity.
		void Where(string objectName)
		{
			GameObject found = GameObject.Find(objectName);
			if (found == null)
			{
				output.WriteLine("No object '" + objectName + "'");
				return;
			}
			Rigidbody body = found.GetComponent<Rigidbody>();
			output.WriteLine(objectName + " position " + Format(found.transform.position) + " rotation " + Format(found.transform.rotation.eulerAngles) + (body != null ? " velocity " + Format(body.velocity) : ""));
		}
	}
}
