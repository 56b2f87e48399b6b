/*
 * Checks that ProcEnd, entered at state 910, disposes a loaded texture, clears the sound entries
 * and moves to state 999. The DX object gets one texture and one clip each for SE and BGM, read
 * from the shipped objects folder.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.DirectX.AudioVideoPlayback;
using Microsoft.DirectX.Direct3D;
using NUnit.Framework;
using renvinix;
using static Tests.Reach;

namespace Tests
{
	public class EndTests
	{
		[Test]
		public void ProcEndFrom910ReleasesTexturesAndSoundsAndReaches999()
		{
			Call("InitializeVariable");
			object dx = typeof(Program).GetField("DX", ANY).GetValue(null);
			Func<string, FieldInfo> f = n => dx.GetType().GetField(n);
			// The objects folder is found two levels above the test's build directory.
			string objects = Path.Combine(TestContext.CurrentContext.TestDirectory, "../../objects/");
			dx.GetType().GetMethod("CreateFont").Invoke(dx, null);
			Texture tex = TextureLoader.FromFile(null, objects + "sys00/sys03/s000.bin");
			f("tex_sys").SetValue(dx, new Texture[] { tex });
			f("tex_cha").SetValue(dx, new Texture[1]);
			f("tex_bgi").SetValue(dx, new Texture[1]);
			Audio[] se = { new Audio(objects + "se/e000.dat") };
			Audio[] bgm = { new Audio(objects + "bgm/m000.dat") };
			f("se").SetValue(dx, se);
			f("bgm").SetValue(dx, bgm);

			Program.int_state = 910;
			Call("ProcEnd");

			Assert.AreEqual(999, Program.int_state);
			Assert.IsTrue(tex.Disposed);
			// The test keeps its own references to the arrays, so these checks see ProcEnd
			// clearing the entries in place.
			Assert.IsNull(se[0]);
			Assert.IsNull(bgm[0]);
		}
	}
}
