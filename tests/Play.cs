// Runs the host in-process on a script and returns what it printed; game statics start afresh each run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	/// <summary>
	/// Values of each mutable static field as first seen, captured once and written back before
	/// every run.
	/// </summary>
	static Dictionary<FieldInfo, object> statics;

	public static string NewData() => Directory.CreateTempSubdirectory("reef").FullName;

	public static string Run(string scene, string script, string data = null, string lang = "es", Action setup = null)
	{
		ResetStatics();
		// The setup runs after the reset, so what it sets reaches the host.
		setup?.Invoke();
		var output = new StringWriter();
		Host.Run(scene, data ?? NewData(), lang, new StringReader(script), output);
		return output.ToString();
	}

	static void ResetStatics()
	{
		// Class constructors run before the fields are read, so the snapshot holds initialized
		// values; constants, readonly fields and types whose full name starts with
		// UnityEngine.Engine are left as they are.
		var fields = new[] { typeof(GameManager), typeof(Host), typeof(UnityEngine.Engine) }
			.SelectMany(t => t.Assembly.GetTypes()).Where(t => !t.ContainsGenericParameters)
			.SelectMany(t => { RuntimeHelpers.RunClassConstructor(t.TypeHandle); return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic); })
			.Where(f => !f.IsLiteral && !f.IsInitOnly && !f.DeclaringType.FullName.StartsWith("UnityEngine.Engine"));
		if (statics == null) statics = fields.ToDictionary(f => f, f => f.GetValue(null));
		foreach (var kv in statics) kv.Key.SetValue(null, kv.Value);
	}
}
