// Stand-in for the player's build settings: the level setups and resources, found by their attributes.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace PlayerHost
{
	/// <summary>
	/// Marks a static void method that builds the level with this name, at this index of the build
	/// order (Application.loadedLevel). Everything it makes gets Awake/OnEnable after it returns.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class LevelAttribute : Attribute
	{
		public readonly string Name;
		public readonly int BuildIndex;

		public LevelAttribute(string name, int buildIndex)
		{
			Name = name;
			BuildIndex = buildIndex;
		}
	}

	/// <summary>
	/// Marks a static method returning the asset that Resources.Load(path) gives. It runs once,
	/// on the first load, with no messages sent to what it makes (as in Engine.Prefab).
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ResourceAttribute : Attribute
	{
		public readonly string Path;

		public ResourceAttribute(string path)
		{
			Path = path;
		}
	}

	/// <summary>
	/// Hands the marked level setups and resources of this assembly to the engine.
	/// </summary>
	public static class Levels
	{
		public static void Register()
		{
			Dictionary<string, Action> builders = new Dictionary<string, Action>();
			List<string> order = new List<string>();
			foreach (Type type in typeof(Levels).Assembly.GetTypes())
			{
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					LevelAttribute level = method.GetCustomAttribute<LevelAttribute>();
					if (level != null)
					{
						while (order.Count <= level.BuildIndex)
						{
							order.Add(null);
						}
						if (order[level.BuildIndex] != null)
						{
							throw new InvalidOperationException("Build index " + level.BuildIndex + " is taken by both " + order[level.BuildIndex] + " and " + level.Name);
						}
						order[level.BuildIndex] = level.Name;
						builders[level.Name] = method.CreateDelegate<Action>();
					}
					ResourceAttribute resource = method.GetCustomAttribute<ResourceAttribute>();
					if (resource != null)
					{
						Engine.RegisterResource(resource.Path, method.CreateDelegate<Func<UnityEngine.Object>>());
					}
				}
			}
			Engine.SetLevels(order, name => builders[name]());
		}
	}
}
