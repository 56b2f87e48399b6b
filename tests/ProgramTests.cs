/*
 * Checks that a file written by Program.Encode differs from its input and decodes back to the same
 * lines.
 */
using System;
using System.IO;
using System.Reflection;
using NUnit.Framework;
using renvinix;
using static Tests.Reach;

namespace Tests
{
	public class ProgramTests
	{
		[OneTimeSetUp]
		public void CreateDX()
		{
			// Before any test runs, Program's static DX field gets a new renvinix.DX made by
			// reflection.
			typeof(Program).GetField("DX", ANY).SetValue(null, Activator.CreateInstance(typeof(Program).Assembly.GetType("renvinix.DX")));
		}

		[Test]
		public void EncodedFileDecodesToTheSameLines()
		{
			string plain = Path.GetTempFileName(), coded = Path.GetTempFileName();
			File.WriteAllLines(plain, new[] { "EP01-2A", "3", "" });
			Program.Encode(plain, coded);
			Assert.AreNotEqual(File.ReadAllBytes(plain), File.ReadAllBytes(coded));
			// Reach.Call finds DecodeTextFile by name and two-argument count, and the trailing
			// empty line must come back too.
			Assert.AreEqual(new[] { "EP01-2A", "3", "" }, (string[])Call("DecodeTextFile", coded, ""));
		}
	}
}
