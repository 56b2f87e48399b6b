using System;
using System.IO;
using System.Reflection;
using NUnit.Framework;
using renvinix;

namespace Tests
{
	public class ProgramTests
	{
		const BindingFlags ANY = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static;

		// Calls a static member of Program by name, as the program's own code does.
		static object Call(string name, params object[] args)
		{
			return typeof(Program).GetMethod(name, ANY).Invoke(null, args);
		}

		[OneTimeSetUp]
		public void CreateDX()
		{
			typeof(Program).GetField("DX", ANY).SetValue(null, Activator.CreateInstance(typeof(Program).Assembly.GetType("renvinix.DX")));
		}

		[Test]
		public void EncodedFileDecodesToTheSameLines()
		{
			string plain = Path.GetTempFileName(), coded = Path.GetTempFileName();
			File.WriteAllLines(plain, new[] { "EP01-2A", "3", "" });
			Program.Encode(plain, coded);
			Assert.AreNotEqual(File.ReadAllBytes(plain), File.ReadAllBytes(coded));
			Assert.AreEqual(new[] { "EP01-2A", "3", "" }, (string[])Call("DecodeTextFile", coded, ""));
		}
	}
}
