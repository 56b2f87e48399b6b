using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using Microsoft.DirectX.AudioVideoPlayback;
using NUnit.Framework;
using renvinix;

namespace Tests
{
	// Reaches Program's static members by name, as the program's own code uses them.
	static class Reach
	{
		public const BindingFlags ANY = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static;

		// Calls the method of that name that takes as many arguments as are given.
		public static object Call(string name, params object[] args)
		{
			foreach (MethodInfo m in typeof(Program).GetMethods(ANY))
				if (m.Name == name && m.GetParameters().Length == args.Length) return m.Invoke(null, args);
			throw new MissingMethodException("Program", name);
		}

		// The window, DX and tables as the program makes them, at the 1280 x 720 scale, with the
		// menu sounds loaded from the game's own (blank) files.
		public static void StartProgram()
		{
			Call("InitializeVariable");
			object dx = Get("DX");
			dx.GetType().GetField("dbl_zoom").SetValue(dx, 1.0);
			Audio[] se = new Audio[((string[])Get("str_use_se")).Length];
			for (int i = 0; i < se.Length; i++)
				se[i] = new Audio(Path.Combine(TestContext.CurrentContext.TestDirectory, "../../objects/se/e000.dat"));
			dx.GetType().GetField("se").SetValue(dx, se);
		}

		public static void Set(string name, object value)
		{
			typeof(Program).GetField(name, ANY).SetValue(null, value);
		}

		public static object Get(string name)
		{
			return typeof(Program).GetField(name, ANY).GetValue(null);
		}

		// The program keeps its data files beside its entry assembly, which the test domain lacks:
		// an empty one is run here, in a temporary folder, to become it. Returns its objects/dat.
		public static string DatFolder()
		{
			if (Assembly.GetEntryAssembly() == null) {
				string dir = Path.Combine(Path.GetTempPath(), "renvinix" + Guid.NewGuid().ToString("N"));
				Directory.CreateDirectory(dir);
				AssemblyBuilder ab = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("entry"), AssemblyBuilderAccess.Save, dir);
				TypeBuilder tb = ab.DefineDynamicModule("entry", "entry.exe").DefineType("Entry");
				MethodBuilder main = tb.DefineMethod("Main", MethodAttributes.Static | MethodAttributes.Public, typeof(void), Type.EmptyTypes);
				main.GetILGenerator().Emit(OpCodes.Ret);
				tb.CreateType();
				ab.SetEntryPoint(main);
				ab.Save("entry.exe");
				AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(dir, "entry.exe"));
				File.Delete(Path.Combine(dir, "entry.exe"));
			}
			return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "/objects/dat";
		}
	}
}
