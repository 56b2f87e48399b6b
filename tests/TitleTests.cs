using System;
using System.IO;
using System.Reflection;
using NUnit.Framework;
using renvinix;
using static Tests.Reach;

namespace Tests
{
	public class TitleTests
	{
		[OneTimeSetUp]
		public void Start()
		{
			StartProgram();
		}

		static void ClickAt(int x, int y)
		{
			Program.int_mouse_posx = x;
			Program.int_mouse_posy = y;
			Program.flg_click[0] = true;
			Program.flg_clickkeep[0] = false;
			Call("Title");
		}

		[Test]
		public void EachMenuItemLeadsToItsStateAndNoOnTheExitBoxReturnsToTheMenu()
		{
			Program.flg_load = true;
			Program.flg_special = true;
			Program.int_title_menu_sp = 5;
			// Centres of start, load, special, config and exit, and the state each one leads to.
			int[] ys = { 420, 476, 532, 588, 644 };
			int[] states = { 130, 141, 161, 171, 190 };
			for (int i = 0; i < ys.Length; i++) {
				Program.int_state = 123;
				Program.int_loop_state = 1;
				Program.int_alpha_back = 0;
				ClickAt(640, ys[i]);
				Assert.AreEqual(states[i], Program.int_state, "menu item " + i);
			}
			// The exit box is open (190): a click on its "no" button returns to the menu.
			ClickAt(760, 420);
			Assert.AreEqual(123, Program.int_state);
		}

		// With no save, the load entry is locked: a click on it, even just after the pointer rested
		// on start, leaves the menu as it is.
		[Test]
		public void ALockedLoadEntryConfirmsNothing()
		{
			Program.flg_load = false;
			Program.int_state = 123;
			Program.int_loop_state = 1;
			Program.int_mouse_posx = 640;
			Program.int_mouse_posy = 420;
			Program.flg_click[0] = false;
			Call("Title");
			ClickAt(640, 476);
			Assert.AreEqual(123, Program.int_state);
		}
	}
}
