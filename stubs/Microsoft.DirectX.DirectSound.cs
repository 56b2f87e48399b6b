// Stand-in for Managed DirectX DirectSound (Windows-only, not available here): a sound device that
// makes no sound and only remembers its window. Only the members this program calls.
using System.Windows.Forms;

namespace Microsoft.DirectX.DirectSound
{
	public enum CooperativeLevel { Normal = 1, Priority = 2 }

	public class Device
	{
		Control owner;
		CooperativeLevel level;

		public Device()
		{
		}

		public void SetCooperativeLevel(Control owner, CooperativeLevel level)
		{
			this.owner = owner;
			this.level = level;
		}
	}
}
